/*
 * Tests the club data manager from end to end: importing an XML member file, saving and reopening
 * a club, exporting members as XML, and the member limit. Each test builds its own manager, most
 * of them through LoadedClub, which reads the club.xml fixture from a data folder beside the test
 * assembly.
 */
using System;
using System.IO;
using ClubManagerData;
using ClubManagerInterface;
using Xunit;

// The tests drive Windows Forms, which must not run on several threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClubManager.Tests
{
	public class ClubDataManagerTests
	{
		internal static string DataFile(string name)
		{
			// Resolves against the assembly's folder, not the working directory, so the fixture is
			// found whichever directory the runner starts in.
			return Path.Combine(Path.GetDirectoryName(typeof(ClubDataManagerTests).Assembly.Location), "data", name);
		}

		internal static ClubDataManager LoadedClub()
		{
			ClubDataManager manager = new ClubDataManager();
			// The tests here call CreateNewClubData before any load or import.
			manager.CreateNewClubData();
			manager.LoadAscXmlDataFile(DataFile("club.xml"));
			return manager;
		}

		[Fact]
		public void AscXmlFileLoadsMembersWithTheirDetails()
		{
			ClubDataManager manager = LoadedClub();

			Assert.Equal(2, manager.Members.Count);
			// An import counts as unsaved changes, so the manager reports dirty straight after
			// loading.
			Assert.True(manager.DataIsDirty);
			Member ann = manager.Members[0];
			Assert.Equal("Lee", ann.Name.Surname);
			Assert.Equal("Family", ann.MembershipDetails.MembershipType.MembershipTypeName);
			// Same, not Equal: the member must point at the club's own type object, not a separate
			// object with the same name.
			Assert.Same(manager.ClubMembershipTypes["Family"], ann.MembershipDetails.MembershipType);
			Assert.Equal(new DateTime(2001, 3, 15), ann.MembershipDetails.DateJoined);
			Assert.Equal(2, ann.AssetsCollection.Count);
			Assert.Equal("Top Rack", ann.AssetsCollection[0].AssetTypeName);
			Assert.Equal(2, manager.ClubAssets.Count);
			Assert.Equal("Tom", ann.ChildMembersCollection[0].FirstName);
			Assert.Equal(new DateTime(1995, 1, 1), ann.ChildMembersCollection[0].Dob);
			Assert.Equal(2, ann.ExternalMembershipsCollection.Count);
			Assert.True(ann.ExternalMembershipsCollection[0].ForPrimaryMember);
			Assert.Same(ann.ChildMembersCollection[0], ann.ExternalMembershipsCollection[1].ChildMember);
			Assert.Equal("junior", ann.ExternalMembershipsCollection[1].ExternalMembershipType.MembershipTypeName);
			Assert.Equal(new DateTime(2005, 9, 30), ann.FinancialDetails.CurrentDetail.PaidUntil);
			Assert.Equal("R2", ann.FinancialDetails.CurrentDetail.ReceiptNumber);
			Assert.Equal("ann@example.org", ann.MemberInformation["Email Address"]);
			Assert.True(ann.MemberInformation.Contains("Mobile Phone"));

			// an unknown type code or rack type, or an impossible date, does not stop the import
			string odd = Path.GetTempFileName();
			// Three text swaps damage the fixture: the type code F becomes X, the rack type name
			// changes, and one date gets month 13.
			File.WriteAllText(odd, File.ReadAllText(DataFile("club.xml")).Replace(">F<", ">X<")
				.Replace("Top Rack", "Kayak Rack").Replace("19990101", "19991301"));
			manager.LoadAscXmlDataFile(odd);
			Assert.Equal(2, manager.Members.Count);
			// The test expects the unknown code to leave the type null and the external
			// memberships empty, the renamed rack to have no type, and the bad date to fall back
			// to 1 January 1900.
			Assert.Null(manager.Members[0].MembershipDetails.MembershipType);
			Assert.Empty(manager.Members[0].ExternalMembershipsCollection);
			Assert.Null(manager.Members[0].AssetsCollection[0].AssetType);
			Assert.Equal(new DateTime(1900, 1, 1), manager.Members[1].MembershipDetails.DateJoined);
		}

		[Fact]
		public void SavedClubOpensWithItsData()
		{
			ClubDataManager manager = LoadedClub();
			manager.Invoices["Renewal"] = new InvoiceDetails(manager.ClubName);
			string path = Path.GetTempFileName();
			manager.SaveClubData(path);
			// Saving clears the dirty flag, and a file opened with LoadClubData also starts clean,
			// unlike the XML import.
			Assert.False(manager.DataIsDirty);

			ClubDataManager reopened = new ClubDataManager();
			reopened.CreateNewClubData();
			reopened.LoadClubData(path);

			Assert.Equal("Northbay Boating Association", reopened.ClubName);
			Assert.Equal(2, reopened.Members.Count);
			Assert.Equal("Stone", reopened.Members[1].Name.Surname);
			Assert.Same(reopened.ClubMembershipTypes["Senior"], reopened.Members[1].MembershipDetails.MembershipType);
			Assert.Equal(9, reopened.ClubMembershipTypes.Count);
			Assert.Equal(2, reopened.ClubAssets.Count);
			// An asset held by the club and by a member comes back as one object, not two copies.
			Assert.Same(reopened.ClubAssets[0], reopened.Members[0].AssetsCollection[0]);
			Assert.Equal("Yachting Victoria", reopened.ClubExternalOrganisations[0].OrganisationName);
			Assert.Equal(2, reopened.Members[0].ExternalMembershipsCollection.Count);
			Assert.IsType<InvoiceDetails>(reopened.Invoices["Renewal"]);
			Assert.False(reopened.DataIsDirty);

			// the loaded club reports its changes again
			reopened.Members[0].Name.Surname = "Leigh";
			// Change tracking must be wired up again after loading: editing a nested name marks
			// the club dirty.
			Assert.True(reopened.DataIsDirty);
		}

		[Fact]
		public void ExportWritesTheMembersAsXml()
		{
			ClubDataManager manager = LoadedClub();
			manager.Members[0].AddMailingAddress();
			manager.Members[0].MailingAddress.Street = "PO Box 12";
			string path = Path.GetTempFileName();
			manager.ExportClubData(path);

			System.Xml.XmlDocument exported = new System.Xml.XmlDocument();
			exported.Load(path);
			string text = exported.OuterXml;
			Assert.Contains("Northbay Boating Association", text);
			Assert.Contains("Lee", text);
			Assert.Contains("Stone", text);
			Assert.Contains("9 Pier St", text);
			// The mailing address added before the export has its own MailingAddress element.
			Assert.Equal("PO Box 12", exported.SelectSingleNode("//MailingAddress/Street").InnerText);
		}

		[Fact]
		public void LicenceCheckRefusesTheTwentySecondMember()
		{
			ClubDataManager manager = new ClubDataManager();
			manager.CreateNewClubData();
			// The first 21 additions succeed. The 22nd returns null through AddNewClubMember and
			// -1 through Members.Add, and the count stays at 21.
			for (int i = 0; i < 21; i++)
				Assert.NotNull(manager.AddNewClubMember());

			Assert.Null(manager.AddNewClubMember());
			Assert.Equal(21, manager.Members.Count);
			Assert.Equal(-1, manager.Members.Add(new Member()));
		}
	}
}
