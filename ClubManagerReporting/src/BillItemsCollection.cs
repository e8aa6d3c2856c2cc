/*
 * Holds bill line items and exposes them to Windows Forms data binding. Each BillItem carries a
 * description, a quantity, a full and a discounted per-unit fee, and two filter collections that
 * decide which members, and which of their child members, the item applies to. BillItemsCollection
 * is a typed list built on CollectionBase that also carries a discount date. It raises
 * IBindingList.ListChanged when items are added, removed or the list is cleared, so bound controls
 * can refresh. Binding may edit and remove rows but may not create them, and sorting, searching
 * and indexes are not offered.
 */
using System;
using System.Collections;
using System.ComponentModel;
using ClubManagerData.Filters;

namespace ClubManagerReporting
{
	/// <summary>
	/// BillItem class holds all information return for a BillItem of a report
	/// </summary>
	public class BillItem
	{
		private string description;
		private int quantity;
		private double fee;

		private double discountFee;
		/// <summary>
		/// IntermediateXmlCreator calls IsMemberValid on this for every member, so it must be set
		/// for an item to be written.
		/// </summary>
		private MemberFiltersCollection memberFiltersCollection; 
		/// <summary>
		/// May be null: when null the item yields one bill line per matching member, otherwise one
		/// line per matching child member of that member.
		/// </summary>
		private ChildMemberFiltersCollection childMemberFiltersCollection;

		public BillItem(string description, int quantity, double fee, double discountFee, MemberFiltersCollection memberFiltersCollection, ChildMemberFiltersCollection childMemberFiltersCollection)
		{
			this.description = description;
			this.quantity = quantity;
			this.fee = fee;
			this.discountFee = discountFee;
			this.memberFiltersCollection = memberFiltersCollection;
			this.childMemberFiltersCollection = childMemberFiltersCollection;
		}

		public string Description
		{
			get{return description;}
			set{description = value;}
		}

		public int Quantity
		{
			get{return quantity;}
			set{quantity = value;}
		}

		public double Fee
		{
			get{return fee;}
			set{fee = value;}
		}

		public double DiscountFee
		{
			get{return discountFee;}
			set{discountFee = value;}
		}

		/// <summary>
		/// Computed on each read, so it follows later changes to either value; e.g. a discount fee
		/// of 12.5 with quantity 3 gives 37.5.
		/// </summary>
		public double DiscountFeeTotal
		{
			get{return discountFee*quantity;}
		}

		/// <summary>
		/// Full per-unit fee times quantity, e.g. fee 20 and quantity 3 give 60.
		/// </summary>
		public double TotalFee
		{
			get{return fee * quantity;}
		}

		public MemberFiltersCollection MemberFilters
		{
			get
			{
				return memberFiltersCollection;
			}
		}

		public ChildMemberFiltersCollection ChildMemberFilters
		{
			get
			{
				return childMemberFiltersCollection;
			}
		}

	}

	public class BillItemsCollection : CollectionBase , IBindingList
	{
		/// <summary>
		/// Clear removes items without per-item events, so a single Reset with index -1 tells
		/// listeners to reread the whole list; the same args instance is reused on every clear.
		/// </summary>
		protected override void OnClearComplete()
		{
			OnListChanged(resetEvent);
		}

		/// <summary>
		/// Runs after the item is in place, so index is its final position and listeners can read
		/// the item there.
		/// </summary>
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
		}
 
		#region Events 

		// Implements IBindingList.
		[NonSerialized]
		private ListChangedEventHandler onListChanged;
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
		/// The null check is needed because with no subscribers the delegate field is null and
		/// invoking it would throw.
		/// </summary>
		protected virtual void OnListChanged(ListChangedEventArgs ev) 
		{
			if (onListChanged != null)
				onListChanged(this, ev);
		}

		// Used by OnClearComplete.
		[NonSerialized]
		private ListChangedEventArgs resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);

		#endregion


		public BillItemsCollection(DateTime discountDate)
		{
			this.discountDate = discountDate;
		}
	
		#region Private properties and methods...
		private DateTime discountDate;

		/// <summary>
		/// Written into the XML as a discount-date element ahead of the items of this collection.
		/// </summary>
		public DateTime DiscountDate
		{
			get{return discountDate;}
			set{discountDate = value;}
		}


		/// <summary>
		/// Returns the index the item was placed at; the typed methods all go through List, so the
		/// On...Complete hooks above run for them.
		/// </summary>
		public int Add(BillItem billItem)
		{
			return List.Add(billItem);
		}

		public void Insert(int index, BillItem billItem)
		{
			List.Insert(index, billItem);
		}

		public void Remove(BillItem billItem)
		{
			List.Remove(billItem);
		}

		public bool Contains(BillItem billItem)
		{
			return List.Contains(billItem);
		}

		public int IndexOf(BillItem billItem)
		{
			return List.IndexOf(billItem);
		}

		public void CopyTo(BillItem[] array, int index)
		{
			((ICollection)List).CopyTo(array, index);
		}


		public BillItem this[int index]
		{
			get
			{
				return ((BillItem)List[index]);
			}
			set
			{
				List[index] = value;
			}
		}
		#endregion

		#region IBindingList Members

		/// <summary>
		/// Matches AllowNew returning false: a bound grid may edit cells and delete rows but may
		/// not append new ones.
		/// </summary>
		public object AddNew()
		{
			throw new NotSupportedException();          
		}

		bool IBindingList.AllowEdit
		{
			get { return true; }
		}

		bool IBindingList.AllowNew
		{
			get { return false; }
		}

		bool IBindingList.AllowRemove
		{
			get { return true; }
		}

		bool IBindingList.IsSorted
		{
			get{throw new NotSupportedException();}           
		}

		bool System.ComponentModel.IBindingList.SupportsChangeNotification
		{
			get{return true;}
		}

		bool System.ComponentModel.IBindingList.SupportsSearching
		{
			get{return false;}
		}

		bool  System.ComponentModel.IBindingList.SupportsSorting
		{
			get{return false;}
		}

		ListSortDirection  System.ComponentModel.IBindingList.SortDirection
		{
			get{throw new NotSupportedException();}
		}

		PropertyDescriptor  System.ComponentModel.IBindingList.SortProperty
		{
			get{			
				throw new NotSupportedException();}
		}

		void  System.ComponentModel.IBindingList.AddIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		void  System.ComponentModel.IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotSupportedException();										
		}

		int  System.ComponentModel.IBindingList.Find(PropertyDescriptor property, object key)
		{
			throw new NotSupportedException();	
		}

		void  System.ComponentModel.IBindingList.RemoveIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		void  System.ComponentModel.IBindingList.RemoveSort()
		{
			throw new NotSupportedException();
		}
		#endregion
	}
}
