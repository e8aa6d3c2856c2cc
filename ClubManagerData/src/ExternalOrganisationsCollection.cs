/*
 * Holds ExternalOrganisation objects in a CollectionBase and exposes them through IBindingList so
 * that bound controls hear about changes. Every add, insert, remove, replace or clear goes through
 * CollectionBase.List. The completion hooks of that list raise ListChanged with the matching
 * ListChangedType and index. Items can be looked up or replaced by OrganisationName, and Sort
 * orders them by name with ExternalOrganisationsCollectionNameComparer. Adding new rows, searching
 * and the IBindingList sorting members are not supported.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace ClubManagerData {
	[Serializable]
	public class ExternalOrganisationsCollection : CollectionBase, IBindingList
	{
		/// <summary>
		/// Subscribers are left out of serialization, so a deserialized collection starts with no
		/// listeners.
		/// </summary>
		[field: NonSerialized] public event ListChangedEventHandler ListChanged;

		protected virtual void OnListChanged(ListChangedEventArgs ev)
		{
			if ( ListChanged != null )
			{
				ListChanged(this, ev);
			}
		}

		/// <summary>
		/// This field is not serialized, and default deserialization runs no constructor or field
		/// initializer, so it is null afterwards and OnClearComplete rebuilds it.
		/// </summary>
		[NonSerialized] ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);

		public ExternalOrganisationsCollection()
		{
		}

		/// <summary>
		/// Hides CollectionBase.InnerList with a public getter so callers can reach the raw
		/// ArrayList; changes made through it skip the On...Complete hooks and raise no
		/// ListChanged.
		/// </summary>
		public new ArrayList InnerList
		{
			get
			{
				return base.InnerList;
			}
		}

		public int Add(ExternalOrganisation externalOrganisation)
		{
			return List.Add( externalOrganisation );
		}

		public void Insert(int index, ExternalOrganisation externalOrganisation)
		{
			List.Insert(index, externalOrganisation);
		}

		public void Remove(ExternalOrganisation externalOrganisation)
		{
			List.Remove(externalOrganisation);
		}

		public bool Contains(ExternalOrganisation externalOrganisation)
		{
			return List.Contains(externalOrganisation);
		}

		public int IndexOf(ExternalOrganisation externalOrganisation)
		{
			return List.IndexOf(externalOrganisation);
		}

		public void CopyTo(ExternalOrganisation[] array, int index)
		{
			List.CopyTo(array, index);
		}

		public ExternalOrganisation this[int index]
		{
			get
			{
				return (ExternalOrganisation) List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		/// <summary>
		/// Searches the list in order by OrganisationName. The getter returns the first match or
		/// null. The setter replaces the first matching item, raising ItemChanged at its index, or
		/// appends value when none matches, raising ItemAdded at the end.
		/// </summary>
		public ExternalOrganisation this[string organisationName]
		{
			get
			{
				foreach ( ExternalOrganisation o in List )
				{
					if ( o.OrganisationName == organisationName )
					{
						return o;
					}
				}
				return null;
			}
			set
			{
				for (int index = 0; index < List.Count; index++)
				{
					if (((ExternalOrganisation) List[index]).OrganisationName == organisationName )
					{
						List[index] = value;
						return;
					}
				}
				List.Add(value);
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
		/// Raised after Clear as a single Reset with index -1, which tells bound lists to reload
		/// everything.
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

		protected override void OnSetComplete(int index, object oldValue, object newValue)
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

		public void Sort( string fieldToSortBy )
		{
			ExternalOrganisationsCollectionNameComparer compareToUse = new ExternalOrganisationsCollectionNameComparer();
			// Sorts the underlying ArrayList directly, so the CollectionBase hooks do not run and
			// no ListChanged event is raised for the new order.
			base.InnerList.Sort( compareToUse );
		}
	}
}
