/*
 * Aggregates everything stored for one club member: name, address, optional mailing address,
 * membership dates, member information, payments, child members, external memberships and assets.
 * Each child object raises its own ClubManagerDataChanged. HookupChildEvents subscribes Member to
 * all of them, so any change below surfaces through ChildDataHasChanged as one
 * Member.ClubManagerDataChanged. Every public constructor builds the children in HiddenInit and
 * hooks events. The deserializing constructor rebuilds them from a versioned stream, converting
 * older collection types, but hooks nothing, so HookupChildEvents must be called on the restored
 * member.
 */
using System;
using System.Xml.Schema;
using System.Runtime.Serialization;

namespace ClubManagerData
{
	[Serializable]
	public class Member : ISerializable
	{
		MemberName name ;
		MemberAddress address ;
		//membership details stores paid through to date
		MembershipDetails membershipDetails;

		MemberInformationExtendedCollection memberInformation;
		FinancialDetails financialDetails;
		ChildMembersExtendedCollection childMembersCollection;
		ExternalMembershipsExtendedCollection externalMembershipsCollection;
		AssetsExtendedCollection assetsCollection;

		MemberAddress mailingAddress;
		bool useMailingAddress;

		/// <summary>
		/// Version 5 is written; the deserializing constructor branches on this value to read
		/// streams from older versions.
		/// </summary>
		private static int classVersion = 5;

		// Declare the delegate (if using non-generic pattern).
		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e);
		// Declare the event.
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;


		public Member ()
		{
			//construct child objects if needed
			name = new MemberName();
			address = new MemberAddress();
			HiddenInit();
		}

		public Member(string firstName, string preferredName, string surname, string title)
		{
			this.name = new MemberName(firstName, preferredName, surname, title);
			this.address = new MemberAddress();
			HiddenInit();
		}

		public Member(string firstName, string preferredName, string surname, string title, 
			string street, string street2, string suburb, string postcode, string state,
			string country)
		{
			this.name = new MemberName(firstName, preferredName, surname, title);
			this.address = new MemberAddress(street, street2, suburb, postcode, state, country);
			HiddenInit();
		}

		/// <summary>
		/// Shared by the public constructors once name and address exist, because HookupChildEvents
		/// at the end subscribes to name and address as well as to the objects created here;
		/// mailingAddress stays null.
		/// </summary>
		private void HiddenInit()
		{
			//will always have info
			memberInformation = new MemberInformationExtendedCollection();

			//may have financial info
			financialDetails = new FinancialDetails();

			//might have child Members
			childMembersCollection = new ChildMembersExtendedCollection();
	
			//all members to have a membership detail, even if just blank for now
			membershipDetails = new MembershipDetails( new DateTime(1900, 1, 1, 1, 1, 1),
				new DateTime(1900, 1, 1, 1, 1, 1));

			externalMembershipsCollection = new ExternalMembershipsExtendedCollection();
			assetsCollection = new AssetsExtendedCollection();

			useMailingAddress = false;
			HookupChildEvents();
		}

		public MemberName Name
		{
			get
			{
				return name;
			}
			// For XmlSerializer, which writes only properties it could also set; events are not hooked.
			set
			{
				name = value;
			}
		}

		public MemberAddress Address
		{
			get
			{
				return address;
			}
			// For XmlSerializer, which writes only properties it could also set; events are not hooked.
			set
			{
				address = value;
			}
		}

		public MembershipDetails MembershipDetails
		{
			get
			{
				return membershipDetails;
			}
			// For XmlSerializer, which writes only properties it could also set; events are not hooked.
			set
			{
				membershipDetails = value;
			}
		}
			
		public MemberInformationExtendedCollection MemberInformation
		{
			get
			{
				return memberInformation;
			}
		}

		public FinancialDetails FinancialDetails
		{
			get
			{
				return financialDetails;
			}
			// For XmlSerializer, which writes only properties it could also set; events are not hooked.
			set
			{
				financialDetails = value;
			}
		}

		public ChildMembersExtendedCollection ChildMembersCollection
		{
			get
			{
				return childMembersCollection;
			}
		}

		public ExternalMembershipsExtendedCollection ExternalMembershipsCollection
		{
			get
			{
				return externalMembershipsCollection;
			}
		}

		public AssetsExtendedCollection AssetsCollection
		{
			get
			{
				return assetsCollection;
			}
		}

