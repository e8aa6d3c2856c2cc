/*
 * Builds a ClubData from a fixed set of seeded lookup values plus an XML file of member records.
 * ReadAscXmlData first adds the club name, rack asset types, membership types, default member
 * information keys and one external organisation with its own membership types. It then loads the
 * XML and, for each /club-data/member element, creates a Member and passes the node to the private
 * helpers. The helpers look seeded entries up by name, so seeding has to happen before parsing.
 * Many required elements are read with SelectNodes(...)[0] and end the whole import when absent,
 * while optional parts are caught and only logged.
 */
using System;
using System.Xml;
using log4net;

namespace ClubManagerData.ExternalDataReader
{
	/// <summary>
	/// Import an extensible xml club data format
	/// </summary>
	public class AscXmlDataReader
	{
		/// <summary>
		/// One logger shared by every static method of the class.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(typeof(AscXmlDataReader));

		public AscXmlDataReader()
		{
		}
		/// <summary>
		/// A null clubData returns before the file is opened. Every call appends to the existing
		/// collections rather than replacing them, so reading twice into the same ClubData
		/// duplicates the seeded types and the members.
		/// </summary>
		public static void ReadAscXmlData(string filePath, ClubData clubData)
		{
			if (clubData == null)
				return;

			clubData.ClubName = "Northbay Boating Association";

			clubData.AssetTypesCollection.Add(new AssetType("Top Rack"));
			clubData.AssetTypesCollection.Add(new AssetType("Middle Rack"));
			clubData.AssetTypesCollection.Add(new AssetType("Bottom Rack"));
			clubData.AssetTypesCollection.Add(new AssetType("Minnow Rack"));

			clubData.MembershipTypes.Add(new MembershipType("Senior"));
			clubData.MembershipTypes.Add(new MembershipType("Junior"));
			clubData.MembershipTypes.Add(new MembershipType("Associate"));
			clubData.MembershipTypes.Add(new MembershipType("Student"));
			clubData.MembershipTypes.Add(new MembershipType("Pensioner"));
			clubData.MembershipTypes.Add(new MembershipType("Corporate"));
			clubData.MembershipTypes.Add(new MembershipType("Honorary"));
			clubData.MembershipTypes.Add(new MembershipType("Life"));
			clubData.MembershipTypes.Add(new MembershipType("Family"));


			clubData.DefaultMemberInformationCollection.Add(new MemberInformation("Special Skills", ""));
			clubData.DefaultMemberInformationCollection.Add(new MemberInformation("Sex", ""));
			clubData.DefaultMemberInformationCollection.Add(new MemberInformation("Spouse Name", ""));
			clubData.DefaultMemberInformationCollection.Add(new MemberInformation("Home Telephone", ""));
			clubData.DefaultMemberInformationCollection.Add(new MemberInformation("Business Telephone", ""));
			clubData.DefaultMemberInformationCollection.Add(new MemberInformation("Mobile Phone", ""));
			clubData.DefaultMemberInformationCollection.Add(new MemberInformation("Registered Boat", ""));
			clubData.DefaultMemberInformationCollection.Add(new MemberInformation("Power Boat License", ""));
			clubData.DefaultMemberInformationCollection.Add(new MemberInformation("Email Address", ""));

			clubData.ExternalOrganisationsCollection.Add(new ExternalOrganisation("Yachting Victoria"));
			// Index 0 is taken to be the organisation added just above, which holds only when the
			// collection started empty; getVycDetails later receives this same entry.
			clubData.ExternalOrganisationsCollection[0].MembershipTypesCollection.Add(new MembershipType("Silver Card"));
			clubData.ExternalOrganisationsCollection[0].MembershipTypesCollection.Add(new MembershipType("family-senior"));
			clubData.ExternalOrganisationsCollection[0].MembershipTypesCollection.Add(new MembershipType("junior"));
			clubData.ExternalOrganisationsCollection[0].MembershipTypesCollection.Add(new MembershipType("family-junior"));
			clubData.ExternalOrganisationsCollection[0].MembershipTypesCollection.Add(new MembershipType("senior"));


			XmlDocument doc = new XmlDocument();
			// A missing file or malformed XML throws here, after the seeding above has already
			// changed clubData.
			doc.Load(filePath);

			foreach (
				XmlNode xmlMemberNode in doc.SelectNodes("/club-data/member"))
			{
				string firstName = getNameDetail(xmlMemberNode, "fname");
				string preferredName = getNameDetail(xmlMemberNode, "pname");
				string surname = getNameDetail(xmlMemberNode, "surname");
				string title = getNameDetail(xmlMemberNode, "title");

				string street = getAddressDetail(xmlMemberNode, "street");
				string suburb = getAddressDetail(xmlMemberNode, "suburb");
				string postcode = getAddressDetail(xmlMemberNode, "pcode");
				string state = getAddressDetail(xmlMemberNode, "state");

				// Add returns the new index, which is used to fetch the stored Member; the second
				// address line and the last constructor argument are left empty.
				int newMemberIndex = clubData.Members.Add(new Member(firstName, preferredName, surname, title, street, "", suburb, postcode, state, ""));
				Member newMember = clubData.Members[newMemberIndex];

				addRacksToMember(newMember, xmlMemberNode, clubData);
				// May be null for an unrecognised code; getVycDetails checks for that, so this
				// call must stay before it.
				newMember.MembershipDetails.MembershipType = getMemberShipType(xmlMemberNode, clubData);
				newMember.MembershipDetails.DateJoined =  getDateJoined(xmlMemberNode);

				// new ChildMembers
				getChildMembers(xmlMemberNode, newMember);
				// external memberships (Yachting Victoria)
				getVycDetails(xmlMemberNode, newMember, clubData.ExternalOrganisationsCollection[0]);

				// Runs after the child members are loaded, though it does not depend on them.
				getFinancialDetails(xmlMemberNode, newMember);

				// XML values are added before the defaults below, so the default loop only fills
				// keys the XML did not supply and never overwrites an imported value.
				AddMemberInformation(xmlMemberNode, newMember);

				if (newMember.FinancialDetails.CurrentDetail == null)
					log.Debug("No Current Financial Details for: " + newMember.Name.FirstName + " " + newMember.Name.Surname);

				// Each default is copied into a new MemberInformation, so members do not share one
				// information object.
				foreach (MemberInformation defaultMemInfo in clubData.DefaultMemberInformationCollection)
					if (!newMember.MemberInformation.Contains(defaultMemInfo.InformationKey))
						newMember.MemberInformation.Add(new MemberInformation(defaultMemInfo.InformationKey, defaultMemInfo.InformationValue));
			}
		}

