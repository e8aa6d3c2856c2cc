using System;
using ClubManagerData;

namespace ClubManagerInterface
{
	/// <summary>
	/// Carries the member the UI selected, or null when none is selected.
	/// </summary>
	public class SelectedMemberChangedEventArgs : EventArgs
	{
		private Member selectedMember;

		public SelectedMemberChangedEventArgs(Member selectedMember)
		{
			this.selectedMember = selectedMember;
		}

		public Member SelectedMember
		{
			get { return selectedMember; }
		}
	}
}
