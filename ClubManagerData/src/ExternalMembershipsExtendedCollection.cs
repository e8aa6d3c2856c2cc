/*
 * A bindable list of ExternalMembership objects over an ArrayList, with two change channels.
 * IBindingList.ListChanged tells bound controls which index was added, deleted or changed, or that
 * the list was reset, and ClubManagerDataChanged tells the owner that the data changed. The typed
 * members subscribe to an item's ClubManagerDataChanged on add, insert and set, and unsubscribe on
 * remove and clear. Untyped IList adds, inserts and writes, AddNew, sorting and searching throw
 * NotSupportedException. Only the version and the inner list are serialized, so HookupChildEvents
 * must rewire the items after loading.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Runtime.Serialization;

namespace ClubManagerData
{
	/// <summary>
	/// Summary description for ExternalMembershipsExtendedCollection.
	/// </summary>
	[Serializable()]
	public class ExternalMembershipsExtendedCollection : IBindingList, ISerializable
	{
		#region Type declarations
		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e); 
		#endregion

		#region Private Variables
		/// <summary>
		/// Holds the items in list order; the indexes in ListChanged events are positions in this
		/// list.
		/// </summary>
		protected ArrayList innerList;
		static int classVersion = 1; 
		#endregion

		#region Events and Support Routines
		/// <summary>
		/// Kept out of serialization so that bound controls listening to the list are not saved
		/// with it.
		/// </summary>
		[field: NonSerialized]
		public event ListChangedEventHandler ListChanged;
		/// <summary>
		/// One reset argument is reused for every Clear, since it carries no per-call data.
		/// </summary>
		[NonSerialized]
		private ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1); 
		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if (ListChanged != null)
				ListChanged(this, ev); 
		}
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;
		#endregion

		#region Constructors and De-serialisation
		public ExternalMembershipsExtendedCollection()
		{
			innerList = new ArrayList(); 
		}

		/// <summary>
		/// Subscribes to every item, which is needed after deserialization because the items come
		/// back without their subscriptions. Each call adds one more subscription per item.
		/// </summary>
		public void HookupChildEvents()
		{
			foreach (ExternalMembership externalMembership in innerList )
				externalMembership.ClubManagerDataChanged += new ExternalMembership.ClubDataChangedEventHandler( ChildDataHasChanged );
		}

		public void ChildDataHasChanged(object sender, ClubManagerDataChangedEventArgs e)
		{
			DataHasChanged();	
		}

		private void DataHasChanged()
		{
			if (ClubManagerDataChanged != null)
				ClubManagerDataChanged( this, new ClubManagerDataChangedEventArgs(this) );
		}
		/// <summary>
		/// Untyped adds are refused, so only ExternalMembership objects added through the typed
		/// methods, with their events wired, enter the list.
		/// </summary>
		int IList.Add(object value)
		{
			throw new NotSupportedException();
		}
		/// <summary>
		/// Appends the item, reports ItemAdded at the new index, raises the data-changed event,
		/// then subscribes to the item. Example: adding to a list of two returns 2 and reports
		/// index 2.
		/// </summary>
		public int Add(ExternalMembership externalMembership)
		{
			int i = innerList.Add(externalMembership);

			OnInsertComplete(i, externalMembership);
			DataHasChanged();
			externalMembership.ClubManagerDataChanged += new ExternalMembership.ClubDataChangedEventHandler( ChildDataHasChanged );
			return i;
		}

		public void Insert( int index, ExternalMembership externalMembership )
		{
			innerList.Insert(index, externalMembership);
			OnInsertComplete( index, externalMembership);
			DataHasChanged();
			externalMembership.ClubManagerDataChanged += new ExternalMembership.ClubDataChangedEventHandler( ChildDataHasChanged );

		}
		/// <summary>
		/// The index is taken before removal so that ItemDeleted reports where the item was. An
		/// item not in the list gives -1, leaves the list unchanged, and still raises both events.
		/// </summary>
		public void Remove ( ExternalMembership externalMembership ) 
		{
			int index = innerList.IndexOf ( externalMembership );
			externalMembership.ClubManagerDataChanged -= new ExternalMembership.ClubDataChangedEventHandler( ChildDataHasChanged );
			innerList.Remove( externalMembership ); 
			OnRemoveComplete( index, externalMembership);
			DataHasChanged();
		}
		/// <summary>
		/// Matches on the same organisation reference and the same type name. Matches are gathered
		/// first and removed afterwards, because removing from the ArrayList while enumerating it
		/// would make the enumerator throw InvalidOperationException.
		/// </summary>
		public void Remove( ExternalOrganisation externalOrganisation, MembershipType membershipType )
		{
			ArrayList tempArray = new ArrayList(); 
			foreach (ExternalMembership externalMembership in innerList)
				if ((externalMembership.MembershipType == membershipType.MembershipTypeName )&&
					(externalMembership.ExternalOrganisation == externalOrganisation))
					tempArray.Add (externalMembership); 
			foreach (ExternalMembership externalMembership in tempArray)
				Remove( externalMembership ); 
		}
		public bool Contains (ExternalMembership externalMembership)
		{
			return innerList.Contains(externalMembership);
		}
		public int IndexOf( ExternalMembership externalMembership )
		{
			return innerList.IndexOf( externalMembership );
		}
		public void CopyTo(ExternalMembership[] array, int index)
		{
			innerList.CopyTo( array, index);
		}
		/// <summary>
		/// The setter moves the subscription from the old item to the new one before storing it,
		/// and reports ItemChanged with no old value.
		/// </summary>
		public ExternalMembership this[int index]
		{
			get 
			{
				return (ExternalMembership )innerList[index];
			}
			set
			{
				this[index].ClubManagerDataChanged -= new ExternalMembership.ClubDataChangedEventHandler( ChildDataHasChanged );
				value.ClubManagerDataChanged += new ExternalMembership.ClubDataChangedEventHandler( ChildDataHasChanged );
				innerList[index] = value;
				OnSetComplete( index, null, value );
				DataHasChanged();
			}
		}
		public object AddNew ()
		{
			throw new NotSupportedException();
		}

		bool IBindingList.AllowEdit { 
			get {
				return true;
			}
		}
		/// <summary>
		/// False to agree with AddNew, which throws.
		/// </summary>
		bool IBindingList.AllowNew { 
			get {
				return false;
			}
		}
		 
		bool IBindingList.AllowRemove { 
			get {
				return true;
			}
		}
		 
		/// <summary>
		/// True because every typed change raises ListChanged.
		/// </summary>
		bool IBindingList.SupportsChangeNotification { 
			get {
				return true;
			}
		}
		 
		bool IBindingList.SupportsSearching { 
			get {
				return false ;
			}
		}
		 
		bool IBindingList.SupportsSorting { 
			get {
				return false;
			}
		}

		protected void OnClearComplete() 
		{
			this.OnListChanged(resetEvent);
		}

		protected void OnInsertComplete(int index, object value)
		{
			this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		protected void OnRemoveComplete(int index, object value)
		{
			this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		protected void OnSetComplete(int index, object oldValue, object newValue)
		{
			this.OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}

		bool IBindingList.IsSorted { 
			get {
				throw new NotSupportedException();
			}
		}
		 
		ListSortDirection IBindingList.SortDirection { 
			get {
				throw new NotSupportedException();
			}
		}
		 
		PropertyDescriptor IBindingList.SortProperty { 
			get {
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

		public bool IsReadOnly { 
			get {
				return innerList.IsReadOnly;
			}
		}
		/// <summary>
		/// Untyped reads are allowed but untyped writes throw; the typed indexer is the one that
		/// rewires events.
		/// </summary>
		object IList.this[int index] { 
			get {
				return (object) innerList[index ];
			}
			set {
				throw new NotSupportedException();
			}
		}
		/// <summary>
		/// Reads the item through the indexer to unsubscribe before removing it, so an index out of
		/// range throws before anything changes.
		/// </summary>
		public void RemoveAt(int index)
		{
			this[index].ClubManagerDataChanged -= new ExternalMembership.ClubDataChangedEventHandler( ChildDataHasChanged );
			innerList.RemoveAt(index);
			this.OnRemoveComplete (index, null);
			DataHasChanged();
		}
		void IList.Insert(int index, object value)
		{
			throw new NotSupportedException();
		}
		/// <summary>
		/// Casts to ExternalMembership before touching the list, so any other type throws
		/// InvalidCastException with the list unchanged.
		/// </summary>
		void IList.Remove(object value)
		{
			int index = innerList.IndexOf( value );
			((ExternalMembership) value).ClubManagerDataChanged -= new ExternalMembership.ClubDataChangedEventHandler( ChildDataHasChanged );
			innerList.Remove( value);
			this.OnRemoveComplete( index, value);
			DataHasChanged();
		}
		bool IList.Contains(object value)
		{
			return innerList.Contains( value );
		}
		/// <summary>
		/// Unsubscribes from every item before emptying the list, then reports a single Reset
		/// rather than one deletion per item.
		/// </summary>
		public void Clear()
		{
			foreach (ExternalMembership externalMembership in innerList)
				externalMembership.ClubManagerDataChanged -= new ExternalMembership.ClubDataChangedEventHandler( ChildDataHasChanged );
			innerList.Clear();
			this.OnClearComplete();
			DataHasChanged();
		}
		int IList.IndexOf(object value)
		{
			return innerList.IndexOf( value );
		}
		

		public bool IsFixedSize { 
			get {
				return innerList.IsFixedSize;
			}
		}
		 
		public bool IsSynchronized { 
			get {
				return innerList.IsSynchronized ;;
			}
		}
		 
		public int Count { 
			get {
				return innerList.Count;
			}
		}
		void ICollection.CopyTo(Array array, int index)
		{
			innerList.CopyTo(array, index);
		}

		public object SyncRoot { 
			get {
				return innerList.SyncRoot;
			}
		}
		public IEnumerator GetEnumerator()
		{
			return innerList.GetEnumerator();
		}

		#region ISerializable Implementation
		/// <summary>
		/// Writes only the version and the items; events and bound listeners are not saved.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("classVersion", classVersion ); 
			info.AddValue("innerList", innerList ); 
		}
		protected ExternalMembershipsExtendedCollection ( SerializationInfo si, StreamingContext sc)
		{
			// An empty SerializationInfo is read as an empty list, so no keys are looked up.
			if (si.MemberCount == 0 )
				innerList = new ArrayList(); 
			else 
			{
				int version = si.GetInt32(  "classVersion");
				innerList = (ArrayList) si.GetValue("innerList", typeof( ArrayList ) ); 
			}
			
		}


		#endregion
		/// <summary>
		/// Wraps the given ArrayList without copying it, so later changes to that list show here;
		/// no item events are hooked.
		/// </summary>
		public ExternalMembershipsExtendedCollection( ArrayList innerList)
		{
			this.innerList = innerList; 
		}
		#endregion
	}
}
