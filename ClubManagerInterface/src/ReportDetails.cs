/*
 * Holds the settings of one saved report (name, export and sort fields, font size, page size and
 * orientation, custom dimensions, margins and member filters) and saves and loads them through
 * custom serialization. GetObjectData writes a version number followed by every field under a
 * fixed key, and the protected constructor reads the same keys back. The constructor uses the
 * stored version to decide whether a member filter entry exists. A small event-args type carries a
 * report name on its own.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using ClubManagerData.Filters;

namespace ClubManagerInterface
{
	/// <summary>
	/// Event arguments carrying a single report name, which is set once in the constructor and
	/// exposed read-only.
	/// </summary>
	public class ReportDeleteDialogEventArgs : EventArgs
	{
		private string reportName;

				public ReportDeleteDialogEventArgs( string reportName )
		{
			this.reportName = reportName;
		}

		public string ReportName
		{
			get
			{
				return this.reportName;
			}
		}
	}

	/// <summary>
	/// Because the class implements ISerializable, the formatter calls GetObjectData and the
	/// protected constructor instead of copying fields automatically, so a new field must be added
	/// to both.
	/// </summary>
	[Serializable]
	public class ReportDetails : ISerializable
	{
		////////////////////////////////////////////////////////////////////////////////////////////////
		// C H A N G E    H I S T O R Y
		// Version 1 - 
		//		Initial release version.
		// Version 2 -
		//		Added the memberFilters attribute.
		////////////////////////////////////////////////////////////////////////////////////////////////

		private static int classVersion = 2;

		private string						reportName;

		/// <summary>
		/// Both lists have getters only, so callers change their contents in place; only
		/// deserialization replaces the list objects.
		/// </summary>
		private ArrayList					exportFields;
		private ArrayList					sortFields;

		private double						fontSize;
		private string						pageSize;
		private bool						isPortrait;
		private bool						presetPageSize;

		// these will only have values if the paper isn't preset
		private double						width;
		private double						height;

		private double						marginLeft;
		private double						marginRight;
		private double						marginTop;
		private double						marginBottom;

		// this is used for filtering the report
		private MemberFiltersCollection		memberFilters;

					/// <summary>
					/// Creates the two lists and the filter collection up front, so their getters
					/// do not return null on a new object; the numeric and flag fields start at
					/// zero or false.
					/// </summary>
					public ReportDetails()
		{
			exportFields	= new ArrayList();
			sortFields		= new ArrayList();
			memberFilters	= new MemberFiltersCollection();
		}

		public string ReportName
		{
			get
			{
				return this.reportName;
			}
			set
			{
				this.reportName = value;
			}
		}

		public ArrayList ExportFields
		{
			get
			{
				return this.exportFields;
			}
		}

		public ArrayList SortFields
		{
			get
			{
				return this.sortFields;
			}
		}

		public double FontSize
		{
			get
			{
				return this.fontSize;
			}
			set
			{
				this.fontSize = value;
			}
		}

		public string PageSize
		{
			get
			{
				return this.pageSize;
			}
			set
			{
				this.pageSize = value;
			}
		}

		public bool IsPortrait
		{
			get
			{
				return this.isPortrait;
			}
			set
			{
				this.isPortrait = value;
			}
		}

		public bool PresetPageSize
		{
			get
			{
				return this.presetPageSize;
			}
			set
			{
				this.presetPageSize = value;
			}
		}

		public double Width
		{
			get
			{
				return this.width;
			}
			set
			{
				this.width = value;
			}

		}

		public double Height
		{
			get
			{
				return this.height;
			}
			set
			{
				this.height = value;
			}

		}

		public double MarginLeft
		{
			get
			{
				return this.marginLeft;
			}
			set
			{
				this.marginLeft = value;
			}
		}

		public double MarginRight
		{
			get
			{
				return this.marginRight;
			}
			set
			{
				this.marginRight = value;
			}
		}

		public double MarginTop
		{
			get
			{
				return this.marginTop;
			}
			set
			{
				this.marginTop = value;
			}
		}

		public double MarginBottom
		{
			get
			{
				return this.marginBottom;
			}
			set
			{
				this.marginBottom = value;
			}
		}

		public MemberFiltersCollection MemberFilters
		{
			get
			{
				return this.memberFilters;
			}
		}

		// this is the custom serialization routine
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// because as of v2, we are using this class to get the member filter
			// list, we need to try and avoid conflicts with V1, which only
			// exported to clubManager . reportSetup reports.. not filters.

			info.AddValue( "classVersion",			classVersion );

			// Each key here must match the key read in the deserialization constructor; renaming
			// one on either side stops stored reports from loading.
			info.AddValue( "reportName",			reportName );

			info.AddValue( "exportFields",			exportFields );
			info.AddValue( "sortFields",			sortFields );

			info.AddValue( "fontSize",				fontSize );
			info.AddValue( "pageSize",				pageSize );
			info.AddValue( "isPortrait",			isPortrait );
			info.AddValue( "presetPageSize",		presetPageSize );
			info.AddValue( "width",					width );
			info.AddValue( "height",				height );
			info.AddValue( "marginLeft",			marginLeft );
			info.AddValue( "marginRight",			marginRight );
			info.AddValue( "marginTop",				marginTop );
			info.AddValue( "marginBottom",			marginBottom );

			info.AddValue( "memberFilters",			memberFilters );
		}

		// and the custom deserialization constructor
		protected ReportDetails( SerializationInfo si, StreamingContext sc )
		{
			// The version is read before anything else so that the filter branch at the end knows
			// which entries the stored data contains.
			int thisClassVersion = si.GetInt32( "classVersion" );

			// GetString, GetDouble and GetBoolean throw when a key is absent, so every entry read
			// here must exist in data of every stored version.
			reportName			= si.GetString( "reportName" );

			exportFields		= (ArrayList) si.GetValue( "exportFields", typeof( ArrayList ) );
			sortFields			= (ArrayList) si.GetValue( "sortFields", typeof( ArrayList ) );

			fontSize			= si.GetDouble( "fontSize" );
			pageSize			= si.GetString( "pageSize" );
			isPortrait			= si.GetBoolean( "isPortrait" );
			presetPageSize		= si.GetBoolean( "presetPageSize" );
			width				= si.GetDouble( "width" );
			height				= si.GetDouble( "height" );
			marginLeft			= si.GetDouble( "marginLeft" );
			marginRight			= si.GetDouble( "marginRight" );
			marginTop			= si.GetDouble( "marginTop" );
			marginBottom		= si.GetDouble( "marginBottom" );

			// Data stored with version 1 has no memberFilters entry, and reading it would throw,
			// so it gets an empty collection; data written with the current version 2 takes the
			// else branch and reads the stored filters.
			if( thisClassVersion <= 1 )
				memberFilters = new MemberFiltersCollection();
			else
				memberFilters = (MemberFiltersCollection) si.GetValue( "memberFilters", typeof( MemberFiltersCollection ) );
		}
	}
}
