/*
 * A small window that queues FOP render jobs, runs them one at a time on background threads and
 * shows how many remain. AddDriver appends a ReportRunner and calls RunReports, which starts the
 * head of the queue only when isRunning is false; the head stays in the list while it renders.
 * When a runner signals completion, the handler moves to the window's thread, removes the head,
 * refreshes the count and starts the next job.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Threading;
using System.ComponentModel;
using System.Windows.Forms;
using org.apache.fop.apps;
using java.io;
using log4net;

namespace ClubManagerReporting
{
	/// <summary>
	/// Summary description for ReportGeneratorForm.
	/// </summary>
	public class ReportGeneratorForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Thread of the report most recently started; KillThreads aborts this one.
		/// </summary>
		private Thread lastThread;
		/// <summary>
		/// Keeps at most one report rendering; set before the thread starts and cleared only on the
		/// window's thread in the completion handler.
		/// </summary>
		private bool isRunning;
		/// <summary>
		/// Queue of ReportRunner in arrival order; index 0 is the running or next report, so the
		/// count shown includes the one in progress.
		/// </summary>
		private ArrayList reportRunners = new ArrayList();
		private ClubManagerReporting.Controls.ReportStatus reportStatus;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private static readonly ILog log = LogManager.GetLogger(typeof(ReportGeneratorForm));


		public ReportGeneratorForm()
		{
			InitializeComponent();
			isRunning=false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		
		public void AddDriver(Driver driver, FileOutputStream outputStream, string fileName)
		{
			reportRunners.Add(new ReportRunner(driver, outputStream, fileName));
			UpdateStatusBar();
			RunReports();
		}

		private void UpdateStatusBar()
		{
			reportStatus.SetReportsLeftToRun(reportRunners.Count);
		}

		private void RunReports()
		{
			if(reportRunners.Count > 0)
			{
				if(isRunning == false)
				{
					((ReportRunner)(reportRunners[0])).ReportComplete += new ReportRunner.ReportCompleteDelegate(reportRunner_ReportComplete);
					lastThread = new Thread(new ThreadStart(((ReportRunner)(reportRunners[0])).RunReport));
					reportStatus.reportName = ((ReportRunner)(reportRunners[0])).FileName;
					isRunning = true;
					lastThread.Start();
				}
			}
		}

		/// <summary>
		/// Aborts only the latest render thread, then closes the window.
		/// </summary>
		public void KillThreads()
		{
			lastThread.Abort();
			this.Close();
		}

		public int ReportsLeftToRunCount
		{
			get{return reportRunners.Count;}
		}


		#region Windows Forms Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ReportGeneratorForm));
			this.reportStatus = new ClubManagerReporting.Controls.ReportStatus();
			this.SuspendLayout();
			// 
			// reportStatus
			// 
			this.reportStatus.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right;
			this.reportStatus.Location = new System.Drawing.Point(0, 0);
			this.reportStatus.Name = "reportStatus";
			this.reportStatus.reportName = "Report Name...";
			this.reportStatus.Size = new System.Drawing.Size(296, 56);
			this.reportStatus.TabIndex = 0;
			// 
			// ReportGeneratorForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 54);
			this.Controls.Add(this.reportStatus);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(224, 88);
			this.Name = "ReportGeneratorForm";
			this.ShowInTaskbar = false;
			this.Text = "Reports";
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Raised from the rendering thread after the stream is closed, and handed on to the
		/// window's thread. It removes the finished head and starts the next queued report.
		/// </summary>
		private void reportRunner_ReportComplete(Driver driver)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new ReportRunner.ReportCompleteDelegate(reportRunner_ReportComplete), new object[] {driver});
				return;
			}
			log.Debug("Reporting Complete");
			// Removing index 0 relies on the finished runner still being the head, which holds
			// because only the head is ever started.
			reportRunners.RemoveAt(0);
			UpdateStatusBar();
			isRunning = false;
			RunReports();
		}

	}
}
