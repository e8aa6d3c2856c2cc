using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Xml.Xsl;
using ClubManagerData;
using ClubManagerData.ExternalDataReader;
using ClubManagerData.Filters;
using ClubManagerReporting;
using log4net;
using Microsoft.Win32;
using TalvoTec;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace ClubManagerInterface
{
	/// <summary>
	/// The main interface class for Club Manager.  Encapsulates the functionality of accessing
	/// and updating club data.
	/// </summary>
	public class ClubDataManager
	{
		#region Private members

		private static readonly ILog log = LogManager.GetLogger(typeof (ClubDataManager));

		// Collection of all the club data.
		private ClubData clubData;
		private bool dataIsDirty;

		// Use to save calculation time.  Once data has been changed will recalculate, then number of
		// updates to UI will be a multiple of number of events.
		private bool isUpdatingData;
		/// <summary>
		/// Deferred-notification flags, recorded while a batch is open and replayed in
		/// EndUpdatingData.
		/// </summary>
		private bool updatingDataClubDataChanged;
		private bool updatingDataFilteredDataChanged;
		private bool updatingDataDataUpdated;

		// Type of sorting that can be applied.
		private ArrayList sortOptions;

		// Collection of filters that should be applied when calculating the filtered data.
		private MemberFiltersCollection filters;

		// Cached collection of members that is a subset of all the members.  Sent to the UI.
		private MembersExtendedCollection filteredMembersCollection;

		#endregion

		#region Club Data Changed Event Handling

		/// <summary>
		/// Delegate defining the signiture that the handler for the ClubDataChangedEvent must implement.
		/// </summary>
		public delegate void ClubDataChangedEventHandler (object sender, ClubDataChangedEventArgs e);

		/// <summary>
		/// The name of the Member Data Changed event. Called when one or many members have changed in the data.
		/// </summary>
		public virtual event ClubDataChangedEventHandler ClubDataChanged;

		#endregion

		#region Filtered Data Changed Event Handling

		/// <summary>
		/// Delegate defining the signiture that the handler for the FilteredMemberDataChangedEvent must implement.
		/// </summary>
		public delegate void FilteredDataChangedEventHandler (object sender, ClubDataChangedEventArgs e);

		/// <summary>
		/// Event for when the filtered member data is changed
		/// </summary>
		public virtual event FilteredDataChangedEventHandler FilteredDataChanged;

		#endregion

		#region Selected Member Changed Event Handling

		/// <summary>
		/// Delegate defining the signiture that the handler for the MemberSelectionChangedEvent must implement.
		/// </summary>
		public delegate void SelectedMemberChangedEventHandler (object sender, SelectedMemberChangedEventArgs e);

		/// <summary>
		/// The name of the Selected Member Changed event.  Called when a new member is selected by the UI.
		/// </summary>
		public virtual event SelectedMemberChangedEventHandler SelectedMemberChanged;

		#endregion

		#region Selected Resigned Member Changed Event Handling

		/// <summary>
		/// Delegate defining the signiture that the handler for the MemberSelectionChangedEvent must implement.
		/// </summary>
		public delegate void SelectedResignedMemberChangedEventHandler (object sender, SelectedMemberChangedEventArgs e);

		/// <summary>
		/// The name of the Selected Resigned Member Changed event.  Called when a new member is selected by the UI.
		/// </summary>
		public virtual event SelectedResignedMemberChangedEventHandler SelectedResignedMemberChanged;

		#endregion

		#region Resigned Members Changed Event Handling

		/// <summary>
		/// Delegate defining the signiture that the handler for the ResignedMembersChangedEvent must implement.
		/// </summary>
		public delegate void ResignedMembersChangedEventHandler (object sender, ClubDataChangedEventArgs e);

		/// <summary>
		/// The name of the Resigned Members Changed event.  Called when a one or more resigned members has been changed.
		/// </summary>
		public virtual event ResignedMembersChangedEventHandler ResignedMembersChanged;

		#endregion

		/// <summary>
		/// Constructor initialises the club data.
		/// </summary>
		public ClubDataManager ()
		{
			// The constructor does not call HookupChildEvents, unlike the load and create paths.
			clubData = new ClubData();
			clubData.ClubManagerDataChanged += new ClubData.ClubDataChangedEventHandler(DataUpdated);
			isUpdatingData = false;

			sortOptions = new ArrayList();
			filters = new MemberFiltersCollection();
			filteredMembersCollection = null;
		}

		public bool DataIsDirty
		{
			get { return dataIsDirty; }
			set { dataIsDirty = value; }
		}

		/// <summary>
		/// Returns the collection of members that are valid after applying the current filters.
		/// </summary>
		public MembersExtendedCollection FilteredMembers
		{
			get
			{
				// A null cache means stale. The rebuild filters clubData.Members and then applies
				// sortOptions.
				if (filteredMembersCollection == null)
				{
					MembersExtendedCollection newFilteredMembers = FilterUtil.FilterMembers(filters, clubData.Members);
					newFilteredMembers.Sort(sortOptions);
					filteredMembersCollection = newFilteredMembers;

					return newFilteredMembers;
				}
				else
					return filteredMembersCollection;
			}
		}

		/// <summary>
		/// Direct access to the club members collection - to be used cautiously!!!!
		/// </summary>
		public MembersExtendedCollection Members
		{
			// Changes made through this collection raise events only if ClubData reports them.
			// Call ChangeToMemberRecord otherwise.
			get	{ return clubData.Members;	}
		}

		/// <summary>
		/// Direct access to the club resigned members collection - to be used cautiously!!!!
		/// </summary>
		public MembersExtendedCollection ResignedMembers
		{
			get	{ return clubData.ResignedMembers;	}
		}

		/// <summary>
		/// Direct access to the club external organisations collection - to be used cautiously!!!!
		/// </summary>
		public ExternalOrganisationsExtendedCollection ExternalOrganisationsCollection
		{
			get	{ return clubData.ExternalOrganisationsCollection;	}
		}

		/// <summary>
		/// Accesses the club name data.
		/// </summary>
		public string ClubName
		{
			get { return clubData.ClubName; }
			set	{ clubData.ClubName	= value; }
		}

		/// <summary>
		/// Get the default state for new add members.
		/// </summary>
		public string DefaultState
		{
			get { return clubData.DefaultState; }
			set { clubData.DefaultState	= value; }
		}

		/// <summary>
		/// Get the default country for new add members.
		/// </summary>
		public string DefaultCountry
		{
			get { return clubData.DefaultCountry; }
			set { clubData.DefaultCountry = value; }
		}

		/// <summary>
		/// Accesses the collection of membership types.  It is read only to prevent wholesale changes of
		/// the membership types.  Use specific functions for setting specific membership types.
		/// </summary>
		public MembershipTypesExtendedCollection ClubMembershipTypes
		{
			get { return clubData.MembershipTypes; }
		}

		/// <summary>
		/// Accesses the collection of asset types.  It is read only to prevent wholesale changes of
		/// the asset types.  Use specific functions for setting specific asset types.
		/// </summary>
		public AssetTypesExtendedCollection ClubAssetTypes
		{
			get { return clubData.AssetTypesCollection; }
		}

		/// <summary>
		/// Accesses the collection of assets.  It is read only to prevent wholesale changes of
		/// the assets.  Use specific functions for setting specific assets.
		/// </summary>
		public AssetsExtendedCollection ClubAssets
		{
			get { return clubData.AssetsCollection; }
		}

		/// <summary>
		/// Accesses the collection of external organisations  It is read only to prevent wholesale changes of
		/// the external organisations.  Use specific functions for setting specific external organisations.
		/// </summary>
		public ExternalOrganisationsExtendedCollection ClubExternalOrganisations
		{
			get
			{
				return clubData.ExternalOrganisationsCollection;
			}
		}

		/// <summary>
		/// Accesses the club's default information template. It is read only to prevent wholesale changes of
		/// the default information.  Use specific functions for setting specific fields.
		/// </summary>
		public MemberInformationExtendedCollection ClubDefaultInformation
		{
			get { return clubData.DefaultMemberInformationCollection; }
		}

		public Hashtable Reports
		{
			get { return clubData.Reports; }
		}

		public Hashtable Invoices
		{
			get { return clubData.Invoices; }
		}

		public TimeSpan MembershipTimespan
		{
			get	{ return clubData.MembershipTimeSpan; }
			set	{ clubData.MembershipTimeSpan = value; }
		}

		/// <summary>
		/// The list is returned by reference. After changing it, call SortingUpdated, or the cached
		/// filtered list keeps its old order.
		/// </summary>
		public ArrayList SortOptions
		{
			get { return sortOptions;  }
		}

		public MemberFiltersCollection Filters
		{
			get { return filters; }
			// Only replacing the collection drops the cache. Changing the returned collection in
			// place needs SortingUpdated or ChangeToMemberRecord.
			set
			{
				filters = value;
				FilteredDataHasChanged();
			}
		}
		#region Reporting functions

		public void CreateReport(string pathToTemplate)
		{
			string reportFileName = FileUtils.getFileName("Save Report Output", true, "");
			reportFileName = FileUtils.AddExtension(reportFileName, "pdf");

			// An empty name skips generation.
			if (reportFileName != "")
				ReportGenerator.TransformAndGenerateReport(clubData, pathToTemplate, reportFileName);
		}

		public void CreateReport(string xslDocument, MembersExtendedCollection members)
		{
			XslTransform xslDoc = new XslTransform();
			System.Xml.XmlDocument parsedXslDoc = new System.Xml.XmlDocument();
			// With no resolver, external DTDs and entities referenced by the XSL string are not
			// fetched while loading.
			parsedXslDoc.XmlResolver = null;

			// Load the document.
			parsedXslDoc.LoadXml(xslDocument);
			// This logs the whole stylesheet at debug level.
			log.Debug("\n" + parsedXslDoc.OuterXml + "\n");

			xslDoc.Load(parsedXslDoc);
			string reportFileName = FileUtils.getFileName("Save Report Output", true, "");
			reportFileName = FileUtils.AddExtension(reportFileName, "pdf");

			if (reportFileName != "")
				ReportGenerator.TransformAndGenerateReport(clubData, members, null, null, xslDoc, reportFileName);
		}

		public void CreateInvoice(MemberFiltersCollection memberFilters,
			BillItemsCollection billItems,
			BillItemsCollection optionalBillItems)
		{
			// CodeBase is a URI, so LocalPath turns it into a file path. The template is read from
			// an "invoicing" folder beside the executing assembly.
			string invoiceDir = Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath), "invoicing");
			CreateInvoice(memberFilters, billItems, optionalBillItems, Path.Combine(invoiceDir, "invoice.xsl"));
		}

		public void CreateInvoice(MemberFiltersCollection memberFilters,
		                          BillItemsCollection billItems,
		                          BillItemsCollection optionalBillItems,
		                          XslTransform invoiceTemplate)
		{
			string reportFileName = FileUtils.getFileName("Save Report Output", true, "");

			if (reportFileName != "")
			{
				FileInfo file = new FileInfo(reportFileName);

				// Extension includes the dot, so "" or a one-letter extension gets ".pdf"
				// appended. For example, "bill" becomes "bill.pdf" and "bill.p" becomes
				// "bill.p.pdf", but "bill.doc" is kept.
				if (file.Extension.Length <= 2)
					reportFileName += ".pdf";

				ReportGenerator.TransformAndGenerateReport(clubData,
					FilterUtil.FilterMembers(memberFilters, clubData.Members),
					billItems,
					optionalBillItems,
					invoiceTemplate,
					reportFileName);
			}
		}

		public void CreateInvoice(	MemberFiltersCollection memberFilters,
			BillItemsCollection billItems,
			BillItemsCollection optionalBillItems,
			string invoiceTemplatePath)
		{
			// Generate the report.
			string reportFileName = FileUtils.getFileName("Save Report Output", true, "");

			if (reportFileName != "")
			{
				FileInfo file = new FileInfo(reportFileName);

				if (file.Extension.Length <= 2)
					reportFileName += ".pdf";

				ReportGenerator.TransformAndGenerateReport(clubData,
					FilterUtil.FilterMembers(memberFilters, clubData.Members),
					billItems,
					optionalBillItems,
					invoiceTemplatePath,
					reportFileName);
			}
		}

		#endregion

		/// <summary>
		/// Performs the event handling for when club data has changed.
		/// </summary>
		private void ClubDataHasChanged()
		{
			if (isUpdatingData == false)
			{
				if (ClubDataChanged != null)
					ClubDataChanged(this, new ClubDataChangedEventArgs(clubData));
			}
			else
				updatingDataClubDataChanged = true;
		}

		/// <summary>
		/// Performs the event handling for when the filtered members collection has changed.
		/// </summary>
		private void FilteredDataHasChanged()
		{
			// The cache is dropped even while the event is deferred, so FilteredMembers is rebuilt
			// from current data on next access.
			filteredMembersCollection = null;

			if (isUpdatingData == false)
			{
				if (FilteredDataChanged != null)
					FilteredDataChanged(this, new ClubDataChangedEventArgs(clubData));
			}
			else
				updatingDataFilteredDataChanged = true;
		}

		/// <summary>
		/// Loads the club data from a data file from the Australian Soccer Clubs.
		/// </summary>
		/// <param name="pathToFile">the path to the Australian Soccer Clubs Data file</param>
		public void LoadAscXmlDataFile(string pathToFile)
		{
			StartUpdatingData();
			// The new instance gets its own subscription. The previous ClubData is simply
			// replaced.
			clubData = new ClubData();
			clubData.HookupChildEvents();
			clubData.ClubManagerDataChanged += new ClubData.ClubDataChangedEventHandler(DataUpdated);
			try
			{
				// The handler is hooked before reading, so change notifications raised by the
				// reader are deferred. If any arrive, EndUpdatingData replays DataUpdated, which
				// re-sorts and marks the data dirty.
				AscXmlDataReader.ReadAscXmlData(pathToFile, clubData);
				ClubDataHasChanged();
				FilteredDataHasChanged();
			}
			finally
			{
				EndUpdatingData();
			}
		}

		/// <summary>
		/// Saves the club data to a data file.
		/// </summary>
		public void SaveClubData(string pathToFile)
		{
			StartUpdatingData();
			BinaryFormatter bFormatter = new BinaryFormatter();
			Stream stream = null;

			try
			{
				stream = File.Create(pathToFile);
				bFormatter.Serialize(stream, clubData);
				// Cleared only after Serialize returns. A failed save leaves the data dirty, the
				// exception propagates, and the registry and recent list are not updated.
				dataIsDirty = false;
			}
			finally
			{
				if (stream != null)
					stream.Close();
				EndUpdatingData();
			}

			// Records the last file under the current user's registry. This runs only after a
			// successful write.
			RegistryKey lastFileUsed = Registry.CurrentUser.CreateSubKey(@"Software\IxveRa\ClubManager\Options\");
			lastFileUsed.SetValue("FileLastUsed", pathToFile);
			lastFileUsed.Close();
			RecentlyUsedList myList = new RecentlyUsedList("ClubManager");
			myList.AddFile(pathToFile);
		}

		public void ExportClubData(string pathToFile)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(ClubData));
			// The writer is created outside the try, so a failure opening the file leaves nothing
			// to close.
			TextWriter stream = new StreamWriter(pathToFile);

			try
			{
				xmlSerializer.Serialize(stream, clubData);
			}
			finally
			{
				stream.Close();
			}
		}

		/// <summary>
		/// Creates a new empty club data file.
		/// </summary>
		public void CreateNewClubData()
		{
			clubData = new ClubData();
			clubData.HookupChildEvents();
			clubData.ClubManagerDataChanged += new ClubData.ClubDataChangedEventHandler(DataUpdated);
			// Not batched, so both events fire at once.
			ClubDataHasChanged();
			FilteredDataHasChanged();
			// Cleared last, so a new club starts clean even if event handlers touch the data.
			dataIsDirty = false;
		}

		/// <summary>
		/// Load the club data from a file saved from the application.
		/// </summary>
		/// <param name="pathToFile">the path to the data file.</param>
		/// <returns>false when the file was not a valid data file and the club was kept.</returns>
		public bool LoadClubData(string pathToFile)
		{
			StartUpdatingData();
			Stream stream = null;
			BinaryFormatter bFormatter = new BinaryFormatter();
			bFormatter.Binder = new ClubDataBinder();

			try
			{
				stream = File.OpenRead(pathToFile);
				// If Deserialize throws, the assignment never happens and the current club is
				// kept.
				clubData = (ClubData) bFormatter.Deserialize(stream);
				clubData.HookupChildEvents();
			}
			catch(Exception e)
			{
				log.Debug("Exception loading file: ", e);
				MessageBox.Show("The selected file was not a valid data file.", "Invalid file selected");
				if (stream != null)
					stream.Close();
				EndUpdatingData();
				return false;
			}

			stream.Close();
			// The subscription is added after deserialization, so HookupChildEvents above cannot
			// reach DataUpdated.
			clubData.ClubManagerDataChanged += new ClubData.ClubDataChangedEventHandler(DataUpdated);
			ClubDataHasChanged();
			FilteredDataHasChanged();
			// Cleared before EndUpdatingData; nothing in this load sets the DataUpdated flag, so
			// the data stays clean.
			dataIsDirty = false;
			EndUpdatingData();

			RegistryKey lastFileUsed = Registry.CurrentUser.CreateSubKey(@"Software\IxveRa\ClubManager\Options\");
			lastFileUsed.SetValue("FileLastUsed", pathToFile);
			lastFileUsed.Close();
			RecentlyUsedList myList = new RecentlyUsedList("ClubManager");
			myList.AddFile(pathToFile);
			return true;
		}

		/// <summary>
		/// Performs the event handling when the selected member from the filtered data collection has changed.
		/// </summary>
		/// <param name="index">the index of the selected member in the filtered data collection.</param>
		public void SelectionChanged(int index)
		{
			Member selectedMember = null;

			// Any out-of-range index, including -1, selects null and still raises the event, so
			// listeners clear their selection. Reading FilteredMembers here may rebuild the cache.
			if (index >= 0 && index < FilteredMembers.Count)
			{
				log.Debug("Selected new member...");
				selectedMember = FilteredMembers[index];
			}
			else
			{
				log.Debug("Failed to select member index = " + index + " Filter Count: " + FilteredMembers.Count);
			}
			SelectedMemberHasChanged(selectedMember);
		}

		/// <summary>
		/// Performs the event handling for when the selected member has changed.
		/// </summary>
		/// <param name="selectedMember">the selected member</param>
		private void SelectedMemberHasChanged(Member selectedMember)
		{
			if (SelectedMemberChanged != null)
			{
				SelectedMemberChangedEventArgs e = new SelectedMemberChangedEventArgs(selectedMember);
				SelectedMemberChanged(this, e);
			}
		}

		public void ResignedSelectionChanged(int index)
		{
			// Unlike SelectionChanged, there is no range check, so the index must be valid in
			// ResignedMembers.
			Member selectedMember = clubData.ResignedMembers[index];
			SelectedResignedMemberHasChanged(selectedMember);
		}

		/// <summary>
		/// Performs the event handling for when the selected member has changed.
		/// </summary>
		/// <param name="selectedMember">the selected member</param>
		private void SelectedResignedMemberHasChanged(Member selectedMember)
		{
			// Handlers run inside a batch, so data changes they make are reported once at
			// EndUpdatingData. An outer batch would be closed early here.
			StartUpdatingData();

			if (SelectedResignedMemberChanged != null)
			{
				SelectedMemberChangedEventArgs e = new SelectedMemberChangedEventArgs(selectedMember);
				SelectedResignedMemberChanged(this, e);
			}
			EndUpdatingData();
		}

		/// <summary>
		/// Performs the event handling for when the club structure has changed.  (e.g. Club Name, Membership Payment Details, etc...)
		/// </summary>
		public void ChangeToMemberRecord()
		{
			ClubDataHasChanged();
			FilteredDataHasChanged();
		}

		/// <summary>
		/// Adds a new member to the club list with default values.
		/// Event handles the club data changed event.
		/// </summary>
		/// <returns>The newly created member, or null when the licence check refused it.</returns>
		public Member AddNewClubMember()
		{
			StartUpdatingData();
			// Added inside the batch, so change notifications from these defaults are deferred
			// until EndUpdatingData.
			int index = clubData.Members.Add(new Member());
			// The licence check refuses the member with -1: nothing was added.
			if (index < 0)
			{
				EndUpdatingData();
				return null;
			}
			Member member = clubData.Members[index];
			member.Address.State = clubData.DefaultState;
			member.Address.Country = clubData.DefaultCountry;
			member.MembershipDetails.DateJoined = DateTime.Now;

			// The selection event is not batched and fires before the filtered cache is dropped
			// below, so its handlers may still see the old FilteredMembers.
			SelectedMemberHasChanged(member);
			ClubDataHasChanged();
			FilteredDataHasChanged();
			EndUpdatingData();

			return member;
		}

		/// <summary>
		/// Moves a member from the club list to the resigned members list.
		/// </summary>
		/// <param name="member">the member to resign.</param>
		public void ResignMember(Member member)
		{
			StartUpdatingData();
			// Added to the resigned list before removal, so the member is never absent from both
			// lists.
			clubData.ResignedMembers.Add(member);
			clubData.Members.Remove(member);

			ClubDataHasChanged();
			FilteredDataHasChanged();
			EndUpdatingData();
			// The selection clear and the resigned event come after EndUpdatingData, so their
			// handlers see the flushed club and filtered state.
			SelectedMemberHasChanged(null);
			ResignedMembersHaveChanged();
		}

		/// <summary>
		/// Performs the event handling for when the collection of resigned members has changed.
		/// </summary>
		private void ResignedMembersHaveChanged()
		{
			if (ResignedMembersChanged != null)
				ResignedMembersChanged(this, new ClubDataChangedEventArgs(clubData));
		}

		/// <summary>
		/// Deletes a member from the club list.
		/// </summary>
		/// <param name="member">the member to delete.</param>
		public void DeleteMember(Member member)
		{
			StartUpdatingData();
			clubData.Members.Remove(member);

			ClubDataHasChanged();
			FilteredDataHasChanged();
			EndUpdatingData();
		}

		/// <summary>
		/// Deletes a member from the resigned members list.
		/// </summary>
		/// <param name="member">the member to delete.</param>
		public void DeleteResignedMember(Member member)
		{
			// There is no batch here, so only ResignedMembersChanged is raised directly. Any
			// ClubData notification reaches DataUpdated immediately.
			clubData.ResignedMembers.Remove(member);
			ResignedMembersHaveChanged();
		}

		/// <summary>
		/// Unresigns a member
		/// </summary>
		/// <param name="member">the member to unresign.</param>
		public void UnresignMember(Member member)
		{
			StartUpdatingData();
			// Mirrors ResignMember: the member is added to the club list before removal from the
			// resigned list.
			clubData.Members.Add(member);
			clubData.ResignedMembers.Remove(member);

			ClubDataHasChanged();
			FilteredDataHasChanged();
			EndUpdatingData();
			ResignedMembersHaveChanged();
		}

		/// <summary>
		/// Updates every member with the default membership forms.
		/// </summary>
		public void UpdateMembersWithDefaultInformation()
		{
			StartUpdatingData();
			clubData.UpdateMembersWithDefaultInformation();

			ClubDataHasChanged();
			FilteredDataHasChanged();
			EndUpdatingData();
		}

		/// <summary>
		/// Performs the event handling to filter all members.
		/// </summary>
		/// <param name="filters">the filters to apply to the members.</param>
		public MembersExtendedCollection FilterAllMembers(MemberFiltersCollection filters)
		{
			// Ignores the cached filtered list and sortOptions; the result keeps the order of
			// clubData.Members. The parameter hides the filters field.
			MembersExtendedCollection validMembers = new MembersExtendedCollection(null);

			foreach(Member member in clubData.Members)
				if (filters.IsMemberValid(member))
					validMembers.Add(member);

			return validMembers;
		}

		/// <summary>
		/// Event called when club manager data has changed.
		/// </summary>
		public void DataUpdated(Object Sender, ClubManagerDataChangedEventArgs e)
		{
			// Inside a batch, only the flag is set. The full update runs once at EndUpdatingData.
			if (isUpdatingData == false)
				DataUpdated();
			else
				updatingDataDataUpdated = true;
		}

		/// <summary>
		/// Performs event handling when club manager data has changed.
		/// </summary>
		public void DataUpdated()
		{
			// Every notified change marks the data dirty and re-sorts both lists by surname. This
			// order is separate from sortOptions, which orders only the filtered list.
			dataIsDirty = true;
			clubData.Members.Sort("Surname");
			clubData.ResignedMembers.Sort("Surname");
			ClubDataHasChanged();
			FilteredDataHasChanged();
		}

		/// <summary>
		/// Public function to alert the libarary of application changes that will change the sorting
		/// of the filtered members in fun and interesting ways.
		/// </summary>
		public void SortingUpdated()
		{
			FilteredDataHasChanged();
		}

		/// <summary>
		/// Public function to get rid of the assets for a list of club assets.
		/// </summary>
		/// <param name="assetType">the asset type to be removed from assets that are link'ed to it.</param>
		public void RemoveAssetsOfAssetTypes(AssetType assetType)
		{
			// No batch or event is raised here. Any update reaches listeners only through
			// notifications ClubData raises to DataUpdated.
			clubData.RemoveAssets(assetType);
		}

		/// <summary>
		/// Public function to get rid of all external memberships for a given external organisation.
		/// </summary>
		public void RemoveExternalMemberships(ExternalOrganisation externalOrganisation)
		{
			clubData.RemoveExternalMemberships(externalOrganisation);
		}

		/// <summary>
		/// Public function to get rid of all external memberships for a given external organisation.
		/// </summary>
		public void RemoveExternalMemberships(ExternalOrganisation externalOrganisation, MembershipType membershipType)
		{
			clubData.RemoveExternalMemberships(externalOrganisation, membershipType);
		}

		/// <summary>
		/// Public function to delete a specified asset.
		/// </summary>
		public void RemoveAsset(Asset asset)
		{
			clubData.RemoveAssets(asset);
		}

		/// <summary>
		/// Resets the deferred flags only when no batch is open, so a nested Start keeps the
		/// notifications already recorded.
		/// </summary>
		private void StartUpdatingData()
		{
			if (isUpdatingData == false)
			{
				isUpdatingData = true;
				updatingDataClubDataChanged = false;
				updatingDataFilteredDataChanged = false;
				updatingDataDataUpdated = false;
			}
		}

		/// <summary>
		/// This is not a counter. A nested Start does nothing, and the first End closes the batch
		/// for every caller and replays what was deferred.
		/// </summary>
		private void EndUpdatingData()
		{
			if (isUpdatingData == true)
			{
				// The flag is cleared before the replay so the replayed calls fire their events
				// rather than defer again. A deferred DataUpdated raises both change events a
				// second time after the first two replays.
				isUpdatingData = false;
				if (updatingDataClubDataChanged == true)
					ClubDataHasChanged();

				if (updatingDataFilteredDataChanged == true)
					FilteredDataHasChanged();

				if (updatingDataDataUpdated == true)
					DataUpdated();
			}
		}
	}
}
