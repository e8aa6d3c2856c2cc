/*
 * Accepts a member whose asset collection contains the asset given at construction.
 */
using System;

namespace ClubManagerData.Filters
{
	public class MemberAssetFilter:IMemberFilter
	{
		Asset asset;
		public MemberAssetFilter(Asset asset)
		{
			this.asset = asset;
		}


		public bool Filter(Member member )
		{
			return (member.AssetsCollection.Contains(asset));
		}
	}
}
