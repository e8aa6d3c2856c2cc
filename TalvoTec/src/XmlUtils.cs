using System;

namespace TalvoTec
{
	/// <summary>
	/// Utility class for XML related functions
	/// </summary>
	public class XmlUtils
	{
		public XmlUtils()
		{
		}

      /// <summary>
      /// Encodes (or "Escapes") raw strings (input data) so that XML Parsers will not barf
      /// from containing un-xml compatible data.
      /// </summary>
      /// <param name="xmlToEscape">Raw (decoded) data to be encoded and XML safe.</param>
      /// <returns>The encoded, XML-safe form of the data.</returns>
      public static string escapeXmlString (string xmlToEscape)
      {
         // '&' must be replaced first, otherwise the '&' in entities added later would be escaped
         // again, for example "&lt;" would become "&amp;lt;".
         string escapedXml = xmlToEscape.Replace ("&", "&amp;");
         escapedXml = escapedXml.Replace ("\"", "&quot;");
         escapedXml = escapedXml.Replace (">", "&gt;");
         escapedXml = escapedXml.Replace ("<", "&lt;");
         escapedXml = escapedXml.Replace ("'", "&apos;");

         return escapedXml;
      }

	}
}
