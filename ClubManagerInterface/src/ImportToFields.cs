/*
 * Turns one CSV cell into one member field: each class below implements IImportTo by writing the
 * given string into a single field of the given Member, and its ToString supplies the name the
 * class is listed under. Text fields take the cell as it stands, while dates, membership types and
 * financial details are converted or looked up first and may leave the member unchanged. The
 * mailing-address classes create the member's mailing address when it has none, so the first
 * mailing column imported for a member creates it and later mailing columns write into that same
 * address. Only the member-information class reads the ImportField it is given; the rest use just
 * the value.
 */
using System;
using ClubManagerData;

namespace ClubManagerInterface
{
	// The member fields a CSV column can be imported into, in the order ImportMemberData lists them.
	// Dates are read with the machine's culture; a value that is no date leaves the field as it was.

	public class ImportToFirstName : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			// The cell text is stored as given, so an empty cell overwrites the field with empty
			// text rather than keeping the old value; every plain text setter in this file behaves
			// the same way.
			member.Name.FirstName = value;
		}

		public override string ToString()
		{
			return "First Name";
		}
	}

	public class ImportToPreferredName : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			member.Name.PreferredName = value;
		}

		public override string ToString()
		{
			return "Preferred Name";
		}
	}

	public class ImportToSurname : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			member.Name.Surname = value;
		}

		public override string ToString()
		{
			return "Surname";
		}
	}

	public class ImportToTitle : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			member.Name.Title = value;
		}

		public override string ToString()
		{
			return "Title";
		}
	}

	public class ImportToAddressStreet : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			member.Address.Street = value;
		}

		public override string ToString()
		{
			return "Address: Street";
		}
	}

	public class ImportToAddressStreet2 : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			member.Address.Street2 = value;
		}

		public override string ToString()
		{
			return "Address: Street 2";
		}
	}

	public class ImportToAddressSuburb : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			member.Address.Suburb = value;
		}

		public override string ToString()
		{
			return "Address: Suburb";
		}
	}

	public class ImportToAddressPostcode : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			member.Address.Postcode = value;
		}

		public override string ToString()
		{
			return "Address: Postcode";
		}
	}

	public class ImportToAddressState : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			member.Address.State = value;
		}

		public override string ToString()
		{
			return "Address: State";
		}
	}

	public class ImportToAddressCountry : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			member.Address.Country = value;
		}

		public override string ToString()
		{
			return "Address: Country";
		}
	}

	public class ImportToMailAddressStreet : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			// A member may have no mailing address, so one is added before the first write; the
			// five other mailing-address classes repeat this check, so the columns can be imported
			// in any order.
			if (member.MailingAddress == null)
				member.AddMailingAddress();
			member.MailingAddress.Street = value;
		}

		public override string ToString()
		{
			return "Mailing Address: Street";
		}
	}

	public class ImportToMailAddressStreet2 : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			if (member.MailingAddress == null)
				member.AddMailingAddress();
			member.MailingAddress.Street2 = value;
		}

		public override string ToString()
		{
			return "Mailing Address: Street 2";
		}
	}

	public class ImportToMailAddressSuburb : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			if (member.MailingAddress == null)
				member.AddMailingAddress();
			member.MailingAddress.Suburb = value;
		}

		public override string ToString()
		{
			return "Mailing Address: Suburb";
		}
	}

	public class ImportToMailAddressPostcode : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			if (member.MailingAddress == null)
				member.AddMailingAddress();
			member.MailingAddress.Postcode = value;
		}

		public override string ToString()
		{
			return "Mailing Address: Postcode";
		}
	}

	public class ImportToMailAddressState : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			if (member.MailingAddress == null)
				member.AddMailingAddress();
			member.MailingAddress.State = value;
		}

		public override string ToString()
		{
			return "Mailing Address: State";
		}
	}

	public class ImportToMailAddressCountry : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			if (member.MailingAddress == null)
				member.AddMailingAddress();
			member.MailingAddress.Country = value;
		}

		public override string ToString()
		{
			return "Mailing Address: Country";
		}
	}

	public class ImportToMemberDetailsDateJoined : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			DateTime date;
			if (DateTime.TryParse(value, out date))
				member.MembershipDetails.DateJoined = date;
		}

		public override string ToString()
		{
			return "Date Joined";
		}
	}

	public class ImportToMemberDetailsDob : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			DateTime date;
			if (DateTime.TryParse(value, out date))
				member.MembershipDetails.Dob = date;
		}

		public override string ToString()
		{
			return "Date of Birth";
		}
	}

	public class ImportToMemberDetailsMemberNumber : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			// Kept as text with no format check, so a number such as 007 keeps its leading zeros.
			member.MembershipDetails.MembershipNumber = value;
		}

		public override string ToString()
		{
			return "Membership Number";
		}
	}

	/// <summary>
	/// Looks the value up by name in the membership types it was built with; an unknown name
	/// leaves the member's type as it was.
	/// </summary>
	public class ImportToMemberDetailsMembershipType : IImportTo
	{
		/// <summary>
		/// Lookups use whatever this collection holds when importField runs; the constructor keeps
		/// the reference it was given and makes no copy.
		/// </summary>
		private MembershipTypesExtendedCollection membershipTypes;

		public ImportToMemberDetailsMembershipType(MembershipTypesExtendedCollection membershipTypes)
		{
			this.membershipTypes = membershipTypes;
		}

		public void importField(ImportField importField, string value, Member member)
		{
			// The cell text is used as the key, and a null result is taken to mean no type of that
			// name, in which case the member keeps its current type.
			MembershipType membershipType = membershipTypes[value];
			if (membershipType != null)
				member.MembershipDetails.MembershipType = membershipType;
		}

		public override string ToString()
		{
			return "Membership Type";
		}
	}

	public class ImportToFinancialDetailsPaidUntil : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			DateTime date;
			// A cell that is not a date is dropped before anything else happens, so no empty
			// financial detail is created for it.
			if (!DateTime.TryParse(value, out date))
				return;
			// The member's current detail is created on first use. If Paid Until comes first, the
			// detail is built with an empty receipt, which a later Receipt Number column then
			// fills in; if it comes second, it only overwrites the date. Either order ends with
			// one detail holding both values.
			if (member.FinancialDetails.CurrentDetail == null)
				member.FinancialDetails.CurrentDetail = new FinancialDetail(date, "");
			else
				member.FinancialDetails.CurrentDetail.PaidUntil = date;
		}

		public override string ToString()
		{
			return "Paid Until";
		}
	}

	public class ImportToFinancialDetailsReceiptNumber : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			// With no current detail yet, a new one is dated 1 January 1900 and carries the
			// receipt. A Paid Until column imported afterwards for the same member finds that
			// detail and replaces the date, so the 1900 date remains only when no valid Paid Until
			// value follows.
			if (member.FinancialDetails.CurrentDetail == null)
				member.FinancialDetails.CurrentDetail = new FinancialDetail(new DateTime(1900, 1, 1), value);
			else
				member.FinancialDetails.CurrentDetail.ReceiptNumber = value;
		}

		public override string ToString()
		{
			return "Receipt Number";
		}
	}

	public class ImportToMemberInformation : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			// The key is the column's header text, not its ToString name, so columns that share a
			// header text write to one key, and the value from the later column replaces the
			// earlier one.
			member.MemberInformation[importField.FieldName] = value;
		}

		public override string ToString()
		{
			return "Member Information";
		}
	}

	public class ImportToMemberDetailsMembershipNotes : IImportTo
	{
		public void importField(ImportField importField, string value, Member member)
		{
			member.MembershipDetails.MembershipNotes = value;
		}

		public override string ToString()
		{
			return "Membership Notes";
		}
	}

}
