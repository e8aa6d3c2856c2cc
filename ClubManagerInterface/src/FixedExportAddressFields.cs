/*
 * Describes one address column of a member export, chosen by an integer code from the FieldNames
 * enum. The constructor sets a default column header from that code. ToString, getXSLField and
 * getCSVData each switch on the same stored code: ToString gives a label with an "Address:"
 * prefix, getXSLField gives an XSLT value-of expression under the address element, and getCSVData
 * reads the matching Address property of a member. The header, font size and width are kept with
 * the code through custom serialization.
 */
using System;
using System.Runtime.Serialization;
namespace ClubManagerInterface
{
	[Serializable]
	public class FixedExportAddressFields : IExportFields,ISerializable
	{
		/// <summary>
		/// The members take the implicit values 0 to 5 in declaration order. Those integers are
		/// what the constructor takes and what serialization stores, so reordering or inserting
		/// members changes the meaning of codes already saved.
		/// </summary>
		public enum FieldNames{
			Street,
			Street2,
			Suburb,
			PostCode,
			State,
			Country
		}
		/// <summary>
		/// A code outside the enum matches no case, so headerName stays null, and ToString,
		/// getXSLField and getCSVData all return an empty string for it.
		/// </summary>
		public FixedExportAddressFields(int fieldName)
		{
			this.fieldName	= fieldName;
			switch(fieldName)
			{
					case (int)FieldNames.Street:
						headerName	= "Street";
						break;
					case (int)FieldNames.Street2:
						headerName	= "Street 2";
					break;
					case (int)FieldNames.Suburb:
						headerName	= "Suburb";
					break;
					case (int)FieldNames.State:
						headerName	= "State";
					break;
					case (int)FieldNames.PostCode:
						headerName	= "Postcode";
					break;
					case (int)FieldNames.Country:
						headerName	= "Country";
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
		public override string ToString()
		{
			switch(fieldName)
			{
				case (int)FieldNames.Street:
					return "Address: Street";
				case (int)FieldNames.Street2:
					return "Address: Street 2";
				case (int)FieldNames.Suburb:
					return "Address: Suburb";
				case (int)FieldNames.State:
					return "Address: State";
				case (int)FieldNames.PostCode:
					return "Address: Postcode";
				case (int)FieldNames.Country:
					return "Address: Country";
				default:
					return "";
			}

		}
		public string getXSLField()
		{
			switch(fieldName)
			{
				case (int)FieldNames.Street:
					return "<xsl:value-of select=\"address/street\" />";
				case (int)FieldNames.Street2:
					return "<xsl:value-of select=\"address/street2\" />";
				case (int)FieldNames.Suburb:
					return "<xsl:value-of select=\"address/suburb\" />";
				case (int)FieldNames.State:
					return "<xsl:value-of select=\"address/state\" />";
				case (int)FieldNames.PostCode:
					return "<xsl:value-of select=\"address/postcode\" />";
				case (int)FieldNames.Country:
					return "<xsl:value-of select=\"address/country\" />";
				default:
					return "";
			}
		}
		/// <summary>
		/// Returns the member's Address value as it is, with no quoting or escaping applied here.
		/// </summary>
		public string getCSVData(ClubManagerData.Member member)
		{
			switch(fieldName)
			{
				case (int)FieldNames.Street:
					return member.Address.Street;
				case (int)FieldNames.Street2:
					return member.Address.Street2;
				case (int)FieldNames.Suburb:
					return member.Address.Suburb;
				case (int)FieldNames.State:
					return member.Address.State;
				case (int)FieldNames.PostCode:
					return member.Address.Postcode;
				case (int)FieldNames.Country:
					return member.Address.Country;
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
		/// Writes the class version and all four instance fields under fixed keys. These keys must
		/// match the ones the serialization constructor reads back.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("classVersion",FixedExportAddressFields.classVersion);
			info.AddValue("fieldName",fieldName);
			info.AddValue("headerName",headerName);
			info.AddValue("fontSize",fontSize);
			info.AddValue("fieldSize",fieldSize);
		}
		/// <summary>
		/// Restores the fields by the same keys without running the public constructor, so a header
		/// changed through HeaderName survives a round trip.
		/// </summary>
		protected FixedExportAddressFields(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc)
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
