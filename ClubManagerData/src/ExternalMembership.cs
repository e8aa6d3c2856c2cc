/*
 * Records one membership that a club member, or one of their children, holds in an external
 * organisation, with its membership number and its valid-until and paid-until dates. The
 * organisation and membership type are held as object references, or, for data read from version
 * 1, only as names. The name getters prefer the references and fall back to the stored names.
 * Every setter raises ClubManagerDataChanged, which ExternalMembershipsExtendedCollection
 * subscribes to while the membership is in it.
 */
using System;
using System.Runtime.Serialization;

namespace ClubManagerData
{
	/// <summary>
	/// Summary description for ExternalMembership.
	/// </summary>
	[Serializable()]
	public class ExternalMembership: ISerializable
	{
		#region Type declarations
		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e); 
		#endregion

		#region Private Variables
		MembershipType			externalMembershipType; 
		ExternalOrganisation	externalOrganisation; 
		// these are the actual variables
		string					externalOrganisationName; 
		/// <summary>
		/// Type name used only while externalMembershipType is null.
		/// </summary>
		string					membershipType; 
		/// <summary>
		/// When true, the membership belongs to the primary member and childMember is not used by
		/// ForMemberDescription.
		/// </summary>
		bool					forPrimaryMember; 
		ChildMember				childMember; 
		string					membershipNumber; 
		DateTime				validUntil; 
		DateTime				paidUntil; 
		static int				classVersion = 2; 
		#endregion
		#region Events
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;
		#endregion
		#region Accessors
		/// <summary>
		/// Prefers the linked organisation's current name; the stored name only matters until
		/// ClubData.UpdateMemberExternalOrganisations links the object.
		/// </summary>
		public string ExternalOrganisationName
		{
			get 
			{
				if (externalOrganisation != null)
					return externalOrganisation.OrganisationName; 
				return externalOrganisationName; 
			}
		}
		public ExternalOrganisation ExternalOrganisation
		{
			get { return externalOrganisation; }
			set 
			{ 
				externalOrganisation = value;
				DataHasChanged(); 
			}
		}
		public bool ForPrimaryMember
		{
			get {return forPrimaryMember;}
			set 
			{
				forPrimaryMember = value;
				DataHasChanged(); 
			}
		}
		public ChildMember ChildMember
		{
			get {return childMember;}
			set
			{
				childMember = value;
				DataHasChanged(); 
			}
		}
		public string MembershipNumber
		{
			get {return membershipNumber;}
			set
			{
				membershipNumber = value;
				DataHasChanged(); 
			}
		}
		/// <summary>
		/// Same fallback as ExternalOrganisationName: the linked type's name first, otherwise the
		/// stored name.
		/// </summary>
		public string MembershipType
		{
			get 
			{
				if (externalMembershipType != null)
					return externalMembershipType.MembershipTypeName; 
				return membershipType; 
			}
		}
		public MembershipType ExternalMembershipType
		{
			get { return externalMembershipType; }
			set 
			{
				externalMembershipType = value;
				DataHasChanged(); 
			}
		}
		public DateTime ValidUntil
		{
			// The raw value is stored as set, and each read passes it through
			// TalvoTec.DateUtils.scrubTimeFromDate; PaidUntil works the same way.
			get {return TalvoTec.DateUtils.scrubTimeFromDate( validUntil );}
		    set 
			{
				validUntil = value;
				DataHasChanged(); 
			}
		}
		public DateTime PaidUntil
		{
			get {return TalvoTec.DateUtils.scrubTimeFromDate( paidUntil );}
			set 
			{
				paidUntil=value;
				DataHasChanged(); 
			}
		}
		/// <summary>
		/// Primary memberships show a fixed label; otherwise the child's first name is shown, which
		/// needs childMember to be set.
		/// </summary>
		public string ForMemberDescription
		{
			get 
			{
				if (forPrimaryMember)
					return "Primary Member"; 
				return childMember.FirstName ; 
			}
		}
		#endregion

		private void DataHasChanged()
		{
			if (ClubManagerDataChanged != null)
				ClubManagerDataChanged( this, new ClubManagerDataChangedEventArgs(this) );
		}

		#region Constructors and De-serialisation, ISerialisation Implementation
		/// <summary>
		/// For XmlSerializer, which needs a parameterless constructor.
		/// </summary>
		public ExternalMembership()
		{
		}

		/// <summary>
		/// The names are set to empty strings because the references given here take precedence in
		/// the getters.
		/// </summary>
		public ExternalMembership( ExternalOrganisation externalOrganisation, bool forPrimaryMember, ChildMember childMember, 
			string membershipNumber, MembershipType externalMembershipType, DateTime validUntil, DateTime paidUntil )
		{
			this.externalOrganisationName = ""; 
			this.forPrimaryMember = forPrimaryMember; 
			this.childMember = childMember; 
			this.membershipNumber = membershipNumber;
			this.membershipType = ""; 
			this.validUntil = validUntil; 
			this.paidUntil = paidUntil;
			this.externalOrganisation = externalOrganisation ; 
			this.externalMembershipType = externalMembershipType; 
		}

		/// <summary>
		/// Writes the references only, never the names, so a record read from version 1 keeps its
		/// link on save only if it was resolved first.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue ("classVersion", classVersion ); 
			info.AddValue ("forPrimaryMember", forPrimaryMember ); 
			info.AddValue ("childMember", childMember); 
			info.AddValue ("membershipNumber", membershipNumber); 
			info.AddValue ("validUntil", validUntil); 
			info.AddValue ("paidUntil", paidUntil); 
			info.AddValue ("externalOrganisation", externalOrganisation ); 
			info.AddValue ("externalMembershipType", externalMembershipType ); 
		}

		protected ExternalMembership ( SerializationInfo si, StreamingContext sc)
		{
			int version = si.GetInt32( "classVersion");

			// Version 1 saved names; later versions save references and leave the names null.
			if (version ==1 )
			{
				externalOrganisationName = si.GetString( "externalOrganisationName"); 
				membershipType = si.GetString( "membershipType"); 
				externalOrganisation = null; 
				externalMembershipType = null; 

			}
			else 
			{
				externalOrganisation = (ExternalOrganisation ) si.GetValue("externalOrganisation", typeof( ExternalOrganisation ) ); 
				externalMembershipType = (MembershipType)si.GetValue("externalMembershipType", typeof( MembershipType) ); 
				externalOrganisationName = null; 
				membershipType = null; 
			}
			forPrimaryMember = si.GetBoolean( "forPrimaryMember");
			childMember = (ChildMember )si.GetValue("childMember", typeof( ChildMember ) );
			membershipNumber = si.GetString( "membershipNumber" ); 	
			validUntil =si.GetDateTime( "validUntil"); 
			paidUntil = si.GetDateTime( "paidUntil"); 
		}
		#endregion
	}
}
