/*
 * Accepts a member whose membership date of birth lies strictly between the two constructor dates;
 * a date equal to either bound is rejected.
 */
using System;

namespace ClubManagerData.Filters
{
	public class MembershipDobFilter : IMemberFilter
	{
		private DateTime dobStart;
		private DateTime dobEnd;

		public MembershipDobFilter(DateTime dobStart, DateTime dobEnd)
		{
			this.dobStart = dobStart;
			this.dobEnd = dobEnd;
		}
		public bool Filter(Member member)
		{
			return ((member.MembershipDetails.Dob > dobStart) && (member.MembershipDetails.Dob < dobEnd));
		}
	}
}
