/*
 * Describes one export column that lists every associated (child) member of a member, chosen by an
 * integer code from FieldNames. The constructor sets a default header from the code, and ToString,
 * getXSLField and getCSVData switch on the same stored code. The XSLT loops over each child-member
 * element, and the CSV text joins one value per child with a pipe, so a member with several
 * children still fills one column. The header, font size and width persist through custom
 * serialization.
 */
using System;
using System.Runtime.Serialization;
namespace ClubManagerInterface
{
	[Serializable]
	public class FixedExportChildMemberFields : IExportFields, ISerializable
	{
		/// <summary>
		/// Values are 0 to 3 in declaration order and are stored as plain integers, so keep
		/// existing members in place when adding new ones.
		/// </summary>
		public enum FieldNames{
			FirstName,
			Surname,
            DOB,
            CombinedName
		}
		public FixedExportChildMemberFields(int fieldName)
		{
			this.fieldName	= fieldName;
			switch(fieldName)
			{
					case (int)FieldNames.DOB:
						headerName	= "Associated Member: Date of Birth";
						break;
					case (int)FieldNames.FirstName:
						headerName	= "Associated Member: First Name";
					break;
					case (int)FieldNames.Surname:
						headerName	= "Associated Member: Surname";
					break;
				    case (int)FieldNames.CombinedName:
				        headerName = "Associated Member: Combined Name";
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
				case (int)FieldNames.DOB:
					return "Associated Member: Date of Birth";
				case (int)FieldNames.FirstName:
					return "Associated Member: First Name";
				case (int)FieldNames.Surname:
					return "Associated Member: Surname";
                case (int)FieldNames.CombinedName:
				    return "Associated Member: Combined Name";
				default:
					return "";
			}

		}
		/// <summary>
		/// Each case wraps one value-of in an fo:block inside an xsl:for-each over
		/// child-members/child-member. The rendered cell gets one block per child and stays empty
		/// when there are none.
		/// </summary>
		public string getXSLField()
		{
			string result = "";
			switch(fieldName)
			{
				case (int)FieldNames.DOB:
					result = 				
						"<xsl:for-each select=\"child-members/child-member\">";
					result += 
							"<fo:block><xsl:value-of select=\"dob\" /></fo:block> ";
					result +=
						"</xsl:for-each>";
					return result;
				case (int)FieldNames.FirstName:
					result = 				
						"<xsl:for-each select=\"child-members/child-member\">";
					result += 
						"<fo:block><xsl:value-of select=\"fname\" /></fo:block> ";
					result +=
						"</xsl:for-each>";
					return result;
				case (int)FieldNames.Surname:
					result = 				
						"<xsl:for-each select=\"child-members/child-member\">";
					result += 
						"<fo:block><xsl:value-of select=\"surname\" /></fo:block> ";
					result +=
						"</xsl:for-each>";
					return result;
			    case (int)FieldNames.CombinedName:
            result = 				
				"<xsl:for-each select=\"child-members/child-member\">";
            result += 
				"<fo:block><xsl:value-of select=\"combined-name\" /></fo:block> ";
            result +=
				"</xsl:for-each>";
            return result;

				default:
					return "";
			}
		}
		/// <summary>
		/// Every case appends each child's value plus a pipe and then drops the final character.
		/// For children Ann and Ben, the text Ann|Ben| becomes Ann|Ben. With no children, the
		/// length check returns an empty string before Substring could be called with a length of
		/// minus one.
		/// </summary>
		public string getCSVData(ClubManagerData.Member member)
		{
			string aMemberResult = "";
			switch(fieldName)
			{
				case (int)FieldNames.DOB:
					foreach (ClubManagerData.ChildMember childMember in member.ChildMembersCollection)
						aMemberResult += childMember.Dob + "|";
					if(aMemberResult.Length == 0)
						return "";
					return aMemberResult.Substring(0,aMemberResult.Length-1);
				case (int)FieldNames.FirstName:
					foreach(ClubManagerData.ChildMember childMember in member.ChildMembersCollection)
						aMemberResult += childMember.FirstName + "|";
					if(aMemberResult.Length == 0)
						return "";
					return aMemberResult.Substring(0,aMemberResult.Length-1);
				case (int)FieldNames.Surname:
					foreach(ClubManagerData.ChildMember childMember in member.ChildMembersCollection)
						aMemberResult += childMember.Surname + "|";
					if(aMemberResult.Length == 0)
						return "";
					return aMemberResult.Substring(0,aMemberResult.Length-1);
			    case (int)FieldNames.CombinedName:
			        // When a child's surname is the empty string, the member's own surname is used
			        // instead, so first name Sam with the member surname Lee gives Sam Lee. Only
			        // an exact empty string takes that branch.
			        foreach(ClubManagerData.ChildMember childMember in member.ChildMembersCollection)
			            if(childMember.Surname == "")
			                aMemberResult += childMember.FirstName + " " + member.Name.Surname + "|";
			            else
			                aMemberResult += childMember.FirstName + " " + childMember.Surname + "|";
			        if(aMemberResult.Length == 0)
			            return "";
			        return aMemberResult.Substring(0,aMemberResult.Length-1);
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
		/// Serializes the version and the four instance fields under the same keys the protected
		/// constructor reads.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			info.AddValue("classVersion",FixedExportChildMemberFields.classVersion);
			info.AddValue("fieldName",fieldName);
			info.AddValue("headerName",headerName);
			info.AddValue("fontSize",fontSize);
			info.AddValue("fieldSize",fieldSize);
		}
		protected FixedExportChildMemberFields(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc)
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
