/*
 * Console entry point that takes a URL and a file path, prints the HTTP GET result for the URL,
 * saves a one-entry AssemblyList naming that URL to the file, then reloads it and prints what came
 * back.
 */
using System;
using WinRT.Core;
using WinRT.Net;
using WinRT.Serialization;

namespace WinRT.Example
{
	class Program
	{
		static void Main( string[] args )
		{
			if( args.Length != 2 )
			{
				Console.WriteLine( "usage: mono Example.exe URL FILE" );
				return;
			}
			Console.WriteLine( HttpDownload.HttpGet( args[0] ) );

			AssemblyList list = new AssemblyList();
			list.URI = args[0];
			list.Assemblys.Add( new Assembly() );
			Console.WriteLine( "saved: " + Helper.Save( list, args[1] ) );

			AssemblyList loaded = Helper.Load<AssemblyList>( args[1] );
			// Load returns null for a missing or non-XML file, as the tests check, rather than
			// throwing.
			if( loaded == null )
			{
				Console.WriteLine( "could not load " + args[1] );
				return;
			}
			Console.WriteLine( "URI: " + loaded.URI + ", entries: " + loaded.Assemblys.Count );
		}
	}
}
