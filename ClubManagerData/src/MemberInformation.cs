using System;

namespace ClubManagerData
{
	// An a series of name value pairs
	[Serializable] public class MemberInformation : System.Runtime.Serialization.ISerializable
	{
		#region Private members

		// Member Key
		private string informationKey;
		// Member Value
		private string informationValue;

		#endregion

		#region Event handling for club manager data changed

		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e);

		// Event notificaion
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// For XmlSerializer, which needs a parameterless constructor.
		/// </summary>
		public MemberInformation()
		{
		}

		/// <summary>
		/// Values are stored as given, null included, and no change event is raised during
		/// construction.
		/// </summary>
		public MemberInformation(string informationKey, string informationValue)
		{
			this.informationKey = informationKey;
			this.informationValue = informationValue;
		}

		#endregion

		#region Public Properties

		public string InformationKey
		{
			get
			{
				return this.informationKey;
			}
			set
			{
				// Raised on every set, even when the new value equals the old one.
				this.informationKey = value;
				this.DataHasChanged();
			}
		}

		public string InformationValue
		{
			get
			{
				return this.informationValue;
			}
			set
			{
				this.informationValue = value;
				this.DataHasChanged();
			}
		}


		#endregion
		
		#region Private Methods

		private void DataHasChanged()
		{
			if (ClubManagerDataChanged != null)
			{
				ClubManagerDataChanged(this, new ClubManagerDataChangedEventArgs(this));
			}
		}

		#endregion

		// NOTE: The following code has been added to fix the problem of serialising the
		// ArrayList used by the InnerList of the collection base under mono 1.0.1.
		// For some reason the specification for serialising ArrayLists under .Net 
		// works with a default read / default write whereas under mono it does not.
		//
		// The custom serialisation also works with .Net
		#region Custom serialisation code to work around Mono Serialisation Bug

		// To manage versions
		private static int classVersion = 1;
		
		// Interface method
		void System.Runtime.Serialization.ISerializable.GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			// Only these three values are written, so ClubManagerDataChanged subscribers are not
			// saved and must be attached again after restoring.
			info.AddValue("classVersion",MemberInformation.classVersion);
			info.AddValue("informationKey", this.informationKey);
			info.AddValue("informationValue", this.informationValue);
		}
		
		// The constructor used for serialisation
		protected MemberInformation (System.Runtime.Serialization.SerializationInfo si,System.Runtime.Serialization.StreamingContext sc)
		{
			// The stream must carry classVersion because GetInt32 throws if it is missing, though
			// its value does not change how the rest is read.
			int version = si.GetInt32("classVersion");

			// No need to handle different versions for now
			this.informationKey   = si.GetString("informationKey");
			this.informationValue = si.GetString("informationValue");
		}      
		#endregion
	}
}
