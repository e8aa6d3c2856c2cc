/*
 * Describes a membership type by name, with a full cost and a discounted cost, and raises
 * ClubManagerDataChanged after each property is set. Serialization is done by hand: a version
 * number and one named value per field are written, and the protected constructor reads them back.
 */
using System;

namespace ClubManagerData
{
	/// <summary>
	/// Summary description for MembershipType.
	/// </summary>
	[Serializable]
	public class MembershipType : System.Runtime.Serialization.ISerializable
	{
		private string membershipTypeName;
		/// <summary>
		/// The costs are plain doubles, and no range check is made when they are set.
		/// </summary>
		private double cost;
		private double discountCost;

		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e);
    
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;
    
		private void DataHasChanged()
		{
			if (ClubManagerDataChanged != null)
				ClubManagerDataChanged(this, new ClubManagerDataChangedEventArgs(this));
		}
 
		/// <summary>
		/// For XmlSerializer, which needs a parameterless constructor.
		/// </summary>
		public MembershipType()
		{
		}

		/// <summary>
		/// Both costs start at zero until they are set.
		/// </summary>
		public MembershipType(string membershipTypeName)
		{
			this.membershipTypeName = membershipTypeName;
		}
		
		public string MembershipTypeName
		{
			get
			{
				return this.membershipTypeName;
			}
			set
			{
				this.membershipTypeName = value;
				// Notifies after storing, so handlers such as a parent collection see the new
				// name.
				DataHasChanged();
			}
		}

		public double Cost
		{
			get
			{
				return this.cost;
			}
			set
			{
				this.cost = value;
				DataHasChanged();
			}
		}

		public double DiscountCost
		{
			get
			{
				return this.discountCost;
			}
			set
			{
				this.discountCost = value;
				DataHasChanged();
			}
		}

		#region ISerializable Members
		static int classVersion = 1;
		
		/// <summary>
		/// Writes the same names that the protected constructor expects.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)		{
			info.AddValue("classVersion",classVersion);
			info.AddValue("membershipTypeName",membershipTypeName);
			info.AddValue("cost",cost);
			info.AddValue("discountCost",discountCost);
		}
		
		// this isnt a public constructor!
		protected MembershipType(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc)
		{
			int incomingClassVer = si.GetInt32("classVersion");
			
			// Names must match those written by GetObjectData; a missing name throws
			// SerializationException.
			membershipTypeName = si.GetString("membershipTypeName");
			cost = si.GetDouble("cost");
			discountCost = si.GetDouble("discountCost");
		}
		#endregion
	}
}
