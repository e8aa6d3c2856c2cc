/*
 * Holds AssetType objects in an ArrayList and exposes them through IBindingList, so bound controls
 * get ListChanged notices for adds, removes, replacements and clears. The typed add, insert,
 * remove and set members, RemoveAt and Clear also subscribe to or unsubscribe from each item's
 * ClubManagerDataChanged. List changes and changes reported by subscribed items are re-raised as
 * the collection's own ClubManagerDataChanged. Custom serialization writes only a version number
 * and the inner list, so no handler survives it, and HookupChildEvents has to be called afterwards
 * to watch the items again. AddNew and the IBindingList sort and search members throw
 * NotSupportedException.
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
	/// Summary description for AssetTypesExtendedCollection.
	/// </summary>
	[Serializable]
	public class AssetTypesExtendedCollection : System.ComponentModel.IBindingList, ISerializable
	{
		public delegate void ClubDataChangedEventHandler (object sender, ClubManagerDataChangedEventArgs e);

		/// <summary>
		/// Backing delegate for ClubManagerDataChanged. GetObjectData never writes it, so a
		/// deserialized collection starts with no listeners.
		/// </summary>
		private ClubDataChangedEventHandler ClubDataChanged;

		/// <summary>
		/// Holds the items. Every member reads or writes it without a null check.
		/// </summary>
		private ArrayList innerList = null;

		/// <summary>
		/// Not serialized, so bound views are never written out and must attach again after
		/// deserialization.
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
		/// Raises ListChanged with this collection as sender, and does nothing when no handler is
		/// attached.
		/// </summary>
		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if(onListChanged != null)
				onListChanged(this, ev);
		}

		/// <summary>
		/// The synchronized accessors lock on the instance while a handler is added or removed.
		/// That is the same object SyncRoot returns.
		/// </summary>
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {ClubDataChanged += value;}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {ClubDataChanged -= value;}
		}

		/// <summary>
		/// One shared Reset argument, reused by every Clear. Its index is -1 because a reset has no
		/// single item position.
		/// </summary>
		[NonSerialized]
		private readonly ListChangedEventArgs resetEvent = 
			 new ListChangedEventArgs(ListChangedType.Reset, -1);

		public AssetTypesExtendedCollection()
		{
			innerList = new ArrayList();
		}

		/// <summary>
		/// Wraps the given list itself, not a copy. Changes made to it elsewhere raise no events,
		/// and its items stay unsubscribed until HookupChildEvents runs.
		/// </summary>
		public AssetTypesExtendedCollection(ArrayList innerList)
		{
			this.innerList = innerList;
		}

		private static int classVersion = 1;

		public int Count
		{
			get { return innerList.Count; }
		}

		public bool isSynchronized
		{
			get { return false; }
		}

		public void CopyTo(Array array, int index)
		{
			innerList.CopyTo(array,index);
		}


		public object SyncRoot
		{
			get { return this; }
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return innerList.GetEnumerator ();
		}

		/// <summary>
		/// Subscribes to every item's change event; call it after deserialization or after wrapping
		/// an existing list. Each call adds another subscription, so after two calls every item
		/// change is reported twice.
		/// </summary>
		public void HookupChildEvents()
		{
			foreach(AssetType a in innerList)
			{
				a.ClubManagerDataChanged += new AssetType.ClubDataChangedEventHandler(ChildDataHasChanged);
			}
		}

		/// <summary>
		/// Forwards an item's change as a change of the whole collection. The item that changed is
		/// not passed on.
		/// </summary>
		public void ChildDataHasChanged(object sender, ClubManagerDataChangedEventArgs e)
		{
			DataHasChanged();
		}

		/// <summary>
		/// Sender and payload are both the collection. For example, editing one AssetType in a list
		/// of five yields one event that names only the collection.
		/// </summary>
		private void DataHasChanged()
		{
			if(ClubDataChanged != null)
				ClubDataChanged(this, new ClubManagerDataChangedEventArgs(this));
		}

		/// <summary>
		/// Subscribes before adding, so the item is watched from the moment it is in the list. The
		/// result is the ArrayList index (3 when three items were already held), and ItemAdded
		/// carries that same index.
		/// </summary>
		public int Add(AssetType assetType)
		{
			assetType.ClubManagerDataChanged += new AssetType.ClubDataChangedEventHandler(ChildDataHasChanged);
			int returnValue= innerList.Add(assetType);
			OnInsertComplete(returnValue,assetType);
			DataHasChanged();
			return returnValue;
		}


		public void Insert(int index, AssetType assetType)
		{
			assetType.ClubManagerDataChanged += new AssetType.ClubDataChangedEventHandler(ChildDataHasChanged);
			innerList.Insert(index, assetType);
			OnInsertComplete(index,assetType);
			DataHasChanged();
		}

		/// <summary>
		/// The index is read before removal so that ItemDeleted reports where the item was. For an
		/// item not in the list, the list is unchanged, but IndexOf gives -1 and both notices are
		/// still raised.
		/// </summary>
		public void Remove(AssetType assetType)
		{
			int index=innerList.IndexOf(assetType);
			assetType.ClubManagerDataChanged -= new AssetType.ClubDataChangedEventHandler(ChildDataHasChanged);
			innerList.Remove(assetType);
			OnRemoveComplete(index,assetType);
			DataHasChanged();
		}

		
		public bool Contains(AssetType assetType)
		{
			return innerList.Contains(assetType);
		}

		public int IndexOf(AssetType assetType)
		{
			return innerList.IndexOf(assetType);
		}

		public void CopyTo(AssetType[] array, int index)
		{
			innerList.CopyTo(array,index);

		}

		public AssetType this[int index]
		{
			get {return (AssetType)innerList[index];}
			// Reads the old item before overwriting it so its subscription can be dropped. A
			// freshly created delegate still removes the earlier one, because delegates compare
			// equal by target and method.
			set
			{
				this[index].ClubManagerDataChanged -= new AssetType.ClubDataChangedEventHandler(ChildDataHasChanged);
				value.ClubManagerDataChanged += new AssetType.ClubDataChangedEventHandler(ChildDataHasChanged);
				innerList[index] = value;
				OnSetComplete(index,null,value);
				DataHasChanged();
			}
		}

		/// <summary>
		/// Linear search on AssetTypeName with ordinal == that returns the first match, or null
		/// when none matches.
		/// </summary>
		public AssetType this[string assetTypeName]
		{
			get
			{
				foreach(AssetType el in innerList)
				{
					if (el.AssetTypeName == assetTypeName)
						return el;
				}
				return null;
			}
			// Replaces the first item whose name matches. When no item matches, the value is
			// appended. Either way it is subscribed to and the change is reported.
			set
			{
				for(int i = 0; i<innerList.Count; i++)
				{
					if (((AssetType)innerList[i]).AssetTypeName == assetTypeName)
					{
						this[i] = value;
						return;
					}
				}
				value.ClubManagerDataChanged += new AssetType.ClubDataChangedEventHandler(ChildDataHasChanged);
				innerList.Add(value);
				OnInsertComplete(innerList.Count-1,value);
				DataHasChanged();
			}
		}


		/// <summary>
		/// Always throws, in line with AllowNew reporting false.
		/// </summary>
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

		/// <summary>
		/// The Supports properties report false, while these sort members throw when read or
		/// called.
		/// </summary>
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
		/// The argument is ignored and the order comes entirely from
		/// AssetTypesCollectionNameComparer. Neither ListChanged nor ClubManagerDataChanged is
		/// raised.
		/// </summary>
		public void Sort(string fieldToSortBy) 
		{
			
			AssetTypesCollectionNameComparer myCompare = new AssetTypesCollectionNameComparer();
			innerList.Sort(myCompare);
		}
		#region serialize ISerializable Implementation

		/// <summary>
		/// Writes only classVersion and the list. The items travel inside the list.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			info.AddValue("classVersion",classVersion);
			info.AddValue("innerList",innerList);
		}

		/// <summary>
		/// Prints the member count to the console. An empty SerializationInfo yields an empty list;
		/// otherwise the list is restored as written, with no item subscriptions.
		/// </summary>
		protected AssetTypesExtendedCollection(SerializationInfo si, StreamingContext sc) 
		{
			Console.WriteLine("Serialised: " + si.MemberCount + "objects");
			if(si.MemberCount == 0)
			{
				this.innerList = new System.Collections.ArrayList();
			}
			else{
				int classversion = si.GetInt32("classVersion");

				innerList = (System.Collections.ArrayList) si.GetValue("innerList",typeof(System.Collections.ArrayList));
			}
		
		}
		
		
		#endregion

		#region IList

		public bool IsReadOnly
		{
			get { return innerList.IsReadOnly; }
		}

		/// <summary>
		/// The setter stores the object without subscribing to it and reports ItemAdded at that
		/// index.
		/// </summary>
		object IList.this[int index]
		{
			get { return innerList[index]; }
			set
			{
				innerList[index] = value;
				OnInsertComplete(index,value);
				DataHasChanged();
			}
		}

		/// <summary>
		/// An out-of-range index makes the this[index] read throw before anything is changed.
		/// </summary>
		public void RemoveAt(int index)
		{
			this[index].ClubManagerDataChanged -= new AssetType.ClubDataChangedEventHandler(ChildDataHasChanged);
			innerList.RemoveAt(index);
			OnRemoveComplete(index,null);
			DataHasChanged();
		}

		/// <summary>
		/// Stores the value without subscribing to its change event.
		/// </summary>
		void IList.Insert(int index, object value)
		{
			innerList.Insert(index, value);
			OnInsertComplete(index,value);
			DataHasChanged();
		}

		void IList.Remove(object value)
		{
			Remove((AssetType)value);
		}

		bool IList.Contains(object value)
		{
			return innerList.Contains(value);
		}

		/// <summary>
		/// Every item is unsubscribed before the list is emptied. A single Reset then stands in for
		/// per-item deletions.
		/// </summary>
		public void Clear()
		{
			foreach(AssetType a in innerList)
				a.ClubManagerDataChanged -= new AssetType.ClubDataChangedEventHandler(ChildDataHasChanged);
			innerList.Clear();
			OnClearComplete();
			DataHasChanged();
		}

		int IList.IndexOf(object value)
		{
			return innerList.IndexOf(value);
		}

		/// <summary>
		/// Like Add(AssetType), but without subscribing to the value.
		/// </summary>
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

		/// <summary>
		/// Both spellings report false, and SyncRoot is the collection itself.
		/// </summary>
		public bool IsSynchronized
		{
			get { return false; }
		}

		#endregion
	}
}
