/*
 * Builds a new collection holding, in their original order, only the members for which the filter
 * collection's IsMemberValid returns true. An empty input yields an empty result.
 */
namespace ClubManagerData.Filters
{
	/// <summary>
	/// Summary description for FilterUtil.
	/// </summary>
	public class FilterUtil
	{

		public static MembersExtendedCollection FilterMembers(MemberFiltersCollection filters, MembersExtendedCollection members)
		{
			MembersExtendedCollection returnMembers = 
				new MembersExtendedCollection((MemberInformationExtendedCollection)null);

			foreach (Member member in members)
			{
				if (filters.IsMemberValid(member))
					returnMembers.Add(member);
			}
			return returnMembers;
		}



	}
}
