/*
 * Holds the settings for a club's membership invoice: the header and title texts, flags for which
 * sections appear, lists of free-form, optional, office-use and card-type entries, the credit-card
 * wording, and the page size and margins. The public constructor fills defaults built around the
 * club name, and callers then change settings through the properties. Several lists have no setter
 * and are edited in place through their getters. Copy makes a duplicate whose lists can change
 * without touching this instance. The ISerializable pair writes every field under a named key
 * together with classVersion, reads back only the keys that the stored version carries, and fills
 * newer fields with defaults.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Collections;

namespace ClubManagerInterface
{
	/// <summary>
	/// With ISerializable also implemented, the formatter calls GetObjectData to write and the
	/// protected constructor to read, instead of copying fields itself.
	/// </summary>
	[Serializable]
	public class InvoiceDetails : ISerializable
	{
		/// <summary>
		/// Written with every saved object and tested by the reader against 2, 3, 4 and 5. Any new
		/// field needs this number raised and its read placed behind a check on the new value,
		/// because SerializationInfo throws SerializationException when a key is missing from older
		/// data.
		/// </summary>
		private static int classVersion = 5;
        /// <summary>
        /// These three constants feed both the public constructor and the pre-version-3 read path,
        /// so new objects and old data start with the same layout.
        /// </summary>
        public const double DEFAULT_MARGIN = 10;
        /// <summary>
        /// 297 by 210 matches the A4 sheet size in millimetres, which is why pageSize defaults to
        /// "A4" alongside them.
        /// </summary>
        public const double DEFAULT_HEIGHT = 297;
        public const double DEFAULT_WIDTH = 210;

		private string invoiceName;
		private Bitmap logo;
		private string headerText;
		private string invoiceTitle;
		private bool allowDiscount;
		private bool includeMembership;
		private bool includeAssets;
		private bool includeExternalMembership;
		private bool includeRequiredFreeFormInvoiceItems;
		private ArrayList freeFormRequiredInvoiceItems;
		private string requiredItemsSubText;
		private bool includeOptionalItems;
		private bool includeOptionalExternalMembership;
		private ArrayList optionalExternalMembershipMappings;
		private bool includeOptionalFreeFormInvoiceItems;
		private ArrayList freeFormOptionalInvoiceItems;
		private string optionalItemsSubText;
		private string optionalItemsPreText;
		private bool showMemberInformation;
		private string memberInformationHeaderText;
		private string memberInformationFooterText;
		private string returnText;
		private bool showOfficeUseTable;
		private string officeUseHeader;
		/// <summary>
		/// Starts with three labels in the constructor, and the same three are rebuilt when version
		/// 1 data is read.
		/// </summary>
		private ArrayList officeUseItems;
		private bool acceptCreditCards;
		private string creditCardPaymentPreText;
		private string creditCardPaymentHeader;
		private ArrayList cardTypesOptions;
		private string creditCardPaymentText;
		/// <summary>
		/// pageSize, presetPageSize, width and height are always assigned together: by the
		/// constructor, by the version 3 read block, or by its defaults.
		/// </summary>
		private string pageSize;
		private bool presetPageSize;
		private double width;
		private double height;
		private double marginLeft;
		private double marginRight;
		private double marginTop;
		private double marginBottom;

		/// <summary>
		/// The club name is spliced into headerText and the two credit-card texts.
		/// includeRequiredFreeFormInvoiceItems and includeOptionalFreeFormInvoiceItems are not
		/// assigned, so they start false. officeUseHeader is not assigned either, so it starts
		/// null.
		/// </summary>
		public InvoiceDetails(string clubName)
		{
			invoiceName = "";
			logo = null;
			headerText = clubName;
			invoiceTitle = "Membership Fees";
			allowDiscount = true;
			includeMembership = true;
			includeAssets = true;
			includeExternalMembership = true;
			freeFormRequiredInvoiceItems = new ArrayList();
			requiredItemsSubText = "";
			includeOptionalItems = false;
			includeOptionalExternalMembership = false;
			optionalExternalMembershipMappings = new ArrayList();
			freeFormOptionalInvoiceItems = new ArrayList();
			optionalItemsSubText = "";
			optionalItemsPreText = "Optional Membership Items";
			showMemberInformation = true;
			memberInformationHeaderText = "Please check & update the following information:";
			memberInformationFooterText = "";
			returnText = "";
			showOfficeUseTable = true;
			officeUseItems = new ArrayList();
			officeUseItems.Add("Date Received");
			officeUseItems.Add("Amount Received");
			officeUseItems.Add("Receipt Number");
			acceptCreditCards = true;
			// Plain concatenation with no separator, so a club name of "Rivertown Rowing" gives
			// "Make all cheques payable Rivertown Rowing".
			creditCardPaymentPreText = "Make all cheques payable " + clubName;
			creditCardPaymentHeader = "Authorisation for Credit Card Payment";
			cardTypesOptions = new ArrayList();
			cardTypesOptions.Add("Visa");
			cardTypesOptions.Add("Mastercard");
			cardTypesOptions.Add("American Express");
			creditCardPaymentText = "I authorise " + clubName + " to charge my card for $______";
            marginTop = DEFAULT_MARGIN;
            marginBottom = DEFAULT_MARGIN;
            marginLeft = DEFAULT_MARGIN;
            marginRight = DEFAULT_MARGIN;
            width = DEFAULT_WIDTH;
            height = DEFAULT_HEIGHT;
            presetPageSize = true;
            pageSize = "A4";
		}

		#region "Public properties"

		public string InvoiceName
		{
			get
			{
				return invoiceName;
			}
			set
			{
				invoiceName = value;
			}
		}

		public Bitmap Logo
		{
			get
			{
				return logo;
			}
			set
			{
				logo = value;
			}
		}

		public string HeaderText
		{
			get
			{
				return headerText;
			}
			set
			{
				headerText = value;
			}
		}

		public string InvoiceTitle
		{
			get
			{
				return invoiceTitle;
			}
			set
			{
				invoiceTitle = value;
			}
		}

		public bool AllowDiscount
		{
			get
			{
				return allowDiscount;
			}
			set
			{
				allowDiscount = value;
			}
		}

		public bool IncludeMembership
		{
			get
			{
				return includeMembership;
			}
			set
			{
				includeMembership = value;
			}
		}

		public bool IncludeAssets
		{
			get
			{
				return includeAssets;
			}
			set
			{
				includeAssets = value;
			}
		}

		public bool IncludeExternalMembership
		{
			get
			{
				return includeExternalMembership;
			}
			set
			{
				includeExternalMembership = value;
			}
		}

		public bool IncludeRequiredFreeFormInvoiceItems
		{
			get
			{
				return includeRequiredFreeFormInvoiceItems;
			}
			set
			{
				includeRequiredFreeFormInvoiceItems = value;
			}
		}

		/// <summary>
		/// Getter only: callers add and remove entries on this very list, and the changes show up
		/// on this object and in what GetObjectData writes.
		/// </summary>
		public ArrayList FreeFormRequiredInvoiceItems
		{
			get
			{
				return freeFormRequiredInvoiceItems;
			}
		}

		public string RequiredItemsSubText
		{
			get
			{
				return requiredItemsSubText;
			}
			set
			{
				requiredItemsSubText = value;
			}
		}

		public bool IncludeOptionalItems
		{
			get
			{
				return includeOptionalItems;
			}
			set
			{
				includeOptionalItems = value;
			}
		}

		public bool IncludeOptionalExternalMembership
		{
			get
			{
				return includeOptionalExternalMembership;
			}
			set
			{
				includeOptionalExternalMembership = value;
			}
		}

		/// <summary>
		/// Copy casts every element to InvoiceDetailsOptionalExternalMembership, so only that type
		/// may be added here. Any other type makes Copy throw InvalidCastException.
		/// </summary>
		public ArrayList OptionalExternalMembershipMappings
		{
			get
			{
				return optionalExternalMembershipMappings;
			}
		}

		public bool IncludeOptionalFreeFormInvoiceItems
		{
			get
			{
				return includeOptionalFreeFormInvoiceItems;
			}
			set
			{
				includeOptionalFreeFormInvoiceItems = value;
			}
		}

		public ArrayList FreeFormOptionalInvoiceItems
		{
			get
			{
				return freeFormOptionalInvoiceItems;
			}
		}

		public string OptionalItemsSubText
		{
			get
			{
				return optionalItemsSubText;
			}
			set
			{
				optionalItemsSubText = value;
			}
		}

        public string OptionalItemsPreText
		{
			get
			{
                return optionalItemsPreText;
			}
			set
			{
                optionalItemsPreText = value;
			}
		}

		public bool ShowMemberInformation
		{
			get
			{
				return showMemberInformation;
			}
			set
			{
				showMemberInformation = value;
			}
		}

		public string MemberInformationHeaderText
		{
			get
			{
				return memberInformationHeaderText;
			}
			set
			{
				memberInformationHeaderText = value;
			}
		}

		public string MemberInformationFooterText
		{
			get
			{
				return memberInformationFooterText;
			}
			set
			{
				memberInformationFooterText = value;
			}
		}

		public string ReturnText
		{
			get
			{
				return returnText;
			}
			set
			{
				returnText = value;
			}
		}

		public bool ShowOfficeUseTable
		{
			get
			{
				return showOfficeUseTable;
			}
			set
			{
				showOfficeUseTable = value;
			}
		}

		public string OfficeUseHeader
		{
			get
			{
				return officeUseHeader;
			}
			set
			{
				officeUseHeader = value;
			}
		}

		/// <summary>
		/// Unlike the item lists this one can be replaced. It must stay non-null for Copy, because
		/// new ArrayList(null) throws ArgumentNullException.
		/// </summary>
		public ArrayList OfficeUseItems
		{
			get
			{
				return officeUseItems;
			}
			set
			{
				officeUseItems = value;
			}
		}

		public bool AcceptCreditCards
		{
			get
			{
				return acceptCreditCards;
			}
			set
			{
				acceptCreditCards = value;
			}
		}

		public string CreditCardPaymentPreText
		{
			get
			{
				return creditCardPaymentPreText;
			}
			set
			{
				creditCardPaymentPreText = value;
			}
		}

		public string CreditCardPaymentHeader
		{
			get
			{
				return creditCardPaymentHeader;
			}
			set
			{
				creditCardPaymentHeader = value;
			}
		}

		/// <summary>
		/// Same rule as OfficeUseItems: replacing it is allowed, but a null value makes Copy throw.
		/// </summary>
		public ArrayList CardTypesOptions
		{
			get
			{
				return cardTypesOptions;
			}
			set
			{
				cardTypesOptions = value;
			}
		}

		public string CreditCardPaymentText
		{
			get
			{
				return creditCardPaymentText;
			}
			set
			{
				creditCardPaymentText = value;
			}
		}

        public string PageSize
        {
            get
            {
                return pageSize;
            }
            set
            {
                pageSize = value;
            }
        }

        public bool PresetPageSize
        {
            get
            {
                return presetPageSize;
            }
            set
            {
                presetPageSize = value;
            }
        }

        public double Width
        {
            get
            {
                return width;
            }
            set
            {
                width = value;
            }
        }

        public double Height
        {
            get
            {
                return height;
            }
            set
            {
                height = value;
            }
        }

        public double MarginLeft
        {
            get
            {
                return marginLeft;
            }
            set
            {
                marginLeft = value;
            }
        }

        public double MarginRight
        {
            get
            {
                return marginRight;
            }
            set
            {
                marginRight = value;
            }
        }

        public double MarginTop
        {
            get
            {
                return marginTop;
            }
            set
            {
                marginTop = value;
            }
        }

        public double MarginBottom
        {
            get
            {
                return marginBottom;
            }
            set
            {
                marginBottom = value;
            }
        }

        #endregion

        /// <summary>
        /// A copy that is edited and stored apart from this invoice: its lists and optional
        /// membership mappings are its own, while the logo and the club's organisations and types
        /// are shared.
        /// </summary>
        public InvoiceDetails Copy()
        {
            // MemberwiseClone copies each field value, so every reference field still points at
            // this object's instances until the lines below swap in new lists. Sharing the strings
            // is harmless because .NET strings are immutable.
            InvoiceDetails copy = (InvoiceDetails)MemberwiseClone();
            // new ArrayList(list) copies the element references into a fresh list. Adding or
            // removing on the copy leaves the original list alone, but the elements themselves are
            // shared.
            copy.freeFormRequiredInvoiceItems = new ArrayList(freeFormRequiredInvoiceItems);
            copy.freeFormOptionalInvoiceItems = new ArrayList(freeFormOptionalInvoiceItems);
            copy.officeUseItems = new ArrayList(officeUseItems);
            copy.cardTypesOptions = new ArrayList(cardTypesOptions);
            // The mappings are rebuilt from each element's own Copy() instead of a list copy. This
            // way the copy's list holds different element instances from this object's.
            copy.optionalExternalMembershipMappings = new ArrayList();
            foreach (InvoiceDetailsOptionalExternalMembership mapping in optionalExternalMembershipMappings)
                copy.optionalExternalMembershipMappings.Add(mapping.Copy());
            return copy;
        }

        #region ISerializable Members

        /// <summary>
        /// Explicit interface implementation, so only code holding an ISerializable reference, such
        /// as a formatter, can call it. Keys are looked up by name, so their order is free. Each
        /// name must match, character for character, the string read in the protected constructor.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Always writes the current value, 5, so anything saved here passes every version
            // check when read back.
            info.AddValue("classVersion", classVersion);
            info.AddValue("logo", logo);
            info.AddValue("invoiceName", invoiceName);
            info.AddValue("headerText", headerText);
            info.AddValue("invoiceTitle", invoiceTitle);
            info.AddValue("allowDiscount", allowDiscount);
            info.AddValue("includeMembership", includeMembership);
            info.AddValue("includeAssets", includeAssets);
            info.AddValue("includeExternalMembership", includeExternalMembership);
            info.AddValue("includeRequiredFreeFormInvoiceItems", includeRequiredFreeFormInvoiceItems);
            info.AddValue("freeFormRequiredInvoiceItems", freeFormRequiredInvoiceItems);
            info.AddValue("requiredItemsSubText", requiredItemsSubText);
            info.AddValue("includeOptionalItems", includeOptionalItems);
            info.AddValue("includeOptionalExternalMembership", includeOptionalExternalMembership);
            // The trailing numbers match the version checks that guard these keys in the reader: 5
            // for the mappings, 4 for the pre-text, 3 for the page settings.
            info.AddValue("optionalExternalMembershipMappings", optionalExternalMembershipMappings); // 5
            info.AddValue("includeOptionalFreeFormInvoiceItems", includeOptionalFreeFormInvoiceItems);
            info.AddValue("freeFormOptionalInvoiceItems", freeFormOptionalInvoiceItems);
            info.AddValue("optionalItemsSubText", optionalItemsSubText);
            info.AddValue("optionalItemsPreText", optionalItemsPreText); // 4
            info.AddValue("showMemberInformation", showMemberInformation);
            info.AddValue("memberInformationHeaderText", memberInformationHeaderText);
            info.AddValue("memberInformationFooterText", memberInformationFooterText);
            info.AddValue("returnText", returnText);
            info.AddValue("showOfficeUseTable", showOfficeUseTable);
            info.AddValue("officeUseHeader", officeUseHeader);
            info.AddValue("officeUseItems", officeUseItems);
            info.AddValue("acceptCreditCards", acceptCreditCards);
            info.AddValue("creditCardPaymentPreText", creditCardPaymentPreText);
            info.AddValue("creditCardPaymentHeader", creditCardPaymentHeader);
            info.AddValue("cardTypesOptions", cardTypesOptions);
            info.AddValue("creditCardPaymentText", creditCardPaymentText);
            info.AddValue("pageSize", pageSize); // 3
            info.AddValue("presetPageSize", presetPageSize);
            info.AddValue("width", width);
            info.AddValue("height", height);
            info.AddValue("marginLeft", marginLeft);
            info.AddValue("marginRight", marginRight);
            info.AddValue("marginTop", marginTop);
            info.AddValue("marginBottom", marginBottom);
        }

        /// <summary>
        /// Called by the formatter in place of the public constructor. No defaults are set before
        /// it runs, so every field must be assigned on each path below or it stays null, false or
        /// zero.
        /// </summary>
        protected InvoiceDetails(SerializationInfo si, StreamingContext sc)
        {
            // The version is read first because every later read depends on it. For example, data
            // stored at version 3 takes the version 2 block and the page block, then the defaults
            // for the pre-text and the mappings.
            int version = si.GetInt32("classVersion");

            // Read at every version, including 1. A logo saved as null comes back as null, and the
            // cast accepts it.
            logo = (Bitmap)si.GetValue("logo", typeof(Bitmap));

            // From version 1 data only the logo is read; the else branch fills all the other
            // fields this block covers.
            if (version >= 2)
            {
                // The optional pre-text, the mappings and the page settings are not read in this
                // block; the later version checks assign them.
                invoiceName = si.GetString("invoiceName");
                headerText = si.GetString("headerText");
                invoiceTitle = si.GetString("invoiceTitle");
                allowDiscount = si.GetBoolean("allowDiscount");
                includeMembership = si.GetBoolean("includeMembership");
                includeAssets = si.GetBoolean("includeAssets");
                includeExternalMembership = si.GetBoolean("includeExternalMembership");
                includeRequiredFreeFormInvoiceItems = si.GetBoolean("includeRequiredFreeFormInvoiceItems");
                freeFormRequiredInvoiceItems = (ArrayList)si.GetValue("freeFormRequiredInvoiceItems", typeof(ArrayList));
                requiredItemsSubText = si.GetString("requiredItemsSubText");
                includeOptionalItems = si.GetBoolean("includeOptionalItems");
                includeOptionalExternalMembership = si.GetBoolean("includeOptionalExternalMembership");
                includeOptionalFreeFormInvoiceItems = si.GetBoolean("includeOptionalFreeFormInvoiceItems");
                freeFormOptionalInvoiceItems = (ArrayList)si.GetValue("freeFormOptionalInvoiceItems", typeof(ArrayList));
                optionalItemsSubText = si.GetString("optionalItemsSubText");
                showMemberInformation = si.GetBoolean("showMemberInformation");
                memberInformationHeaderText = si.GetString("memberInformationHeaderText");
                memberInformationFooterText = si.GetString("memberInformationFooterText");
                returnText = si.GetString("returnText");
                showOfficeUseTable = si.GetBoolean("showOfficeUseTable");
                officeUseHeader = si.GetString("officeUseHeader");
                officeUseItems = (ArrayList)si.GetValue("officeUseItems", typeof(ArrayList));
                acceptCreditCards = si.GetBoolean("acceptCreditCards");
                creditCardPaymentPreText = si.GetString("creditCardPaymentPreText");
                creditCardPaymentHeader = si.GetString("creditCardPaymentHeader");
                cardTypesOptions = (ArrayList)si.GetValue("cardTypesOptions", typeof(ArrayList));
                creditCardPaymentText = si.GetString("creditCardPaymentText");
            }
            else
            {
                // No club name is available while deserialising, so headerText stays empty. The
                // two credit-card texts carry no club name, unlike the ones the public constructor
                // builds.
                invoiceName = "";
                headerText = "";
                invoiceTitle = "Membership Fees";
                allowDiscount = true;
                includeMembership = true;
                includeAssets = true;
                includeExternalMembership = true;
                freeFormRequiredInvoiceItems = new ArrayList();
                requiredItemsSubText = "";
                includeOptionalItems = false;
                includeOptionalExternalMembership = false;
                freeFormOptionalInvoiceItems = new ArrayList();
                optionalItemsSubText = "";
                showMemberInformation = true;
                memberInformationHeaderText = "Please check & update the following information:";
                memberInformationFooterText = "";
                returnText = "";
                // officeUseHeader is not assigned on this path, so version 1 data leaves it null.
                showOfficeUseTable = true;
                officeUseItems = new ArrayList();
                officeUseItems.Add("Date Received");
                officeUseItems.Add("Amount Received");
                officeUseItems.Add("Receipt Number");
                acceptCreditCards = true;
                creditCardPaymentPreText = "Make all cheques payable ";
                creditCardPaymentHeader = "Authorisation for Credit Card Payment";
                cardTypesOptions = new ArrayList();
                cardTypesOptions.Add("Visa");
                cardTypesOptions.Add("Mastercard");
                cardTypesOptions.Add("American Express");
                creditCardPaymentText = "I authorise to xxx charge my card for $______";
            }

            // Version 3 added page size and margins. Older data gets the constructor defaults of
            // A4, 210 by 297 and 10.
            if (version >= 3)
            {
                pageSize = si.GetString("pageSize");
                presetPageSize = si.GetBoolean("presetPageSize");
                width = si.GetDouble("width");
                height = si.GetDouble("height");
                marginLeft = si.GetDouble("marginLeft");
                marginRight = si.GetDouble("marginRight");
                marginTop = si.GetDouble("marginTop");
                marginBottom = si.GetDouble("marginBottom");
            }
            else
            {
                pageSize = "A4";
                presetPageSize = true;
                width = DEFAULT_WIDTH;
                height = DEFAULT_HEIGHT;
                marginLeft = DEFAULT_MARGIN;
                marginRight = DEFAULT_MARGIN;
                marginTop = DEFAULT_MARGIN;
                marginBottom = DEFAULT_MARGIN;
            }
            // Versions 1 to 3 have no stored pre-text and get the same default the public
            // constructor uses.
            if(version >= 4)
                optionalItemsPreText = si.GetString("optionalItemsPreText");
            else
                optionalItemsPreText = "Optional Membership Items";
            // Before version 5 the mappings get an empty list rather than null, so Copy and
            // callers can loop over it without a null check.
            if (version >= 5)
                optionalExternalMembershipMappings = (ArrayList)si.GetValue("optionalExternalMembershipMappings", typeof(ArrayList));
            else
                optionalExternalMembershipMappings = new ArrayList();
        }

        #endregion
    }
}
