/*
 * Asks for a name to save under. The user types a name or copies one from a sorted list of
 * existing names. Save trims the text, ignores a blank name, and asks before reusing a name that
 * is already listed. Every exit, Cancel included, goes through raiseDialogResults, which raises
 * DialogResults and then closes the form. Cancel reports an empty name with replace false, so
 * handlers must check for the empty name.
 */
using System;
using System.Windows.Forms;

namespace ClubManagerInterface
{
	/// <summary>
	/// Carries the name chosen in the save dialog, empty when the user cancelled, and whether an
	/// existing item of that name is to be replaced.
	/// </summary>
	public class ReportSaveDialogEventArgs : EventArgs
	{
		private string reportName;
		private bool replaceReport;

		public ReportSaveDialogEventArgs(string reportName, bool replaceReport)
		{
			this.reportName = reportName;
			this.replaceReport = replaceReport;
		}

		public string ReportName
		{
			get { return reportName; }
		}

		public bool ReplaceReport
		{
			get { return replaceReport; }
		}
	}

	/// <summary>
	/// Asks for the name to save an item (a report, an invoice) under. The user types a new name
	/// or picks an existing one, which is saved over only after the user agrees.
	/// </summary>
	public class ReportSaveDialog : System.Windows.Forms.Form
	{
		public delegate void ReportSaveDialogResultEventHandler(object sender, ReportSaveDialogEventArgs e);
		public event ReportSaveDialogResultEventHandler DialogResults;

		/// <summary>
		/// Kept for the replace prompt, which puts it in lower case in the middle of the sentence.
		/// </summary>
		private string itemKind;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.ListBox lstExistingNames;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ReportSaveDialog(string[] existingNames, string itemKind)
		{
			InitializeComponent();
			this.itemKind = itemKind;
			Text = "Save " + itemKind;
			lblName.Text = itemKind + " Name:";
			lstExistingNames.Items.AddRange(existingNames);
		}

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
			this.lblName = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.lstExistingNames = new System.Windows.Forms.ListBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Location = new System.Drawing.Point(8, 8);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(200, 16);
			this.lblName.TabIndex = 0;
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(8, 24);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(200, 20);
			this.txtName.TabIndex = 1;
			// 
			// lstExistingNames
			// 
			this.lstExistingNames.Location = new System.Drawing.Point(8, 52);
			this.lstExistingNames.Name = "lstExistingNames";
			this.lstExistingNames.Size = new System.Drawing.Size(200, 134);
			this.lstExistingNames.Sorted = true;
			this.lstExistingNames.TabIndex = 2;
			this.lstExistingNames.SelectedIndexChanged += new System.EventHandler(this.lstExistingNames_SelectedIndexChanged);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(216, 24);
			this.btnSave.Name = "btnSave";
			this.btnSave.TabIndex = 3;
			this.btnSave.Text = "Save";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(216, 52);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ReportSaveDialog
			// 
			this.AcceptButton = this.btnSave;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(298, 194);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.lstExistingNames);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.lblName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ReportSaveDialog";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}
		#endregion

		private void lstExistingNames_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Clearing the selection leaves the typed text as it was.
			if (lstExistingNames.SelectedIndex != -1)
				txtName.Text = (string) lstExistingNames.SelectedItem;
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			string name = txtName.Text.Trim();
			if (name == "")
				return;

			// ListBox Contains uses string equality, which is case-sensitive. So "Club" and "club"
			// count as different names, and saving "club" over "Club" raises no prompt.
			bool replace = lstExistingNames.Items.Contains(name);
			// Answering No returns with the dialog still open, so the user can choose another
			// name.
			if (replace && MessageBox.Show("There is already an " + itemKind.ToLower() + " called " + name + ".\n\nDo you wish to replace it?", "Replace " + itemKind, MessageBoxButtons.YesNo) != DialogResult.Yes)
				return;

			raiseDialogResults(name, replace);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			// Escape also arrives here because btnCancel is the form's CancelButton, so it too
			// raises the empty result.
			raiseDialogResults("", false);
		}

		private void raiseDialogResults(string name, bool replace)
		{
			if (DialogResults != null)
				DialogResults(this, new ReportSaveDialogEventArgs(name, replace));
			Close();
		}
	}
}
