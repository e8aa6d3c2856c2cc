using System;
using ClubManagerData;

namespace ClubManagerInterface
{
	/// <summary>
	/// A member field that a CSV column can be imported into. ToString gives its readable name.
	/// </summary>
	public interface IImportTo
	{
		void importField(ImportField importField, string value, Member member);
	}
}
