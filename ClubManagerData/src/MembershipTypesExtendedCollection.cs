/*
 * Keeps membership types in its own ArrayList and exposes them as a bindable list that raises two
 * kinds of notice: ListChanged for bound listeners, and ClubManagerDataChanged when the contents
 * change or a hooked item changes. The typed methods are the way in; the untyped IList add, insert
 * and set members throw NotSupportedException. Adding an item does not hook its change event:
 * HookupChildEvents subscribes to all current items, while Remove, RemoveAt and Clear unsubscribe.
 * Serialization writes a version number and the inner list by hand.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using log4net;

namespace ClubManagerData
{

	
	[Serializable]
	public class MembershipTypesExtendedCollection: IBindingList, IList, ICollection, IEnumerable,ISerializable
	{

		/// <summary>
		/// Written under the name classVersion by GetObjectData.
		/// </summary>
		static int classVersion = 1;

		private ArrayList innerList;
		[NonSerialized]
		private ListChangedEventHandler onListChanged;
		[NonSerialized]
		private ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);
		/// <summary>
		/// Used only by Count, which logs every read at debug level.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(typeof(MembershipTypesExtendedCollection));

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

		protected virtual void OnListChanged(System.ComponentModel.ListChangedEventArgs ev)
		{
			if (onListChanged != null)
				onListChanged(this, ev);
		}

		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e);
    
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;

		public MembershipTypesExtendedCollection()
		{
			innerList = new ArrayList();
		}
    
		/// <summary>
		/// Subscribes to every item present at the time of the call. Each call adds another
		/// subscription, so calling it twice makes every child change be forwarded twice.
		/// </summary>
		public void HookupChildEvents()
		{
			foreach (MembershipType membershipType in innerList)
			{
				membershipType.ClubManagerDataChanged 
					+= new MembershipType.ClubDataChangedEventHandler(ChildDataHasChanged);
			}
		}

		/// <summary>
		/// Re-raises with this collection as the sender, so listeners learn that something in the
		/// collection changed, but not which item.
		/// </summary>
		public void ChildDataHasChanged(object sender, ClubManagerDataChangedEventArgs e)
		{
			DataHasChanged();
		}
    
		private void DataHasChanged()
		{
			if (ClubManagerDataChanged != null)
				ClubManagerDataChanged(this, new ClubManagerDataChangedEventArgs(this));
		}

		/// <summary>
		/// Raises ItemAdded before ClubManagerDataChanged. The new item's own changes are not
		/// forwarded until HookupChildEvents runs.
		/// </summary>
		public int Add(MembershipType membershipType)
		{
			int index = innerList.Add(membershipType);
			OnInsertComplete(index, membershipType);
			DataHasChanged();
			return index;
		}
		
		public void Insert(int index, MembershipType membershipType)
		{
			innerList.Insert(index, membershipType);
			OnInsertComplete(index, membershipType);
			DataHasChanged();
		}

		/// <summary>
		/// Unsubscribing with a new delegate works because delegates compare equal by target and
		/// method. If the type is absent, the index is -1 and nothing is removed, yet ItemDeleted
		/// with index -1 and a data-change notice are still raised.
		/// </summary>
		public void Remove(MembershipType membershipType)
		{
			int index = innerList.IndexOf(membershipType);
			membershipType.ClubManagerDataChanged -= new MembershipType.ClubDataChangedEventHandler(ChildDataHasChanged);
			innerList.Remove(membershipType);
			OnRemoveComplete(index, membershipType);
			DataHasChanged();
		}

		public bool Contains(MembershipType membershipType)
		{
			return innerList.Contains(membershipType);
		}

		public int IndexOf(MembershipType membershipType)
		{
			return innerList.IndexOf(membershipType);
		}
		
		public void CopyTo(MembershipType[] array, int index)
		{
			innerList.CopyTo(array, index);
		}

		public MembershipType this[int index]
		{
			get
			{
				return (MembershipType)innerList[index];
			}
			// Raises only ClubManagerDataChanged, not ListChanged. The subscriptions of the old
			// and new items are left as they were.
			set
			{
				innerList[index] = value;
				DataHasChanged();
				
			}
		}

		public MembershipType this[string membershipTypeName]
		{
			get
			{
				foreach (MembershipType membershipType in innerList)
				{
					if (membershipType.MembershipTypeName == membershipTypeName)
					{
						return membershipType;
					}
				}
				return null;
			}
			// Replacing a match raises no events at all; only the append path raises ItemAdded and
			// a data-change notice.
			set
			{
				for(int i = 0; i < innerList.Count; i++)
				{
					if (((MembershipType)innerList[i]).MembershipTypeName == membershipTypeName)
					{
						innerList[i] = value;
						return;
					}
				}
				innerList.Add(value); //if none found - add
				// IndexOf finds the first equal item, so if the same object already sits earlier
				// in the list, that earlier index is reported.
				OnInsertComplete(innerList.IndexOf(value), value);
				DataHasChanged();

			}
		}
		
		public object AddNew()
		{
			throw new System.NotSupportedException();
		}
	
		bool IBindingList.AllowEdit
		{
			get
			{
				return true;
			}
		}
		
		bool IBindingList.AllowNew
		{
			get
			{
				return false;
			}
		}

		bool IBindingList.AllowRemove
		{
			get
			{
				return true;
			}
		}

		bool IBindingList.SupportsChangeNotification
		{
			get
			{
				return true;
			}
		}

		bool IBindingList.SupportsSearching
		{
			get
			{
				return false;
			}
		}

		bool IBindingList.SupportsSorting
		{
			get
			{
				return false;
			}
		}
	
		/// <summary>
		/// These helpers are plain protected methods that the typed members call directly; they are
		/// not CollectionBase overrides.
		/// </summary>
		protected void OnClearComplete()
		{
			OnListChanged(resetEvent);
		}

		protected void OnInsertComplete(int index, object value)
		{
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		protected void OnRemoveComplete(int index, object value)
		{
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		protected void OnSetComplete(int index, object oldValue, object newValue)
		{
		}

		//Not implemented features follow...
	
		bool IBindingList.IsSorted  
		{
			get  
			{
				throw new NotSupportedException();
			}  
		}

		ListSortDirection IBindingList.SortDirection
		{
			get
			{
				throw new NotSupportedException();
			}
		}
		
		PropertyDescriptor IBindingList.SortProperty
		{
			get
			{
				throw new NotSupportedException();
			}
		}
		
		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotSupportedException();
		}

		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			throw new NotSupportedException();
		}
            
		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}
		
		void IBindingList.RemoveSort()
		{
			throw new NotSupportedException();
		}

		public void Sort(string fieldToSortBy)
		{
			MembershipTypesNameComparer comparer = new MembershipTypesNameComparer();
			innerList.Sort(comparer);
		}

		public bool IsReadOnly 
		{
			get
			{
				return innerList.IsReadOnly;
			}
		}

		/// <summary>
		/// Reading by untyped index works; writing must go through the typed indexer.
		/// </summary>
		object IList.this[int index]
		{
			get
			{
				return innerList[index];
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Reads the item first so it can be unsubscribed. An index out of range throws
		/// ArgumentOutOfRangeException before anything changes. The removed item is not passed on
		/// in the notice.
		/// </summary>
		public void RemoveAt(int index)
		{
			this[index].ClubManagerDataChanged -= new MembershipType.ClubDataChangedEventHandler(ChildDataHasChanged);
			innerList.RemoveAt(index);
			OnRemoveComplete(index, null);
			DataHasChanged();
		}
		
		void IList.Insert(int index, object value)
		{
			throw new System.NotSupportedException();
		}

		/// <summary>
		/// A value that is not a MembershipType throws InvalidCastException, and null throws
		/// NullReferenceException; both happen before the list changes.
		/// </summary>
		void IList.Remove(object value)
		{
			int index = innerList.IndexOf(value);
			((MembershipType) value).ClubManagerDataChanged -= new MembershipType.ClubDataChangedEventHandler(ChildDataHasChanged);
			innerList.Remove(value);
			OnRemoveComplete(index, value);
			DataHasChanged();
		}

		bool IList.Contains(object value)
		{
			return innerList.Contains(value);
		}
	
		/// <summary>
		/// Unhooks every item before emptying the list, then raises a Reset ListChanged followed by
		/// ClubManagerDataChanged.
		/// </summary>
		public void Clear()
		{
			foreach (MembershipType membershipType in innerList)
				membershipType.ClubManagerDataChanged -= new MembershipType.ClubDataChangedEventHandler(ChildDataHasChanged);
			innerList.Clear();
			OnClearComplete();
			DataHasChanged();
		}
	
		int IList.IndexOf(object value)
		{
			return innerList.IndexOf(value);
		}
		
		int IList.Add(object value)
		{
			throw new System.NotSupportedException();
		}

	
		public bool IsFixedSize
		{
			get
			{
				return innerList.IsFixedSize;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return innerList.IsSynchronized;
			}
		}

		public int Count
		{
			get
			{
				log.Debug("Current Count: " + innerList.Count);
				return innerList.Count;
				
			}
		}

		void ICollection.CopyTo(Array array, int index)
		{
			innerList.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get
			{
				return innerList.SyncRoot;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return innerList.GetEnumerator();
		}

		#region ISerializable Members

		/// <summary>
		/// Items are stored through their own serialization. Event subscriptions are not written,
		/// so a restored collection forwards no child changes until HookupChildEvents is called.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("classVersion",classVersion);
			info.AddValue("innerList",innerList);
		}

		protected MembershipTypesExtendedCollection(SerializationInfo si, StreamingContext sc)
		{

			Console.WriteLine("Serialised: " + si.MemberCount + "objects");
			// A stream with no members yields an empty list instead of failing on the missing
			// names.
			if (si.MemberCount == 0)
			{
				// nothing here
				innerList = new ArrayList();
				return;
			}

			int incomingClassVer = si.GetInt32("classVersion");
			innerList = (System.Collections.ArrayList)si.GetValue("innerList",typeof(System.Collections.ArrayList));


		}
		#endregion

		/// <summary>
		/// Keeps the caller's ArrayList itself, so later changes made through that reference skip
		/// every notification. Its items are not hooked.
		/// </summary>
		public MembershipTypesExtendedCollection(ArrayList innerList)
		{
			this.innerList = innerList;
		}

	}
}
