/*
 * Runs the club's main window: a member list, a resigned-member list, a filter-and-sort control
 * and menus, all working through the ClubDataManager built in the constructor. Menu actions call
 * the manager, and the manager's events are handled here by rebuilding the list boxes, the title
 * and the selected-member label. Clicking a row goes the other way and reports its index through
 * SelectionChanged or ResignedSelectionChanged, which relies on each row's index matching its
 * member's position in the manager's collection. currentFile holds the path behind the data, empty
 * while unsaved, and feeds the title and Save. New, Open, recent files, ASC XML import and closing
 * all call saveChangesFirst before the data can be replaced or dropped.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ClubManagerData;
using ClubManagerData.Filters;
using ClubManagerInterface.Controls;
using ClubManagerReporting;
using TalvoTec;

namespace ClubManagerInterface
{
	/// <summary>
	/// The main window of Club Manager: the club's member list, its filter and sort control, and
	/// the menus that reach the ClubDataManager.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private ClubDataManager clubDataManager;
		/// <summary>
		/// Empty means the data has no file yet: Save then asks for a path and the title shows no
		/// file part.
		/// </summary>
		private string currentFile = "";
		/// <summary>
		/// Set only from the manager's SelectedMemberChanged event; null when no row is selected,
		/// and then Resign and Delete do nothing.
		/// </summary>
		private Member selectedMember;
		private Member selectedResignedMember;

		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem miFile;
		private System.Windows.Forms.MenuItem miNew;
		private System.Windows.Forms.MenuItem miOpen;
		private System.Windows.Forms.MenuItem miSave;
		private System.Windows.Forms.MenuItem miSaveAs;
		private System.Windows.Forms.MenuItem miRecentFiles;
		private System.Windows.Forms.MenuItem miImportAscXml;
		private System.Windows.Forms.MenuItem miImportMembers;
		private System.Windows.Forms.MenuItem miExportXml;
		private System.Windows.Forms.MenuItem miExit;
		private System.Windows.Forms.MenuItem miMembers;
		private System.Windows.Forms.MenuItem miAddMember;
		private System.Windows.Forms.MenuItem miResignMember;
		private System.Windows.Forms.MenuItem miDeleteMember;
		private System.Windows.Forms.MenuItem miReinstateMember;
		private System.Windows.Forms.MenuItem miDeleteResignedMember;
		private System.Windows.Forms.MenuItem miUpdateDefaultInformation;
		private System.Windows.Forms.MenuItem miReports;
		private System.Windows.Forms.MenuItem miDesignInvoices;
		private System.Windows.Forms.MenuItem miCreateReport;
		private System.Windows.Forms.MenuItem miCreateInvoices;
		private System.Windows.Forms.ListBox lstMembers;
		private System.Windows.Forms.ListBox lstResignedMembers;
		private System.Windows.Forms.Label lblResignedMembers;
		private System.Windows.Forms.Label lblSelectedMember;
		private ClubManagerInterface.Controls.FilterAndSort filterAndSort;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MainForm()
		{
			InitializeComponent();

			clubDataManager = new ClubDataManager();
			// Handlers run in the order they were added, so the filter control receives the new
			// club data before this form's own handler refreshes the title and resigned list.
			clubDataManager.ClubDataChanged += new ClubDataManager.ClubDataChangedEventHandler(filterAndSort.DataChanged);
			clubDataManager.ClubDataChanged += new ClubDataManager.ClubDataChangedEventHandler(clubDataManager_ClubDataChanged);
			clubDataManager.FilteredDataChanged += new ClubDataManager.FilteredDataChangedEventHandler(clubDataManager_FilteredDataChanged);
			clubDataManager.ResignedMembersChanged += new ClubDataManager.ResignedMembersChangedEventHandler(clubDataManager_ResignedMembersChanged);
			clubDataManager.SelectedMemberChanged += new ClubDataManager.SelectedMemberChangedEventHandler(clubDataManager_SelectedMemberChanged);
			clubDataManager.SelectedResignedMemberChanged += new ClubDataManager.SelectedResignedMemberChangedEventHandler(clubDataManager_SelectedResignedMemberChanged);
			// Called only after every handler is attached, so any event it raises reaches the
			// lists and the title.
			clubDataManager.CreateNewClubData();
		}

		public ClubDataManager ClubDataManager
		{
			get { return clubDataManager; }
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment for its message loop and common dialogs.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new MainForm());
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.miFile = new System.Windows.Forms.MenuItem();
			this.miNew = new System.Windows.Forms.MenuItem();
			this.miOpen = new System.Windows.Forms.MenuItem();
			this.miSave = new System.Windows.Forms.MenuItem();
			this.miSaveAs = new System.Windows.Forms.MenuItem();
			this.miRecentFiles = new System.Windows.Forms.MenuItem();
			this.miImportAscXml = new System.Windows.Forms.MenuItem();
			this.miImportMembers = new System.Windows.Forms.MenuItem();
			this.miExportXml = new System.Windows.Forms.MenuItem();
			this.miExit = new System.Windows.Forms.MenuItem();
			this.miMembers = new System.Windows.Forms.MenuItem();
			this.miAddMember = new System.Windows.Forms.MenuItem();
			this.miResignMember = new System.Windows.Forms.MenuItem();
			this.miDeleteMember = new System.Windows.Forms.MenuItem();
			this.miReinstateMember = new System.Windows.Forms.MenuItem();
			this.miDeleteResignedMember = new System.Windows.Forms.MenuItem();
			this.miUpdateDefaultInformation = new System.Windows.Forms.MenuItem();
			this.miReports = new System.Windows.Forms.MenuItem();
			this.miDesignInvoices = new System.Windows.Forms.MenuItem();
			this.miCreateReport = new System.Windows.Forms.MenuItem();
			this.miCreateInvoices = new System.Windows.Forms.MenuItem();
			this.lstMembers = new System.Windows.Forms.ListBox();
			this.lstResignedMembers = new System.Windows.Forms.ListBox();
			this.lblResignedMembers = new System.Windows.Forms.Label();
			this.lblSelectedMember = new System.Windows.Forms.Label();
			this.filterAndSort = new ClubManagerInterface.Controls.FilterAndSort();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.miFile,
																					 this.miMembers,
																					 this.miReports});
			// 
			// miFile
			// 
			this.miFile.Index = 0;
			this.miFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																				   this.miNew,
																				   this.miOpen,
																				   this.miSave,
																				   this.miSaveAs,
																				   this.miRecentFiles,
																				   this.miImportAscXml,
																				   this.miImportMembers,
																				   this.miExportXml,
																				   this.miExit});
			this.miFile.Text = "&File";
			this.miFile.Popup += new System.EventHandler(this.miFile_Popup);
			// 
			// miNew
			// 
			this.miNew.Index = 0;
			this.miNew.Text = "&New";
			this.miNew.Click += new System.EventHandler(this.miNew_Click);
			// 
			// miOpen
			// 
			this.miOpen.Index = 1;
			this.miOpen.Text = "&Open...";
			this.miOpen.Click += new System.EventHandler(this.miOpen_Click);
			// 
			// miSave
			// 
			this.miSave.Index = 2;
			this.miSave.Text = "&Save";
			this.miSave.Click += new System.EventHandler(this.miSave_Click);
			// 
			// miSaveAs
			// 
			this.miSaveAs.Index = 3;
			this.miSaveAs.Text = "Save &As...";
			this.miSaveAs.Click += new System.EventHandler(this.miSaveAs_Click);
			// 
			// miRecentFiles
			// 
			this.miRecentFiles.Index = 4;
			this.miRecentFiles.Text = "&Recent Files";
			// 
			// miImportAscXml
			// 
			this.miImportAscXml.Index = 5;
			this.miImportAscXml.Text = "Import ASC XML Data...";
			this.miImportAscXml.Click += new System.EventHandler(this.miImportAscXml_Click);
			// 
			// miImportMembers
			// 
			this.miImportMembers.Index = 6;
			this.miImportMembers.Text = "Import &Members...";
			this.miImportMembers.Click += new System.EventHandler(this.miImportMembers_Click);
			// 
			// miExportXml
			// 
			this.miExportXml.Index = 7;
			this.miExportXml.Text = "Export to XML...";
			this.miExportXml.Click += new System.EventHandler(this.miExportXml_Click);
			// 
			// miExit
			// 
			this.miExit.Index = 8;
			this.miExit.Text = "E&xit";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
			// 
			// miMembers
			// 
			this.miMembers.Index = 1;
			this.miMembers.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.miAddMember,
																					  this.miResignMember,
																					  this.miDeleteMember,
																					  this.miReinstateMember,
																					  this.miDeleteResignedMember,
																					  this.miUpdateDefaultInformation});
			this.miMembers.Text = "&Members";
			// 
			// miAddMember
			// 
			this.miAddMember.Index = 0;
			this.miAddMember.Text = "&Add Member";
			this.miAddMember.Click += new System.EventHandler(this.miAddMember_Click);
			// 
			// miResignMember
			// 
			this.miResignMember.Index = 1;
			this.miResignMember.Text = "&Resign Member";
			this.miResignMember.Click += new System.EventHandler(this.miResignMember_Click);
			// 
			// miDeleteMember
			// 
			this.miDeleteMember.Index = 2;
			this.miDeleteMember.Text = "&Delete Member";
			this.miDeleteMember.Click += new System.EventHandler(this.miDeleteMember_Click);
			// 
			// miReinstateMember
			// 
			this.miReinstateMember.Index = 3;
			this.miReinstateMember.Text = "Re&instate Member";
			this.miReinstateMember.Click += new System.EventHandler(this.miReinstateMember_Click);
			// 
			// miDeleteResignedMember
			// 
			this.miDeleteResignedMember.Index = 4;
			this.miDeleteResignedMember.Text = "Delete Resi&gned Member";
			this.miDeleteResignedMember.Click += new System.EventHandler(this.miDeleteResignedMember_Click);
			// 
			// miUpdateDefaultInformation
			// 
			this.miUpdateDefaultInformation.Index = 5;
			this.miUpdateDefaultInformation.Text = "&Update Members With Default Information";
			this.miUpdateDefaultInformation.Click += new System.EventHandler(this.miUpdateDefaultInformation_Click);
			// 
			// miReports
			// 
			this.miReports.Index = 2;
			this.miReports.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.miDesignInvoices,
																					  this.miCreateReport,
																					  this.miCreateInvoices});
			this.miReports.Text = "&Reports";
			// 
			// miDesignInvoices
			// 
			this.miDesignInvoices.Index = 0;
			this.miDesignInvoices.Text = "&Design Invoices...";
			this.miDesignInvoices.Click += new System.EventHandler(this.miDesignInvoices_Click);
			// 
			// miCreateReport
			// 
			this.miCreateReport.Index = 1;
			this.miCreateReport.Text = "Create &Report...";
			this.miCreateReport.Click += new System.EventHandler(this.miCreateReport_Click);
			// 
			// miCreateInvoices
			// 
			this.miCreateInvoices.Index = 2;
			this.miCreateInvoices.Text = "Create &Invoices";
			this.miCreateInvoices.Click += new System.EventHandler(this.miCreateInvoices_Click);
			// 
			// lstMembers
			// 
			this.lstMembers.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lstMembers.Location = new System.Drawing.Point(240, 8);
			this.lstMembers.Name = "lstMembers";
			this.lstMembers.Size = new System.Drawing.Size(392, 420);
			this.lstMembers.TabIndex = 1;
			this.lstMembers.SelectedIndexChanged += new System.EventHandler(this.lstMembers_SelectedIndexChanged);
			// 
			// lblSelectedMember
			// 
			this.lblSelectedMember.Location = new System.Drawing.Point(8, 196);
			this.lblSelectedMember.Name = "lblSelectedMember";
			this.lblSelectedMember.Size = new System.Drawing.Size(224, 20);
			this.lblSelectedMember.TabIndex = 2;
			// 
			// lblResignedMembers
			// 
			this.lblResignedMembers.Location = new System.Drawing.Point(8, 220);
			this.lblResignedMembers.Name = "lblResignedMembers";
			this.lblResignedMembers.Size = new System.Drawing.Size(224, 16);
			this.lblResignedMembers.TabIndex = 3;
			this.lblResignedMembers.Text = "Resigned Members:";
			// 
			// lstResignedMembers
			// 
			this.lstResignedMembers.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.lstResignedMembers.Location = new System.Drawing.Point(8, 240);
			this.lstResignedMembers.Name = "lstResignedMembers";
			this.lstResignedMembers.Size = new System.Drawing.Size(224, 188);
			this.lstResignedMembers.TabIndex = 4;
			this.lstResignedMembers.SelectedIndexChanged += new System.EventHandler(this.lstResignedMembers_SelectedIndexChanged);
			// 
			// filterAndSort
			// 
			this.filterAndSort.Location = new System.Drawing.Point(8, 8);
			this.filterAndSort.Name = "filterAndSort";
			this.filterAndSort.Size = new System.Drawing.Size(224, 180);
			this.filterAndSort.TabIndex = 0;
			this.filterAndSort.DisplayOptionsChanged += new ClubManagerInterface.Controls.FilterAndSort.DisplayOptionsChangedEventHandler(this.filterAndSort_DisplayOptionsChanged);
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(640, 440);
			this.Controls.Add(this.lstMembers);
			this.Controls.Add(this.lblSelectedMember);
			this.Controls.Add(this.lblResignedMembers);
			this.Controls.Add(this.lstResignedMembers);
			this.Controls.Add(this.filterAndSort);
			this.Menu = this.mainMenu;
			this.Name = "MainForm";
			this.Text = "Club Manager";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainForm_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		private void clubDataManager_ClubDataChanged(object sender, ClubDataChangedEventArgs e)
		{
			// For a club named Rowing saved as club.dat the title reads "Club Manager - Rowing -
			// club.dat"; with no file it is just "Club Manager - Rowing". e may be null when
			// called from setCurrentFile, and neither this handler nor the one it calls reads it.
			Text = "Club Manager - " + clubDataManager.ClubName + (currentFile == "" ? "" : " - " + currentFile);
			// A new or opened club brings its own resigned members.
			clubDataManager_ResignedMembersChanged(sender, e);
		}

		private void clubDataManager_FilteredDataChanged(object sender, ClubDataChangedEventArgs e)
		{
			lstMembers.BeginUpdate();
			lstMembers.Items.Clear();
			// The old rows and their highlight are gone, so selectedMember is reset to null and
			// the label emptied; otherwise Resign or Delete would still act on a member from the
			// previous list.
			clubDataManager_SelectedMemberChanged(sender, new SelectedMemberChangedEventArgs(null));
			// Rows are added in FilteredMembers order, so row index equals the member's index
			// there; lstMembers_SelectedIndexChanged and miAddMember_Click both depend on this.
			foreach (Member member in clubDataManager.FilteredMembers)
				lstMembers.Items.Add(memberLine(member));
			lstMembers.EndUpdate();
		}

		private void clubDataManager_ResignedMembersChanged(object sender, ClubDataChangedEventArgs e)
		{
			lstResignedMembers.BeginUpdate();
			lstResignedMembers.Items.Clear();
			clubDataManager_SelectedResignedMemberChanged(sender, new SelectedMemberChangedEventArgs(null));
			// Same index correspondence as the member list, relied on by ResignedSelectionChanged.
			foreach (Member member in clubDataManager.ResignedMembers)
				lstResignedMembers.Items.Add(member.Name.DisplayName);
			lstResignedMembers.EndUpdate();
		}

		/// <summary>
		/// The member's name, followed by the columns chosen on the Display tab.
		/// </summary>
		private string memberLine(Member member)
		{
			string line = member.Name.DisplayName;
			if (filterAndSort.DisplayAddress)
				line += " | " + member.Address.Street + ", " + member.Address.Suburb + " " + member.Address.State + " " + member.Address.Postcode;
			// A member with no type, or below with no current financial detail, simply gets no
			// column, so rows can have different numbers of columns. The address parts are always
			// all printed, even when empty.
			if (filterAndSort.DisplayMembershipType && member.MembershipDetails.MembershipType != null)
				line += " | " + member.MembershipDetails.MembershipType.MembershipTypeName;
			if (filterAndSort.DisplayFinancialStatus && member.FinancialDetails.CurrentDetail != null)
				line += " | paid until " + member.FinancialDetails.CurrentDetail.PaidUntil.ToShortDateString();
			return line;
		}

		private void clubDataManager_SelectedMemberChanged(object sender, SelectedMemberChangedEventArgs e)
		{
			selectedMember = e.SelectedMember;
			showSelectedMember(selectedMember);
		}

		private void clubDataManager_SelectedResignedMemberChanged(object sender, SelectedMemberChangedEventArgs e)
		{
			selectedResignedMember = e.SelectedMember;
			showSelectedMember(selectedResignedMember);
		}

		private void showSelectedMember(Member member)
		{
			// Both lists share this label, so it shows whichever list changed selection last, and
			// clearing either list empties it even if the other still has a selection.
			lblSelectedMember.Text = member == null ? "" : "Selected: " + member.Name.DisplayName;
		}

		private void lstMembers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when no row is selected and is passed on as is, unlike the
			// resigned list below, which passes only a real row index.
			clubDataManager.SelectionChanged(lstMembers.SelectedIndex);
		}

		private void lstResignedMembers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (lstResignedMembers.SelectedIndex >= 0)
				clubDataManager.ResignedSelectionChanged(lstResignedMembers.SelectedIndex);
		}

		/// <summary>
		/// Turns the filter, sort and display choices into the manager's filters and sort options.
		/// </summary>
		private void filterAndSort_DisplayOptionsChanged(object sender, System.EventArgs e)
		{
			MemberFiltersCollection filters = clubDataManager.Filters;
			// The manager's filter collection is emptied and rebuilt in place on every change, so
			// earlier choices never pile up.
			filters.Clear();
			if (filterAndSort.MembershipTypeChoice != null)
			{
				MembershipTypesExtendedCollection membershipTypes = new MembershipTypesExtendedCollection();
				membershipTypes.Add(clubDataManager.ClubMembershipTypes[filterAndSort.MembershipTypeChoice]);
				filters.Add(new MembershipTypeFilter(membershipTypes));
			}
			// The choice is matched by exact text: financial uses the range from today to the
			// latest DateTime, unfinancial the range from the earliest DateTime to today, and any
			// other text adds no financial filter.
			if (filterAndSort.FinancialStatusChoice == "Show Financial Members")
				filters.Add(new MembershipFeesDueFilter(DateTime.Today, DateTime.MaxValue));
			else if (filterAndSort.FinancialStatusChoice == "Show Unfinancial Members")
				filters.Add(new MembershipFeesDueFilter(DateTime.MinValue, DateTime.Today));

			clubDataManager.SortOptions.Clear();
			foreach (string sortChoice in filterAndSort.SortChoices)
			{
				switch (sortChoice)
				{
					// Both surname labels map to the same key; a choice matching no case adds no
					// sort option.
					case "Sort by Surname":
					case "Sort by Name":
						clubDataManager.SortOptions.Add("Surname");
						break;
					case "Sort by First Name":
						clubDataManager.SortOptions.Add("First Name");
						break;
					case "Sort by Financial Status":
						clubDataManager.SortOptions.Add("Financial Until");
						break;
					case "Sort by Membership Type":
						clubDataManager.SortOptions.Add("Membership Type");
						break;
				}
			}
			// Filters and sort options are both edited in the manager's own collections, and this
			// one call follows both edits.
			clubDataManager.SortingUpdated();
		}

		/// <summary>
		/// Offers to save changed data; false when the user cancels.
		/// </summary>
		private bool saveChangesFirst()
		{
			// Yes returns the save result, which is false if the save dialog is cancelled; No
			// returns true; Cancel returns false.
			if (!clubDataManager.DataIsDirty)
				return true;

			DialogResult answer = MessageBox.Show("The club data has changed. Save it first?", "Club Manager", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (answer == DialogResult.Yes)
				return saveClubData(currentFile);
			return answer == DialogResult.No;
		}

		private bool saveClubData(string path)
		{
			// An empty path asks the user; a path still empty after the dialog means the save was
			// cancelled.
			if (path == "")
				path = FileUtils.getFileName("Save Club Data", true, "");
			if (path == "")
				return false;

			clubDataManager.SaveClubData(path);
			// Updating currentFile after saving puts the new file name in the title.
			setCurrentFile(path);
			return true;
		}

		private void openClubData(string path)
		{
			// Short-circuit order matters: an empty path asks nothing, changes are offered for
			// saving before loading, and currentFile changes only when LoadClubData returns true.
			if (path != "" && saveChangesFirst() && clubDataManager.LoadClubData(path))
				setCurrentFile(path);
		}

		private void setCurrentFile(string path)
		{
			currentFile = path;
			// Reuses the change handler with null arguments to refresh the title and the resigned
			// list.
			clubDataManager_ClubDataChanged(this, null);
		}

		private void miNew_Click(object sender, System.EventArgs e)
		{
			if (saveChangesFirst())
			{
				// Cleared before CreateNewClubData so the title never shows the old file beside
				// the new data.
				currentFile = "";
				clubDataManager.CreateNewClubData();
			}
		}

		private void miOpen_Click(object sender, System.EventArgs e)
		{
			openClubData(FileUtils.getFileName("Open Club Data", false, ""));
		}

		private void miSave_Click(object sender, System.EventArgs e)
		{
			saveClubData(currentFile);
		}

		private void miSaveAs_Click(object sender, System.EventArgs e)
		{
			saveClubData("");
		}

		private void miFile_Popup(object sender, System.EventArgs e)
		{
			miRecentFiles.MenuItems.Clear();
			// Rebuilt each time the File menu opens, so it shows the current list; each item's
			// text is the path that miRecentFile_Click reads back.
			foreach (string path in new RecentlyUsedList("ClubManager").RecentFiles())
				miRecentFiles.MenuItems.Add(new MenuItem(path, new System.EventHandler(this.miRecentFile_Click)));
		}

		private void miRecentFile_Click(object sender, System.EventArgs e)
		{
			openClubData(((MenuItem) sender).Text);
		}

		private void miImportAscXml_Click(object sender, System.EventArgs e)
		{
			string path = FileUtils.getFileName("Import ASC XML Data", false, "");
			if (path != "" && saveChangesFirst())
			{
				// Imported data has no file of its own, so a later Save asks for a path instead of
				// overwriting the previous file.
				currentFile = "";
				clubDataManager.LoadAscXmlDataFile(path);
			}
		}

		private void miImportMembers_Click(object sender, System.EventArgs e)
		{
			string path = FileUtils.getFileName("Import Members from CSV", false, "");
			if (path != "")
				new ImportMemberData(path, clubDataManager).ShowDialog(this);
		}

		private void miExportXml_Click(object sender, System.EventArgs e)
		{
			string path = FileUtils.AddExtension(FileUtils.getFileName("Export to XML", true, ""), "xml");
			if (path != "")
				clubDataManager.ExportClubData(path);
		}

		private void miAddMember_Click(object sender, System.EventArgs e)
		{
			Member member = clubDataManager.AddNewClubMember();
			if (member == null)
				MessageBox.Show("This copy of Club Manager is not registered and keeps at most 21 members.", "Club Manager");
			else
				lstMembers.SelectedIndex = clubDataManager.FilteredMembers.IndexOf(member);
		}

		private void miResignMember_Click(object sender, System.EventArgs e)
		{
			// Acts only on a member currently selected in the main list; with none selected the
			// click does nothing.
			if (selectedMember != null)
				clubDataManager.ResignMember(selectedMember);
		}

		private void miDeleteMember_Click(object sender, System.EventArgs e)
		{
			if (selectedMember != null)
				clubDataManager.DeleteMember(selectedMember);
		}

		private void miReinstateMember_Click(object sender, System.EventArgs e)
		{
			if (selectedResignedMember != null)
				clubDataManager.UnresignMember(selectedResignedMember);
		}

		private void miDeleteResignedMember_Click(object sender, System.EventArgs e)
		{
			if (selectedResignedMember != null)
				clubDataManager.DeleteResignedMember(selectedResignedMember);
		}

		private void miUpdateDefaultInformation_Click(object sender, System.EventArgs e)
		{
			clubDataManager.UpdateMembersWithDefaultInformation();
		}

		private void miDesignInvoices_Click(object sender, System.EventArgs e)
		{
			new DesignInvoice(clubDataManager).Show();
		}

		private void miCreateReport_Click(object sender, System.EventArgs e)
		{
			string path = FileUtils.getFileName("Choose Report Template", false, "");
			if (path != "")
				clubDataManager.CreateReport(path);
		}

		/// <summary>
		/// Bills each member the list shows for the membership type they hold, dated today.
		/// </summary>
		private void miCreateInvoices_Click(object sender, System.EventArgs e)
		{
			BillItemsCollection billItems = new BillItemsCollection(DateTime.Today);
			// One bill item per membership type, quantity 1, at the type's cost and discount cost,
			// with a filter matching only that type; a club with three types yields three items,
			// and each member matches only the item for their own type.
			foreach (MembershipType membershipType in clubDataManager.ClubMembershipTypes)
			{
				MembershipTypesExtendedCollection billedType = new MembershipTypesExtendedCollection();
				billedType.Add(membershipType);
				MemberFiltersCollection memberFilters = new MemberFiltersCollection();
				memberFilters.Add(new MembershipTypeFilter(billedType));
				billItems.Add(new BillItem(membershipType.MembershipTypeName, 1, membershipType.Cost, membershipType.DiscountCost, memberFilters, null));
			}
			// Passing the list's current filters means only the members the list shows are
			// invoiced.
			clubDataManager.CreateInvoice(clubDataManager.Filters, billItems, null);
		}

		private void miExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void MainForm_Closing(object sender, CancelEventArgs e)
		{
			// Closing is cancelled when the user cancels the prompt or the save dialog.
			e.Cancel = !saveChangesFirst();
		}
	}
}
