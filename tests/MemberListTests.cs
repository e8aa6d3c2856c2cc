/*
 * Holds the lookup helpers that the other test classes also use, and tests of the main form's
 * member lists: moving members through the Members menu, the filter combo boxes, what each list
 * line shows, and the sort choices. ShownMainForm gives each test a shown form loaded from
 * club.xml. The asserts show that this file holds two members: one Senior who is financial, and
 * one unfinancial member who sorts first by surname.
 */
using System.Windows.Forms;
using ClubManagerData;
using ClubManagerInterface;
using Xunit;

namespace ClubManager.Tests
{
	public class MemberListTests
	{
		/// <summary>
		/// Searches the whole control tree under parent. If no control has that name, indexing the
		/// empty result throws, and the test fails at the lookup.
		/// </summary>
		internal static T Find<T>(Control parent, string name) where T : Control
		{
			return (T) parent.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// Matches the menu texts with their '&amp;' mnemonic markers removed, and looks only one
		/// level below the top-level menu. It throws ArgumentException naming the path that was not
		/// found.
		/// </summary>
		internal static MenuItem Menu(Form form, string menu, string item)
		{
			foreach (MenuItem top in form.Menu.MenuItems)
				if (top.Text.Replace("&", "") == menu)
					foreach (MenuItem entry in top.MenuItems)
						if (entry.Text.Replace("&", "") == item)
							return entry;
			throw new System.ArgumentException(menu + " > " + item);
		}

		internal static MainForm ShownMainForm()
		{
			MainForm form = new MainForm();
			form.Show();
			form.ClubDataManager.LoadAscXmlDataFile(ClubDataManagerTests.DataFile("club.xml"));
			return form;
		}

		[Fact]
		public void MembersMoveBetweenTheListsThroughTheMembersMenu()
		{
			MainForm form = ShownMainForm();
			ClubDataManager manager = form.ClubDataManager;
			ListBox members = Find<ListBox>(form, "lstMembers");
			ListBox resigned = Find<ListBox>(form, "lstResignedMembers");

			// an action that needs a selection does nothing without one
			Menu(form, "Members", "Resign Member").PerformClick();
			// The list of current members is unchanged, because no member was selected.
			Assert.Equal(2, manager.Members.Count);

			members.SelectedIndex = 0;
			Assert.Equal("Selected: Annie Lee", Find<Label>(form, "lblSelectedMember").Text);
			Menu(form, "Members", "Resign Member").PerformClick();
			// Resigning moves the selected member from the member list to the resigned list.
			Assert.Equal(new object[] {"Bob Stone"}, new System.Collections.ArrayList(members.Items).ToArray());
			Assert.Equal(new object[] {"Annie Lee"}, new System.Collections.ArrayList(resigned.Items).ToArray());

			resigned.SelectedIndex = 0;
			Menu(form, "Members", "Reinstate Member").PerformClick();
			Assert.Equal(2, members.Items.Count);
			Assert.Empty(resigned.Items);
			// A second Reinstate with nothing selected in the resigned list leaves the members as
			// they are.
			Menu(form, "Members", "Reinstate Member").PerformClick();
			Assert.Equal(2, manager.Members.Count);

			Menu(form, "Members", "Add Member").PerformClick();
			Assert.Equal(3, members.Items.Count);
			// Add Member puts the new member at the front of manager.Members and selects it in the
			// list.
			Assert.Same(manager.FilteredMembers[members.SelectedIndex], manager.Members[0]);
			Menu(form, "Members", "Delete Member").PerformClick();
			Assert.Equal(2, members.Items.Count);

			// Resigns the second member, then deletes it from the resigned list. Deleting removes
			// it from the manager completely, not back to the members, so one member is left.
			members.SelectedIndex = 1;
			Menu(form, "Members", "Resign Member").PerformClick();
			resigned.SelectedIndex = 0;
			Menu(form, "Members", "Delete Resigned Member").PerformClick();
			Assert.Empty(manager.ResignedMembers);
			Assert.Empty(resigned.Items);
			Assert.Single(manager.Members);
			Assert.True(manager.DataIsDirty);
			form.Dispose();
		}

		[Fact]
		public void FilterChoicesNarrowTheMemberList()
		{
			MainForm form = ShownMainForm();
			ClubDataManager manager = form.ClubDataManager;

			Find<ComboBox>(form, "cbFilterByMemberType").SelectedItem = "Senior";
			Assert.Single(manager.FilteredMembers);
			Assert.Equal("Stone", manager.FilteredMembers[0].Name.Surname);

			// The type filter is cleared first so that only the financial status filter applies.
			Find<ComboBox>(form, "cbFilterByMemberType").SelectedIndex = -1;
			Find<ComboBox>(form, "cbFilterByFinancialStatus").SelectedItem = "Show Unfinancial Members";
			Assert.Single(manager.FilteredMembers);
			Assert.Equal("Lee", manager.FilteredMembers[0].Name.Surname);

			Find<ComboBox>(form, "cbFilterByFinancialStatus").SelectedItem = "Show Financial Members";
			Assert.Equal("Stone", manager.FilteredMembers[0].Name.Surname);

			Find<ComboBox>(form, "cbFilterByFinancialStatus").SelectedItem = "Show All Members";
			Assert.Equal(2, manager.FilteredMembers.Count);

			Find<CheckBox>(form, "chkDisplayMemberType").Checked = true;
			Find<CheckBox>(form, "chkFinancialStatus").Checked = true;
			// Ticking the display boxes adds parts joined by " | ". The address only appears once
			// its own box is ticked.
			string line = (string) Find<ListBox>(form, "lstMembers").Items[1];
			Assert.StartsWith("Bob Stone | Senior | paid until ", line);
			Assert.DoesNotContain("Pier St", line);
			Find<CheckBox>(form, "chkDisplayAddress").Checked = true;
			Assert.Contains("9 Pier St, Southbay VIC 3001", (string) Find<ListBox>(form, "lstMembers").Items[1]);
			form.Dispose();
		}

		[Fact]
		public void ChosenMembershipTypeFollowsTheClubThatIsLoaded()
		{
			MainForm form = ShownMainForm();
			ClubDataManager manager = form.ClubDataManager;
			ComboBox types = Find<ComboBox>(form, "cbFilterByMemberType");
			types.SelectedItem = "Senior";

			// another club with a Senior type: its Senior members show
			manager.LoadAscXmlDataFile(ClubDataManagerTests.DataFile("club.xml"));
			Assert.Equal("Senior", types.SelectedItem);
			Assert.Equal(new object[] {"Bob Stone"}, new System.Collections.ArrayList(Find<ListBox>(form, "lstMembers").Items).ToArray());

			// a change within the club keeps the choice
			manager.AddNewClubMember();
			Assert.Equal("Senior", types.SelectedItem);
			Assert.Single(manager.FilteredMembers);

			// a club without it: the choice and the filter are gone
			manager.CreateNewClubData();
			// The combo box goes back to its prompt text when the loaded club has no such type.
			Assert.Equal("Select Membership Type", types.Text);
			manager.AddNewClubMember();
			// With the filter gone, the member added without a type still shows.
			Assert.Single(manager.FilteredMembers);
			form.Dispose();
		}

		[Fact]
		public void SortChoicesReorderTheMemberList()
		{
			MainForm form = ShownMainForm();
			ClubDataManager manager = form.ClubDataManager;
			Member zed = manager.AddNewClubMember();
			zed.Name.FirstName = "Zed";
			zed.Name.Surname = "Adams";

			// The default order puts the added member first by surname.
			Assert.Equal("Adams", manager.FilteredMembers[0].Name.Surname);
			Find<ComboBox>(form, "cbSortOption1").SelectedItem = "Sort by First Name";
			// Each chosen sort is stored in SortOptions as a field name, e.g. "First Name".
			Assert.Equal(new string[] {"First Name"}, (string[]) manager.SortOptions.ToArray(typeof(string)));
			Assert.Equal("Zed", manager.FilteredMembers[2].Name.FirstName);
			Assert.Equal("Ann", manager.FilteredMembers[0].Name.FirstName);

			// a member without a membership type sorts first; ties fall back to the next choice
			Find<ComboBox>(form, "cbSortOption1").SelectedItem = "Sort by Membership Type";
			// With no second sort, members tied on type keep an order that the test asserts: the
			// untyped member first, then the next one.
			Find<ComboBox>(form, "cbSortOption2").SelectedItem = "No Sorting";
			Assert.Equal("Zed", manager.FilteredMembers[0].Name.FirstName);
			Assert.Equal("Ann", manager.FilteredMembers[1].Name.FirstName);

			Find<ComboBox>(form, "cbSortOption1").SelectedItem = "Sort by Financial Status";
			// Sorting by financial status is stored as the "Financial Until" field.
			Assert.Equal(new string[] {"Financial Until"}, (string[]) manager.SortOptions.ToArray(typeof(string)));
			form.Dispose();
		}
	}
}
