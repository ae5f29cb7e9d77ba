/*
 * xUnit tests for HttpDownload and the Helper serializer. The HTTP tests start an HttpListener on
 * a free loopback port and serve it from a background thread; the using block disposes the
 * listener when each test ends. The serialization tests round-trip an AssemblyList through a temp
 * file. They also check that Save reports failure with false and Load with null instead of
 * throwing.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using WinRT.Core;
using WinRT.Net;
using WinRT.Serialization;
using Xunit;

namespace WinRT.Tests
{
	public class Tests
	{
		static int FreePort()
		{
			// Binding port 0 lets the OS pick an unused port, which is read back and then released
			// for the caller to bind.
			TcpListener probe = new TcpListener( IPAddress.Loopback, 0 );
			probe.Start();
			int port = ( (IPEndPoint)probe.LocalEndpoint ).Port;
			probe.Stop();
			return port;
		}

		// Serves /page (200), /moved (302 to /page) and 404 for anything else.
		static HttpListener Serve( out string url )
		{
			url = "http://127.0.0.1:" + FreePort() + "/";
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add( url );
			listener.Start();
			new Thread( () =>
			{
				while( true )
				{
					HttpListenerContext c;
					// Any exception from GetContext, such as the one after the test's using block
					// disposes the listener, ends the serving loop.
					try { c = listener.GetContext(); }
					catch { return; }
					string path = c.Request.Url.AbsolutePath;
					if( path == "/moved" ) c.Response.Redirect( "/page" );
					else if( path != "/page" ) c.Response.StatusCode = 404;
					// Only /page answers "hello"; the 404 reply still carries a body, so the empty
					// result HttpGet gives for /missing shows it drops bodies on error statuses.
					byte[] body = Encoding.UTF8.GetBytes( path == "/page" ? "hello" : "other" );
					c.Response.OutputStream.Write( body, 0, body.Length );
					c.Response.Close();
				}
			} ) { IsBackground = true }.Start();
			return listener;
		}

		[Fact]
		public void HttpGetReturnsPageTextAndEmptyOnErrorStatus()
		{
			string url;
			using( Serve( out url ) )
			{
				Assert.Equal( "hello", HttpDownload.HttpGet( url + "page" ) );
				Assert.Equal( "", HttpDownload.HttpGet( url + "missing" ) );
			}
		}

		[Fact]
		public void GetResponseKeepsRedirectAndReturnsNullWhenRefused()
		{
			string url;
			using( Serve( out url ) )
			{
				// A 302 comes back as the response itself, so GetResponse does not follow
				// redirects.
				HttpWebResponse response = (HttpWebResponse)HttpDownload.GetResponse( url + "moved" );
				Assert.Equal( HttpStatusCode.Found, response.StatusCode );
				Assert.EndsWith( "/page", response.Headers["Location"] );
				response.Close();
			}
			// Nothing listens on a newly probed port, so the connection is refused and GetResponse
			// yields null.
			Assert.Null( HttpDownload.GetResponse( "http://127.0.0.1:" + FreePort() + "/" ) );
		}

		[Fact]
		public void SaveAndLoadRoundTripAnAssemblyList()
		{
			string file = Path.GetTempFileName();
			AssemblyList list = new AssemblyList();
			list.URI = "http://127.0.0.1/list";
			list.Assemblys.Add( new Assembly() );
			list.Assemblys.Add( new Assembly() );
			Assert.True( Helper.Save( list, file ) );
			AssemblyList loaded = Helper.Load<AssemblyList>( file );
			Assert.Equal( list.URI, loaded.URI );
			Assert.Equal( 2, loaded.Assemblys.Count );
			File.Delete( file );
		}

		[Fact]
		public void SaveAndLoadFailQuietly()
		{
			string file = Path.GetTempFileName();
			Assert.False( Helper.Save( new AssemblyList(), Path.Combine( file + ".missing", "list.xml" ) ) );
			// Writing to /dev/full fails with no space left, so Save must return false.
			Assert.False( Helper.Save( new AssemblyList(), "/dev/full" ) );
			File.WriteAllText( file, "not xml" );
			Assert.Null( Helper.Load<AssemblyList>( file ) );
			File.Delete( file );
			// The file was just deleted, so this covers Load on a missing path.
			Assert.Null( Helper.Load<AssemblyList>( file ) );
		}
	}
}
