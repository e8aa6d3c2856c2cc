/*
 * Holds a postal address as six strings, all starting empty, and raises ClubManagerDataChanged
 * from each property setter so that an owning Member can react to edits. The class serializes
 * itself with a class version and the six strings under fixed keys that the protected constructor
 * reads back.
 */
using System;
using System.Xml.Schema;
using System.Runtime.Serialization;

namespace ClubManagerData
{
	[Serializable]
	public class MemberAddress : ISerializable
	{
		private string street = "";
		private string street2 = "";
		private string suburb = "";
		private string postcode = "";
		private string state = "";
		private string country = "";

		private static int classVersion = 1;

		// Declare the delegate (if using non-generic pattern).
		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e);
		// Declare the event.
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;

		public MemberAddress ()
		{
		}

		/// <summary>
		/// Assigns the fields directly, so no event is raised and null arguments are stored as null
		/// instead of the empty default.
		/// </summary>
		public MemberAddress( string street, string street2, string suburb, string postcode, string state, string country)
		{
			this.street = street;
			this.street2 = street2;
			this.suburb = suburb;
			this.postcode = postcode;
			this.state = state;
			this.country = country;
		}

		public string Street
		{
			get
			{
				return street;
			}
			set
			{
				street = value;
				DataHasChanged();
			}
		}

		public string Street2
		{
			get
			{
				return street2;
			}
			set
			{
				street2 = value;
				DataHasChanged();
			}
		}

		public string Suburb
		{
			get
			{
				return suburb;
			}
			set
			{
				suburb = value;
				DataHasChanged();
			}
		}

		public string Postcode
		{
			get
			{
				return postcode;
			}
			set
			{
				postcode = value;
				DataHasChanged();
			}
		}

		public string State
		{
			get
			{
				return state;
			}
			set
			{
				state = value;
				DataHasChanged();
			}
		}

		public string Country
		{
			get
			{
				return country;
			}
			set
			{
				country = value;
				DataHasChanged();
			}
		}

		/// <summary>
		/// The arguments name this address; with no subscriber nothing happens, as with a new
		/// address not yet hooked by a Member.
		/// </summary>
		private void DataHasChanged()
		{
			if (ClubManagerDataChanged != null)
			{				
                ClubManagerDataChanged(this, new ClubManagerDataChangedEventArgs(this));	
			}
		}

		#region ISerialisable members
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("classVersion", classVersion );
			info.AddValue("street", this.street );
			info.AddValue("street2", this.street2 );
			info.AddValue("suburb", this.suburb );
			info.AddValue("postcode", this.postcode );
			info.AddValue("state", this.state );
			info.AddValue("country", this.country );
		}

		/// <summary>
		/// Reads the same six keys written by GetObjectData straight into the fields without
		/// raising events; the subscriber list starts empty, so the owner must hook it again.
		/// </summary>
		protected MemberAddress(SerializationInfo si, StreamingContext sc)
		{
			int version = si.GetInt32("classVersion");

			this.street = si.GetString("street");
			this.street2 = si.GetString("street2");
			this.suburb = si.GetString("suburb");
			this.postcode = si.GetString("postcode");
			this.state = si.GetString("state");
			this.country = si.GetString("country");
		}
		#endregion
	}

}
