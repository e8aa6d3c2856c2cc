/*
 * Drives the invoice designer the way a user would, through its menus, the save and delete dialogs
 * and the confirmation box shown before loading, and checks the InvoiceDetails kept under each
 * name in the manager's Invoices table. It also checks an invoice's round trip through the club
 * data file, and reading an old serialized design. OpenForm finds a dialog once a menu click has
 * shown it. Answer presses a message box button while the modal call is still blocked. SaveAs
 * fills in the save dialog. Controls and menu entries are found by name and text through the
 * MemberListTests helpers, so renaming either breaks these tests.
 */
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using ClubManagerData;
using ClubManagerInterface;
using Xunit;

namespace ClubManager.Tests
{
	public class DesignInvoiceTests
	{
		/// <summary>
		/// Returns the first open form that is a T, or a subclass of T. It throws when none is
		/// open, which is how a menu click that failed to show the expected dialog shows up.
		/// </summary>
		private static T OpenForm<T>() where T : Form
		{
			foreach (Form form in Application.OpenForms)
				if (form is T)
					return (T) form;
			throw new System.InvalidOperationException(typeof(T).Name + " is not open");
		}

		/// <summary>
		/// Runs the action and presses the named button of the message box that it shows.
		/// </summary>
		private static void Answer(string button, System.Action action)
		{
			// The timer must start before the action, because a modal box blocks the action until
			// one of its buttons is pressed. Each 50 ms tick runs on the UI thread inside that
			// modal loop, looks for a form whose type is named MessageBoxForm, and clicks the
			// button whose text matches once '&' mnemonic markers are removed. Stopping the timer
			// first keeps a later tick from pressing again. If no box appears, the timer is simply
			// disposed after the action returns.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
					foreach (Control control in open.Controls)
						if (open.GetType().Name == "MessageBoxForm" && control is Button && control.Text.Replace("&", "") == button)
						{
							timer.Stop();
							((Button) control).PerformClick();
							return;
						}
			};
			timer.Start();
			action();
			timer.Dispose();
		}

		/// <summary>
		/// The dialog has to still be open after the menu click returns, so that OpenForm can find
		/// it and the name can be typed before Save is pressed.
		/// </summary>
		private static void SaveAs(DesignInvoice form, string name)
		{
			MemberListTests.Menu(form, "Invoices", "Save Invoice As...").PerformClick();
			ReportSaveDialog saveDialog = OpenForm<ReportSaveDialog>();
			MemberListTests.Find<TextBox>(saveDialog, "txtName").Text = name;
			MemberListTests.Find<Button>(saveDialog, "btnSave").PerformClick();
		}

