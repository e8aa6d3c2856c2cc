/*
 * Builds the intermediate XML that the report XSLT templates transform: a club-data root with one
 * member element per member of the given collection. Each member gets the same child sections in
 * the same order (name, address, information pairs, financial details, membership details, bill
 * items, child members, external memberships and assets), each written by one private helper
 * through CreateNode, so every section element exists even when it has no content. Bill items are
 * filtered per member by each item's member filters and, when child filters are present, expanded
 * once per matching child. The root is attached to the document only after all members are built.
 */
using System;
using System.Xml;
using ClubManagerData;
using ClubManagerData.Filters;

namespace ClubManagerReporting
{
	/// <summary>
	/// IntermediateXmlCreator
	/// This creates the appropriate XML format for a transform 
	/// </summary>
	public class IntermediateXmlCreator
	{

		public IntermediateXmlCreator()
		{
		}

		/// <summary>
		/// Overload for reports without bills: uses every member of the club and passes null for
		/// both bill collections, so each member gets empty bill-items and optional-bill-items
		/// elements.
		/// </summary>
		public static XmlDocument CreateIntermediateXml(ClubData clubData)
		{
			return CreateIntermediateXml(clubData, clubData.Members, null, null);
		}

		/// <summary>
		/// The members argument, not clubData.Members, decides which member elements appear, so
		/// callers can pass a chosen subset; either bill collection may be null.
		/// </summary>
		public static XmlDocument CreateIntermediateXml(ClubData clubData, MembersExtendedCollection members, BillItemsCollection billItems, BillItemsCollection optionalBillItems)
		{
			XmlDocument xmlDoc = new XmlDocument();
			XmlNode root = xmlDoc.CreateNode(XmlNodeType.Element, "club-data", "");
				// The order of the helper calls below sets the order of the child elements under
				// each member.
				foreach (Member member in members)
				{
					XmlNode memberNode = root.AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, "member", ""));
					CreateMemberNameNode(member, memberNode, xmlDoc);
					CreateMemberAddressNode(member, memberNode, xmlDoc);
					CreateMemberInformation(member, memberNode, xmlDoc);
					CreateMemberFinancialInformation(member, memberNode, xmlDoc);
					CreateMemberDetails(member, memberNode,xmlDoc);
					CreateMemberBillItems(member, memberNode, xmlDoc, billItems, optionalBillItems);
					CreateChildMembers(member, memberNode, xmlDoc);
					CreateExternalMemberships(member, memberNode, xmlDoc);
					CreateAssets(member, memberNode, xmlDoc);
				}