		public MemberAddress MailingAddress
		{
			get
			{
				return mailingAddress;
			}
			// For XmlSerializer, which writes only properties it could also set; events are not hooked.
			set
			{
				mailingAddress = value;
			}
		}

		public bool UseMailingAddress
		{
			get
			{
				return useMailingAddress;
			}
			set
			{
				useMailingAddress = value;
				DataHasChanged();
			}
		}

		/// <summary>
		/// Falls back to the home address unless the flag is set and a mailing address exists; for
		/// example, UseMailingAddress set true before AddMailingAddress was called still returns
		/// Address.
		/// </summary>
		public MemberAddress CurrentMailingAddress
		{
			get
			{
				if ( useMailingAddress && ( mailingAddress != null ) )
				{
					return mailingAddress;
				}
				else
				{
					return address;
				}
			}
		}

		/// <summary>
		/// Replaces any current mailing address with a blank one and subscribes to it, so later
		/// edits of its fields raise the Member event; UseMailingAddress is left unchanged.
		/// </summary>
		public void AddMailingAddress()
		{
			mailingAddress = new MemberAddress();
			DataHasChanged();
			mailingAddress.ClubManagerDataChanged += new MemberAddress.ClubDataChangedEventHandler( ChildDataHasChanged );

		}

		/// <summary>
		/// The children's own HookupChildEvents run first so that their items feed the child
		/// events, which Member then subscribes to. For example, an edited FinancialDetail notifies
		/// FinancialDetails, which notifies Member. Each call adds the handlers again, so call it
		/// once per object graph.
		/// </summary>
		public void HookupChildEvents()
		{
			memberInformation.HookupChildEvents();
			financialDetails.HookupChildEvents();
			childMembersCollection.HookupChildEvents();
			externalMembershipsCollection.HookupChildEvents();
			assetsCollection.HookupChildEvents();

			// Member subscribes to eight child objects here, plus mailingAddress when one is
			// present.
			memberInformation.ClubManagerDataChanged += new MemberInformationExtendedCollection.ClubDataChangedEventHandler(ChildDataHasChanged);
			financialDetails.ClubManagerDataChanged += new FinancialDetails.ClubDataChangedEventHandler(ChildDataHasChanged);
			childMembersCollection.ClubManagerDataChanged += new ChildMembersExtendedCollection.ClubDataChangedEventHandler(ChildDataHasChanged);
			membershipDetails.ClubManagerDataChanged += new MembershipDetails.ClubDataChangedEventHandler(ChildDataHasChanged);
			name.ClubManagerDataChanged += new MemberName.ClubDataChangedEventHandler(ChildDataHasChanged);
			address.ClubManagerDataChanged += new MemberAddress.ClubDataChangedEventHandler(ChildDataHasChanged);
			externalMembershipsCollection.ClubManagerDataChanged += new ExternalMembershipsExtendedCollection.ClubDataChangedEventHandler(ChildDataHasChanged);
			assetsCollection.ClubManagerDataChanged += new AssetsExtendedCollection.ClubDataChangedEventHandler(ChildDataHasChanged);
			if ( mailingAddress != null )
			{
				mailingAddress.ClubManagerDataChanged += new MemberAddress.ClubDataChangedEventHandler(ChildDataHasChanged);
			}

		}
		
		/// <summary>
		/// Ignores which child sent the event; Member always reports itself as the source.
		/// </summary>
		public void ChildDataHasChanged(object sender, ClubManagerDataChangedEventArgs e )
		{
			DataHasChanged();
		}

		private void DataHasChanged()
		{
			if (ClubManagerDataChanged != null)
			{				
				ClubManagerDataChanged(this, new ClubManagerDataChangedEventArgs(this));	
			}
		}

		/// <summary>
		/// Returns true if any external membership refers to externalOrg, whether it is for the
		/// primary member or for a child; the loop keeps going after a match.
		/// </summary>
		public bool IsAlreadyMemberOfOrganisation( ExternalOrganisation externalOrg )
		{
			bool returnval = false;
			
			foreach (ExternalMembership externalMembership in this.externalMembershipsCollection)
			{
				if ( externalMembership.ExternalOrganisation == externalOrg )
				{
					returnval = true;
				}
			}
			
			return returnval;
		}

