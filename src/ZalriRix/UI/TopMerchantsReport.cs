/*
 * Shows a grid of merchants with their network, clicks, commission and EPC for the date range
 * picked in two date editors, filled by networkCommision.topMerchants. The Refresh button and any
 * change to either date editor all call Refresh with the two editors' dates, and Refresh only
 * queries once RefreshIsEnabled is true. Setting reportDate puts one date in both editors, turns
 * refreshing on and loads that day. Double-clicking the grid opens merchant details for the first
 * selected row over the same range.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using ZalriRix.DBController;
using ZalriRix.UI.UICClass;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

#endregion // using

namespace ZalriRix.UI {
    public class TopMerchantsReport : Form {
        #region Attributes

        private NetworkCommision networkCommision;
        private Network network;

        private Panel controlPanel;
        private SimpleButton btnRefresh;
        private Label lblDate;
        private DateEdit queryDate1;
        private DateEdit queryDate2;
        private Panel detailsPanel;
        private GridControl gcTopMerchants;
        private GridView gvTopMerchants;
        private GridColumn gcTMNETWORKNAME;
        private GridColumn gcTMMERCHANT;
        private GridColumn gcTMCLICK;
        private GridColumn gcTMFINALCOMMISION;
        private GridColumn gcTMEPC;
        private HeaderPanel HeaderPanel;
        private Label HeaderLabel;
        /// <summary>
        /// Starts false, so the button and date changes do nothing until reportDate has been set
        /// once.
        /// </summary>
        private bool RefreshIsEnabled = false;
        private System.ComponentModel.Container components = null;

        #endregion //Attributes

        #region Constructors

        public TopMerchantsReport() {
            InitializeComponent();
            networkCommision = new NetworkCommision();
            network = new Network();
            ComponentOperations.setGridListBoxStyle(gvTopMerchants);

        } //TopMerchantsReport   

        #endregion //Constructors

        #region Accessor and Mutators

        public DateTime reportDate {
            set {
                // Turned off while both editors are written, because each write fires
                // EditValueChanged and would otherwise start its own query before the explicit
                // Refresh below.
                RefreshIsEnabled = false;
                queryDate1.DateTime = value;
                queryDate2.DateTime = value;
                RefreshIsEnabled = true;
                Refresh(value, value);
            }
        }

        #endregion //Accessor and Mutators

        #region Methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>		
        protected override void Dispose( bool disposing ) {
            if( disposing && ( components != null ) ) {
                components.Dispose();
            } //end if
            base.Dispose( disposing );
        } //Dispose

        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TopMerchantsReport));
            this.controlPanel = new System.Windows.Forms.Panel();
            this.queryDate2 = new DevExpress.XtraEditors.DateEdit();
            this.lblDate = new System.Windows.Forms.Label();
            this.queryDate1 = new DevExpress.XtraEditors.DateEdit();
            this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.detailsPanel = new System.Windows.Forms.Panel();
            this.gcTopMerchants = new DevExpress.XtraGrid.GridControl();
            this.gvTopMerchants = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcTMNETWORKNAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTMMERCHANT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTMCLICK = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTMFINALCOMMISION = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTMEPC = new DevExpress.XtraGrid.Columns.GridColumn();
            this.HeaderPanel = new ZalriRix.UI.UICClass.HeaderPanel();
            this.HeaderLabel = new System.Windows.Forms.Label();
            this.controlPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.queryDate2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.queryDate1.Properties)).BeginInit();
            this.detailsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcTopMerchants)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTopMerchants)).BeginInit();
            this.HeaderPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // controlPanel
            // 
            this.controlPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("controlPanel.BackgroundImage")));
            this.controlPanel.Controls.Add(this.queryDate2);
            this.controlPanel.Controls.Add(this.lblDate);
            this.controlPanel.Controls.Add(this.queryDate1);
            this.controlPanel.Controls.Add(this.btnRefresh);
            this.controlPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.controlPanel.Location = new System.Drawing.Point(0, 24);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new System.Drawing.Size(552, 32);
            this.controlPanel.TabIndex = 2;
            // 
            // queryDate2
            // 
            this.queryDate2.EditValue = new System.DateTime(2005, 11, 10, 0, 0, 0, 0);
            this.queryDate2.Location = new System.Drawing.Point(136, 8);
            this.queryDate2.Name = "queryDate2";
            this.queryDate2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.queryDate2.Size = new System.Drawing.Size(90, 19);
            this.queryDate2.TabIndex = 4;
            this.queryDate2.ToolTip = "Select Day";
            this.queryDate2.EditValueChanged += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lblDate
            // 
            this.lblDate.AutoSize = true;
            this.lblDate.BackColor = System.Drawing.Color.Transparent;
            this.lblDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
            this.lblDate.Location = new System.Drawing.Point(8, 10);
            this.lblDate.Name = "lblDate";
            this.lblDate.Size = new System.Drawing.Size(29, 16);
            this.lblDate.TabIndex = 3;
            this.lblDate.Text = "Date";
            // 
            // queryDate1
            // 
            this.queryDate1.EditValue = new System.DateTime(2005, 11, 10, 0, 0, 0, 0);
            this.queryDate1.Location = new System.Drawing.Point(40, 8);
            this.queryDate1.Name = "queryDate1";
            this.queryDate1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.queryDate1.Size = new System.Drawing.Size(90, 19);
            this.queryDate1.TabIndex = 2;
            this.queryDate1.ToolTip = "Select Day";
            this.queryDate1.EditValueChanged += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
            this.btnRefresh.Location = new System.Drawing.Point(240, 7);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.TabIndex = 0;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // detailsPanel
            // 
            this.detailsPanel.Controls.Add(this.gcTopMerchants);
            this.detailsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailsPanel.Location = new System.Drawing.Point(0, 56);
            this.detailsPanel.Name = "detailsPanel";
            this.detailsPanel.Size = new System.Drawing.Size(552, 326);
            this.detailsPanel.TabIndex = 4;
            // 
            // gcTopMerchants
            // 
            this.gcTopMerchants.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcTopMerchants.EmbeddedNavigator.Name = "";
            this.gcTopMerchants.Location = new System.Drawing.Point(0, 0);
            this.gcTopMerchants.MainView = this.gvTopMerchants;
            this.gcTopMerchants.Name = "gcTopMerchants";
            this.gcTopMerchants.Size = new System.Drawing.Size(552, 326);
            this.gcTopMerchants.Styles.AddReplace("NumberStyle", new DevExpress.Utils.ViewStyleEx("NumberStyle", "", new System.Drawing.Font("Arial Unicode MS", 7F), "", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
            this.gcTopMerchants.TabIndex = 3;
            this.gcTopMerchants.DoubleClick += new System.EventHandler(this.gcTopMerchants_DoubleClick);
            // 
            // gvTopMerchants
            // 
            this.gvTopMerchants.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.gvTopMerchants.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcTMNETWORKNAME,
            this.gcTMMERCHANT,
            this.gcTMCLICK,
            this.gcTMFINALCOMMISION,
            this.gcTMEPC});
            this.gvTopMerchants.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
            this.gvTopMerchants.GridControl = this.gcTopMerchants;
            this.gvTopMerchants.Name = "gvTopMerchants";
            this.gvTopMerchants.OptionsBehavior.AutoSelectAllInEditor = false;
            this.gvTopMerchants.OptionsBehavior.Editable = false;
            this.gvTopMerchants.OptionsPrint.PrintHorzLines = false;
            this.gvTopMerchants.OptionsPrint.PrintVertLines = false;
            this.gvTopMerchants.OptionsView.RowAutoHeight = true;
            this.gvTopMerchants.OptionsView.ShowDetailButtons = false;
            this.gvTopMerchants.OptionsView.ShowFooter = true;
            this.gvTopMerchants.OptionsView.ShowHorzLines = false;
            this.gvTopMerchants.OptionsView.ShowIndicator = false;
            this.gvTopMerchants.OptionsView.ShowVertLines = false;
            // 
            // gcTMNETWORKNAME
            // 
            this.gcTMNETWORKNAME.Caption = "Affiliate Network";
            this.gcTMNETWORKNAME.FieldName = "NETWORKNAME";
            this.gcTMNETWORKNAME.Name = "gcTMNETWORKNAME";
            this.gcTMNETWORKNAME.VisibleIndex = 0;
            this.gcTMNETWORKNAME.Width = 250;
            // 
            // gcTMMERCHANT
            // 
            this.gcTMMERCHANT.Caption = "Merchant";
            this.gcTMMERCHANT.FieldName = "MERCHANT";
            this.gcTMMERCHANT.Name = "gcTMMERCHANT";
            this.gcTMMERCHANT.SummaryItem.DisplayFormat = "Grand Total";
            this.gcTMMERCHANT.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Custom;
            this.gcTMMERCHANT.VisibleIndex = 1;
            this.gcTMMERCHANT.Width = 175;
            // 
            // gcTMCLICK
            // 
            this.gcTMCLICK.Caption = "Clicks";
            this.gcTMCLICK.DisplayFormat.FormatString = "n0";
            this.gcTMCLICK.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcTMCLICK.FieldName = "CLICK";
            this.gcTMCLICK.Name = "gcTMCLICK";
            this.gcTMCLICK.StyleName = "NumberStyle";
            this.gcTMCLICK.SummaryItem.DisplayFormat = "{0:n0}";
            this.gcTMCLICK.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            this.gcTMCLICK.VisibleIndex = 2;
            // 
            // gcTMFINALCOMMISION
            // 
            this.gcTMFINALCOMMISION.Caption = "Commision";
            this.gcTMFINALCOMMISION.DisplayFormat.FormatString = "n2";
            this.gcTMFINALCOMMISION.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcTMFINALCOMMISION.FieldName = "FINALCOMMISION";
            this.gcTMFINALCOMMISION.Name = "gcTMFINALCOMMISION";
            this.gcTMFINALCOMMISION.StyleName = "NumberStyle";
            this.gcTMFINALCOMMISION.SummaryItem.DisplayFormat = "{0:n2}";
            this.gcTMFINALCOMMISION.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            this.gcTMFINALCOMMISION.VisibleIndex = 3;
            // 
            // gcTMEPC
            // 
            this.gcTMEPC.Caption = "EPC";
            this.gcTMEPC.FieldName = "EPC";
            this.gcTMEPC.Name = "gcTMEPC";
            this.gcTMEPC.StyleName = "NumberStyle";
            this.gcTMEPC.VisibleIndex = 4;
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(249)), ((System.Byte)(169)), ((System.Byte)(0)));
            this.HeaderPanel.Controls.Add(this.HeaderLabel);
            this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.HeaderPanel.Name = "HeaderPanel";
            this.HeaderPanel.Size = new System.Drawing.Size(552, 24);
            this.HeaderPanel.TabIndex = 8;
            // 
            // HeaderLabel
            // 
            this.HeaderLabel.AutoSize = true;
            this.HeaderLabel.BackColor = System.Drawing.Color.Transparent;
            this.HeaderLabel.Location = new System.Drawing.Point(7, 5);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.Size = new System.Drawing.Size(80, 16);
            this.HeaderLabel.TabIndex = 0;
            this.HeaderLabel.Text = "Top Merchants";
            // 
            // TopMerchantsReport
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(552, 382);
            this.Controls.Add(this.detailsPanel);
            this.Controls.Add(this.controlPanel);
            this.Controls.Add(this.HeaderPanel);
            this.Name = "TopMerchantsReport";
            this.Text = "Top Merchants";
            this.controlPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.queryDate2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.queryDate1.Properties)).EndInit();
            this.detailsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcTopMerchants)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTopMerchants)).EndInit();
            this.HeaderPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void Refresh(DateTime aDate1, DateTime aDate2) {
            if (RefreshIsEnabled)
                gcTopMerchants.DataSource=networkCommision.topMerchants(aDate1, aDate2,string.Empty);
        }

        private void btnRefresh_Click(object sender, EventArgs e) {
            Refresh(queryDate1.DateTime,queryDate2.DateTime);
        }

        private void gcTopMerchants_DoubleClick(object sender, EventArgs e) {
            if(gvTopMerchants.GetSelectedRows().Length>0) {
                // Only the first selected row is used.
                DataRow values=gvTopMerchants.GetDataRow(gvTopMerchants.GetSelectedRows()[0]);
                // RNCODE is read from the row's data even though no grid column shows it, and
                // Convert.ToInt32 throws if its text is not an integer.
                int mRNCODE=Convert.ToInt32(values["RNCODE"].ToString());
                string mMerchant=values["MERCHANT"].ToString();
                UIController.merchantDetails.ShowMerchantDetails(mRNCODE,mMerchant,queryDate1.DateTime,queryDate2.DateTime);
            }
        }

        #endregion //Methods
    } //TopMerchantsReport
} //ZalriRix.UI
