/*
 * Holds Asset objects in a CollectionBase list and exposes them to data binding through
 * IBindingList. Each change made through base.List runs a CollectionBase completion hook, which
 * raises ListChanged with the matching change type and index. Binding cannot add rows, search or
 * sort: AllowNew is false, AddNew throws, and the sort members throw NotSupportedException.
 * Reordering happens only through Sort, by asset name.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace ClubManagerData
{
	[Serializable()]
	public class AssetsCollection : CollectionBase, IBindingList
	{
		#region Implement the events

		/// <summary>
		/// NonSerialized, so subscribers are not saved with the list; after deserialization it is
		/// null and nothing is raised until someone subscribes again.
		/// </summary>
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
		#endregion 
		/// <summary>
		/// Marked NonSerialized, so after deserialization this field is null until the next Clear
		/// makes it again.
		/// </summary>
		[field: NonSerialized()]
		private ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);

		#region Class Specific Code

		public AssetsCollection()
			: base() {
		}

		// Access the innerList
		public new ArrayList InnerList
		{
			// Changes made straight to this ArrayList skip the CollectionBase hooks, so they raise
			// no ListChanged event.
			get {return base.InnerList;}
		}

		// Your new Add method
		public int Add(Asset asset)
		{
			// Returns the slot the item went into, the old Count: with 3 assets this returns 3,
			// and ListChanged reports ItemAdded at index 3.
			return base.List.Add(asset);
		}

		// Your new Insert method
		public void Insert(int index, Asset asset)
		{
			base.List.Insert(index, asset);
		}

		// Your new Remove method
		public void Remove(Asset asset)
		{
			// Matching uses Asset.Equals, which Asset does not override, so only the same instance
			// matches; CollectionBase throws ArgumentException if it is absent.
			base.List.Remove(asset);
		}

		// Your new Contains method
		public bool Contains(Asset asset)
		{
			return base.List.Contains(asset);
		}
		// your new IndexOf method
		public int IndexOf(Asset asset) 
		{
			return base.List.IndexOf(asset);
		}

		// your new CopyTo
		public void CopyTo(Asset[] array, int index)
		{
			base.List.CopyTo(array, index);
		}

		// your custom, type-safe item property
		public Asset this[int index]
		{
			get {return (Asset) base.List[index];}
			// Goes through base.List, so OnSetComplete reports ItemChanged at this index.
			set {base.List[index] = value;}
		}
		#endregion 

		#region "IBindingList Support"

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

		protected override void OnClearComplete()
		{
			// One Reset instance with index -1 is reused for every Clear.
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

		protected override void OnSetComplete(int index, object oldValue, object newValue)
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

		public void Sort(string fieldToSortBy)
		{
			AssetsNameComparer comparer = new AssetsNameComparer();
			// Sorts the inner ArrayList directly, so no ListChanged event reports the new order.
			InnerList.Sort(comparer);
		}
	}
}
