/*
 * Keeps membership types in a bindable list built on CollectionBase, whose completion hooks turn
 * adds, inserts, removals, replacements and clears into ListChanged events. Types can be found or
 * replaced by name as well as by index, and the list can be sorted by name. InnerList is exposed
 * publicly, and changes made straight through it skip those hooks.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace ClubManagerData
{
	/// <summary>
	/// Summary description for MembershipTypesCollection.
	/// </summary>
	[Serializable]
	public class MembershipTypesCollection: CollectionBase, IBindingList
	{
		[NonSerialized]
		private ListChangedEventHandler onListChanged;
		/// <summary>
		/// One reset event is reused for every Clear; a restored list loses this initializer, so it
		/// is null after deserializing until the next Clear makes it again.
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


		public MembershipTypesCollection()
		{
		}

		/// <summary>
		/// Hides the protected base property, so edits made through the returned list raise no
		/// ListChanged events.
		/// </summary>
		public new ArrayList InnerList
		{
			get
			{
				return base.InnerList;
			}
		}

		public int Add(MembershipType membershipType)
		{
			return base.List.Add(membershipType);
		}
		
		public void Insert(int index, MembershipType membershipType)
		{
			base.List.Insert(index, membershipType);
		}

		public void Remove(MembershipType membershipType)
		{
			base.List.Remove(membershipType);
		}

		public bool Contains(MembershipType membershipType)
		{
			return base.List.Contains(membershipType);
		}

		public int IndexOf(MembershipType membershipType)
		{
			return base.List.IndexOf(membershipType);
		}
		
		public void CopyTo(MembershipType[] array, int index)
		{
			((ICollection)base.List).CopyTo(array, index);
		}

		public MembershipType this[int index]
		{
			get
			{
				return (MembershipType)base.List[index];
			}
			set
			{
				base.List[index] = value;
			}
		}

		/// <summary>
		/// Lookup walks the list in order using ordinal, case-sensitive string equality. If two
		/// types share a name, only the first is found or replaced.
		/// </summary>
		public MembershipType this[string membershipTypeName]
		{
			get
			{
				foreach (MembershipType membershipType in List)
				{
					if (membershipType.MembershipTypeName == membershipTypeName)
					{
						return membershipType;
					}
				}
				// When no name matches, the getter returns null rather than throwing.
				return null;
			}
			set
			{
				for(int i = 0; i < List.Count; i++)
				{
					if (((MembershipType)List[i]).MembershipTypeName == membershipTypeName)
					{
						// Replacing through base.List makes OnSetComplete raise ItemChanged at
						// that index.
						base.List[i] = value;
						return;
					}
				}
				// Appending through base.List raises ItemAdded, so setting a name that is not
				// present grows the list by one.
				base.List.Add(value); //if none found - add
			}
		}
		
		/// <summary>
		/// Appends a type with an empty name, which raises ItemAdded, and returns it so the caller
		/// can fill it in.
		/// </summary>
		public object AddNew()
		{
			MembershipType membershipType = new MembershipType("");
			base.List.Add(membershipType);
			return membershipType;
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

		/// <summary>
		/// Unlike insert and remove, a replacement is reported as ItemChanged at the replaced
		/// position.
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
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

		/// <summary>
		/// Sorts InnerList in place by name with the comparer below. This bypasses the collection
		/// hooks, so no ListChanged event reports the new order.
		/// </summary>
		public void Sort(string fieldToSortBy)
		{
			MembershipTypesNameComparer comparer = new MembershipTypesNameComparer();
			base.InnerList.Sort(comparer);
		}
	}

	/// <summary>
	/// Orders membership types by name using String.CompareTo, which is culture-sensitive.
	/// </summary>
	public class MembershipTypesNameComparer : IComparer
	{
		public MembershipTypesNameComparer()
		{
		}
	
		/// <summary>
		/// Both arguments are cast to MembershipType. A null name on the first argument throws
		/// NullReferenceException, while a null second name sorts before any string. Example:
		/// "Adult" against "Junior" gives a negative result.
		/// </summary>
		public int Compare(object x, object y)
		{
			MembershipType membershipType1 = (MembershipType)x;
			MembershipType membershipType2 = (MembershipType)y;

			return membershipType1.MembershipTypeName.CompareTo(membershipType2.MembershipTypeName);
		}

	}

}
