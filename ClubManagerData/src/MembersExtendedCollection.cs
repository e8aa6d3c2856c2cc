/*
 * Holds a club's Member objects in a serializable list, sorts them by one or several fields, and
 * forwards change notifications from each member to the collection's own listeners. Members added
 * through Add or Insert are subscribed to, so any member change raises ClubManagerDataChanged on
 * the collection. Add also fills new members from the shared default information. Once more than
 * twenty members are held, Add first asks a serial-number check that reads registration values
 * from the registry. After deserialization, HookupChildEvents must be called to restore the event
 * wiring.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;
using log4net;

namespace ClubManagerData
{
	public class MembersCollectionComparerFirstName : IComparer
	{
		public MembersCollectionComparerFirstName()
		{
		}
		public int Compare(Object x, Object y)
		{
			Member mX = (Member) x;
			Member mY = (Member) y;
			// The casts throw if either item is not a Member, and String.CompareTo orders the
			// names using the current culture.
			return mX.Name.FirstName.CompareTo(mY.Name.FirstName);
		}
	}

	public class MembersCollectionComparerMembershipType : IComparer
	{
		public MembersCollectionComparerMembershipType()
		{
		}
		public int Compare(Object x, Object y)
		{
			Member mX = (Member) x;
			Member mY = (Member) y;

			// Members with no membership type sort before any member that has one, and two such
			// members compare as equal.
			if(mX.MembershipDetails.MembershipType==null && mY.MembershipDetails.MembershipType==null)
				return 0;
			if(mX.MembershipDetails.MembershipType == null)
				return -1;
			if(mY.MembershipDetails.MembershipType == null)
				return 1;

			return mX.MembershipDetails.MembershipType.MembershipTypeName.CompareTo(
				mY.MembershipDetails.MembershipType.MembershipTypeName);
		}
	}

	public class MembersCollectionComparerPaidUntil : IComparer
	{
		public MembersCollectionComparerPaidUntil()
		{
		}
		public int Compare(Object x, Object y)
		{
			Member mX = (Member) x;
			Member mY = (Member) y;

			// Members with no current financial detail sort ahead of those with a PaidUntil date.
			if(mX.FinancialDetails.CurrentDetail==null && mY.FinancialDetails.CurrentDetail==null)
				return 0;
			if(mX.FinancialDetails.CurrentDetail==null)
				return -1;
			if(mY.FinancialDetails.CurrentDetail==null)
				return 1;

			return mX.FinancialDetails.CurrentDetail.PaidUntil.CompareTo(
				mY.FinancialDetails.CurrentDetail.PaidUntil);
		}
	}

	public class MembersCollectionComparerMultiOptionComparer : IComparer
	{
		// Create a logger for use in this class
		private static readonly ILog log = LogManager.GetLogger(typeof(MembersCollectionComparerMultiOptionComparer));
		ArrayList sortComparers;
		
		/// <summary>
		/// Each entry in sortFields adds one comparer, in order, and unrecognised names fall back
		/// to the Surname comparer. An empty list gives a surname-only ordering, so for example
		/// {"Membership Type", "Bogus"} sorts by type, then by surname.
		/// </summary>
		public MembersCollectionComparerMultiOptionComparer(ArrayList sortFields)
		{
			sortComparers = new ArrayList();
			if(sortFields.Count==0)
			{
				log.Debug("Default surname comparer");
				sortComparers.Add(new MembersCollectionComparerSurname());
			}
			else
			{
				log.Debug("Multiple Comparers!");
				foreach(string s in sortFields)
				{
					log.Debug("Adding: " +s);
					switch(s)
					{
						case "Financial Until":
							sortComparers.Add(new MembersCollectionComparerPaidUntil());
							break;
						case "Membership Type":
							sortComparers.Add(new MembersCollectionComparerMembershipType());
							break;
						case "First Name":
							sortComparers.Add(new MembersCollectionComparerFirstName());
							break;
						default:
							log.Debug("Adding Default Comparer");
							sortComparers.Add(new MembersCollectionComparerSurname());
							break;
					}
				}
			}
		}
		public int Compare(Object x, Object y)
		{
			Member mX = (Member) x;
			Member mY = (Member) y;

			// The first comparer that finds a difference decides the order, and later ones only
			// break ties. With type and then first name, two "Junior" members are ordered by first
			// name.
			foreach(IComparer ic in sortComparers)
			{
				int result = ic.Compare(mX,mY);
				if(result!=0)
					return result;
			}
			// If we get here all comparers have returned values of 0
			return 0;
		}
	}

	[Serializable]
	public class MembersExtendedCollection : CollectionBase, ICollection, ISerializable
	{
		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e);
		/// <summary>
		/// Written into every serialized stream and read back by the deserializing constructor to
		/// choose how the defaults are decoded.
		/// </summary>
		private static int classVersion = 2;
		private MemberInformationExtendedCollection defaultInformation;
		private ArrayList innerList;
		/// <summary>
		/// Only a successful validation is cached. A failed check leaves this false, so validation
		/// runs again on the next Add.
		/// </summary>
		private bool validSerial = false;

		#region ICollection Methods

		public int Count
		{ get { return innerList.Count; } }

		public bool isSynchronized
		{ get { return false; } }

		public void CopyTo(Array array, int index)
		{ innerList.CopyTo(array, index); }

		public Object SyncRoot
		{ get { return this; } }

		#endregion

		public IEnumerator GetEnumerator()
		{ return innerList.GetEnumerator(); }

		public MembersExtendedCollection(MemberInformationExtendedCollection defaultInformation)
		{
			innerList = new ArrayList();
			this.defaultInformation=defaultInformation;
		}

		/// <summary>
		/// GetObjectData stores only the version, defaults and list, so event subscriptions are
		/// absent after loading. Call this once per loaded collection, because a second call would
		/// subscribe each member twice.
		/// </summary>
		public void HookupChildEvents()
		{
			foreach(Member m in innerList)
			{
				m.HookupChildEvents();
				m.ClubManagerDataChanged += new Member.ClubDataChangedEventHandler(ChildDataHasChanged);
			}
		}
		#region Event Propagation
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;

		public void ChildDataHasChanged(object sender, ClubManagerDataChangedEventArgs e)
		{
			DataHasChanged();
		}
		
		private void DataHasChanged()
		{ if(ClubManagerDataChanged!=null) ClubManagerDataChanged(this, new ClubManagerDataChangedEventArgs(this));}

		#endregion
	
		public int Add(Member member)
		{
			// The check runs only when the list already holds 21 or more members, so the 22nd and
			// later additions return -1 without adding anything if validation fails.
			if(innerList.Count>20)
				if(!checkSerial())
					return -1;

			if(defaultInformation!=null)
				ClubData.UpdateMemberWithDefaultInformation(member,defaultInformation);
			member.ClubManagerDataChanged += new Member.ClubDataChangedEventHandler(ChildDataHasChanged);
			innerList.Add(member);
			// Listeners see the member in the list; one of them may sort it, so its index is
			// looked up afterwards.
			DataHasChanged();
			return innerList.IndexOf(member);
		}

		private bool checkSerial()
		{
			if (!validSerial)
			{
				ESELLERATECONTROL350Lib.eSellerClass ESellerRateObject = new ESELLERATECONTROL350Lib.eSellerClass();
				// A return code of -1 means failure, and any other code counts as valid.
				int sCode = ESellerRateObject.ValidateSerialNumber(getRegisteredSerialNumber(),getRegisteredName(),"","PUBLISHER_ID");
				validSerial = (-1!=sCode);
			}

			return validSerial;
		}
		private string getRegisteredName()
		{return getRegistryKey("Registration Name");}
		private string getRegisteredSerialNumber()
		{return getRegistryKey("Serial Number");}

		/// <summary>
		/// The local-machine hive is tried first, then the current-user hive. Exceptions such as a
		/// missing subkey are swallowed, so the result may come back as null or empty.
		/// </summary>
		private string getRegistryKey(string keyName)
		{
			string result = "";

			try
			{result = (string) Registry.LocalMachine.OpenSubKey("Software\\ClubManager\\Software Registration").GetValue(keyName);}

			catch{}

			if(result==null || result=="")
			{
					try{
						result = (string) Registry.CurrentUser.OpenSubKey("Software\\ClubManager\\Software Registration").GetValue(keyName);}
					catch{}
			}

			return result;
		}

		public void Insert(int index, Member member)
		{
			innerList.Insert(index, member);
			member.ClubManagerDataChanged += new Member.ClubDataChangedEventHandler(ChildDataHasChanged);
			DataHasChanged();
		}

		public void Remove(Member member)
		{
			// A freshly created delegate unsubscribes the earlier one, because delegates compare
			// equal by target and method.
			member.ClubManagerDataChanged -= new Member.ClubDataChangedEventHandler(ChildDataHasChanged);
			innerList.Remove(member);
			DataHasChanged();
		}

		public bool Contains(Member member)
		{
			return innerList.Contains(member);
		}

		public int IndexOf(Member member)
		{
			return innerList.IndexOf(member);
		}

		public void CopyTo(Member[] array, int index)
		{
			innerList.CopyTo(array, index);
		}

		public Member this[int index]
		{
			get {return (Member) innerList[index];}
			set {innerList[index] = value;DataHasChanged();}
		}

		/// <summary>
		/// The keys here differ from the display names accepted by the multi-field sort, and any
		/// other string sorts by surname. Sorting raises no change event.
		/// </summary>
		public void Sort(string fieldToSortBy)
		{
			switch(fieldToSortBy)
			{
				case "PaidUntil":
					innerList.Sort(new MembersCollectionComparerPaidUntil());
					break;
				case "MembershipType":
					innerList.Sort(new MembersCollectionComparerMembershipType());
					break;
				case "FirstName":
					innerList.Sort(new MembersCollectionComparerFirstName());
					break;
				default:
					innerList.Sort(new MembersCollectionComparerSurname());
					break;
			}
		}
		public void Sort(ArrayList sortFields)
		{
			MembersCollectionComparerMultiOptionComparer comparer = new MembersCollectionComparerMultiOptionComparer(sortFields);
			innerList.Sort(comparer);
		}

		#region Serialisation 
		/// <summary>
		/// The defaults are stored under the current class type, which the constructor below reads
		/// back when the version is not 1.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			
			info.AddValue("classVersion", classVersion);
			info.AddValue("defaultInformation", defaultInformation);
			info.AddValue("innerList", innerList);
		}


		// The special constructor is used to deserialize values.
		protected MembersExtendedCollection(SerializationInfo si, StreamingContext sc)
		{
			Console.WriteLine("Serialised: " + si.MemberCount + "objects");
			// An empty SerializationInfo sets only the defaults to null and leaves the list
			// unassigned.
			if(si.MemberCount == 0)
				defaultInformation = null;
			else
			{
				int version  = si.GetInt32("classVersion");
				innerList = (ArrayList) si.GetValue("innerList",
					typeof(ArrayList));
				// Version 1 streams stored the older MemberInformationCollection, so its inner
				// list is wrapped in the extended type.
				if(version==1)
				{
					MemberInformationCollection oldDefaults
						= (MemberInformationCollection) si.GetValue("defaultInformation",
						typeof (MemberInformationCollection));
					defaultInformation = new MemberInformationExtendedCollection(oldDefaults.InnerList);
				}
				else
					defaultInformation= (MemberInformationExtendedCollection) si.GetValue("defaultInformation",
						typeof (MemberInformationExtendedCollection));
			}
		}

		#endregion

		/// <summary>
		/// The given list is used directly rather than copied, and no member events are subscribed,
		/// so HookupChildEvents is needed for change notification.
		/// </summary>
		public MembersExtendedCollection(ArrayList innerList, MemberInformationExtendedCollection defaultInformation)
		{
			this.innerList=innerList;
			this.defaultInformation = defaultInformation;
		}
	}
}
