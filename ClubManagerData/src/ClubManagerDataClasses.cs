/*
 * Defines ChildMember, which holds a first name, surname and date of birth and raises
 * ClubManagerDataChanged whenever any of them is set, along with ChildMembersCollection and a
 * first-name comparer. The collection builds on CollectionBase. Adds, inserts, removes, sets and
 * clears made through List run CollectionBase's hooks, which this class overrides to raise
 * IBindingList ListChanged notices for bound controls. Changes made straight to InnerList skip
 * those hooks, which is why Sort raises its own Reset. ChildMember serializes its three fields and
 * a version number by hand, while the collection uses default serialization with its event fields
 * excluded.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace ClubManagerData
{
	/// <summary>
	/// Summary description for ChildMember.
	/// </summary>
	[Serializable]
	public class ChildMember : ISerializable
	{
		public delegate void ClubDataChangedEventHandler (object sender, ClubManagerDataChangedEventArgs e);

		/// <summary>
		/// Backing delegate for the event. GetObjectData skips it, so a deserialized member has no
		/// subscribers.
		/// </summary>
		private ClubDataChangedEventHandler ClubDataChanged;

		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {ClubDataChanged += value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {ClubDataChanged -= value;}
		}

		private static int classVersion = 1;

		private string firstName;
		private string surname;
		private DateTime dob;

		/// <summary>
		/// For XmlSerializer, which needs a parameterless constructor.
		/// </summary>
		public ChildMember()
		{
		}

		/// <summary>
		/// Sets the fields directly, so construction raises no change event.
		/// </summary>
		public ChildMember(string firstName, string surname, DateTime dob)
		{
			this.firstName=firstName;
			this.surname=surname;
			this.dob=dob;
		}


		public string FirstName
		{
			get {return firstName;}
			// Every set raises the event, even when the new value equals the old one.
			set 
			{
				firstName=value;
				DataHasChanged();
			}
		}

		public string Surname
		{
			get {return surname;}
			set 
			{
				surname=value;
				DataHasChanged();
			}
		}

		public DateTime Dob
		{
			get {return dob;}
			set 
			{
				dob=value;
				DataHasChanged();
			}
		}

		private void DataHasChanged()
		{
			if(ClubDataChanged != null)
				ClubDataChanged(this, new ClubManagerDataChangedEventArgs(this));
		}

		#region serialize ISerializable Implementation

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			info.AddValue("classVersion",classVersion);
			info.AddValue("firstName",firstName);
			info.AddValue("surname",surname);
			info.AddValue("dob",dob);
		}

		/// <summary>
		/// All four entries must be present, because SerializationInfo throws when a named entry is
		/// missing.
		/// </summary>
		protected ChildMember(SerializationInfo si, StreamingContext sc) 
		{
			int classVersion = si.GetInt32("classVersion");
			firstName = si.GetString("firstName");
			surname = si.GetString("surname");
			dob = si.GetDateTime("dob");
		
		}
		
		
		#endregion
	}

	/// <summary>
	/// Summary description for ChildMembersCollection.
	/// </summary>
	[Serializable]
	public class ChildMembersCollection : CollectionBase, System.ComponentModel.IBindingList
	{

		/// <summary>
		/// Not serialized, so bound views must attach again after deserialization.
		/// </summary>
		[NonSerialized]
		private ListChangedEventHandler onListChanged = null;

		public event ListChangedEventHandler ListChanged
		{
			add
			{
				onListChanged += value;
			}
			remove
			{
				onListChanged -= value;
			}
		}

		/// <summary>
		/// Raises ListChanged with the collection as sender, only when a handler is attached.
		/// </summary>
		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if(onListChanged != null)
				onListChanged(this, ev);
		}


		/// <summary>
		/// Not readonly, because default deserialization runs no constructor or field initializer.
		/// The field comes back null, and OnClearComplete then recreates it.
		/// </summary>
		[NonSerialized]
		private ListChangedEventArgs resetEvent = 
			 new ListChangedEventArgs(ListChangedType.Reset, -1);

		#region constructor
		public ChildMembersCollection()
		{
		}

		#endregion  constructor

		/// <summary>
		/// Hides CollectionBase.InnerList to make it public. Edits made through it bypass the
		/// On*Complete hooks and raise no ListChanged.
		/// </summary>
		public new ArrayList InnerList
		{
			get {return base.InnerList;}
		}

		/// <summary>
		/// Goes through List, so CollectionBase calls OnInsertComplete and ItemAdded is raised at
		/// the returned index.
		/// </summary>
		public int Add(ChildMember childMember)
		{
			return (List.Add(childMember)); 
		}

		public void Insert(int index, ChildMember childMember)
		{
			List.Insert(index, childMember);
		}

		public void Remove(ChildMember childMember)
		{
			List.Remove(childMember);
		}

		public bool Contains(ChildMember childMember)
		{
			return (List.Contains(childMember));
		}

		public int IndexOf(ChildMember childMember)
		{
			return (List.IndexOf(childMember));
		}

		public void CopyTo(ChildMember[] array, int index)
		{
			List.CopyTo(array,index);
		}

		public ChildMember this[int index]
		{
			get {return (ChildMember)List[index];}
			set {List[index] = value;}
		}

		/// <summary>
		/// The setter replaces the first FirstName match through List, which raises ItemChanged via
		/// OnSetComplete. Otherwise it appends, which raises ItemAdded.
		/// </summary>
		public ChildMember this[string firstName]
		{
			get
			{
				foreach(ChildMember member in List)
				{
					if (member.FirstName == firstName)
						return member;
				}
				return null;
			}
			set
			{
				for(int i = 0; i<List.Count; i++)
				{
					ChildMember m = (ChildMember)List[i];
					if (m.FirstName == firstName)
					{
						List[i] = value;
						return;
					}
				}
				List.Add(value);
			
			}
		}

		/// <summary>
		/// Creates a member with empty names and the current local time as date of birth. It is
		/// added through List, so ItemAdded is raised.
		/// </summary>
		public object AddNew()
		{
			ChildMember m = new ChildMember("","",System.DateTime.Now);
			List.Add(m);
			return m;
		}

		bool System.ComponentModel.IBindingList.AllowEdit
		{
			get
			{
				return true;
			}
		}

		bool System.ComponentModel.IBindingList.AllowNew
		{
			get
			{
				return false;
			}
		}

		bool System.ComponentModel.IBindingList.AllowRemove
		{
			get
			{
				return true;
			}
		}

		bool System.ComponentModel.IBindingList.SupportsChangeNotification
		{
			get
			{
				return true;
			}
		}

		bool System.ComponentModel.IBindingList.SupportsSearching
		{
			get
			{
				return false;
			}
		}

		bool System.ComponentModel.IBindingList.SupportsSorting
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Recreates the Reset argument when default deserialization has left it null.
		/// </summary>
		protected override void OnClearComplete()
		{ 
			if (resetEvent == null)
				resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);
			OnListChanged(resetEvent);
		}

		protected override void OnInsertComplete(int index, object value)
		{
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		protected override void OnRemoveComplete(int index, object value)
		{
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		/// <summary>
		/// oldValue and newValue are not passed on; listeners get only the position.
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue) 
		{
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}

		bool System.ComponentModel.IBindingList.IsSorted
		{
			get
			{
				throw new NotSupportedException();		
			}
		}

		ListSortDirection System.ComponentModel.IBindingList.SortDirection
		{
			get
			{
				throw new NotSupportedException();		
			}
		}

		PropertyDescriptor System.ComponentModel.IBindingList.SortProperty
		{
			get
			{
				throw new NotSupportedException();		
			}
		}

		void System.ComponentModel.IBindingList.AddIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();		
		}

		void System.ComponentModel.IBindingList.ApplySort(System.ComponentModel.PropertyDescriptor property, System.ComponentModel.ListSortDirection direction)
		{
			throw new NotSupportedException();		
		}

		int System.ComponentModel.IBindingList.Find(System.ComponentModel.PropertyDescriptor property, object key)
		{
			throw new NotSupportedException();		
		}

	
		void System.ComponentModel.IBindingList.RemoveIndex(System.ComponentModel.PropertyDescriptor property)
		{
			throw new NotSupportedException();		
		}

		void System.ComponentModel.IBindingList.RemoveSort()
		{
			throw new NotSupportedException();		
		}

		/// <summary>
		/// Sorts by first name whatever fieldToSortBy holds, and tells bound views to reload.
		/// </summary>
		public void Sort(string fieldToSortBy) 
		{
			ChildMembersCollectionFirstNameComparer myComparer = new ChildMembersCollectionFirstNameComparer();
			InnerList.Sort(myComparer);
			OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
		}

	}

	/// <summary>
	/// Summary description for ChildMembersCollectionFirstNameComparer.
	/// </summary>
	public class ChildMembersCollectionFirstNameComparer : IComparer
	{
		public ChildMembersCollectionFirstNameComparer()
		{
		}

		/// <summary>
		/// Casts both arguments, so an object that is not a ChildMember throws
		/// InvalidCastException. String.CompareTo is culture-sensitive: "Amy" against "Ben" gives a
		/// negative result. A null FirstName on x throws, while a null on y sorts before x.
		/// </summary>
		public int Compare(object x, object y)
		{
			ChildMember cx = (ChildMember) x;
			ChildMember cy = (ChildMember) y;

			return cx.FirstName.CompareTo(cy.FirstName);
		}
	}
}
