/*
 * Holds one optional external membership offered on an invoice: the external organisation and
 * membership type, flags for whether it applies to primary or associated members, an age range and
 * a membership type filter. Instances start with defaults, are adjusted through setters and
 * duplicated with Copy. Custom serialization writes a version number so that older data without a
 * filter can still be read.
 */
namespace ClubManagerInterface
{
	using System;
	using System.Data.SqlClient;
	using System.Runtime.Serialization;
	using TalvoTec;
	using log4net;
	using ClubManagerData;
	using ClubManagerReporting;
	using ClubManagerData.Filters;

	[Serializable]
	public class InvoiceDetailsOptionalExternalMembership: ISerializable
	{
		private readonly ExternalOrganisation externalOrg;
		private readonly MembershipType externalMembership;
		private bool forPrimaryMember;
		private bool forAssociatedMember;
		private double minimumAge, maximumAge;
		private MembershipTypeFilter membershipTypeFilter;

		public InvoiceDetailsOptionalExternalMembership( ExternalOrganisation externalOrg, MembershipType externalMembership)
		{
			this.externalOrg = externalOrg;
			this.externalMembership = externalMembership;
			forPrimaryMember = false;
			forAssociatedMember = false;
			// Both age bounds start at -1.0, and the setters accept any value without checking
			// order or sign.
			this.minimumAge = -1.0;
			this.maximumAge = -1.0;
			// Deserializing version 1 data creates the same default filter, so both construction
			// paths start alike.
			this.membershipTypeFilter = new MembershipTypeFilter(null);
		}


		public ExternalOrganisation ExternalOrg
		{
			get { return externalOrg; }
		}

		public MembershipType ExternalMembership
		{
			get { return externalMembership; }
		}


		public bool ForPrimaryMember
		{
			get { return forPrimaryMember; }
			set { forPrimaryMember = value; }
		}


		public bool ForAssociatedMember
		{
			get { return forAssociatedMember; }
			set { forAssociatedMember = value; }
		}


		public double MinimumAge
		{
			get { return minimumAge; }
			set { minimumAge = value; }
		}

		public double MaximumAge
		{
			get { return maximumAge; }
			set { maximumAge = value; }
		}

		public MembershipTypeFilter MembershipTypeFilter
		{
			get { return membershipTypeFilter; }
			set { membershipTypeFilter = value; }
		}

		public InvoiceDetailsOptionalExternalMembership Copy()
		{
			// MemberwiseClone is shallow, so the copy shares the organisation, membership type and
			// filter objects with the original. Changes inside the filter show in both, and only a
			// reassignment through a setter stays separate.
			return (InvoiceDetailsOptionalExternalMembership) MemberwiseClone();
		}

		// Serialization

		static int classVersion = 2;

		public void GetObjectData(
			SerializationInfo info,
			StreamingContext context )
		{
			// The version is written first because the reader uses it to decide which entries
			// exist. Raise it whenever a field is added.
			info.AddValue("classVersion", classVersion);

			info.AddValue("externalOrg", externalOrg);
			info.AddValue("externalMembership", externalMembership);
			info.AddValue("forPrimaryMember", forPrimaryMember);
			info.AddValue("forAssociatedMember", forAssociatedMember);
			info.AddValue("minimumAge", minimumAge);
			info.AddValue("maximumAge", maximumAge);
			info.AddValue("membershipTypeFilter", membershipTypeFilter);
		}

		public InvoiceDetailsOptionalExternalMembership(
			SerializationInfo si,
			StreamingContext sc )
		{
			int version = si.GetInt32("classVersion");
			this.externalOrg = (ExternalOrganisation) si.GetValue("externalOrg", typeof(ExternalOrganisation));
			this.externalMembership = (MembershipType) si.GetValue("externalMembership", typeof(MembershipType));
			this.forPrimaryMember = si.GetBoolean("forPrimaryMember");
			this.forAssociatedMember = si.GetBoolean("forAssociatedMember");
			this.minimumAge = si.GetDouble("minimumAge");
			this.maximumAge = si.GetDouble("maximumAge");
			// Version 1 data has no membershipTypeFilter entry, and GetValue throws
			// SerializationException for a missing name, so older data gets the default filter
			// instead.
			if (version >= 2)
				this.membershipTypeFilter = (MembershipTypeFilter) si.GetValue("membershipTypeFilter", typeof(MembershipTypeFilter));
			else
				this.membershipTypeFilter = new MembershipTypeFilter(null);
		}
	}
}
