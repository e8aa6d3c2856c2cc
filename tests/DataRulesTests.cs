using System;
using System.Collections;
using ClubManagerData;
using ClubManagerData.Filters;
using Xunit;

namespace ClubManager.Tests
{
	public class DataRulesTests
	{
		private static Member member(string firstName, string surname, MembershipType type, DateTime paidUntil)
		{
			Member member = new Member(firstName, "", surname, "");
			member.MembershipDetails.MembershipType = type;
			member.FinancialDetails.CurrentDetail = new FinancialDetail(paidUntil, "R");
			return member;
		}

		private static readonly MembershipType senior = new MembershipType("Senior");
		private static readonly MembershipType junior = new MembershipType("Junior");

		[Fact]
		public void MultiOptionComparerLetsLaterFieldsOnlyBreakTies()
		{
			Member annJunior = member("Ann", "Zed", junior, DateTime.Today);
			Member bobJunior = member("Bob", "Able", junior, DateTime.Today);
			Member amySenior = member("Amy", "Able", senior, DateTime.Today);
			MembersCollectionComparerMultiOptionComparer comparer =
				new MembersCollectionComparerMultiOptionComparer(new ArrayList(new string[] {"Membership Type", "First Name"}));

			Assert.True(comparer.Compare(annJunior, bobJunior) < 0);
			Assert.True(comparer.Compare(bobJunior, amySenior) < 0);
			Assert.Equal(0, comparer.Compare(annJunior, member("Ann", "Other", junior, DateTime.Today)));
			// no fields: surname, then preferred name
			MembersCollectionComparerMultiOptionComparer bySurname = new MembersCollectionComparerMultiOptionComparer(new ArrayList());
			Assert.True(bySurname.Compare(amySenior, bobJunior) < 0);
			Assert.True(bySurname.Compare(bobJunior, annJunior) < 0);
		}

		[Fact]
		public void MemberFiltersCollectionNeedsEveryFilterAndOrFilterAny()
		{
			Member bob = member("Bob", "Able", senior, new DateTime(2030, 1, 1));
			MemberFiltersCollection filters = new MemberFiltersCollection();
			Assert.True(filters.IsMemberValid(bob));
			MembershipTypesExtendedCollection seniors = new MembershipTypesExtendedCollection();
			seniors.Add(senior);
			filters.Add(new MembershipTypeFilter(seniors));
			Assert.True(filters.IsMemberValid(bob));
			filters.Add(new MembershipFeesDueFilter(DateTime.MinValue, DateTime.Today));
			Assert.False(filters.IsMemberValid(bob));

			MemberOrFilter or = new MemberOrFilter();
			Assert.False(or.Filter(bob));
			or.addFilter(new MembershipFeesDueFilter(DateTime.MinValue, DateTime.Today));
			Assert.False(or.Filter(bob));
			or.addFilter(new SingleMemberFilter(bob));
			Assert.True(or.Filter(bob));
		}

		[Fact]
		public void DateFiltersExcludeTheirBounds()
		{
			DateTime start = new DateTime(2020, 1, 1);
			DateTime end = new DateTime(2021, 1, 1);
			MembershipFeesDueFilter fees = new MembershipFeesDueFilter(start, end);
			Assert.False(fees.Filter(member("A", "B", senior, start)));
			Assert.False(fees.Filter(member("A", "B", senior, end)));
			Assert.True(fees.Filter(member("A", "B", senior, start.AddDays(1))));
			Assert.False(fees.Filter(new Member()));

			Member born = new Member();
			born.MembershipDetails.Dob = start;
			Assert.False(new MembershipDobFilter(start, end).Filter(born));
			born.MembershipDetails.Dob = end.AddDays(-1);
			Assert.True(new MembershipDobFilter(start, end).Filter(born));

			Assert.False(new ChildMemberDobFilter(start, end).Filter(new ChildMember("C", "B", end)));
			Assert.True(new ChildMemberDobFilter(start, end).Filter(new ChildMember("C", "B", start.AddDays(1))));
		}

		[Fact]
		public void RemovalsReachCurrentAndResignedMembers()
		{
			ClubData club = new ClubData();
			AssetType rack = new AssetType("Top Rack");
			AssetType locker = new AssetType("Locker");
			Asset rackOne = new Asset("Rack 1", rack);
			Asset rackTwo = new Asset("Rack 2", rack);
			Asset lockerOne = new Asset("Locker 1", locker);
			club.AssetsCollection.Add(rackOne);
			club.AssetsCollection.Add(rackTwo);
			club.AssetsCollection.Add(lockerOne);
			ExternalOrganisation organisation = new ExternalOrganisation("Yachting");
			organisation.MembershipTypesCollection.Add(senior);
			organisation.MembershipTypesCollection.Add(junior);

			Member current = new Member("Ann", "", "Lee", "");
			Member resigned = new Member("Bob", "", "Able", "");
			club.Members.Add(current);
			club.ResignedMembers.Add(resigned);
			current.AssetsCollection.Add(rackOne);
			current.AssetsCollection.Add(lockerOne);
			resigned.AssetsCollection.Add(rackTwo);
			current.ExternalMembershipsCollection.Add(new ExternalMembership(organisation, true, null, "1", senior, end(), end()));
			resigned.ExternalMembershipsCollection.Add(new ExternalMembership(organisation, true, null, "2", junior, end(), end()));

			club.RemoveAssets(rack);
			Assert.Single(club.AssetsCollection);
			Assert.Same(lockerOne, current.AssetsCollection[0]);
			Assert.Single(current.AssetsCollection);
			Assert.Empty(resigned.AssetsCollection);

			club.RemoveExternalMemberships(organisation);
			Assert.Empty(current.ExternalMembershipsCollection);
			Assert.Empty(resigned.ExternalMembershipsCollection);
		}

		private static DateTime end()
		{
			return new DateTime(2030, 1, 1);
		}

		[Fact]
		public void DefaultInformationKeepsValuesAMemberHas()
		{
			MemberInformationExtendedCollection defaults = new MemberInformationExtendedCollection();
			defaults.Add(new MemberInformation("Email Address", "none"));
			defaults.Add(new MemberInformation("Sex", ""));
			Member ann = new Member();
			ann.MemberInformation.Add(new MemberInformation("Email Address", "ann@example.org"));

			ClubData.UpdateMemberWithDefaultInformation(ann, defaults);
			ClubData.UpdateMemberWithDefaultInformation(ann, defaults);

			Assert.Equal(2, ann.MemberInformation.Count);
			Assert.Equal("ann@example.org", ann.MemberInformation["Email Address"]);
			Assert.True(ann.MemberInformation.Contains("Sex"));
			ann.MemberInformation["Sex"] = "F";
			Assert.Equal("", defaults["Sex"]);
		}
	}
}