		/// <summary>
		/// Each history payment overwrites CurrentDetail in document order, then current-details
		/// overwrites it again if it parses. For example, two readable payments A then B with no
		/// current-details leave B as the current detail.
		/// </summary>
		private static void getFinancialDetails(XmlNode node, Member member)
		{
			// get the details from previous years in case the current details are empty
			foreach(XmlNode paymentNode in node.SelectNodes("financial-details/financial-history/payment"))
			{
				try
				{
					member.FinancialDetails.CurrentDetail = extractFinancialDetail(paymentNode);
				}
				catch 
				{
					// A payment missing paid-until or receipt-num is skipped and the previous
					// value is kept.
					System.Console.WriteLine("Financial Error: " + paymentNode.InnerXml);
				}
			}

			// get the current details
			try
			{
				// When current-details is absent, the lookup fails, the exception is caught, and
				// the last history payment remains.
				member.FinancialDetails.CurrentDetail = extractFinancialDetail(node.SelectNodes("financial-details/current-details")[0]);
			}
			catch 
			{
				log.Debug((string) "Current Financial Error: " + member.Name.Surname);
			}
		}

		/// <summary>
		/// Both paid-until and receipt-num children are required; a missing one throws to the
		/// caller, which catches it. paid-until is read as eight digits: characters 0–3 are the
		/// year, 4–5 the month and 6–7 the day.
		/// </summary>
		private static FinancialDetail extractFinancialDetail(XmlNode financialNode)
		{
			string paidUntil = financialNode.SelectNodes("paid-until")[0].InnerText;
			string receiptNumber = financialNode.SelectNodes("receipt-num")[0].InnerText;

			// Text shorter than eight characters, non-digits, or an impossible date such as month
			// 13 leave this default in place.
			DateTime paidUntilDate = new DateTime(1900, 1, 1, 0, 0, 0);
			try
			{
				paidUntilDate = new DateTime(
					Convert.ToInt32(paidUntil.Substring(0, 4)),
					Convert.ToInt32(paidUntil.Substring(4, 2)),
					Convert.ToInt32(paidUntil.Substring(6, 2)),
					0,
					0,
					0);
			}
			catch {}

			return new FinancialDetail(paidUntilDate, receiptNumber);
		}

