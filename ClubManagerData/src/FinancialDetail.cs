/*
 * Records one payment as a paid-until date and a receipt number. Setting either property raises
 * ClubManagerDataChanged, so owners such as FinancialDetails can pass the change up. The class
 * serializes itself with a class version and both fields, and FinancialDetailDateComparer orders
 * instances by PaidUntil.
 */
using System;
using System.Xml.Schema;
using System.Runtime.Serialization;

namespace ClubManagerData
{
	[Serializable]
	public class FinancialDetail : ISerializable
	{
		DateTime paidUntil;
		string receiptNumber;

		private static int classVersion = 1;

		// Declare the delegate (if using non-generic pattern).
		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e);
		// Declare the event.
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;

		/// <summary>
		/// For XmlSerializer, which needs a parameterless constructor.
		/// </summary>
		public FinancialDetail()
		{
		}

		/// <summary>
		/// Goes through the properties, so the event is raised, but no handler can be attached yet
		/// during construction.
		/// </summary>
		public FinancialDetail( DateTime paidUntil, string receiptNumber )
		{
			PaidUntil = paidUntil;
			ReceiptNumber = receiptNumber;
		}

		public DateTime PaidUntil
		{
			get
			{
				return paidUntil;
			}
			set
			{
				paidUntil = value;
				DataHasChanged();
			}
		}

		public string ReceiptNumber
		{
			get
			{
				return receiptNumber;
			}
			set
			{
				receiptNumber = value;
				DataHasChanged();
			}
		}

		private void DataHasChanged()
		{
			if (ClubManagerDataChanged != null)
			{				
				ClubManagerDataChanged(this, new ClubManagerDataChangedEventArgs(this));	
			}
		}

		#region ISerialisable members
		/// <summary>
		/// Explicit implementation; the three keys here must match those read by the protected
		/// constructor.
		/// </summary>
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "classVersion", classVersion );
			info.AddValue( "paidUntil", this.paidUntil );
			info.AddValue( "receiptNumber", this.receiptNumber );
		}

		/// <summary>
		/// Fields are set directly, so deserializing raises no change event.
		/// </summary>
		protected FinancialDetail( SerializationInfo si, StreamingContext sc )
		{
			int version = si.GetInt32("classVersion");
			this.paidUntil = si.GetDateTime("paidUntil");
			this.receiptNumber = si.GetString("receiptNumber");
		}
		#endregion
	}

	public class FinancialDetailDateComparer : System.Collections.IComparer
	{
		/// <summary>
		/// Both arguments must be non-null FinancialDetail instances; the earlier PaidUntil sorts
		/// first.
		/// </summary>
		public int Compare( object x, object y )
		{
			FinancialDetail detailX = (FinancialDetail) x;
			FinancialDetail detailY = (FinancialDetail) y;
			return detailX.PaidUntil.CompareTo(detailY.PaidUntil);
		}
	}
}
