/*
 * Keeps an ordered list of ExternalMembership objects and reports changes to bound controls such
 * as a DataGrid through ListChanged. The typed Add, Insert, Remove and indexer all go through
 * CollectionBase.List, whose completion hooks are overridden here to raise ItemAdded, ItemDeleted,
 * ItemChanged or Reset with the affected index. As a binding list it allows editing and removal,
 * but not new rows, searching or sorting.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace ClubManagerData {	
	/// <summary>
	/// Collection class for ExternalMembership objects.
	/// Supports a databindable (to DataGrid) collection of ExternalMemberships.
	/// </summary>
	[ Serializable ]
	public class ExternalMembershipsCollection : System.Collections.CollectionBase , IBindingList
	{
		/// <summary>
		/// Marked NonSerialized, so subscribers such as bound grids are not carried along with a
		/// serialized collection, and a deserialized one starts with no handlers.
		/// </summary>
		[ field: NonSerialized ] 
		public event ListChangedEventHandler ListChanged;
		
		/// <summary>
		/// Raises ListChanged with this collection as the sender, and does nothing when no handler
		/// is attached.
		/// </summary>
		protected virtual void OnListChanged( ListChangedEventArgs ev )
		{
			if ( ListChanged != null )
				ListChanged( this , ev );
		}

		/// <summary>
		/// Cached Reset arguments reused for every Clear; the index is -1 because a reset concerns
		/// no single row. Being NonSerialized, the field is null after deserialization.
		/// </summary>
		[ field: NonSerialized ] 
		private ListChangedEventArgs resetEvent = new ListChangedEventArgs( ListChangedType.Reset , -1 );

		#region Boilerplate IList implementation
		public ExternalMembershipsCollection() {}
				
		/// <summary>
		/// Hands out the base ArrayList itself; changes made through it skip the CollectionBase
		/// hooks below, so they raise no ListChanged event.
		/// </summary>
		public System.Collections.ArrayList InnerList
		{
			get
			{
				return ( base.InnerList );
			}
		}

		/// <summary>
		/// Returns the new item's index, so adding to a collection of 2 items returns 2; going
		/// through List triggers OnInsertComplete and so ItemAdded.
		/// </summary>
		public int Add( ExternalMembership externalMembership )
		{
			return( base.List.Add( externalMembership ) );
		}
		
		public void Insert( int index , ExternalMembership externalMembership )
		{
			base.List.Insert( index, externalMembership );
		}
		
		public void Remove( ExternalMembership externalMembership )
		{
			base.List.Remove( externalMembership );
		}
		
		public bool Contains( ExternalMembership externalMembership )
		{
			return( base.List.Contains( externalMembership ) );
		}
		
		public int IndexOf( ExternalMembership externalMembership )
		{
			return( base.List.IndexOf( externalMembership ) );
		}
		
		public void CopyTo( ExternalMembership[] array , int index )
		{
			( ( ICollection ) base.List ).CopyTo( ( Array ) array , index );
		}

		public ExternalMembership this[ int index ]
		{
			get { return( ( ExternalMembership ) base.List[ index ] ); }
			set { base.List[ index ] = value; }
		}
		#endregion

		#region IBindingList implementation
		/// <summary>
		/// Throws because AllowNew reports false, so bound grids should not offer a new row.
		/// </summary>
		public object AddNew()
		{
			throw new NotSupportedException();
		}

		bool System.ComponentModel.IBindingList.AllowEdit 
		{
			get 
			{
				return( true );
			}
		}

		bool System.ComponentModel.IBindingList.AllowNew 
		{
			get 
			{
				return( false );
			}
		}

		bool System.ComponentModel.IBindingList.AllowRemove 
		{
			get 
			{
				return( true );
			}
		}

		bool System.ComponentModel.IBindingList.SupportsChangeNotification 
		{
			get 
			{
				return( true );
			}
		}

		bool System.ComponentModel.IBindingList.SupportsSearching 
		{
			get 
			{
				return( false );
			}
		}

		bool System.ComponentModel.IBindingList.SupportsSorting 
		{
			get 
			{
				return( false );
			}
		}

		/// <summary>
		/// Recreates the cached arguments when deserialization left them null, then tells bindings
		/// to reload the whole list.
		/// </summary>
		protected override void OnClearComplete() 
		{
			if ( resetEvent == null )
				resetEvent = new ListChangedEventArgs( ListChangedType.Reset, -1 );
			this.OnListChanged( resetEvent );
		}
		
		protected override void OnInsertComplete( int index , object value )
		{
			this.OnListChanged( new ListChangedEventArgs( ListChangedType.ItemAdded , index ) );
		}
		
		protected override void OnRemoveComplete( int index , object value )
		{
			this.OnListChanged( new ListChangedEventArgs( ListChangedType.ItemDeleted , index ) );;
		}
		
		/// <summary>
		/// Replacing an item through the indexer reports ItemChanged at that index rather than a
		/// delete followed by an add.
		/// </summary>
		protected override void OnSetComplete( int index , object oldValue , object newValue )
		{
			this.OnListChanged( new ListChangedEventArgs( ListChangedType.ItemChanged , index ) );
		}

		/// <summary>
		/// Sort members throw instead of returning defaults, so callers must check SupportsSorting
		/// first.
		/// </summary>
		bool System.ComponentModel.IBindingList.IsSorted 
		{
			get 
			{
				throw new NotSupportedException();
			}
		}

		ListSortDirection System.ComponentModel.IBindingList.SortDirection 
		{
			get 
			{
				throw new NotSupportedException();
			}
		}

		PropertyDescriptor System.ComponentModel.IBindingList.SortProperty 
		{
			get 
			{
				throw new NotSupportedException();
			}
		}

		void System.ComponentModel.IBindingList.AddIndex( PropertyDescriptor property )
		{
			throw new NotSupportedException();
		}

		void System.ComponentModel.IBindingList.ApplySort( PropertyDescriptor property, ListSortDirection direction )
		{
			throw new NotSupportedException();
		}

		int System.ComponentModel.IBindingList.Find( PropertyDescriptor property, object key )
		{
			throw new NotSupportedException();
		}

		void System.ComponentModel.IBindingList.RemoveIndex( PropertyDescriptor property )
		{
			throw new NotSupportedException();
		}

		void System.ComponentModel.IBindingList.RemoveSort()
		{
			throw new NotSupportedException();
		}
		#endregion
	}
}
