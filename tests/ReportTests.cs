/*
 * Checks that reports come out right: member lists and invoices are rendered from XSL templates
 * into PDF files, and the bill items are worked out in the intermediate XML. The constructor reads
 * club.xml into a fresh ClubData and sets full and discounted costs on two membership types.
 * render waits for the report queue window to finish, then reads the PDF as text. The tests look
 * for strings written in parentheses, which is how PDF writes literal strings.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using ClubManagerData;
using ClubManagerData.ExternalDataReader;
using ClubManagerData.Filters;
using ClubManagerReporting;
using Xunit;

namespace ClubManager.Tests
{
	public class ReportTests
	{
		private readonly ClubData club = new ClubData();

		public ReportTests()
		{
			AscXmlDataReader.ReadAscXmlData(ClubDataManagerTests.DataFile("club.xml"), club);
			club.MembershipTypes["Family"].Cost = 120;
			club.MembershipTypes["Family"].DiscountCost = 100;
			club.MembershipTypes["Senior"].Cost = 80;
			club.MembershipTypes["Senior"].DiscountCost = 70;
		}

		private static string template(string folder, string name)
		{
			// Templates are found in the named folder beside the test assembly.
			return Path.Combine(Path.GetDirectoryName(typeof(ReportTests).Assembly.Location), folder, name);
		}

		/// <summary>
		/// Runs the report and waits for the queue window to finish it; returns the PDF's text.
		/// </summary>
		private static string render(Action<string> report)
		{
			string pdf = Path.GetTempFileName() + ".pdf";
			report(pdf);
			Assert.True(ReportGenerator.ReportGeneratorForm.Visible);
			DateTime until = DateTime.Now.AddSeconds(30);
			// DoEvents lets the queue form process its queued reports. The loop gives up after 30
			// seconds, and then the assert below fails if any report is still waiting.
			while (ReportGenerator.ReportGeneratorForm.ReportsLeftToRunCount > 0 && DateTime.Now < until)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			Assert.Equal(0, ReportGenerator.ReportGeneratorForm.ReportsLeftToRunCount);
			string text = Encoding.ASCII.GetString(File.ReadAllBytes(pdf));
			Assert.StartsWith("%PDF-", text);
			return text;
		}

		private BillItem billItemFor(string membershipTypeName)
		{
			MembershipType membershipType = club.MembershipTypes[membershipTypeName];
			MembershipTypesExtendedCollection billedType = new MembershipTypesExtendedCollection();
			billedType.Add(membershipType);
			MemberFiltersCollection memberFilters = new MemberFiltersCollection();
			memberFilters.Add(new MembershipTypeFilter(billedType));
			// Bills one unit of the type's full and discounted cost, only to members of that type,
			// with no child filter.
			return new BillItem(membershipTypeName, 1, membershipType.Cost, membershipType.DiscountCost, memberFilters, null);
		}

		[Fact]
		public void MemberListTemplateListsEveryMember()
		{
			string text = render(pdf => ReportGenerator.TransformAndGenerateReport(club, template("reports", "MemberList.xsl"), pdf));

			Assert.Contains("(Annie Lee, 1 Bay Rd Northbay VIC 3000, Family, paid until ", text);
			Assert.Contains("(Bob Stone, 9 Pier St Southbay VIC 3001, Senior, paid until ", text);
		}

		[Fact]
		public void InvoiceTemplateBillsEachMemberTheirFees()
		{
			BillItemsCollection billItems = new BillItemsCollection(new DateTime(2027, 3, 31));
			billItems.Add(billItemFor("Family"));
			billItems.Add(billItemFor("Senior"));

			string text = render(pdf => ReportGenerator.TransformAndGenerateReport(club, club.Members, billItems, null, template("invoicing", "invoice.xsl"), pdf));

			int ann = text.IndexOf("(Annie Lee)");
			int bob = text.IndexOf("(Bob Stone)");
			Assert.True(ann > 0 && bob > ann);
			Assert.Contains("(NORTHBAY VIC 3000)", text);
			// Only the text between the first member's name and the second member's name is
			// searched, so this item and total belong to the first member alone.
			Assert.Contains("(Family, 1, 120, 100)", text.Substring(ann, bob - ann));
			Assert.Contains("(Total: 120)", text.Substring(ann, bob - ann));
			Assert.DoesNotContain("Senior, 1", text.Substring(ann, bob - ann));
			Assert.Contains("(Senior, 1, 80, 70)", text.Substring(bob));
			// The Senior discount cost of 70 is shown as the total if paid by the bill items' due
			// date.
			Assert.Contains("(Total if paid by " + new DateTime(2027, 3, 31).ToShortDateString() + ": 70)", text.Substring(bob));
		}

		[Fact]
		public void BillItemsFollowTheirMemberAndChildFilters()
		{
			// The added child's birth date falls outside the range of the child filter below, so
			// no item is made for that child.
			club.Members[0].ChildMembersCollection.Add(new ChildMember("Old", "Lee", new DateTime(1980, 1, 1)));
			ChildMemberFiltersCollection juniors = new ChildMemberFiltersCollection();
			juniors.Add(new ChildMemberDobFilter(new DateTime(1990, 1, 1), new DateTime(2000, 1, 1)));
			BillItemsCollection billItems = new BillItemsCollection(DateTime.Today);
			// The child item is priced per child that passes the filter: 3 × 20 = 60 in full and 3
			// × 12.5 = 37.5 discounted. The placeholder is replaced by that child's first name.
			billItems.Add(new BillItem("Sailing for <<ASSOCIATEDMEMBER>>", 3, 20, 12.5, new MemberFiltersCollection(), juniors));
			billItems.Add(billItemFor("Senior"));

			XmlDocument xml = IntermediateXmlCreator.CreateIntermediateXml(club, club.Members, billItems, null);

			XmlNodeList annItems = xml.SelectNodes("/club-data/member[1]/bill-items/bill-item");
			// The first member gets one item, for the one child that matches. They get no Senior
			// item, since their type is not Senior.
			Assert.Equal(1, annItems.Count);
			Assert.Equal("Sailing for Tom", annItems[0].SelectSingleNode("description").InnerText);
			Assert.Equal("60", annItems[0].SelectSingleNode("fee-total").InnerText);
			// The comma is replaced with a dot so the check also passes in cultures that use a
			// decimal comma.
			Assert.Equal("37.5", annItems[0].SelectSingleNode("discount-fee-total").InnerText.Replace(',', '.'));
			XmlNodeList bobItems = xml.SelectNodes("/club-data/member[2]/bill-items/bill-item");
			Assert.Equal(1, bobItems.Count);
			Assert.Equal("Senior", bobItems[0].SelectSingleNode("description").InnerText);
		}
	}
}
