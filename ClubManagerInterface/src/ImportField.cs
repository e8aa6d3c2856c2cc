using System;

namespace ClubManagerInterface
{
	/// <summary>
	/// One column of a CSV file being imported, and the member field it is linked to.
	/// </summary>
	public class ImportField
	{
		private string fieldName;
		private int fieldID;
		private IImportTo importToField;

		public ImportField(string fieldName, int fieldID)
		{
			this.fieldName = fieldName;
			this.fieldID = fieldID;
		}

		/// <summary>
		/// The column's header text; empty when the first line is not a header line.
		/// </summary>
		public string FieldName
		{
			get { return fieldName; }
			set { fieldName = value; }
		}

		/// <summary>
		/// The column's index in each line.
		/// </summary>
		public int FieldID
		{
			get { return fieldID; }
		}

		/// <summary>
		/// The member field the column is imported into, or null when it is not linked.
		/// </summary>
		public IImportTo ImportToField
		{
			get { return importToField; }
			set { importToField = value; }
		}

		public override string ToString()
		{
			return fieldName != "" ? fieldName : "Column " + (fieldID + 1);
		}
	}
}
