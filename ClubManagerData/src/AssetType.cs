using System;
using System.Runtime.Serialization;

namespace ClubManagerData
{
	/// <summary>
	/// Summary description for AssetType.
	/// </summary>
	[Serializable]
	public class AssetType: ISerializable
	{
		/// <summary>
		/// Written with every instance so a later format can tell old data apart.
		/// </summary>
		private static int classVersion = 1;
		private string assetTypeName;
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
		public AssetType()
		{
		}

		public AssetType(string assetTypeName)
		{
			this.assetTypeName = assetTypeName;
		}
		/// <summary>
		/// Each setter raises ClubManagerDataChanged, but Asset does not subscribe to it, so a fee
		/// change here does not fire events on assets that use these fees.
		/// </summary>
		public string AssetTypeName		{get{return assetTypeName;}set{assetTypeName = value;this.DataHasChanged();}}
		public double Cost				{get{return cost;}set{cost = value;this.DataHasChanged();}}
		public double DiscountCost		{get{return discountCost;}set{discountCost = value;this.DataHasChanged();}}

		private void DataHasChanged()
		{
			if (this.ClubManagerDataChanged != null)
				ClubManagerDataChanged(this, new ClubManagerDataChangedEventArgs(this));
		}

		#region ISerializable Members
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("classVersion",classVersion);
			info.AddValue("assetTypeName",assetTypeName);
			info.AddValue("cost",cost);
			info.AddValue("discountCost",discountCost);
		}

		/// <summary>
		/// Keys must match GetObjectData. The version is read but not used.
		/// </summary>
		protected AssetType(SerializationInfo si, StreamingContext sc)
		{
			int version = si.GetInt32("classVersion");
			assetTypeName = si.GetString("assetTypeName");
			cost = si.GetDouble("cost");
			discountCost = si.GetDouble("discountCost");
		}
		#endregion
	}
}
