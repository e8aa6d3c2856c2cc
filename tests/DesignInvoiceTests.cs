using System.IO;
using System.Windows.Forms;
using ClubManagerData;
using ClubManagerInterface;
using Xunit;

namespace ClubManager.Tests
{
	public class DesignInvoiceTests
	{
		private static T OpenForm<T>() where T : Form
		{
			foreach (Form form in Application.OpenForms)
				if (form is T)
					return (T) form;
			throw new System.InvalidOperationException(typeof(T).Name + " is not open");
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

			MemberListTests.Menu(form, "Invoices", "Save Invoice As...").PerformClick();
			ReportSaveDialog saveDialog = OpenForm<ReportSaveDialog>();
			MemberListTests.Find<TextBox>(saveDialog, "txtName").Text = "Renewal";
			MemberListTests.Find<Button>(saveDialog, "btnSave").PerformClick();

			InvoiceDetails saved = (InvoiceDetails) manager.Invoices["Renewal"];
			Assert.Equal("Renewal", saved.InvoiceName);
			Assert.Equal("Northbay Boats", saved.HeaderText);
			Assert.Equal("Fees 2027", saved.InvoiceTitle);
			Assert.False(saved.AllowDiscount);
			Assert.Equal("Letter", saved.PageSize);
			MenuItem loadMenu = MemberListTests.Menu(form, "Load Invoice", "Renewal");

			MemberListTests.Find<TextBox>(form, "txtHeaderText").Text = "changed";
			MemberListTests.Find<CheckBox>(form, "chkAllowDiscount").Checked = true;
			loadMenu.PerformClick();
			Assert.Equal("Northbay Boats", MemberListTests.Find<TextBox>(form, "txtHeaderText").Text);
			Assert.False(MemberListTests.Find<CheckBox>(form, "chkAllowDiscount").Checked);
			Assert.Equal("Letter", MemberListTests.Find<ComboBox>(form, "cbPageSize").Text);

			// cancelling the save dialog saves nothing
			MemberListTests.Menu(form, "Invoices", "Save Invoice As...").PerformClick();
			MemberListTests.Find<Button>(OpenForm<ReportSaveDialog>(), "btnCancel").PerformClick();
			Assert.Single(manager.Invoices);

			MemberListTests.Menu(form, "Invoices", "Delete Invoice...").PerformClick();
			ReportDeleteDialog deleteDialog = OpenForm<ReportDeleteDialog>();
			MemberListTests.Find<ListBox>(deleteDialog, "lstExistingNames").SelectedIndex = 0;
			MemberListTests.Find<Button>(deleteDialog, "btnDelete").PerformClick();
			Assert.Empty(manager.Invoices);
			Assert.Empty(form.Menu.MenuItems[2].MenuItems);
			form.Dispose();
		}

		[Fact]
		public void InvoiceWithOptionalExternalMembershipsSurvivesTheClubFile()
		{
			ClubDataManager manager = ClubDataManagerTests.LoadedClub();
			ExternalOrganisation organisation = manager.ClubExternalOrganisations[0];
			InvoiceDetails invoice = new InvoiceDetails(manager.ClubName);
			InvoiceDetailsOptionalExternalMembership mapping = new InvoiceDetailsOptionalExternalMembership(organisation, organisation.MembershipTypesCollection["junior"]);
			mapping.ForAssociatedMember = true;
			mapping.MaximumAge = 18;
			MembershipTypesExtendedCollection allowed = new MembershipTypesExtendedCollection();
			allowed.Add(manager.ClubMembershipTypes["Family"]);
			mapping.MembershipTypeFilter = new ClubManagerData.Filters.MembershipTypeFilter(allowed);
			invoice.OptionalExternalMembershipMappings.Add(mapping);
			invoice.IncludeOptionalExternalMembership = true;
			manager.Invoices["Optional"] = invoice;
			string path = Path.GetTempFileName();
			manager.SaveClubData(path);

			ClubDataManager reopened = new ClubDataManager();
			reopened.CreateNewClubData();
			reopened.LoadClubData(path);
			InvoiceDetails loaded = (InvoiceDetails) reopened.Invoices["Optional"];
			Assert.True(loaded.IncludeOptionalExternalMembership);
			InvoiceDetailsOptionalExternalMembership loadedMapping = (InvoiceDetailsOptionalExternalMembership) loaded.OptionalExternalMembershipMappings[0];
			Assert.Same(reopened.ClubExternalOrganisations[0], loadedMapping.ExtrernalOrg);
			Assert.Equal("junior", loadedMapping.ExternalMembership.MembershipTypeName);
			Assert.True(loadedMapping.ForAssociatedMember);
			Assert.Equal(18, loadedMapping.MaximumAge);
			Assert.Same(reopened.ClubMembershipTypes["Family"], loadedMapping.MembershipTypeFilter.AllowedMembershipTypes[0]);
		}
	}
}
