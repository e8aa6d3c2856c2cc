/*
 * Accepts a child member only when their date of birth lies strictly between the two constructor
 * dates, so a date equal to either bound fails.
 */
using System;

namespace ClubManagerData.Filters
{
	/// <summary>
	/// Summary description for ChildMemberDobFilter.
	/// </summary>
	public class ChildMemberDobFilter : IChildMemberFilter
	{
		private DateTime dobStart;
		private DateTime dobEnd;

		public ChildMemberDobFilter(DateTime dobStart, DateTime dobEnd)
		{
			this.dobStart = dobStart;
			this.dobEnd = dobEnd;
		}
		public bool Filter(ChildMember childMember)
		{
			return ((childMember.Dob > dobStart) && (childMember.Dob < dobEnd));
		}
	}

}
