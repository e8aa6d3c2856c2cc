using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;
using log4net;

namespace ClubManagerData
{
	/// <summary>
	/// Summary description for AssetsExtendedCollection.
	/// </summary>
	[Serializable]
	public class AssetsExtendedCollection : IBindingList,ISerializable
	{
		private static int classVersion = 1;
		// ----- Logging Support -----
		#region Private Static Fields
		private static readonly ILog log = LogManager.GetLogger(typeof(AssetsExtendedCollection));
		#endregion

		/// <summary>
		/// Shared with any caller that passed the list into the constructor or reads InnerList;
		/// changes made through that reference skip events and child hookup.
		/// </summary>
		private ArrayList myInnerList;

		[field: NonSerialized()]
		private ListChangedEventHandler onListChanged;

		public event ListChangedEventHandler ListChanged {
			add {
				onListChanged += value;
			}
			remove {
				onListChanged -= value;
			}
		}

		// Override this in derived classes to have a custom implementation
		// Remember to call this if you are overriding this method
		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if ((onListChanged != null)) {
				onListChanged(this, ev);
			}
		}

		/// <summary>
		/// The delegate an event method should conform to.
		/// </summary>
		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e);
		/// <summary>
		/// An event the programmer can respond to by registring to handle the event.
		/// </summary>
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;

		[field: NonSerialized()]
		private ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);

		#region ICollection implementation
		/// <summary>
		/// Constructor.
		/// </summary>
		public AssetsExtendedCollection()
		{
			myInnerList = new ArrayList();
		}
		/// <summary>
		/// Takes the given list by reference rather than copying it, and does not subscribe to its
		/// items; call HookupChildEvents afterwards.
		/// </summary>
		public AssetsExtendedCollection(ArrayList innerList)
		{
			myInnerList = innerList;
		}
		/// <summary>
		/// Number of assets in the collection.
		/// </summary>
		public int Count
		{
			get{return myInnerList.Count;}
		}
		public bool isSynchronized
		{
			get{return myInnerList.IsSynchronized;}
		}
		public void CopyTo(Array array,int index)
		{
			myInnerList.CopyTo(array,index);
		}
		public object SyncRoot
		{
			get{return myInnerList.SyncRoot;}
		}
		public System.Collections.IEnumerator GetEnumerator()
		{
			return myInnerList.GetEnumerator();
		}
		#endregion

		/// <summary>
		/// Provide access to the collection's internal ArrayList
		/// if needed to enumerate over.
		/// </summary>
		public ArrayList InnerList
		{
			get {return myInnerList;}
		}

		/// <summary>
		/// Go through ArrayList and register for events for all our children
		/// </summary>
		public void HookupChildEvents()
		{
			foreach (Asset item in myInnerList)
				item.ClubManagerDataChanged += new Asset.ClubDataChangedEventHandler(this.ChildDataHasChanged);
		}
		public void ChildDataHasChanged(object sender, ClubManagerDataChangedEventArgs e)
		{
			this.DataHasChanged();
		}

		private void DataHasChanged()
		{
			if (this.ClubManagerDataChanged != null)
				ClubManagerDataChanged(this, new ClubManagerDataChangedEventArgs(this));
		}

		#region IList implementation

		/// <summary>
		/// Returns true if the collection size is fixed.
		/// </summary>
		public bool IsFixedSize
		{
			get {return myInnerList.IsFixedSize;}
		}
		
		/// <summary>
		/// Returns true if the collection is read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get {return myInnerList.IsReadOnly;}
		}


		/// <summary>
		/// Adds an item to the <see cref="AssetsExtendedCollection"/>.
		/// </summary>
		/// <param name="asset">The item to add to the <see cref="AssetsExtendedCollection"/>.</param>
		/// <returns>The position into which the new element was inserted.</returns>
		public int Add(Asset asset)
		{
			// Subscribing before the add makes later edits to the asset bubble up as a collection
			// change.
			asset.ClubManagerDataChanged += new Asset.ClubDataChangedEventHandler(this.ChildDataHasChanged);
			int index = myInnerList.Add(asset);
			OnInsertComplete(index,asset);
			DataHasChanged();
			return index;
		}

		/// <summary>
		/// Removes the <see cref="AssetsExtendedCollection"/> item at the given index.
		/// </summary>
		/// <param name="index">The position in the Assets of the element to remove.</param>
		public void RemoveAt(int index)
		{
			((Asset) myInnerList[index]).ClubManagerDataChanged -= new Asset.ClubDataChangedEventHandler(this.ChildDataHasChanged);
			myInnerList.RemoveAt(index);
			OnRemoveComplete(index,null);
			DataHasChanged();
		}
		#endregion
		public void RemoveAssets(AssetType assetTypeToRemove)
		{
			ArrayList assetsToRemove = new ArrayList();
			// Matches are gathered first because removing while enumerating myInnerList would
			// throw.
			foreach (Asset asset in myInnerList)
				if (asset.AssetType==assetTypeToRemove)
					assetsToRemove.Add(asset);
			// Remove raises ItemDeleted and a data change for each match.
			foreach (Asset asset in assetsToRemove)
				this.Remove(asset);
		}

        public void CopyTo(Asset[] array, int index)
        {
            myInnerList.CopyTo(array, index);
        }

		#region "IBindingList Support"
		
		/// <summary>
		/// Gets or sets an <see cref="Asset"/>.
		/// </summary>
		public Asset this[int index]
		{
			get 
			{
				// Out-of-range high indexes return null and are logged instead of throwing;
				// negative indexes still throw from ArrayList.
				if (myInnerList.Count == 0 || index >= myInnerList.Count)
				{
					log.Debug("index (" + index + ")greater than count (" + myInnerList.Count + ")");
					return null;
				}
				return (Asset) myInnerList[index];
			}
			set 
			{
				((Asset) myInnerList[index]).ClubManagerDataChanged -= new Asset.ClubDataChangedEventHandler(this.ChildDataHasChanged);
				((Asset) value).ClubManagerDataChanged += new Asset.ClubDataChangedEventHandler(this.ChildDataHasChanged);
				myInnerList[index] = value;
				OnSetComplete(index,null,value);
				DataHasChanged();
			}
		}
		/// <summary>
		/// Returns an ArrayList of the assets in ths child collection._
		/// </summary>
		public virtual System.Collections.ArrayList GetRange(int index, int count)
		{
			return myInnerList.GetRange(index, count);
		}
		/// <summary>
		/// Copies the Assets to a new array. That can be returned as a class collections[] object'
		/// </summary>
		public virtual object[] ToArray()
		{
			return myInnerList.ToArray();
		}

		public object AddNew()
		{
			throw (new NotSupportedException());
		}

		bool IBindingList.AllowEdit {
			get { return true; }
		}

		bool IBindingList.AllowNew {
			get { return false; }
		}

		bool IBindingList.AllowRemove {
			get { return true; }
		}

		bool IBindingList.SupportsChangeNotification {
			get { return true; }
		}

		bool IBindingList.SupportsSearching {
			get { return false; }
		}

		bool IBindingList.SupportsSorting {
			get { return false; }
		}

		#region Events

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
		#endregion

		#region Unsupported Properties
		bool IBindingList.IsSorted
		{
			get { throw (new NotSupportedException()); }
		}

		ListSortDirection IBindingList.SortDirection
		{
			get { throw (new NotSupportedException()); }
		}

		PropertyDescriptor IBindingList.SortProperty
		{
			get { throw (new NotSupportedException()); }
		}
		#endregion

		#region Unsupported Methods
		void IBindingList.AddIndex(PropertyDescriptor property)
		{
			throw (new NotSupportedException());
		}

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw (new NotSupportedException());
		}

		int IBindingList.Find(PropertyDescriptor property, object key)
		{
			throw (new NotSupportedException());
		}

		void IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			throw (new NotSupportedException());
		}

		void IBindingList.RemoveSort()
		{
			throw (new NotSupportedException());
		}
		#endregion
		#endregion

		/// <summary>
		/// The argument is ignored; it always sorts by AssetName. No ListChanged is raised, so
		/// bound views must be refreshed.
		/// </summary>
		public void Sort(string fieldToSortBy)
		{
			AssetsNameComparer comparer = new AssetsNameComparer();
			myInnerList.Sort(comparer);
		}

		#region ISerializable Members

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("classVersion",classVersion);
			info.AddValue("innerList",myInnerList);
		}

		/// <summary>
		/// A stream with no members yields an empty list. Assets loaded here are not subscribed;
		/// call HookupChildEvents.
		/// </summary>
		protected AssetsExtendedCollection(SerializationInfo si, StreamingContext sc)
		{
			// Written to the console on every load.
			Console.WriteLine("Serialised: " + si.MemberCount + "objects");
			if (si.MemberCount == 0)
				myInnerList = new ArrayList();
			else
			{
				int version = si.GetInt32("classVersion");
				myInnerList = (ArrayList)si.GetValue("innerList",typeof(ArrayList));
			}
		}

		#endregion

		object IList.this[int index]
		{
			get
			{
				return (Asset) myInnerList[index];
			}
			set
			{
				this[index] = (Asset) value;
			}
		}

		void IList.Insert(int index, object value)
		{
			((Asset) value).ClubManagerDataChanged += new Asset.ClubDataChangedEventHandler(this.ChildDataHasChanged);
			myInnerList.Insert(index,value);
			OnInsertComplete(index,value); 
			DataHasChanged();
		}

		/// <summary>
		/// Removes the the <see cref="AssetsExtendedCollection"/> item /// the given value.
		/// </summary>
		/// <param name="value">The Asset of the element to remove.</param>
		public void Remove(object value)
		{
			int index = myInnerList.IndexOf(value);
			if (index != -1)
			{
				((Asset) value).ClubManagerDataChanged -= new Asset.ClubDataChangedEventHandler(this.ChildDataHasChanged);
				myInnerList.Remove(value);
				OnRemoveComplete(index,value);
				DataHasChanged();
			}
		}

		/// <summary>
		/// Determines whether a given asset is in the <see cref="AssetsExtendedCollection"/>.
		/// </summary>
		/// <param name="value">The element to check for.</param>
		/// <returns>true if value is found in the <see cref="AssetsExtendedCollection"/>, false otherwise.</returns>
		public bool Contains(object value)
		{
			// If value is not of type Asset, this will return false.
			return myInnerList.Contains(value);
		}
		/// <summary>
		/// Unsubscribes the removed assets, raises a reset and ClubManagerDataChanged.
		/// </summary>
		public void Clear()
		{
			foreach (Asset item in myInnerList)
				item.ClubManagerDataChanged -= new Asset.ClubDataChangedEventHandler(this.ChildDataHasChanged);
			myInnerList.Clear();
			OnClearComplete();
			DataHasChanged();
		}
		/// <summary>
		/// Determines the index of a specific asset in the <see cref="AssetsExtendedCollection"/>.
		/// </summary>
		/// <param name="value">The element to locate.</param>
		/// <returns>The index of value if found in the list; otherwise -1.</returns>
		public int IndexOf(object value)
		{
			return myInnerList.IndexOf(value);
		}

		int IList.Add(object value)
		{
			return Add((Asset) value);
		}

		/// <summary>
		/// Always false, whereas isSynchronized reports the inner list's value.
		/// </summary>
		public bool IsSynchronized
		{
			get{return false;}
		}
	}
}
