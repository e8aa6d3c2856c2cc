/*
 * Holds child-member filters as a bindable list and combines them as an AND: a child member is
 * valid only when every filter accepts it. Adds, inserts, removals and clears go through
 * CollectionBase, whose completion hooks raise ListChanged for listeners. Replacing an item by
 * index raises nothing. Sorting, searching and AddNew are not offered and throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace ClubManagerData.Filters
{

	public class ChildMemberFiltersCollection: CollectionBase, IBindingList
	{
		[NonSerialized]
		private ListChangedEventHandler onListChanged;
		/// <summary>
		/// One Reset args object, with index -1, is reused for every Clear instead of a new one
		/// being allocated each time.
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
			if (onListChanged != null)
				onListChanged(this, ev);
		}


		public ChildMemberFiltersCollection()
		{
		}

		public int Add(IChildMemberFilter childMemberFilter)
		{
			return base.List.Add(childMemberFilter);
		}
		
		public void Insert(int index, IChildMemberFilter childMemberFilter)
		{
			base.List.Insert(index, childMemberFilter);
		}

		public void Remove(IChildMemberFilter childMemberFilter)
		{
			base.List.Remove(childMemberFilter);
		}

		public bool Contains(IChildMemberFilter childMemberFilter)
		{
			return base.List.Contains(childMemberFilter);
		}

		public int IndexOf(IChildMemberFilter childMemberFilter)
		{
			return base.List.IndexOf(childMemberFilter);
		}
		
		public void CopyTo(IChildMemberFilter[] array, int index)
		{
			((ICollection)base.List).CopyTo(array, index);
		}


		public IChildMemberFilter this[int index]
		{
			get
			{
				return (IChildMemberFilter)base.List[index];
			}
			set
			{
				base.List[index] = value;
			}
		}
		
		/// <summary>
		/// Checks filters in list order and stops at the first rejection, so later filters are
		/// never called. An empty collection accepts every child member. Example: with two filters
		/// where the first rejects, the second is not run.
		/// </summary>
		public bool IsChildMemberValid(ChildMember childMember)
		{
			
			// process through each one calling the Filter function
			// - if false return false (no point checking the rest!)
			//   ise return true at the end.
			
			foreach (IChildMemberFilter childMemberFilter in base.InnerList)
			{
				if (!childMemberFilter.Filter(childMember))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Blank items cannot be added through binding; filters must be created first and passed to
		/// Add or Insert.
		/// </summary>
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
	
		protected override void OnClearComplete()
		{
			OnListChanged(resetEvent);
		}

		/// <summary>
		/// CollectionBase calls this after both Add and Insert, with the position the item now
		/// holds.
		/// </summary>
		protected override void OnInsertComplete(int index, object value)
		{
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, index));
		}

		/// <summary>
		/// The index is where the item sat before it was removed.
		/// </summary>
		protected override void OnRemoveComplete(int index, object value)
		{
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		/// <summary>
		/// Replacing a filter through the indexer ends here, so it raises no ListChanged
		/// notification.
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
		}

		//Not implemented features follow...
	
		bool IBindingList.IsSorted  
		{
			// Sorting and searching members throw NotSupportedException, matching SupportsSorting
			// and SupportsSearching returning false.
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

	}
}
