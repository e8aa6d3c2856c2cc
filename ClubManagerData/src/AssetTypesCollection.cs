using System;
using System.ComponentModel;
using System.Collections;

namespace ClubManagerData
{
	[Serializable()]
	public class AssetTypesCollection : CollectionBase, IBindingList
	{
		#region Implement the events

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
		/// Null after deserialization, as it is NonSerialized, until the next Clear makes it again.
		/// </summary>
		[field: NonSerialized()]
		private ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);

		#region Class Specific Code

		public AssetTypesCollection()
			: base() {
		}

		// Access the innerList
		public new ArrayList InnerList
		{
			get {return base.InnerList;}
		}

		// Your new Add method
		public int Add(AssetType assetType)
		{
			return base.List.Add(assetType);
		}

		// Your new Insert method
		public void Insert(int index, AssetType assetType)
		{
			base.List.Insert(index, assetType);
		}

		// Your new Remove method
		public void Remove(AssetType assetType)
		{
			base.List.Remove(assetType);
		}

		// Your new Contains method
		public bool Contains(AssetType assetType)
		{
			return base.List.Contains(assetType);
		}
		// your new IndexOf method
		public int IndexOf(AssetType assetType) 
		{
			return base.List.IndexOf(assetType);
		}

		// your new CopyTo
		public void CopyTo(AssetType[] array, int index)
		{
			base.List.CopyTo(array, index);
		}

		// your custom, type-safe item property
		public AssetType this[int index]
		{
			get {return (AssetType) base.List[index];}
			set {base.List[index] = value;}
		}

		// your custom, type-safe item property
		public AssetType this[string assetTypeName]
		{
			// Linear search returning the first name match, or null; names are compared by exact,
			// case-sensitive equality.
			get 
			{
				foreach (AssetType asType in this.InnerList)
					if (asType.AssetTypeName == assetTypeName)
						return asType;
				return null;
			}
			// Replaces only the first item with that name. If there is no match the value is
			// appended, so this acts as an upsert.
			set 
			{
				for (int i=0; i < base.List.Count;i++)
					if (((AssetType)base.List[i]).AssetTypeName == assetTypeName)
					{
						base.List[i] = value;
						return;
					}
				//Not found so need to add a new one
				base.List.Add(value);
			}
		}
		#endregion 

		#region "IBindingList Support"

		/// <summary>
		/// Adds an unnamed type, firing ItemAdded. AllowNew still reports false, so binding does
		/// not offer this.
		/// </summary>
		public object AddNew()
		{
			AssetType newAssetType = new AssetType("");
			base.List.Add(newAssetType);
			return newAssetType;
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

		/// <summary>
		/// The field argument is ignored; sorting is always by name and raises no ListChanged.
		/// </summary>
		public void Sort(string fieldToSortBy)
		{
			AssetTypesCollectionNameComparer comparer = new AssetTypesCollectionNameComparer();
			InnerList.Sort(comparer);
		}
	}
}
