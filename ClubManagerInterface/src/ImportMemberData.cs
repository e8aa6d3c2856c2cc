/*
 * Lets the user map the columns of a CSV file to member fields and then imports each line of the
 * file as a new Member. On Load the first line is read and split, and each column becomes an
 * ImportField that holds its position, while the member-field list is filled with IImportTo
 * targets. The selection handlers and lstSetLinkButtons keep the target list and the Link and
 * Unlink buttons in step with whether the chosen column is already linked. Import reopens the
 * file, skips the header line when the box is checked, and lets every linked column's target write
 * its value into a fresh Member before the member is added to the club data.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using ClubManagerData;
using TalvoTec;

namespace ClubManagerInterface
{
	/// <summary>
	/// Summary description for ImportMemberData.
	/// </summary>
	public class ImportMemberData : System.Windows.Forms.Form
	{
		/// <summary>
		/// Path of the CSV file, which is opened twice: on Load only for its first line, and on
		/// Import for every line.
		/// </summary>
		private string csvFilePath;
		/// <summary>
		/// Supplies the membership types for the membership-type target and receives each imported
		/// member.
		/// </summary>
		private ClubDataManager clubDataManager; 
		/// <summary>
		/// First line of the file as read on Load, kept so the column names can be restored when
		/// the header box is checked again.
		/// </summary>
		private string headerLine;
		private System.Windows.Forms.ListBox lstImportData;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnLinkField;
		private System.Windows.Forms.ListBox lstMemberFields;
		private System.Windows.Forms.Button btnUnlinkField;
		private System.Windows.Forms.CheckBox chkHasHeaderLine;
		private System.Windows.Forms.Button btnImport;

		private System.Windows.Forms.HelpProvider helpProvider;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only stores the arguments; the file is not read until the Load event.
		/// </summary>
		public ImportMemberData(string csvFilePath, ClubDataManager clubDataManager)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.csvFilePath=csvFilePath;
			this.clubDataManager = clubDataManager; 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ImportMemberData));
			this.chkHasHeaderLine = new System.Windows.Forms.CheckBox();
			this.lstImportData = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.lstMemberFields = new System.Windows.Forms.ListBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnLinkField = new System.Windows.Forms.Button();
			this.btnUnlinkField = new System.Windows.Forms.Button();
			this.btnImport = new System.Windows.Forms.Button();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.SuspendLayout();
			// 
			// chkHasHeaderLine
			// 
			this.chkHasHeaderLine.Checked = true;
			this.chkHasHeaderLine.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkHasHeaderLine.Location = new System.Drawing.Point(16, 8);
			this.chkHasHeaderLine.Name = "chkHasHeaderLine";
			this.chkHasHeaderLine.Size = new System.Drawing.Size(184, 24);
			this.chkHasHeaderLine.TabIndex = 0;
			this.chkHasHeaderLine.Text = "First Line is a Header Line";
			this.chkHasHeaderLine.CheckedChanged += new System.EventHandler(this.chkHasHeaderLine_CheckedChanged);
			// 
			// lstImportData
			// 
			this.lstImportData.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.lstImportData.Location = new System.Drawing.Point(8, 72);
			this.lstImportData.Name = "lstImportData";
			this.lstImportData.Size = new System.Drawing.Size(200, 316);
			this.lstImportData.TabIndex = 1;
			this.lstImportData.Leave += new System.EventHandler(this.lstImportData_Leave);
			this.lstImportData.SelectedIndexChanged += new System.EventHandler(this.lstImportData_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 56);
			this.label1.Name = "label1";
			this.label1.TabIndex = 2;
			this.label1.Text = "Import Fields:";
			// 
			// lstMemberFields
			// 
			this.lstMemberFields.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.lstMemberFields.Enabled = false;
			this.lstMemberFields.Location = new System.Drawing.Point(344, 72);
			this.lstMemberFields.Name = "lstMemberFields";
			this.lstMemberFields.Size = new System.Drawing.Size(200, 316);
			this.lstMemberFields.TabIndex = 5;
			this.lstMemberFields.SelectedIndexChanged += new System.EventHandler(this.lstSetLinkButtons);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(344, 56);
			this.label3.Name = "label3";
			this.label3.TabIndex = 6;
			this.label3.Text = "Member Fields:";
			// 
			// btnLinkField
			// 
			this.btnLinkField.Location = new System.Drawing.Point(224, 136);
			this.btnLinkField.Name = "btnLinkField";
			this.btnLinkField.Size = new System.Drawing.Size(104, 23);
			this.btnLinkField.TabIndex = 7;
			this.btnLinkField.Text = "Link Fields";
			this.btnLinkField.Click += new System.EventHandler(this.btnLinkField_Click);
			// 
			// btnUnlinkField
			// 
			this.btnUnlinkField.Location = new System.Drawing.Point(224, 176);
			this.btnUnlinkField.Name = "btnUnlinkField";
			this.btnUnlinkField.Size = new System.Drawing.Size(104, 23);
			this.btnUnlinkField.TabIndex = 8;
			this.btnUnlinkField.Text = "Unlink Fields";
			this.btnUnlinkField.Click += new System.EventHandler(this.btnUnlinkField_Click);
			// 
			// btnImport
			// 
			this.btnImport.Location = new System.Drawing.Point(464, 8);
			this.btnImport.Name = "btnImport";
			this.btnImport.TabIndex = 9;
			this.btnImport.Text = "Import";
			this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
			// 
			// helpProvider
			// 
			this.helpProvider.HelpNamespace = "ClubManager.chm";
			// 
			// ImportMemberData
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(552, 398);
			this.Controls.Add(this.btnImport);
			this.Controls.Add(this.btnUnlinkField);
			this.Controls.Add(this.btnLinkField);
			this.Controls.Add(this.lstMemberFields);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lstImportData);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.chkHasHeaderLine);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ImportMemberData";
			this.Text = "Import Members";
			this.Load += new System.EventHandler(this.ImportMemberData_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ImportMemberData_Load(object sender, System.EventArgs e)
		{
			StreamReader fileToLoad = null;

			// If opening or reading fails, the error is logged, the user is told and the form
			// closes; the return skips the rest of Load, so both lists stay empty.
			try
			{
				fileToLoad = File.OpenText(csvFilePath);
				headerLine = fileToLoad.ReadLine();
			}
			catch (Exception exception)
			{
				log.Debug("Error Loading CSV File", exception);
				MessageBox.Show("An error occured reading the data file, check data file and try again.", "Error reading data file");
				this.Close();
				return;
			}

			//set the Field Header
			string[] fieldHeaders = TextUtils.SplitCsvLine(headerLine);
			// The index i becomes FieldID, which picks the value out of every later line. A line
			// with fewer columns leaves the fields of the missing ones unset.
			for(int i=0; i<fieldHeaders.Length; i++)
				lstImportData.Items.Add(new ImportField(fieldHeaders[i], i));

			// The reader is closed here; Import opens the file again from its start.
			fileToLoad.Close();

			// Each target is a new instance added once, and links are matched to list items by
			// reference, so links point at exactly these objects.
			addIImportToFields();

			// Points help at the help file in the executable's folder instead of the bare name set
			// in the designer.
			helpProvider.HelpNamespace = Path.GetDirectoryName(Application.ExecutablePath) + @"\ClubManager.chm";
		}


		private void addIImportToFields()
		{
			lstMemberFields.Items.Add(new ImportToFirstName());
			lstMemberFields.Items.Add(new ImportToPreferredName());
			lstMemberFields.Items.Add(new ImportToSurname());
			lstMemberFields.Items.Add(new ImportToTitle());

			lstMemberFields.Items.Add(new ImportToAddressStreet());
			lstMemberFields.Items.Add(new ImportToAddressStreet2());
			lstMemberFields.Items.Add(new ImportToAddressSuburb());
			lstMemberFields.Items.Add(new ImportToAddressPostcode());
			lstMemberFields.Items.Add(new ImportToAddressState());
			lstMemberFields.Items.Add(new ImportToAddressCountry());

			lstMemberFields.Items.Add(new ImportToMailAddressStreet());
			lstMemberFields.Items.Add(new ImportToMailAddressStreet2());
			lstMemberFields.Items.Add(new ImportToMailAddressSuburb());
			lstMemberFields.Items.Add(new ImportToMailAddressPostcode());
			lstMemberFields.Items.Add(new ImportToMailAddressState());
			lstMemberFields.Items.Add(new ImportToMailAddressCountry());

			lstMemberFields.Items.Add(new ImportToMemberDetailsDateJoined());
			lstMemberFields.Items.Add(new ImportToMemberDetailsDob());
			lstMemberFields.Items.Add(new ImportToMemberDetailsMemberNumber());
			lstMemberFields.Items.Add(new ImportToMemberDetailsMembershipType(clubDataManager.ClubMembershipTypes));
			lstMemberFields.Items.Add(new ImportToFinancialDetailsPaidUntil());
			lstMemberFields.Items.Add(new ImportToFinancialDetailsReceiptNumber());
			lstMemberFields.Items.Add(new ImportToMemberInformation());
			lstMemberFields.Items.Add(new ImportToMemberDetailsMembershipNotes());
		}


		/// <summary>
		/// Setting lstMemberFields.SelectedIndex raises its SelectedIndexChanged, which also runs
		/// lstSetLinkButtons. The explicit call at the end covers the case where the index did not
		/// change.
		/// </summary>
		private void lstImportData_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(lstImportData.SelectedIndex == -1)
				lstMemberFields.Enabled = false;
			else
			{
				lstMemberFields.Enabled = true;

				ImportField importField = (ImportField)lstImportData.SelectedItem;
				
				// An unlinked column opens the target list with nothing selected, so a target can
				// be picked.
				if(importField.ImportToField == null)
				{
					lstMemberFields.Enabled = true;
					lstMemberFields.SelectedIndex = -1;
				}
				else
				{
					// Finds the linked target by reference and shows it, then locks the list so
					// the link can only change through Unlink.
					for(int i=0; i<lstMemberFields.Items.Count; i++)
					{
						if(lstMemberFields.Items[i] == importField.ImportToField)
							lstMemberFields.SelectedIndex = i;
					}

					lstMemberFields.Enabled = false;
				}
				lstSetLinkButtons(sender, e);
			}
		}

		/// <summary>
		/// Leaving the column list with no column selected locks the target list.
		/// </summary>
		private void lstImportData_Leave(object sender, System.EventArgs e)
		{
			if(lstImportData.SelectedIndex == -1)
				lstMemberFields.Enabled = false;
		}

		/// <summary>
		/// Link is enabled only when a column and a target are both selected and the column is
		/// unlinked, and Unlink only when the selected column is linked. Besides its direct calls,
		/// this also handles the target list's SelectedIndexChanged.
		/// </summary>
		private void lstSetLinkButtons(object sender, System.EventArgs e)
		{
			if(lstImportData.SelectedIndex == -1 || lstMemberFields.SelectedIndex == -1)
			{
				btnLinkField.Enabled = false;
				btnUnlinkField.Enabled = false;
			}
			else
			{
				ImportField importField = (ImportField)lstImportData.SelectedItem;
				if(importField.ImportToField == null)
				{
					btnLinkField.Enabled = true;
					btnUnlinkField.Enabled = false;
				}
				else
				{
					btnLinkField.Enabled = false;
					btnUnlinkField.Enabled = true;
				}	
			}
		}

		private void btnLinkField_Click(object sender, System.EventArgs e)
		{
			if(lstImportData.SelectedIndex == -1 || lstMemberFields.SelectedIndex == -1)
				MessageBox.Show("Please select a import field and a member field to import to", "Select Fields");			
			else
			{
				ImportField importField = (ImportField)lstImportData.SelectedItem;
				IImportTo importToField = (IImportTo)lstMemberFields.SelectedItem;

				importField.ImportToField = importToField;
				
				lstSetLinkButtons(sender, e);
				// Locking the list keeps the linked target shown until the column is unlinked.
				lstMemberFields.Enabled = false;
			}
 		}

		private void btnUnlinkField_Click(object sender, System.EventArgs e)
		{
			if(lstImportData.SelectedIndex != -1)
			{
				((ImportField)lstImportData.SelectedItem).ImportToField = null;
				// The member list opens again so another member field can be chosen.
				lstMemberFields.Enabled = true;
				// With no target selected, lstSetLinkButtons disables both buttons until a new
				// target is picked.
				lstMemberFields.SelectedIndex = -1;
				lstSetLinkButtons(sender, e);
			}
		}

		/// <summary>
		/// The column count stays as set on Load; checking restores each column's name by position
		/// from headerLine, and unchecking blanks every name.
		/// </summary>
		private void chkHasHeaderLine_CheckedChanged(object sender, System.EventArgs e)
		{
			if(chkHasHeaderLine.Checked)
			{
				//set the Field Header
				string[] fieldHeaders = TextUtils.SplitCsvLine(headerLine);
				for(int i=0; i<lstImportData.Items.Count; i++)
				{
					ImportField importField = (ImportField)lstImportData.Items[i];
					importField.FieldName = fieldHeaders[i];					
				}
			}
			else
			{
				for(int i=0; i<lstImportData.Items.Count; i++)
				{
					ImportField importField = (ImportField)lstImportData.Items[i];
					importField.FieldName = "";					
				}
			}

			//hack to update item data
			ArrayList list = new ArrayList();
			// Removing and re-adding every item makes the ListBox draw the changed names, since it
			// does not refresh when an item's properties change.
			foreach(object item in lstImportData.Items)
				list.Add(item);

			lstImportData.Items.Clear();
			foreach(object item in list)
				lstImportData.Items.Add(item);
		}

		private void btnImport_Click(object sender, System.EventArgs e)
		{
			// check that there is at least 1 field selected
			bool options = false;
			// Import needs at least one linked column.
			foreach (ImportField importField in lstImportData.Items)
			{
				if (importField.ImportToField != null)
					options = true;
			}
			
			if(!options)
				MessageBox.Show("Please link a field to a member field", "No Fields Linked");
			else
			{
				StreamReader fileToLoad = null;
				string importLine = "";
				try
				{
					// Same failure handling as on Load: log, tell the user, close the form.
					fileToLoad=File.OpenText(csvFilePath);
					importLine=fileToLoad.ReadLine();
				}
				catch (Exception error)
				{
					log.Debug("Error Loading CSV File", error);
					MessageBox.Show("An error occured reading the data file, check data file and try again.", "Error reading data file");
					this.Close();
					return;
				}
				// The finally closes the file even when a target throws while reading a value; the
				// exception still propagates.
				try
				{
					// When the box is unchecked, the first line is imported as a member like any
					// other.
					if(chkHasHeaderLine.Checked)
						importLine = fileToLoad.ReadLine();
					while(importLine != null)
					{
						// A blank line holds no member.
						if(importLine.Length == 0)
						{
							importLine = fileToLoad.ReadLine();
							continue;
						}
						Member member = new Member();
						string[] fieldValues = TextUtils.SplitCsvLine(importLine);
						// A line with fewer columns leaves the fields of the missing ones unset.
						foreach (ImportField importField in lstImportData.Items)
						{
							// For example, the line "Smith,John" splits into 2 values, so a linked
							// column with FieldID 2 is skipped for that line.
							if(importField.ImportToField != null && importField.FieldID < fieldValues.Length)
								importField.ImportToField.importField(importField, fieldValues[importField.FieldID], member);
						}
						// Members are added one line at a time, so a failure partway through keeps
						// the members already added.
						clubDataManager.Members.Add(member);
						importLine = fileToLoad.ReadLine();
					}
				}
				finally
				{
					fileToLoad.Close();
				}
				// The form closes once every line has been read.
				this.Close();
			}
		}

		/// <summary>
		/// Logger used by both read-failure paths.
		/// </summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(MainForm));
	}
}
