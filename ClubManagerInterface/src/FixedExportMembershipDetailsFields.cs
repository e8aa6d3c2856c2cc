/*
 * Describes one membership-detail column of a member export, chosen by an integer code from
 * FieldNames. The constructor sets a default header. ToString, getXSLField and getCSVData each
 * switch on the same stored code to give a "Member Details:" label, an XSLT value-of under
 * membership-details, and the matching value from the member's MembershipDetails. The header can
 * be replaced through HeaderName, while the ToString label stays fixed. The header, font size and
 * width persist through custom serialization.
 */
using System;
using System.Runtime.Serialization;
namespace ClubManagerInterface
{
	[Serializable]
	public class FixedExportMembershipDetailsFields : IExportFields, ISerializable
	{
		/// <summary>
		/// Codes run 0 to 6 in this order, so MembershipNumber is 5 and MembershipNotes is 6, even
		/// though the switches list them the other way round. Only the declared order matters for
		/// stored values.
		/// </summary>
		public enum FieldNames{
			MembershipType,
			Cost,
			DiscountCost,
			DateJoined,
			DOB,
			MembershipNumber,
			MembershipNotes
		}
		public FixedExportMembershipDetailsFields(int fieldName)
		{
			this.fieldName			= fieldName;
			switch(fieldName)
			{
					case (int)FieldNames.MembershipType:
						headerName	= "Membership Type";
						break;
					case (int)FieldNames.Cost:
						headerName	= "Membership Cost";
					break;
					case (int)FieldNames.DiscountCost:
						headerName	= "Membership Discount Cost";
					break;
					case (int)FieldNames.DateJoined:
						headerName	= "Date Joined";
					break;
					case (int)FieldNames.DOB:
						headerName	= "Date of Birth";
					break;
					case (int)FieldNames.MembershipNotes:
						headerName	= "Membership Notes";
					break;
					case (int)FieldNames.MembershipNumber:
						headerName	= "Membership Number";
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
				case (int)FieldNames.MembershipType:
					return "Member Details: Membership Type";
				case (int)FieldNames.Cost:
					return "Member Details: Membership Cost";
				case (int)FieldNames.DiscountCost:
					return "Member Details: Membership Discount Cost";
				case (int)FieldNames.DateJoined:
					return "Member Details: Date Joined";
				case (int)FieldNames.DOB:
					return "Member Details: Date of Birth";
				case (int)FieldNames.MembershipNotes:
					return "Member Details: Membership Notes";
				case (int)FieldNames.MembershipNumber:
					return "Member Details: Membership Number";
				default:
					return "";
			}

		}
		/// <summary>
		/// Each value-of path names an element under membership-details, such as
		/// membership-datejoined for DateJoined. These names must match the XML the stylesheet is
		/// applied to, or the cell comes out empty.
		/// </summary>
		public string getXSLField()
		{
			switch(fieldName)
			{
				case (int)FieldNames.MembershipType:
					return "<xsl:value-of select=\"membership-details/membership-type\" />";
				case (int)FieldNames.Cost:
					return "<xsl:value-of select=\"membership-details/membership-cost\" />";
				case (int)FieldNames.DiscountCost:
					return "<xsl:value-of select=\"membership-details/membership-discount-cost\" />";
				case (int)FieldNames.DateJoined:
					return "<xsl:value-of select=\"membership-details/membership-datejoined\" />";
				case (int)FieldNames.DOB:
					return "<xsl:value-of select=\"membership-details/membership-dob\" />";
				case (int)FieldNames.MembershipNotes:
					return "<xsl:value-of select=\"membership-details/membership-notes\" />";
				case (int)FieldNames.MembershipNumber:
					return "<xsl:value-of select=\"membership-details/membership-number\" />";
					
				default:
					return "";
			}
		}
		/// <summary>
		/// Type name, cost and discount cost come through MembershipDetails.MembershipType, while
		/// the dates, notes and number come straight from MembershipDetails. The costs are turned
		/// to text with their own ToString, and both dates use ToShortDateString.
		/// </summary>
		public string getCSVData(ClubManagerData.Member member)
		{
			switch(fieldName)
			{
				case (int)FieldNames.MembershipType:
					return member.MembershipDetails.MembershipType.MembershipTypeName;
				case (int)FieldNames.Cost:
					return member.MembershipDetails.MembershipType.Cost.ToString();
				case (int)FieldNames.DiscountCost:
					return member.MembershipDetails.MembershipType.DiscountCost.ToString();
				case (int)FieldNames.DateJoined:
					return member.MembershipDetails.DateJoined.ToShortDateString();
				case (int)FieldNames.DOB:
					return member.MembershipDetails.Dob.ToShortDateString();
				case (int)FieldNames.MembershipNotes:
					return member.MembershipDetails.MembershipNotes;
				case (int)FieldNames.MembershipNumber:
					return member.MembershipDetails.MembershipNumber;
					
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
		/// Stores the version and the four instance fields; the FieldWidth value is written under
		/// the key fieldSize.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("classVersion",FixedExportMembershipDetailsFields.classVersion);
			info.AddValue("fieldName",fieldName);
			info.AddValue("headerName",headerName);
			info.AddValue("fontSize",fontSize);
			info.AddValue("fieldSize",fieldSize);
		}
		/// <summary>
		/// Rebuilds the object from the stored keys instead of through the public constructor, so a
		/// saved header text is kept even if it differs from the default.
		/// </summary>
		protected FixedExportMembershipDetailsFields(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc)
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
