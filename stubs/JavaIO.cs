// STAND-IN for the few classes of the J# class library (java.io, org.xml.sax) that the reporting
// code calls. The J# runtime cannot be had here; these do the same plain work with .NET streams.
namespace java.io
{
	public class FileNotFoundException : System.Exception
	{
		public FileNotFoundException(string message, System.Exception inner) : base(message, inner)
		{
		}
	}

	public class StringReader
	{
		internal readonly string Text;

		public StringReader(string text)
		{
			Text = text;
		}
	}

	public class FileOutputStream
	{
		internal readonly System.IO.Stream Stream;

		/// <summary>
		/// Creates or truncates the file; throws FileNotFoundException when it cannot be opened.
		/// </summary>
		public FileOutputStream(string fileName)
		{
			try
			{
				Stream = System.IO.File.Create(fileName);
			}
			catch (System.Exception e)
			{
				throw new FileNotFoundException(fileName + " (" + e.Message + ")", e);
			}
		}

		public void close()
		{
			Stream.Close();
		}
	}
}

namespace org.xml.sax
{
	public class InputSource
	{
		internal readonly java.io.StringReader Reader;

		public InputSource(java.io.StringReader reader)
		{
			Reader = reader;
		}
	}
}
