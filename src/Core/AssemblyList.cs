/*
 * Stores a URI and a list of entries, which XmlSerializer writes as an attribute and an array.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace WinRT.Core
{
	[Serializable]
	public class AssemblyList
	{
		protected string _uRI;
		protected ArrayList _assemblys;

		[XmlAttribute]
		public string URI
		{
			get { return _uRI; }
			set { _uRI = value; }
		}
		[XmlArrayItem(typeof(Assembly))]
		[XmlArray]
		public ArrayList Assemblys
		{
			get { return _assemblys; }
		}

		public AssemblyList()
		{
			// XmlSerializer fills this getter-only list in place, so the list must exist first.
			_assemblys = new ArrayList();
		}

	}
}
