/*
 * Holds one member's membership record (type, join date, date of birth, number and notes) and
 * raises ClubManagerDataChanged after any property is set. It serializes itself by hand:
 * GetObjectData writes a version number and each field under a fixed name, and the protected
 * constructor reads those same names back.
 */
using System;

namespace ClubManagerData
{
	[Serializable]
	public class MembershipDetails : System.Runtime.Serialization.ISerializable
	{

		private MembershipType membershipType;
		private DateTime dateJoined;
		private DateTime dob;
		private string membershipNumber;
		private string membershipNotes;
	
		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e);
    
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;
    
		/// <summary>
		/// The sender and the event args both carry this object; when there are no subscribers,
		/// nothing happens.
		/// </summary>
		private void DataHasChanged()
		{
			if (ClubManagerDataChanged != null)
				ClubManagerDataChanged(this, new ClubManagerDataChangedEventArgs(this));
		}

		/// <summary>
		/// For XmlSerializer, which needs a parameterless constructor.
		/// </summary>
		public MembershipDetails()
		{
		}

		/// <summary>
		/// Type, number and notes stay null until they are set.
		/// </summary>
		public MembershipDetails(DateTime dateJoined, DateTime dob)
		{
			this.dateJoined = dateJoined;
			this.dob = dob;
		}

		public MembershipType MembershipType
		{
			get
			{
				return this.membershipType;
			}
			set
			{
				this.membershipType = value;
				// The field is stored before the notice goes out, so handlers read the new value.
				// Assigning an equal value still raises the event.
				DataHasChanged();
			}
		}

		public DateTime DateJoined
		{
			get
			{
				return this.dateJoined;
			}
			set
			{
				this.dateJoined = value;
				DataHasChanged();
			}
		}

		public DateTime Dob
		{
			get
			{
				return this.dob;
			}
			set
			{
				this.dob = value;
				DataHasChanged();
			}
		}

		public string MembershipNumber
		{
			get
			{
				return this.membershipNumber;
			}
			set
			{
				this.membershipNumber = value;
				DataHasChanged();
			}
		}

		public string MembershipNotes
		{
			get
			{
				return this.membershipNotes;
			}
			set
			{
				this.membershipNotes = value;
				DataHasChanged();
			}
		}

		#region ISerializable Members
		/// <summary>
		/// Written into every serialized stream under the name classVersion.
		/// </summary>
		static int classVersion = 1;
		
		/// <summary>
		/// Each name used here must match the one the protected constructor reads, or restoring
		/// fails.
		/// </summary>
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)		{
			info.AddValue("classVersion",classVersion);
			info.AddValue("membershipType",membershipType);
			info.AddValue("dateJoined",dateJoined);
			info.AddValue("dob",dob);
			info.AddValue("membershipNumber",membershipNumber);
			info.AddValue("membershipNotes",membershipNotes);
		}
		
		// this isnt a public constructor!
		protected MembershipDetails(System.Runtime.Serialization.SerializationInfo si, System.Runtime.Serialization.StreamingContext sc)
		{
			int incomingClassVer = si.GetInt32("classVersion");
			
			// Fields are assigned directly, so restoring raises no change events. Handlers that
			// were subscribed before serializing are not restored.
			membershipType = (MembershipType)si.GetValue("membershipType",typeof(MembershipType));
			dateJoined = si.GetDateTime("dateJoined");
			dob = si.GetDateTime("dob");
			membershipNumber = si.GetString("membershipNumber");
			membershipNotes = si.GetString("membershipNotes");
		}
		#endregion

	}
}
