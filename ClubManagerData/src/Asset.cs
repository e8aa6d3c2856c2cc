using System;
using System.Runtime.Serialization;
using log4net;
using ClubManagerData; 

namespace ClubManagerData
{
	/// <summary>
	/// Summary description for Asset.
	/// </summary>
	[Serializable]
	public class Asset: ISerializable
	{
		private static int classVersion = 1;
		// ----- Logging Support -----
		#region Private Static Fields
		private static readonly ILog log = LogManager.GetLogger(typeof(Asset));
		#endregion
		private string assetName;
		private AssetType assetType;
		private bool overwriteAssetTypeFees;
		private double cost;
		private double discountCost;

		/// <summary>
		/// The delegate an event method should conform to.
		/// </summary>
		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e);
		/// <summary>
		/// An event the programmer can respond to by registring to handle the event.
		/// </summary>
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;
		/// <summary>
		/// For XmlSerializer, which needs a parameterless constructor.
		/// </summary>
		public Asset()
		{
		}

		/// <summary>
		/// Constructor. Note we never want to accept a null Asset type
		/// </summary>
		public Asset(string assetName, AssetType assetType)
		{
			this.assetName = assetName;
			this.assetType = assetType;
			this.overwriteAssetTypeFees = false;
		}

		#region Public Properties
		/// <summary>
		/// Customer name assigned to the club asset.
		/// </summary>
		public string AssetName				{get{return assetName;}set{assetName = value;this.DataHasChanged();}}
		/// <summary>
		/// Asset Type that the club asset belongs to.
		/// </summary>
		public AssetType AssetType			{get{return assetType;}set{assetType = value;this.DataHasChanged();}}
		/// <summary>
		/// Asset type name if there is one.
		/// </summary>
		public string AssetTypeName			{get
			{
				// Returns an empty string instead of throwing when no type is set.
				if (assetType!=null)
					return assetType.AssetTypeName;
				else return "";
			}
		}
		/// <summary>
		/// Indicates if the asset will use its own fees, or use the standard fees from the AssetType class.
		/// </summary>
		public bool OverwriteAssetTypeFees	{get{return overwriteAssetTypeFees;}set{overwriteAssetTypeFees = value;this.DataHasChanged();}}
		/// <summary>
		/// Regular cost to use asset for a 24 hour period.
		/// </summary>
		public double Cost					
		{
			get 
			{	
				try
				{
					// When overwriteAssetTypeFees is false the asset's own cost is ignored, so
					// setting Cost alone does not change what this getter returns.
					if (overwriteAssetTypeFees)
						return cost;
					else
						return this.AssetType.Cost;
				}
				catch
				{
					// A null AssetType makes the type lookup throw, so an asset with no type
					// reports a cost of 0 instead of failing.
					return 0;
				}
			}
			set
			{
				// The stored value is kept even while the type's fees are in use, so it applies
				// again once OverwriteAssetTypeFees is set to true.
				cost = value;
				this.DataHasChanged();
			}
		}
		/// <summary>
		/// Member rate cost to use asset for a 24 hour period.
		/// </summary>
		public double DiscountCost			
		{
			get 
			{	
				try
				{
					if (overwriteAssetTypeFees)
						return discountCost;
					else
						return this.AssetType.DiscountCost;
				}
				catch
				{
					// As with Cost, a missing AssetType yields 0 rather than an exception.
					return 0;
				}
			}
			set
			{
				discountCost = value;
				this.DataHasChanged();
			}
		}
		#endregion

		/// <summary>
		/// Raised after every property set, including when the value is unchanged.
		/// </summary>
		private void DataHasChanged()
		{
			if (this.ClubManagerDataChanged != null)
				ClubManagerDataChanged(this, new ClubManagerDataChangedEventArgs(this));
		}

		#region ISerializable Members
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("classVersion",classVersion);
			info.AddValue("assetName",assetName);
			// The AssetType is serialized as an object graph, so assets sharing one type refer to
			// a single restored instance when saved together.
			info.AddValue("assetType",assetType);
			info.AddValue("overwriteAssetTypeFees",overwriteAssetTypeFees);
			info.AddValue("cost",cost);
			info.AddValue("discountCost",discountCost);
		}

		/// <summary>
		/// Deserialization constructor. Keys must match those written in GetObjectData. The version
		/// is read but not yet used to branch.
		/// </summary>
		protected Asset(SerializationInfo si, StreamingContext sc)
		{
			int version = si.GetInt32("classVersion");
			assetName = si.GetString("assetName");
			assetType = (AssetType)si.GetValue("assetType",typeof(AssetType));
			overwriteAssetTypeFees = si.GetBoolean("overwriteAssetTypeFees");
			cost = si.GetDouble("cost");
			discountCost = si.GetDouble("discountCost");
		}
		#endregion
	}
}
