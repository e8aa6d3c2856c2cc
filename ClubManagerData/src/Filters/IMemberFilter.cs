namespace ClubManagerData.Filters
{
	/// <summary>
	/// IMemberFilter provides a Filter method. This method is implemented by various Filters
	/// </summary>
	public interface IMemberFilter
	{
		/// <summary>
		/// Returns true when the member should be kept by the filter.
		/// </summary>
		bool Filter(Member member);
	}
}
