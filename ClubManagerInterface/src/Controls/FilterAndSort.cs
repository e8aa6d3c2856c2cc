/*
 * A user control that collects filter, sort and display choices for a member list on three tabs
 * and exposes them through read-only properties. Every visible combo box and checkbox change goes
 * through one handler that raises DisplayOptionsChanged, so a subscriber rereads the properties
 * after each change. The membership type list is filled only by DataChanged, so it has no entries
 * until club data first changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ClubManagerInterface.Controls
{
	public class FilterAndSort : System.Windows.Forms.UserControl
	{
		public delegate void DisplayOptionsChangedEventHandler(object sender, EventArgs e);
		public virtual event DisplayOptionsChangedEventHandler DisplayOptionsChanged;

		private TabControl tabs;
		private TabPage tabFilter;
		private TabPage tabSort;
		private TabPage tabDisplay;
		private Label label1;
		private CheckBox chkDisplayAddress;
		private CheckBox chkDisplayMemberType;
		private CheckBox chkFinancialStatus;
		private CheckBox checkBox4;
        private Label lblDisplay;
        private Label label2;
        private ComboBox cbFilterByMemberType;
        private ComboBox cbFilterByFinancialStatus;
        private ComboBox cbSortOption3;
        private ComboBox cbSortOption2;
        private ComboBox cbSortOption1;
        private CheckBox checkBox5;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FilterAndSort()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Rebuilds the membership type choices each time club data changes, so the filter list
		/// follows additions and removals. A chosen type stays chosen while the club has a type of
		/// that name, else the choice is cleared; either way the display options change, so the
		/// filter is rebuilt with the club's own type.
		/// </summary>
		public void DataChanged(object sender, ClubDataChangedEventArgs e)
		{
			// Read before the rebuild, because clearing the items drops the selection and
			// SelectedItem would then be null.
			string membershipTypeChoice = MembershipTypeChoice;
			InitialiseComboBoxes(e.ChangedData.MembershipTypes);
			// Nothing was chosen before, so the fresh list is left with no selection.
			if (membershipTypeChoice == null)
				return;
			// Strings compare by value here, so a choice of "Junior" survives when the new
			// collection still holds a type named "Junior".
			if (this.cbFilterByMemberType.Items.Contains(membershipTypeChoice))
				this.cbFilterByMemberType.SelectedItem = membershipTypeChoice;
			else
			{
				// Restores the prompt text, which is not one of the items, so MembershipTypeChoice
				// stays null.
				this.cbFilterByMemberType.Text = "Select Membership Type";
				// Raised so that subscribers rebuild their view without the vanished type.
				this.changeInDisplayOptions();
			}
		}

		private void InitialiseComboBoxes(ClubManagerData.MembershipTypesExtendedCollection membershipTypes)
		{
			// Clear first so a repeated data change does not duplicate entries. The list is
			// Sorted, so item order need not match the collection order.
			this.cbFilterByMemberType.Items.Clear();
			// An empty collection leaves the list empty, showing only the prompt text.
			foreach (ClubManagerData.MembershipType mt in membershipTypes)
				this.cbFilterByMemberType.Items.Add(mt.MembershipTypeName);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Raises DisplayOptionsChanged with null event args. With no subscriber the event is null
		/// and this call throws.
		/// </summary>
		private void changeInDisplayOptions()
		{
			DisplayOptionsChanged(this, null);
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.tabs = new System.Windows.Forms.TabControl();
            this.tabFilter = new System.Windows.Forms.TabPage();
            this.cbFilterByMemberType = new System.Windows.Forms.ComboBox();
            this.cbFilterByFinancialStatus = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabSort = new System.Windows.Forms.TabPage();
            this.cbSortOption3 = new System.Windows.Forms.ComboBox();
            this.cbSortOption2 = new System.Windows.Forms.ComboBox();
            this.cbSortOption1 = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tabDisplay = new System.Windows.Forms.TabPage();
            this.lblDisplay = new System.Windows.Forms.Label();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.chkFinancialStatus = new System.Windows.Forms.CheckBox();
            this.chkDisplayMemberType = new System.Windows.Forms.CheckBox();
            this.chkDisplayAddress = new System.Windows.Forms.CheckBox();
            this.tabs.SuspendLayout();
            this.tabFilter.SuspendLayout();
            this.tabSort.SuspendLayout();
            this.tabDisplay.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabs
            // 
            this.tabs.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right);
            this.tabs.Controls.Add(this.tabFilter);
            this.tabs.Controls.Add(this.tabSort);
            this.tabs.Controls.Add(this.tabDisplay);
            this.tabs.Location = new System.Drawing.Point(0, 0);
            this.tabs.Name = "tabs";
            this.tabs.SelectedIndex = 0;
            this.tabs.Size = new System.Drawing.Size(224, 182);
            this.tabs.TabIndex = 0;
            this.tabs.SelectedIndexChanged += new System.EventHandler(this.tabs_SelectedIndexChanged);
            // 
            // tabFilter
            // 
            this.tabFilter.Controls.Add(this.cbFilterByMemberType);
            this.tabFilter.Controls.Add(this.cbFilterByFinancialStatus);
            this.tabFilter.Controls.Add(this.label1);
            this.tabFilter.Location = new System.Drawing.Point(4, 22);
            this.tabFilter.Name = "tabFilter";
            this.tabFilter.Size = new System.Drawing.Size(216, 156);
            this.tabFilter.TabIndex = 0;
            this.tabFilter.Text = "Filter";
            // 
            // cbFilterByMemberType
            // 
            this.cbFilterByMemberType.Location = new System.Drawing.Point(8, 64);
            this.cbFilterByMemberType.Name = "cbFilterByMemberType";
            this.cbFilterByMemberType.Size = new System.Drawing.Size(144, 21);
            this.cbFilterByMemberType.Sorted = true;
            this.cbFilterByMemberType.TabIndex = 2;
            this.cbFilterByMemberType.Text = "Select Membership Type";
            this.cbFilterByMemberType.SelectedIndexChanged += new System.EventHandler(this.chkDisplayAddress_CheckedChanged);
            // 
            // cbFilterByFinancialStatus
            // 
            this.cbFilterByFinancialStatus.Items.AddRange(new object[] {
            "Show All Members",
            "Show Financial Members",
            "Show Unfinancial Members"});
            this.cbFilterByFinancialStatus.Location = new System.Drawing.Point(8, 32);
            this.cbFilterByFinancialStatus.Name = "cbFilterByFinancialStatus";
            this.cbFilterByFinancialStatus.Size = new System.Drawing.Size(144, 21);
            this.cbFilterByFinancialStatus.TabIndex = 1;
            this.cbFilterByFinancialStatus.Text = "Select Financial Status";
            this.cbFilterByFinancialStatus.SelectedIndexChanged += new System.EventHandler(this.chkDisplayAddress_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "Show Only:";
            // 
            // tabSort
            // 
            this.tabSort.Controls.Add(this.cbSortOption3);
            this.tabSort.Controls.Add(this.cbSortOption2);
            this.tabSort.Controls.Add(this.cbSortOption1);
            this.tabSort.Controls.Add(this.label2);
            this.tabSort.Location = new System.Drawing.Point(4, 22);
            this.tabSort.Name = "tabSort";
            this.tabSort.Size = new System.Drawing.Size(216, 156);
            this.tabSort.TabIndex = 1;
            this.tabSort.Text = "Sort";
            // 
            // cbSortOption3
            // 
            this.cbSortOption3.Items.AddRange(new object[] {
            "No Sorting",
            "Sort by Name",
            "Sort by Financial Status",
            "Sort by Membership Type"});
            this.cbSortOption3.Location = new System.Drawing.Point(8, 80);
            this.cbSortOption3.Name = "cbSortOption3";
            this.cbSortOption3.Size = new System.Drawing.Size(152, 21);
            this.cbSortOption3.TabIndex = 3;
            this.cbSortOption3.Text = "Select Sorting Option";
            this.cbSortOption3.SelectedIndexChanged += new System.EventHandler(this.chkDisplayAddress_CheckedChanged);
            // 
            // cbSortOption2
            // 
            this.cbSortOption2.Items.AddRange(new object[] {
            "No Sorting",
            "Sort by Name",
            "Sort by Financial Status",
            "Sort by Membership Type"});
            this.cbSortOption2.Location = new System.Drawing.Point(8, 56);
            this.cbSortOption2.Name = "cbSortOption2";
            this.cbSortOption2.Size = new System.Drawing.Size(152, 21);
            this.cbSortOption2.TabIndex = 2;
            this.cbSortOption2.Text = "Select Sorting Option";
            this.cbSortOption2.SelectedIndexChanged += new System.EventHandler(this.chkDisplayAddress_CheckedChanged);
            // 
            // cbSortOption1
            // 
            this.cbSortOption1.Items.AddRange(new object[] {
            "Sort by Surname",
            "Sort by First Name",
            "Sort by Financial Status",
            "Sort by Membership Type"});
            this.cbSortOption1.Location = new System.Drawing.Point(8, 32);
            this.cbSortOption1.Name = "cbSortOption1";
            this.cbSortOption1.Size = new System.Drawing.Size(152, 21);
            this.cbSortOption1.TabIndex = 1;
            this.cbSortOption1.Text = "Sort by Name";
            this.cbSortOption1.SelectedIndexChanged += new System.EventHandler(this.chkDisplayAddress_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(8, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(200, 23);
            this.label2.TabIndex = 0;
            this.label2.Text = "Sort by:";
            // 
            // tabDisplay
            // 
            this.tabDisplay.Controls.Add(this.lblDisplay);
            this.tabDisplay.Controls.Add(this.checkBox5);
            this.tabDisplay.Controls.Add(this.checkBox4);
            this.tabDisplay.Controls.Add(this.chkFinancialStatus);
            this.tabDisplay.Controls.Add(this.chkDisplayMemberType);
            this.tabDisplay.Controls.Add(this.chkDisplayAddress);
            this.tabDisplay.Location = new System.Drawing.Point(4, 22);
            this.tabDisplay.Name = "tabDisplay";
            this.tabDisplay.Size = new System.Drawing.Size(216, 156);
            this.tabDisplay.TabIndex = 2;
            this.tabDisplay.Text = "Display";
            // 
            // lblDisplay
            // 
            this.lblDisplay.Location = new System.Drawing.Point(8, 8);
            this.lblDisplay.Name = "lblDisplay";
            this.lblDisplay.Size = new System.Drawing.Size(200, 23);
            this.lblDisplay.TabIndex = 5;
            this.lblDisplay.Text = "Display The Following In Member List:";
            // 
            // checkBox5
            // 
            this.checkBox5.Location = new System.Drawing.Point(8, 128);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(184, 24);
            this.checkBox5.TabIndex = 4;
            this.checkBox5.Text = "checkBox5";
            this.checkBox5.Visible = false;
            // 
            // checkBox4
            // 
            this.checkBox4.Location = new System.Drawing.Point(8, 104);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(184, 24);
            this.checkBox4.TabIndex = 3;
            this.checkBox4.Text = "checkBox4";
            this.checkBox4.Visible = false;
            // 
            // chkFinancialStatus
            // 
            this.chkFinancialStatus.Location = new System.Drawing.Point(8, 80);
            this.chkFinancialStatus.Name = "chkFinancialStatus";
            this.chkFinancialStatus.Size = new System.Drawing.Size(184, 24);
            this.chkFinancialStatus.TabIndex = 2;
            this.chkFinancialStatus.Text = "Financial Status";
            this.chkFinancialStatus.CheckedChanged += new System.EventHandler(this.chkDisplayAddress_CheckedChanged);
            // 
            // chkDisplayMemberType
            // 
            this.chkDisplayMemberType.Location = new System.Drawing.Point(8, 56);
            this.chkDisplayMemberType.Name = "chkDisplayMemberType";
            this.chkDisplayMemberType.Size = new System.Drawing.Size(184, 24);
            this.chkDisplayMemberType.TabIndex = 1;
            this.chkDisplayMemberType.Text = "Membership Type";
            this.chkDisplayMemberType.CheckedChanged += new System.EventHandler(this.chkDisplayAddress_CheckedChanged);
            // 
            // chkDisplayAddress
            // 
            this.chkDisplayAddress.Location = new System.Drawing.Point(8, 32);
            this.chkDisplayAddress.Name = "chkDisplayAddress";
            this.chkDisplayAddress.Size = new System.Drawing.Size(184, 24);
            this.chkDisplayAddress.TabIndex = 0;
            this.chkDisplayAddress.Text = "Address";
            this.chkDisplayAddress.CheckedChanged += new System.EventHandler(this.chkDisplayAddress_CheckedChanged);
            // 
            // FilterAndSort
            // 
            this.Controls.Add(this.tabs);
            this.Name = "FilterAndSort";
            this.Size = new System.Drawing.Size(224, 180);
            this.tabs.ResumeLayout(false);
            this.tabFilter.ResumeLayout(false);
            this.tabSort.ResumeLayout(false);
            this.tabDisplay.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The membership type name chosen on the Filter tab, or null when none is chosen.
		/// </summary>
		public string MembershipTypeChoice
		{
			// The cast holds because only type names and string literals are ever added as items.
			get { return (string) cbFilterByMemberType.SelectedItem; }
		}

		/// <summary>
		/// The financial status entry chosen on the Filter tab, or null when none is chosen.
		/// </summary>
		public string FinancialStatusChoice
		{
			get { return (string) cbFilterByFinancialStatus.SelectedItem; }
		}

		/// <summary>
		/// The three entries of the Sort tab in order; null where none is chosen.
		/// </summary>
		public string[] SortChoices
		{
			// Builds a new array on each call. At start the first box shows "Sort by Name", which
			// is not one of its items, so all three entries are null until the user picks.
			get { return new string[] { (string) cbSortOption1.SelectedItem, (string) cbSortOption2.SelectedItem, (string) cbSortOption3.SelectedItem }; }
		}

		public bool DisplayAddress
		{
			// The checkboxes start unchecked, so all three display flags are false until ticked.
			get { return chkDisplayAddress.Checked; }
		}

		public bool DisplayMembershipType
		{
			get { return chkDisplayMemberType.Checked; }
		}

		public bool DisplayFinancialStatus
		{
			get { return chkFinancialStatus.Checked; }
		}

		/// <summary>
		/// Shared by all three visible display checkboxes and the five combo boxes, so any change
		/// of choice raises the same event.
		/// </summary>
		private void chkDisplayAddress_CheckedChanged(object sender, System.EventArgs e)
		{
			this.changeInDisplayOptions();
		}

		/// <summary>
		/// Switching tabs changes no choice, so nothing is raised here.
		/// </summary>
		private void tabs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}


	}
}
