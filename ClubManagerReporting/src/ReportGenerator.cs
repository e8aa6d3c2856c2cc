/*
 * Drives report output end to end: overloads build the intermediate XML from club data, run it
 * through an XSLT template to get XSL-FO text, and hand that text to Apache FOP for PDF rendering.
 * The overloads taking a template path load the stylesheet first and then delegate, so all paths
 * converge on the XmlDocument overload and then GenerateReport. Rendering is not done here:
 * GenerateReportReal prepares a FOP Driver and an open output stream and queues them on the single
 * shared ReportGeneratorForm, which runs them in the background one at a time.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Xml;
using System.Xml.Xsl;
using System.Windows.Forms;
using System.IO;
using org.apache.fop.apps;
using org.xml.sax;
using ClubManagerData;
using ClubManagerData.Filters;
using java.io;

using TalvoTec;
using log4net;

namespace ClubManagerReporting
{
	/// <summary>
	/// ReportGenerator handles the entire reporting process. This includes putting the
	/// data in the required structure, translating the data using XSLT and rendering
	/// the required output via FOP. 
	/// </summary>
	public sealed class ReportGenerator
	{
		/// <summary>
		/// Shared progress window; it is replaced when found disposed, so callers should read it
		/// through the property each time rather than keep a reference.
		/// </summary>
		private static ReportGeneratorForm reportGeneratorForm = new ReportGeneratorForm();
		private static readonly ILog log = LogManager.GetLogger(typeof(ReportGenerator));

		/// <summary>
		/// The private constructor leaves only the static members usable.
		/// </summary>
		private ReportGenerator()
		{
		}

		public static ReportGeneratorForm ReportGeneratorForm
		{
			get{return reportGeneratorForm;}
		}

		public static void TransformAndGenerateReport(ClubData clubData, string pathToReportTemplate, string pathToOutput)
		{
			XslTransform xslTransform = new XslTransform();
			xslTransform.Load(pathToReportTemplate);
			TransformAndGenerateReport(IntermediateXmlCreator.CreateIntermediateXml(clubData), xslTransform, pathToOutput);
		}

		public static void TransformAndGenerateReport(ClubData clubData, XslTransform templateXslt, string pathToOutput)
		{
			TransformAndGenerateReport(IntermediateXmlCreator.CreateIntermediateXml(clubData), templateXslt, pathToOutput);
		}

		public static void TransformAndGenerateReport(ClubData clubData, MembersExtendedCollection members, BillItemsCollection billItems, BillItemsCollection optionalBillItems, string pathToReportTemplate, string pathToOutput)
		{
			XslTransform xslTransform = new XslTransform();
			xslTransform.Load(pathToReportTemplate);
			TransformAndGenerateReport(IntermediateXmlCreator.CreateIntermediateXml(clubData, members, billItems, optionalBillItems), xslTransform, pathToOutput);
		}

		public static void TransformAndGenerateReport(ClubData clubData, MembersExtendedCollection members, BillItemsCollection billItems, BillItemsCollection optionalBillItems, XslTransform templateXslt, string pathToOutput)
		{
			TransformAndGenerateReport(IntermediateXmlCreator.CreateIntermediateXml(clubData, members, billItems, optionalBillItems), templateXslt, pathToOutput);
		}

		public static void TransformAndGenerateReport(XmlDocument xmlDoc, XslTransform xslt, string outputPath)
		{
			System.IO.StringWriter sWriter = new System.IO.StringWriter();			
			// No XSLT arguments are passed, and the text the template produces is handed straight
			// to the PDF renderer as XSL-FO.
			xslt.Transform(xmlDoc.CreateNavigator(), null, sWriter); 
			GenerateReport(sWriter.ToString(), outputPath);
		}

		/// <summary>
		/// A System.IO.FileNotFoundException escaping the render setup is taken to mean a required
		/// runtime package is not installed; the user is asked and, on Yes, the download page opens
		/// in the default browser. Other exceptions propagate to the caller.
		/// </summary>
		public static void GenerateReport(string xmldocFo, string strFilename)
		{
			try
			{
				GenerateReportReal(xmldocFo, strFilename);			
			}
			catch(System.IO.FileNotFoundException)
			{
				DialogResult dr = MessageBox.Show("The Microsoft Visual J# .NET Version 1.1 Redistributable Package\nHas not been installed on this system\nWould you like to go to the Microsoft download page to get this component?", "System Component Missing", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
				if (dr == DialogResult.Yes)
					System.Diagnostics.Process.Start("http://www.microsoft.com/downloads/details.aspx?FamilyID=e3cf70a9-84ca-4fea-9e7d-7d674d2c7ca1&displaylang=en");
			}
		}

		private static void GenerateReportReal(string xmldocFo, string strFilename)
		{
			java.io.StringReader stringReader = new java.io.StringReader(xmldocFo);
			
			string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase) + "\\graphics\\";			
			assemblyPath = assemblyPath.Substring(6,assemblyPath.Length-6);

			Console.WriteLine("Graphics Path: " + assemblyPath);
			//Need to remove the file:/\ that is automatically added when a relative path is not specified.
			//We are using relative paths to keep the ability to upgrade the application whilst retaining reports.


			InputSource inputSource = new InputSource(stringReader);

			// When the output file cannot be opened the user is told and the method returns, so no
			// driver is built and the window is not shown.
			FileOutputStream outputStream = null;
			try
			{
				outputStream = new FileOutputStream(strFilename);
			}
			catch(java.io.FileNotFoundException e)
			{
				Console.WriteLine("File Not found Exception: " + e.Message);
				MessageBox.Show("Unable to create output file.\n\nPlese select another location to save the file.", "Unable to Write File");
				return;
			}
			
			
			// baseDir goes into FOP's static configuration before the driver is built, so relative
			// image paths in the FO resolve against the graphics folder.
			org.apache.fop.configuration.Configuration.put("baseDir",assemblyPath);
			Driver newDriver = new Driver(inputSource, outputStream);
			newDriver.setRenderer(Driver.RENDER_PDF);

			//recreate the form if it has been disposed
			if (reportGeneratorForm.IsDisposed)
			{
				// A closed window is disposed and cannot be shown again, so a new one replaces the
				// shared field and starts with an empty queue.
				reportGeneratorForm = new ReportGeneratorForm();
				reportGeneratorForm.Show();
			}
			else
				reportGeneratorForm.Show();
				
			new FormLocationHandler("ClubManager").HandleForm("ReportGenerator",reportGeneratorForm);
			// Queuing starts rendering at once if nothing else is running, and this call returns
			// before the PDF is written.
			reportGeneratorForm.AddDriver(newDriver, outputStream, strFilename);
		}
	}
}
