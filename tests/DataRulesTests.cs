/*
 * Tests the data rules beneath the manager: sorting members by several fields, filter sets and
 * their date bounds, removals that reach resigned members, default member information, and the
 * change notices of the collections. The change tests watch each list in two ways.
 * ClubManagerDataChanged counts every change reported to the club, and changesOf records the
 * ListChanged events a bound view gets. The two differ because editing an item that is still in a
 * list tells the club but not the view. Items that have been replaced or removed are unhooked, so
 * later edits to them reach neither.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ClubManagerData;
using ClubManagerData.Filters;
using Xunit;

namespace ClubManager.Tests
{
	public class DataRulesTests
	{
		/// <summary>
		/// Sets only the membership type and a current payment with receipt R on top of what the
		/// four-argument constructor gives.
		/// </summary>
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
			// Fields are compared in list order. Ann and Bob are both Junior, so first names
			// decide (Ann first). Bob Junior sorts before Amy Senior because the type differs,
			// even though Amy would come first by name.
			MembersCollectionComparerMultiOptionComparer comparer =
				new MembersCollectionComparerMultiOptionComparer(new ArrayList(new string[] {"Membership Type", "First Name"}));

			Assert.True(comparer.Compare(annJunior, bobJunior) < 0);
			Assert.True(comparer.Compare(bobJunior, amySenior) < 0);
			// Neither listed field differs, so the different surname is ignored and the result is
			// 0. Unlisted fields do not break ties.
			Assert.Equal(0, comparer.Compare(annJunior, member("Ann", "Other", junior, DateTime.Today)));
			// no fields: surname, then preferred name
			MembersCollectionComparerMultiOptionComparer bySurname = new MembersCollectionComparerMultiOptionComparer(new ArrayList());
			// Both are Able, so the surname alone does not order this pair. In the next pair, Able
			// before Zed decides.
			Assert.True(bySurname.Compare(amySenior, bobJunior) < 0);
			Assert.True(bySurname.Compare(bobJunior, annJunior) < 0);
		}

		[Fact]
		public void MemberFiltersCollectionNeedsEveryFilterAndOrFilterAny()
		{
			Member bob = member("Bob", "Able", senior, new DateTime(2030, 1, 1));
			MemberFiltersCollection filters = new MemberFiltersCollection();
			// An empty filter set accepts the member.
			Assert.True(filters.IsMemberValid(bob));
			MembershipTypesExtendedCollection seniors = new MembershipTypesExtendedCollection();
			seniors.Add(senior);
			filters.Add(new MembershipTypeFilter(seniors));
			Assert.True(filters.IsMemberValid(bob));
			// Bob's payment runs to 2030, outside MinValue to Today. This filter fails, and so
			// does the whole set, which needs every filter to pass.
			filters.Add(new MembershipFeesDueFilter(DateTime.MinValue, DateTime.Today));
			Assert.False(filters.IsMemberValid(bob));

			MemberOrFilter or = new MemberOrFilter();
			// An empty or-filter rejects the member, the opposite of the empty set above.
			Assert.False(or.Filter(bob));
			or.addFilter(new MembershipFeesDueFilter(DateTime.MinValue, DateTime.Today));
			Assert.False(or.Filter(bob));
			or.addFilter(new SingleMemberFilter(bob));
			// One passing filter is enough, even though the fees filter still fails.
			Assert.True(or.Filter(bob));
		}

		[Fact]
		public void DateFiltersExcludeTheirBounds()
		{
			DateTime start = new DateTime(2020, 1, 1);
			DateTime end = new DateTime(2021, 1, 1);
			MembershipFeesDueFilter fees = new MembershipFeesDueFilter(start, end);
			// A payment ending exactly on either bound falls outside the range; one day after
			// start falls inside.
			Assert.False(fees.Filter(member("A", "B", senior, start)));
			Assert.False(fees.Filter(member("A", "B", senior, end)));
			Assert.True(fees.Filter(member("A", "B", senior, start.AddDays(1))));
			// A new member with no payment set is not counted as due.
			Assert.False(fees.Filter(new Member()));

			Member born = new Member();
			born.MembershipDetails.Dob = start;
			Assert.False(new MembershipDobFilter(start, end).Filter(born));
			born.MembershipDetails.Dob = end.AddDays(-1);
			Assert.True(new MembershipDobFilter(start, end).Filter(born));

			// The child's birth on the end date is excluded, just like the member bounds above.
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

			// Removing the rack type must take Rack 1 from the current member, Rack 2 from the
			// resigned one and both racks from the club list, leaving only the locker.
			club.RemoveAssets(rack);
			Assert.Single(club.AssetsCollection);
			Assert.Same(lockerOne, current.AssetsCollection[0]);
			Assert.Single(current.AssetsCollection);
			Assert.Empty(resigned.AssetsCollection);

			// The organisation's memberships go from current and resigned members alike.
			club.RemoveExternalMemberships(organisation);
			Assert.Empty(current.ExternalMembershipsCollection);
			Assert.Empty(resigned.ExternalMembershipsCollection);
		}

		/// <summary>
		/// A fixed date, used where the exact value does not matter to the test.
		/// </summary>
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

			// Applied twice on purpose. The second pass must add nothing, only keys the member
			// lacks are added, and Ann's own email survives.
			ClubData.UpdateMemberWithDefaultInformation(ann, defaults);
			ClubData.UpdateMemberWithDefaultInformation(ann, defaults);

			Assert.Equal(2, ann.MemberInformation.Count);
			Assert.Equal("ann@example.org", ann.MemberInformation["Email Address"]);
			Assert.True(ann.MemberInformation.Contains("Sex"));
			// The test expects changing the member's entry to leave the default empty, so the two
			// entries do not share a value.
			ann.MemberInformation["Sex"] = "F";
			Assert.Equal("", defaults["Sex"]);
		}

		/// <summary>
		/// Records each ListChanged a bound view would get, as "ItemAdded 0" and so on.
		/// </summary>
		private static ArrayList changesOf(IBindingList list)
		{
			ArrayList changes = new ArrayList();
			// Each entry is the change type followed by NewIndex, so a Clear shows as "Reset -1".
			list.ListChanged += delegate(object sender, ListChangedEventArgs e) { changes.Add(e.ListChangedType + " " + e.NewIndex); };
			return changes;
		}

		[Fact]
		public void ReplacingRemovingAndClearingTellViewsAndTheClub()
		{
			int changed = 0;
			AssetTypesExtendedCollection assetTypes = new AssetTypesExtendedCollection();
			assetTypes.ClubManagerDataChanged += delegate { changed++; };
			AssetType rack = new AssetType("Rack");
			AssetType locker = new AssetType("Locker");
			assetTypes.Add(rack);
			ArrayList changes = changesOf(assetTypes);
			// The string indexer with an absent name adds the item at index 1 and tells the club.
			// Together with the first Add, that makes two changes.
			assetTypes["Locker"] = locker;
			Assert.Equal(2, changed);
			assetTypes[0] = new AssetType("Rack");
			// rack and locker have been replaced by this point, so their Cost edits reach neither
			// the club nor the view.
			rack.Cost = 5;
			assetTypes["Locker"] = new AssetType("Locker");
			locker.Cost = 5;
			// This item is still in the list, so its edit tells the club but raises no
			// ListChanged.
			assetTypes[0].Cost = 6;
			((IList) assetTypes).Remove(assetTypes[1]);
			assetTypes.Clear();
			Assert.Equal(new object[] {"ItemAdded 1", "ItemChanged 0", "ItemChanged 1", "ItemDeleted 1", "Reset -1"}, changes.ToArray());
			// Seven club changes: the Add, the indexer add, two replacements, the Cost edit of
			// item 0, the Remove and the Clear.
			Assert.Equal(7, changed);

			changed = 0;
			AssetsExtendedCollection assets = new AssetsExtendedCollection();
			assets.ClubManagerDataChanged += delegate { changed++; };
			Asset first = new Asset("Rack 1", rack);
			assets.Add(first);
			changes = changesOf(assets);
			assets[0] = new Asset("Rack 2", rack);
			// first was replaced just above, so renaming it reports nothing.
			first.AssetName = "old";
			((IList) assets)[0] = new Asset("Rack 3", rack);
			// IList.Add returns the new item's index, 1 here.
			Assert.Equal(1, ((IList) assets).Add(new Asset("Rack 4", rack)));
			((IList) assets).Insert(0, new Asset("Rack 5", rack));
			assets[0].AssetName = "Rack 6";
			assets.Clear();
			Assert.Equal(new object[] {"ItemChanged 0", "ItemChanged 0", "ItemAdded 1", "ItemAdded 0", "Reset -1"}, changes.ToArray());
			// Seven again: the Add, two replacements, the Add, the Insert, the rename in place and
			// the Clear.
			Assert.Equal(7, changed);

			ChildMembersExtendedCollection children = new ChildMembersExtendedCollection();
			changed = 0;
			children.ClubManagerDataChanged += delegate { changed++; };
			children.Add(new ChildMember("Tom", "Lee", end()));
			changes = changesOf(children);
			// Replacing by name reports ItemChanged at the index where the name was found.
			children["Tom"] = new ChildMember("Tom", "Leigh", end());
			((IList) children).Remove(children[0]);
			children.Add(new ChildMember("Sue", "Lee", end()));
			children.Clear();
			Assert.Equal(new object[] {"ItemChanged 0", "ItemDeleted 0", "ItemAdded 0", "Reset -1"}, changes.ToArray());
			// Five: the first Add plus the four recorded steps.
			Assert.Equal(5, changed);

			ExternalOrganisation organisation = new ExternalOrganisation("Yachting");
			ExternalOrganisationsExtendedCollection organisations = new ExternalOrganisationsExtendedCollection();
			organisations.Add(organisation);
			changes = changesOf(organisations);
			organisations["Yachting"] = new ExternalOrganisation("Yachting");
			// organisation was replaced just above, so removing it finds nothing and reports
			// nothing.
			organisations.Remove(organisation);
			Assert.Equal(new object[] {"ItemChanged 0"}, changes.ToArray());

			changed = 0;
			ExternalMembershipsExtendedCollection memberships = new ExternalMembershipsExtendedCollection();
			memberships.ClubManagerDataChanged += delegate { changed++; };
			memberships.Add(new ExternalMembership(organisation, true, null, "1", senior, end(), end()));
			changes = changesOf(memberships);
			ExternalMembership replacement = new ExternalMembership(organisation, true, null, "2", senior, end(), end());
			memberships[0] = replacement;
			// The replacement is in the list here, so this edit tells the club. After RemoveAt,
			// the next edit reaches nobody, leaving four changes.
			replacement.MembershipNumber = "3";
			memberships.RemoveAt(0);
			replacement.MembershipNumber = "4";
			Assert.Equal(new object[] {"ItemChanged 0", "ItemDeleted 0"}, changes.ToArray());
			Assert.Equal(4, changed);

			changed = 0;
			MemberInformationExtendedCollection information = new MemberInformationExtendedCollection();
			information.ClubManagerDataChanged += delegate { changed++; };
			MemberInformation email = new MemberInformation("Email", "a");
			information.Add(email);
			changes = changesOf(information);
			information[0] = new MemberInformation("Email", "b");
			// The original email object is no longer in the list, so this edit counts for neither
			// the club nor the view.
			email.InformationValue = "c";
			Assert.Equal(new object[] {"ItemChanged 0"}, changes.ToArray());
			Assert.Equal(2, changed);

			MembershipTypesCollection types = new MembershipTypesCollection();
			types.Add(senior);
			changes = changesOf(types);
			// The plain collections also report replacement by index as ItemChanged.
			types[0] = junior;
			MemberFiltersCollection filters = new MemberFiltersCollection();
			filters.Add(new SingleMemberFilter(new Member()));
			ArrayList filterChanges = changesOf(filters);
			((IList) filters)[0] = new SingleMemberFilter(new Member());
			Assert.Equal(new object[] {"ItemChanged 0"}, changes.ToArray());
			Assert.Equal(new object[] {"ItemChanged 0"}, filterChanges.ToArray());
		}

		[Fact]
		public void APaymentSetLaterReportsItsChanges()
		{
			FinancialDetails details = new FinancialDetails();
			int changed = 0;
			details.ClubManagerDataChanged += delegate { changed++; };
			FinancialDetail payment = new FinancialDetail(end(), "R1");
			// Assigning the detail hooks it up: the assignment and the later receipt change count
			// once each, making two.
			details.CurrentDetail = payment;
			payment.ReceiptNumber = "R2";
			Assert.Equal(2, changed);
		}

		[Fact]
		public void ListsReadFromAFileTellViewsOfAClear()
		{
			// One of each plain collection type, each put through a binary round trip.
			IBindingList[] lists = {new AssetTypesCollection(), new AssetsCollection(), new ChildMembersCollection(),
				new ExternalOrganisationsCollection(), new ExternalMembershipsCollection(), new MemberInformationCollection(),
				new MembershipTypesCollection()};
			foreach (IBindingList list in lists)
			{
				MemoryStream stream = new MemoryStream();
				new BinaryFormatter().Serialize(stream, list);
				stream.Position = 0;
				IBindingList loaded = (IBindingList) new BinaryFormatter().Deserialize(stream);
				ArrayList changes = changesOf(loaded);
				// After deserialising, Clear must still raise a Reset to a handler attached to the
				// loaded list.
				loaded.Clear();
				Assert.Equal(new object[] {"Reset -1"}, changes.ToArray());
			}
		}
	}
}
