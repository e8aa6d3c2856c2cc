using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using ClubManagerData;
using ClubManagerInterface.Controls;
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
		private string currentFile = "";

		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem miFile;
		private System.Windows.Forms.MenuItem miNew;
		private System.Windows.Forms.MenuItem miOpen;
		private System.Windows.Forms.MenuItem miSave;
		private System.Windows.Forms.MenuItem miSaveAs;
		private System.Windows.Forms.MenuItem miRecentFiles;
		private System.Windows.Forms.MenuItem miImportAscXml;
		private System.Windows.Forms.MenuItem miExportXml;
		private System.Windows.Forms.MenuItem miExit;
		private System.Windows.Forms.ListBox lstMembers;
		private ClubManagerInterface.Controls.FilterAndSort filterAndSort;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MainForm()
		{
			InitializeComponent();

			clubDataManager = new ClubDataManager();
			clubDataManager.ClubDataChanged += new ClubDataManager.ClubDataChangedEventHandler(filterAndSort.DataChanged);
			clubDataManager.ClubDataChanged += new ClubDataManager.ClubDataChangedEventHandler(clubDataManager_ClubDataChanged);
			clubDataManager.FilteredDataChanged += new ClubDataManager.FilteredDataChangedEventHandler(clubDataManager_FilteredDataChanged);
			clubDataManager.CreateNewClubData();
		}

		public ClubDataManager ClubDataManager
		{
			get { return clubDataManager; }
		}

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
			this.miExportXml = new System.Windows.Forms.MenuItem();
			this.miExit = new System.Windows.Forms.MenuItem();
			this.lstMembers = new System.Windows.Forms.ListBox();
			this.filterAndSort = new ClubManagerInterface.Controls.FilterAndSort();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.miFile});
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
			// miExportXml
			// 
			this.miExportXml.Index = 6;
			this.miExportXml.Text = "Export to XML...";
			this.miExportXml.Click += new System.EventHandler(this.miExportXml_Click);
			// 
			// miExit
			// 
			this.miExit.Index = 7;
			this.miExit.Text = "E&xit";
			this.miExit.Click += new System.EventHandler(this.miExit_Click);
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
			// 
			// filterAndSort
			// 
			this.filterAndSort.Location = new System.Drawing.Point(8, 8);
			this.filterAndSort.Name = "filterAndSort";
			this.filterAndSort.Size = new System.Drawing.Size(224, 180);
			this.filterAndSort.TabIndex = 0;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(640, 440);
			this.Controls.Add(this.lstMembers);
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
			Text = "Club Manager - " + clubDataManager.ClubName + (currentFile == "" ? "" : " - " + currentFile);
		}

		private void clubDataManager_FilteredDataChanged(object sender, ClubDataChangedEventArgs e)
		{
			lstMembers.BeginUpdate();
			lstMembers.Items.Clear();
			foreach (Member member in clubDataManager.FilteredMembers)
				lstMembers.Items.Add(member.Name.DisplayName);
			lstMembers.EndUpdate();
		}

		/// <summary>
		/// Offers to save changed data; false when the user cancels.
		/// </summary>
		private bool saveChangesFirst()
		{
			if (!clubDataManager.DataIsDirty)
				return true;

			DialogResult answer = MessageBox.Show("The club data has changed. Save it first?", "Club Manager", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (answer == DialogResult.Yes)
				return saveClubData(currentFile);
			return answer == DialogResult.No;
		}

		private bool saveClubData(string path)
		{
			if (path == "")
				path = FileUtils.getFileName("Save Club Data", true, "");
			if (path == "")
				return false;

			clubDataManager.SaveClubData(path);
			setCurrentFile(path);
			return true;
		}

		private void openClubData(string path)
		{
			if (path != "" && saveChangesFirst())
			{
				clubDataManager.LoadClubData(path);
				setCurrentFile(path);
			}
		}

		private void setCurrentFile(string path)
		{
			currentFile = path;
			clubDataManager_ClubDataChanged(this, null);
		}

		private void miNew_Click(object sender, System.EventArgs e)
		{
			if (saveChangesFirst())
			{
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
			if (path != "")
			{
				currentFile = "";
				clubDataManager.LoadAscXmlDataFile(path);
			}
		}

		private void miExportXml_Click(object sender, System.EventArgs e)
		{
			string path = FileUtils.AddExtension(FileUtils.getFileName("Export to XML", true, ""), "xml");
			if (path != "")
				clubDataManager.ExportClubData(path);
		}

		private void miExit_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void MainForm_Closing(object sender, CancelEventArgs e)
		{
			e.Cancel = !saveChangesFirst();
		}
	}
}
