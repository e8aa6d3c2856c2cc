/*
 * A Windows Forms editor for invoice layouts. It keeps one working InvoiceDetails object:
 * DisplayInvoice copies it into the tabs' controls, and GetInvoiceDetailsFromForm writes the
 * controls back onto that same object. Named invoices are kept in the invoices hashtable, and
 * copies go in and out so edits stay apart from the stored entry until a save. Many control change
 * events set dataNeedsToSave, and CheckSave asks before any action that would drop unsaved edits.
 * Import and export move a single invoice to and from a .cminv file with binary serialization. The
 * optional external membership editor keeps one selected mapping in currentExternalMembership,
 * which must be flushed before the selection moves on.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;

using ClubManagerData;
using TalvoTec;

using log4net;

namespace ClubManagerInterface
{
	/// <summary>
	/// Summary description for DesignInvoice.
	/// </summary>
	public class DesignInvoice : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fallback values that GetInvoiceDetailsFromForm uses when a margin, width or height box
		/// cannot be parsed as a number; the tooltips give these sizes in millimetres.
		/// </summary>
		private const double DEFAULT_MARGIN = 10;
		private const double DEFAULT_HEIGHT = 210;
		private const double DEFAULT_WIDTH = 297;

		/// <summary>
		/// Shared logger; only failed imports and denied exports are written to it.
		/// </summary>
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(DesignInvoice));

		/// <summary>
		/// The designer size of the preview picture box, captured in the constructor so
		/// DisplayImage can scale from it and restore it when there is no logo.
		/// </summary>
		private int pictureBoxDefaultHeight;
		private int pictureBoxDefaultWidth;		
		/// <summary>
		/// Source of the invoice collection, organisations, membership types and the club name, and
		/// the object told about changes through DataUpdated and DataIsDirty.
		/// </summary>
		private ClubDataManager clubDataManager;
		/// <summary>
		/// Taken from clubDataManager.Invoices and keyed by invoice name; saves, replaces and
		/// deletes all go through this reference.
		/// </summary>
		private System.Collections.Hashtable invoices;
		/// <summary>
		/// The invoice being edited. GetInvoiceDetailsFromForm mutates and returns this same
		/// instance, so stored entries receive Copy() of it and never the instance itself.
		/// </summary>
		private InvoiceDetails invoiceDetails;
		/// <summary>
		/// Set by control change events and by the image and external membership code; cleared
		/// after a display, import or successful save.
		/// </summary>
		private bool dataNeedsToSave;
		/// <summary>
		/// The external organisation and membership pair now shown in the optional membership
		/// editor, or null when no complete pair is selected; it may exist before it is added to
		/// the invoice's mappings.
		/// </summary>
		private InvoiceDetailsOptionalExternalMembership currentExternalMembership;

		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem miNewInvoice;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem miLoadInvoice;
		private System.Windows.Forms.MenuItem miSaveInvoice;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem miClose;
		private System.Windows.Forms.MenuItem miInvoices;
		private System.Windows.Forms.MenuItem miSaveIntoDataFile;
		private System.Windows.Forms.MenuItem miInvoiceList;
		private System.Windows.Forms.TabPage tpTopTextAndGraphic;
		private System.Windows.Forms.TabPage tpRequireInvoiceItems;
		private System.Windows.Forms.TabPage tpOptionalItems;
		private System.Windows.Forms.TabPage tpFooter;
		private System.Windows.Forms.PictureBox pbSamplePicture;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Button btnChooseImage;
		private System.Windows.Forms.TextBox txtImageLocation;
		private System.Windows.Forms.MenuItem miSaveInvoiceAs;
		private System.Windows.Forms.MenuItem miDeleteInvoice;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtHeaderText;
		private System.Windows.Forms.TextBox txtInvoiceTitle;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chkFreeForm;
		private System.Windows.Forms.CheckBox chkExternalMembership;
		private System.Windows.Forms.CheckBox chkMembership;
		private System.Windows.Forms.CheckBox chkAssets;
		private System.Windows.Forms.CheckBox chkShowOptionalItems;
		private System.Windows.Forms.CheckBox chkOptionalFreeForm;
		private System.Windows.Forms.TextBox txtRequiredItemsSubText;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtReturnText;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.TextBox txtOfficeUseLines;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox txtOfficeUseHeader;
		private System.Windows.Forms.TextBox txtCreditCards;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox txtCreditCardHeader;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.CheckBox chkAllowDiscount;
		private System.Windows.Forms.CheckBox chkOptionalExternalMembership;
		private System.Windows.Forms.CheckBox chkMemberInformation;
		private System.Windows.Forms.TextBox txtMemberInformationHeader;
		private System.Windows.Forms.TextBox txtMemberInformationFooter;
		private System.Windows.Forms.CheckBox chkAcceptCreditCards;
		private System.Windows.Forms.TextBox txtCreditCardPayment;
		private System.Windows.Forms.TextBox txtOptionalSubText;
		private System.Windows.Forms.TabPage tpPageSetup;
		private System.Windows.Forms.GroupBox gbCustomPaperSize;
		private System.Windows.Forms.TextBox txtLeftMargin;
		private System.Windows.Forms.TextBox txtRightMargin;
		private System.Windows.Forms.TextBox txtBottomMargin;
		private System.Windows.Forms.TextBox txtTopMargin;
		private System.Windows.Forms.TextBox txtWidth;
		private System.Windows.Forms.TextBox txtHeight;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.RadioButton rbCustomPaperSize;
		private System.Windows.Forms.RadioButton rbSelectPaperSize;
		private System.Windows.Forms.ComboBox cbPageSize;
		private System.Windows.Forms.TabControl mainTabs;
		private System.Windows.Forms.Label label21;
		private System.Windows.Forms.TextBox txtOptionItemsPreText;
		private System.Windows.Forms.GroupBox gbOptionalExternalMembership;
		private System.Windows.Forms.ComboBox cbExternalOrgs;
		private System.Windows.Forms.Label label22;
		private System.Windows.Forms.ComboBox cbExternalMemberships;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.CheckBox chkOptionalMembershipPrimary;
		private System.Windows.Forms.CheckBox chkOptionalMembershipAssociated;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Label label25;
		private System.Windows.Forms.TextBox txtMinimumMemberAge;
		private System.Windows.Forms.TextBox txtMaximumMemberAge;
		private System.Windows.Forms.CheckBox chkAllowExternalMembership;
		private System.Windows.Forms.GroupBox gbMembershipToDisplay;
		private System.Windows.Forms.Label label26;
		private ClubManagerInterface.Controls.FilterUIMembershipType externalMemberFilter;
		private System.Windows.Forms.CheckBox chkUseImage;
		private System.Windows.Forms.Label lblInvoiceImage;
		private System.Windows.Forms.Label lblCurrentImage;
		private System.Windows.Forms.HelpProvider helpProvider;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// InitializeComponent must run first so that the picture box size can be read.
		/// CreateNewInvoice fills the controls, which fires their change handlers, so the dirty
		/// flag is cleared only at the end.
		/// </summary>
		public DesignInvoice(ClubDataManager clubDataManager)
		{			
			InitializeComponent();
			pictureBoxDefaultHeight = pbSamplePicture.Height;
			pictureBoxDefaultWidth = pbSamplePicture.Width;
			this.clubDataManager = clubDataManager;
			invoices = clubDataManager.Invoices;
			
			CreateNewInvoice();									
			currentExternalMembership = null;
			dataNeedsToSave = false;			
		}		
		
		/// <summary>
		/// Disposes the designer container, which owns the tooltip, and then the form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout of the five tabs and the menus. Most text boxes, check boxes and the
		/// page size combo send their change events to DataNeedsToBeSaved, so any edit there marks
		/// the form dirty. The optional items pretext, the member age boxes and the image check box
		/// are not wired to it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DesignInvoice));
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.miNewInvoice = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.miLoadInvoice = new System.Windows.Forms.MenuItem();
			this.miSaveInvoice = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.miClose = new System.Windows.Forms.MenuItem();
			this.miInvoices = new System.Windows.Forms.MenuItem();
			this.miSaveIntoDataFile = new System.Windows.Forms.MenuItem();
			this.miSaveInvoiceAs = new System.Windows.Forms.MenuItem();
			this.miDeleteInvoice = new System.Windows.Forms.MenuItem();
			this.miInvoiceList = new System.Windows.Forms.MenuItem();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.txtHeaderText = new System.Windows.Forms.TextBox();
			this.txtInvoiceTitle = new System.Windows.Forms.TextBox();
			this.chkAllowDiscount = new System.Windows.Forms.CheckBox();
			this.chkFreeForm = new System.Windows.Forms.CheckBox();
			this.chkExternalMembership = new System.Windows.Forms.CheckBox();
			this.chkMembership = new System.Windows.Forms.CheckBox();
			this.chkAssets = new System.Windows.Forms.CheckBox();
			this.chkShowOptionalItems = new System.Windows.Forms.CheckBox();
			this.chkOptionalExternalMembership = new System.Windows.Forms.CheckBox();
			this.chkOptionalFreeForm = new System.Windows.Forms.CheckBox();
			this.txtRequiredItemsSubText = new System.Windows.Forms.TextBox();
			this.txtOptionalSubText = new System.Windows.Forms.TextBox();
			this.chkMemberInformation = new System.Windows.Forms.CheckBox();
			this.txtMemberInformationHeader = new System.Windows.Forms.TextBox();
			this.txtMemberInformationFooter = new System.Windows.Forms.TextBox();
			this.txtReturnText = new System.Windows.Forms.TextBox();
			this.txtOfficeUseLines = new System.Windows.Forms.TextBox();
			this.txtOfficeUseHeader = new System.Windows.Forms.TextBox();
			this.txtCreditCards = new System.Windows.Forms.TextBox();
			this.txtCreditCardHeader = new System.Windows.Forms.TextBox();
			this.txtCreditCardPayment = new System.Windows.Forms.TextBox();
			this.rbCustomPaperSize = new System.Windows.Forms.RadioButton();
			this.txtOptionItemsPreText = new System.Windows.Forms.TextBox();
			this.chkAllowExternalMembership = new System.Windows.Forms.CheckBox();
			this.txtMinimumMemberAge = new System.Windows.Forms.TextBox();
			this.txtMaximumMemberAge = new System.Windows.Forms.TextBox();
			this.txtLeftMargin = new System.Windows.Forms.TextBox();
			this.txtRightMargin = new System.Windows.Forms.TextBox();
			this.txtBottomMargin = new System.Windows.Forms.TextBox();
			this.txtTopMargin = new System.Windows.Forms.TextBox();
			this.txtWidth = new System.Windows.Forms.TextBox();
			this.mainTabs = new System.Windows.Forms.TabControl();
			this.tpTopTextAndGraphic = new System.Windows.Forms.TabPage();
			this.chkUseImage = new System.Windows.Forms.CheckBox();
			this.label2 = new System.Windows.Forms.Label();
			this.pbSamplePicture = new System.Windows.Forms.PictureBox();
			this.btnChooseImage = new System.Windows.Forms.Button();
			this.txtImageLocation = new System.Windows.Forms.TextBox();
			this.lblInvoiceImage = new System.Windows.Forms.Label();
			this.lblCurrentImage = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tpRequireInvoiceItems = new System.Windows.Forms.TabPage();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tpOptionalItems = new System.Windows.Forms.TabPage();
			this.gbOptionalExternalMembership = new System.Windows.Forms.GroupBox();
			this.gbMembershipToDisplay = new System.Windows.Forms.GroupBox();
			this.externalMemberFilter = new ClubManagerInterface.Controls.FilterUIMembershipType();
			this.label26 = new System.Windows.Forms.Label();
			this.label25 = new System.Windows.Forms.Label();
			this.label24 = new System.Windows.Forms.Label();
			this.chkOptionalMembershipAssociated = new System.Windows.Forms.CheckBox();
			this.chkOptionalMembershipPrimary = new System.Windows.Forms.CheckBox();
			this.cbExternalMemberships = new System.Windows.Forms.ComboBox();
			this.label23 = new System.Windows.Forms.Label();
			this.cbExternalOrgs = new System.Windows.Forms.ComboBox();
			this.label22 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.tpFooter = new System.Windows.Forms.TabPage();
			this.label14 = new System.Windows.Forms.Label();
			this.chkAcceptCreditCards = new System.Windows.Forms.CheckBox();
			this.label12 = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label13 = new System.Windows.Forms.Label();
			this.tpPageSetup = new System.Windows.Forms.TabPage();
			this.gbCustomPaperSize = new System.Windows.Forms.GroupBox();
			this.txtHeight = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.rbSelectPaperSize = new System.Windows.Forms.RadioButton();
			this.cbPageSize = new System.Windows.Forms.ComboBox();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.mainTabs.SuspendLayout();
			this.tpTopTextAndGraphic.SuspendLayout();
			this.tpRequireInvoiceItems.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tpOptionalItems.SuspendLayout();
			this.gbOptionalExternalMembership.SuspendLayout();
			this.gbMembershipToDisplay.SuspendLayout();
			this.tpFooter.SuspendLayout();
			this.tpPageSetup.SuspendLayout();
			this.gbCustomPaperSize.SuspendLayout();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItem1,
																					 this.miInvoices,
																					 this.miInvoiceList});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.miNewInvoice,
																					  this.menuItem2,
																					  this.miLoadInvoice,
																					  this.miSaveInvoice,
																					  this.menuItem3,
																					  this.miClose});
			this.menuItem1.Text = "&File";
			// 
			// miNewInvoice
			// 
			this.miNewInvoice.Index = 0;
			this.miNewInvoice.Text = "&New Invoice";
			this.miNewInvoice.Click += new System.EventHandler(this.miNewInvoice_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "-";
			// 
			// miLoadInvoice
			// 
			this.miLoadInvoice.Index = 2;
			this.miLoadInvoice.Text = "&Import Invoice...";
			this.miLoadInvoice.Click += new System.EventHandler(this.miLoadInvoice_Click);
			// 
			// miSaveInvoice
			// 
			this.miSaveInvoice.Index = 3;
			this.miSaveInvoice.Text = "&Export Invoice...";
			this.miSaveInvoice.Click += new System.EventHandler(this.miSaveInvoice_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 4;
			this.menuItem3.Text = "-";
			// 
			// miClose
			// 
			this.miClose.Index = 5;
			this.miClose.Text = "&Close";
			this.miClose.Click += new System.EventHandler(this.miClose_Click);
			// 
			// miInvoices
			// 
			this.miInvoices.Index = 1;
			this.miInvoices.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.miSaveIntoDataFile,
																					   this.miSaveInvoiceAs,
																					   this.miDeleteInvoice});
			this.miInvoices.Text = "&Invoices";
			this.miInvoices.Click += new System.EventHandler(this.miInvoices_Click);
			// 
			// miSaveIntoDataFile
			// 
			this.miSaveIntoDataFile.Index = 0;
			this.miSaveIntoDataFile.Text = "&Save Invoice...";
			this.miSaveIntoDataFile.Click += new System.EventHandler(this.miSaveIntoDataFile_Click);
			// 
			// miSaveInvoiceAs
			// 
			this.miSaveInvoiceAs.Index = 1;
			this.miSaveInvoiceAs.Text = "Save Invoice &As...";
			this.miSaveInvoiceAs.Click += new System.EventHandler(this.miSaveInvoiceAs_Click);
			// 
			// miDeleteInvoice
			// 
			this.miDeleteInvoice.Index = 2;
			this.miDeleteInvoice.Text = "&Delete Invoice...";
			this.miDeleteInvoice.Click += new System.EventHandler(this.miDeleteInvoice_Click);
			// 
			// miInvoiceList
			// 
			this.miInvoiceList.Index = 2;
			this.miInvoiceList.Text = "&Load Invoice";
			// 
			// txtHeaderText
			// 
			this.txtHeaderText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtHeaderText.Location = new System.Drawing.Point(8, 24);
			this.txtHeaderText.Name = "txtHeaderText";
			this.txtHeaderText.Size = new System.Drawing.Size(408, 20);
			this.txtHeaderText.TabIndex = 0;
			this.txtHeaderText.Text = "";
			this.toolTip.SetToolTip(this.txtHeaderText, "This is the text at the very top of the invoice.");
			this.txtHeaderText.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// txtInvoiceTitle
			// 
			this.txtInvoiceTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtInvoiceTitle.Location = new System.Drawing.Point(8, 64);
			this.txtInvoiceTitle.Name = "txtInvoiceTitle";
			this.txtInvoiceTitle.Size = new System.Drawing.Size(408, 20);
			this.txtInvoiceTitle.TabIndex = 1;
			this.txtInvoiceTitle.Text = "";
			this.toolTip.SetToolTip(this.txtInvoiceTitle, "This is the text under the header text.");
			this.txtInvoiceTitle.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// chkAllowDiscount
			// 
			this.chkAllowDiscount.Location = new System.Drawing.Point(8, 8);
			this.chkAllowDiscount.Name = "chkAllowDiscount";
			this.chkAllowDiscount.TabIndex = 0;
			this.chkAllowDiscount.Text = "Allow Discount";
			this.toolTip.SetToolTip(this.chkAllowDiscount, "The discount date will be set when creating the invoice. ");
			this.chkAllowDiscount.CheckStateChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// chkFreeForm
			// 
			this.chkFreeForm.Location = new System.Drawing.Point(8, 176);
			this.chkFreeForm.Name = "chkFreeForm";
			this.chkFreeForm.TabIndex = 4;
			this.chkFreeForm.Text = "Free Form";
			this.toolTip.SetToolTip(this.chkFreeForm, "Add additional items to the invoice. ");
			this.chkFreeForm.Visible = false;
			// 
			// chkExternalMembership
			// 
			this.chkExternalMembership.Location = new System.Drawing.Point(8, 72);
			this.chkExternalMembership.Name = "chkExternalMembership";
			this.chkExternalMembership.Size = new System.Drawing.Size(160, 24);
			this.chkExternalMembership.TabIndex = 2;
			this.chkExternalMembership.Text = "External Memberships";
			this.toolTip.SetToolTip(this.chkExternalMembership, "Bill members for any external memberships assigned to them. ");
			this.chkExternalMembership.CheckStateChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			this.chkExternalMembership.CheckedChanged += new System.EventHandler(this.chkExternalMembership_CheckedChanged);
			// 
			// chkMembership
			// 
			this.chkMembership.Location = new System.Drawing.Point(8, 24);
			this.chkMembership.Name = "chkMembership";
			this.chkMembership.Size = new System.Drawing.Size(160, 24);
			this.chkMembership.TabIndex = 0;
			this.chkMembership.Text = "Membership";
			this.toolTip.SetToolTip(this.chkMembership, "Bill members for there membership fees");
			this.chkMembership.CheckStateChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// chkAssets
			// 
			this.chkAssets.Location = new System.Drawing.Point(8, 48);
			this.chkAssets.Name = "chkAssets";
			this.chkAssets.Size = new System.Drawing.Size(160, 24);
			this.chkAssets.TabIndex = 1;
			this.chkAssets.Text = "Assets";
			this.toolTip.SetToolTip(this.chkAssets, "Bill members for any assets assigned to them.");
			this.chkAssets.CheckStateChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// chkShowOptionalItems
			// 
			this.chkShowOptionalItems.Location = new System.Drawing.Point(8, 16);
			this.chkShowOptionalItems.Name = "chkShowOptionalItems";
			this.chkShowOptionalItems.Size = new System.Drawing.Size(200, 24);
			this.chkShowOptionalItems.TabIndex = 0;
			this.chkShowOptionalItems.Text = "Show Optional Items";
			this.toolTip.SetToolTip(this.chkShowOptionalItems, "Show the optional items section of the invoice.");
			this.chkShowOptionalItems.CheckedChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// chkOptionalExternalMembership
			// 
			this.chkOptionalExternalMembership.Location = new System.Drawing.Point(8, 80);
			this.chkOptionalExternalMembership.Name = "chkOptionalExternalMembership";
			this.chkOptionalExternalMembership.Size = new System.Drawing.Size(256, 24);
			this.chkOptionalExternalMembership.TabIndex = 2;
			this.chkOptionalExternalMembership.Text = "Provide Optional External Membership";
			this.toolTip.SetToolTip(this.chkOptionalExternalMembership, "Show external memberships (which are not defined in the required section)");
			this.chkOptionalExternalMembership.CheckedChanged += new System.EventHandler(this.chkOptionalExternalMembership_CheckedChanged);
			// 
			// chkOptionalFreeForm
			// 
			this.chkOptionalFreeForm.Location = new System.Drawing.Point(304, 80);
			this.chkOptionalFreeForm.Name = "chkOptionalFreeForm";
			this.chkOptionalFreeForm.TabIndex = 3;
			this.chkOptionalFreeForm.Text = "Free Form";
			this.toolTip.SetToolTip(this.chkOptionalFreeForm, "Show optional invoice items. ");
			this.chkOptionalFreeForm.Visible = false;
			this.chkOptionalFreeForm.CheckedChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// txtRequiredItemsSubText
			// 
			this.txtRequiredItemsSubText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtRequiredItemsSubText.Location = new System.Drawing.Point(8, 112);
			this.txtRequiredItemsSubText.Name = "txtRequiredItemsSubText";
			this.txtRequiredItemsSubText.Size = new System.Drawing.Size(392, 20);
			this.txtRequiredItemsSubText.TabIndex = 3;
			this.txtRequiredItemsSubText.Text = "";
			this.toolTip.SetToolTip(this.txtRequiredItemsSubText, "This text appears after the required items part of the invoice.");
			this.txtRequiredItemsSubText.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// txtOptionalSubText
			// 
			this.txtOptionalSubText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtOptionalSubText.Location = new System.Drawing.Point(8, 440);
			this.txtOptionalSubText.Name = "txtOptionalSubText";
			this.txtOptionalSubText.Size = new System.Drawing.Size(408, 20);
			this.txtOptionalSubText.TabIndex = 5;
			this.txtOptionalSubText.Text = "";
			this.toolTip.SetToolTip(this.txtOptionalSubText, "This text appears after the optional items part of the invoice.");
			this.txtOptionalSubText.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// chkMemberInformation
			// 
			this.chkMemberInformation.Location = new System.Drawing.Point(8, 8);
			this.chkMemberInformation.Name = "chkMemberInformation";
			this.chkMemberInformation.Size = new System.Drawing.Size(256, 24);
			this.chkMemberInformation.TabIndex = 0;
			this.chkMemberInformation.Text = "Show Membership Information";
			this.toolTip.SetToolTip(this.chkMemberInformation, "If checked this will show a table on the invoice detailing all the member informa" +
				"tion stored for each member. ");
			this.chkMemberInformation.CheckedChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// txtMemberInformationHeader
			// 
			this.txtMemberInformationHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtMemberInformationHeader.Location = new System.Drawing.Point(8, 56);
			this.txtMemberInformationHeader.Name = "txtMemberInformationHeader";
			this.txtMemberInformationHeader.Size = new System.Drawing.Size(408, 20);
			this.txtMemberInformationHeader.TabIndex = 1;
			this.txtMemberInformationHeader.Text = "";
			this.toolTip.SetToolTip(this.txtMemberInformationHeader, "Member Information header is text which is displayed before the member informati" +
				"on section.  ");
			this.txtMemberInformationHeader.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// txtMemberInformationFooter
			// 
			this.txtMemberInformationFooter.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtMemberInformationFooter.Location = new System.Drawing.Point(8, 104);
			this.txtMemberInformationFooter.Name = "txtMemberInformationFooter";
			this.txtMemberInformationFooter.Size = new System.Drawing.Size(408, 20);
			this.txtMemberInformationFooter.TabIndex = 2;
			this.txtMemberInformationFooter.Text = "";
			this.toolTip.SetToolTip(this.txtMemberInformationFooter, "Member information header is text which is displayed after the member information" +
				" section.  ");
			this.txtMemberInformationFooter.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// txtReturnText
			// 
			this.txtReturnText.Location = new System.Drawing.Point(8, 200);
			this.txtReturnText.Multiline = true;
			this.txtReturnText.Name = "txtReturnText";
			this.txtReturnText.Size = new System.Drawing.Size(176, 104);
			this.txtReturnText.TabIndex = 3;
			this.txtReturnText.Text = "";
			this.toolTip.SetToolTip(this.txtReturnText, "Return text will be displayed on the right hand side of the invoice showing where" +
				" the invoice should be sent. ");
			this.txtReturnText.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// txtOfficeUseLines
			// 
			this.txtOfficeUseLines.Location = new System.Drawing.Point(208, 200);
			this.txtOfficeUseLines.Multiline = true;
			this.txtOfficeUseLines.Name = "txtOfficeUseLines";
			this.txtOfficeUseLines.Size = new System.Drawing.Size(176, 104);
			this.txtOfficeUseLines.TabIndex = 4;
			this.txtOfficeUseLines.Text = "";
			this.toolTip.SetToolTip(this.txtOfficeUseLines, "Each line will be displayed as an item in the office use table on the invoice.");
			this.txtOfficeUseLines.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// txtOfficeUseHeader
			// 
			this.txtOfficeUseHeader.Location = new System.Drawing.Point(8, 152);
			this.txtOfficeUseHeader.Name = "txtOfficeUseHeader";
			this.txtOfficeUseHeader.Size = new System.Drawing.Size(376, 20);
			this.txtOfficeUseHeader.TabIndex = 5;
			this.txtOfficeUseHeader.Text = "";
			this.toolTip.SetToolTip(this.txtOfficeUseHeader, "Office use header is the text that appears as the header for the office use only.");
			this.txtOfficeUseHeader.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// txtCreditCards
			// 
			this.txtCreditCards.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.txtCreditCards.Location = new System.Drawing.Point(240, 328);
			this.txtCreditCards.Multiline = true;
			this.txtCreditCards.Name = "txtCreditCards";
			this.txtCreditCards.Size = new System.Drawing.Size(176, 104);
			this.txtCreditCards.TabIndex = 9;
			this.txtCreditCards.Text = "";
			this.toolTip.SetToolTip(this.txtCreditCards, "Enter accepted credit cards, one on each line.");
			this.txtCreditCards.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// txtCreditCardHeader
			// 
			this.txtCreditCardHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtCreditCardHeader.Location = new System.Drawing.Point(8, 352);
			this.txtCreditCardHeader.Name = "txtCreditCardHeader";
			this.txtCreditCardHeader.Size = new System.Drawing.Size(216, 20);
			this.txtCreditCardHeader.TabIndex = 7;
			this.txtCreditCardHeader.Text = "";
			this.toolTip.SetToolTip(this.txtCreditCardHeader, "This text appears above the credit card section, typically you would put payment " +
				"instructions");
			this.txtCreditCardHeader.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// txtCreditCardPayment
			// 
			this.txtCreditCardPayment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtCreditCardPayment.Location = new System.Drawing.Point(8, 400);
			this.txtCreditCardPayment.Name = "txtCreditCardPayment";
			this.txtCreditCardPayment.Size = new System.Drawing.Size(216, 20);
			this.txtCreditCardPayment.TabIndex = 8;
			this.txtCreditCardPayment.Text = "";
			this.toolTip.SetToolTip(this.txtCreditCardPayment, "This text appears in the middle of the credit card details. ");
			this.txtCreditCardPayment.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// rbCustomPaperSize
			// 
			this.rbCustomPaperSize.Location = new System.Drawing.Point(8, 40);
			this.rbCustomPaperSize.Name = "rbCustomPaperSize";
			this.rbCustomPaperSize.Size = new System.Drawing.Size(152, 24);
			this.rbCustomPaperSize.TabIndex = 1;
			this.rbCustomPaperSize.Text = "Custom Paper Size";
			this.toolTip.SetToolTip(this.rbCustomPaperSize, "Set a custom paper size, the invoices are designed to be A4/Letter size, anything" +
				" a lot smaller/bigger isn\'t going to look correct. It might be better to print " +
				"the invoices as scalled PDF\'s instead. ");
			this.rbCustomPaperSize.CheckedChanged += new System.EventHandler(this.rbCustomPaperSize_CheckedChanged);
			// 
			// txtOptionItemsPreText
			// 
			this.txtOptionItemsPreText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtOptionItemsPreText.Location = new System.Drawing.Point(8, 56);
			this.txtOptionItemsPreText.Name = "txtOptionItemsPreText";
			this.txtOptionItemsPreText.Size = new System.Drawing.Size(408, 20);
			this.txtOptionItemsPreText.TabIndex = 1;
			this.txtOptionItemsPreText.Text = "";
			this.toolTip.SetToolTip(this.txtOptionItemsPreText, "This text appears before the optional items part of the invoice.");
			// 
			// chkAllowExternalMembership
			// 
			this.chkAllowExternalMembership.Enabled = false;
			this.chkAllowExternalMembership.Location = new System.Drawing.Point(8, 72);
			this.chkAllowExternalMembership.Name = "chkAllowExternalMembership";
			this.chkAllowExternalMembership.Size = new System.Drawing.Size(208, 24);
			this.chkAllowExternalMembership.TabIndex = 2;
			this.chkAllowExternalMembership.Text = "Allow Optional Membership";
			this.toolTip.SetToolTip(this.chkAllowExternalMembership, "If this is set this membership will appear as an option on peoples invoice.");
			this.chkAllowExternalMembership.CheckedChanged += new System.EventHandler(this.chkAllowExternalMembership_CheckedChanged);
			// 
			// txtMinimumMemberAge
			// 
			this.txtMinimumMemberAge.Location = new System.Drawing.Point(8, 72);
			this.txtMinimumMemberAge.Name = "txtMinimumMemberAge";
			this.txtMinimumMemberAge.Size = new System.Drawing.Size(136, 20);
			this.txtMinimumMemberAge.TabIndex = 2;
			this.txtMinimumMemberAge.Text = "";
			this.toolTip.SetToolTip(this.txtMinimumMemberAge, "Minimum age that a member can be to receive this membership. ");
			// 
			// txtMaximumMemberAge
			// 
			this.txtMaximumMemberAge.Location = new System.Drawing.Point(168, 72);
			this.txtMaximumMemberAge.Name = "txtMaximumMemberAge";
			this.txtMaximumMemberAge.Size = new System.Drawing.Size(136, 20);
			this.txtMaximumMemberAge.TabIndex = 3;
			this.txtMaximumMemberAge.Text = "";
			this.toolTip.SetToolTip(this.txtMaximumMemberAge, "Set the maximum age that someone can receive this membership. Leave blank for no " +
				"maximum.");
			// 
			// txtLeftMargin
			// 
			this.txtLeftMargin.Location = new System.Drawing.Point(168, 184);
			this.txtLeftMargin.Name = "txtLeftMargin";
			this.txtLeftMargin.TabIndex = 5;
			this.txtLeftMargin.Text = "";
			this.toolTip.SetToolTip(this.txtLeftMargin, "Left margin of the custom paper size, in millimeters");
			this.txtLeftMargin.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// txtRightMargin
			// 
			this.txtRightMargin.Location = new System.Drawing.Point(168, 136);
			this.txtRightMargin.Name = "txtRightMargin";
			this.txtRightMargin.TabIndex = 4;
			this.txtRightMargin.Text = "";
			this.toolTip.SetToolTip(this.txtRightMargin, "Right margin of the custom paper size, in millimeters");
			this.txtRightMargin.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// txtBottomMargin
			// 
			this.txtBottomMargin.Location = new System.Drawing.Point(168, 88);
			this.txtBottomMargin.Name = "txtBottomMargin";
			this.txtBottomMargin.TabIndex = 3;
			this.txtBottomMargin.Text = "";
			this.toolTip.SetToolTip(this.txtBottomMargin, "Bottom of the custom paper size, in millimeters");
			this.txtBottomMargin.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// txtTopMargin
			// 
			this.txtTopMargin.Location = new System.Drawing.Point(168, 40);
			this.txtTopMargin.Name = "txtTopMargin";
			this.txtTopMargin.TabIndex = 2;
			this.txtTopMargin.Text = "";
			this.toolTip.SetToolTip(this.txtTopMargin, "Top margin of the custom paper size, in millimeters");
			this.txtTopMargin.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// txtWidth
			// 
			this.txtWidth.Location = new System.Drawing.Point(16, 88);
			this.txtWidth.Name = "txtWidth";
			this.txtWidth.TabIndex = 1;
			this.txtWidth.Text = "";
			this.toolTip.SetToolTip(this.txtWidth, "Width of the custom paper size, in millimeters");
			this.txtWidth.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// mainTabs
			// 
			this.mainTabs.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.mainTabs.Controls.Add(this.tpTopTextAndGraphic);
			this.mainTabs.Controls.Add(this.tpRequireInvoiceItems);
			this.mainTabs.Controls.Add(this.tpOptionalItems);
			this.mainTabs.Controls.Add(this.tpFooter);
			this.mainTabs.Controls.Add(this.tpPageSetup);
			this.mainTabs.Location = new System.Drawing.Point(0, 16);
			this.mainTabs.Name = "mainTabs";
			this.mainTabs.SelectedIndex = 0;
			this.mainTabs.Size = new System.Drawing.Size(432, 528);
			this.mainTabs.TabIndex = 0;
			this.mainTabs.SelectedIndexChanged += new System.EventHandler(this.mainTabs_SelectedIndexChanged);
			// 
			// tpTopTextAndGraphic
			// 
			this.tpTopTextAndGraphic.Controls.Add(this.chkUseImage);
			this.tpTopTextAndGraphic.Controls.Add(this.txtInvoiceTitle);
			this.tpTopTextAndGraphic.Controls.Add(this.label2);
			this.tpTopTextAndGraphic.Controls.Add(this.txtHeaderText);
			this.tpTopTextAndGraphic.Controls.Add(this.pbSamplePicture);
			this.tpTopTextAndGraphic.Controls.Add(this.btnChooseImage);
			this.tpTopTextAndGraphic.Controls.Add(this.txtImageLocation);
			this.tpTopTextAndGraphic.Controls.Add(this.lblInvoiceImage);
			this.tpTopTextAndGraphic.Controls.Add(this.lblCurrentImage);
			this.tpTopTextAndGraphic.Controls.Add(this.label1);
			this.tpTopTextAndGraphic.Location = new System.Drawing.Point(4, 22);
			this.tpTopTextAndGraphic.Name = "tpTopTextAndGraphic";
			this.tpTopTextAndGraphic.Size = new System.Drawing.Size(424, 502);
			this.tpTopTextAndGraphic.TabIndex = 0;
			this.tpTopTextAndGraphic.Text = "Header";
			this.tpTopTextAndGraphic.SizeChanged += new System.EventHandler(this.tpTopTextAndGraphic_SizeChanged);
			// 
			// chkUseImage
			// 
			this.chkUseImage.Location = new System.Drawing.Point(8, 96);
			this.chkUseImage.Name = "chkUseImage";
			this.chkUseImage.Size = new System.Drawing.Size(184, 24);
			this.chkUseImage.TabIndex = 2;
			this.chkUseImage.Text = "Use Logo On Invoice";
			this.chkUseImage.CheckedChanged += new System.EventHandler(this.chkUseImage_CheckedChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 48);
			this.label2.Name = "label2";
			this.label2.TabIndex = 21;
			this.label2.Text = "Invoice Title";
			// 
			// pbSamplePicture
			// 
			this.pbSamplePicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pbSamplePicture.Image = ((System.Drawing.Image)(resources.GetObject("pbSamplePicture.Image")));
			this.pbSamplePicture.Location = new System.Drawing.Point(8, 176);
			this.pbSamplePicture.Name = "pbSamplePicture";
			this.pbSamplePicture.Size = new System.Drawing.Size(312, 240);
			this.pbSamplePicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pbSamplePicture.TabIndex = 16;
			this.pbSamplePicture.TabStop = false;
			// 
			// btnChooseImage
			// 
			this.btnChooseImage.Location = new System.Drawing.Point(320, 136);
			this.btnChooseImage.Name = "btnChooseImage";
			this.btnChooseImage.Size = new System.Drawing.Size(24, 23);
			this.btnChooseImage.TabIndex = 4;
			this.btnChooseImage.Text = "...";
			this.btnChooseImage.Click += new System.EventHandler(this.btnChooseImage_Click);
			// 
			// txtImageLocation
			// 
			this.txtImageLocation.Location = new System.Drawing.Point(8, 136);
			this.txtImageLocation.Name = "txtImageLocation";
			this.txtImageLocation.Size = new System.Drawing.Size(312, 20);
			this.txtImageLocation.TabIndex = 3;
			this.txtImageLocation.Text = "";
			// 
			// lblInvoiceImage
			// 
			this.lblInvoiceImage.Location = new System.Drawing.Point(8, 120);
			this.lblInvoiceImage.Name = "lblInvoiceImage";
			this.lblInvoiceImage.TabIndex = 14;
			this.lblInvoiceImage.Text = "Invoice Image";
			// 
			// lblCurrentImage
			// 
			this.lblCurrentImage.Location = new System.Drawing.Point(8, 160);
			this.lblCurrentImage.Name = "lblCurrentImage";
			this.lblCurrentImage.Size = new System.Drawing.Size(256, 23);
			this.lblCurrentImage.TabIndex = 17;
			this.lblCurrentImage.Text = "Current Image (image may be scaled)";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.TabIndex = 19;
			this.label1.Text = "Header Text";
			// 
			// tpRequireInvoiceItems
			// 
			this.tpRequireInvoiceItems.Controls.Add(this.groupBox1);
			this.tpRequireInvoiceItems.Controls.Add(this.chkAllowDiscount);
			this.tpRequireInvoiceItems.Location = new System.Drawing.Point(4, 22);
			this.tpRequireInvoiceItems.Name = "tpRequireInvoiceItems";
			this.tpRequireInvoiceItems.Size = new System.Drawing.Size(424, 502);
			this.tpRequireInvoiceItems.TabIndex = 1;
			this.tpRequireInvoiceItems.Text = "Required Invoice Items";
			// 
			// groupBox1
			// 
			this.groupBox1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.groupBox1.Controls.Add(this.txtRequiredItemsSubText);
			this.groupBox1.Controls.Add(this.chkFreeForm);
			this.groupBox1.Controls.Add(this.chkExternalMembership);
			this.groupBox1.Controls.Add(this.chkMembership);
			this.groupBox1.Controls.Add(this.chkAssets);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Location = new System.Drawing.Point(8, 40);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(408, 448);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Invoice Required Items";
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label3.Location = new System.Drawing.Point(8, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(192, 23);
			this.label3.TabIndex = 10;
			this.label3.Text = "Required Items Sub Text";
			// 
			// tpOptionalItems
			// 
			this.tpOptionalItems.Controls.Add(this.gbOptionalExternalMembership);
			this.tpOptionalItems.Controls.Add(this.txtOptionItemsPreText);
			this.tpOptionalItems.Controls.Add(this.label21);
			this.tpOptionalItems.Controls.Add(this.txtOptionalSubText);
			this.tpOptionalItems.Controls.Add(this.label4);
			this.tpOptionalItems.Controls.Add(this.chkOptionalFreeForm);
			this.tpOptionalItems.Controls.Add(this.chkOptionalExternalMembership);
			this.tpOptionalItems.Controls.Add(this.chkShowOptionalItems);
			this.tpOptionalItems.Location = new System.Drawing.Point(4, 22);
			this.tpOptionalItems.Name = "tpOptionalItems";
			this.tpOptionalItems.Size = new System.Drawing.Size(424, 502);
			this.tpOptionalItems.TabIndex = 2;
			this.tpOptionalItems.Text = "Optional Invoice Items";
			// 
			// gbOptionalExternalMembership
			// 
			this.gbOptionalExternalMembership.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbOptionalExternalMembership.Controls.Add(this.gbMembershipToDisplay);
			this.gbOptionalExternalMembership.Controls.Add(this.chkAllowExternalMembership);
			this.gbOptionalExternalMembership.Controls.Add(this.cbExternalMemberships);
			this.gbOptionalExternalMembership.Controls.Add(this.label23);
			this.gbOptionalExternalMembership.Controls.Add(this.cbExternalOrgs);
			this.gbOptionalExternalMembership.Controls.Add(this.label22);
			this.gbOptionalExternalMembership.Location = new System.Drawing.Point(8, 112);
			this.gbOptionalExternalMembership.Name = "gbOptionalExternalMembership";
			this.gbOptionalExternalMembership.Size = new System.Drawing.Size(408, 304);
			this.gbOptionalExternalMembership.TabIndex = 4;
			this.gbOptionalExternalMembership.TabStop = false;
			this.gbOptionalExternalMembership.Text = "External Membership Options";
			// 
			// gbMembershipToDisplay
			// 
			this.gbMembershipToDisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gbMembershipToDisplay.Controls.Add(this.externalMemberFilter);
			this.gbMembershipToDisplay.Controls.Add(this.label26);
			this.gbMembershipToDisplay.Controls.Add(this.txtMaximumMemberAge);
			this.gbMembershipToDisplay.Controls.Add(this.txtMinimumMemberAge);
			this.gbMembershipToDisplay.Controls.Add(this.label25);
			this.gbMembershipToDisplay.Controls.Add(this.label24);
			this.gbMembershipToDisplay.Controls.Add(this.chkOptionalMembershipAssociated);
			this.gbMembershipToDisplay.Controls.Add(this.chkOptionalMembershipPrimary);
			this.gbMembershipToDisplay.Enabled = false;
			this.gbMembershipToDisplay.Location = new System.Drawing.Point(8, 104);
			this.gbMembershipToDisplay.Name = "gbMembershipToDisplay";
			this.gbMembershipToDisplay.Size = new System.Drawing.Size(384, 192);
			this.gbMembershipToDisplay.TabIndex = 3;
			this.gbMembershipToDisplay.TabStop = false;
			this.gbMembershipToDisplay.Text = "Members to Display Item To:";
			// 
			// externalMemberFilter
			// 
			this.externalMemberFilter.Location = new System.Drawing.Point(8, 112);
			this.externalMemberFilter.Name = "externalMemberFilter";
			this.externalMemberFilter.Size = new System.Drawing.Size(296, 72);
			this.externalMemberFilter.TabIndex = 4;
			// 
			// label26
			// 
			this.label26.Location = new System.Drawing.Point(8, 96);
			this.label26.Name = "label26";
			this.label26.Size = new System.Drawing.Size(144, 23);
			this.label26.TabIndex = 7;
			this.label26.Text = "Valid Membership Types";
			// 
			// label25
			// 
			this.label25.Location = new System.Drawing.Point(168, 56);
			this.label25.Name = "label25";
			this.label25.Size = new System.Drawing.Size(136, 23);
			this.label25.TabIndex = 3;
			this.label25.Text = "Maximum Member Age";
			// 
			// label24
			// 
			this.label24.Location = new System.Drawing.Point(8, 56);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(136, 23);
			this.label24.TabIndex = 2;
			this.label24.Text = "Minimum Member Age";
			// 
			// chkOptionalMembershipAssociated
			// 
			this.chkOptionalMembershipAssociated.Location = new System.Drawing.Point(152, 24);
			this.chkOptionalMembershipAssociated.Name = "chkOptionalMembershipAssociated";
			this.chkOptionalMembershipAssociated.Size = new System.Drawing.Size(144, 24);
			this.chkOptionalMembershipAssociated.TabIndex = 1;
			this.chkOptionalMembershipAssociated.Text = "Secondary Member";
			// 
			// chkOptionalMembershipPrimary
			// 
			this.chkOptionalMembershipPrimary.Location = new System.Drawing.Point(8, 24);
			this.chkOptionalMembershipPrimary.Name = "chkOptionalMembershipPrimary";
			this.chkOptionalMembershipPrimary.Size = new System.Drawing.Size(144, 24);
			this.chkOptionalMembershipPrimary.TabIndex = 0;
			this.chkOptionalMembershipPrimary.Text = "Primary Member";
			// 
			// cbExternalMemberships
			// 
			this.cbExternalMemberships.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbExternalMemberships.Enabled = false;
			this.cbExternalMemberships.Location = new System.Drawing.Point(200, 40);
			this.cbExternalMemberships.Name = "cbExternalMemberships";
			this.cbExternalMemberships.Size = new System.Drawing.Size(176, 21);
			this.cbExternalMemberships.TabIndex = 1;
			this.cbExternalMemberships.SelectedIndexChanged += new System.EventHandler(this.cbExternalMemberships_SelectedIndexChanged);
			// 
			// label23
			// 
			this.label23.Location = new System.Drawing.Point(200, 24);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(168, 23);
			this.label23.TabIndex = 3;
			this.label23.Text = "External Membership";
			// 
			// cbExternalOrgs
			// 
			this.cbExternalOrgs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbExternalOrgs.Location = new System.Drawing.Point(8, 40);
			this.cbExternalOrgs.Name = "cbExternalOrgs";
			this.cbExternalOrgs.Size = new System.Drawing.Size(176, 21);
			this.cbExternalOrgs.TabIndex = 0;
			this.cbExternalOrgs.SelectedIndexChanged += new System.EventHandler(this.cbExternalOrgs_SelectedIndexChanged);
			// 
			// label22
			// 
			this.label22.Location = new System.Drawing.Point(8, 24);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(168, 23);
			this.label22.TabIndex = 1;
			this.label22.Text = "External Organisation";
			// 
			// label21
			// 
			this.label21.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label21.Location = new System.Drawing.Point(8, 40);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(216, 23);
			this.label21.TabIndex = 14;
			this.label21.Text = "Optional Items Text";
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label4.Location = new System.Drawing.Point(8, 424);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(216, 23);
			this.label4.TabIndex = 12;
			this.label4.Text = "Optional Items Sub Text";
			this.label4.Click += new System.EventHandler(this.label4_Click);
			// 
			// tpFooter
			// 
			this.tpFooter.Controls.Add(this.txtCreditCardPayment);
			this.tpFooter.Controls.Add(this.label14);
			this.tpFooter.Controls.Add(this.chkAcceptCreditCards);
			this.tpFooter.Controls.Add(this.txtCreditCardHeader);
			this.tpFooter.Controls.Add(this.txtCreditCards);
			this.tpFooter.Controls.Add(this.label12);
			this.tpFooter.Controls.Add(this.txtOfficeUseHeader);
			this.tpFooter.Controls.Add(this.txtOfficeUseLines);
			this.tpFooter.Controls.Add(this.label10);
			this.tpFooter.Controls.Add(this.txtReturnText);
			this.tpFooter.Controls.Add(this.txtMemberInformationFooter);
			this.tpFooter.Controls.Add(this.label8);
			this.tpFooter.Controls.Add(this.txtMemberInformationHeader);
			this.tpFooter.Controls.Add(this.chkMemberInformation);
			this.tpFooter.Controls.Add(this.label7);
			this.tpFooter.Controls.Add(this.label9);
			this.tpFooter.Controls.Add(this.label11);
			this.tpFooter.Controls.Add(this.label13);
			this.tpFooter.Location = new System.Drawing.Point(4, 22);
			this.tpFooter.Name = "tpFooter";
			this.tpFooter.Size = new System.Drawing.Size(424, 502);
			this.tpFooter.TabIndex = 3;
			this.tpFooter.Text = "Footer";
			// 
			// label14
			// 
			this.label14.Location = new System.Drawing.Point(8, 384);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(168, 23);
			this.label14.TabIndex = 17;
			this.label14.Text = "Credit Card Payment Text";
			// 
			// chkAcceptCreditCards
			// 
			this.chkAcceptCreditCards.Location = new System.Drawing.Point(8, 312);
			this.chkAcceptCreditCards.Name = "chkAcceptCreditCards";
			this.chkAcceptCreditCards.Size = new System.Drawing.Size(184, 24);
			this.chkAcceptCreditCards.TabIndex = 6;
			this.chkAcceptCreditCards.Text = "Accept Credit Cards";
			this.chkAcceptCreditCards.CheckedChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// label12
			// 
			this.label12.Location = new System.Drawing.Point(248, 312);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(160, 23);
			this.label12.TabIndex = 11;
			this.label12.Text = "Accepted Credit Cards";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(208, 184);
			this.label10.Name = "label10";
			this.label10.TabIndex = 7;
			this.label10.Text = "Office Use Table";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 88);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(184, 23);
			this.label8.TabIndex = 4;
			this.label8.Text = "Member Information Footer";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 40);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(184, 23);
			this.label7.TabIndex = 2;
			this.label7.Text = "Member Information Header";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(8, 184);
			this.label9.Name = "label9";
			this.label9.TabIndex = 6;
			this.label9.Text = "Return Text";
			// 
			// label11
			// 
			this.label11.Location = new System.Drawing.Point(8, 136);
			this.label11.Name = "label11";
			this.label11.TabIndex = 10;
			this.label11.Text = "Office Use Header";
			// 
			// label13
			// 
			this.label13.Location = new System.Drawing.Point(8, 336);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(168, 23);
			this.label13.TabIndex = 15;
			this.label13.Text = "Credit Card Header";
			// 
			// tpPageSetup
			// 
			this.tpPageSetup.Controls.Add(this.gbCustomPaperSize);
			this.tpPageSetup.Controls.Add(this.rbCustomPaperSize);
			this.tpPageSetup.Controls.Add(this.rbSelectPaperSize);
			this.tpPageSetup.Controls.Add(this.cbPageSize);
			this.tpPageSetup.Location = new System.Drawing.Point(4, 22);
			this.tpPageSetup.Name = "tpPageSetup";
			this.tpPageSetup.Size = new System.Drawing.Size(424, 502);
			this.tpPageSetup.TabIndex = 4;
			this.tpPageSetup.Text = "Page Setup";
			// 
			// gbCustomPaperSize
			// 
			this.gbCustomPaperSize.Controls.Add(this.txtLeftMargin);
			this.gbCustomPaperSize.Controls.Add(this.txtRightMargin);
			this.gbCustomPaperSize.Controls.Add(this.txtBottomMargin);
			this.gbCustomPaperSize.Controls.Add(this.txtTopMargin);
			this.gbCustomPaperSize.Controls.Add(this.txtWidth);
			this.gbCustomPaperSize.Controls.Add(this.txtHeight);
			this.gbCustomPaperSize.Controls.Add(this.label15);
			this.gbCustomPaperSize.Controls.Add(this.label16);
			this.gbCustomPaperSize.Controls.Add(this.label17);
			this.gbCustomPaperSize.Controls.Add(this.label18);
			this.gbCustomPaperSize.Controls.Add(this.label19);
			this.gbCustomPaperSize.Controls.Add(this.label20);
			this.gbCustomPaperSize.Enabled = false;
			this.gbCustomPaperSize.Location = new System.Drawing.Point(8, 72);
			this.gbCustomPaperSize.Name = "gbCustomPaperSize";
			this.gbCustomPaperSize.Size = new System.Drawing.Size(288, 216);
			this.gbCustomPaperSize.TabIndex = 3;
			this.gbCustomPaperSize.TabStop = false;
			this.gbCustomPaperSize.Text = "Customer Paper Size";
			// 
			// txtHeight
			// 
			this.txtHeight.Location = new System.Drawing.Point(16, 40);
			this.txtHeight.Name = "txtHeight";
			this.txtHeight.TabIndex = 0;
			this.txtHeight.Text = "Height of the custom paper size, in millimeters";
			this.txtHeight.TextChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// label15
			// 
			this.label15.Location = new System.Drawing.Point(16, 72);
			this.label15.Name = "label15";
			this.label15.TabIndex = 13;
			this.label15.Text = "Width";
			// 
			// label16
			// 
			this.label16.Location = new System.Drawing.Point(168, 24);
			this.label16.Name = "label16";
			this.label16.TabIndex = 12;
			this.label16.Text = "Top Margin";
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(168, 168);
			this.label17.Name = "label17";
			this.label17.TabIndex = 11;
			this.label17.Text = "Left Margin";
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(168, 120);
			this.label18.Name = "label18";
			this.label18.TabIndex = 10;
			this.label18.Text = "Right Margin";
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(168, 72);
			this.label19.Name = "label19";
			this.label19.TabIndex = 9;
			this.label19.Text = "Bottom Margin";
			// 
			// label20
			// 
			this.label20.Location = new System.Drawing.Point(16, 24);
			this.label20.Name = "label20";
			this.label20.TabIndex = 6;
			this.label20.Text = "Height";
			// 
			// rbSelectPaperSize
			// 
			this.rbSelectPaperSize.Checked = true;
			this.rbSelectPaperSize.Location = new System.Drawing.Point(8, 16);
			this.rbSelectPaperSize.Name = "rbSelectPaperSize";
			this.rbSelectPaperSize.Size = new System.Drawing.Size(144, 24);
			this.rbSelectPaperSize.TabIndex = 0;
			this.rbSelectPaperSize.TabStop = true;
			this.rbSelectPaperSize.Text = "Select Paper Size";
			this.rbSelectPaperSize.CheckedChanged += new System.EventHandler(this.rbSelectPaperSize_CheckedChanged);
			// 
			// cbPageSize
			// 
			this.cbPageSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPageSize.Items.AddRange(new object[] {
															"A4",
															"Legal",
															"Letter"});
			this.cbPageSize.Location = new System.Drawing.Point(160, 16);
			this.cbPageSize.Name = "cbPageSize";
			this.cbPageSize.Size = new System.Drawing.Size(121, 21);
			this.cbPageSize.TabIndex = 2;
			this.cbPageSize.SelectedIndexChanged += new System.EventHandler(this.DataNeedsToBeSaved);
			// 
			// helpProvider
			// 
			this.helpProvider.HelpNamespace = "ClubManager.chm";
			// 
			// DesignInvoice
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(432, 545);
			this.Controls.Add(this.mainTabs);
			this.helpProvider.SetHelpKeyword(this, "Design Invoice.html");
			this.helpProvider.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.Topic);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu;
			this.MinimumSize = new System.Drawing.Size(440, 560);
			this.Name = "DesignInvoice";
			this.helpProvider.SetShowHelp(this, true);
			this.Text = "DesignInvoice";
			this.Load += new System.EventHandler(this.DesignInvoice_Load);
			this.mainTabs.ResumeLayout(false);
			this.tpTopTextAndGraphic.ResumeLayout(false);
			this.tpRequireInvoiceItems.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tpOptionalItems.ResumeLayout(false);
			this.gbOptionalExternalMembership.ResumeLayout(false);
			this.gbMembershipToDisplay.ResumeLayout(false);
			this.tpFooter.ResumeLayout(false);
			this.tpPageSetup.ResumeLayout(false);
			this.gbCustomPaperSize.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The help path is rebuilt from the executable's folder, which replaces the bare file name
		/// the designer set, so help is found whatever the working directory is.
		/// </summary>
		private void DesignInvoice_Load(object sender, System.EventArgs e)
		{
			UpdateInvoicesMenu();
			UpdateExternalOrganisations();
			helpProvider.HelpNamespace = Path.GetDirectoryName(Application.ExecutablePath) + @"\ClubManager.chm";
			
		}

		private void UpdateExternalOrganisations()
		{
			// Sorted is set before any item is added so the organisations are listed
			// alphabetically; the list is not cleared first, so this runs once from Load.
			cbExternalOrgs.Sorted = true;
			foreach(ExternalOrganisation exOrg in clubDataManager.ExternalOrganisationsCollection)
				cbExternalOrgs.Items.Add(exOrg.OrganisationName);
		}

		/// <summary>
		/// A single handler shared by many controls; it only raises the flag and never saves.
		/// </summary>
		private void DataNeedsToBeSaved(object sender, System.EventArgs e)
		{
			dataNeedsToSave = true;
		}
		
		private void miClose_Click(object sender, System.EventArgs e)
		{			
			// CheckSave returns false only when the user chooses Cancel, so the form stays open in
			// that case.
			if (CheckSave())
				this.Close();
		}

		private void UpdateInvoicesMenu()
		{
			// The Load Invoice submenu is rebuilt from scratch on each call so that added and
			// deleted names show up at once.
			miInvoiceList.MenuItems.Clear();
			
			System.Collections.ArrayList keys = new System.Collections.ArrayList(invoices.Keys);
			// The keys are strings, so the default comparer gives an ordinal-style alphabetical
			// menu, for example "Annual" before "Junior".
			keys.Sort();

			if (keys.Count == 0)
				miDeleteInvoice.Enabled = false;
			else
				miDeleteInvoice.Enabled = true;

			// The menu text is the hashtable key; LoadInvoice reads it back from the clicked item
			// to find the invoice.
			foreach (string key in keys)
				miInvoiceList.MenuItems.Add(key, new System.EventHandler(this.LoadInvoice));
		}

		private void LoadInvoice(object sender, System.EventArgs e)
		{
			MenuItem menuItem = (MenuItem)sender;
			// Unsaved edits are dealt with before the working invoice is replaced; Cancel leaves
			// the current invoice untouched.
			if (!CheckSave())
				return;

			// A copy is edited so that changes reach the stored entry only when SaveInvoice puts a
			// new copy back.
			invoiceDetails = ((InvoiceDetails)invoices[menuItem.Text]).Copy();
			DisplayInvoice(invoiceDetails);
			
			this.Text = invoiceDetails.InvoiceName;
			// Cleared after DisplayInvoice, because filling the controls fires DataNeedsToBeSaved.
			dataNeedsToSave = false;
		}

		private void miLoadInvoice_Click(object sender, System.EventArgs e)
		{
			string fileName = "";
			OpenFileDialog fileOpenDialog = new OpenFileDialog();

			fileOpenDialog.Title = "Select Report";
			fileOpenDialog.Filter = "Club Manager Invoice (*.cminv)|*.cminv|All Files (*.*)|*.*";
			fileOpenDialog.FilterIndex = 1;
			fileOpenDialog.RestoreDirectory = true;

			if (fileOpenDialog.ShowDialog() == DialogResult.OK)
			    fileName = fileOpenDialog.FileName;
			else  
				fileName = "";

			if (fileName != "") 
			{
				Stream stream = File.OpenRead(fileName);
				System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();				
				// ClubDataBinder is given the job of resolving the serialized type names during
				// deserialization.
				bformatter.Binder = new ClubDataBinder();
				
				try
				{
					// The imported invoice becomes the working invoice through DisplayInvoice. Its
					// name and the window title are left as they are, so a later Save uses
					// whatever name the object carries.
					InvoiceDetails invoice = (InvoiceDetails)bformatter.Deserialize(stream);
					DisplayInvoice(invoice);
					dataNeedsToSave = false;
				}
				catch (Exception ex)
				{
					// A failure in deserialization, in the cast or in display ends up here, and
					// the finally block still closes the file.
					log.Debug("Error loading report: ", ex);
					MessageBox.Show("The selected file was not a valid invoice file.", "Invalid file selected");
				}
				finally
				{
					stream.Close();
				}

			}
		}

		private void DisplayInvoice(InvoiceDetails invoiceToDisplay)
		{	
			// Assigned first because DisplayImage and all the reads below go through the field,
			// not the parameter.
			invoiceDetails = invoiceToDisplay;
			DisplayImage();

			txtHeaderText.Text = invoiceDetails.HeaderText;
			txtInvoiceTitle.Text = invoiceDetails.InvoiceTitle;
			chkAllowDiscount.Checked = invoiceDetails.AllowDiscount;
			chkMembership.Checked = invoiceDetails.IncludeMembership;
			chkAssets.Checked = invoiceDetails.IncludeAssets;
			chkExternalMembership.Checked = invoiceDetails.IncludeExternalMembership;
			chkFreeForm.Checked = invoiceDetails.IncludeRequiredFreeFormInvoiceItems;
			txtRequiredItemsSubText.Text = invoiceDetails.RequiredItemsSubText;
			chkShowOptionalItems.Checked = invoiceDetails.IncludeOptionalItems;
			chkOptionalExternalMembership.Checked = invoiceDetails.IncludeOptionalExternalMembership;
			chkOptionalFreeForm.Checked = invoiceDetails.IncludeOptionalFreeFormInvoiceItems;
			txtOptionalSubText.Text = invoiceDetails.OptionalItemsSubText;
			txtOptionItemsPreText.Text = invoiceDetails.OptionalItemsPreText;
			chkMemberInformation.Checked = invoiceDetails.ShowMemberInformation;
			txtMemberInformationHeader.Text = invoiceDetails.MemberInformationHeaderText;
			txtMemberInformationFooter.Text = invoiceDetails.MemberInformationFooterText;
			txtReturnText.Text = invoiceDetails.ReturnText;
			
			// Each office use line is followed by CRLF and the trailing CRLF is trimmed; for
			// example, items "Paid" and "Date" give "Paid\r\nDate". AddTextItems splits this text
			// back into the list.
			char[] trimChars = "\r\n".ToCharArray();
			string output = "";
			foreach (string line in invoiceDetails.OfficeUseItems)
				output += line + "\r\n";
			txtOfficeUseLines.Text = output.TrimEnd(trimChars);
			
			txtOfficeUseHeader.Text = invoiceDetails.OfficeUseHeader;
			chkAcceptCreditCards.Checked = invoiceDetails.AcceptCreditCards;
			txtCreditCardHeader.Text = invoiceDetails.CreditCardPaymentHeader;
			txtCreditCardPayment.Text = invoiceDetails.CreditCardPaymentText;

			output = "";
			foreach (string line in invoiceDetails.CardTypesOptions)
				output += line  + "\r\n";
			txtCreditCards.Text = output.TrimEnd(trimChars);

			txtHeight.Text = invoiceDetails.Height.ToString();
			txtBottomMargin.Text = invoiceDetails.MarginBottom.ToString();
			txtLeftMargin.Text = invoiceDetails.MarginLeft.ToString();
			txtRightMargin.Text = invoiceDetails.MarginRight.ToString();
			txtTopMargin.Text = invoiceDetails.MarginTop.ToString();
			txtWidth.Text = invoiceDetails.Width.ToString();

			// Selects the combo entry whose text matches the stored page size; if none of A4,
			// Legal or Letter matches, the previous selection stays.
			for(int cnt=0; cnt < cbPageSize.Items.Count; cnt++)
				if (cbPageSize.Items[cnt].ToString() == invoiceDetails.PageSize)
					cbPageSize.SelectedIndex = cnt;

			// Checking a radio button fires its CheckedChanged handler, which switches between the
			// preset combo and the custom size group.
			if (invoiceDetails.PresetPageSize)
				rbSelectPaperSize.Checked = true;
			else
				rbCustomPaperSize.Checked = true;

			// Set to null before the organisation combo is cleared. Any SelectedIndexChanged event
			// raised by clearing then calls GetExternalMembershipDetails with nothing to flush, so
			// the new invoice's mappings are not written from the old editor state.
			currentExternalMembership = null;
			cbExternalOrgs.SelectedIndex = -1;
			cbExternalOrgs.Text = "Select External Organisation...";
			cbExternalMemberships.Enabled = false;
			// The optional membership editor is enabled only when the invoice includes optional
			// external memberships.
			gbOptionalExternalMembership.Enabled = invoiceDetails.IncludeOptionalExternalMembership;
		}

		private void  miInvoices_Click(object sender, System.EventArgs e)
		{
			
		}

		private void btnChooseImage_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog fileDialog = new OpenFileDialog();

			fileDialog.Title = "Select Image File";
			fileDialog.Filter = "Image Files (*.bmp;*.gif;*.jpg;*.png;*jpe;*.jpeg)|*.bmp;*.gif;*.jpg;*.png;*.jpe;*.jpeg|All files (*.*)|*.*|JPEG Images (*.jpg)|*.jpg|GIF Images (*.gif)|*.gif|PNG Images (*.png)|*.png|Windows Bitmap (*.bmp)|*.bmp";
			fileDialog.FilterIndex = 0;
			fileDialog.RestoreDirectory = true;
			
			string fileName = "";
			// If the dialog is cancelled, fileName stays empty and File.Exists fails, so the logo
			// is kept.
			if (fileDialog.ShowDialog() == DialogResult.OK)
				fileName = fileDialog.FileName;

			// A wait cursor is shown while the bitmap loads; Update repaints so it appears before
			// the load blocks.
			this.Cursor = Cursors.WaitCursor;
			this.Update();
			if (File.Exists(fileName))
				invoiceDetails.Logo = new Bitmap(fileName);
			DisplayImage();

			// The flag is set whether or not a file was chosen.
			dataNeedsToSave = true;
			this.Cursor = Cursors.Default;
		}
		
		/// <summary>
		/// Scales the preview to fit the logo. It first fixes the height at the default and scales
		/// the width to match; if that width does not fit the tab, it fits the width inside the
		/// tab's side margins and scales the height. For example, with a 240 px default height and
		/// a 400x200 logo, the stretch is 1.2 and the width 480. On a 424 px tab the allowed width
		/// is 424 - 2*8 = 408, so the stretch is 1.02 and the preview is 408x204.
		/// </summary>
		private void DisplayImage()
		{
			if (invoiceDetails.Logo != null)
			{
				// Checking the box fires chkUseImage_CheckedChanged, which enables the image
				// controls.
				chkUseImage.Checked = true;

				pbSamplePicture.Height = pictureBoxDefaultHeight;
				
				double pictureStretchVert = (double)pbSamplePicture.Height / (double)invoiceDetails.Logo.Size.Height;

				int newWidth = Convert.ToInt32(invoiceDetails.Logo.Size.Width * pictureStretchVert);

				// This test uses the full tab width, while the fallback subtracts the picture
				// box's left offset on both sides.
				if (newWidth < tpTopTextAndGraphic.Width)
				{
					pbSamplePicture.Width = newWidth;
				}
				else
				{
					int newWidthAllowed = tpTopTextAndGraphic.Width - (pbSamplePicture.Location.X * 2);
					double pictureStretchHorz = (double)newWidthAllowed / (double)invoiceDetails.Logo.Size.Width;
					pbSamplePicture.Width = newWidthAllowed;
					pbSamplePicture.Height = Convert.ToInt32(invoiceDetails.Logo.Size.Height * pictureStretchHorz);

				}

				pbSamplePicture.Image = invoiceDetails.Logo;
			}
			else
			{
				// If the box is already unchecked, no CheckedChanged event is raised, so the image
				// controls are disabled directly on the next line.
				chkUseImage.Checked = false;
				EnableImageOptions(false);
				pbSamplePicture.Image = null;
				pbSamplePicture.Height = pictureBoxDefaultHeight;
				pbSamplePicture.Width = pictureBoxDefaultWidth;
			}
		}
		
		private void tpTopTextAndGraphic_SizeChanged(object sender, System.EventArgs e)
		{
			// Rescales the preview whenever the header tab is resized, for example when the form
			// is resized.
			DisplayImage();
		}

		private void miSaveInvoice_Click(object sender, System.EventArgs e)
		{
			string fileName = "";
			SaveFileDialog fileSaveDialog = new SaveFileDialog();

			fileSaveDialog.Title = "Save Club Data File";
			fileSaveDialog.Filter = "Club Manager Invoice (*.cminv)|*.cminv|All Files (*.*)|*.*";
			fileSaveDialog.FilterIndex = 1;
			fileSaveDialog.RestoreDirectory = true;

			if (fileSaveDialog.ShowDialog() == DialogResult.OK)
			    fileName = fileSaveDialog.FileName;
			else  
				fileName = "";

			if (fileName != "") 
			{
				// The chosen path is passed through FileUtils.AddExtension with cminv before the
				// file is created.
				fileName = TalvoTec.FileUtils.AddExtension(fileName, "cminv");
				try
				{
					System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
					Stream stream = File.Create(fileName);
					// Writes the working object as it stands. Control edits reach it only after a
					// save has run GetInvoiceDetailsFromForm, or through the image and membership
					// code.
					bformatter.Serialize(stream, invoiceDetails);
					stream.Close();
				}
				catch(UnauthorizedAccessException exception)
				{
					log.Debug("Access Denied: " + exception.Message);
					DialogResult result = MessageBox.Show("Unable to access file, probably locked or read only.\n\nDo you wish to save to another location?", "Access Denied", MessageBoxButtons.YesNo);
					// Choosing Yes runs this handler again, which reopens the save dialog; other
					// exceptions are not caught here.
					if (result == DialogResult.Yes)
						miSaveInvoice_Click(sender, e);
				}

			}
		}

		private void miSaveInvoiceAs_Click(object sender, System.EventArgs e)
		{
			// Always asks for a name, even when the invoice already has one.
			SaveAsInvoice();			
		}

		private void miSaveIntoDataFile_Click(object sender, System.EventArgs e)
		{
			// Saves under the current name, or asks for one if there is none.
			SaveInvoice();			
		}

		private void SaveInvoice()
		{
			// An invoice that already has a name is overwritten in place; one without a name goes
			// through the Save As dialog.
			if (invoiceDetails != null && invoiceDetails.InvoiceName != "")
			{
				string tempInvoiceName = invoiceDetails.InvoiceName;

				invoiceDetails = GetInvoiceDetailsFromForm();
				invoiceDetails.InvoiceName = tempInvoiceName;
				// Stores a copy so that later edits do not change the saved entry. The menu is not
				// rebuilt because the set of keys is unchanged.
				invoices[tempInvoiceName] = invoiceDetails.Copy();
				
				dataNeedsToSave = false;
				clubDataManager.DataUpdated();
			}
			else
				SaveAsInvoice();			
		}

		
		private InvoiceDetails GetInvoiceDetailsFromForm()
		{
			// Clearing the check box drops the logo from the working object here, so it cannot be
			// restored later without choosing the image file again.
			if (!chkUseImage.Checked)
				invoiceDetails.Logo = null;

			invoiceDetails.HeaderText = txtHeaderText.Text;
			invoiceDetails.InvoiceTitle = txtInvoiceTitle.Text;
			invoiceDetails.AllowDiscount = chkAllowDiscount.Checked;
			invoiceDetails.IncludeMembership = chkMembership.Checked;
			invoiceDetails.IncludeAssets = chkAssets.Checked;
			invoiceDetails.IncludeExternalMembership = chkExternalMembership.Checked;
			invoiceDetails.IncludeRequiredFreeFormInvoiceItems = chkFreeForm.Checked;
			invoiceDetails.IncludeOptionalItems = chkShowOptionalItems.Checked;
			invoiceDetails.IncludeOptionalExternalMembership = chkOptionalExternalMembership.Checked;
			invoiceDetails.IncludeOptionalFreeFormInvoiceItems = chkOptionalFreeForm.Checked;
			invoiceDetails.RequiredItemsSubText =txtRequiredItemsSubText.Text;
			invoiceDetails.ShowMemberInformation = chkMemberInformation.Checked;
			invoiceDetails.MemberInformationHeaderText = txtMemberInformationHeader.Text;
			invoiceDetails.MemberInformationFooterText = txtMemberInformationFooter.Text;
			invoiceDetails.ReturnText = txtReturnText.Text;
			invoiceDetails.OptionalItemsSubText = txtOptionalSubText.Text;
			invoiceDetails.OptionalItemsPreText = txtOptionItemsPreText.Text;
			
			// The lists are cleared before they are refilled, so repeated saves do not add the
			// same lines twice.
			invoiceDetails.OfficeUseItems.Clear();
			AddTextItems(txtOfficeUseLines.Text, invoiceDetails.OfficeUseItems);

			invoiceDetails.OfficeUseHeader = txtOfficeUseHeader.Text;
			invoiceDetails.AcceptCreditCards = chkAcceptCreditCards.Checked;
			invoiceDetails.CreditCardPaymentHeader = txtCreditCardHeader.Text;
			invoiceDetails.CreditCardPaymentText = txtCreditCardPayment.Text;

			invoiceDetails.CardTypesOptions.Clear();
			AddTextItems(txtCreditCards.Text, invoiceDetails.CardTypesOptions);
			
			try
			{invoiceDetails.MarginBottom = Convert.ToDouble(txtBottomMargin.Text);}
			catch{invoiceDetails.MarginBottom = DEFAULT_MARGIN;}

			try
			{invoiceDetails.MarginLeft = Convert.ToDouble(txtLeftMargin.Text);}
			catch{invoiceDetails.MarginLeft = DEFAULT_MARGIN;}

			try
			{invoiceDetails.MarginRight = Convert.ToDouble(txtRightMargin.Text);}
			catch{invoiceDetails.MarginRight = DEFAULT_MARGIN;}

			try
			{invoiceDetails.MarginTop = Convert.ToDouble(txtTopMargin.Text);}
			catch{invoiceDetails.MarginTop = DEFAULT_MARGIN;}

			invoiceDetails.PageSize = cbPageSize.Text;
			invoiceDetails.PresetPageSize = rbSelectPaperSize.Checked;
			
			try{invoiceDetails.Width = Convert.ToDouble(txtWidth.Text);}
			catch{invoiceDetails.Width = DEFAULT_WIDTH;}

			try{invoiceDetails.Height = Convert.ToDouble(txtHeight.Text);}
			catch{invoiceDetails.Height = DEFAULT_HEIGHT;}

			// Runs last so that the external membership now open in the editor is also stored in
			// the invoice's mappings.
			GetExternalMembershipDetails();

			return invoiceDetails;
		}

		/// <summary>
		/// Splits on LF and trims each piece, which also removes the CR of CRLF: "Visa\r\nAmex"
		/// becomes "Visa" and "Amex". An empty box gives a single empty item, and a trailing
		/// newline gives an empty last item.
		/// </summary>
		private void AddTextItems(string textToAdd, ArrayList arrayToAddTo)
		{			
			string[] items = textToAdd.Split('\n');
			for(int cnt = 0; cnt < items.Length; cnt++)
				arrayToAddTo.Add(items[cnt].Trim());	
		}

		private void SaveAsInvoice()
		{
			// The form is read before the dialog opens, so the copy stored later holds the values
			// shown at this moment.
			invoiceDetails = GetInvoiceDetailsFromForm();

			string[] currentInvoices = new string[invoices.Count];
			int count = 0;
			foreach(string name in invoices.Keys)
				currentInvoices[count++] = name;
			
			// The dialog receives the existing invoice names. It is shown without blocking, so
			// this method returns before a name is chosen and the result arrives later through
			// saveDialog_DialogResults.
			ReportSaveDialog saveDialog = new ReportSaveDialog(currentInvoices, "Invoice");
			saveDialog.DialogResults += new ClubManagerInterface.ReportSaveDialog.ReportSaveDialogResultEventHandler(this.saveDialog_DialogResults);	
			saveDialog.Show();
			FormLocationHandler handler = new FormLocationHandler("ClubManager");
			handler.HandleForm("ReportSaveDialog", saveDialog);
		}
	
		private void saveDialog_DialogResults(object sender, ReportSaveDialogEventArgs e)	
		{
			// An empty name stores nothing, but DataUpdated is still called below.
			if (e.ReportName.Length > 0)
			{
				invoiceDetails.InvoiceName = e.ReportName;
				// When replacing, the indexer overwrites the entry; otherwise Hashtable.Add throws
				// ArgumentException if the name is already a key.
				if (e.ReplaceReport)
					invoices[e.ReportName] = invoiceDetails.Copy();
				else
					invoices.Add(e.ReportName, invoiceDetails.Copy());
				
				dataNeedsToSave = false;
				UpdateInvoicesMenu();
			}
			clubDataManager.DataUpdated();
		}

		private void label4_Click(object sender, System.EventArgs e)
		{
		
		}

		private void miDeleteInvoice_Click(object sender, System.EventArgs e)
		{
			// The current names are collected for the delete dialog, which also runs without
			// blocking and reports back through deleteDialog_DialogResults.
			string[] currentInvoices = new string[invoices.Keys.Count];
			int count = 0;
			foreach(string name in invoices.Keys)
				currentInvoices[count++] = name;
			
			ReportDeleteDialog deleteDialog = new ReportDeleteDialog(currentInvoices, "Invoice");
			deleteDialog.DialogResults += new ClubManagerInterface.ReportDeleteDialog.ReportDeleteDialogResultEventHandler(this.deleteDialog_DialogResults);	
			deleteDialog.Show();
			FormLocationHandler handler = new FormLocationHandler("ClubManager");
			handler.HandleForm("ReportDeleteDialog", deleteDialog);
		}

		private void deleteDialog_DialogResults(object sender, ReportDeleteDialogEventArgs e)	
		{
			// Removing a key that is not there does nothing. The working invoice stays on screen
			// even if it was the one deleted.
			invoices.Remove(e.ReportName);
			UpdateInvoicesMenu();
			clubDataManager.DataIsDirty = true;
		}

		private void rbCustomPaperSize_CheckedChanged(object sender, System.EventArgs e)
		{
			// Marks the form dirty and enables the custom size fields in place of the preset
			// combo.
			dataNeedsToSave = true;
			ChangePageSizeEnabled(false);
		}

		private void rbSelectPaperSize_CheckedChanged(object sender, System.EventArgs e)
		{
			dataNeedsToSave = true;
			ChangePageSizeEnabled(true);
		}

		private void ChangePageSizeEnabled(bool selectPaperSize)
		{
			// Only one of the preset combo and the custom size group is enabled at a time.
			cbPageSize.Enabled = selectPaperSize;
			gbCustomPaperSize.Enabled = !selectPaperSize;
		}

		private void mainTabs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		
		}
		
		private void chkOptionalExternalMembership_CheckedChanged(object sender, System.EventArgs e)
		{
			DataNeedsToBeSaved(sender, e);
			// The whole external membership editor follows this check box.
			gbOptionalExternalMembership.Enabled = chkOptionalExternalMembership.Checked;
		}

		/// <summary>
		/// Flushes the editor into currentExternalMembership. When Allow is checked, it copies the
		/// flags, ages and type filter and adds the mapping if it is not already present. When
		/// Allow is unchecked, it removes the mapping. An age that cannot be parsed is stored as -1
		/// and its box is cleared; UpdateExternalMembershipCollection shows -1 as an empty box. The
		/// dirty flag is raised whenever a mapping is current, even if nothing changed.
		/// </summary>
		private void GetExternalMembershipDetails()
		{
			if (currentExternalMembership != null)
			{
				if (chkAllowExternalMembership.Checked)
				{
					currentExternalMembership.ForPrimaryMember = chkOptionalMembershipPrimary.Checked;
					currentExternalMembership.ForAssociatedMember = chkOptionalMembershipAssociated.Checked;
					try
					{currentExternalMembership.MaximumAge = Convert.ToDouble(txtMaximumMemberAge.Text);}
					catch
					{
						currentExternalMembership.MaximumAge = -1;
						txtMaximumMemberAge.Text = "";
					}
				
					try
					{currentExternalMembership.MinimumAge = Convert.ToDouble(txtMinimumMemberAge.Text);}
					catch
					{
						currentExternalMembership.MinimumAge = -1;
						txtMinimumMemberAge.Text = "";
					}

					currentExternalMembership.MembershipTypeFilter = externalMemberFilter.UpdateMembershipTypeFilter();

					if (!invoiceDetails.OptionalExternalMembershipMappings.Contains(currentExternalMembership))
						invoiceDetails.OptionalExternalMembershipMappings.Add(currentExternalMembership);
					dataNeedsToSave = true;
				}
				else
				{
					if (invoiceDetails.OptionalExternalMembershipMappings.Contains(currentExternalMembership))
						invoiceDetails.OptionalExternalMembershipMappings.Remove(currentExternalMembership);
					dataNeedsToSave = true;
				}
			}
		}

		private void UpdateExternalMembershipCollection()
		{			
			// Both an organisation and a membership type must be selected before any mapping can
			// be edited.
			if (cbExternalOrgs.SelectedIndex != -1 && cbExternalMemberships.SelectedIndex != -1)
			{
				chkAllowExternalMembership.Enabled = true;
				InvoiceDetailsOptionalExternalMembership item = GetExternalMembership();
				if (item != null)
				{
					// An existing mapping is loaded into the controls; checking Allow fires its
					// handler, which also enables the group.
					chkAllowExternalMembership.Checked = true;
					gbMembershipToDisplay.Enabled = true;			
					currentExternalMembership = item;
					chkOptionalMembershipPrimary.Checked = item.ForPrimaryMember;
					chkOptionalMembershipAssociated.Checked = item.ForAssociatedMember;
					if (item.MaximumAge == -1)
						txtMaximumMemberAge.Text = "";
					else
						txtMaximumMemberAge.Text = Convert.ToString(item.MaximumAge);
					if (item.MinimumAge == -1)
						txtMinimumMemberAge.Text = "";
					else
						txtMinimumMemberAge.Text = Convert.ToString(item.MinimumAge);

					externalMemberFilter.InitData(item.MembershipTypeFilter, clubDataManager.ClubMembershipTypes);					
				}
				else
				{
					chkAllowExternalMembership.Checked = false;
					gbMembershipToDisplay.Enabled = false;
					currentExternalMembership = null;					
					// An unchecked pair gets a fresh mapping object that is not added to the
					// invoice. GetExternalMembershipDetails adds it only if Allow is checked when
					// the selection next moves or the form is read.
					currentExternalMembership = GetNewExternalMembership();					

					externalMemberFilter.InitData(null, clubDataManager.ClubMembershipTypes);
				}
			}
			else
			{
				chkAllowExternalMembership.Enabled = false;
				gbMembershipToDisplay.Enabled = false;
				currentExternalMembership = null;
			}
		}
		
		private InvoiceDetailsOptionalExternalMembership GetExternalMembership()
		{
			InvoiceDetailsOptionalExternalMembership membership = null;

			if (cbExternalOrgs.SelectedIndex != -1 && cbExternalMemberships.SelectedIndex != -1)
			{				
				// Matches by the displayed names; if more than one mapping matches, the last one
				// in the list is returned.
				foreach(InvoiceDetailsOptionalExternalMembership item in invoiceDetails.OptionalExternalMembershipMappings)
				{					
					if (cbExternalOrgs.Text == item.ExternalOrg.OrganisationName && 
						cbExternalMemberships.Text == item.ExternalMembership.MembershipTypeName )
					{					
						membership = item;						
					}							
				}
			
			}

			return membership;
		}

		private InvoiceDetailsOptionalExternalMembership GetNewExternalMembership()
		{			
			if (cbExternalOrgs.SelectedIndex != -1 && cbExternalMemberships.SelectedIndex != -1)
			{
				ExternalOrganisation org = null;
				ClubManagerData.MembershipType item = null;

				// Finds the organisation and membership type objects whose names match the combo
				// texts; if either is not found, null is returned.
				foreach(ExternalOrganisation organisation in clubDataManager.ExternalOrganisationsCollection)
				{
					if (organisation.OrganisationName == cbExternalOrgs.Text)
					{
						org = organisation;
						foreach(ClubManagerData.MembershipType membershipType in organisation.MembershipTypesCollection)
						{
							if (membershipType.MembershipTypeName == cbExternalMemberships.Text)						
								item = membershipType;
						}
					}
				}

				if (org != null && item != null)
					return new InvoiceDetailsOptionalExternalMembership(org, item);				
			}
			return null;
		}

		private void chkAllowExternalMembership_CheckedChanged(object sender, System.EventArgs e)
		{
			gbMembershipToDisplay.Enabled = chkAllowExternalMembership.Checked;
		}

		private void cbExternalOrgs_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Flushes the edits for the old pair before the selection changes, then loads the
			// editor for the new one.
			GetExternalMembershipDetails();
			UpdateExternalMembershipCollection();

			if (cbExternalOrgs.SelectedIndex != -1)
			{
				// The membership list is rebuilt from the newly selected organisation, and the
				// user must pick a type again.
				cbExternalMemberships.Items.Clear();
			
				foreach(ExternalOrganisation item in clubDataManager.ExternalOrganisationsCollection)
				{
					if (item.OrganisationName == cbExternalOrgs.Text)
					{
						foreach(ClubManagerData.MembershipType membershipType in item.MembershipTypesCollection)
							cbExternalMemberships.Items.Add(membershipType.MembershipTypeName);					
					}
				}
				cbExternalMemberships.Text = "Select Membership Type...";
				cbExternalMemberships.Enabled = true;
			}
			else
				cbExternalMemberships.Enabled = false;
		}

		private void cbExternalMemberships_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Same order as for an organisation change: store the previous pair's edits, then load
			// the newly selected pair.
			GetExternalMembershipDetails();
			UpdateExternalMembershipCollection();
		}

		/// <summary>
		/// Returns true when the caller may go ahead: nothing to save, Yes or No. For an invoice
		/// that goes to Save As, the non-modal dialog opens and true is returned before a name is
		/// chosen.
		/// </summary>
		private bool CheckSave()
		{
			if (dataNeedsToSave)
			{
				DialogResult answer = MessageBox.Show("Do you want to save your report?", "Invoice Not Saved", MessageBoxButtons.YesNoCancel);
								
				if (answer == DialogResult.Yes)
					SaveInvoice();
				else if (answer == DialogResult.Cancel)
					return false;
			}
			return true;
		}

		private void CreateNewInvoice()
		{
			// The new invoice is built from the club name and displayed; the window title is set
			// by hand because the invoice has not been saved under any name.
			invoiceDetails = new InvoiceDetails(clubDataManager.ClubName);
			DisplayInvoice(invoiceDetails);
			this.Text = "New Invoice";
		}

		private void miNewInvoice_Click(object sender, System.EventArgs e)
		{
			// Filling the controls for the new invoice fires the change handlers, and this path
			// does not clear the dirty flag afterwards.
			if (CheckSave())
				CreateNewInvoice();
		}

		private void chkExternalMembership_CheckedChanged(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Enables or disables the logo path box, the browse button, the preview and their labels
		/// together.
		/// </summary>
		private void EnableImageOptions(bool enable)
		{
			lblCurrentImage.Enabled = enable;
			lblInvoiceImage.Enabled = enable;
			txtImageLocation.Enabled = enable;
			btnChooseImage.Enabled = enable;
			pbSamplePicture.Enabled = enable;
		}

		private void chkUseImage_CheckedChanged(object sender, System.EventArgs e)
		{			
			// Unchecking only disables the image controls; the logo itself is dropped from the
			// invoice when GetInvoiceDetailsFromForm runs.
			EnableImageOptions(chkUseImage.Checked);
		}
	}
}
