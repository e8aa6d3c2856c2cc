/*
 * Keeps an ordered list of member filters and decides whether a Member passes all of them,
 * stopping at the first filter that rejects it. The list wraps an ArrayList and exposes it as an
 * IBindingList for data binding. The untyped IList members raise ListChanged after changing the
 * list, while the typed members change it without notice. Sorting, searching and AddNew throw
 * NotSupportedException. Saving writes a class version and the inner list, which the protected
 * constructor reads back; event handlers are not saved.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ClubManagerData.Filters
{
	/// <summary>
	/// A bindable and serializable AND-list of member filters.
	/// </summary>
	[Serializable]
	public class MemberFiltersCollection : IBindingList,ISerializable,IList
	{
		/// <summary>
		/// Written into every saved stream so the serialization constructor can tell which field
		/// layout it is reading; the current value is 1.
		/// </summary>
		static int classVersion = 1;

		/// <summary>
		/// Holds every filter; the untyped IList members store objects here without a type check,
		/// while IsMemberValid and the typed indexer cast each entry to IMemberFilter.
		/// </summary>
		private ArrayList innerList;
		/// <summary>
		/// Subscribers are not saved, so a restored collection has no listeners until they
		/// subscribe again.
		/// </summary>
		[NonSerialized]
		private ListChangedEventHandler onListChanged;
		/// <summary>
		/// The serialization constructor is an ordinary constructor, so this initializer runs there
		/// too and Clear still has its args after restoring.
		/// </summary>
		[NonSerialized]
		private ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);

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

		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			// A field-backed event is null until someone subscribes, and invoking a null delegate
			// would throw NullReferenceException.
			if (onListChanged != null)
				onListChanged(this, ev);
		}


		public MemberFiltersCollection()
		{
			innerList = new ArrayList();
		}

		/// <summary>
		/// The typed Add, Insert and Remove raise no ListChanged event, while the IList versions
		/// do.
		/// </summary>
		public int Add(IMemberFilter memberFilter)
		{
			return innerList.Add(memberFilter);
		}
		
		public void Insert(int index, IMemberFilter memberFilter)
		{
			innerList.Insert(index, memberFilter);
		}

		public void Remove(IMemberFilter memberFilter)
		{
			innerList.Remove(memberFilter);
		}

		public bool Contains(IMemberFilter memberFilter)
		{
			return innerList.Contains(memberFilter);
		}

		public int IndexOf(IMemberFilter memberFilter)
		{
			return innerList.IndexOf(memberFilter);
		}
		
		public void CopyTo(IMemberFilter[] array, int index)
		{
			innerList.CopyTo(array, index);
		}


		/// <summary>
		/// The typed setter raises no event.
		/// </summary>
		public IMemberFilter this[int index]
		{
			get
			{
				return (IMemberFilter)innerList[index];
			}
			set
			{
				innerList[index] = value;
			}
		}
		
		/// <summary>
		/// An empty collection accepts every member, and the filters run in list order.
		/// </summary>
		public bool IsMemberValid(Member member)
		{
			
			// process through each one calling the Filter function
			// - if false return false (no point checking the rest!)
			//   ise return true at the end.
			
			foreach (IMemberFilter memberFilter in innerList)
			{
				// With filters [A passes, B rejects, C], A and B run, false is returned, and C is
				// never called.
				if (!memberFilter.Filter(member))
				{
					return false;
				}
			}

			return true;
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

		public bool IsReadOnly 
		{
			get
			{
				return innerList.IsReadOnly;
			}
		}

		object IList.this[int index]
		{
			get
			{
				return innerList[index];
			}
			set
			{
				innerList[index] = value;
				// Raised after the store so listeners read the new value; null stands in for the
				// old value, which OnSetComplete ignores.
				OnSetComplete(index,null,value);
			}
		}

		public void RemoveAt(int index)
		{
			// Read before removal; a bad index throws ArgumentOutOfRangeException here, before the
			// list changes or any event fires.
			object item = innerList[index];
			innerList.RemoveAt(index);
			OnRemoveComplete(index, item);
		}
		
		void IList.Insert(int index, object value)
		{
			innerList.Insert(index, value);
			OnInsertComplete(index, value);
		}

		/// <summary>
		/// When the value is missing, ItemDeleted is still raised with index -1.
		/// </summary>
		void IList.Remove(object value)
		{
			// The index must be taken before removal, since afterwards the value can no longer be
			// found.
			int index = innerList.IndexOf(value);
			innerList.Remove(value);
			OnRemoveComplete(index, value);
		}

		bool IList.Contains(object value)
		{
			return innerList.Contains(value);
		}
	
		public void Clear()
		{
			innerList.Clear();
			// Reset carries index -1 and tells bound controls to reread the whole list.
			OnClearComplete();
		}
	
		int IList.IndexOf(object value)
		{
			return innerList.IndexOf(value);
		}
		
		int IList.Add(object value)
		{
			// ArrayList.Add returns the new item's position, which is the old Count: with three
			// filters it returns 3, and ItemAdded reports index 3.
			int index = innerList.Add(value);
			OnInsertComplete(index, value);
			return index;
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
		/// The filters inside must be serializable too, or saving fails.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("classVersion",classVersion);
			// The whole ArrayList is stored under this name, so every filter inside it is
			// serialized along with it.
			info.AddValue("innerList",innerList);
		}

		protected MemberFiltersCollection(SerializationInfo si, StreamingContext sc)
		{

			// The version is read but not yet used.
			int incomingClassVer = si.GetInt32("classVersion");
			// The cast relies on the stored value being an ArrayList, as GetObjectData writes it.
			innerList = (System.Collections.ArrayList)si.GetValue("innerList",typeof(System.Collections.ArrayList));
		}
		#endregion

	}
}