		[Fact]
		public void DesignIsSavedLoadedAndDeletedThroughTheDialogs()
		{
			ClubDataManager manager = ClubDataManagerTests.LoadedClub();
			DesignInvoice form = new DesignInvoice(manager);
			form.Show();
			MemberListTests.Find<TextBox>(form, "txtHeaderText").Text = "Northbay Boats";
			MemberListTests.Find<TextBox>(form, "txtInvoiceTitle").Text = "Fees 2027";
			MemberListTests.Find<CheckBox>(form, "chkAllowDiscount").Checked = false;
			MemberListTests.Find<ComboBox>(form, "cbPageSize").Text = "Letter";

			SaveAs(form, "Renewal");

			// The saved design is stored under the name typed in the dialog, and InvoiceName is
			// set to that same name.
			InvoiceDetails saved = (InvoiceDetails) manager.Invoices["Renewal"];
			Assert.Equal("Renewal", saved.InvoiceName);
			Assert.Equal("Northbay Boats", saved.HeaderText);
			Assert.Equal("Fees 2027", saved.InvoiceTitle);
			Assert.False(saved.AllowDiscount);
			Assert.Equal("Letter", saved.PageSize);
			// The Load Invoice menu only gains a "Renewal" entry after the save, so the menu item
			// is looked up here and not before.
			MenuItem loadMenu = MemberListTests.Menu(form, "Load Invoice", "Renewal");

			MemberListTests.Find<TextBox>(form, "txtHeaderText").Text = "changed";
			MemberListTests.Find<CheckBox>(form, "chkAllowDiscount").Checked = true;
			// loading asks first: Cancel keeps the edits, No drops them
			Answer("Cancel", loadMenu.PerformClick);
			Assert.Equal("changed", MemberListTests.Find<TextBox>(form, "txtHeaderText").Text);
			// Answering No throws away the unsaved edits and loads the stored design, so the
			// header, the discount box and the page size all return to their saved values.
			Answer("No", loadMenu.PerformClick);
			Assert.Equal("Northbay Boats", MemberListTests.Find<TextBox>(form, "txtHeaderText").Text);
			Assert.False(MemberListTests.Find<CheckBox>(form, "chkAllowDiscount").Checked);
			Assert.Equal("Letter", MemberListTests.Find<ComboBox>(form, "cbPageSize").Text);
			// a custom paper size is an edit too
			MemberListTests.Find<RadioButton>(form, "rbCustomPaperSize").Checked = true;
			Answer("Cancel", loadMenu.PerformClick);
			Assert.True(MemberListTests.Find<RadioButton>(form, "rbCustomPaperSize").Checked);
			Answer("No", loadMenu.PerformClick);

			// cancelling the save dialog saves nothing
			MemberListTests.Menu(form, "Invoices", "Save Invoice As...").PerformClick();
			MemberListTests.Find<Button>(OpenForm<ReportSaveDialog>(), "btnCancel").PerformClick();
			// Only the earlier "Renewal" design exists, so the cancelled dialog added nothing.
			Assert.Single(manager.Invoices);

			MemberListTests.Menu(form, "Invoices", "Delete Invoice...").PerformClick();
			ReportDeleteDialog deleteDialog = OpenForm<ReportDeleteDialog>();
			MemberListTests.Find<ListBox>(deleteDialog, "lstExistingNames").SelectedIndex = 0;
			MemberListTests.Find<Button>(deleteDialog, "btnDelete").PerformClick();
			Assert.Empty(manager.Invoices);
			// The menu is reached by its position, so the third top-level menu must hold the
			// entries of the saved designs for this check to mean anything.
			Assert.Empty(form.Menu.MenuItems[2].MenuItems);
			form.Dispose();
		}

		[Fact]
		public void SavingALoadedDesignAsANewOneLeavesTheLoadedOneAsItWas()
		{
			ClubDataManager manager = ClubDataManagerTests.LoadedClub();
			DesignInvoice form = new DesignInvoice(manager);
			form.Show();
			SaveAs(form, "Renewal");
			MemberListTests.Menu(form, "File", "New Invoice").PerformClick();
			SaveAs(form, "Other");
			MemberListTests.Menu(form, "Load Invoice", "Renewal").PerformClick();
			MemberListTests.Find<ComboBox>(form, "cbExternalOrgs").SelectedIndex = 0;
			MemberListTests.Find<ComboBox>(form, "cbExternalMemberships").SelectedIndex = 0;
			MemberListTests.Find<CheckBox>(form, "chkAllowExternalMembership").Checked = true;
			MemberListTests.Find<TextBox>(form, "txtInvoiceTitle").Text = "Fees 2028";
			SaveAs(form, "Copy");

			InvoiceDetails renewal = (InvoiceDetails) manager.Invoices["Renewal"];
			InvoiceDetails copy = (InvoiceDetails) manager.Invoices["Copy"];
			Assert.Equal("Renewal", renewal.InvoiceName);
			// "Membership Fees" is the title the designer starts with, because no title was typed
			// before the first save. The later edits went only into "Copy".
			Assert.Equal("Membership Fees", renewal.InvoiceTitle);
			Assert.Empty(renewal.OptionalExternalMembershipMappings);
			Assert.Equal("Copy", copy.InvoiceName);
			Assert.Equal("Fees 2028", copy.InvoiceTitle);
			// Picking the first organisation and membership and checking the allow box adds
			// exactly one mapping to the design being saved.
			Assert.Single(copy.OptionalExternalMembershipMappings);

			// the membership chosen for the copy does not follow into the next design loaded
			MemberListTests.Menu(form, "Load Invoice", "Other").PerformClick();
			// A plain Save writes back under the name of the design that is loaded, here "Other".
			MemberListTests.Menu(form, "Invoices", "Save Invoice...").PerformClick();
			Assert.Empty(((InvoiceDetails) manager.Invoices["Other"]).OptionalExternalMembershipMappings);
			form.Dispose();
		}

