/*
 * Describes one financial-detail column of a member export, chosen by an integer code from
 * FieldNames. The constructor sets a default header. ToString, getXSLField and getCSVData switch
 * on the same stored code to give a label, an XSLT value-of under
 * financial-details/current-details, and the member's current payment value. The header, font size
 * and width persist through custom serialization.
 */
using System;
using System.Runtime.Serialization;
namespace ClubManagerInterface
{
	[Serializable]
	public class FixedExportFinancialInformation : IExportFields, ISerializable
	{
		/// <summary>
		/// PaidUntil is 0 and ReceiptNumber is 1. These integers are what gets stored, so their
		/// order must not change.
		/// </summary>
		public enum FieldNames{
			PaidUntil,
			ReceiptNumber
		}
		public FixedExportFinancialInformation(int fieldName)
		{
			this.fieldName	= fieldName;
			switch(fieldName)
			{
					case (int)FieldNames.PaidUntil:
						headerName	= "Paid Until";
						break;
					case (int)FieldNames.ReceiptNumber:
						headerName	= "Receipt Number";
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
				case (int)FieldNames.PaidUntil:
					return "Financial Details: Paid Until";
				case (int)FieldNames.ReceiptNumber:
					return "Financial Details: Receipt Number";
				default:
					return "";
			}

		}
		public string getXSLField()
		{
			switch(fieldName)
			{
				case (int)FieldNames.PaidUntil:
					return "<xsl:value-of select=\"financial-details/current-details/paid-until\" />";
				case (int)FieldNames.ReceiptNumber:
					return "<xsl:value-of select=\"financial-details/current-details/receipt-number\" />";
					
				default:
					return "";
			}
		}
		/// <summary>
		/// Both cases read member.FinancialDetails.CurrentDetail and return an empty string when it
		/// is null, so a member with no current payment record yields a blank cell instead of an
		/// error. The paid-until date is formatted with ToShortDateString.
		/// </summary>
		public string getCSVData(ClubManagerData.Member member)
		{
			switch(fieldName)
			{
				case (int)FieldNames.PaidUntil:
					if(member.FinancialDetails.CurrentDetail != null)
						return member.FinancialDetails.CurrentDetail.PaidUntil.ToShortDateString();
					return "";
				case (int)FieldNames.ReceiptNumber:
					if(member.FinancialDetails.CurrentDetail != null)
						return member.FinancialDetails.CurrentDetail.ReceiptNumber;
					return "";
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
		/// Writes the version and all instance fields under keys the serialization constructor
		/// reads back; renaming a key breaks reading saved data.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("classVersion",FixedExportFinancialInformation.classVersion);
			info.AddValue("fieldName",fieldName);
			info.AddValue("headerName",headerName);
			info.AddValue("fontSize",fontSize);
			info.AddValue("fieldSize",fieldSize);
		}
		protected FixedExportFinancialInformation(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc)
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
