/*
 * Covers importing member data from a CSV file: columns of the file are linked to member fields,
 * and importing turns each line into a member of the club shown in MainForm. xUnit builds a new
 * instance for every test, so each test gets a fresh main form, two membership types ("Senior" and
 * "Junior") and an import form opened on members.csv. The last two tests check the TextUtils
 * string helpers directly.
 */
using System;
using System.Windows.Forms;
using ClubManagerData;
using ClubManagerInterface;
using TalvoTec;
using Xunit;

namespace ClubManager.Tests
{
	public class ImportMemberDataTests
	{
		private readonly MainForm mainForm = new MainForm();
		private readonly ClubDataManager manager;
		private readonly ImportMemberData form;

		public ImportMemberDataTests()
		{
			mainForm.Show();
			manager = mainForm.ClubDataManager;
			manager.ClubMembershipTypes.Add(new MembershipType("Senior"));
			manager.ClubMembershipTypes.Add(new MembershipType("Junior"));
			// The flag is cleared after the setup so that a true value later proves it was the
			// import that marked the data dirty.
			manager.DataIsDirty = false;
			form = new ImportMemberData(ClubDataManagerTests.DataFile("members.csv"), manager);
			form.Show();
		}

		/// <summary>
		/// Selects the column by its index and the member field by its shown text, then presses
		/// Link. If no field has that text, whichever field was selected before stays selected.
		/// </summary>
		private void link(int column, string memberField)
		{
			MemberListTests.Find<ListBox>(form, "lstImportData").SelectedIndex = column;
			ListBox memberFields = MemberListTests.Find<ListBox>(form, "lstMemberFields");
			for (int i = 0; i < memberFields.Items.Count; i++)
				if (memberFields.Items[i].ToString() == memberField)
					memberFields.SelectedIndex = i;
			MemberListTests.Find<Button>(form, "btnLinkField").PerformClick();
		}

		private void import()
		{
			MemberListTests.Find<Button>(form, "btnImport").PerformClick();
		}

		[Fact]
		public void LinkedColumnsOfEachLineBecomeAMember()
		{
			// With a header line, the column list shows the header texts, so the second column is
			// listed by its header.
			Assert.Equal("Family", MemberListTests.Find<ListBox>(form, "lstImportData").Items[1].ToString());
			link(0, "First Name");
			link(1, "Surname");
			link(2, "Date Joined");
			link(3, "Membership Type");
			link(4, "Member Information");
			import();

			// A successful import closes the import form.
			Assert.True(form.IsDisposed);
			// a line with fewer columns still makes a member, a blank line makes none
			Assert.Equal(3, manager.Members.Count);
			Member cara = manager.Members[0];
			// The comma inside a quoted field stays part of the surname rather than starting a new
			// column.
			Assert.Equal("Moss, Jr", cara.Name.Surname);
			Assert.Equal(DateTime.Parse("1/2/2003"), cara.MembershipDetails.DateJoined);
			Assert.Same(manager.ClubMembershipTypes["Senior"], cara.MembershipDetails.MembershipType);
			Assert.Equal("555 1234", cara.MemberInformation["Phone"]);
			// Fields left unlinked keep the value a new Member starts with.
			Assert.Equal(new Member().Name.Title, cara.Name.Title);
			Assert.Equal(new Member().Address.Street, cara.Address.Street);
			Member dan = manager.Members[1];
			// A line with no usable join date keeps the default date of a new member.
			Assert.Equal(new Member().MembershipDetails.DateJoined, dan.MembershipDetails.DateJoined);
			Assert.Same(manager.ClubMembershipTypes["Junior"], dan.MembershipDetails.MembershipType);
			// Doubled quotes in the file come out as single quotes.
			Assert.Equal("555 \"home\"", dan.MemberInformation["Phone"]);
			Member eve = manager.Members[2];
			Assert.Equal("Eve", eve.Name.FirstName);
			Assert.Equal("Zed", eve.Name.Surname);
			Assert.Equal(new Member().MembershipDetails.DateJoined, eve.MembershipDetails.DateJoined);

			Assert.True(manager.DataIsDirty);
			Assert.Equal(3, MemberListTests.Find<ListBox>(mainForm, "lstMembers").Items.Count);
		}

		[Fact]
		public void WithoutAHeaderLineTheFirstLineIsImported()
		{
			// Without a header, columns are named "Column 1", "Column 2" and so on. The first line
			// becomes data, so one more member is imported than in the test above: 4 instead of 3.
			MemberListTests.Find<CheckBox>(form, "chkHasHeaderLine").Checked = false;
			Assert.Equal("Column 1", MemberListTests.Find<ListBox>(form, "lstImportData").Items[0].ToString());
			link(0, "First Name");
			import();

			Assert.Equal(4, manager.Members.Count);
			// The order of the imported members is not fixed here, so the test only checks that
			// the first line's name is among them.
			Assert.Contains("Given", new[] {manager.Members[0].Name.FirstName, manager.Members[1].Name.FirstName, manager.Members[2].Name.FirstName, manager.Members[3].Name.FirstName});
		}

		[Fact]
		public void UnlinkedColumnIsLeftOutAndCanBeLinkedAgain()
		{
			link(0, "First Name");
			link(4, "Member Information");
			// Unlink acts on the column selected by the last link (column 4) and makes the member
			// field list usable again.
			MemberListTests.Find<Button>(form, "btnUnlinkField").PerformClick();
			Assert.True(MemberListTests.Find<ListBox>(form, "lstMemberFields").Enabled);
			link(4, "Title");
			MemberListTests.Find<ListBox>(form, "lstImportData").SelectedIndex = 0;
			MemberListTests.Find<Button>(form, "btnUnlinkField").PerformClick();
			link(1, "Surname");
			import();

			Member cara = manager.Members[0];
			Assert.Equal("Moss, Jr", cara.Name.Surname);
			Assert.Equal("555 1234", cara.Name.Title);
			// The information entry was keyed by the column header; relinking the column to Title
			// leaves no such entry.
			Assert.False(cara.MemberInformation.Contains("Phone"));
			Assert.Equal(new Member().Name.FirstName, cara.Name.FirstName);
		}

		[Fact]
		public void SplitCsvLineKeepsQuotedCommasAndUndoublesQuotes()
		{
			// Fields: a; b,c with its quotes stripped; say "hi" with the doubled quotes undone;
			// and an empty last field after the trailing comma.
			Assert.Equal(new[] {"a", "b,c", "say \"hi\"", ""}, TextUtils.SplitCsvLine("a,\"b,c\",\"say \"\"hi\"\"\","));
		}

		[Fact]
		public void ReplaceAccentsGivesPlainLetters()
		{
			Assert.Equal("voila a cafe", TextUtils.ReplaceAccents("voilà á café"));
		}
	}
}
