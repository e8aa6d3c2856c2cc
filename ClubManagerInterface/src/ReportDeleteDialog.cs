/*
 * Shows the caller's names in a sorted list and lets the user pick one to delete. The caller also
 * passes a word for the kind of item, which is used in the title and the label. A chosen name
 * leaves through the DialogResults event, which is raised before the form closes. Cancel and
 * Escape only close the form.
 */
using System;
using System.Windows.Forms;

namespace ClubManagerInterface
{
	/// <summary>
	/// Lets the user pick one existing item (a report, an invoice) to delete. DialogResults is
	/// raised only when a name is chosen for deletion, never on cancel.
	/// </summary>
	public class ReportDeleteDialog : System.Windows.Forms.Form
	{
		public delegate void ReportDeleteDialogResultEventHandler(object sender, ReportDeleteDialogEventArgs e);
		public event ReportDeleteDialogResultEventHandler DialogResults;

		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.ListBox lstExistingNames;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ReportDeleteDialog(string[] existingNames, string itemKind)
		{
			InitializeComponent();
			Text = "Delete " + itemKind;
			lblName.Text = itemKind + " to delete:";
			// The list is Sorted, so names appear in alphabetical order whatever order the array
			// has.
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
			this.lstExistingNames = new System.Windows.Forms.ListBox();
			this.btnDelete = new System.Windows.Forms.Button();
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
			// lstExistingNames
			// 
			this.lstExistingNames.Location = new System.Drawing.Point(8, 24);
			this.lstExistingNames.Name = "lstExistingNames";
			this.lstExistingNames.Size = new System.Drawing.Size(200, 160);
			this.lstExistingNames.Sorted = true;
			this.lstExistingNames.TabIndex = 1;
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(216, 24);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.TabIndex = 2;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(216, 52);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// ReportDeleteDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(298, 194);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.lstExistingNames);
			this.Controls.Add(this.lblName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ReportDeleteDialog";
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);

		}
		#endregion

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			// With nothing selected, the click does nothing and the dialog stays open.
			if (lstExistingNames.SelectedIndex == -1)
				return;

			// With no subscriber the choice goes nowhere, but the form still closes.
			if (DialogResults != null)
				DialogResults(this, new ReportDeleteDialogEventArgs((string) lstExistingNames.SelectedItem));
			Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
