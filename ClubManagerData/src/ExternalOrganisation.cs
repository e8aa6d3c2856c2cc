/*
 * An external organisation that members can belong to, with its name and its own membership types.
 * Renaming raises ClubManagerDataChanged. Serialization writes a version number, the name and the
 * type collection. Reading accepts both the older MembershipTypesCollection saved by version 1 and
 * the current extended collection.
 */
using System;
using System.Runtime.Serialization;

namespace ClubManagerData
{
	/// <summary>
	/// Summary description for ExternalOrganisation.
	/// </summary>
	[Serializable()]
	public class ExternalOrganisation: ISerializable 
	{

		#region Type declarations
		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e); 
		#endregion

		#region Private Variables
		private string organisationName; 
		private MembershipTypesExtendedCollection	membershipTypesCollection; 
		/// <summary>
		/// Written so the reader can choose between the version-1 and later layouts of
		/// membershipTypesCollection.
		/// </summary>
		static int				classVersion = 2; 
		#endregion

		#region Events
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;
		#endregion

		#region Constructor
		/// <summary>
		/// For XmlSerializer, which needs a parameterless constructor.
		/// </summary>
		public ExternalOrganisation()
		{
		}

		/// <summary>
		/// Starts with an empty membership type collection.
		/// </summary>
		public ExternalOrganisation( string organisationName )
		{
			this.organisationName = organisationName; 
			this.membershipTypesCollection = new MembershipTypesExtendedCollection (); 
		}
		#endregion

		#region Accessors
		public string OrganisationName
		{
			get { return organisationName; }
			set 
			{ 
				organisationName = value;
				DataHasChanged();
			}
		}
		/// <summary>
		/// Getter only, so types are changed through the collection itself, and those changes do
		/// not pass through this class's DataHasChanged.
		/// </summary>
		public MembershipTypesExtendedCollection MembershipTypesCollection
		{
			get {return membershipTypesCollection; }	
		}
		#endregion
		#region Private routines
		private void DataHasChanged()
		{
			if (ClubManagerDataChanged != null)
				ClubManagerDataChanged( this, new ClubManagerDataChangedEventArgs(this) );
		}
		#endregion
		#region Serialisation
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("classVersion", classVersion ); 
			info.AddValue("organisationName", organisationName ); 
			info.AddValue("membershipTypesCollection", membershipTypesCollection); 
		}
		protected ExternalOrganisation( SerializationInfo si, StreamingContext sc)
		{
			int version = si.GetInt32("classVersion"); 

			organisationName = si.GetString("organisationName"); 
			// Version 1 saved a MembershipTypesCollection; its InnerList is wrapped in the
			// extended collection, so callers always see one type.
			if (version == 1)
			{
				MembershipTypesCollection temp = 
					(MembershipTypesCollection  )si.GetValue("membershipTypesCollection", typeof( MembershipTypesCollection ) ); 
				membershipTypesCollection = new MembershipTypesExtendedCollection( temp.InnerList ); 
			}
			else 
				membershipTypesCollection = 
					(MembershipTypesExtendedCollection  )si.GetValue("membershipTypesCollection", typeof( MembershipTypesExtendedCollection ) ); 
		}



		#endregion
	}
}
