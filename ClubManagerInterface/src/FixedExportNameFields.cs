/*
 * Describes one name column of a member export, chosen by an integer code from FieldNames. The
 * constructor sets a default header. ToString, getXSLField and getCSVData switch on the same code
 * to give a label, an XSLT value-of under the name element, and the matching Name property of the
 * member. The header, font size and width persist through custom serialization.
 */
using System;
using System.Runtime.Serialization;
namespace ClubManagerInterface
{
	[Serializable]
	public class FixedExportNameFields : IExportFields,ISerializable
	{
		/// <summary>
		/// Codes are 0 to 4 in declaration order and are stored as integers, so DisplayName is 4
		/// and new members belong at the end.
		/// </summary>
		public enum FieldNames{
			FirstName,
			PreferredName,
			Surname,
			Title,
			DisplayName
		}
		/// <summary>
		/// DisplayName gets the header Combined Name; a code outside the enum leaves headerName
		/// null.
		/// </summary>
		public FixedExportNameFields(int fieldName)
		{
			this.fieldName  = fieldName;
			switch(fieldName)
			{
					case (int)FieldNames.FirstName:
							headerName = "First Name";
							break;
					case (int)FieldNames.DisplayName:
							headerName = "Combined Name";
							break;
					case (int)FieldNames.PreferredName:
							headerName = "Preferred Name";
							break;
					case (int)FieldNames.Surname:
							headerName = "Surname";
							break;
					case (int)FieldNames.Title:
							headerName = "Title";
							break;
				default:
				break;
			}

		}
		public string HeaderName
		{
			get
			{
				return this.headerName;
			}
			set
			{
				this.headerName  = value;
			}
		}
		/// <summary>
		/// Each label here begins with a space before "Name:", so it is not the same text as the
		/// header.
		/// </summary>
		public override string ToString()
		{
			switch(fieldName)
			{
				case (int)FieldNames.FirstName:
					return " Name: First Name";
				case (int)FieldNames.DisplayName:
					return " Name: Combined Name";
				case (int)FieldNames.PreferredName:
					return " Name: Preferred Name";
				case (int)FieldNames.Surname:
					return " Name: Surname";
				case (int)FieldNames.Title:
					return " Name: Title";
				default:
					return "";
			}

		}
		public string getXSLField()
		{
			switch(fieldName)
			{
				case (int)FieldNames.FirstName:
					return "<xsl:value-of select=\"name/fname\" />";
				case (int)FieldNames.DisplayName:
					// DisplayName reads the displayname element, which is the value exported under
					// the Combined Name header.
					return "<xsl:value-of select=\"name/displayname\" />";
				case (int)FieldNames.PreferredName:
                    return "<xsl:value-of select=\"name/pname\" />";
				case (int)FieldNames.Surname:
					return "<xsl:value-of select=\"name/surname\" />";
				case (int)FieldNames.Title:
					return "<xsl:value-of select=\"name/title\" />";
				default:
					return "";
			}
		}
		/// <summary>
		/// Returns the Name property as stored, with no quoting or escaping applied here.
		/// </summary>
		public string getCSVData(ClubManagerData.Member member)
		{
			switch(fieldName)
			{
				case (int)FieldNames.FirstName:
					return member.Name.FirstName;
				case (int)FieldNames.DisplayName:
					return member.Name.DisplayName;
				case (int)FieldNames.PreferredName:
					return member.Name.PreferredName;
				case (int)FieldNames.Surname:
					return member.Name.Surname;
				case (int)FieldNames.Title:
					return member.Name.Title;
				default:
					return "";
			}
		}
		public double FontSize
		{
			get
			{
				return this.fontSize;
			}
			set
			{
				this.fontSize  = value;
			}
		}

		public double FieldWidth
		{
			get
			{
				return this.fieldSize;
			}
			set
			{
				this.fieldSize  = value;
			}
		}

		#region ISerializable Members
		private static int classVersion = 1;
		private int fieldName;
		private string headerName;
		private double fontSize;
		private double fieldSize;		
		/// <summary>
		/// Writes the version and instance fields under the keys the protected constructor reads;
		/// FieldWidth is saved as fieldSize.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("classVersion",FixedExportNameFields.classVersion);
			info.AddValue("fieldName",fieldName);
			info.AddValue("headerName",headerName);
			info.AddValue("fontSize",fontSize);
			info.AddValue("fieldSize",fieldSize);
		}

		protected FixedExportNameFields(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc)
		{
			int ver			= si.GetInt32("classVersion");
			fieldName		= si.GetInt32("fieldName");
			headerName		= si.GetString("headerName");
			fontSize		= si.GetDouble("fontSize");
			fieldSize		= si.GetDouble("fieldSize");
		}		
		#endregion
	}
}
