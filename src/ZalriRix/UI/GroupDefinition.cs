/*
 * Lets a user define named merchant groups and choose which merchants belong to each. Groups,
 * their members and the merchants a group can still take are read and written through one
 * MerchantGroup instance, while network names come from Network. Picking a group fills the member
 * grid; the available list is filled only once both a group and a network are chosen. After each
 * add or delete, the affected panes are reloaded rather than edited in place, and group-list
 * changes are also pushed to UIController.merchantWatcher.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using ZalriRix.Common;
using ZalriRix.UI.UICClass;
using ZalriRix.DBController;

namespace ZalriRix.UI
{
	/// <summary>
    /// Summary description for GroupDefinition.
	/// </summary>
	public class GroupDefinition : System.Windows.Forms.Form
	{
        /// <summary>
        /// Created once in the constructor and shared by every handler for all group and membership
        /// reads and writes.
        /// </summary>
        MerchantGroup merchantGroup;
        
        private System.Windows.Forms.Panel groupDefinitionPanel;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.ListBoxControl lbGroups;
        private DevExpress.XtraEditors.SimpleButton btnAddGroup;
        private DevExpress.XtraEditors.SimpleButton btnDeleteSelected;
        private System.Windows.Forms.Panel merchantListPanel;
        private System.Windows.Forms.Panel registeredMerchantsPanel;
        private System.Windows.Forms.Panel registeredMerchantsHeaderPanel;
        private System.Windows.Forms.Label registeredMerchantsLabel;
        private DevExpress.XtraGrid.GridControl gcRegisteredGroupMerchants;
        private GridView gvRegisteredGroupMerchants;
        private System.Windows.Forms.Panel availableMerchantPanel;
        private System.Windows.Forms.Panel addRemoveMerchantPanel;
        private System.Windows.Forms.Panel availableMerchantHeaderPanel;
        private System.Windows.Forms.Label availableMerchantLabel;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraEditors.ImageComboBoxEdit cbNetwork;
        private DevExpress.XtraEditors.ListBoxControl lbAvailableMerchants;
        private DevExpress.XtraEditors.SimpleButton btnAddMerchant;
        private DevExpress.XtraEditors.SimpleButton btnRemoveMerchant;
        private GridColumn gcRNNETWORKNAME;
        private GridColumn gcRNMERCHANT;
        private HeaderPanel HeaderPanel;
        private System.Windows.Forms.Label HeaderLabel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
		private System.ComponentModel.Container components = null;

		public GroupDefinition()
		{
            // this call is required by the Windows form designer.
            InitializeComponent();
            // Runs after InitializeComponent, because the combo and grid it configures must
            // already exist.
            merchantGroup = new MerchantGroup();
            Network n = new Network();
            // The combo shows network NAME and carries NET_ID as its EditValue, which the handlers
            // below read as the network key.
            UICClass.ComponentOperations.fillComboBox(cbNetwork, n.getRepositoryNetworkList(), "NAME", "NET_ID", true);
            //Style of associated grid column.
            UICClass.ComponentOperations.setGridListBoxStyle(gvRegisteredGroupMerchants);
        }

        /// <summary>
        /// Clean up all the resources being used
        /// </summary>
		protected override void Dispose(bool disposing)
		{
			// Designer components are released only on an explicit Dispose; the base class is
			// always called.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.groupDefinitionPanel = new System.Windows.Forms.Panel();
            this.btnDeleteSelected = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddGroup = new DevExpress.XtraEditors.SimpleButton();
            this.lbGroups = new DevExpress.XtraEditors.ListBoxControl();
            this.label1 = new System.Windows.Forms.Label();
            this.merchantListPanel = new System.Windows.Forms.Panel();
            this.registeredMerchantsPanel = new System.Windows.Forms.Panel();
            this.gcRegisteredGroupMerchants = new DevExpress.XtraGrid.GridControl();
            this.gvRegisteredGroupMerchants = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcRNNETWORKNAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRNMERCHANT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.registeredMerchantsHeaderPanel = new System.Windows.Forms.Panel();
            this.registeredMerchantsLabel = new System.Windows.Forms.Label();
            this.availableMerchantPanel = new System.Windows.Forms.Panel();
            this.lbAvailableMerchants = new DevExpress.XtraEditors.ListBoxControl();
            this.addRemoveMerchantPanel = new System.Windows.Forms.Panel();
            this.btnRemoveMerchant = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddMerchant = new DevExpress.XtraEditors.SimpleButton();
            this.availableMerchantHeaderPanel = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.cbNetwork = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.availableMerchantLabel = new System.Windows.Forms.Label();
            this.HeaderPanel = new ZalriRix.UI.UICClass.HeaderPanel();
            this.HeaderLabel = new System.Windows.Forms.Label();
            this.groupDefinitionPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbGroups)).BeginInit();
            this.merchantListPanel.SuspendLayout();
            this.registeredMerchantsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcRegisteredGroupMerchants)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRegisteredGroupMerchants)).BeginInit();
            this.registeredMerchantsHeaderPanel.SuspendLayout();
            this.availableMerchantPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lbAvailableMerchants)).BeginInit();
            this.addRemoveMerchantPanel.SuspendLayout();
            this.availableMerchantHeaderPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbNetwork.Properties)).BeginInit();
            this.HeaderPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupDefinitionPanel
            // 
            this.groupDefinitionPanel.Controls.Add(this.btnDeleteSelected);
            this.groupDefinitionPanel.Controls.Add(this.btnAddGroup);
            this.groupDefinitionPanel.Controls.Add(this.lbGroups);
            this.groupDefinitionPanel.Controls.Add(this.label1);
            this.groupDefinitionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupDefinitionPanel.Location = new System.Drawing.Point(0, 24);
            this.groupDefinitionPanel.Name = "groupDefinitionPanel";
            this.groupDefinitionPanel.Size = new System.Drawing.Size(568, 144);
            this.groupDefinitionPanel.TabIndex = 1;
            // 
            // btnDeleteSelected
            // 
            this.btnDeleteSelected.Location = new System.Drawing.Point(248, 48);
            this.btnDeleteSelected.Name = "btnDeleteSelected";
            this.btnDeleteSelected.Size = new System.Drawing.Size(104, 23);
            this.btnDeleteSelected.TabIndex = 3;
            this.btnDeleteSelected.Text = "Remove Selected";
            this.btnDeleteSelected.Click += new System.EventHandler(this.btnDeleteSelected_Click);
            // 
            // btnAddGroup
            // 
            this.btnAddGroup.Location = new System.Drawing.Point(248, 24);
            this.btnAddGroup.Name = "btnAddGroup";
            this.btnAddGroup.Size = new System.Drawing.Size(104, 23);
            this.btnAddGroup.TabIndex = 2;
            this.btnAddGroup.Text = "Add Group";
            this.btnAddGroup.Click += new System.EventHandler(this.btnAddGroup_Click);
            // 
            // lbGroups
            // 
            this.lbGroups.ItemHeight = 15;
            this.lbGroups.Location = new System.Drawing.Point(32, 24);
            this.lbGroups.Name = "lbGroups";
            this.lbGroups.Size = new System.Drawing.Size(208, 112);
            this.lbGroups.TabIndex = 1;
            this.lbGroups.SelectedIndexChanged += new System.EventHandler(this.lbGroups_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Groups";
            // 
            // merchantListPanel
            // 
            this.merchantListPanel.Controls.Add(this.registeredMerchantsPanel);
            this.merchantListPanel.Controls.Add(this.availableMerchantPanel);
            this.merchantListPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.merchantListPanel.Location = new System.Drawing.Point(0, 168);
            this.merchantListPanel.Name = "merchantListPanel";
            this.merchantListPanel.Size = new System.Drawing.Size(568, 240);
            this.merchantListPanel.TabIndex = 2;
            // 
            // registeredMerchantsPanel
            // 
            this.registeredMerchantsPanel.Controls.Add(this.gcRegisteredGroupMerchants);
            this.registeredMerchantsPanel.Controls.Add(this.registeredMerchantsHeaderPanel);
            this.registeredMerchantsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.registeredMerchantsPanel.Location = new System.Drawing.Point(0, 0);
            this.registeredMerchantsPanel.Name = "registeredMerchantsPanel";
            this.registeredMerchantsPanel.Size = new System.Drawing.Size(240, 240);
            this.registeredMerchantsPanel.TabIndex = 0;
            // 
            // gcRegisteredGroupMerchants
            // 
            this.gcRegisteredGroupMerchants.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcRegisteredGroupMerchants.EmbeddedNavigator.Name = "";
            this.gcRegisteredGroupMerchants.Location = new System.Drawing.Point(0, 32);
            this.gcRegisteredGroupMerchants.MainView = this.gvRegisteredGroupMerchants;
            this.gcRegisteredGroupMerchants.Name = "gcRegisteredGroupMerchants";
            this.gcRegisteredGroupMerchants.Size = new System.Drawing.Size(240, 208);
            this.gcRegisteredGroupMerchants.Styles.AddReplace("FocusedRow", new DevExpress.Utils.ViewStyleEx("FocusedRow", "Grid", new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162))), ((DevExpress.Utils.StyleOptions)((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor)
                        | DevExpress.Utils.StyleOptions.UseDrawFocusRect)
                        | DevExpress.Utils.StyleOptions.UseFont)
                        | DevExpress.Utils.StyleOptions.UseForeColor)
                        | DevExpress.Utils.StyleOptions.UseImage))), System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.HighlightText, System.Drawing.Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
            this.gcRegisteredGroupMerchants.Styles.AddReplace("FocusedCell", new DevExpress.Utils.ViewStyleEx("FocusedCell", "Grid", new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162))), ((DevExpress.Utils.StyleOptions)((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor)
                        | DevExpress.Utils.StyleOptions.UseDrawFocusRect)
                        | DevExpress.Utils.StyleOptions.UseFont)
                        | DevExpress.Utils.StyleOptions.UseForeColor)
                        | DevExpress.Utils.StyleOptions.UseImage))), System.Drawing.SystemColors.Highlight, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
            this.gcRegisteredGroupMerchants.TabIndex = 3;
            this.gcRegisteredGroupMerchants.DoubleClick += new System.EventHandler(this.gcRegisteredGroupMerchants_DoubleClick);
            // 
            // gvRegisteredGroupMerchants
            // 
            this.gvRegisteredGroupMerchants.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this.gvRegisteredGroupMerchants.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcRNNETWORKNAME,
            this.gcRNMERCHANT});
            this.gvRegisteredGroupMerchants.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gvRegisteredGroupMerchants.GridControl = this.gcRegisteredGroupMerchants;
            this.gvRegisteredGroupMerchants.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "COMMISION", null, ""),
            new DevExpress.XtraGrid.GridGroupSummaryItem(DevExpress.Data.SummaryItemType.Sum, "CLICK", null, "")});
            this.gvRegisteredGroupMerchants.Name = "gvRegisteredGroupMerchants";
            this.gvRegisteredGroupMerchants.OptionsBehavior.AutoSelectAllInEditor = false;
            this.gvRegisteredGroupMerchants.OptionsBehavior.Editable = false;
            this.gvRegisteredGroupMerchants.OptionsCustomization.AllowFilter = false;
            this.gvRegisteredGroupMerchants.OptionsCustomization.AllowGroup = false;
            this.gvRegisteredGroupMerchants.OptionsPrint.PrintHorzLines = false;
            this.gvRegisteredGroupMerchants.OptionsPrint.PrintVertLines = false;
            this.gvRegisteredGroupMerchants.OptionsSelection.InvertSelection = true;
            this.gvRegisteredGroupMerchants.OptionsSelection.MultiSelect = true;
            this.gvRegisteredGroupMerchants.OptionsView.RowAutoHeight = true;
            this.gvRegisteredGroupMerchants.OptionsView.ShowDetailButtons = false;
            this.gvRegisteredGroupMerchants.OptionsView.ShowFilterPanel = false;
            this.gvRegisteredGroupMerchants.OptionsView.ShowGroupPanel = false;
            this.gvRegisteredGroupMerchants.OptionsView.ShowHorzLines = false;
            this.gvRegisteredGroupMerchants.OptionsView.ShowVertLines = false;
            // 
            // gcRNNETWORKNAME
            // 
            this.gcRNNETWORKNAME.Caption = "Affiliate Network";
            this.gcRNNETWORKNAME.FieldName = "NETWORKNAME";
            this.gcRNNETWORKNAME.Name = "gcRNNETWORKNAME";
            this.gcRNNETWORKNAME.VisibleIndex = 0;
            this.gcRNNETWORKNAME.Width = 114;
            // 
            // gcRNMERCHANT
            // 
            this.gcRNMERCHANT.Caption = "Merchant";
            this.gcRNMERCHANT.FieldName = "MERCHANT";
            this.gcRNMERCHANT.Name = "gcRNMERCHANT";
            this.gcRNMERCHANT.VisibleIndex = 1;
            this.gcRNMERCHANT.Width = 112;
            // 
            // registeredMerchantsHeaderPanel
            // 
            this.registeredMerchantsHeaderPanel.Controls.Add(this.registeredMerchantsLabel);
            this.registeredMerchantsHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.registeredMerchantsHeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.registeredMerchantsHeaderPanel.Name = "registeredMerchantsHeaderPanel";
            this.registeredMerchantsHeaderPanel.Size = new System.Drawing.Size(240, 32);
            this.registeredMerchantsHeaderPanel.TabIndex = 0;
            // 
            // registeredMerchantsLabel
            // 
            this.registeredMerchantsLabel.AutoSize = true;
            this.registeredMerchantsLabel.BackColor = System.Drawing.Color.Transparent;
            this.registeredMerchantsLabel.Location = new System.Drawing.Point(8, 8);
            this.registeredMerchantsLabel.Name = "registeredMerchantsLabel";
            this.registeredMerchantsLabel.Size = new System.Drawing.Size(86, 16);
            this.registeredMerchantsLabel.TabIndex = 0;
            this.registeredMerchantsLabel.Text = "Group Members";
            // 
            // availableMerchantPanel
            // 
            this.availableMerchantPanel.Controls.Add(this.lbAvailableMerchants);
            this.availableMerchantPanel.Controls.Add(this.addRemoveMerchantPanel);
            this.availableMerchantPanel.Controls.Add(this.availableMerchantHeaderPanel);
            this.availableMerchantPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.availableMerchantPanel.Location = new System.Drawing.Point(240, 0);
            this.availableMerchantPanel.Name = "availableMerchantPanel";
            this.availableMerchantPanel.Size = new System.Drawing.Size(328, 240);
            this.availableMerchantPanel.TabIndex = 1;
            // 
            // lbAvailableMerchants
            // 
            this.lbAvailableMerchants.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbAvailableMerchants.ItemHeight = 15;
            this.lbAvailableMerchants.Location = new System.Drawing.Point(88, 64);
            this.lbAvailableMerchants.Name = "lbAvailableMerchants";
            this.lbAvailableMerchants.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.lbAvailableMerchants.Size = new System.Drawing.Size(240, 176);
            this.lbAvailableMerchants.TabIndex = 2;
            this.lbAvailableMerchants.DoubleClick += new System.EventHandler(this.lbAvailableMerchants_DoubleClick);
            // 
            // addRemoveMerchantPanel
            // 
            this.addRemoveMerchantPanel.Controls.Add(this.btnRemoveMerchant);
            this.addRemoveMerchantPanel.Controls.Add(this.btnAddMerchant);
            this.addRemoveMerchantPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.addRemoveMerchantPanel.Location = new System.Drawing.Point(0, 64);
            this.addRemoveMerchantPanel.Name = "addRemoveMerchantPanel";
            this.addRemoveMerchantPanel.Size = new System.Drawing.Size(88, 176);
            this.addRemoveMerchantPanel.TabIndex = 0;
            // 
            // btnRemoveMerchant
            // 
            this.btnRemoveMerchant.Location = new System.Drawing.Point(8, 120);
            this.btnRemoveMerchant.Name = "btnRemoveMerchant";
            this.btnRemoveMerchant.Size = new System.Drawing.Size(72, 24);
            this.btnRemoveMerchant.TabIndex = 1;
            this.btnRemoveMerchant.Text = "Remove >";
            this.btnRemoveMerchant.Click += new System.EventHandler(this.btnRemoveMerchant_Click);
            // 
            // btnAddMerchant
            // 
            this.btnAddMerchant.Location = new System.Drawing.Point(8, 88);
            this.btnAddMerchant.Name = "btnAddMerchant";
            this.btnAddMerchant.Size = new System.Drawing.Size(72, 24);
            this.btnAddMerchant.TabIndex = 0;
            this.btnAddMerchant.Text = "< Add";
            this.btnAddMerchant.Click += new System.EventHandler(this.btnAddMerchant_Click);
            // 
            // availableMerchantHeaderPanel
            // 
            this.availableMerchantHeaderPanel.Controls.Add(this.label2);
            this.availableMerchantHeaderPanel.Controls.Add(this.cbNetwork);
            this.availableMerchantHeaderPanel.Controls.Add(this.availableMerchantLabel);
            this.availableMerchantHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.availableMerchantHeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.availableMerchantHeaderPanel.Name = "availableMerchantHeaderPanel";
            this.availableMerchantHeaderPanel.Size = new System.Drawing.Size(328, 64);
            this.availableMerchantHeaderPanel.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(12, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(46, 16);
            this.label2.TabIndex = 134;
            this.label2.Text = "Network";
            // 
            // cbNetwork
            // 
            this.cbNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbNetwork.EditValue = "imageComboBoxEdit1";
            this.cbNetwork.Location = new System.Drawing.Point(84, 32);
            this.cbNetwork.Name = "cbNetwork";
            this.cbNetwork.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.cbNetwork.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbNetwork.Size = new System.Drawing.Size(232, 21);
            this.cbNetwork.TabIndex = 133;
            this.cbNetwork.SelectedIndexChanged += new System.EventHandler(this.cbNetwork_SelectedIndexChanged);
            // 
            // availableMerchantLabel
            // 
            this.availableMerchantLabel.AutoSize = true;
            this.availableMerchantLabel.BackColor = System.Drawing.Color.Transparent;
            this.availableMerchantLabel.Location = new System.Drawing.Point(8, 8);
            this.availableMerchantLabel.Name = "availableMerchantLabel";
            this.availableMerchantLabel.Size = new System.Drawing.Size(106, 16);
            this.availableMerchantLabel.TabIndex = 0;
            this.availableMerchantLabel.Text = "Available Merchants";
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(249)), ((System.Byte)(169)), ((System.Byte)(0)));
            this.HeaderPanel.Controls.Add(this.HeaderLabel);
            this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.HeaderPanel.Name = "HeaderPanel";
            this.HeaderPanel.Size = new System.Drawing.Size(568, 24);
            this.HeaderPanel.TabIndex = 8;
            // 
            // HeaderLabel
            // 
            this.HeaderLabel.AutoSize = true;
            this.HeaderLabel.BackColor = System.Drawing.Color.Transparent;
            this.HeaderLabel.Location = new System.Drawing.Point(7, 5);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.Size = new System.Drawing.Size(141, 16);
            this.HeaderLabel.TabIndex = 0;
            this.HeaderLabel.Text = "Merchant Watcher Settings";
            // 
            // GroupDefinition
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(568, 408);
            this.Controls.Add(this.merchantListPanel);
            this.Controls.Add(this.groupDefinitionPanel);
            this.Controls.Add(this.HeaderPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "GroupDefinition";
            this.Text = "GroupDefinition";
            this.Load += new System.EventHandler(this.GroupDefinition_Load);
            this.groupDefinitionPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lbGroups)).EndInit();
            this.merchantListPanel.ResumeLayout(false);
            this.registeredMerchantsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcRegisteredGroupMerchants)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRegisteredGroupMerchants)).EndInit();
            this.registeredMerchantsHeaderPanel.ResumeLayout(false);
            this.availableMerchantPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lbAvailableMerchants)).EndInit();
            this.addRemoveMerchantPanel.ResumeLayout(false);
            this.availableMerchantHeaderPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbNetwork.Properties)).EndInit();
            this.HeaderPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private void GroupDefinition_Load(object sender, System.EventArgs e)
        {
            // Group loading waits for Load instead of the constructor, so it runs once the form is
            // about to be shown.
            RefreshGroups();
        }

        private void RefreshGroups()
        {
            DataTable groups = merchantGroup.getGroupDefinitionList();
            lbGroups.Items.Clear();
            // Clearing lbGroups drops the selection, so both panes are reloaded with placeholder
            // names instead of keeping a stale group's data.
            showGroupMerchants("NO GROUP SELECTED");
            showAvailableMerchants("NO GROUP SELECTED", "NO NETWORK SELECTED");
            foreach (DataRow r in groups.Rows)
                lbGroups.Items.Add(r["GROUPNAME"]);
            // Keeps the watcher's own group list in step after every add or delete.
            UIController.merchantWatcher.refreshGroupList();
        }

        private void showGroupMerchants(string groupName)
        {
            Network nw = new Network();
            DataTable networks = nw.getRepositoryNetworkList();
            DataTable groupMerchants = merchantGroup.getGroupMerchants(groupName);
            // NETWORKNAME is not in the member table; it is added here so the "Affiliate Network"
            // grid column has a field to bind to.
            groupMerchants.Columns.Add("NETWORKNAME");
            foreach (DataRow r in groupMerchants.Rows)
            {
                DataRow[] networkRows = networks.Select("NET_ID = " + CommonResource.quotedStr(r["NET_ID"].ToString()));
                // Each member's NET_ID is expected to match a repository network; the first match
                // supplies the name.
                r["NETWORKNAME"] = networkRows[0]["NAME"].ToString();
            }
            // Rebinding replaces the whole grid, so any previous row selection is lost.
            gcRegisteredGroupMerchants.DataSource = groupMerchants;            
        }

        private void showAvailableMerchants(string groupName, string NET_ID)
        {
            DataTable availableMerchants = merchantGroup.getAvailableMerchants(groupName, NET_ID);
            lbAvailableMerchants.Items.Clear();
            foreach (DataRow r in availableMerchants.Rows)
                lbAvailableMerchants.Items.Add(r["MERCHANT"]);           
        }

        private void btnAddGroup_Click(object sender, System.EventArgs e)
        {
            InputBoxResult inputBoxResult = InputBox.Show("Please enter new group name.", "Group Name", string.Empty, "Add");                
            if (inputBoxResult.ReturnCode == DialogResult.OK && inputBoxResult.Text != string.Empty)
            {
                // Names longer than 50 characters are cut, e.g. a 60-character entry keeps its
                // first 50.
                string newGroupName = inputBoxResult.Text.Substring(0, Math.Min(50, inputBoxResult.Text.Length));
                if (merchantGroup.addGroupDefinition(newGroupName))
                {
                    RefreshGroups();
                    // Selecting by name raises lbGroups_SelectedIndexChanged, which loads the new
                    // group's panes; if the name is not found, IndexOf gives -1 and nothing is
                    // selected.
                    lbGroups.SelectedIndex = lbGroups.Items.IndexOf(newGroupName);
                }

            }
        }

        private void btnDeleteSelected_Click(object sender, System.EventArgs e)
        {
            if (lbGroups.SelectedIndex != -1) //If item is selected
            {                
                string itemSelected = lbGroups.SelectedItem.ToString();
                if (MessageBox.Show("Are you sure you want to delete group "
                    + CommonResource.quotedStr(itemSelected), "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The list is rebuilt from storage afterwards, not by removing the item
                    // locally.
                    merchantGroup.deleteGroupDefinition(itemSelected);
                    RefreshGroups();
                } 
            }
        }

        private void lbGroups_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (lbGroups.SelectedIndex != -1)
                showGroupMerchants(lbGroups.SelectedItem.ToString());
            // The available list needs both a group and a non-empty network value, so it waits
            // until both are set.
            if (lbGroups.SelectedIndex != -1 && cbNetwork.EditValue.ToString() != string.Empty)
                showAvailableMerchants(lbGroups.SelectedItem.ToString(), cbNetwork.EditValue.ToString());
        }

        private void cbNetwork_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Changing the network only reloads the available list; group members do not depend on
            // the network choice.
            if (lbGroups.SelectedIndex != -1 && cbNetwork.EditValue.ToString() != string.Empty)
                showAvailableMerchants(lbGroups.SelectedItem.ToString(), cbNetwork.EditValue.ToString());  
        }

        private void btnAddMerchant_Click(object sender, System.EventArgs e)
        {
            // The group is read from lbGroups.SelectedItem below, so this path relies on a group
            // being selected.
            if (lbAvailableMerchants.SelectedIndices.Count > 0 && cbNetwork.EditValue.ToString() != string.Empty)
            {
                string groupName = lbGroups.SelectedItem.ToString();
                string NET_ID = cbNetwork.EditValue.ToString();
                // With MultiExtended selection, each highlighted merchant is added separately
                // under the one network in cbNetwork.
                foreach (int i in lbAvailableMerchants.SelectedIndices)
                    merchantGroup.addMerchant(groupName, NET_ID, lbAvailableMerchants.Items[i].ToString());

                // Both panes are reloaded from storage so the grid and the available list reflect
                // the additions.
                showGroupMerchants(groupName);
                showAvailableMerchants(groupName, NET_ID); //Refresh available merchants
            }
        }

        private void lbAvailableMerchants_DoubleClick(object sender, System.EventArgs e)
        {
            // Reuses the add path; the handler does not read its sender or arguments, so nulls are
            // passed.
            btnAddMerchant_Click(null, null);
        }

        private void btnRemoveMerchant_Click(object sender, System.EventArgs e)
        {
            if (gvRegisteredGroupMerchants.SelectedRowsCount > 0)
            {
                string groupName = lbGroups.SelectedItem.ToString();
                // These are grid row handles; GetDataRow maps each handle to its bound DataRow.
                int[] selectedRows = gvRegisteredGroupMerchants.GetSelectedRows();
                foreach (int i in selectedRows)
                {
                    DataRow r = gvRegisteredGroupMerchants.GetDataRow(i);
                    // NET_ID comes from the row itself, so members of any network can be removed
                    // whatever cbNetwork shows.
                    string NET_ID = r["NET_ID"].ToString();
                    string merchantName = r["MERCHANT"].ToString();
                    merchantGroup.deleteMerchant(groupName, NET_ID, merchantName);
                }
                showGroupMerchants(groupName);
                // The available list is refreshed only when a network is chosen, matching the rule
                // for filling it.
                if (cbNetwork.EditValue.ToString() != string.Empty)
                    showAvailableMerchants(groupName, cbNetwork.EditValue.ToString()); //Refresh available merchants
            }
        }

        private void gcRegisteredGroupMerchants_DoubleClick(object sender, System.EventArgs e)
        {
            // Double-clicking the grid runs the same removal on the current selection.
            btnRemoveMerchant_Click(null, null);
        }

    }
}
