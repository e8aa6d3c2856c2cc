/*
 * Holds all of a club's data: current and resigned members, membership types, assets and asset
 * types, external organisations, default member information, reports, invoices and club-level
 * settings. It saves and loads this data through binary ISerializable serialization. Changes
 * bubble upward: each child collection raises ClubManagerDataChanged, ChildDataHasChanged forwards
 * it, and DataHasChanged raises ClubData's own event with the ClubData as the changed data, just
 * as the settings setters do. Neither constructor wires these events, so after construction or
 * deserialization the owner must call HookupChildEvents before any change is reported. The
 * maintenance methods apply each change to the club-wide collections and to both current and
 * resigned members.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace ClubManagerData
{
	/// <summary>
	/// Summary description for ClubData.
	/// </summary>
	[Serializable()]
	public class ClubData: ISerializable
	{
		/// <summary>
		/// Shared logger; UpdateMembersWithDefaultInformation writes the member count to it at
		/// debug level.
		/// </summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(ClubData));
		/// <summary>
		/// Handler signature for the bubbling change event. The child classes declare delegates of
		/// the same shape under their own names, which is why HookupChildEvents wraps
		/// ChildDataHasChanged in each collection's own delegate type.
		/// </summary>
		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e); 

		#region Private Variables
		  private MembersExtendedCollection members;
		  /// <summary>
		  /// Resigned members are kept apart from current members, but every member-wide operation
		  /// in this class visits both lists.
		  /// </summary>
		  private MembersExtendedCollection resignedMembers;
		  private string clubName;
		  private string defaultState;
		  private string defaultCountry;
		  private MembershipTypesExtendedCollection membershipTypes;
		  private AssetTypesExtendedCollection assetTypesCollection;
		  private AssetsExtendedCollection assetsCollection;
		  private MemberInformationExtendedCollection defaultMemberInformationCollection;
		  private ExternalOrganisationsExtendedCollection externalOrganisationsCollection;
		  /// <summary>
		  /// Static, so GetObjectData always writes the current number rather than a number read
		  /// from a stream.
		  /// </summary>
		  static int classVersion = 11;
		  /// <summary>
		  /// Holds TimeSpan.Zero after the parameterless constructor until it is set or loaded; it
		  /// is saved and restored with the rest of the club data.
		  /// </summary>
		  private System.TimeSpan  membershipTimeSpan;
		  // Will be stored in report classes.
		  private Hashtable reports;	
		  // New invoicing needs to be able to be serialised out 
		  private Hashtable invoices;
		#endregion

		#region Events
		/// <summary>
		/// Raised by DataHasChanged with the ClubData as ChangedData, whether the change came from
		/// a setter here or bubbled up from a child collection.
		/// </summary>
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;
		#endregion

		#region Accessors
		/// <summary>
		/// The collection properties have no setter, so the instances created in the constructor or
		/// read from a stream stay the ones that HookupChildEvents subscribes to.
		/// </summary>
		public MembersExtendedCollection Members
		{
			get { return members; }
		}
		public MembersExtendedCollection ResignedMembers
		{
			get { return resignedMembers; }
		}
		public string ClubName
		{
			get { return clubName; }
			set
			{
				clubName = value;
				DataHasChanged();
			}
		}
		
		public string DefaultState 
		{
			get { return defaultState; }
			set 
			{
				defaultState = value; 
				DataHasChanged();
			}
		}
		public string DefaultCountry
		{
			get { return defaultCountry; }
			set 
			{
				defaultCountry = value;
				DataHasChanged();
			}
		}
		public MembershipTypesExtendedCollection MembershipTypes
		{
			get { return membershipTypes; }
		}
		public AssetsExtendedCollection AssetsCollection
		{
			get { return assetsCollection; }
		}
		public AssetTypesExtendedCollection AssetTypesCollection
		{	
			get { return assetTypesCollection; }
		}
		public MemberInformationExtendedCollection DefaultMemberInformationCollection
		{
			get { return defaultMemberInformationCollection; }
		}
		public ExternalOrganisationsExtendedCollection ExternalOrganisationsCollection
		{
			get { return externalOrganisationsCollection; }
		}
		/// <summary>
		/// Excluded from XmlSerializer output but still written by the binary GetObjectData, as is
		/// Invoices.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Hashtable Reports
		{
			get {return reports; }
		}
		[System.Xml.Serialization.XmlIgnore]
		public Hashtable Invoices
		{
			get {return invoices;}
		}
		public System.TimeSpan MembershipTimeSpan
		{
			get { return membershipTimeSpan;}
			set
			{
				membershipTimeSpan = value;
				DataHasChanged();
			}
		}
		#endregion

		/// <summary>
		/// Checks for subscribers first, because invoking an event with none attached would throw
		/// NullReferenceException.
		/// </summary>
		private void DataHasChanged()
		{
			if (ClubManagerDataChanged != null)
				ClubManagerDataChanged(this, new ClubManagerDataChangedEventArgs(this));
		}

		/// <summary>
		/// Fills in missing default information for every current and resigned member by passing
		/// the club's default collection to the static overload.
		/// </summary>
		public void UpdateMembersWithDefaultInformation()
		{
			log.Debug ("Member Count: " + members.Count); 
			foreach (Member member in members)
				UpdateMemberWithDefaultInformation( member, defaultMemberInformationCollection ); 
			foreach( Member member in resignedMembers )
				UpdateMemberWithDefaultInformation( member, defaultMemberInformationCollection ); 
		}

		/// <summary>
		/// Adds a copy of each default entry whose key the member lacks, while existing keys keep
		/// their values. Example: with defaults A=1 and B=2, a member holding A=9 ends with A=9 and
		/// a new B=2. New MemberInformation objects are created, so a member never shares the
		/// default instances.
		/// </summary>
		public static void UpdateMemberWithDefaultInformation( Member member, MemberInformationExtendedCollection memberInformationCollection )
		{
			foreach (MemberInformation defaultInformation in memberInformationCollection )
				if (!member.MemberInformation.Contains( defaultInformation.InformationKey ) )
					member.MemberInformation.Add( new MemberInformation( defaultInformation.InformationKey,
						defaultInformation.InformationValue ) ); 					
		}

		/// <summary>
		/// Resolves memberships that hold only names, which is the case when ExternalOrganisation
		/// is null, as after reading a version-1 ExternalMembership. It looks the organisation up
		/// by ExternalOrganisationName and then looks up that organisation's membership type by the
		/// stored type name.
		/// </summary>
		public void UpdateMemberExternalOrganisations()
		{
			foreach (Member member in members)
			{
				foreach(ExternalMembership membership in member.ExternalMembershipsCollection )
					if (membership.ExternalOrganisation == null)
						try
						{
							// Order matters here: the type is looked up in the organisation just
							// assigned, and while externalMembershipType is still null,
							// MembershipType returns the stored name used as the key.
							membership.ExternalOrganisation = externalOrganisationsCollection[ membership.ExternalOrganisationName ]; 
							membership.ExternalMembershipType = membership.ExternalOrganisation.MembershipTypesCollection[ membership.MembershipType ]; 
						}
						catch
						{
							// Any exception from either lookup is written to the console and the
							// loop moves on. If the organisation was found but the type was not,
							// the organisation stays assigned with a null type.
							Console.WriteLine ( "Failed to match external membership for: " + member.Name.DisplayName ); 
						}
					
			}
			// Same resolution for resigned members.
			foreach (Member member in resignedMembers)
			{
				foreach(ExternalMembership membership in member.ExternalMembershipsCollection )
					if (membership.ExternalOrganisation == null)
						try
						{
							membership.ExternalOrganisation = externalOrganisationsCollection[ membership.ExternalOrganisationName ]; 
							membership.ExternalMembershipType = membership.ExternalOrganisation.MembershipTypesCollection[ membership.MembershipType ]; 
						}
						catch
						{
							Console.WriteLine ( "Failed to match external membership for: " + member.Name.DisplayName ); 
						}
					
			
			}
		}
		
		/// <summary>
		/// Removes every asset of the given type from the club's list and from the list of each
		/// current and resigned member.
		/// </summary>
		public void RemoveAssets (AssetType assetTypeToRemove)
		{
			assetsCollection.RemoveAssets( assetTypeToRemove );
			for (int i=0; i<members.Count; ++i)
				members[i].AssetsCollection.RemoveAssets (assetTypeToRemove); 
			for (int i=0; i<resignedMembers.Count; ++i)
				resignedMembers[i].AssetsCollection.RemoveAssets( assetTypeToRemove ); 
		}

		/// <summary>
		/// Removes one asset from the club's list and from every current and resigned member's
		/// list.
		/// </summary>
		public void RemoveAssets( Asset assetToRemove )
		{
			assetsCollection.Remove (assetToRemove); 
			for (int i=0; i<members.Count; ++i)
				members[i].AssetsCollection.Remove (assetToRemove);
			for (int i=0; i<resignedMembers.Count; ++i)
				resignedMembers[i].AssetsCollection.Remove( assetToRemove);
		}

		/// <summary>
		/// Removes the organisation's memberships one membership type at a time, for each type the
		/// organisation defines. A membership whose type name matches none of those types is left
		/// in place.
		/// </summary>
		public void RemoveExternalMemberships( ExternalOrganisation externalOrganisation )
		{
			foreach (MembershipType membershipType in externalOrganisation.MembershipTypesCollection)
				RemoveExternalMemberships( externalOrganisation, membershipType ); 
		}
		/// <summary>
		/// Matching is done by ExternalMembershipsExtendedCollection.Remove, which needs the same
		/// organisation reference and the same type name.
		/// </summary>
		public void RemoveExternalMemberships( ExternalOrganisation externalOrganisation, MembershipType membershipType )
		{
			foreach (Member member in members)
				member.ExternalMembershipsCollection.Remove (externalOrganisation, membershipType); 
			foreach (Member member in resignedMembers)
				member.ExternalMembershipsCollection.Remove (externalOrganisation, membershipType); 
		}

		#region Constructors and De-serialisation, ISerialisation Implementation
		/// <summary>
		/// An empty club. Child events are not hooked here: the owner calls HookupChildEvents once.
		/// </summary>
		public ClubData()
		{
			// Created first because both member collections are given this same instance.
			defaultMemberInformationCollection = new MemberInformationExtendedCollection();
			members = new MembersExtendedCollection(defaultMemberInformationCollection);
			resignedMembers = new MembersExtendedCollection(defaultMemberInformationCollection);
			clubName = "";
			defaultState = "";
			defaultCountry = "";
			membershipTypes = new MembershipTypesExtendedCollection();
			assetTypesCollection = new AssetTypesExtendedCollection();
			assetsCollection = new AssetsExtendedCollection();
			externalOrganisationsCollection = new ExternalOrganisationsExtendedCollection();
			reports = new Hashtable();
			invoices = new Hashtable();
		}

		/// <summary>
		/// Reads back every value GetObjectData writes. Events are not hooked; call HookupChildEvents.
		/// </summary>
		protected ClubData(SerializationInfo si, StreamingContext sc)
		{
			// The version is read, but every key is then read regardless of it, so a stream
			// missing any key makes the matching GetValue or GetString call throw
			// SerializationException.
			int version = si.GetInt32("classVersion");
			members = (MembersExtendedCollection) si.GetValue("members", typeof(MembersExtendedCollection));
			resignedMembers = (MembersExtendedCollection) si.GetValue("resignedMembers", typeof(MembersExtendedCollection));
			clubName = si.GetString("clubName");
			membershipTypes = (MembershipTypesExtendedCollection) si.GetValue("membershipTypes", typeof(MembershipTypesExtendedCollection));
			assetTypesCollection = (AssetTypesExtendedCollection) si.GetValue("assetTypesCollection", typeof(AssetTypesExtendedCollection));
			assetsCollection = (AssetsExtendedCollection) si.GetValue("assetsCollection", typeof(AssetsExtendedCollection));
			defaultMemberInformationCollection = (MemberInformationExtendedCollection) si.GetValue("defaultMemberInformationCollection", typeof(MemberInformationExtendedCollection));
			externalOrganisationsCollection = (ExternalOrganisationsExtendedCollection) si.GetValue("externalOrganisationsCollection", typeof(ExternalOrganisationsExtendedCollection));
			defaultState = si.GetString("defaultState");
			defaultCountry = si.GetString("defaultCountry");
			reports = (Hashtable) si.GetValue("reports", typeof(Hashtable));
			membershipTimeSpan = (System.TimeSpan) si.GetValue("membershipTimeSpan", typeof(System.TimeSpan));
			invoices = (Hashtable) si.GetValue("invoices", typeof(Hashtable));
		}

		/// <summary>
		/// Writes exactly the keys the deserialization constructor reads, so any new value must be
		/// added in both places.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("classVersion", classVersion ); 
			info.AddValue("members", members); 
			info.AddValue("resignedMembers", resignedMembers); 
			info.AddValue ("clubName", clubName ); 
			info.AddValue ("membershipTypes", membershipTypes );
			info.AddValue ("assetTypesCollection", assetTypesCollection ); 
			info.AddValue ("assetsCollection", assetsCollection); 
			info.AddValue ("defaultMemberInformationCollection", defaultMemberInformationCollection );
			info.AddValue ("externalOrganisationsCollection", externalOrganisationsCollection); 
			info.AddValue ("defaultState", defaultState ); 
			info.AddValue ("defaultCountry", defaultCountry ); 
			info.AddValue ("reports", reports ); 
			info.AddValue ("membershipTimeSpan", membershipTimeSpan); 
			info.AddValue ("invoices", invoices); 
		}
		#endregion

		/// <summary>
		/// Forwards any child change as a change to the whole club; the child's sender and
		/// arguments are not passed on.
		/// </summary>
		public void ChildDataHasChanged(object sender, ClubManagerDataChangedEventArgs e)
		{
			DataHasChanged();	
		}



		/// <summary>
		/// Each += adds a new subscription, so calling this a second time makes every child change
		/// raise ClubManagerDataChanged twice.
		/// </summary>
		public void HookupChildEvents()
		{
			// remember all child events that need to be hooked up, 
			// This is referenced by clubdata, which triggers a data changed event. 
			assetsCollection.HookupChildEvents();
			assetTypesCollection.HookupChildEvents(); 
			externalOrganisationsCollection.HookupChildEvents();
			membershipTypes.HookupChildEvents();
			defaultMemberInformationCollection.HookupChildEvents();
			members.HookupChildEvents();
			resignedMembers.HookupChildEvents();

			assetsCollection.ClubManagerDataChanged += new AssetsExtendedCollection.ClubDataChangedEventHandler( ChildDataHasChanged );
			assetTypesCollection.ClubManagerDataChanged += new AssetTypesExtendedCollection.ClubDataChangedEventHandler( ChildDataHasChanged );
			externalOrganisationsCollection.ClubManagerDataChanged	+= new ExternalOrganisationsExtendedCollection.ClubDataChangedEventHandler( ChildDataHasChanged );
			membershipTypes.ClubManagerDataChanged += new MembershipTypesExtendedCollection.ClubDataChangedEventHandler(ChildDataHasChanged);
			defaultMemberInformationCollection.ClubManagerDataChanged += new MemberInformationExtendedCollection.ClubDataChangedEventHandler( ChildDataHasChanged );
			members.ClubManagerDataChanged += new MembersExtendedCollection.ClubDataChangedEventHandler( ChildDataHasChanged );
			resignedMembers.ClubManagerDataChanged += new MembersExtendedCollection.ClubDataChangedEventHandler( ChildDataHasChanged );
		}
	}

	// Data changed event
	public class ClubManagerDataChangedEventArgs : EventArgs
	{
		/// <summary>
		/// The object that raised the event; ClubData, ExternalMembership and the collections each
		/// pass themselves.
		/// </summary>
		object changedData;

		public ClubManagerDataChangedEventArgs( object changedData )
		{
			this.changedData = changedData;
		}

		public object ChangedData
		{
			get { return changedData; }
			set { changedData = value; }
		}
	}
}
