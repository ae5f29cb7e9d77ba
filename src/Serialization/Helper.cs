/*
 * Writes any object to an XML file and reads it back with XmlSerializer. Failures become false or
 * the type's default value. A file only round-trips when Save and Load use the same T.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Text;

namespace WinRT.Serialization
{
	public class Helper
	{
		public static bool Save<T>( T Objects, string configName )
		{
			XmlTextWriter textWriter = null;
			try
			{
				XmlSerializer serializer = new XmlSerializer( typeof( T ) );
				// Encoding.Default is the system code page. The XML declaration names this
				// encoding, and Load's reader decodes the file with it.
				textWriter = new XmlTextWriter( configName , Encoding.Default );
                textWriter.Formatting = Formatting.Indented;
				serializer.Serialize( textWriter , Objects );
				textWriter.Flush();
				textWriter.Close();
				return true;
			}
			catch
			{	
				return false;
			}
			finally
			{
				// Closing here too releases the file when serialization fails partway;
				// a close that fails as well still leaves Save returning false.
				try { if( textWriter != null ) textWriter.Close(); } catch { }
			}
		}
		public static T Load<T>( string configName )
		{
			XmlTextReader textReader = null;
			try
			{
				XmlSerializer serializer = new XmlSerializer( typeof( T ) );
				textReader = new XmlTextReader( configName );
				// With no resolver, the reader does not fetch DTDs or entities that the file
				// references.
				textReader.XmlResolver = null;
                
				T objects = (T)serializer.Deserialize(textReader);

                textReader.Close();

				return objects;
			}
			catch
			{
				// For a class T this is null, so callers must check for null before using the
				// result.
				return default(T);
			}
			finally
			{
				if( textReader != null ) textReader.Close();
			}
		}
	}
}
