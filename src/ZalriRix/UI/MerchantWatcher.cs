/*
 * Shows commission revenue per affiliate network for a chosen date range and merchant group, as a
 * pie chart, an overview grid topped by a TOTAL row, and per-merchant detail grids. Every refresh
 * goes through RefreshAll, which does nothing until the reportDate setter first turns on
 * RefreshIsEnabled. The two date editors, the group combo and the Refresh button all reach
 * RefreshAll through btnRefresh_Click. RefreshAll draws the chart from the raw network rows, then
 * adds share values and a TOTAL row to the same table and binds it. Selecting an overview row
 * fills the detail tabs, and double-clicks open network or merchant views for the current date
 * range.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.PieChart;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Data;
using ZalriRix.UI.UICClass;
using ZalriRix.DBController;

namespace ZalriRix.UI
{
    #region public class ZalriRix.UI.MerchantWatcher

    public class MerchantWatcher : Form
    {
        private NetworkCommision networkCommision;
        private Network network;
        private System.Windows.Forms.Panel controlPanel;
        private DevExpress.XtraEditors.SimpleButton btnRefresh;
        private System.Windows.Forms.Label lblDate;
        private DevExpress.XtraEditors.DateEdit queryDate1;
        private DevExpress.XtraEditors.DateEdit queryDate2;
        private System.Windows.Forms.Panel summaryPanel;
        private DevExpress.XtraGrid.GridControl gcRevenueOverview;
        private DevExpress.XtraGrid.Views.Grid.GridView gvRevenueOverview;
        private DevExpress.XtraGrid.Columns.GridColumn gcNETWORKNAME;
        private DevExpress.XtraGrid.Columns.GridColumn gcINCOMESHARE;
        private DevExpress.XtraGrid.Columns.GridColumn gcCLICKTOTAL;
        private DevExpress.XtraGrid.Columns.GridColumn gcEPC;
        private System.Windows.Forms.Panel detailsPanel;
        private System.Windows.Forms.Panel detailsHeaderPanel;
        private System.Windows.Forms.Label lblNetworkName;
        private DevExpress.XtraGrid.Columns.GridColumn gcDRCMDATE;
        private DevExpress.XtraGrid.Columns.GridColumn gcDRMERCHANT;
        private DevExpress.XtraGrid.Columns.GridColumn gcDRCLICK;
        private DevExpress.XtraGrid.Columns.GridColumn gcDRFINALCOMMISION;
        private System.Windows.Forms.Panel graphLayerPanel;
        private System.Windows.Forms.Label graphInfolabel;
        private System.Drawing.PieChart.PieChartControl m_panelDrawing;
        private System.Windows.Forms.Panel totalsPanel;
        private System.Windows.Forms.Label lblSum;
        private System.Windows.Forms.Label lblGroup;
        private DevExpress.XtraEditors.ImageComboBoxEdit cbGroup;
        private System.Windows.Forms.TabControl tcNetworkDetails;
        private System.Windows.Forms.TabPage tpSums;
        private System.Windows.Forms.TabPage tpDetails;
        private DevExpress.XtraGrid.GridControl gcDetailReportDays;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDetailReportDays;
        private DevExpress.XtraGrid.GridControl gcDetailReportTotals;
        private DevExpress.XtraGrid.Views.Grid.GridView gvDetailReportTotals;
        private DevExpress.XtraGrid.Columns.GridColumn gcTOTMERCHANT;
        private DevExpress.XtraGrid.Columns.GridColumn gcTOTCLICK;
        private DevExpress.XtraGrid.Columns.GridColumn gcTOTFINALCOMMISION;
        private ZalriRix.UI.UICClass.HeaderPanel HeaderPanel;
        private System.Windows.Forms.Label HeaderLabel;
        private DevExpress.XtraGrid.Columns.GridColumn gcFINALCOMMISIONTOTAL;
        /// <summary>
        /// Starts false and is set to true only in the reportDate setter, so the combo and date
        /// changes made during construction cannot trigger a database query.
        /// </summary>
        private bool RefreshIsEnabled = false; // to prevent event based updates
        /// <summary>
        /// RNCODE given to the synthetic TOTAL row, so double-click handling can tell it apart from
        /// real network rows.
        /// </summary>
        private int totalRowRNCode = -1;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// refreshGroupList sets the combo's SelectedIndex, which fires EditValueChanged; that
        /// refresh is blocked because RefreshIsEnabled is still false here.
        /// </summary>
        public MerchantWatcher()
        {
            InitializeComponent();
            networkCommision = new NetworkCommision();
            network = new Network();
            refreshGroupList();
            ComponentOperations.setGridListBoxStyle(gvDetailReportTotals);
            ComponentOperations.setGridListBoxStyle(gvDetailReportDays);
            ComponentOperations.setGridListBoxStyle(gvRevenueOverview);
            gvRevenueOverview.OptionsCustomization.AllowSort = false;
        }
        /// <summary>
        /// Refills the group combo and puts "(All Merchants)" with an empty-string value at index
        /// 0. Selecting it makes cbGroup.EditValue.ToString() yield string.Empty as the group
        /// filter.
        /// </summary>
        public void refreshGroupList()
        {
            MerchantGroup mg = new MerchantGroup();
            ComponentOperations.fillComboBox(cbGroup, mg.getGroupDefinitionList(), "GROUPNAME", "GROUPNAME", false);
            cbGroup.Properties.Items.Insert(0, new ImageComboBoxItem("(All Merchants)",string.Empty));
            cbGroup.SelectedIndex = 0;
        }
        /// <summary>
        /// Write-only entry point that sets both ends of the range to one day and shows that day
        /// for all merchants. Refreshing is switched off while the editors change, so their
        /// EditValueChanged handlers cannot query with a half-updated range, and then one explicit
        /// refresh runs.
        /// </summary>
        public DateTime reportDate
        {
            set 
            {
                RefreshIsEnabled = false;
                queryDate1.DateTime = value;
                queryDate2.DateTime = value;
                refreshGroupList();
                RefreshIsEnabled=true;
                RefreshAll(value,value,string.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Besides layout, this wires EditValueChanged on queryDate1, queryDate2 and cbGroup to
        /// btnRefresh_Click, so any filter change refreshes the form.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MerchantWatcher));
            this.gcDetailReportDays = new DevExpress.XtraGrid.GridControl();
            this.gvDetailReportDays = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcDRCMDATE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDRMERCHANT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDRCLICK = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDRFINALCOMMISION = new DevExpress.XtraGrid.Columns.GridColumn();
            this.controlPanel = new System.Windows.Forms.Panel();
            this.cbGroup = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lblGroup = new System.Windows.Forms.Label();
            this.queryDate2 = new DevExpress.XtraEditors.DateEdit();
            this.lblDate = new System.Windows.Forms.Label();
            this.queryDate1 = new DevExpress.XtraEditors.DateEdit();
            this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
            this.summaryPanel = new System.Windows.Forms.Panel();
            this.gcRevenueOverview = new DevExpress.XtraGrid.GridControl();
            this.gvRevenueOverview = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcNETWORKNAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcINCOMESHARE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCLICKTOTAL = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFINALCOMMISIONTOTAL = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcEPC = new DevExpress.XtraGrid.Columns.GridColumn();
            this.graphLayerPanel = new System.Windows.Forms.Panel();
            this.m_panelDrawing = new System.Drawing.PieChart.PieChartControl();
            this.graphInfolabel = new System.Windows.Forms.Label();
            this.totalsPanel = new System.Windows.Forms.Panel();
            this.lblSum = new System.Windows.Forms.Label();
            this.detailsPanel = new System.Windows.Forms.Panel();
            this.tcNetworkDetails = new System.Windows.Forms.TabControl();
            this.tpSums = new System.Windows.Forms.TabPage();
            this.gcDetailReportTotals = new DevExpress.XtraGrid.GridControl();
            this.gvDetailReportTotals = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcTOTMERCHANT = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTOTCLICK = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTOTFINALCOMMISION = new DevExpress.XtraGrid.Columns.GridColumn();
            this.tpDetails = new System.Windows.Forms.TabPage();
            this.detailsHeaderPanel = new System.Windows.Forms.Panel();
            this.lblNetworkName = new System.Windows.Forms.Label();
            this.HeaderPanel = new ZalriRix.UI.UICClass.HeaderPanel();
            this.HeaderLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.gcDetailReportDays)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDetailReportDays)).BeginInit();
            this.controlPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbGroup.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.queryDate2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.queryDate1.Properties)).BeginInit();
            this.summaryPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcRevenueOverview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRevenueOverview)).BeginInit();
            this.graphLayerPanel.SuspendLayout();
            this.totalsPanel.SuspendLayout();
            this.detailsPanel.SuspendLayout();
            this.tcNetworkDetails.SuspendLayout();
            this.tpSums.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcDetailReportTotals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDetailReportTotals)).BeginInit();
            this.tpDetails.SuspendLayout();
            this.detailsHeaderPanel.SuspendLayout();
            this.HeaderPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // gcDetailReportDays
            // 
            this.gcDetailReportDays.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcDetailReportDays.EmbeddedNavigator.Name = "";
            this.gcDetailReportDays.Location = new System.Drawing.Point(0, 0);
            this.gcDetailReportDays.MainView = this.gvDetailReportDays;
            this.gcDetailReportDays.Name = "gcDetailReportDays";
            this.gcDetailReportDays.Size = new System.Drawing.Size(544, 101);
            this.gcDetailReportDays.Styles.AddReplace("FocusedRow", new DevExpress.Utils.ViewStyleEx("FocusedRow", "Grid", new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162))), ((DevExpress.Utils.StyleOptions)((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) | DevExpress.Utils.StyleOptions.UseDrawFocusRect) | DevExpress.Utils.StyleOptions.UseFont) | DevExpress.Utils.StyleOptions.UseForeColor) | DevExpress.Utils.StyleOptions.UseImage))), System.Drawing.Color.FromArgb(192, 192, 255), System.Drawing.SystemColors.HighlightText, System.Drawing.Color.FromArgb(192, 192, 255), System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
            this.gcDetailReportDays.TabIndex = 1;
            this.gcDetailReportDays.DoubleClick += new System.EventHandler(this.gcDetailReportDays_DoubleClick);
            // 
            // gvDetailReportDays
            // 
            this.gvDetailReportDays.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcDRCMDATE,
            this.gcDRMERCHANT,
            this.gcDRCLICK,
            this.gcDRFINALCOMMISION});
            this.gvDetailReportDays.GridControl = this.gcDetailReportDays;
            this.gvDetailReportDays.Name = "gvDetailReportDays";
            this.gvDetailReportDays.OptionsBehavior.AllowIncrementalSearch = true;
            this.gvDetailReportDays.OptionsBehavior.Editable = false;
            this.gvDetailReportDays.OptionsCustomization.AllowRowSizing = true;
            this.gvDetailReportDays.OptionsPrint.PrintHorzLines = false;
            this.gvDetailReportDays.OptionsPrint.PrintVertLines = false;
            this.gvDetailReportDays.OptionsSelection.InvertSelection = true;
            this.gvDetailReportDays.OptionsSelection.MultiSelect = true;
            this.gvDetailReportDays.OptionsView.AutoCalcPreviewLineCount = true;
            this.gvDetailReportDays.OptionsView.ShowFooter = true;
            this.gvDetailReportDays.OptionsView.ShowHorzLines = false;
            this.gvDetailReportDays.OptionsView.ShowVertLines = false;
            // 
            // gcDRCMDATE
            // 
            this.gcDRCMDATE.Caption = "Date";
            this.gcDRCMDATE.FieldName = "CMDATE";
            this.gcDRCMDATE.Name = "gcDRCMDATE";
            this.gcDRCMDATE.VisibleIndex = 0;
            // 
            // gcDRMERCHANT
            // 
            this.gcDRMERCHANT.Caption = "Merchant";
            this.gcDRMERCHANT.FieldName = "MERCHANT";
            this.gcDRMERCHANT.Name = "gcDRMERCHANT";
            this.gcDRMERCHANT.SummaryItem.DisplayFormat = "Grand Total";
            this.gcDRMERCHANT.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Custom;
            this.gcDRMERCHANT.VisibleIndex = 1;
            // 
            // gcDRCLICK
            // 
            this.gcDRCLICK.Caption = "Clicks";
            this.gcDRCLICK.DisplayFormat.FormatString = "n0";
            this.gcDRCLICK.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDRCLICK.FieldName = "CLICK";
            this.gcDRCLICK.Name = "gcDRCLICK";
            this.gcDRCLICK.SummaryItem.DisplayFormat = "{0:n0}";
            this.gcDRCLICK.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            this.gcDRCLICK.VisibleIndex = 2;
            // 
            // gcDRFINALCOMMISION
            // 
            this.gcDRFINALCOMMISION.Caption = "Commision";
            this.gcDRFINALCOMMISION.DisplayFormat.FormatString = "n2";
            this.gcDRFINALCOMMISION.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcDRFINALCOMMISION.FieldName = "FINALCOMMISION";
            this.gcDRFINALCOMMISION.Name = "gcDRFINALCOMMISION";
            this.gcDRFINALCOMMISION.SummaryItem.DisplayFormat = "{0:n2}";
            this.gcDRFINALCOMMISION.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            this.gcDRFINALCOMMISION.VisibleIndex = 3;
            // 
            // controlPanel
            // 
            this.controlPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("controlPanel.BackgroundImage")));
            this.controlPanel.Controls.Add(this.cbGroup);
            this.controlPanel.Controls.Add(this.lblGroup);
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
            // cbGroup
            // 
            this.cbGroup.EditValue = "imageComboBoxEdit1";
            this.cbGroup.Location = new System.Drawing.Point(296, 8);
            this.cbGroup.Name = "cbGroup";
            this.cbGroup.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbGroup.Size = new System.Drawing.Size(144, 19);
            this.cbGroup.TabIndex = 6;
            this.cbGroup.EditValueChanged += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lblGroup
            // 
            this.lblGroup.AutoSize = true;
            this.lblGroup.BackColor = System.Drawing.Color.Transparent;
            this.lblGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblGroup.Location = new System.Drawing.Point(240, 10);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(53, 16);
            this.lblGroup.TabIndex = 5;
            this.lblGroup.Text = "Merchant";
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
            this.lblDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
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
            this.btnRefresh.Location = new System.Drawing.Point(448, 4);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.TabIndex = 0;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // summaryPanel
            // 
            this.summaryPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("summaryPanel.BackgroundImage")));
            this.summaryPanel.Controls.Add(this.gcRevenueOverview);
            this.summaryPanel.Controls.Add(this.graphLayerPanel);
            this.summaryPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.summaryPanel.Location = new System.Drawing.Point(0, 56);
            this.summaryPanel.Name = "summaryPanel";
            this.summaryPanel.Size = new System.Drawing.Size(552, 175);
            this.summaryPanel.TabIndex = 3;
            // 
            // gcRevenueOverview
            // 
            this.gcRevenueOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcRevenueOverview.EmbeddedNavigator.Name = "";
            this.gcRevenueOverview.Location = new System.Drawing.Point(0, 0);
            this.gcRevenueOverview.MainView = this.gvRevenueOverview;
            this.gcRevenueOverview.Name = "gcRevenueOverview";
            this.gcRevenueOverview.Size = new System.Drawing.Size(352, 175);
            this.gcRevenueOverview.Styles.AddReplace("FocusedRow", new DevExpress.Utils.ViewStyleEx("FocusedRow", "Grid", new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162))), ((DevExpress.Utils.StyleOptions)((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) | DevExpress.Utils.StyleOptions.UseDrawFocusRect) | DevExpress.Utils.StyleOptions.UseFont) | DevExpress.Utils.StyleOptions.UseForeColor) | DevExpress.Utils.StyleOptions.UseImage))), System.Drawing.SystemColors.InactiveCaption, System.Drawing.SystemColors.HighlightText, System.Drawing.SystemColors.InactiveCaption, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
            this.gcRevenueOverview.Styles.AddReplace("NumberStyle", new DevExpress.Utils.ViewStyleEx("NumberStyle", "", new System.Drawing.Font("Arial Unicode MS", 7F), "", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, ((System.Drawing.Image)(null)), System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
            this.gcRevenueOverview.TabIndex = 5;
            this.gcRevenueOverview.DoubleClick += new System.EventHandler(this.gcRevenueOverview_DoubleClick);
            // 
            // gvRevenueOverview
            // 
            this.gvRevenueOverview.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcNETWORKNAME,
            this.gcINCOMESHARE,
            this.gcCLICKTOTAL,
            this.gcFINALCOMMISIONTOTAL,
            this.gcEPC});
            this.gvRevenueOverview.GridControl = this.gcRevenueOverview;
            this.gvRevenueOverview.Name = "gvRevenueOverview";
            this.gvRevenueOverview.OptionsBehavior.AllowIncrementalSearch = true;
            this.gvRevenueOverview.OptionsBehavior.Editable = false;
            this.gvRevenueOverview.OptionsCustomization.AllowFilter = false;
            this.gvRevenueOverview.OptionsCustomization.AllowGroup = false;
            this.gvRevenueOverview.OptionsCustomization.AllowSort = false;
            this.gvRevenueOverview.OptionsPrint.PrintHorzLines = false;
            this.gvRevenueOverview.OptionsPrint.PrintVertLines = false;
            this.gvRevenueOverview.OptionsSelection.InvertSelection = true;
            this.gvRevenueOverview.OptionsSelection.MultiSelect = true;
            this.gvRevenueOverview.OptionsView.ShowDetailButtons = false;
            this.gvRevenueOverview.OptionsView.ShowFilterPanel = false;
            this.gvRevenueOverview.OptionsView.ShowGroupPanel = false;
            this.gvRevenueOverview.OptionsView.ShowHorzLines = false;
            this.gvRevenueOverview.OptionsView.ShowIndicator = false;
            this.gvRevenueOverview.OptionsView.ShowVertLines = false;
            this.gvRevenueOverview.SelectionChanged += new DevExpress.XtraGrid.SelectionChangedEventHandler(this.gvRevenueOverview_SelectionChanged);
            // 
            // gcNETWORKNAME
            // 
            this.gcNETWORKNAME.Caption = "Affiliate Network";
            this.gcNETWORKNAME.FieldName = "NETWORKNAME";
            this.gcNETWORKNAME.Name = "gcNETWORKNAME";
            this.gcNETWORKNAME.VisibleIndex = 0;
            this.gcNETWORKNAME.Width = 250;
            // 
            // gcINCOMESHARE
            // 
            this.gcINCOMESHARE.Caption = "Income Share";
            this.gcINCOMESHARE.FieldName = "INCOMESHARE";
            this.gcINCOMESHARE.Name = "gcINCOMESHARE";
            this.gcINCOMESHARE.StyleName = "NumberStyle";
            this.gcINCOMESHARE.VisibleIndex = 1;
            this.gcINCOMESHARE.Width = 100;
            // 
            // gcCLICKTOTAL
            // 
            this.gcCLICKTOTAL.Caption = "Clicks";
            this.gcCLICKTOTAL.DisplayFormat.FormatString = "n0";
            this.gcCLICKTOTAL.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcCLICKTOTAL.FieldName = "CLICKTOTAL";
            this.gcCLICKTOTAL.Name = "gcCLICKTOTAL";
            this.gcCLICKTOTAL.StyleName = "NumberStyle";
            this.gcCLICKTOTAL.VisibleIndex = 2;
            this.gcCLICKTOTAL.Width = 100;
            // 
            // gcFINALCOMMISIONTOTAL
            // 
            this.gcFINALCOMMISIONTOTAL.Caption = "Commision";
            this.gcFINALCOMMISIONTOTAL.DisplayFormat.FormatString = "n2";
            this.gcFINALCOMMISIONTOTAL.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcFINALCOMMISIONTOTAL.FieldName = "FINALCOMMISIONTOTAL";
            this.gcFINALCOMMISIONTOTAL.Name = "gcFINALCOMMISIONTOTAL";
            this.gcFINALCOMMISIONTOTAL.StyleName = "NumberStyle";
            this.gcFINALCOMMISIONTOTAL.VisibleIndex = 3;
            this.gcFINALCOMMISIONTOTAL.Width = 100;
            // 
            // gcEPC
            // 
            this.gcEPC.Caption = "EPC";
            this.gcEPC.DisplayFormat.FormatString = "n2";
            this.gcEPC.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcEPC.FieldName = "EPC";
            this.gcEPC.Name = "gcEPC";
            this.gcEPC.StyleName = "NumberStyle";
            this.gcEPC.VisibleIndex = 4;
            this.gcEPC.Width = 100;
            // 
            // graphLayerPanel
            // 
            this.graphLayerPanel.Controls.Add(this.m_panelDrawing);
            this.graphLayerPanel.Controls.Add(this.graphInfolabel);
            this.graphLayerPanel.Controls.Add(this.totalsPanel);
            this.graphLayerPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.graphLayerPanel.Location = new System.Drawing.Point(352, 0);
            this.graphLayerPanel.Name = "graphLayerPanel";
            this.graphLayerPanel.Size = new System.Drawing.Size(200, 175);
            this.graphLayerPanel.TabIndex = 6;
            // 
            // m_panelDrawing
            // 
            this.m_panelDrawing.BackColor = System.Drawing.SystemColors.Window;
            this.m_panelDrawing.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_panelDrawing.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_panelDrawing.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.m_panelDrawing.Location = new System.Drawing.Point(0, 0);
            this.m_panelDrawing.Name = "m_panelDrawing";
            this.m_panelDrawing.Size = new System.Drawing.Size(200, 150);
            this.m_panelDrawing.TabIndex = 5;
            this.m_panelDrawing.ToolTips = null;
            // 
            // graphInfolabel
            // 
            this.graphInfolabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.graphInfolabel.ForeColor = System.Drawing.Color.Red;
            this.graphInfolabel.Location = new System.Drawing.Point(48, 32);
            this.graphInfolabel.Name = "graphInfolabel";
            this.graphInfolabel.Size = new System.Drawing.Size(100, 48);
            this.graphInfolabel.TabIndex = 0;
            this.graphInfolabel.Text = "Graph Not Available";
            this.graphInfolabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // totalsPanel
            // 
            this.totalsPanel.Controls.Add(this.lblSum);
            this.totalsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.totalsPanel.Location = new System.Drawing.Point(0, 150);
            this.totalsPanel.Name = "totalsPanel";
            this.totalsPanel.Size = new System.Drawing.Size(200, 25);
            this.totalsPanel.TabIndex = 6;
            // 
            // lblSum
            // 
            this.lblSum.AutoSize = true;
            this.lblSum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblSum.Location = new System.Drawing.Point(8, 4);
            this.lblSum.Name = "lblSum";
            this.lblSum.Size = new System.Drawing.Size(31, 17);
            this.lblSum.TabIndex = 0;
            this.lblSum.Text = "Sum";
            // 
            // detailsPanel
            // 
            this.detailsPanel.Controls.Add(this.tcNetworkDetails);
            this.detailsPanel.Controls.Add(this.detailsHeaderPanel);
            this.detailsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailsPanel.Location = new System.Drawing.Point(0, 231);
            this.detailsPanel.Name = "detailsPanel";
            this.detailsPanel.Size = new System.Drawing.Size(552, 151);
            this.detailsPanel.TabIndex = 4;
            // 
            // tcNetworkDetails
            // 
            this.tcNetworkDetails.Controls.Add(this.tpSums);
            this.tcNetworkDetails.Controls.Add(this.tpDetails);
            this.tcNetworkDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcNetworkDetails.Location = new System.Drawing.Point(0, 24);
            this.tcNetworkDetails.Name = "tcNetworkDetails";
            this.tcNetworkDetails.SelectedIndex = 0;
            this.tcNetworkDetails.Size = new System.Drawing.Size(552, 127);
            this.tcNetworkDetails.TabIndex = 3;
            // 
            // tpSums
            // 
            this.tpSums.Controls.Add(this.gcDetailReportTotals);
            this.tpSums.Location = new System.Drawing.Point(4, 22);
            this.tpSums.Name = "tpSums";
            this.tpSums.Size = new System.Drawing.Size(544, 101);
            this.tpSums.TabIndex = 0;
            this.tpSums.Text = "Totals";
            // 
            // gcDetailReportTotals
            // 
            this.gcDetailReportTotals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcDetailReportTotals.EmbeddedNavigator.Name = "";
            this.gcDetailReportTotals.Location = new System.Drawing.Point(0, 0);
            this.gcDetailReportTotals.MainView = this.gvDetailReportTotals;
            this.gcDetailReportTotals.Name = "gcDetailReportTotals";
            this.gcDetailReportTotals.Size = new System.Drawing.Size(544, 101);
            this.gcDetailReportTotals.Styles.AddReplace("FocusedRow", new DevExpress.Utils.ViewStyleEx("FocusedRow", "Grid", new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162))), ((DevExpress.Utils.StyleOptions)((((((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) | DevExpress.Utils.StyleOptions.UseDrawFocusRect) | DevExpress.Utils.StyleOptions.UseFont) | DevExpress.Utils.StyleOptions.UseForeColor) | DevExpress.Utils.StyleOptions.UseImage))), System.Drawing.Color.FromArgb(192, 192, 255), System.Drawing.SystemColors.HighlightText, System.Drawing.Color.FromArgb(192, 192, 255), System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
            this.gcDetailReportTotals.TabIndex = 2;
            this.gcDetailReportTotals.DoubleClick += new System.EventHandler(this.gcDetailReportTotals_DoubleClick);
            // 
            // gvDetailReportTotals
            // 
            this.gvDetailReportTotals.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcTOTMERCHANT,
            this.gcTOTCLICK,
            this.gcTOTFINALCOMMISION});
            this.gvDetailReportTotals.GridControl = this.gcDetailReportTotals;
            this.gvDetailReportTotals.Name = "gvDetailReportTotals";
            this.gvDetailReportTotals.OptionsBehavior.AllowIncrementalSearch = true;
            this.gvDetailReportTotals.OptionsBehavior.Editable = false;
            this.gvDetailReportTotals.OptionsCustomization.AllowRowSizing = true;
            this.gvDetailReportTotals.OptionsPrint.PrintHorzLines = false;
            this.gvDetailReportTotals.OptionsPrint.PrintVertLines = false;
            this.gvDetailReportTotals.OptionsSelection.InvertSelection = true;
            this.gvDetailReportTotals.OptionsSelection.MultiSelect = true;
            this.gvDetailReportTotals.OptionsView.AutoCalcPreviewLineCount = true;
            this.gvDetailReportTotals.OptionsView.ShowFooter = true;
            this.gvDetailReportTotals.OptionsView.ShowGroupPanel = false;
            this.gvDetailReportTotals.OptionsView.ShowHorzLines = false;
            this.gvDetailReportTotals.OptionsView.ShowVertLines = false;
            // 
            // gcTOTMERCHANT
            // 
            this.gcTOTMERCHANT.Caption = "Merchant";
            this.gcTOTMERCHANT.FieldName = "MERCHANT";
            this.gcTOTMERCHANT.Name = "gcTOTMERCHANT";
            this.gcTOTMERCHANT.SummaryItem.DisplayFormat = "Grand Total";
            this.gcTOTMERCHANT.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Custom;
            this.gcTOTMERCHANT.VisibleIndex = 0;
            // 
            // gcTOTCLICK
            // 
            this.gcTOTCLICK.Caption = "Clicks";
            this.gcTOTCLICK.DisplayFormat.FormatString = "n0";
            this.gcTOTCLICK.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcTOTCLICK.FieldName = "CLICK";
            this.gcTOTCLICK.Name = "gcTOTCLICK";
            this.gcTOTCLICK.SummaryItem.DisplayFormat = "{0:n0}";
            this.gcTOTCLICK.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            this.gcTOTCLICK.VisibleIndex = 1;
            // 
            // gcTOTFINALCOMMISION
            // 
            this.gcTOTFINALCOMMISION.Caption = "Commision";
            this.gcTOTFINALCOMMISION.DisplayFormat.FormatString = "n2";
            this.gcTOTFINALCOMMISION.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.gcTOTFINALCOMMISION.FieldName = "FINALCOMMISION";
            this.gcTOTFINALCOMMISION.Name = "gcTOTFINALCOMMISION";
            this.gcTOTFINALCOMMISION.SummaryItem.DisplayFormat = "{0:n2}";
            this.gcTOTFINALCOMMISION.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
            this.gcTOTFINALCOMMISION.VisibleIndex = 2;
            // 
            // tpDetails
            // 
            this.tpDetails.Controls.Add(this.gcDetailReportDays);
            this.tpDetails.Location = new System.Drawing.Point(4, 22);
            this.tpDetails.Name = "tpDetails";
            this.tpDetails.Size = new System.Drawing.Size(544, 101);
            this.tpDetails.TabIndex = 1;
            this.tpDetails.Text = "Days";
            // 
            // detailsHeaderPanel
            // 
            this.detailsHeaderPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.detailsHeaderPanel.Controls.Add(this.lblNetworkName);
            this.detailsHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.detailsHeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.detailsHeaderPanel.Name = "detailsHeaderPanel";
            this.detailsHeaderPanel.Size = new System.Drawing.Size(552, 24);
            this.detailsHeaderPanel.TabIndex = 2;
            // 
            // lblNetworkName
            // 
            this.lblNetworkName.AutoSize = true;
            this.lblNetworkName.BackColor = System.Drawing.Color.Transparent;
            this.lblNetworkName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.lblNetworkName.Location = new System.Drawing.Point(8, 6);
            this.lblNetworkName.Name = "lblNetworkName";
            this.lblNetworkName.Size = new System.Drawing.Size(179, 16);
            this.lblNetworkName.TabIndex = 4;
            this.lblNetworkName.Text = "Select a network to view details...";
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(249, 169, 0);
            this.HeaderPanel.Controls.Add(this.HeaderLabel);
            this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.HeaderPanel.Name = "HeaderPanel";
            this.HeaderPanel.Size = new System.Drawing.Size(552, 24);
            this.HeaderPanel.TabIndex = 9;
            // 
            // HeaderLabel
            // 
            this.HeaderLabel.AutoSize = true;
            this.HeaderLabel.BackColor = System.Drawing.Color.Transparent;
            this.HeaderLabel.Location = new System.Drawing.Point(7, 5);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.Size = new System.Drawing.Size(97, 16);
            this.HeaderLabel.TabIndex = 0;
            this.HeaderLabel.Text = "Merchant Watcher";
            // 
            // MerchantWatcher
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(552, 382);
            this.Controls.Add(this.detailsPanel);
            this.Controls.Add(this.summaryPanel);
            this.Controls.Add(this.controlPanel);
            this.Controls.Add(this.HeaderPanel);
            this.Name = "MerchantWatcher";
            this.Text = "Generate Reports";
            ((System.ComponentModel.ISupportInitialize)(this.gcDetailReportDays)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDetailReportDays)).EndInit();
            this.controlPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbGroup.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.queryDate2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.queryDate1.Properties)).EndInit();
            this.summaryPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcRevenueOverview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRevenueOverview)).EndInit();
            this.graphLayerPanel.ResumeLayout(false);
            this.totalsPanel.ResumeLayout(false);
            this.detailsPanel.ResumeLayout(false);
            this.tcNetworkDetails.ResumeLayout(false);
            this.tpSums.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcDetailReportTotals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvDetailReportTotals)).EndInit();
            this.tpDetails.ResumeLayout(false);
            this.detailsHeaderPanel.ResumeLayout(false);
            this.HeaderPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Mutates the table it is given: it adds an INCOMESHARE text column, so it must receive a
        /// fresh table on each call, or adding the column a second time would fail.
        /// </summary>
        private void RefreshRevenueOverviewTable(DataTable dsRevenueOverview,double IncomeTotal, int ClickTotal)
        {
            dsRevenueOverview.Columns.Add("INCOMESHARE");
            // Share is the row commission divided by the overall total, e.g. 50 of 200 gives
            // "25.00 %". When IncomeTotal is 0 the rows keep an empty share.
            foreach (DataRow rr in dsRevenueOverview.Rows)
                if (IncomeTotal > 0)
                    rr["INCOMESHARE"] = ((100 * Convert.ToDouble(rr["FINALCOMMISIONTOTAL"]) / IncomeTotal)).ToString("##,##0.00") + " %";

            // The TOTAL row carries display strings and the -1 RNCODE, and is inserted at index 0
            // so it sits above the network rows, since sorting is disabled on this view.
            DataRow outTotRow = dsRevenueOverview.NewRow();
            outTotRow["RNCODE"] = totalRowRNCode;
            outTotRow["NETWORKNAME"] = "TOTAL";
            outTotRow["INCOMESHARE"] = "100 %";
            outTotRow["FINALCOMMISIONTOTAL"] = IncomeTotal.ToString("##,##0.00");
            outTotRow["CLICKTOTAL"] = ClickTotal.ToString();
            // For example, income 250.00 over 1000 clicks gives 25. Zero clicks yield 0 instead of
            // a division by zero.
            if (ClickTotal > 0) outTotRow["EPC"] = 100 * IncomeTotal / ClickTotal;
            else outTotRow["EPC"] = 0;
            dsRevenueOverview.Rows.InsertAt(outTotRow, 0);
            // Marks the added column values and the inserted row as unchanged before the table is
            // bound to the grid.
            dsRevenueOverview.AcceptChanges();
            gcRevenueOverview.DataSource = dsRevenueOverview;
        }
        /// <summary>
        /// Must run before RefreshRevenueOverviewTable: each row's RNCODE is looked up as a
        /// registered network, and the TOTAL row with -1 does not exist yet at that point.
        /// </summary>
        private void RefreshRevenueOverviewChart(DataTable dsRevenueOverview, double IncomeTotal)
        {
            // With no rows or a zero total the chart is hidden, leaving the "Graph Not Available"
            // label behind it visible.
            if ((dsRevenueOverview.Rows.Count > 0) && (IncomeTotal>0))
            {
                m_panelDrawing.Visible = true;
                m_panelDrawing.LeftMargin = 5;
                m_panelDrawing.RightMargin = 5;
                m_panelDrawing.TopMargin = 5;
                m_panelDrawing.BottomMargin = 5;
                m_panelDrawing.SliceRelativeHeight = 0.1f;
                m_panelDrawing.ShadowStyle = ShadowStyle.GradualShadow;
                m_panelDrawing.EdgeColorType = EdgeColorType.LighterLighterThanSurface;
                m_panelDrawing.EdgeLineWidth = 1;

                ArrayList pinceler = new ArrayList();
                ArrayList rakamlar = new ArrayList();
                ArrayList yazilar = new ArrayList();
                ArrayList tooltips = new ArrayList();
                ArrayList ac = new ArrayList();

                // The Values, Texts, ToolTips and displacement lists are filled in step, so index
                // i in each describes the same slice.
                foreach (DataRow rr in dsRevenueOverview.Rows)
                {
                    // Takes the name from the first registered-network row for this RNCODE, for
                    // use in the tooltip; the slice label comes from the NET_ID column instead.
                    DataRow nw = network.getRegisteredNetwork((int)rr["RNCODE"]).Rows[0];
                    String netName = nw["NETWORKNAME"].ToString();
                    rakamlar.Add(Convert.ToDecimal(rr["FINALCOMMISIONTOTAL"]));
                    ac.Add(.05f);
                    yazilar.Add((String)rr["NET_ID"]);
                    String tip = netName + Environment.NewLine + Convert.ToDecimal(rr["FINALCOMMISIONTOTAL"]).ToString("##,##0.00") + " " + Settings.defaultCurrency;
                    if (IncomeTotal > 0)
                        tip += Environment.NewLine + Convert.ToDecimal(100 * Convert.ToDouble(rr["FINALCOMMISIONTOTAL"]) / IncomeTotal).ToString("##,##0.00") + " %";
                    tooltips.Add(tip);
                }

                // A fixed palette of five semi-transparent colours, independent of how many slices
                // there are.
                pinceler.Add(Color.FromArgb(120, Color.Red));
                pinceler.Add(Color.FromArgb(120, Color.Blue));
                pinceler.Add(Color.FromArgb(120, Color.Green));
                pinceler.Add(Color.FromArgb(120, Color.Yellow));
                pinceler.Add(Color.FromArgb(120, Color.RosyBrown));

                m_panelDrawing.Colors = (Color[])pinceler.ToArray(typeof(Color));
                m_panelDrawing.Texts = (String[])yazilar.ToArray(typeof(String));
                m_panelDrawing.Values = (decimal[])rakamlar.ToArray(typeof(decimal));
                m_panelDrawing.ToolTips = (String[])tooltips.ToArray(typeof(String));
                m_panelDrawing.SliceRelativeDisplacements = (float[])ac.ToArray(typeof(float));
            }
            else
            {
                m_panelDrawing.Visible = false;
            }
        }
        /// <summary>
        /// All three queries use the same date range and group, so the table, the sum label and the
        /// chart agree. An empty groupName is what the "(All Merchants)" entry supplies.
        /// </summary>
        private void RefreshAll(DateTime aDate1, DateTime aDate2, string groupName)
        {
            if (RefreshIsEnabled)
            {
                DataTable dsRevenueOverview = networkCommision.networkTotals(aDate1, aDate2, groupName);
                double IncomeTotal = networkCommision.CommisionTotalByDate(aDate1, aDate2, groupName);
                int ClickTotal = networkCommision.ClickTotalByDate(aDate1, aDate2, groupName);
                RefreshRevenueOverviewChart(dsRevenueOverview, IncomeTotal);
                RefreshRevenueOverviewTable(dsRevenueOverview, IncomeTotal, ClickTotal);
                lblSum.Text = "Sum : " + IncomeTotal.ToString("##,##0.00") + " " + Settings.defaultCurrency;
            }
        }

        /// <summary>
        /// Shared handler for the Refresh button and for every filter editor's value change, and it
        /// reads the current editor values each time.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            RefreshAll(queryDate1.DateTime,queryDate2.DateTime,cbGroup.EditValue.ToString());
        }
        /// <summary>
        /// Details are cleared first, so when nothing is selected the tabs stay empty and show the
        /// prompt text. Both detail queries reuse the current date range and group.
        /// </summary>
        private void gvRevenueOverview_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            gcDetailReportDays.DataSource = null;
            gcDetailReportTotals.DataSource = null;
            lblNetworkName.Text = "Select a network to view details...";
            if (gvRevenueOverview.GetSelectedRows() != null && gvRevenueOverview.GetSelectedRows().Length > 0)
            {
                // With multi-select, only the first selected row drives the details.
                // The TOTAL row's RNCODE (-1) asks for every network, so it shows the details of
                // them all.
                DataRow rw = gvRevenueOverview.GetDataRow(gvRevenueOverview.GetSelectedRows()[0]);
                lblNetworkName.Text = rw["NETWORKNAME"].ToString() + " details...";
                gcDetailReportDays.DataSource = networkCommision.getCommisionTable((int)rw["RNCODE"], queryDate1.DateTime, queryDate2.DateTime, cbGroup.EditValue.ToString());
                gcDetailReportTotals.DataSource = networkCommision.getCommisionTableMerchantTotals((int)rw["RNCODE"], queryDate1.DateTime, queryDate2.DateTime, cbGroup.EditValue.ToString());
            }
        }

        /// <summary>
        /// Opens merchant details for the first selected merchant row, using that row's RNCODE and
        /// merchant name with the current range. gcDetailReportDays_DoubleClick does the same for
        /// the Days tab.
        /// </summary>
        private void gcDetailReportTotals_DoubleClick(object sender, EventArgs e)
        {
            if (gvDetailReportTotals.GetSelectedRows().Length > 0)
            {
                DataRow selMerchRow = gvDetailReportTotals.GetDataRow(gvDetailReportTotals.GetSelectedRows()[0]);
                int rn_code = Convert.ToInt32(selMerchRow["RNCODE"].ToString());
                string merchname = selMerchRow["MERCHANT"].ToString();
                UIController.merchantDetails.ShowMerchantDetails(rn_code, merchname, queryDate1.DateTime, queryDate2.DateTime);
            }
        }

        private void gcDetailReportDays_DoubleClick(object sender, EventArgs e)
        {
            if (gvDetailReportDays.GetSelectedRows().Length > 0)
            {
                DataRow selMerchRow = gvDetailReportDays.GetDataRow(gvDetailReportDays.GetSelectedRows()[0]);
                int rn_code = Convert.ToInt32(selMerchRow["RNCODE"].ToString());
                string merchname = selMerchRow["MERCHANT"].ToString();
                UIController.merchantDetails.ShowMerchantDetails(rn_code, merchname, queryDate1.DateTime, queryDate2.DateTime);
            }
        }

        private void gcRevenueOverview_DoubleClick(object sender, EventArgs e)
        {
            if(gvRevenueOverview.GetSelectedRows().Length>0)
            {
                DataRow selMerchRow = gvRevenueOverview.GetDataRow(gvRevenueOverview.GetSelectedRows()[0]);
                int rn_code = Convert.ToInt32(selMerchRow["RNCODE"].ToString());
                // The TOTAL row is skipped because its -1 code names no single network.
                if (rn_code != totalRowRNCode)
                    UIController.networkDetails.ShowNetworkDetails(rn_code, queryDate1.DateTime, queryDate2.DateTime);
            }
        }
    }

    #endregion

}
