using System;

namespace ClubManagerData
{
	[Serializable] public class MemberName : System.Runtime.Serialization.ISerializable
	{
		#region Constructors and destructors

		/// <summary>
		/// All fields start as empty strings, so a default instance displays "No Name".
		/// </summary>
		public MemberName()
		{
		}
		
		public MemberName(string firstName, string preferredName, string surname, string title)
		{
			this.firstName = firstName;
			this.preferredName = preferredName;
			this.surname = surname;
			this.title = title;
		}

		#endregion

		#region Event handling for club manager data changed

		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e);

		// Event notificaion
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;

		#endregion

		#region Public Properties

		public string FirstName
		{
			get
			{
				return this.firstName;
			}
			set
			{
				this.firstName = value;
				this.DataHasChanged();
			}
		}
		public string PreferredName
		{
			get
			{
				// Note that if a preferred name is not set we still use the first name
				if (this.preferredName == null || this.preferredName.Length == 0)
				{
					return this.firstName;
				}
				return this.preferredName;
			}
			set
			{
				this.preferredName = value;
				this.DataHasChanged();
			}
		}

		public string Surname
		{
			get
			{
				return this.surname;
			}
			set
			{
				this.surname = value;
				this.DataHasChanged();
			}
		}

		public string Title
		{
			get
			{
				return this.title;
			}
			set
			{
				this.title = value;
				this.DataHasChanged();
			}
		}

		/// <summary>
		/// Title is not part of the display name.
		/// </summary>
		public string DisplayName
		{
			get
			{
				// Examples: preferred "Bob" and surname "Lee" give "Bob Lee"; no preferred name
				// with first name "Ann" gives "Ann Lee"; only surname "Lee" gives "Lee"; preferred
				// "Bob" with an empty surname gives "Bob " with a trailing space.
				if (PreferredName == null || PreferredName.Length == 0)
				{
					if (Surname == null || Surname.Length == 0)
					{
						// Reached only when the effective preferred name and the surname are both
						// empty or null.
						return "No Name";
					}
				}
				
				if (PreferredName == null || PreferredName.Length == 0)
				{
					return this.surname;
				}

				return PreferredName + " " + this.surname;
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

		#region Private Members

		// Member first name for display
		private string firstName = "";
		// Member preferred name for display - if  no preferred name(display name) is specified the firstname will be used
		private string preferredName = "";
		// Member surname for display
		private string surname = "";
		// Member court title for display
		private string title = "";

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
			// ClubManagerDataChanged handlers are not written, so restored names start without
			// subscribers.
			info.AddValue("classVersion", MemberName.classVersion);
			info.AddValue("firstName", this.firstName);
			info.AddValue("preferredName", this.preferredName);
			info.AddValue("surname", this.surname);
			info.AddValue("title", this.title);
		}
		
		// The constructor used for serialisation
		protected MemberName (System.Runtime.Serialization.SerializationInfo si,System.Runtime.Serialization.StreamingContext sc)
		{
			int version = si.GetInt32("classVersion");
			this.firstName = si.GetString("firstName");
			this.preferredName = si.GetString("preferredName");
			this.surname = si.GetString("surname");
			this.title = si.GetString("title");
		}      
		#endregion

		
	}
}
