/*
 * Orders Asset objects by AssetName using culture-sensitive comparison; both asset collections
 * pass it to ArrayList.Sort.
 */
using System;
using System.Collections;

namespace ClubManagerData
{
	/// <summary>
	/// Summary description for AssetsNameComparer.
	/// </summary>
	public class AssetsNameComparer : IComparer
	{
		public AssetsNameComparer()
		{
		}

		public int Compare(object x,object y)
		{
			Asset assetX = (Asset) x;
			Asset assetY = (Asset) y;
			return assetX.AssetName.CompareTo(assetY.AssetName);
		}
	}
}
