/*
 * Keeps ExternalOrganisation objects in a private ArrayList and implements IBindingList, IList and
 * ISerializable by hand instead of deriving from CollectionBase. Each public mutator changes the
 * list first, then raises ListChanged with the affected index, then raises ClubManagerDataChanged
 * with this collection as the source. HookupChildEvents subscribes to the items' own
 * ClubManagerDataChanged events, so an edit inside any item is passed up through
 * ChildDataHasChanged as a change of the whole collection. Serialization stores a class version
 * and the ArrayList but no subscriptions, so HookupChildEvents must be called again after
 * deserialization.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ClubManagerData {
	[Serializable]
	public class ExternalOrganisationsExtendedCollection : IBindingList, ISerializable
	{
		/// <summary>
		/// The only storage; the ArrayList constructor shares a caller's list rather than copying
		/// it.
		/// </summary>
		ArrayList innerList;
		/// <summary>
		/// Written with every serialized instance; the deserializing constructor reads it back.
		/// </summary>
		private static int classVersion = 1;

		[field: NonSerialized] public event ListChangedEventHandler ListChanged;

		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if ( ListChanged != null )
			{
				ListChanged(this, ev);
			}
		}
		
		// Define the delegate.
		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e);

		// Define the event.
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;

		[NonSerialized] ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);

		public ExternalOrganisationsExtendedCollection()
		{
			innerList = new ArrayList();
		}

		/// <summary>
		/// Attaches only to the items present at the time of the call. Each call adds another
		/// handler, so calling it twice makes one item change raise ClubManagerDataChanged twice.
		/// </summary>
		public void HookupChildEvents()
		{
			foreach (ExternalOrganisation o in innerList)
			{
				o.ClubManagerDataChanged += new ExternalOrganisation.ClubDataChangedEventHandler(ChildDataHasChanged);
			}

		}
		
		public void ChildDataHasChanged(object sender, ClubManagerDataChangedEventArgs e )
		{
			DataHasChanged();
		}

		/// <summary>
		/// The event arguments name this collection, not the item that changed.
		/// </summary>
		private void DataHasChanged()
		{
			if (ClubManagerDataChanged != null)
			{				
				ClubManagerDataChanged(this, new ClubManagerDataChangedEventArgs(this));	
			}
		}

		public int Add(ExternalOrganisation externalOrganisation)
		{
			int returnval = innerList.Add( externalOrganisation );
			OnInsertComplete (returnval, externalOrganisation );
			DataHasChanged();
			return returnval;
		}

		public void Insert(int index, ExternalOrganisation externalOrganisation)
		{
			innerList.Insert(index, externalOrganisation);
			OnInsertComplete(index, externalOrganisation);
			DataHasChanged();
		}

		/// <summary>
		/// The index is taken before removal because ItemDeleted must report where the item was. An
		/// item that is not in the list leaves the collection unchanged and raises no event.
		/// </summary>
		public void Remove(ExternalOrganisation externalOrganisation)
		{
			int index = innerList.IndexOf(externalOrganisation);
			if (index == -1)
				return;
			innerList.Remove(externalOrganisation);
			OnRemoveComplete(index, externalOrganisation);
			DataHasChanged();
		}

		public bool Contains(ExternalOrganisation externalOrganisation)
		{
			return innerList.Contains(externalOrganisation);
		}

		public int IndexOf(ExternalOrganisation externalOrganisation)
		{
			return innerList.IndexOf(externalOrganisation);
		}

		public void CopyTo(ExternalOrganisation[] array, int index)
		{
			innerList.CopyTo(array, index);
		}

		public ExternalOrganisation this[int index]
		{
			get
			{
				return (ExternalOrganisation) innerList[index];
			}
			set
			{
				innerList[index] = value;
				// The old item is not passed, because OnSetComplete uses only the index.
				OnSetComplete(index, null, value);
				DataHasChanged();
			}
		}

		public ExternalOrganisation this[string organisationName]
		{
			get
			{
				foreach ( ExternalOrganisation o in innerList )
				{
					if ( o.OrganisationName == organisationName )
					{
						return o;
					}
				}
				return null;
			}
			// A match is replaced through the int indexer, so it raises ItemChanged and
			// ClubManagerDataChanged. With no match, value is appended and ItemAdded reports the
			// index that IndexOf finds for it.
			set
			{
				for (int index = 0; index < innerList.Count; index++)
				{
					if (((ExternalOrganisation) innerList[index]).OrganisationName == organisationName )
					{
						this[index] = value;
						return;
					}

				}
                innerList.Add(value);
				OnInsertComplete(innerList.IndexOf(value), value);
				DataHasChanged();
			}
		}

		#region IBindingList Members
		public object AddNew()
		{
            throw new NotSupportedException();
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
		#endregion

		/// <summary>
		/// resetEvent is set by the field initializer, which runs in every constructor here,
		/// including the deserializing one.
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
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		}
		
		#region IBindingList Members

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
		#endregion

		/// <summary>
		/// Orders innerList by OrganisationName; no ListChanged or ClubManagerDataChanged event is
		/// raised for the new order.
		/// </summary>
		public void Sort( string fieldToSortBy )
		{
			ExternalOrganisationsCollectionNameComparer compareToUse = new ExternalOrganisationsCollectionNameComparer();
			innerList.Sort( compareToUse );
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}
		object System.Collections.IList.this[int index]
		{
			get
			{
				return innerList[ index ];
			}
			set
			{
			}
		}
        /// <summary>
        /// Unlike Remove, this does not look up the item at index, so null goes to
        /// OnRemoveComplete, which uses only the index.
        /// </summary>
        public void RemoveAt(int index)
		{
            innerList.RemoveAt(index);
			OnRemoveComplete(index, null);
			DataHasChanged();
		}

		#region IList Members

		void System.Collections.IList.Insert(int index, object value)
		{
		}

		void System.Collections.IList.Remove(object value)
		{
			int index = innerList.IndexOf(value);
			innerList.Remove(value);
			OnRemoveComplete(index, value);
			DataHasChanged();
		}

		bool System.Collections.IList.Contains(object value)
		{
			return innerList.Contains(value);
		}

		/// <summary>
		/// Raises one Reset ListChanged and one ClubManagerDataChanged however many items were
		/// removed, even when the list was already empty.
		/// </summary>
		public void Clear() 
		{
			innerList.Clear();
			OnClearComplete();
			DataHasChanged();
		}

		int System.Collections.IList.IndexOf(object value)
		{
			return innerList.IndexOf(value);
		}

		int System.Collections.IList.Add(object value)
		{
			return 0;
		}

		public bool IsFixedSize
		{
			get
			{
				return innerList.IsFixedSize;
			}
		}

		#endregion

		#region ICollection Members

		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public int Count
		{
			get
			{
				return innerList.Count;
			}
		}

		void System.Collections.ICollection.CopyTo(Array array, int index)
		{
			innerList.CopyTo( array, index );
		}

		public object SyncRoot
		{
			get
			{
				return innerList.SyncRoot;
			}
		}

		#endregion

		#region IEnumerable Members

		public System.Collections.IEnumerator GetEnumerator()
		{
			return innerList.GetEnumerator();
		}

		#endregion

		#region ISerialisable members
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("classVersion", classVersion );
			info.AddValue("innerList", this.innerList );
		}

		/// <summary>
		/// A stream with no members yields an empty list. Otherwise the version is read and
		/// innerList is taken from the stored ArrayList.
		/// </summary>
		protected ExternalOrganisationsExtendedCollection(SerializationInfo si, StreamingContext sc)
		{
			System.Console.WriteLine("Serialised: " + si.MemberCount + "objects");
			if ( si.MemberCount == 0 )
			{
				this.innerList = new ArrayList();
				return;
			}
			int version = si.GetInt32("classVersion");
			this.innerList = (ArrayList) si.GetValue("innerList", typeof(ArrayList) );
		}
		#endregion

        // similar class to fix serialise problems
        public ExternalOrganisationsExtendedCollection(ArrayList innerList)
        {
            // Uses the given ArrayList as it is, so later changes through either reference are
            // seen by both; no events are raised and no item events are hooked.
            this.innerList = innerList;
        }
	}

}
