/*
 * Holds MemberInformation key/value pairs in a CollectionBase and reports every change made
 * through List as an IBindingList ListChanged event, using CollectionBase's insert, remove, set
 * and clear completion hooks. Lookups by key scan the list in order and act on the first item
 * whose key matches. The handler and the reset arguments are not serialized, so a deserialized
 * collection starts with no listeners. Sorting, searching and indexing members throw
 * NotSupportedException.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace ClubManagerData
{
	// This is a collection of MemberInformation names
	[Serializable] public class MemberInformationCollection : System.Collections.CollectionBase, System.ComponentModel.IBindingList
	{
		#region Constructors and Destructors

		public MemberInformationCollection()
		{
		}

		#endregion

		#region Public Methods and Properties

		// List of all inner objects
		public System.Collections.ArrayList InnerList
		{
			// Changes made straight to this ArrayList skip CollectionBase's hooks, so they raise
			// no ListChanged event.
			get
			{
				return base.InnerList;
			}
		}

		public int Add(MemberInformation memberInformation)
		{
			return this.List.Add(memberInformation);
		}
		
		public void Insert(int index, MemberInformation memberInformation)
		{
			this.List.Insert(index, memberInformation);
		}
		
		public void Remove(MemberInformation memberInformation)
		{
			this.List.Remove(memberInformation);
		}
		
		public bool Contains (MemberInformation memberInformation)
		{
			return this.List.Contains(memberInformation);
		}

		/// <summary>
		/// Uses string ==, so the match is ordinal and case-sensitive; a null key matches items
		/// whose key is null.
		/// </summary>
		public bool Contains (string informationKey)
		{
			foreach (MemberInformation memberInfo in this.List)
			{
				if (memberInfo.InformationKey == informationKey)
				{
					return true;
				}
			}

			return false;
		}
		
		public int IndexOf(MemberInformation memberInformation)
		{
			return this.List.IndexOf(memberInformation);
		}
		
		public void CopyTo(MemberInformation[] array, int index)
		{
			this.List.CopyTo(array, index);
		}


		/// <summary>
		/// Access to the elements of the collection by the indexes
		/// </summary>
		public MemberInformation this[int index]
		{
			get {  return (MemberInformation)(this.List[index]);      }
			set {  this.List[index]= value;       }    
		}

		/// <summary>
		/// The getter returns null both for a missing key and for a key whose stored value is null.
		/// </summary>
		public string this[string key]
		{
			get 
			{
				foreach (MemberInformation memberInfo in this.List)
				{
					if (memberInfo.InformationKey == key)
					{
						return memberInfo.InformationValue;
					}
				}

				return null;
			}
			// An existing key is updated in place on the item, so no ListChanged fires; only a new
			// key, appended through List.Add, raises ItemAdded at the end index.
			set 
			{
				foreach (MemberInformation memberInfo in this.List)
				{
					if (memberInfo.InformationKey == key)
					{
						memberInfo.InformationValue = value;
						return;
					}
				}
				this.List.Add(new MemberInformation(key, value));
			}
		}
		#endregion

		#region Event Handling

		/// <summary>
		/// Excluded from serialization so that subscribers such as bound controls are not written
		/// out with the data.
		/// </summary>
		[NonSerialized] 
		private System.ComponentModel.ListChangedEventHandler onListChanged;
		public event System.ComponentModel.ListChangedEventHandler ListChanged 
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
		protected virtual void OnListChanged(System.ComponentModel.ListChangedEventArgs ev) 
		{             
			if (onListChanged != null) 
			 {
				onListChanged(this, ev);
			 }
		}		

		[NonSerialized] 
		private System.ComponentModel.ListChangedEventArgs resetEvent =  new System.ComponentModel.ListChangedEventArgs(ListChangedType.Reset, -1);

		#endregion
		
				#region IBindingList Members

		/// <summary>
		/// List.Add triggers OnInsertComplete, so binding clients see ItemAdded for the new item
		/// with an empty key and value.
		/// </summary>
		public object AddNew() 
		{             
			MemberInformation newInformation = new MemberInformation("","");
			this.List.Add(newInformation); 
            
			return newInformation; 
		} 

		bool IBindingList.AllowEdit {get {return true;}}
		bool IBindingList.AllowNew {get {return false;}}
		bool IBindingList.AllowRemove {get {return true;}}
		bool IBindingList.SupportsChangeNotification {get {return true;}}
		bool IBindingList.SupportsSearching {get {return false;}}
		bool IBindingList.SupportsSorting {get {return false;}}


		/// <summary>
		/// Because resetEvent is NonSerialized, it comes back null after deserialization and is
		/// rebuilt here before the Reset notice is sent.
		/// </summary>
		protected override void OnClearComplete()
		{
			if (resetEvent == null)
				resetEvent = new ListChangedEventArgs(ListChangedType.Reset, -1);
			OnListChanged(resetEvent);
		}
        
		/// <summary>
		/// The index is where the item landed, e.g. Insert(2, x) reports ItemAdded at 2.
		/// </summary>
		protected override void OnInsertComplete(int index, Object value) 
		{             
			ListChangedEventArgs ev = new ListChangedEventArgs(ListChangedType.ItemAdded, index);
			OnListChanged(ev); 
		} 
        
		protected override void OnRemoveComplete(int index, Object value) 
		{ 
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index)); 
		} 
        
		/// <summary>
		/// Replacing an item by index is reported as ItemChanged at that index, not as a delete
		/// followed by an add.
		/// </summary>
		protected override void OnSetComplete(int index, Object oldValue, Object newValue) 
		{
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		} 

		/// <summary>
		/// These sort members throw instead of returning defaults because SupportsSorting reports
		/// false.
		/// </summary>
		bool IBindingList.IsSorted { get{throw new NotSupportedException();} } 
		ListSortDirection IBindingList.SortDirection { get{throw new NotSupportedException();} } 
		PropertyDescriptor IBindingList.SortProperty { get{throw new NotSupportedException();} } 
        
		void IBindingList.AddIndex(PropertyDescriptor property) 
		{throw new NotSupportedException();} 
		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction) 
		{throw new NotSupportedException();} 
		int IBindingList.Find(PropertyDescriptor property, object key) 
		{throw new NotSupportedException();} 
        
		void IBindingList.RemoveIndex(PropertyDescriptor property) 
		{throw new NotSupportedException();} 
        
		void IBindingList.RemoveSort() 
		{throw new NotSupportedException();} 
        
		#endregion
	}
}
