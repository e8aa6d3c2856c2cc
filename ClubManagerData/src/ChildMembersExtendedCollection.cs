/*
 * Keeps ChildMember objects in an ArrayList and exposes them through IBindingList, raising
 * ListChanged for bound controls and re-raising changes as the collection's
 * ClubManagerDataChanged. Items are subscribed to only by HookupChildEvents. Add, Insert and the
 * setters store items without subscribing, so edits inside an item reach listeners only after that
 * call. Serialization writes a version number and the inner list and leaves out every handler.
 * Sort orders items by first name through ChildMembersCollectionFirstNameComparer, and the
 * IBindingList sort and search members throw NotSupportedException.
 */
using System;
using System.Collections;
using System.Data;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace ClubManagerData
{
	/// <summary>
	/// Summary description for ChildMembersExtendedCollection.
	/// </summary>
	[Serializable]
	public class ChildMembersExtendedCollection : System.ComponentModel.IBindingList, ISerializable
	{
		/// <summary>
		/// Holds the items. The ArrayList constructor replaces it wholesale, and so does
		/// deserialization.
		/// </summary>
		private ArrayList innerList = null;

		public delegate void ClubDataChangedEventHandler (object sender, ClubManagerDataChangedEventArgs e);

		/// <summary>
		/// GetObjectData never writes it, so a deserialized collection has no listeners.
		/// </summary>
		private ClubDataChangedEventHandler ClubDataChanged;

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
		/// Raises ListChanged only when a handler is attached. onListChanged is null after
		/// deserialization until views attach again.
		/// </summary>
		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if(onListChanged != null)
				onListChanged(this, ev);
		}
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {ClubDataChanged += value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {ClubDataChanged -= value;}
		}


		/// <summary>
		/// Reused for every Clear. Reset uses index -1 because no single position applies.
		/// </summary>
		[NonSerialized]
		private readonly ListChangedEventArgs resetEvent = 
			 new ListChangedEventArgs(ListChangedType.Reset, -1);

		#region constructor

		public ChildMembersExtendedCollection()
		{
            // Constructor - instantiate arraylist
			innerList = new System.Collections.ArrayList();
		}

		/// <summary>
		/// Subscribes ChildDataHasChanged to each item's event. Every call adds another
		/// subscription, so two calls make each item change arrive twice.
		/// </summary>
		public void HookupChildEvents()
		{
		foreach(ChildMember a in innerList)
		{
			a.ClubManagerDataChanged += new ChildMember.ClubDataChangedEventHandler(ChildDataHasChanged);
			}
		}



		/// <summary>
		/// Re-raises an item change with the collection as both sender and payload, so the changed
		/// child is not identified.
		/// </summary>
		public void ChildDataHasChanged(object sender, ClubManagerDataChangedEventArgs e)
		{
			DataHasChanged();
		}


		private void DataHasChanged()
		{
			if(ClubDataChanged != null)
				ClubDataChanged(this, new ClubManagerDataChangedEventArgs(this));
		}


		#endregion  constructor

		#region IList

		/// <summary>
		/// Returns the ArrayList index (0 for the first item) and raises ItemAdded at that index,
		/// then ClubManagerDataChanged.
		/// </summary>
		public int Add(ChildMember childMember)
		{
			int returnValue= innerList.Add(childMember);
			OnInsertComplete(returnValue,childMember);
			DataHasChanged();
			return returnValue;

		}

		public void Insert(int index, ChildMember childMember)
		{
			innerList.Insert(index, childMember);
			OnInsertComplete(index,childMember);
			DataHasChanged();
		}

		/// <summary>
		/// The index is read first so that ItemDeleted carries the former position. An absent item
		/// gives -1 and leaves the list unchanged.
		/// </summary>
		public void Remove(ChildMember childMember)
		{
			int index=innerList.IndexOf(childMember);
			innerList.Remove(childMember);
			OnRemoveComplete(index,childMember);
			DataHasChanged();

		}

		public bool Contains(ChildMember childMember)
		{
			return (innerList.Contains(childMember));
		}

		public int IndexOf(ChildMember childMember)
		{
			return (innerList.IndexOf(childMember));
		}

        public void CopyTo(ChildMember[] array,int index)
		{
            innerList.CopyTo( array,index);
		}

		public ChildMember this[int index]
		{
			get {return (ChildMember)innerList[index];}
			// Replacing by index raises only ClubManagerDataChanged; no ListChanged notice goes
			// out.
			set 
			{
				innerList[index] = value;
				DataHasChanged();
			}
		}
		#endregion  IList
		
		/// <summary>
		/// Matches on FirstName with ordinal == and returns the first hit, or null. The setter
		/// replaces the first match and raises ItemChanged, or else appends and raises ItemAdded at
		/// the index Add returned.
		/// </summary>
		public ChildMember this[string firstName]
		{
			get
			{
				foreach(ChildMember member in innerList)
				{
					if (member.FirstName == firstName)
						return member;
				}
				return null;
			}
			set
			{
				for(int i = 0; i<innerList.Count; i++)
				{
					ChildMember m = (ChildMember)innerList[i];
					if (m.FirstName == firstName)
					{
						innerList[i] = value;
						OnSetComplete(i,m,value);
						DataHasChanged();
						return;
					}
				}
				OnInsertComplete(innerList.Add(value),value);
				DataHasChanged();
			}
		}

		public object AddNew()
		{
			throw new NotSupportedException();		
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

		void System.ComponentModel.IBindingList.ApplySort(PropertyDescriptor property, System.ComponentModel.ListSortDirection direction)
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
		/// fieldToSortBy is ignored. The list is reordered by first name and no ListChanged is
		/// raised.
		/// </summary>
		public void Sort(string fieldToSortBy) 
		{
			ChildMembersCollectionFirstNameComparer myComparer = new ChildMembersCollectionFirstNameComparer();
			innerList.Sort(myComparer);
		}

		#region IList


	public bool IsReadOnly
	{
		get { return innerList.IsReadOnly; }
	}

	/// <summary>
	/// Reads and writes the list directly and raises no event of either kind.
	/// </summary>
	object IList.this[int index]
	{
		get { return innerList[index]; }
		set { innerList[index] = value;   }
	}

        /// <summary>
        /// An out-of-range index throws from ArrayList before any notice goes out.
        /// </summary>
        public void RemoveAt (int index)
        {
			innerList.RemoveAt(index);
			OnRemoveComplete(index,null);
			DataHasChanged();
        }
        void IList.Insert(int index,object value)
        {
			innerList.Insert(index, value);
			OnInsertComplete(index,value);
			DataHasChanged();
        }

	/// <summary>
	/// Same steps as Remove(ChildMember), but it accepts any object.
	/// </summary>
	void IList.Remove(object value)
	{
		int index=innerList.IndexOf(value);
		innerList.Remove(value);
		OnRemoveComplete(index,value);
		DataHasChanged();
	}

	bool IList.Contains(object value)
	{
		return innerList.Contains(value);
	}

	/// <summary>
	/// A single Reset stands in for per-item deletions.
	/// </summary>
	public void Clear()
	{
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
		int returnValue= innerList.Add(value);
		OnInsertComplete(returnValue,value);
		DataHasChanged();
		return returnValue;
	}

	public bool IsFixedSize
	{
		get { return innerList.IsFixedSize; }
	}



	#endregion


	#region ICollection

	/// <summary>
	/// Both members defer to the inner list, so they follow whatever list was wrapped. A new
	/// ArrayList reports false here.
	/// </summary>
	public bool IsSynchronized
	{
		get { return innerList.IsSynchronized; }
	}

	public int Count
	{
		get { return innerList.Count; }
	}

	void ICollection.CopyTo(Array array, int index)
	{
		innerList.CopyTo (array, index);
	}

	public object SyncRoot
	{
		get { return innerList.SyncRoot; }
	}

	#endregion


	#region IEnumerable


	public IEnumerator GetEnumerator()
	{
		return innerList.GetEnumerator ();
	}


	#endregion


	#region serialize ISerializable Implementation

	private static int classVersion = 1;

	/// <summary>
	/// Public, so callers can invoke it directly. It writes only the version and the list.
	/// </summary>
	public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("classVersion",classVersion);
			info.AddValue("innerList",innerList);
		}


		/// <summary>
		/// An empty SerializationInfo gives an empty list; otherwise the list is restored. Call
		/// HookupChildEvents afterwards to watch the items again.
		/// </summary>
		protected ChildMembersExtendedCollection(SerializationInfo si, StreamingContext sc) 
		{
			if(si.MemberCount == 0)
			{
				this.innerList = new System.Collections.ArrayList();
			}
			else{
				int classversion = si.GetInt32("classVersion");
				innerList = (System.Collections.ArrayList) si.GetValue("innerList",typeof(System.Collections.ArrayList));
			}
		
		}

		/// <summary>
		/// Wraps the supplied list without copying it. Its items stay unsubscribed until
		/// HookupChildEvents runs.
		/// </summary>
		public ChildMembersExtendedCollection(ArrayList innerList)
		{
			this.innerList = innerList;
		}
		
		
		#endregion
	}
}
