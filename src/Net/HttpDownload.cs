/*
 * Downloads a URL with a GET request through the default proxy and returns the body as text.
 * Failures give an empty string or a null response instead of an exception.
 */
using System;
using System.Net;
using System.IO;


namespace WinRT.Net
{
	public class HttpDownload
	{
		/// <summary>
		/// 出错时返回string.Empty
		/// </summary>
		public static string HttpGet( string url )
		{
			WebResponse response = null;
			try
			{
				response = GetResponse(url);
				if( response == null )return "";
				
				// This StreamReader reads UTF-8 unless the body starts with a byte order mark.
				StreamReader sr = new StreamReader( response.GetResponseStream() );
				string s = sr.ReadToEnd();
				sr.Close();
				response.Close();

				return s;
			}
			catch( Exception )
			{
				return "";
			}
			finally
			{
				// Releases the connection when reading the body fails.
				if( response != null ) response.Close();
			}
		}

		public static System.Net.WebResponse GetResponse(string url)
		{
			try
			{
				System.Net.HttpWebRequest request = ( System.Net.HttpWebRequest )System.Net.HttpWebRequest.Create(url);
				request.Method = "GET";
				request.AllowAutoRedirect = false; //不允许重定向
				request.Proxy = System.Net.WebProxy.GetDefaultProxy();
				request.Proxy.Credentials=System.Net.CredentialCache.DefaultCredentials;				

				// Error statuses throw WebException, which becomes null here; other exception
				// types reach HttpGet's catch.
				return request.GetResponse ();
			}
			catch( System.Net.WebException )
			{
				return null;
			}
			catch( System.IO.IOException )
			{
				return null;
			}
		}
	}
}