		[Fact]
		public void InvoiceWithOptionalExternalMembershipsSurvivesTheClubFile()
		{
			ClubDataManager manager = ClubDataManagerTests.LoadedClub();
			ExternalOrganisation organisation = manager.ClubExternalOrganisations[0];
			InvoiceDetails invoice = new InvoiceDetails(manager.ClubName);
			// The mapping refers to live objects: an external organisation, one of its membership
			// types, and a club membership type inside the filter.
			InvoiceDetailsOptionalExternalMembership mapping = new InvoiceDetailsOptionalExternalMembership(organisation, organisation.MembershipTypesCollection["junior"]);
			mapping.ForAssociatedMember = true;
			mapping.MaximumAge = 18;
			MembershipTypesExtendedCollection allowed = new MembershipTypesExtendedCollection();
			allowed.Add(manager.ClubMembershipTypes["Family"]);
			mapping.MembershipTypeFilter = new ClubManagerData.Filters.MembershipTypeFilter(allowed);
			invoice.OptionalExternalMembershipMappings.Add(mapping);
			invoice.IncludeOptionalExternalMembership = true;
			invoice.Logo = new System.Drawing.Bitmap(2, 2);
			manager.Invoices["Optional"] = invoice;
			string path = Path.GetTempFileName();
			manager.SaveClubData(path);

			ClubDataManager reopened = new ClubDataManager();
			reopened.CreateNewClubData();
			reopened.LoadClubData(path);
			InvoiceDetails loaded = (InvoiceDetails) reopened.Invoices["Optional"];
			Assert.True(loaded.IncludeOptionalExternalMembership);
			Assert.Equal(2, loaded.Logo.Width);
			InvoiceDetailsOptionalExternalMembership loadedMapping = (InvoiceDetailsOptionalExternalMembership) loaded.OptionalExternalMembershipMappings[0];
			// Assert.Same requires that loading ties the mapping back to the reopened club's own
			// organisation and membership type objects, not to separate copies of them.
			Assert.Same(reopened.ClubExternalOrganisations[0], loadedMapping.ExternalOrg);
			Assert.Equal("junior", loadedMapping.ExternalMembership.MembershipTypeName);
			Assert.True(loadedMapping.ForAssociatedMember);
			Assert.Equal(18, loadedMapping.MaximumAge);
			Assert.Same(reopened.ClubMembershipTypes["Family"], loadedMapping.MembershipTypeFilter.AllowedMembershipTypes[0]);

			// a design saved before page sizes were kept gets the page of a new one
			SerializationInfo info = new SerializationInfo(typeof(InvoiceDetails), new FormatterConverter());
			// Only a class version of 1 and a null logo are supplied, and the non-public
			// serialization constructor is called through reflection. The remaining fields must
			// therefore come from defaults: A4, preset, 210 by 297, with margins of 10.
			info.AddValue("classVersion", 1);
			info.AddValue("logo", null, typeof(System.Drawing.Bitmap));
			InvoiceDetails old = (InvoiceDetails) System.Activator.CreateInstance(typeof(InvoiceDetails),
				BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] {info, new StreamingContext()}, null);
			Assert.Equal("A4", old.PageSize);
			Assert.True(old.PresetPageSize);
			Assert.Equal(new double[] {210, 297, 10, 10}, new double[] {old.Width, old.Height, old.MarginTop, old.MarginLeft});
		}
	}
}
