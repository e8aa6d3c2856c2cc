namespace ClubManagerData.Filters
{
	/// <summary>
	/// Interface used for filtering Child Members
	/// </summary>
	public interface IChildMemberFilter
	{
		/// <summary>
		/// Returns true when the child member should be kept by the filter.
		/// </summary>
		bool Filter(ChildMember childMember);
	}
}