		/// <summary>
		/// Both name and dob are required for every child-member element, and a missing one throws
		/// out of the import.
		/// </summary>
		private static void getChildMembers(XmlNode node, Member member)
		{
			foreach (XmlNode childMemberNode in node.SelectNodes("child-members/child-member"))
			{
				string name = childMemberNode.SelectNodes("name")[0].InnerText;
				string dob = childMemberNode.SelectNodes("dob")[0].InnerText;

				string firstName = name;
				string surname = "";
				// Splits on single spaces and keeps only the first two words, so "A B C" gives
				// first name "A" and surname "B", with "C" dropped. A single word becomes the
				// first name with an empty surname.
				if (name.Split(' ').Length > 1)
				{
					firstName = name.Split(' ')[0];
					surname = name.Split(' ')[1];
				}

				DateTime dobInDateTimeFormat = new DateTime(1900, 01, 01);
				// if decoding fails it will return 1/1/1900
				try
				{
					int year = Convert.ToInt32(dob.Substring(0, 4));
					int month = Convert.ToInt32(dob.Substring(4, 2));
					int day = Convert.ToInt32(dob.Substring(6, 2));

					dobInDateTimeFormat = new DateTime(year, month, day);
				}	
				catch {}
				member.ChildMembersCollection.Add(new ChildMember(firstName, surname, dobInDateTimeFormat));
			}

		}

		/// <summary>
		/// Members whose type is Associate, Honorary or Corporate get no external memberships. The
		/// others must have a primary-club of exactly "ASC". Each paid-for node then adds one
		/// membership: the text "PrimaryMember" marks the member themselves, and any other text
		/// names a child member.
		/// </summary>
		private static void getVycDetails(XmlNode node, Member member, ExternalOrganisation yachtingVictoria)
		{
			if (member.MembershipDetails.MembershipType == null)
			{
				System.Console.WriteLine("Member without membershipType: " + member.Name.FirstName);
				return;
			}
				
			// don't import details for Associates, Corporates or Honoraries as 
			if (member.MembershipDetails.MembershipType.MembershipTypeName != "Associate" &&
				member.MembershipDetails.MembershipType.MembershipTypeName != "Honorary" &&
				member.MembershipDetails.MembershipType.MembershipTypeName != "Corporate")
			{
				// get the primary club
				string primaryClub = "";
				// A member with no primary-club element gets no external memberships.
				try
				{
					primaryClub = node.SelectNodes("vyc-details/primary-club")[0].InnerText;
				}
				catch 
				{
					System.Console.WriteLine("No Primary Club for: " + member.Name.FirstName + " " + member.Name.Surname);
					return;
				}

				if (primaryClub == "ASC")
				{
					// default membership type Silver Card for importing data
					foreach(XmlNode vycNode in node.SelectNodes("vyc-details/paid-for"))
					{
						// These defaults hold when the attributes are absent. The member-type
						// value is then looked up by name among the organisation's seeded types.
						string membershipType = "Silver Card";
						string vycId = "NA";
						try 
						{
							membershipType = vycNode.Attributes["member-type"].Value;
						}
						catch {} // membership type not set...

						try
						{
							vycId = vycNode.Attributes["member-id"].Value.ToString();
						}
						catch{} // member Id not set

						if (vycNode.InnerText == "PrimaryMember")
						{
							// Every imported membership gets the same fixed start and end dates,
							// whatever the XML holds.
							member.ExternalMembershipsCollection.Add(
								new ExternalMembership(
								yachtingVictoria,
								true,
								null,
								vycId,
								yachtingVictoria.MembershipTypesCollection[membershipType],
								new DateTime(2005, 9, 30),
								new DateTime(2005, 9, 30)));
						}
						else
						{
							ChildMember childMember = null;
							// The first name is compared without regard to case, and the last
							// matching child in the collection wins.
							foreach (ChildMember checkChildMember in member.ChildMembersCollection)
								if (checkChildMember.FirstName.ToLower() == vycNode.InnerText.ToLower())
									childMember = checkChildMember;

							if (childMember == null)
								System.Console.WriteLine("Couldn't Find: " + vycNode.InnerText.ToLower());
							else
								member.ExternalMembershipsCollection.Add(
									new ExternalMembership(
									yachtingVictoria,
									false,
									childMember,
									vycId,
									yachtingVictoria.MembershipTypesCollection[membershipType],
									new DateTime(2005, 9, 30),
									new DateTime(2005, 9, 30)));
						}
					}
				}
				else
				{
					System.Console.WriteLine("Non ASC Membership: " + node.InnerXml);
				}
		

			}
		}

		/// <summary>
		/// Reads key-value member information and duplicates it against a members details
		/// </summary>
		private static void AddMemberInformation(XmlNode node, Member member)
		{
			// Each info element must have both key and value children.
			foreach(XmlNode infoNode in node.SelectNodes("member-information/info"))
			{
				string key = infoNode.SelectNodes("key")[0].InnerText;
				string val = infoNode.SelectNodes("value")[0].InnerText;

				// Sets the value in place when the member already has the key from the defaults.
				member.MemberInformation[key] = val;
			}
		}

