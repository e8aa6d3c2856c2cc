using System;

namespace ClubManagerInterface
{
	/// <summary>
	/// One column of a fixed export: its header, its XSLT fragment and its CSV value.
	/// </summary>
	public interface IExportFields
	{
		string HeaderName { get; set; }
		string getXSLField();
		string getCSVData(ClubManagerData.Member member);
		double FontSize { get; set; }
		double FieldWidth { get; set; }
	}
}
