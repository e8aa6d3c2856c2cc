/*
 * Tracks a member's payments as a current FinancialDetail plus an ArrayList history, and passes
 * change events from each payment up as its own ClubManagerDataChanged. Setting CurrentDetail to a
 * new instance appends it to the history and subscribes to it, so the history also contains the
 * current payment. HookupChildEvents rewires every payment in the history, which is needed after
 * deserialization because subscriptions are not stored.
 */
using System;
using System.Xml.Schema;
using System.Runtime.Serialization;

namespace ClubManagerData
{
	[Serializable]
	public class FinancialDetails : ISerializable
	{
		System.Collections.ArrayList previousPayments;
		FinancialDetail currentDetail ;

		private static int classVersion = 1;

		// Declare the delegate (if using non-generic pattern).
		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e);
		// Declare the event.
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;


		public FinancialDetails ()
		{
			previousPayments = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Returns the live list, so items added here directly are not subscribed until
		/// HookupChildEvents runs.
		/// </summary>
		public System.Collections.ArrayList PreviousPayments
		{
			get
			{
				return previousPayments;
			}
		}

		public FinancialDetail CurrentDetail
		{
			get
			{
				return currentDetail;
			}
			// Value must be non-null because a handler is attached to it. Assigning the same
			// instance again adds nothing to the history but still raises ClubManagerDataChanged.
			set
			{
				if ( currentDetail != value )
				{
					previousPayments.Add ( value );
					value.ClubManagerDataChanged += new FinancialDetail.ClubDataChangedEventHandler(ChildDataHasChanged);
				}
				currentDetail = value;
				DataHasChanged();
			}
		}

		public void HookupChildEvents()
		{
			foreach (FinancialDetail f in previousPayments)
			{
				f.ClubManagerDataChanged += new FinancialDetail.ClubDataChangedEventHandler(ChildDataHasChanged);
			}

		}
		
		public void ChildDataHasChanged(object sender, ClubManagerDataChangedEventArgs e )
		{
			DataHasChanged();
		}

		private void DataHasChanged()
		{
			if (ClubManagerDataChanged != null)
			{				
				ClubManagerDataChanged(this, new ClubManagerDataChangedEventArgs(this));	
			}
		}

		#region ISerialisable members
		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			info.AddValue( "classVersion", classVersion );
			info.AddValue( "previousPayments", this.previousPayments );
			info.AddValue( "currentDetail", this.currentDetail );

		}

		protected FinancialDetails( SerializationInfo si, StreamingContext sc )
		{
			// Two members means the data was written without classVersion; both branches then read
			// the same two values.
			if ( si.MemberCount == 2 )
			{
				//no versioning
				this.previousPayments = (System.Collections.ArrayList) si.GetValue("previousPayments", typeof( System.Collections.ArrayList ));
				this.currentDetail = (FinancialDetail) si.GetValue("currentDetail", typeof( FinancialDetail ));
				return;
			}
			int version = si.GetInt32("classVersion");
			this.previousPayments = (System.Collections.ArrayList) si.GetValue("previousPayments", typeof( System.Collections.ArrayList ));
			this.currentDetail = (FinancialDetail) si.GetValue("currentDetail", typeof( FinancialDetail ));

		}
		#endregion


	}

}
