// STAND-IN for Apache FOP 0.20 (org.apache.fop), the XSL-FO renderer the reporting code drives
// through the J# runtime; neither can be had here. This plain renderer reads the XSL-FO document
// and writes a simple PDF: one line of text for each block of text in document order, on as
// many pages as the lines need. Layout, fonts, tables and images of the template are not drawn.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace org.apache.fop.configuration
{
	public class Configuration
	{
		private static readonly Hashtable values = new Hashtable();

		public static void put(string key, object value)
		{
			values[key] = value;
		}
	}
}

namespace org.apache.fop.apps
{
	public class Driver
	{
		public const int RENDER_PDF = 1;
		private const int LinesPerPage = 54;

		private readonly org.xml.sax.InputSource source;
		private readonly java.io.FileOutputStream output;
		private int renderer;

		public Driver(org.xml.sax.InputSource source, java.io.FileOutputStream output)
		{
			this.source = source;
			this.output = output;
		}

		public void setRenderer(int renderer)
		{
			this.renderer = renderer;
		}

		/// <summary>
		/// Renders the document to the output stream; the caller closes the stream.
		/// </summary>
		public void run()
		{
			XmlDocument fo = new XmlDocument();
			fo.LoadXml(source.Reader.Text);
			List<string> lines = new List<string>();
			collectBlocks(fo.DocumentElement, null, lines);
			lines.RemoveAll(string.IsNullOrEmpty);
			byte[] pdf = writePdf(lines);
			output.Stream.Write(pdf, 0, pdf.Length);
		}

		// Text belongs to its nearest enclosing block; a block's line comes before the lines of
		// the blocks nested in it.
		private static void collectBlocks(XmlNode node, StringBuilder current, List<string> lines)
		{
			foreach (XmlNode child in node.ChildNodes)
			{
				if (child is XmlElement && child.LocalName == "block")
				{
					int slot = lines.Count;
					lines.Add(null);
					StringBuilder text = new StringBuilder();
					collectBlocks(child, text, lines);
					lines[slot] = string.Join(" ", text.ToString().Split(new char[] {' ', '\t', '\r', '\n'}, System.StringSplitOptions.RemoveEmptyEntries));
				}
				else if (child is XmlElement)
					collectBlocks(child, current, lines);
				else if (current != null && (child is XmlText || child is XmlCDataSection || child is XmlWhitespace || child is XmlSignificantWhitespace))
					current.Append(child.Value);
			}
		}

		private static byte[] writePdf(List<string> lines)
		{
			int pageCount = System.Math.Max(1, (lines.Count + LinesPerPage - 1) / LinesPerPage);
			ArrayList objects = new ArrayList();
			objects.Add("<< /Type /Catalog /Pages 2 0 R >>");
			StringBuilder kids = new StringBuilder();
			for (int page = 0; page < pageCount; page++)
				kids.Append(4 + 2 * page).Append(" 0 R ");
			objects.Add("<< /Type /Pages /Kids [" + kids + "] /Count " + pageCount + " >>");
			objects.Add("<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>");
			for (int page = 0; page < pageCount; page++)
			{
				StringBuilder content = new StringBuilder("BT /F1 11 Tf 14 TL 40 800 Td\n");
				for (int i = page * LinesPerPage; i < lines.Count && i < (page + 1) * LinesPerPage; i++)
					content.Append("(").Append(escape(lines[i])).Append(") Tj T*\n");
				content.Append("ET");
				objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * page) + " 0 R >>");
				objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
			}

			StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
			int[] offsets = new int[objects.Count];
			for (int i = 0; i < objects.Count; i++)
			{
				offsets[i] = pdf.Length;
				pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
			}
			int xref = pdf.Length;
			pdf.Append("xref\n0 ").Append(objects.Count + 1).Append("\n0000000000 65535 f \n");
			foreach (int offset in offsets)
				pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
			pdf.Append("trailer\n<< /Size ").Append(objects.Count + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
			return Encoding.ASCII.GetBytes(pdf.ToString());
		}

		// Characters outside printable ASCII become '?', so each character is one byte and the
		// offsets above hold.
		private static string escape(string text)
		{
			StringBuilder escaped = new StringBuilder();
			foreach (char c in text)
			{
				if (c == '(' || c == ')' || c == '\\')
					escaped.Append('\\');
				escaped.Append(c < 32 || c > 126 ? '?' : c);
			}
			return escaped.ToString();
		}
	}
}
