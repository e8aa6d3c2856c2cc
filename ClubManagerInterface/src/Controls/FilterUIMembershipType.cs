/*
 * A list-box control that shows all membership types, pre-selects those a given filter allows, and
 * builds a new filter from the user's selection. InitData stores the filter and the full
 * collection, then fills the list. The Load handler fills it again once a collection is set.
 * UpdateMembershipTypeFilter maps the selected list positions back into that same collection, so
 * the list order must match it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ClubManagerData;
using ClubManagerData.Filters;


namespace ClubManagerInterface.Controls
{
	public class FilterUIMembershipType : System.Windows.Forms.UserControl
	{
		MembershipTypeFilter membershipTypeFilter;
		MembershipTypesExtendedCollection allMembershipTypes;
		private System.Windows.Forms.ListBox lbMembershipTypes;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public FilterUIMembershipType()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			membershipTypeFilter = null;
			allMembershipTypes = null;
		}

		public void InitData(MembershipTypeFilter membershipTypeFilter, MembershipTypesExtendedCollection allMembershipTypes)
		{
			this.membershipTypeFilter = membershipTypeFilter;
			this.allMembershipTypes = allMembershipTypes;
			initListBox();
		}

		public MembershipTypeFilter MembershipTypeFilter
		{
			get { return membershipTypeFilter; }
		}
		
		/// <summary> 
		/// Clean up any resources being used.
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.lbMembershipTypes = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lbMembershipTypes
            // 
            this.lbMembershipTypes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lbMembershipTypes.Location = new System.Drawing.Point(0, 0);
            this.lbMembershipTypes.Name = "lbMembershipTypes";
            this.lbMembershipTypes.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lbMembershipTypes.Size = new System.Drawing.Size(264, 186);
            this.lbMembershipTypes.TabIndex = 0;
            // 
            // FilterUIMembershipType
            // 
            this.Controls.Add(this.lbMembershipTypes);
            this.Name = "FilterUIMembershipType";
            this.Size = new System.Drawing.Size(264, 184);
            this.Load += new System.EventHandler(this.FilterUIMembershipType_Load);
            this.ResumeLayout(false);
        }
		#endregion

		/// <summary>
		/// Does nothing until InitData has supplied the collection.
		/// </summary>
		private void FilterUIMembershipType_Load(object sender, System.EventArgs e)
		{
			if (allMembershipTypes != null)
				initListBox();
		}

		private void initListBox()
		{
			if (allMembershipTypes != null)
			{
				lbMembershipTypes.Items.Clear();

				foreach (MembershipType mt in allMembershipTypes)
				{
					// Items are added in collection order, so list index i stands for
					// allMembershipTypes[i].
					int i = lbMembershipTypes.Items.Add(mt.MembershipTypeName);
					if (membershipTypeFilter != null && membershipTypeFilter.AllowedMembershipTypes.Contains(mt))
						lbMembershipTypes.SetSelected(i, true);
					else
						lbMembershipTypes.SetSelected(i, false);
				}
			}
		}

		/// <summary>
		/// Returns a new filter without storing it, so the MembershipTypeFilter property still
		/// returns the filter passed to InitData. With nothing selected, the allowed collection is
		/// empty.
		/// </summary>
		public MembershipTypeFilter UpdateMembershipTypeFilter()
		{
			MembershipTypesExtendedCollection allowedMembershipTypes = new MembershipTypesExtendedCollection();
			foreach (int index in lbMembershipTypes.SelectedIndices)
				allowedMembershipTypes.Add(allMembershipTypes[index]);

			return new MembershipTypeFilter(allowedMembershipTypes);
		}
	}
}
