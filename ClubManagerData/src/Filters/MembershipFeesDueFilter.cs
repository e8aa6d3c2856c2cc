/*
 * Accepts a member whose current financial detail has a paid-until date strictly between the two
 * constructor dates.
 */
using System;

namespace ClubManagerData.Filters
{
	public class MembershipFeesDueFilter : IMemberFilter
	{
		private DateTime startDate;
		private DateTime endDate;

		public MembershipFeesDueFilter(DateTime startDate, DateTime endDate)
		{
			this.startDate = startDate;
			this.endDate = endDate;
		}
		public bool Filter(Member member)
		{
			// A member with no current financial detail never matches.
			if (member.FinancialDetails.CurrentDetail != null)
				return ((member.FinancialDetails.CurrentDetail.PaidUntil > startDate) && (member.FinancialDetails.CurrentDetail.PaidUntil < endDate));
			else
				return false;

		}
	}
}
