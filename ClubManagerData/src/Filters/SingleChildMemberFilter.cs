namespace ClubManagerData.Filters
{
	/// <summary>
	/// Filters for a single ChildMember
	/// </summary>
	public class SingleChildMemberFilter : IChildMemberFilter
	{
		private ChildMember childMember;

		/// <summary>
		/// Constructor
		/// </summary>
		public SingleChildMemberFilter(ChildMember childMember)
		{
			this.childMember = childMember;
		}

		public bool Filter(ChildMember childMember)
		{
			// Casting to object compares references, so a different ChildMember with equal fields
			// does not match.
			return (object) this.childMember == (object) childMember;
		}
	}
}
