/*
 * Wraps one FOP render job so it can run as a thread entry point: RunReport renders, closes the
 * output stream, asks the shell to open the produced file and then raises ReportComplete with its
 * driver.
 */
using System;
using org.apache.fop.apps;
using java.io;
using System.Diagnostics;

namespace ClubManagerReporting
{
	/// <summary>
	/// Summary description for ReportRunner.
	/// </summary>
	public class ReportRunner
	{

		public delegate void ReportCompleteDelegate(Driver driver);
		public event ReportCompleteDelegate ReportComplete;

		private Driver currentDriver;
		private FileOutputStream outputStream;
		private string fileName;

		public ReportRunner(Driver currentDriver, FileOutputStream outputStream, string fileName)
		{
			this.currentDriver = currentDriver;
			this.outputStream = outputStream;
			this.fileName = fileName;
		}

		public string FileName
		{
			get{return fileName;}
		}

		public void RunReport()
		{
			try
			{
				// Render failures are only written to the console, so the stream is still closed
				// and completion still raised, letting the queue move on.
				currentDriver.run();
			}
			catch(Exception e)
			{
				System.Console.WriteLine(e.Message);
			}
			outputStream.close();

			Process process = new Process();
			process.StartInfo.FileName = fileName;
			try
			{
				// Starts the file's associated program; any failure to start it is ignored.
				process.Start();
			}
			catch
			{
			}

			if (ReportComplete != null)
				ReportComplete(currentDriver);
					
		}

	}
}
