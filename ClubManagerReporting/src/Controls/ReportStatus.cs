/*
 * A Windows Forms user control that stacks a report-name label, a progress bar and a status label.
 * Callers set the displayed name through reportName and report remaining work through
 * SetReportsLeftToRun.
 */
namespace ClubManagerReporting.Controls
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class ReportStatus : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblReportName;
		private System.Windows.Forms.ProgressBar pbStatus;
		private System.Windows.Forms.Label lblReportStatus;
		private System.ComponentModel.Container components = null;

		public ReportStatus()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblReportName = new System.Windows.Forms.Label();
			this.pbStatus = new System.Windows.Forms.ProgressBar();
			this.lblReportStatus = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblReportName
			// 
			this.lblReportName.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.lblReportName.BackColor = System.Drawing.SystemColors.Menu;
			this.lblReportName.Location = new System.Drawing.Point(0, 0);
			this.lblReportName.Name = "lblReportName";
			this.lblReportName.Size = new System.Drawing.Size(232, 16);
			this.lblReportName.TabIndex = 0;
			this.lblReportName.Text = "Report Name...";
			// 
			// pbStatus
			// 
			this.pbStatus.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.pbStatus.Location = new System.Drawing.Point(0, 16);
			this.pbStatus.Name = "pbStatus";
			this.pbStatus.Size = new System.Drawing.Size(232, 23);
			this.pbStatus.Step = 1;
			this.pbStatus.TabIndex = 1;
			// 
			// lblReportStatus
			// 
			this.lblReportStatus.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.lblReportStatus.BackColor = System.Drawing.SystemColors.Menu;
			this.lblReportStatus.Location = new System.Drawing.Point(0, 40);
			this.lblReportStatus.Name = "lblReportStatus";
			this.lblReportStatus.Size = new System.Drawing.Size(232, 23);
			this.lblReportStatus.TabIndex = 2;
			this.lblReportStatus.Text = "Idle...";
			// 
			// ReportStatus
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblReportStatus,
																		  this.pbStatus,
																		  this.lblReportName});
			this.Name = "ReportStatus";
			this.Size = new System.Drawing.Size(232, 56);
			this.ResumeLayout(false);
		}
		#endregion

		public string reportName
		{
			get 
			{
				return lblReportName.Text;
			}
			set 
			{
				lblReportName.Text = value;
			}
		}

		/// <summary>
		/// The bar's Value stays at 100 while Maximum scales with the remaining count. For example,
		/// 3 left gives Maximum 400, so the bar is a quarter full, and 0 gives Maximum 100, so it
		/// is full.
		/// </summary>
		public void SetReportsLeftToRun(
			int reportsLeftToRun)
		{
			if (reportsLeftToRun == 0)
			{
				pbStatus.Maximum = 100;
				lblReportStatus.Text = "Idle";
			}
			else
			{
				pbStatus.Maximum = (reportsLeftToRun + 1) * 100;
				lblReportStatus.Text = reportsLeftToRun + " left to run";
			}
			// Maximum is assigned first so that 100 lies within the new range when Value is set.
			pbStatus.Value = 100;
		}
	}
}