			// Nodes are created through xmlDoc, so the tree built detached under root can be
			// appended here as the document's single root element.
			xmlDoc.AppendChild(root);
			return xmlDoc;
		}


		private static void CreateMemberNameNode(Member member, XmlNode memberNode, XmlDocument xmlDoc)
		{
			XmlNode name = CreateNode(memberNode, "name", xmlDoc);
			XmlNode firstName = CreateNode(name, "fname", xmlDoc);
			XmlNode preferredName = CreateNode(name, "pname", xmlDoc);
			XmlNode surname = CreateNode(name, "surname", xmlDoc);
			XmlNode title = CreateNode(name, "title", xmlDoc);
			XmlNode displayName = CreateNode(name, "displayname", xmlDoc);

			firstName.InnerText = member.Name.FirstName;
			preferredName.InnerText = member.Name.PreferredName;
			surname.InnerText = member.Name.Surname;
			title.InnerText = member.Name.Title;
			displayName.InnerText = member.Name.DisplayName;
		}

		/// <summary>
		/// Creates an element with no namespace, owned by xmlDoc, appends it to the parent and
		/// returns the appended node so callers can nest further children or set its text.
		/// </summary>
		private static XmlNode CreateNode(XmlNode parentNode, string nodeName, XmlDocument xmlDoc)
		{
			return parentNode.AppendChild(xmlDoc.CreateNode(XmlNodeType.Element, nodeName, ""));
		}

		private static void CreateMemberAddressNode(Member member, XmlNode memberNode, XmlDocument xmlDoc)
		{
			XmlNode address = CreateNode(memberNode, "address", xmlDoc);
			XmlNode street = CreateNode(address, "street", xmlDoc);
			XmlNode street2 = CreateNode(address, "street2", xmlDoc);
			XmlNode suburb = CreateNode(address, "suburb", xmlDoc);
			XmlNode suburbUpper = CreateNode(address, "suburbUpper", xmlDoc);
			XmlNode postcode = CreateNode(address, "postcode", xmlDoc);
			XmlNode state = CreateNode(address, "state", xmlDoc);
			XmlNode country = CreateNode(address, "country", xmlDoc);
			street.InnerText = member.CurrentMailingAddress.Street;
			street2.InnerText = member.CurrentMailingAddress.Street2;
			suburb.InnerText = member.CurrentMailingAddress.Suburb;
			// Upper-cased copy of the suburb, e.g. "Newtown" becomes "NEWTOWN"; Suburb must be
			// non-null here because ToUpper is called on it, and the casing follows the current
			// culture.
			suburbUpper.InnerText = member.CurrentMailingAddress.Suburb.ToUpper();
			postcode.InnerText = member.CurrentMailingAddress.Postcode;
			state.InnerText = member.CurrentMailingAddress.State;
			country.InnerText = member.CurrentMailingAddress.Country;
		}

		private static void CreateMemberInformation(Member member, XmlNode memberNode, XmlDocument xmlDoc)
		{
			XmlNode memberInformationNode = CreateNode(memberNode,"member-information",xmlDoc);
				// One info element with key and value per entry; with no entries,
				// member-information stays empty.
				foreach (MemberInformation memberInformation in member.MemberInformation)
				{
					XmlNode info = CreateNode(memberInformationNode, "info", xmlDoc);
					XmlNode key = CreateNode(info, "key", xmlDoc);
					XmlNode val = CreateNode(info, "value", xmlDoc);
				
					key.InnerText = memberInformation.InformationKey;
					val.InnerText = memberInformation.InformationValue;
								
				}
		}

		

		private static void CreateMemberFinancialInformation(Member member, XmlNode memberNode, XmlDocument xmlDoc)
		{
			
			XmlNode financialDetailsNode = CreateNode(memberNode, "financial-details", xmlDoc);
			XmlNode currentDetailsNode = CreateNode(financialDetailsNode, "current-details", xmlDoc);
			XmlNode paidUntilNode = CreateNode(currentDetailsNode, "paid-until", xmlDoc);
			XmlNode receiptNumberNode = CreateNode(currentDetailsNode, "receipt-number", xmlDoc);
			XmlNode paidUntilNumNode = CreateNode(currentDetailsNode, "paid-until-num", xmlDoc);

			// Without a current detail, paid-until and receipt-number stay empty and
			// paid-until-num is set to "0", so paid-until-num always has text.
			if (member.FinancialDetails.CurrentDetail != null)
			{
				paidUntilNode.InnerText = member.FinancialDetails.CurrentDetail.PaidUntil.ToShortDateString();
				// paid-until holds the short date in the current culture, while paid-until-num
				// holds whatever TalvoTec.DateUtils.getDate returns for the same date.
				paidUntilNumNode.InnerText = TalvoTec.DateUtils.getDate(member.FinancialDetails.CurrentDetail.PaidUntil);
				receiptNumberNode.InnerText = member.FinancialDetails.CurrentDetail.ReceiptNumber;
			}
			else
				paidUntilNumNode.InnerText = "0";
		}

		private static void CreateMemberDetails(Member member, XmlNode memberNode, XmlDocument xmlDoc)
		{
			XmlNode memberDetailsNode = CreateNode(memberNode, "membership-details", xmlDoc);
			XmlNode memberType = CreateNode(memberDetailsNode, "membership-type", xmlDoc);
			XmlNode dateJoined = CreateNode(memberDetailsNode, "membership-datejoined", xmlDoc);
			XmlNode dob = CreateNode(memberDetailsNode, "membership-dob", xmlDoc);
			XmlNode memberNumber = CreateNode(memberDetailsNode, "membership-number", xmlDoc);
			XmlNode notesNode = CreateNode(memberDetailsNode, "membership-notes", xmlDoc);
			XmlNode cost = CreateNode(memberDetailsNode, "membership-cost", xmlDoc);
			XmlNode discountCost = CreateNode(memberDetailsNode, "membership-discount-cost", xmlDoc);
			
			// Without a membership type the type, cost and discount cost are all empty strings;
			// the join date, birth date, number and notes are written either way.
			if (member.MembershipDetails.MembershipType != null)
			{
				memberType.InnerText = member.MembershipDetails.MembershipType.MembershipTypeName;
				// Convert.ToString formats the cost with the current culture.
				cost.InnerText = System.Convert.ToString(member.MembershipDetails.MembershipType.Cost);
				discountCost.InnerText = System.Convert.ToString(member.MembershipDetails.MembershipType.DiscountCost);
			}	
			else
			{
				memberType.InnerText = "";
				cost.InnerText = "";
				discountCost.InnerText = "";
			}
			dateJoined.InnerText = member.MembershipDetails.DateJoined.ToShortDateString();
			dob.InnerText = member.MembershipDetails.Dob.ToShortDateString();
			memberNumber.InnerText = member.MembershipDetails.MembershipNumber;
			notesNode.InnerText = member.MembershipDetails.MembershipNotes;
		}

		private static void CreateChildMembers(Member member, XmlNode memberNode, XmlDocument xmlDoc)
		{
			XmlNode childMembersNode = CreateNode(memberNode, "child-members", xmlDoc); 
			foreach (ChildMember childMember in member.ChildMembersCollection)
			{
				XmlNode childMemberNode = CreateNode(childMembersNode, "child-member", xmlDoc);
				XmlNode childFnameNode = CreateNode(childMemberNode, "fname", xmlDoc);
				XmlNode childSurnameNode = CreateNode(childMemberNode, "surname", xmlDoc);
				XmlNode childCombinedNameNode = CreateNode(childMemberNode, "combined-name", xmlDoc);
				XmlNode childDobNode = CreateNode(childMemberNode, "dob", xmlDoc);
				XmlNode childDobNumNode = CreateNode(childMemberNode, "dob-num", xmlDoc);

				childFnameNode.InnerText = childMember.FirstName;
				// A child with an empty surname takes the member's surname; e.g. first name "Sam"
				// with surname "" under a member surnamed "Lee" gives surname "Lee" and
				// combined-name "Sam Lee". Only the exact empty string matches, so a null surname
				// takes the else branch.
				if (childMember.Surname == "")
				{
					childSurnameNode.InnerText = member.Name.Surname;
					childCombinedNameNode.InnerText = childMember.FirstName + " " + member.Name.Surname;
				}
				else
				{
					childSurnameNode.InnerText = childMember.Surname;
					childCombinedNameNode.InnerText = childMember.FirstName + " " + childMember.Surname;
				}
				childDobNode.InnerText = childMember.Dob.ToShortDateString();
				// dob holds the culture short date and dob-num the value
				// TalvoTec.DateUtils.getDate returns, the same pairing used for paid-until.
				childDobNumNode.InnerText = TalvoTec.DateUtils.getDate(childMember.Dob);
			}
		}

		private static void CreateExternalMemberships(Member member, XmlNode memberNode, XmlDocument xmlDoc)
		{
			XmlNode externalMembershipsNode = CreateNode(memberNode, "external-memberships", xmlDoc); 
			foreach (ExternalMembership externalMembership in member.ExternalMembershipsCollection)
			{
				XmlNode externalMembershipNode = CreateNode(externalMembershipsNode, "external-membership", xmlDoc);
				XmlNode orgNameNode = CreateNode(externalMembershipNode, "organisation-name", xmlDoc);
				XmlNode memberNameNode = CreateNode(externalMembershipNode, "member", xmlDoc);
				XmlNode memberNoNode = CreateNode(externalMembershipNode, "membership-number", xmlDoc);
				XmlNode memberTypeNode = CreateNode(externalMembershipNode, "membership-type", xmlDoc);
				XmlNode paidUntilNode = CreateNode(externalMembershipNode, "paid-until", xmlDoc);
				XmlNode validUntilNode = CreateNode(externalMembershipNode, "valid-until", xmlDoc);

				orgNameNode.InnerText = externalMembership.ExternalOrganisationName;
				// The member element holds the primary member's display name when the membership
				// is flagged for the primary member, otherwise the first name of the linked child
				// member.
				if (externalMembership.ForPrimaryMember)
					memberNameNode.InnerText = member.Name.DisplayName;
				else
					memberNameNode.InnerText = externalMembership.ChildMember.FirstName;
				memberNoNode.InnerText = externalMembership.MembershipNumber;
				memberTypeNode.InnerText = externalMembership.MembershipType;
				paidUntilNode.InnerText = externalMembership.PaidUntil.ToShortDateString();
				validUntilNode.InnerText = externalMembership.ValidUntil.ToShortDateString();
			}
		}

		private static void CreateAssets(Member member, XmlNode memberNode, XmlDocument xmlDoc)
		{
			XmlNode assetsNode = CreateNode(memberNode, "assets", xmlDoc); 
			foreach (Asset asset in member.AssetsCollection)
			{
				XmlNode assetNode = CreateNode(assetsNode, "asset", xmlDoc);
				XmlNode assetNameNode = CreateNode(assetNode, "name", xmlDoc);
				XmlNode assetTypeNameNode = CreateNode(assetNode, "type", xmlDoc);
				XmlNode combinedNameNode = CreateNode(assetNode, "combined-name", xmlDoc);
				XmlNode costNode = CreateNode(assetNode, "cost", xmlDoc);
				XmlNode discountCostNode = CreateNode(assetNode, "discount-cost", xmlDoc);

				assetNameNode.InnerText = asset.AssetName;
				assetTypeNameNode.InnerText = asset.AssetTypeName;
				// Joins type and name as "Type: Name", e.g. type "Locker" and name "12" give
				// "Locker: 12".
				combinedNameNode.InnerText = asset.AssetTypeName + ": " + asset.AssetName;
				costNode.InnerText = System.Convert.ToString(asset.Cost);
				discountCostNode.InnerText = System.Convert.ToString(asset.DiscountCost);
			}
		}

		/// <summary>
		/// Both sections are always created, even when their collection is null, so every member
		/// element has bill-items and optional-bill-items children; only the sections with a
		/// collection get content.
		/// </summary>
		private static void CreateMemberBillItems(Member member, XmlNode memberNode, XmlDocument xmlDoc, BillItemsCollection billItems, BillItemsCollection optionalBillItems)
		{
			XmlNode billItemsNode = CreateNode(memberNode,"bill-items",xmlDoc);
			XmlNode optionalBillItemsNode = CreateNode(memberNode,"optional-bill-items",xmlDoc);

			if (billItems != null)
				CreateBillItems(member, billItemsNode, xmlDoc, billItems);
			if (optionalBillItems != null)
				CreateBillItems(member, optionalBillItemsNode, xmlDoc, optionalBillItems);
		}

		
		/// <summary>
		/// Writes discount-date first, then bill-item elements for the items that apply to this
		/// member. An item with no child filters yields one element; one with child filters yields
		/// one element per child passing them, so an item can appear zero, one or several times for
		/// one member.
		/// </summary>
		private static void CreateBillItems(Member member, XmlNode billItemsNode, XmlDocument xmlDoc, BillItemsCollection billItems)
		{
			XmlNode discountDate  = CreateNode(billItemsNode,"discount-date",xmlDoc);
			discountDate.InnerText = billItems.DiscountDate.ToShortDateString();
	
			// Items are visited in list order, so the bill-item elements keep the collection's
			// order.
			foreach (BillItem billItem in billItems)
				if  (billItem.MemberFilters.IsMemberValid(member))
				{
		
					if (billItem.ChildMemberFilters == null)
					{
						XmlNode billItemNode = CreateNode(billItemsNode, "bill-item",xmlDoc);
						XmlNode description = CreateNode(billItemNode,"description",xmlDoc);
						XmlNode quantity = CreateNode(billItemNode,"quantity",xmlDoc);
						XmlNode fee = CreateNode(billItemNode,"fee",xmlDoc);
						XmlNode discountFee = CreateNode(billItemNode,"discount-fee", xmlDoc);
						XmlNode discountFeeTotal = CreateNode(billItemNode,"discount-fee-total", xmlDoc);
						XmlNode totalFee = CreateNode(billItemNode,"fee-total", xmlDoc);

						description.InnerText = billItem.Description;
						quantity.InnerText = billItem.Quantity.ToString();
						// Fees and totals use double.ToString, so they take the current culture's
						// number format and are not rounded here.
						fee.InnerText = billItem.Fee.ToString();
						discountFee.InnerText = billItem.DiscountFee.ToString();
						discountFeeTotal.InnerText = billItem.DiscountFeeTotal.ToString();
						totalFee.InnerText = billItem.TotalFee.ToString();
					}
					else
					{
						// With children Ann and Ben both passing the filter, an item described
						// "Fee for <<ASSOCIATEDMEMBER>>" yields two elements, "Fee for Ann" and
						// "Fee for Ben", each carrying the item's full quantity, fees and totals.
						foreach (ChildMember childMember in member.ChildMembersCollection)
							if (billItem.ChildMemberFilters.IsChildMemberValid(childMember))
							{

								XmlNode billItemNode = CreateNode(billItemsNode, "bill-item", xmlDoc);
								XmlNode description = CreateNode(billItemNode, "description", xmlDoc);
								XmlNode quantity = CreateNode(billItemNode, "quantity", xmlDoc);
								XmlNode fee = CreateNode(billItemNode, "fee", xmlDoc);
								XmlNode discountFee = CreateNode(billItemNode, "discount-fee", xmlDoc);
								XmlNode discountFeeTotal = CreateNode(billItemNode, "discount-fee-total", xmlDoc);
								XmlNode totalFee = CreateNode(billItemNode, "fee-total", xmlDoc);

								description.InnerText = billItem.Description.Replace("<<ASSOCIATEDMEMBER>>", childMember.FirstName);
								quantity.InnerText = billItem.Quantity.ToString();
								fee.InnerText = billItem.Fee.ToString();
								discountFee.InnerText = billItem.DiscountFee.ToString();
								discountFeeTotal.InnerText = billItem.DiscountFeeTotal.ToString();
								totalFee.InnerText = billItem.TotalFee.ToString();
							}
					}
		
				}
		}
	}
}
