/*
 * Combines the added member filters by OR, stopping at the first one that accepts. With no filters
 * added, every member is rejected.
 */
using System.Collections;

namespace ClubManagerData.Filters
{
	public class MemberOrFilter:IMemberFilter
	{

		ArrayList filters;

		public MemberOrFilter()
		{
			filters = new ArrayList();
		}

		public void addFilter(IMemberFilter filter)
		{
			filters.Add(filter);
		}

		public bool Filter(Member member )
		{
			//OR filter
			foreach (IMemberFilter filter in filters)
			{
				if (filter.Filter(member))
					return true;
			}
			return false;
		}
		

	}
}
