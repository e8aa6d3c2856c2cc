using System;
using System.Collections;
using System.ComponentModel;

namespace ClubManagerData
{
	// This is an extended version of the member information collection which supports Java serialisation. Use this if you need CRLF serialisation in your table
	[Serializable] public class MemberInformationExtendedCollection : IBindingList, System.Collections.IList, System.Collections.ICollection, System.Collections.IEnumerable, System.Runtime.Serialization.ISerializable
	{
		#region Constructors and Destructors
	
		public MemberInformationExtendedCollection()
		{
			innerList = new System.Collections.ArrayList();
		}

		#endregion

		// Hook up internal events
		public void HookupChildEvents()
		{
			// Attaches this collection to each child's change event. This is needed after the
			// ArrayList constructor or deserialisation, since neither attaches handlers. Calling
			// it twice attaches twice, and every child change is then reported twice.
			foreach(MemberInformation memberInfo in this.innerList)
			{
				memberInfo.ClubManagerDataChanged += new MemberInformation.ClubDataChangedEventHandler(this.ChildDataHasChanged);
			}
		}

		public void ChildDataHasChanged(object sender, ClubManagerDataChangedEventArgs e)
		{
			// Any child change is reported as a change of the whole collection, with this
			// collection as sender and event data.
			DataHasChanged();
		}

		#region Event handling for club manager data changed

		public delegate void ClubDataChangedEventHandler(object sender, ClubManagerDataChangedEventArgs e);

		// Event notificaion
		public virtual event ClubDataChangedEventHandler ClubManagerDataChanged;

		#endregion


		#region IList Members

		public int Add(MemberInformation memberInformation)
		{
			// The list is updated before notifying, so ListChanged and ClubManagerDataChanged
			// handlers already see the new item at returnVal.
			int returnVal = innerList.Add(memberInformation);

			OnInsertComplete(returnVal, memberInformation);
			DataHasChanged();

			// The subscription comes after both notifications, so changes a handler makes to the
			// new item during them are not forwarded.
			memberInformation.ClubManagerDataChanged += new MemberInformation.ClubDataChangedEventHandler(this.ChildDataHasChanged);

			return returnVal;
		}
		
		public void Insert(int index, MemberInformation memberInformation)
		{
			innerList.Insert(index, memberInformation);

			OnInsertComplete(index, memberInformation);
			DataHasChanged();

			memberInformation.ClubManagerDataChanged += new MemberInformation.ClubDataChangedEventHandler(this.ChildDataHasChanged);		
		}
		
		public void Remove(MemberInformation memberInformation)
		{
			// The index is taken before removing because afterwards the item can no longer be
			// found. It is the position reported with ItemDeleted.
			int index = innerList.IndexOf(memberInformation);
			if (index == -1)
				return;
			memberInformation.ClubManagerDataChanged -= new MemberInformation.ClubDataChangedEventHandler(this.ChildDataHasChanged);
			innerList.Remove(memberInformation);
			OnRemoveComplete(index, memberInformation);
			DataHasChanged();
		}
		
		public bool Contains (MemberInformation memberInformation)
		{
			return innerList.Contains(memberInformation);
		}

		public bool Contains (string informationKey)
		{
			foreach (MemberInformation memberInfo in innerList)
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
			return innerList.IndexOf(memberInformation);
		}
		
		public void CopyTo(MemberInformation[] array, int index)
		{
			innerList.CopyTo(array, index);
		}


		/// <summary>
		/// Access to the elements of the collection by the indexes
		/// </summary>
		public MemberInformation this[int index]
		{
			get {  return (MemberInformation)(innerList[index]);}
			set {  
					this[index].ClubManagerDataChanged -= new MemberInformation.ClubDataChangedEventHandler(this.ChildDataHasChanged);
				    innerList[index]= value;  
					OnSetComplete(index, null, value);
					DataHasChanged();

					value.ClubManagerDataChanged += new MemberInformation.ClubDataChangedEventHandler(this.ChildDataHasChanged);		

			}    
		}

		/// <summary>
		/// Lookup uses ordinal, case-sensitive key matching and stops at the first match, so later
		/// duplicates are never read or updated.
		/// </summary>
		public string this[string key]
		{
			get 
			{
				foreach (MemberInformation memberInfo in innerList)
				{
					if (memberInfo.InformationKey == key)
					{
						return memberInfo.InformationValue;
					}
				}

				// Null is returned both for a missing key and for a stored null value;
				// Contains(key) tells them apart.
				return null;
			}
			set 
			{
				foreach (MemberInformation memberInfo in innerList)
				{
					if (memberInfo.InformationKey == key)
					{
						// The existing entry is changed in place. Its own event reaches this
						// collection only if ChildDataHasChanged is subscribed to it.
						memberInfo.InformationValue = value;
						return;
					}
				}

				// A missing key appends a new entry, which is then announced and subscribed the
				// same way as in Add.
				int arrayIndex = innerList.Add(new MemberInformation(key, value));
				OnInsertComplete(arrayIndex, value);
				DataHasChanged();

				((MemberInformation) innerList[arrayIndex]).ClubManagerDataChanged += new MemberInformation.ClubDataChangedEventHandler(this.ChildDataHasChanged);		
			}
		}
		#endregion


		#region IBindingList Members

		public object AddNew() 
		{             
			throw new NotSupportedException();
		} 

		bool IBindingList.AllowEdit {get {return true;}}
		bool IBindingList.AllowNew {get {return false;}}
		bool IBindingList.AllowRemove {get {return true;}}
		bool IBindingList.SupportsChangeNotification {get {return true;}}
		bool IBindingList.SupportsSearching {get {return false;}}
		bool IBindingList.SupportsSorting {get {return false;}}


		protected void OnClearComplete()
		{
			OnListChanged(resetEvent);
		}
        
		protected void OnInsertComplete(int index, object value) 
		{             
			ListChangedEventArgs ev = new ListChangedEventArgs(ListChangedType.ItemAdded, index);
			OnListChanged(ev); 
		} 
        
		protected void OnRemoveComplete(int index, object value) 
		{ 
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index)); 
		} 
        
		protected void OnSetComplete(int index, object oldValue, object newValue) 
		{ 
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index));
		} 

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
        
		// Represents the event that is raised when the underlying list changes. 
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
		protected virtual void OnListChanged(ListChangedEventArgs ev) 
		{             
			if (onListChanged != null) 
			{
				onListChanged(this, ev);
			}
		}		

		[NonSerialized] 
		private ListChangedEventArgs resetEvent =  
			new ListChangedEventArgs(ListChangedType.Reset, -1);

		#endregion

		#region IList Members


		public bool IsReadOnly
		{
			get
			{
				return innerList.IsReadOnly;
			}
		}

		object IList.this[int index]
		{
			get
			{
				return innerList[index];
			}
			// Untyped writes are refused here and in IList.Add and IList.Insert, so every element
			// arrives through the typed methods that subscribe to its change event.
			set
			{
				 throw new NotSupportedException();
			}
		}

		//
		// Summary:
		//     Removes the System.Collections.IList item at the specified index.
		//
		// Parameters:
		//   index:
		//     The zero-based index of the item to remove.
		//
		// Exceptions:
		//   System.ArgumentOutOfRangeException:
		//     index is not a valid index in the System.Collections.IList.
		//
		//   System.NotSupportedException:
		//     The System.Collections.IList is read-only -or- The System.Collections.IList has
		//     a fixed size.
		public void RemoveAt(int index)
		{
			this[index].ClubManagerDataChanged -= new MemberInformation.ClubDataChangedEventHandler(this.ChildDataHasChanged);
			innerList.RemoveAt(index);
			// The removed item is not passed on, so listeners get only the old index.
			OnRemoveComplete(index, null);
			DataHasChanged();
		}

		//
		// Summary:
		//     Inserts an item to the System.Collections.IList at the specified index.
		//
		// Parameters:
		//   index:
		//     The zero-based index at which value should be inserted.
		//
		//   value:
		//     The System.Object to insert into the System.Collections.IList.
		//
		// Exceptions:
		//   System.ArgumentOutOfRangeException:
		//     index is not a valid index in the System.Collections.IList.
		//
		//   System.NotSupportedException:
		//     The System.Collections.IList is read-only -or- The System.Collections.IList has
		//     a fixed size.-or-The System.Collections.IList is read-only.-or- The System.Collections.IList
		//     has a fixed size.
		void IList.Insert(int index, object value)
		{
			throw new NotSupportedException();
		}

		//
		// Summary:
		//     Removes the first occurrence of a specific object from the System.Collections.IList.
		//
		// Parameters:
		//   value:
		//     The System.Object to remove from the System.Collections.IList.
		//
		// Exceptions:
		//   System.ArgumentException:
		//     The System.Collections.IList is a fixed size.
		//
		//   System.NotSupportedException:
		//     The System.Collections.IList is read-only -or- The System.Collections.IList has
		//     a fixed size.
		void IList.Remove(object value)
		{
			int index = innerList.IndexOf(value);
			((MemberInformation) value).ClubManagerDataChanged -= new MemberInformation.ClubDataChangedEventHandler(this.ChildDataHasChanged);
			innerList.Remove(value);
			OnRemoveComplete(index, value);
			DataHasChanged();
		}

		//
		// Summary:
		//     Determines whether the System.Collections.IList contains a specific value.
		//
		// Parameters:
		//   value:
		//     The System.Object to locate in the System.Collections.IList.
		//
		// Returns:
		//     true if the System.Object is found in the System.Collections.IList; otherwise,
		//     false.
		bool IList.Contains(object value)
		{
			return innerList.Contains(value);
		}

		//
		// Summary:
		//     Removes all items from the System.Collections.IList.
		//
		// Exceptions:
		//   System.NotSupportedException:
		//     The System.Collections.IList is read-only.
		public void Clear()
		{
			// Bindings receive a single Reset rather than one ItemDeleted per element.
			foreach (MemberInformation memberInfo in innerList)
				memberInfo.ClubManagerDataChanged -= new MemberInformation.ClubDataChangedEventHandler(this.ChildDataHasChanged);
			innerList.Clear();
			OnClearComplete();
			DataHasChanged();
		}

		//
		// Summary:
		//     Determines the index of a specific item in the System.Collections.IList.
		//
		// Parameters:
		//   value:
		//     The System.Object to locate in the System.Collections.IList.
		//
		// Returns:
		//     The index of value if found in the list; otherwise, -1.
		int IList.IndexOf(object value)
		{
			return innerList.IndexOf(value);
		}

		//
		// Summary:
		//     Adds an item to the System.Collections.IList.
		//
		// Parameters:
		//   value:
		//     The System.Object to add to the System.Collections.IList.
		//
		// Returns:
		//     The position into which the new element was inserted.
		//
		// Exceptions:
		//   System.NotSupportedException:
		//     The System.Collections.IList is read-only -or- The System.Collections.IList has
		//     a fixed size.
		int IList.Add(object value)
		{
			 throw new NotSupportedException();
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
				return innerList.IsSynchronized; 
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
			innerList.CopyTo(array, index);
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

		#region Private Methods

		private void DataHasChanged()
		{
			if (ClubManagerDataChanged != null)
			{
				ClubManagerDataChanged(this, new ClubManagerDataChangedEventArgs(this));
			}
			
		}

		#endregion
		
		#region Private Members

		private System.Collections.ArrayList innerList;
		
		#endregion

		#region Custom serialisation code to work around Mono Serialisation Bug

		// To manage versions
		private static int classVersion = 1;
		
		// Interface method
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context)
		{
			// The whole ArrayList is stored as one value. Child handlers and ListChanged listeners
			// are not part of it.
			info.AddValue("classVersion",MemberInformationExtendedCollection.classVersion);
			info.AddValue("innerList", this.innerList);
		}
		
		// The constructor used for serialisation
		protected MemberInformationExtendedCollection (System.Runtime.Serialization.SerializationInfo si,System.Runtime.Serialization.StreamingContext sc)
		{
			Console.WriteLine("Serialised: " + si.MemberCount + "objects");
			// An empty stream yields an empty collection instead of failing on the missing names.
			if (si.MemberCount == 0)
			{
				innerList = new ArrayList();
			}
			else
			{
				// When any value is present, classVersion must be among them or GetInt32 throws.
				int version = si.GetInt32("classVersion");

				// No need to handle different versions for now
				this.innerList = (ArrayList) si.GetValue("innerList",typeof(ArrayList));
			}
		}
		
		// Used to deserialise on the client
		public MemberInformationExtendedCollection (System.Collections.ArrayList innerList)
		{
			// The caller's list is used directly, not copied, so later changes through the
			// caller's reference raise no events here. No child handlers are attached until
			// HookupChildEvents is called.
			this.innerList = innerList;
		}		     
		#endregion
 
	}
}
