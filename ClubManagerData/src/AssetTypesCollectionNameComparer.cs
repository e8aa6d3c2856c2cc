/*
 * Orders AssetType objects by AssetTypeName using culture-sensitive string comparison, so
 * ArrayList.Sort can arrange an AssetTypesCollection by name.
 */
using System;
using System.Collections;


namespace ClubManagerData
{
	/// <summary>
	/// Summary description for AssetTypesCollectionNameComparer.
	/// </summary>
	public class AssetTypesCollectionNameComparer : IComparer
	{
		public AssetTypesCollectionNameComparer()
		{
		}

		public int Compare(object x,object y)
		{
			AssetType assetTypeX = (AssetType) x;
			AssetType assetTypeY = (AssetType) y;
			return assetTypeX.AssetTypeName.CompareTo(assetTypeY.AssetTypeName);
		}
	}
}