		/// <summary>
		/// Considers only memberships with ForPrimaryMember false, and needs both the organisation
		/// and the child member to match the same entry.
		/// </summary>
		public bool IsChildAlreadyMemberOfOrganisation( ExternalOrganisation externalOrg, ChildMember childMember )
		{
			bool returnval = false;
			
			foreach (ExternalMembership externalMembership in this.externalMembershipsCollection)
			{
				if ( !externalMembership.ForPrimaryMember )
				{
					if ( externalMembership.ExternalOrganisation == externalOrg && externalMembership.ChildMember == childMember)
					{
						returnval = true;
					}
				}
			}
			return returnval;
		}

		#region ISerialisable members
		/// <summary>
		/// Writes all fields under fixed keys plus the current classVersion; the keys must stay in
		/// step with the reads in the protected constructor.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("classVersion", classVersion );
			info.AddValue("name", this.name );
			info.AddValue("address", this.address );
			info.AddValue("membershipDetails", this.membershipDetails );
			info.AddValue("memberInformation", this.memberInformation );
			info.AddValue("financialDetails", this.financialDetails );
			info.AddValue("childMembersCollection", this.childMembersCollection );
			info.AddValue("externalMembershipsCollection", this.externalMembershipsCollection );
			info.AddValue("assetsCollection", this.assetsCollection );
			info.AddValue("mailingAddress", this.mailingAddress );
			info.AddValue("useMailingAddress", useMailingAddress);
		}

		/// <summary>
		/// Fields common to every version are read first, and later blocks choose by version. For
		/// example, a version 3 stream reads child members, assets and member information as
		/// extended collections, wraps the InnerList of an old ExternalMembershipsCollection, and
		/// leaves the mailing address null and unused.
		/// </summary>
		protected Member(SerializationInfo si, StreamingContext sc)
		{
			int version = si.GetInt32("classVersion");
			this.name = (MemberName) si.GetValue("name", typeof(MemberName));
			this.address = (MemberAddress) si.GetValue("address", typeof(MemberAddress));
			//after v1
			this.membershipDetails = (MembershipDetails) si.GetValue("membershipDetails", typeof(MembershipDetails));
			this.financialDetails = (FinancialDetails) si.GetValue("financialDetails", typeof(FinancialDetails));

			// Version 1 stored the plain collection types; their InnerList is handed to the
			// extended collection's constructor.
			if ( version == 1 )
			{
				//collections of specific type
				ChildMembersCollection childMembersCollection = (ChildMembersCollection) si.GetValue("childMembersCollection", typeof(ChildMembersCollection));
				this.childMembersCollection = new ChildMembersExtendedCollection( childMembersCollection.InnerList );
				AssetsCollection assetsCollection = (AssetsCollection) si.GetValue("assetsCollection", typeof(AssetsCollection));
				this.assetsCollection = new AssetsExtendedCollection( assetsCollection.InnerList );
			}
			else
			{
				this.childMembersCollection = (ChildMembersExtendedCollection) si.GetValue("childMembersCollection", typeof(ChildMembersExtendedCollection));
				this.assetsCollection = (AssetsExtendedCollection) si.GetValue("assetsCollection", typeof(AssetsExtendedCollection));
			}

			if (version <= 2 )
			{
				MemberInformationCollection memberInformationCollection = (MemberInformationCollection) si.GetValue("memberInformation", typeof(MemberInformationCollection));
				this.memberInformation = new MemberInformationExtendedCollection( memberInformationCollection.InnerList );

			}
			else
			{
				this.memberInformation = (MemberInformationExtendedCollection) si.GetValue("memberInformation", typeof(MemberInformationExtendedCollection));
			}

			if ( version <= 3)
			{
				ExternalMembershipsCollection externalMembershipsCollection = (ExternalMembershipsCollection) si.GetValue("externalMembershipsCollection", typeof(ExternalMembershipsCollection));
				this.externalMembershipsCollection = new ExternalMembershipsExtendedCollection(externalMembershipsCollection.InnerList);
			}
			else
			{
				this.externalMembershipsCollection = (ExternalMembershipsExtendedCollection) si.GetValue("externalMembershipsCollection", typeof(ExternalMembershipsExtendedCollection));
			}
			
			// Versions up to 4 had no mailing address, so it is set to null and the flag to false.
			if ( version <= 4 )
			{
				this.mailingAddress = null;
				this.useMailingAddress = false;
			}
			else
			{
				this.mailingAddress = (MemberAddress) si.GetValue( "mailingAddress", typeof ( MemberAddress ));
				this.useMailingAddress = si.GetBoolean( "useMailingAddress" );
			}

		}


		#endregion

	}

}
