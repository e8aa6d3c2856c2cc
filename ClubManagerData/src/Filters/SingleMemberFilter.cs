namespace ClubManagerData.Filters
{
	/// <summary>
	/// Filters for a single Member
	/// </summary>
	public class SingleMemberFilter : IMemberFilter
	{
		private Member member;

		/// <summary>
		/// Constructor
		/// </summary>
		public SingleMemberFilter(Member member)
		{
			this.member = member;
		}

		public bool Filter(Member member)
		{
			// Casting to object compares references, so only this exact Member instance passes.
			return (object) this.member == (object) member;
		}
	}
}