		/// <summary>
		/// Converts Date returned from XML into a DateTime value
		/// </summary>
		private static DateTime getDateJoined(XmlNode node)
		{
			// Throws when the element is absent, which stops the whole import; bad text or an
			// impossible date only falls back to 1 Jan 1900.
			string dateJoined = node.SelectNodes("membershipDetails/dateJoined")[0].InnerText;
			// A string shorter than eight characters throws from Substring, and the catch keeps
			// this default.
			int year = 1900;
			int month = 1;
			int day = 1;
			DateTime dateJoinedInDateTimeFormat = new DateTime(year, month, day, 0, 0, 0);

			try
			{
				year = Convert.ToInt32(dateJoined.Substring(0, 4));
				month = Convert.ToInt32(dateJoined.Substring(4, 2));
				day = Convert.ToInt32(dateJoined.Substring(6, 2));
				dateJoinedInDateTimeFormat = new DateTime(year, month, day, 0, 0, 0);
			}	
			catch(Exception e)
			{
				log.Debug("Couldn't convert dateJoined: " + dateJoined, e);
			}

			return dateJoinedInDateTimeFormat;
		}

		// mapping xml element values to existing member types
		private static MembershipType getMemberShipType(XmlNode node, ClubData clubData)
		{
			// The codes are single upper-case letters and the match is case-sensitive, so "T"
			// gives Student while "t" or an empty element falls through to null.
			string unsupportedMemberShipType = node.SelectNodes("membershipDetails/memberShipType")[0].InnerText;
			switch(unsupportedMemberShipType)
			{
				case "S" :
					return clubData.MembershipTypes["Senior"];
				case "T" :
					return clubData.MembershipTypes["Student"];
				case "C" :
					return clubData.MembershipTypes["Corporate"];
				case "J" :
					return clubData.MembershipTypes["Junior"];
				case "P" :
					return clubData.MembershipTypes["Pensioner"];
				case "F" :
					return clubData.MembershipTypes["Family"];
				case "A" :
					return clubData.MembershipTypes["Associate"];
				case "L" :
					return clubData.MembershipTypes["Life"];
				case "H" :
					return clubData.MembershipTypes["Honorary"];
			}
			System.Console.WriteLine("Unable to find: " + unsupportedMemberShipType);
			// return null, target code will throw an error if there is
			// no mapping
			return null;
		}

		private static string getNameDetail(XmlNode node, string fieldName)
		{
			// The element must exist under name/, otherwise the exception ends the whole import.
			return node.SelectNodes("name/" + fieldName)[0].InnerText;
		}

		private static string getAddressDetail(XmlNode node, string fieldName)
		{
			return node.SelectNodes("address/" + fieldName)[0].InnerText;
		}

		private static void addRacksToMember(Member member, XmlNode node, ClubData clubData)
		{
			// Each rack element adds quantity new Asset objects to the club and links each one to
			// the member. A missing or non-numeric quantity becomes 1, and zero or a negative
			// number adds nothing.
			foreach (XmlNode rackNode in node.SelectNodes("racks/rack"))
			{
				string rackType = rackNode.SelectNodes("racktype")[0].InnerText;
				int quantity = 1;
				try
				{
					quantity = Convert.ToInt32(rackNode.SelectNodes("quantity")[0].InnerText);
				}
				catch {} // default to 1 

				if (rackType != null)
				{
					// An unknown rack type is only warned about, and the assets are still created
					// with whatever the type lookup returns.
					if (clubData.AssetTypesCollection[rackType] == null)
					{
						log.Warn("*** No rack asset found for: " + member.Name.DisplayName +" (" + rackType +")");
					}

					// generate x number of racks
					for (int rackIter =0; rackIter < quantity ; rackIter ++)
					{
						int i = clubData.AssetsCollection.Add(new Asset("Generic Rack", clubData.AssetTypesCollection[rackType]));
						log.Debug("Asset Count: " + clubData.AssetsCollection.Count + " index: " + i);
						log.Debug("Asset Types Count: " + clubData.AssetTypesCollection.Count);
						log.Debug("Asset Type: "+ clubData.AssetsCollection[i].AssetTypeName);
						// The same Asset instance is held by both the club collection and the
						// member's collection.
						member.AssetsCollection.Add(clubData.AssetsCollection[i]);
					}
				}
				else
					System.Console.WriteLine("*** Couldn't find: " + rackType);
			}
		}

	}
}
