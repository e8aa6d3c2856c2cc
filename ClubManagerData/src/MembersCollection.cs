using System;
using System.Collections;

namespace ClubManagerData
{
	[Serializable] public class MembersCollection : System.Collections.CollectionBase
	{
		#region Constructors and Destructors

		public MembersCollection()
		{
		}

		#endregion

		#region Public Methods and Properties

		public int Add(Member member)
		{
			return this.List.Add(member);
		}
		
		public void Insert(int index, Member member)
		{
			this.List.Insert(index, member);
		}
		
		public void Remove(Member member)
		{
			this.List.Remove(member);
		}
		
		public bool Contains (Member member)
		{
			return this.List.Contains(member);
		}
		
		public int IndexOf(Member member)
		{
			return this.List.IndexOf(member);
		}
		
		public void CopyTo(Member[] array, int index)
		{
			this.List.CopyTo(array, index);
		}


		/// <summary>
		/// Access to the elements of the collection by the indexes
		/// </summary>
		public Member this[int index]
		{
			get {  return (Member)(this.List[index]);      }
			set {  this.List[index]= value;       }    
		}
		// List of all inner objects
		public System.Collections.ArrayList InnerList
		{
			get
			{
				// Changes made through this list, including Sort, bypass the CollectionBase hooks.
				return base.InnerList;
			}
		}

		// Sorts the list by surname of preferred name
		public void Sort(string fieldToSortBy)
		{
			// Matching is exact and case-sensitive. Any other value, including null, sorts by
			// surname.
			switch (fieldToSortBy)
			{
				case "FirstName":
					MembersCollectionComparerFirstName firstNameComparer = new MembersCollectionComparerFirstName();
					// ArrayList.Sort is not stable, so members the comparer ranks equal may change
					// their relative order.
					base.InnerList.Sort(firstNameComparer); // Sort using specified comparer
					break;
				default:
					MembersCollectionComparerSurname surnameComparer = new MembersCollectionComparerSurname();
					base.InnerList.Sort(surnameComparer); // Sort using specified comparer
					break;
			}
		}
		#endregion
	}

	public class MembersCollectionComparerSurname : IComparer
	{
		#region Constructors and destructors
		
		public MembersCollectionComparerSurname()
		{
		}

		#endregion

		#region IComparer Members

		/// <summary>
		/// Both arguments must be Member instances with a non-null Name, and the first must have a
		/// non-null Surname; otherwise this throws.
		/// </summary>
		public int Compare(object x, object y)
		{
			// Two Members are sorted surame and preferred name.
			Member memberX = (Member) x;
			Member memberY = (Member) y;

			// First compare surnames
			int surnameComparison = memberX.Name.Surname.CompareTo(memberY.Name.Surname);
			// Surnames compare culture-sensitively. Ties fall back to PreferredName, which uses
			// the first name when none is set, so "Ann Lee" sorts before "Bob Lee".
			if (surnameComparison != 0)
			{
				return surnameComparison;
			}

			// If we end up here the surnames were identical
			return memberX.Name.PreferredName.CompareTo(memberY.Name.PreferredName);
		}

		#endregion
	}
}
