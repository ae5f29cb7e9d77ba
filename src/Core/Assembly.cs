using System;

namespace WinRT.Core
{
	/// <summary>
	/// One entry of an AssemblyList; it serializes as an Assembly element.
	/// </summary>
	[Serializable]
	public class Assembly
	{
	}
}
