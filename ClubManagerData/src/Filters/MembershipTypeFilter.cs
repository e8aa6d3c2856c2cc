using System;
using System.Runtime.Serialization;

namespace ClubManagerData.Filters
{
	/// <summary>
	/// Successful member must have a certain membership type
	/// </summary>
	[Serializable]
		public class MembershipTypeFilter : IMemberFilter, ISerializable
	{
		private MembershipTypesExtendedCollection allowedMembershipTypes;

		/// <summary>
		/// Accepts the membership types to search for.
		/// </summary>
		public MembershipTypeFilter(MembershipTypesExtendedCollection allowedMembershipTypes)
		{
			// A null list becomes an empty collection, so Filter never dereferences null and such
			// a filter accepts no member.
			if (allowedMembershipTypes != null) 
				this.allowedMembershipTypes = allowedMembershipTypes;
			else
				this.allowedMembershipTypes = new MembershipTypesExtendedCollection();
		}

		/// <summary>
		/// Expose the allowed member types
		/// </summary>
		public MembershipTypesExtendedCollection AllowedMembershipTypes
		{
			get { return allowedMembershipTypes; }
		}

		/// <summary>
		/// Accepted if the Membership type is one of the allowed member types
		/// </summary>
		public bool Filter(Member member)
		{
			// A member whose membership type is null is rejected unless the collection contains
			// null.
			return allowedMembershipTypes.Contains(member.MembershipDetails.MembershipType);
		}
 
		#region ISerializable Members
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The version is written first so the deserializing constructor can read it before the
			// other values.
			info.AddValue("classVersion", classVersion);
			info.AddValue("allowedMembershipTypes", allowedMembershipTypes);
		}

		protected MembershipTypeFilter(SerializationInfo si, StreamingContext sc)
		{
			// Read but not used yet; with only version 1 there is a single layout to restore.
			int version = si.GetInt32("classVersion");

			allowedMembershipTypes = (MembershipTypesExtendedCollection) si.GetValue("allowedMembershipTypes", typeof(MembershipTypesExtendedCollection));
		}

		private static int classVersion = 1; // 1 = Initial version

		#endregion

	}
}
