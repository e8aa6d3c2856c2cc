using System;
using ClubManagerData;

namespace ClubManagerInterface
{
	/// <summary>
	/// Raised by ClubDataManager with the club data that changed.
	/// </summary>
	public class ClubDataChangedEventArgs : EventArgs
	{
		private ClubData changedData;

		public ClubDataChangedEventArgs(ClubData changedData)
		{
			this.changedData = changedData;
		}

		public ClubData ChangedData
		{
			get { return changedData; }
		}
	}
}
