/*
 * Shows a daily revenue dashboard in a borderless WinForms form: a monthly commission line chart
 * at the top, a date bar, and three grids for the chosen day (per-network totals with a TOTAL row,
 * and the first ten rows of the top and poor merchant queries). Every figure comes from one
 * NetworkCommision instance. The chart follows graphYear/graphMonth and the grids follow
 * queryDate, so the two move independently. Load styles the grids and calls RefreshAll. After
 * that, the month buttons redraw only the chart, and date changes reach the grids through the
 * editor's EditValueChanged handler. Header labels and double-clicks open other forms held by
 * UIController, and prepareRevenueOverviewHTML joins the three grids' HTML exports into one
 * string.
 */
namespace ZalriRix.UI
{
	using System;
	using System.Drawing;
	using System.Data;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Each refresh reads from networkCommision and binds the returned DataTable as a grid's
	/// DataSource. Beyond the controls, the form keeps only the chart's month and year, the query
	/// date held in queryDate, and the sentinel code of the TOTAL row.
	/// </summary>
	public class SummaryReport : System.Windows.Forms.Form
	{
		/// <summary>
		/// Query object behind the chart and all three grids. It is created in the constructor
		/// before queryDate is assigned there, so any refresh reached through the date editor
		/// already finds it in place.
		/// </summary>
		private ZalriRix.DBController.NetworkCommision networkCommision;
		private ZalriRix.DBController.Network network;

		/// <summary>
		/// Month and year drawn by the chart, both starting at today's. graphMonth stays in 1..12
		/// because the month buttons wrap it, and neither value follows queryDate.
		/// </summary>
		int graphYear;
		int graphMonth;


		/// <summary>
		/// Controls created and laid out in InitializeComponent; their sizes, docking and event
		/// handlers are all set there.
		/// </summary>
		private System.Windows.Forms.Panel revenueGraphPanel;
		private System.Windows.Forms.Label LblCommision;
		
		
		private System.Windows.Forms.Panel incomeOverviewPanel;
		private System.Windows.Forms.Panel incomeOverviewHeaderPanel;
		private System.Windows.Forms.Panel incomeOverviewBodyPanel;
		private System.Windows.Forms.Label incomeOverviewLabel;
		private DevExpress.XtraGrid.GridControl gcIncomeOverview;
		private DevExpress.XtraGrid.Columns.GridColumn gcNETWORKNAME;
		private DevExpress.XtraGrid.Columns.GridColumn gcINCOMESHARE;
		private DevExpress.XtraGrid.Columns.GridColumn gcEPC;
		private DevExpress.XtraGrid.Columns.GridColumn gcCLICKTOTAL;
		private DevExpress.XtraEditors.SimpleButton btnDecDate;
		private DevExpress.XtraEditors.SimpleButton btnIncDate;
		private System.Windows.Forms.Panel dateSelectorPanel;
		private System.Windows.Forms.Label lblDate;


		private System.Windows.Forms.Panel topMerchantsPanel;
		private System.Windows.Forms.Panel topMerchantsBodyPanel;
		private System.Windows.Forms.Panel topMerchantsHeaderPanel;
		private System.Windows.Forms.Label topMerchantsLabel;
		private DevExpress.XtraGrid.Views.Grid.GridView gvIncomeOverview;
		private DevExpress.XtraGrid.GridControl gcTopMerchants;
		private DevExpress.XtraGrid.Views.Grid.GridView gvTopMerchants;
		private DevExpress.XtraGrid.Columns.GridColumn gcTMNETWORKNAME;
		private DevExpress.XtraGrid.Columns.GridColumn gcTMCLICK;
		private DevExpress.XtraGrid.Columns.GridColumn gcTMFINALCOMMISION;
		private DevExpress.XtraGrid.Columns.GridColumn gcTMMERCHANT;
		private System.Windows.Forms.Panel poorMerchantsPanel;
		private System.Windows.Forms.Panel poorMerchantsBodyPanel;
		private DevExpress.XtraGrid.GridControl gcPoorMerchants;
		private System.Windows.Forms.Panel poorMerchantsHeaderPanel;
		private System.Windows.Forms.Label poorMerchantsLabel;
		private DevExpress.XtraGrid.Views.Grid.GridView gvPoorMerchants;
		private DevExpress.XtraGrid.Columns.GridColumn gcPMNETWORKNAME;
		private DevExpress.XtraGrid.Columns.GridColumn gcPMMERCHANT;
		private DevExpress.XtraGrid.Columns.GridColumn gcPMCLICK;
		private DevExpress.XtraGrid.Columns.GridColumn gcPMFINALCOMMISION;
		private DevExpress.XtraGrid.Columns.GridColumn gcTMEPC;
		private DevExpress.XtraGrid.Columns.GridColumn gcPMEPC;
		/// <summary>
		/// The one source of the query date: the three grids, the detail forms opened from this
		/// form and the HTML export all read queryDate.DateTime.
		/// </summary>
		private DevExpress.XtraEditors.DateEdit queryDate;
		private System.Windows.Forms.Label LblMonthAndYear;
		private DevExpress.XtraEditors.SimpleButton btnDecMonth;
		private DevExpress.XtraEditors.SimpleButton btnIncMonth;
		private DevExpress.XtraGrid.Columns.GridColumn gcFINALCOMMISIONTOTAL;
		private System.Windows.Forms.Label lblGraphName;
		private ZalriRix.UI.UICClass.HeaderPanel graphHeaderPanel2;
		private System.Windows.Forms.Label btnFetchData;
		/// <summary>
		/// Line chart of daily commission for graphMonth/graphYear, refilled by
		/// RefreshCommisionReportGraph.
		/// </summary>
		private LanmeVia.ChartControl.Chart commisionReportChart;

		/// <summary>
		/// RNCODE given to the TOTAL row built in RefreshIncomeOverview.
		/// gcIncomeOverview_DoubleClick compares against it so that this row opens no network
		/// details, which works as long as no real network row carries -1.
		/// </summary>
		int totalRowRNCode = -1;
		/// <summary>
		/// Component container disposed in Dispose when it is non-null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// InitializeComponent must run first because it creates queryDate and the other controls.
		/// The date assigned here replaces the fixed EditValue set in InitializeComponent, so the
		/// grids and the chart both start on today.
		/// </summary>
		public SummaryReport ( )
		{
			InitializeComponent();
			networkCommision = new ZalriRix.DBController.NetworkCommision();
			network = new ZalriRix.DBController.Network();
			queryDate.DateTime = DateTime.Today;
			graphYear = DateTime.Today.Year;
			graphMonth = DateTime.Today.Month;
		}

		/// <summary>
		/// The container is released only on an explicit Dispose (disposing true). The base Form
		/// then disposes its child controls, which includes the grids and the chart.
		/// </summary>
		protected override void Dispose ( bool disposing )
		{
			if( disposing )
				if( components != null )
					components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds the whole layout in code. It creates every control, suspends layout and opens
		/// ISupportInitialize batches on the grids and the date editor, sets properties and events,
		/// and closes the batches at the end in the same order. Each BeginInit and SuspendLayout
		/// here has a matching EndInit or ResumeLayout near the bottom, so a new control needs
		/// entries in both places.
		/// </summary>
		private void InitializeComponent ( )
		{
			// Resource lookup keyed by this form's type. The four button images are fetched from
			// it by control name, and ResourceManager.GetObject returns null for a name it does
			// not find.
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SummaryReport));
			this.revenueGraphPanel = new System.Windows.Forms.Panel();
			this.commisionReportChart = new LanmeVia.ChartControl.Chart();
			this.graphHeaderPanel2 = new ZalriRix.UI.UICClass.HeaderPanel();
			this.lblGraphName = new System.Windows.Forms.Label();
			this.LblMonthAndYear = new System.Windows.Forms.Label();
			this.btnIncMonth = new DevExpress.XtraEditors.SimpleButton();
			this.btnDecMonth = new DevExpress.XtraEditors.SimpleButton();
			this.LblCommision = new System.Windows.Forms.Label();
			this.incomeOverviewPanel = new System.Windows.Forms.Panel();
			this.incomeOverviewBodyPanel = new System.Windows.Forms.Panel();
			this.gcIncomeOverview = new DevExpress.XtraGrid.GridControl();
			this.gvIncomeOverview = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcNETWORKNAME = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcINCOMESHARE = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcCLICKTOTAL = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcFINALCOMMISIONTOTAL = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcEPC = new DevExpress.XtraGrid.Columns.GridColumn();
			this.incomeOverviewHeaderPanel = new System.Windows.Forms.Panel();
			this.incomeOverviewLabel = new System.Windows.Forms.Label();
			this.btnIncDate = new DevExpress.XtraEditors.SimpleButton();
			this.btnDecDate = new DevExpress.XtraEditors.SimpleButton();
			this.queryDate = new DevExpress.XtraEditors.DateEdit();
			this.dateSelectorPanel = new System.Windows.Forms.Panel();
			this.btnFetchData = new System.Windows.Forms.Label();
			this.lblDate = new System.Windows.Forms.Label();
			this.topMerchantsPanel = new System.Windows.Forms.Panel();
			this.topMerchantsBodyPanel = new System.Windows.Forms.Panel();
			this.gcTopMerchants = new DevExpress.XtraGrid.GridControl();
			this.gvTopMerchants = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcTMNETWORKNAME = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcTMMERCHANT = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcTMCLICK = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcTMFINALCOMMISION = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcTMEPC = new DevExpress.XtraGrid.Columns.GridColumn();
			this.topMerchantsHeaderPanel = new System.Windows.Forms.Panel();
			this.topMerchantsLabel = new System.Windows.Forms.Label();
			this.poorMerchantsPanel = new System.Windows.Forms.Panel();
			this.poorMerchantsBodyPanel = new System.Windows.Forms.Panel();
			this.gcPoorMerchants = new DevExpress.XtraGrid.GridControl();
			this.gvPoorMerchants = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcPMNETWORKNAME = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcPMMERCHANT = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcPMCLICK = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcPMFINALCOMMISION = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcPMEPC = new DevExpress.XtraGrid.Columns.GridColumn();
			this.poorMerchantsHeaderPanel = new System.Windows.Forms.Panel();
			this.poorMerchantsLabel = new System.Windows.Forms.Label();
			// Layout stays suspended on every container while children, docking and sizes are set,
			// and resumes with ResumeLayout(false) at the end, so docking is not recalculated
			// after each property.
			this.revenueGraphPanel.SuspendLayout();
			this.graphHeaderPanel2.SuspendLayout();
			this.incomeOverviewPanel.SuspendLayout();
			this.incomeOverviewBodyPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcIncomeOverview)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvIncomeOverview)).BeginInit();
			this.incomeOverviewHeaderPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.queryDate.Properties)).BeginInit();
			this.dateSelectorPanel.SuspendLayout();
			this.topMerchantsPanel.SuspendLayout();
			this.topMerchantsBodyPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcTopMerchants)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvTopMerchants)).BeginInit();
			this.topMerchantsHeaderPanel.SuspendLayout();
			this.poorMerchantsPanel.SuspendLayout();
			this.poorMerchantsBodyPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcPoorMerchants)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvPoorMerchants)).BeginInit();
			this.poorMerchantsHeaderPanel.SuspendLayout();
			// The form itself is suspended last and resumed last, after all its child panels.
			this.SuspendLayout();
			// 
			// revenueGraphPanel
			// 
			this.revenueGraphPanel.Controls.Add(this.commisionReportChart);
			this.revenueGraphPanel.Controls.Add(this.graphHeaderPanel2);
			// Fill-docked: the graph panel gets whatever height the four bottom-docked panels
			// leave, and SummaryReport_Resize sets three of those heights.
			this.revenueGraphPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.revenueGraphPanel.Location = new System.Drawing.Point(0, 0);
			this.revenueGraphPanel.Name = "revenueGraphPanel";
			this.revenueGraphPanel.Size = new System.Drawing.Size(800, 240);
			this.revenueGraphPanel.TabIndex = 4;
			// 
			// commisionReportChart
			// 
			this.commisionReportChart.Dock = System.Windows.Forms.DockStyle.Fill;
			this.commisionReportChart.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.commisionReportChart.Grid.Line.Color = System.Drawing.SystemColors.GrayText;
			this.commisionReportChart.Grid.Line.Dash = System.Drawing.Drawing2D.DashStyle.Dot;
			this.commisionReportChart.Legend.Border.Color = System.Drawing.SystemColors.GrayText;
			this.commisionReportChart.Legend.Border.Dash = System.Drawing.Drawing2D.DashStyle.Dash;
			// The legend sits under the plot, and the projection lines below are drawn dashed in
			// GrayText with their labels hidden.
			this.commisionReportChart.Legend.Position = LanmeVia.ChartControl.ChartLegendPosition.Bottom;
			this.commisionReportChart.Location = new System.Drawing.Point(0, 24);
			this.commisionReportChart.Name = "commisionReportChart";
			this.commisionReportChart.Series.Line.Color = System.Drawing.Color.FromArgb(((System.Byte)(249)), ((System.Byte)(169)), ((System.Byte)(0)));
			this.commisionReportChart.Series.Mark.BorderColor = System.Drawing.Color.DarkBlue;
			this.commisionReportChart.Series.Mark.FillColor = System.Drawing.Color.FromArgb(((System.Byte)(249)), ((System.Byte)(169)), ((System.Byte)(0)));
			this.commisionReportChart.Series.Projections.Labels.Rotation = -30;
			this.commisionReportChart.Series.Projections.Labels.Visible = false;
			this.commisionReportChart.Series.Projections.Line.Color = System.Drawing.SystemColors.GrayText;
			this.commisionReportChart.Series.Projections.Line.Dash = System.Drawing.Drawing2D.DashStyle.Dash;
			this.commisionReportChart.Series.Projections.Visible = true;
			this.commisionReportChart.Series.Title.Text = "Revenue";
			// These four points and the fixed January axis range below only set the chart's first
			// look. The first RefreshCommisionReportGraph call, reached from Load, clears
			// Series.Values and moves both axis ends.
			this.commisionReportChart.Series.Values.AddRange(new LanmeVia.ChartControl.ChartSeriesValue[] {
																												   new LanmeVia.ChartControl.ChartSeriesValue(new System.DateTime(2006, 1, 6, 0, 0, 0, 0), 66),
																												   new LanmeVia.ChartControl.ChartSeriesValue(new System.DateTime(2006, 1, 14, 0, 0, 0, 0), 60),
																												   new LanmeVia.ChartControl.ChartSeriesValue(new System.DateTime(2006, 1, 20, 0, 0, 0, 0), 40),
																												   new LanmeVia.ChartControl.ChartSeriesValue(new System.DateTime(2006, 1, 28, 0, 0, 0, 0), 50)});
			// 216 is the panel's 240 minus the 24-pixel header docked above the chart.
			this.commisionReportChart.Size = new System.Drawing.Size(800, 216);
			this.commisionReportChart.TabIndex = 5;
			this.commisionReportChart.Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.commisionReportChart.XAxis.Line.Color = System.Drawing.SystemColors.WindowText;
			// One X-axis step per day. RefreshCommisionReportGraph keeps this step and changes
			// only Minimum and Maximum.
			this.commisionReportChart.XAxis.Scale.MajorUnit = 1;
			this.commisionReportChart.XAxis.Scale.Maximum = new System.DateTime(2006, 1, 31, 0, 0, 0, 0);
			this.commisionReportChart.XAxis.Scale.Minimum = new System.DateTime(2006, 1, 1, 0, 0, 0, 0);
			this.commisionReportChart.XAxis.Title.Text = "Date of Month";
			// The Y-axis labels and title are drawn in red, and their title text is also set to
			// Revenue here.
			this.commisionReportChart.YAxis.Labels.Color = System.Drawing.Color.Red;
			this.commisionReportChart.YAxis.Line.Color = System.Drawing.SystemColors.WindowText;
			this.commisionReportChart.YAxis.Title.Color = System.Drawing.Color.Red;
			this.commisionReportChart.YAxis.Title.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.commisionReportChart.YAxis.Title.Text = "Revenue";
			// 
			// graphHeaderPanel2
			// 
			this.graphHeaderPanel2.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(249)), ((System.Byte)(169)), ((System.Byte)(0)));
			this.graphHeaderPanel2.Controls.Add(this.lblGraphName);
			this.graphHeaderPanel2.Controls.Add(this.LblMonthAndYear);
			this.graphHeaderPanel2.Controls.Add(this.btnIncMonth);
			this.graphHeaderPanel2.Controls.Add(this.btnDecMonth);
			this.graphHeaderPanel2.Controls.Add(this.LblCommision);
			// Docked at the top of revenueGraphPanel, so the fill-docked chart starts at y 24
			// below it.
			this.graphHeaderPanel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.graphHeaderPanel2.Location = new System.Drawing.Point(0, 0);
			this.graphHeaderPanel2.Name = "graphHeaderPanel2";
			this.graphHeaderPanel2.Size = new System.Drawing.Size(800, 24);
			this.graphHeaderPanel2.TabIndex = 4;
			// 
			// lblGraphName
			// 
			this.lblGraphName.AutoSize = true;
			this.lblGraphName.BackColor = System.Drawing.Color.Transparent;
			this.lblGraphName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.lblGraphName.Location = new System.Drawing.Point(208, 4);
			this.lblGraphName.Name = "lblGraphName";
			this.lblGraphName.Size = new System.Drawing.Size(125, 16);
			this.lblGraphName.TabIndex = 3;
			this.lblGraphName.Text = "Monthly Overview Chart";
			this.lblGraphName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// LblMonthAndYear
			// 
			this.LblMonthAndYear.AutoSize = true;
			this.LblMonthAndYear.BackColor = System.Drawing.Color.Transparent;
			this.LblMonthAndYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.LblMonthAndYear.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.LblMonthAndYear.Location = new System.Drawing.Point(400, 4);
			this.LblMonthAndYear.Name = "LblMonthAndYear";
			this.LblMonthAndYear.Size = new System.Drawing.Size(87, 17);
			this.LblMonthAndYear.TabIndex = 1;
			// This placeholder text is replaced on every chart refresh with the month name and
			// year.
			this.LblMonthAndYear.Text = "MonthAndYear";
			this.LblMonthAndYear.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnIncMonth
			// 
			this.btnIncMonth.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			this.btnIncMonth.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
			this.btnIncMonth.Image = ((System.Drawing.Image)(resources.GetObject("btnIncMonth.Image")));
			this.btnIncMonth.Location = new System.Drawing.Point(376, 3);
			this.btnIncMonth.Name = "btnIncMonth";
			this.btnIncMonth.Size = new System.Drawing.Size(19, 19);
			this.btnIncMonth.TabIndex = 5;
			this.btnIncMonth.TabStop = false;
			this.btnIncMonth.ToolTip = "Show Next Day";
			// Both month buttons change only graphYear/graphMonth and redraw the chart; the
			// date-driven grids are left as they are.
			this.btnIncMonth.Click += new System.EventHandler(this.btnIncMonth_Click);
			// 
			// btnDecMonth
			// 
			this.btnDecMonth.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			this.btnDecMonth.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
			this.btnDecMonth.Image = ((System.Drawing.Image)(resources.GetObject("btnDecMonth.Image")));
			this.btnDecMonth.Location = new System.Drawing.Point(360, 3);
			this.btnDecMonth.Name = "btnDecMonth";
			this.btnDecMonth.Size = new System.Drawing.Size(19, 19);
			this.btnDecMonth.TabIndex = 4;
			this.btnDecMonth.TabStop = false;
			this.btnDecMonth.ToolTip = "Show Previous Day";
			this.btnDecMonth.Click += new System.EventHandler(this.btnDecMonth_Click);
			// 
			// LblCommision
			// 
			this.LblCommision.AutoSize = true;
			this.LblCommision.BackColor = System.Drawing.Color.Transparent;
			this.LblCommision.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.LblCommision.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.LblCommision.Location = new System.Drawing.Point(8, 4);
			this.LblCommision.Name = "LblCommision";
			this.LblCommision.Size = new System.Drawing.Size(131, 17);
			this.LblCommision.TabIndex = 0;
			// Replaced on every chart refresh with the commission caption and the currency code.
			this.LblCommision.Text = "REVENUE SUMMARY";
			this.LblCommision.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// incomeOverviewPanel
			// 
			this.incomeOverviewPanel.Controls.Add(this.incomeOverviewBodyPanel);
			this.incomeOverviewPanel.Controls.Add(this.incomeOverviewHeaderPanel);
			// Bottom-docked like the two merchant panels. The height of 120 applies only until
			// SummaryReport_Resize first recomputes it.
			this.incomeOverviewPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.incomeOverviewPanel.Location = new System.Drawing.Point(0, 264);
			this.incomeOverviewPanel.Name = "incomeOverviewPanel";
			this.incomeOverviewPanel.Size = new System.Drawing.Size(800, 120);
			this.incomeOverviewPanel.TabIndex = 5;
			// 
			// incomeOverviewBodyPanel
			// 
			this.incomeOverviewBodyPanel.Controls.Add(this.gcIncomeOverview);
			this.incomeOverviewBodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.incomeOverviewBodyPanel.Location = new System.Drawing.Point(0, 16);
			this.incomeOverviewBodyPanel.Name = "incomeOverviewBodyPanel";
			this.incomeOverviewBodyPanel.Size = new System.Drawing.Size(800, 104);
			this.incomeOverviewBodyPanel.TabIndex = 2;
			// 
			// gcIncomeOverview
			// 
			this.gcIncomeOverview.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gcIncomeOverview.EmbeddedNavigator
			// 
			this.gcIncomeOverview.EmbeddedNavigator.Name = "";
			this.gcIncomeOverview.Location = new System.Drawing.Point(0, 0);
			// MainView links the grid control to its GridView, and the columns and options below
			// are set on that view.
			this.gcIncomeOverview.MainView = this.gvIncomeOverview;
			this.gcIncomeOverview.Name = "gcIncomeOverview";
			this.gcIncomeOverview.Size = new System.Drawing.Size(800, 104);
			// Registers a right-aligned (HorzAlignment.Far) 7-point style under the name
			// NumberStyle. The numeric columns of this grid use it through StyleName, and the two
			// merchant grids add their own entries with the same name.
			this.gcIncomeOverview.Styles.AddReplace("NumberStyle", new DevExpress.Utils.ViewStyleEx("NumberStyle", "", new System.Drawing.Font("Arial Unicode MS", 7F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this.gcIncomeOverview.TabIndex = 2;
			// Double-click opens network details for the first selected row, except the TOTAL row.
			this.gcIncomeOverview.DoubleClick += new System.EventHandler(this.gcIncomeOverview_DoubleClick);
			// 
			// gvIncomeOverview
			// 
			this.gvIncomeOverview.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																								   this.gcNETWORKNAME,
																								   this.gcINCOMESHARE,
																								   this.gcCLICKTOTAL,
																								   this.gcFINALCOMMISIONTOTAL,
																								   this.gcEPC});
			this.gvIncomeOverview.GridControl = this.gcIncomeOverview;
			this.gvIncomeOverview.Name = "gvIncomeOverview";
			this.gvIncomeOverview.OptionsBehavior.AllowIncrementalSearch = true;
			// Read-only, with no filter, group or sort. Without sorting, the TOTAL row that
			// RefreshIncomeOverview inserts at index 0 stays first.
			this.gvIncomeOverview.OptionsBehavior.Editable = false;
			this.gvIncomeOverview.OptionsCustomization.AllowFilter = false;
			this.gvIncomeOverview.OptionsCustomization.AllowGroup = false;
			this.gvIncomeOverview.OptionsCustomization.AllowSort = false;
			this.gvIncomeOverview.OptionsPrint.PrintHorzLines = false;
			this.gvIncomeOverview.OptionsPrint.PrintVertLines = false;
			this.gvIncomeOverview.OptionsSelection.InvertSelection = true;
			// Multi-select is on, but gcIncomeOverview_DoubleClick uses only the first entry that
			// GetSelectedRows returns.
			this.gvIncomeOverview.OptionsSelection.MultiSelect = true;
			this.gvIncomeOverview.OptionsView.ShowDetailButtons = false;
			this.gvIncomeOverview.OptionsView.ShowFilterPanel = false;
			this.gvIncomeOverview.OptionsView.ShowGroupPanel = false;
			this.gvIncomeOverview.OptionsView.ShowHorzLines = false;
			this.gvIncomeOverview.OptionsView.ShowIndicator = false;
			this.gvIncomeOverview.OptionsView.ShowVertLines = false;
			// 
			// gcNETWORKNAME
			// 
			this.gcNETWORKNAME.Caption = "Affiliate Network";
			this.gcNETWORKNAME.FieldName = "NETWORKNAME";
			this.gcNETWORKNAME.Name = "gcNETWORKNAME";
			this.gcNETWORKNAME.VisibleIndex = 0;
			this.gcNETWORKNAME.Width = 245;
			// 
			// gcINCOMESHARE
			// 
			this.gcINCOMESHARE.Caption = "Income Share";
			this.gcINCOMESHARE.FieldName = "INCOMESHARE";
			this.gcINCOMESHARE.Name = "gcINCOMESHARE";
			// This column has no DisplayFormat because it already holds text with a percent sign;
			// only NumberStyle's right alignment applies.
			this.gcINCOMESHARE.StyleName = "NumberStyle";
			this.gcINCOMESHARE.VisibleIndex = 1;
			this.gcINCOMESHARE.Width = 169;
			// 
			// gcCLICKTOTAL
			// 
			this.gcCLICKTOTAL.Caption = "Clicks";
			// "n0" shows whole numbers with group separators in the current culture, for example
			// 12345 as 12,345 under an English culture.
			this.gcCLICKTOTAL.DisplayFormat.FormatString = "n0";
			this.gcCLICKTOTAL.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gcCLICKTOTAL.FieldName = "CLICKTOTAL";
			this.gcCLICKTOTAL.Name = "gcCLICKTOTAL";
			this.gcCLICKTOTAL.StyleName = "NumberStyle";
			this.gcCLICKTOTAL.VisibleIndex = 2;
			this.gcCLICKTOTAL.Width = 73;
			// 
			// gcFINALCOMMISIONTOTAL
			// 
			this.gcFINALCOMMISIONTOTAL.Caption = "Commision";
			// "n2" shows two decimals with group separators, for example 1234.5 as 1,234.50.
			this.gcFINALCOMMISIONTOTAL.DisplayFormat.FormatString = "n2";
			this.gcFINALCOMMISIONTOTAL.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gcFINALCOMMISIONTOTAL.FieldName = "FINALCOMMISIONTOTAL";
			this.gcFINALCOMMISIONTOTAL.Name = "gcFINALCOMMISIONTOTAL";
			this.gcFINALCOMMISIONTOTAL.StyleName = "NumberStyle";
			this.gcFINALCOMMISIONTOTAL.VisibleIndex = 3;
			this.gcFINALCOMMISIONTOTAL.Width = 73;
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
			this.gcEPC.Width = 78;
			// 
			// incomeOverviewHeaderPanel
			// 
			this.incomeOverviewHeaderPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(183)), ((System.Byte)(239)));
			this.incomeOverviewHeaderPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.incomeOverviewHeaderPanel.Controls.Add(this.incomeOverviewLabel);
			this.incomeOverviewHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.incomeOverviewHeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.incomeOverviewHeaderPanel.Name = "incomeOverviewHeaderPanel";
			// Header height 16 matches the body panel's y offset of 16, which leaves the body 104
			// of the panel's 120.
			this.incomeOverviewHeaderPanel.Size = new System.Drawing.Size(800, 16);
			this.incomeOverviewHeaderPanel.TabIndex = 0;
			// 
			// incomeOverviewLabel
			// 
			this.incomeOverviewLabel.AutoSize = true;
			this.incomeOverviewLabel.BackColor = System.Drawing.Color.Transparent;
			this.incomeOverviewLabel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.incomeOverviewLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			// Hand cursor and blue text make the label act as a link; its click opens the
			// merchantWatcher report for queryDate.
			this.incomeOverviewLabel.ForeColor = System.Drawing.Color.Blue;
			this.incomeOverviewLabel.Location = new System.Drawing.Point(8, 0);
			this.incomeOverviewLabel.Name = "incomeOverviewLabel";
			this.incomeOverviewLabel.Size = new System.Drawing.Size(103, 16);
			this.incomeOverviewLabel.TabIndex = 0;
			this.incomeOverviewLabel.Text = "Revenue Overview";
			this.incomeOverviewLabel.Click += new System.EventHandler(this.btnShowDetailReport_Click);
			// 
			// btnIncDate
			// 
			this.btnIncDate.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			this.btnIncDate.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
			this.btnIncDate.Image = ((System.Drawing.Image)(resources.GetObject("btnIncDate.Image")));
			this.btnIncDate.Location = new System.Drawing.Point(168, 2);
			this.btnIncDate.Name = "btnIncDate";
			this.btnIncDate.Size = new System.Drawing.Size(19, 19);
			this.btnIncDate.TabIndex = 3;
			this.btnIncDate.TabStop = false;
			this.btnIncDate.ToolTip = "Show Next Day";
			// The day buttons only shift queryDate by one day; the grids reload through
			// IncomeOverviewDate_EditValueChanged.
			this.btnIncDate.Click += new System.EventHandler(this.btnIncDate_Click);
			// 
			// btnDecDate
			// 
			this.btnDecDate.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			this.btnDecDate.GlyphAlignment = DevExpress.Utils.HorzAlignment.Default;
			this.btnDecDate.Image = ((System.Drawing.Image)(resources.GetObject("btnDecDate.Image")));
			this.btnDecDate.Location = new System.Drawing.Point(152, 2);
			this.btnDecDate.Name = "btnDecDate";
			this.btnDecDate.Size = new System.Drawing.Size(19, 19);
			this.btnDecDate.TabIndex = 2;
			this.btnDecDate.TabStop = false;
			this.btnDecDate.ToolTip = "Show Previous Day";
			this.btnDecDate.Click += new System.EventHandler(this.btnDecDate_Click);
			// 
			// queryDate
			// 
			this.queryDate.EditValue = new System.DateTime(2005, 11, 10, 0, 0, 0, 0);
			this.queryDate.Location = new System.Drawing.Point(56, 2);
			this.queryDate.Name = "queryDate";
			this.queryDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											 new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.queryDate.Size = new System.Drawing.Size(90, 19);
			this.queryDate.TabIndex = 1;
			this.queryDate.ToolTip = "Select Day to see details.";
			// The day buttons and prepareRevenueOverviewHTML assign queryDate.DateTime and call no
			// refresh themselves, so their grid update depends on this handler.
			this.queryDate.EditValueChanged += new System.EventHandler(this.IncomeOverviewDate_EditValueChanged);
			// 
			// dateSelectorPanel
			// 
			this.dateSelectorPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.dateSelectorPanel.Controls.Add(this.btnFetchData);
			this.dateSelectorPanel.Controls.Add(this.lblDate);
			this.dateSelectorPanel.Controls.Add(this.queryDate);
			this.dateSelectorPanel.Controls.Add(this.btnDecDate);
			this.dateSelectorPanel.Controls.Add(this.btnIncDate);
			// Bottom-docked: it sits between the fill-docked graph above and the income overview
			// panel below, at y 240 under the initial size.
			this.dateSelectorPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.dateSelectorPanel.Location = new System.Drawing.Point(0, 240);
			this.dateSelectorPanel.Name = "dateSelectorPanel";
			this.dateSelectorPanel.Size = new System.Drawing.Size(800, 24);
			this.dateSelectorPanel.TabIndex = 6;
			// 
			// btnFetchData
			// 
			this.btnFetchData.Image = ((System.Drawing.Image)(resources.GetObject("btnFetchData.Image")));
			this.btnFetchData.Location = new System.Drawing.Point(200, 1);
			this.btnFetchData.Name = "btnFetchData";
			this.btnFetchData.Size = new System.Drawing.Size(112, 20);
			this.btnFetchData.TabIndex = 19;
			this.btnFetchData.Click += new System.EventHandler(this.btnFetchData_Click);
			// 
			// lblDate
			// 
			this.lblDate.AutoSize = true;
			this.lblDate.BackColor = System.Drawing.Color.Transparent;
			this.lblDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.lblDate.Location = new System.Drawing.Point(8, 4);
			this.lblDate.Name = "lblDate";
			this.lblDate.Size = new System.Drawing.Size(29, 16);
			this.lblDate.TabIndex = 1;
			this.lblDate.Text = "Date";
			// 
			// topMerchantsPanel
			// 
			this.topMerchantsPanel.Controls.Add(this.topMerchantsBodyPanel);
			this.topMerchantsPanel.Controls.Add(this.topMerchantsHeaderPanel);
			this.topMerchantsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.topMerchantsPanel.Location = new System.Drawing.Point(0, 384);
			this.topMerchantsPanel.Name = "topMerchantsPanel";
			this.topMerchantsPanel.Size = new System.Drawing.Size(800, 120);
			this.topMerchantsPanel.TabIndex = 7;
			// 
			// topMerchantsBodyPanel
			// 
			this.topMerchantsBodyPanel.Controls.Add(this.gcTopMerchants);
			this.topMerchantsBodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.topMerchantsBodyPanel.Location = new System.Drawing.Point(0, 16);
			this.topMerchantsBodyPanel.Name = "topMerchantsBodyPanel";
			this.topMerchantsBodyPanel.Size = new System.Drawing.Size(800, 104);
			this.topMerchantsBodyPanel.TabIndex = 2;
			// 
			// gcTopMerchants
			// 
			this.gcTopMerchants.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gcTopMerchants.EmbeddedNavigator
			// 
			this.gcTopMerchants.EmbeddedNavigator.Name = "";
			this.gcTopMerchants.Location = new System.Drawing.Point(0, 0);
			this.gcTopMerchants.MainView = this.gvTopMerchants;
			this.gcTopMerchants.Name = "gcTopMerchants";
			this.gcTopMerchants.Size = new System.Drawing.Size(800, 104);
			// Only the top-merchants grid gets this 7-point Row style; the other two register just
			// NumberStyle.
			this.gcTopMerchants.Styles.AddReplace("Row", new DevExpress.Utils.ViewStyleEx("Row", "Grid", new System.Drawing.Font("Arial Unicode MS", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0))), DevExpress.Utils.StyleOptions.StyleEnabled, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this.gcTopMerchants.Styles.AddReplace("NumberStyle", new DevExpress.Utils.ViewStyleEx("NumberStyle", "", new System.Drawing.Font("Arial Unicode MS", 7F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this.gcTopMerchants.TabIndex = 2;
			this.gcTopMerchants.DoubleClick += new System.EventHandler(this.gcTopMerchants_DoubleClick);
			// 
			// gvTopMerchants
			// 
			this.gvTopMerchants.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
			// The merchant grids bind MERCHANT, CLICK, FINALCOMMISION and EPC, and these names
			// differ from the overview's CLICKTOTAL and FINALCOMMISIONTOTAL. Both merchant tables
			// also need RNCODE for the double-click handlers, although no column shows it.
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
			this.gvTopMerchants.OptionsCustomization.AllowFilter = false;
			this.gvTopMerchants.OptionsCustomization.AllowGroup = false;
			this.gvTopMerchants.OptionsCustomization.AllowSort = false;
			this.gvTopMerchants.OptionsPrint.PrintHorzLines = false;
			this.gvTopMerchants.OptionsPrint.PrintVertLines = false;
			// RowAutoHeight lets a row grow to fit wrapped cell text.
			this.gvTopMerchants.OptionsView.RowAutoHeight = true;
			this.gvTopMerchants.OptionsView.ShowDetailButtons = false;
			this.gvTopMerchants.OptionsView.ShowFilterPanel = false;
			this.gvTopMerchants.OptionsView.ShowGroupPanel = false;
			this.gvTopMerchants.OptionsView.ShowHorzLines = false;
			this.gvTopMerchants.OptionsView.ShowIndicator = false;
			this.gvTopMerchants.OptionsView.ShowVertLines = false;
			// 
			// gcTMNETWORKNAME
			// 
			this.gcTMNETWORKNAME.Caption = "Affiliate Network";
			this.gcTMNETWORKNAME.FieldName = "NETWORKNAME";
			this.gcTMNETWORKNAME.Name = "gcTMNETWORKNAME";
			this.gcTMNETWORKNAME.StyleName = "Style1";
			this.gcTMNETWORKNAME.VisibleIndex = 0;
			this.gcTMNETWORKNAME.Width = 250;
			// 
			// gcTMMERCHANT
			// 
			this.gcTMMERCHANT.Caption = "Merchant";
			this.gcTMMERCHANT.FieldName = "MERCHANT";
			this.gcTMMERCHANT.Name = "gcTMMERCHANT";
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
			this.gcTMFINALCOMMISION.VisibleIndex = 3;
			// 
			// gcTMEPC
			// 
			this.gcTMEPC.Caption = "EPC";
			this.gcTMEPC.DisplayFormat.FormatString = "n2";
			this.gcTMEPC.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gcTMEPC.FieldName = "EPC";
			this.gcTMEPC.Name = "gcTMEPC";
			this.gcTMEPC.StyleName = "NumberStyle";
			this.gcTMEPC.VisibleIndex = 4;
			// 
			// topMerchantsHeaderPanel
			// 
			this.topMerchantsHeaderPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(183)), ((System.Byte)(239)));
			this.topMerchantsHeaderPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.topMerchantsHeaderPanel.Controls.Add(this.topMerchantsLabel);
			this.topMerchantsHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topMerchantsHeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.topMerchantsHeaderPanel.Name = "topMerchantsHeaderPanel";
			this.topMerchantsHeaderPanel.Size = new System.Drawing.Size(800, 16);
			this.topMerchantsHeaderPanel.TabIndex = 0;
			// 
			// topMerchantsLabel
			// 
			this.topMerchantsLabel.AutoSize = true;
			this.topMerchantsLabel.BackColor = System.Drawing.Color.Transparent;
			this.topMerchantsLabel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.topMerchantsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.topMerchantsLabel.ForeColor = System.Drawing.Color.Blue;
			this.topMerchantsLabel.Location = new System.Drawing.Point(8, 0);
			this.topMerchantsLabel.Name = "topMerchantsLabel";
			this.topMerchantsLabel.Size = new System.Drawing.Size(99, 16);
			this.topMerchantsLabel.TabIndex = 0;
			// The "10" in this caption matches the cut to ten rows in RefreshTopMerchants; the
			// same holds for the poor-merchants label and RefreshPoorMerchants.
			this.topMerchantsLabel.Text = "Top 10 Merchants";
			this.topMerchantsLabel.Click += new System.EventHandler(this.btnShowTopMerchants_Click);
			// 
			// poorMerchantsPanel
			// 
			this.poorMerchantsPanel.Controls.Add(this.poorMerchantsBodyPanel);
			this.poorMerchantsPanel.Controls.Add(this.poorMerchantsHeaderPanel);
			this.poorMerchantsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.poorMerchantsPanel.Location = new System.Drawing.Point(0, 504);
			this.poorMerchantsPanel.Name = "poorMerchantsPanel";
			this.poorMerchantsPanel.Size = new System.Drawing.Size(800, 120);
			this.poorMerchantsPanel.TabIndex = 8;
			// 
			// poorMerchantsBodyPanel
			// 
			this.poorMerchantsBodyPanel.Controls.Add(this.gcPoorMerchants);
			this.poorMerchantsBodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.poorMerchantsBodyPanel.Location = new System.Drawing.Point(0, 16);
			this.poorMerchantsBodyPanel.Name = "poorMerchantsBodyPanel";
			this.poorMerchantsBodyPanel.Size = new System.Drawing.Size(800, 104);
			this.poorMerchantsBodyPanel.TabIndex = 2;
			// 
			// gcPoorMerchants
			// 
			this.gcPoorMerchants.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// gcPoorMerchants.EmbeddedNavigator
			// 
			this.gcPoorMerchants.EmbeddedNavigator.Name = "";
			this.gcPoorMerchants.Location = new System.Drawing.Point(0, 0);
			this.gcPoorMerchants.MainView = this.gvPoorMerchants;
			this.gcPoorMerchants.Name = "gcPoorMerchants";
			this.gcPoorMerchants.Size = new System.Drawing.Size(800, 104);
			this.gcPoorMerchants.Styles.AddReplace("NumberStyle", new DevExpress.Utils.ViewStyleEx("NumberStyle", "", new System.Drawing.Font("Arial Unicode MS", 7F), "", DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment, true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this.gcPoorMerchants.TabIndex = 2;
			this.gcPoorMerchants.DoubleClick += new System.EventHandler(this.gcPoorMerchants_DoubleClick);
			// 
			// gvPoorMerchants
			// 
			this.gvPoorMerchants.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																								  this.gcPMNETWORKNAME,
																								  this.gcPMMERCHANT,
																								  this.gcPMCLICK,
																								  this.gcPMFINALCOMMISION,
																								  this.gcPMEPC});
			this.gvPoorMerchants.GridControl = this.gcPoorMerchants;
			this.gvPoorMerchants.Name = "gvPoorMerchants";
			// Same behaviour options as gvIncomeOverview: read-only, unsortable, multi-select with
			// inverted selection, and incremental search by typing.
			this.gvPoorMerchants.OptionsBehavior.AllowIncrementalSearch = true;
			this.gvPoorMerchants.OptionsBehavior.Editable = false;
			this.gvPoorMerchants.OptionsCustomization.AllowFilter = false;
			this.gvPoorMerchants.OptionsCustomization.AllowGroup = false;
			this.gvPoorMerchants.OptionsCustomization.AllowSort = false;
			this.gvPoorMerchants.OptionsPrint.PrintHorzLines = false;
			this.gvPoorMerchants.OptionsPrint.PrintVertLines = false;
			this.gvPoorMerchants.OptionsSelection.InvertSelection = true;
			this.gvPoorMerchants.OptionsSelection.MultiSelect = true;
			this.gvPoorMerchants.OptionsView.ShowDetailButtons = false;
			this.gvPoorMerchants.OptionsView.ShowFilterPanel = false;
			this.gvPoorMerchants.OptionsView.ShowGroupPanel = false;
			this.gvPoorMerchants.OptionsView.ShowHorzLines = false;
			this.gvPoorMerchants.OptionsView.ShowIndicator = false;
			this.gvPoorMerchants.OptionsView.ShowVertLines = false;
			// 
			// gcPMNETWORKNAME
			// 
			this.gcPMNETWORKNAME.Caption = "Affiliate Network";
			this.gcPMNETWORKNAME.FieldName = "NETWORKNAME";
			this.gcPMNETWORKNAME.Name = "gcPMNETWORKNAME";
			this.gcPMNETWORKNAME.VisibleIndex = 0;
			this.gcPMNETWORKNAME.Width = 250;
			// 
			// gcPMMERCHANT
			// 
			this.gcPMMERCHANT.Caption = "Merchant";
			this.gcPMMERCHANT.FieldName = "MERCHANT";
			this.gcPMMERCHANT.Name = "gcPMMERCHANT";
			this.gcPMMERCHANT.VisibleIndex = 1;
			this.gcPMMERCHANT.Width = 175;
			// 
			// gcPMCLICK
			// 
			this.gcPMCLICK.Caption = "Clicks";
			this.gcPMCLICK.DisplayFormat.FormatString = "n0";
			this.gcPMCLICK.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gcPMCLICK.FieldName = "CLICK";
			this.gcPMCLICK.Name = "gcPMCLICK";
			this.gcPMCLICK.StyleName = "NumberStyle";
			this.gcPMCLICK.VisibleIndex = 2;
			// 
			// gcPMFINALCOMMISION
			// 
			this.gcPMFINALCOMMISION.Caption = "Commision";
			this.gcPMFINALCOMMISION.DisplayFormat.FormatString = "n2";
			this.gcPMFINALCOMMISION.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gcPMFINALCOMMISION.FieldName = "FINALCOMMISION";
			this.gcPMFINALCOMMISION.Name = "gcPMFINALCOMMISION";
			this.gcPMFINALCOMMISION.StyleName = "NumberStyle";
			this.gcPMFINALCOMMISION.VisibleIndex = 3;
			// 
			// gcPMEPC
			// 
			this.gcPMEPC.Caption = "EPC";
			this.gcPMEPC.DisplayFormat.FormatString = "n2";
			this.gcPMEPC.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gcPMEPC.FieldName = "EPC";
			this.gcPMEPC.Name = "gcPMEPC";
			this.gcPMEPC.StyleName = "NumberStyle";
			this.gcPMEPC.VisibleIndex = 4;
			// 
			// poorMerchantsHeaderPanel
			// 
			this.poorMerchantsHeaderPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(194)), ((System.Byte)(183)), ((System.Byte)(239)));
			this.poorMerchantsHeaderPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.poorMerchantsHeaderPanel.Controls.Add(this.poorMerchantsLabel);
			this.poorMerchantsHeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.poorMerchantsHeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.poorMerchantsHeaderPanel.Name = "poorMerchantsHeaderPanel";
			this.poorMerchantsHeaderPanel.Size = new System.Drawing.Size(800, 16);
			this.poorMerchantsHeaderPanel.TabIndex = 0;
			// 
			// poorMerchantsLabel
			// 
			this.poorMerchantsLabel.AutoSize = true;
			this.poorMerchantsLabel.BackColor = System.Drawing.Color.Transparent;
			this.poorMerchantsLabel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.poorMerchantsLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.poorMerchantsLabel.ForeColor = System.Drawing.Color.Blue;
			this.poorMerchantsLabel.Location = new System.Drawing.Point(8, 0);
			this.poorMerchantsLabel.Name = "poorMerchantsLabel";
			this.poorMerchantsLabel.Size = new System.Drawing.Size(103, 16);
			this.poorMerchantsLabel.TabIndex = 0;
			this.poorMerchantsLabel.Text = "Poor 10 Merchants";
			this.poorMerchantsLabel.Click += new System.EventHandler(this.btnShowPoorMerchants_Click);
			// 
			// SummaryReport
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			// 800 by 624 is the sum of the stacked panels: graph 240, date bar 24, and three grid
			// panels of 120 each.
			this.ClientSize = new System.Drawing.Size(800, 624);
			// Docking runs from the last added control to the first. poorMerchantsPanel therefore
			// takes the very bottom, with topMerchants, incomeOverview and the date bar stacked
			// above it, and the fill-docked graph panel gets what is left.
			this.Controls.Add(this.revenueGraphPanel);
			this.Controls.Add(this.dateSelectorPanel);
			this.Controls.Add(this.incomeOverviewPanel);
			this.Controls.Add(this.topMerchantsPanel);
			this.Controls.Add(this.poorMerchantsPanel);
			// Borderless form with no caption bar, shown inside another container.
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "SummaryReport";
			this.Text = "SummaryReport";
			// Resize is wired after ClientSize is set above, so the initial size does not run
			// SummaryReport_Resize. Load starts the first data refresh.
			this.Resize += new System.EventHandler(this.SummaryReport_Resize);
			this.Load += new System.EventHandler(this.SummaryReport_Load);
			this.revenueGraphPanel.ResumeLayout(false);
			this.graphHeaderPanel2.ResumeLayout(false);
			this.incomeOverviewPanel.ResumeLayout(false);
			this.incomeOverviewBodyPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcIncomeOverview)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvIncomeOverview)).EndInit();
			this.incomeOverviewHeaderPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.queryDate.Properties)).EndInit();
			this.dateSelectorPanel.ResumeLayout(false);
			this.topMerchantsPanel.ResumeLayout(false);
			this.topMerchantsBodyPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcTopMerchants)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvTopMerchants)).EndInit();
			this.topMerchantsHeaderPanel.ResumeLayout(false);
			this.poorMerchantsPanel.ResumeLayout(false);
			this.poorMerchantsBodyPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcPoorMerchants)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvPoorMerchants)).EndInit();
			this.poorMerchantsHeaderPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}		


		/// <summary>
		/// Redraws the chart for one calendar month. It sets the two header labels, frames that
		/// month on the X axis, reloads the points from networkDateTotals, and rescales the Y axis
		/// so that the highest point sits below the top. Month must be 1..12, which the month
		/// buttons guarantee; otherwise the DateTime constructor throws.
		/// </summary>
		private void RefreshCommisionReportGraph(int Year,int Month)
		{
			// The currency comes from DBController.Settings on every call, so a changed setting
			// appears at the next redraw.
			LblCommision.Text = "Commision Report ("+DBController.Settings.defaultCurrency+")";
			// GetMonthName uses the current culture, so the month appears in the user's language,
			// followed by the year.
			LblMonthAndYear.Text=System.Globalization.DateTimeFormatInfo.CurrentInfo.GetMonthName(Month)+" "+Year.ToString();


			// dtEnd is the month's last day, found by adding one month to day 1 and stepping back
			// one day. Day 1 of a 30-day month gives day 30, and DateTime handles month lengths
			// and leap years.
			DateTime dtStart=new DateTime(Year,Month,1);
			DateTime dtEnd=dtStart.AddMonths(1).AddDays(-1);

			// The axis is padded by one day on each side, from the previous month's last day to
			// the next month's first day, so points on day 1 and the last day are not drawn on the
			// axis edges.
			commisionReportChart.XAxis.Scale.Minimum = dtStart.AddDays(-1);
			commisionReportChart.XAxis.Scale.Maximum = dtEnd.AddDays(1);

			// Old points, including the initial sample points on the first call, are cleared
			// before the new month is loaded.
			commisionReportChart.Series.Values.Clear();

			// max starts at 0, so a month with no rows or only negative totals gets the minimum
			// scale of 10.
			decimal max=0;

			// Each row returned for dtStart..dtEnd becomes one point. Days with no row have no
			// point, and a DBNull in CMDATE or FINALCOMMISIONTOTAL makes the Convert call throw.
			DataTable dtData=networkCommision.networkDateTotals(dtStart, dtEnd,string.Empty);
			foreach (DataRow currentRow in dtData.Rows)
			{
				DateTime xData = Convert.ToDateTime(currentRow["CMDATE"]);
				// Totals are rounded to whole units before plotting. Math.Round on a decimal
				// rounds halves to the even neighbour, so 12.5 plots as 12 and 13.5 as 14.
				decimal yData = Math.Round(Convert.ToDecimal(currentRow["FINALCOMMISIONTOTAL"]));
				max = Math.Max(max,yData);
				commisionReportChart.Series.Values.Add(new LanmeVia.ChartControl.ChartSeriesValue(xData,yData));
			}

			// The Y maximum is 10 when every point is under 10; otherwise it is floor(max/9 + 1) *
			// 10, a multiple of 10 that is always above max by more than a ninth of it. Example:
			// max 95 gives 95/9 = 10.56, plus 1 is 11.56, floored to 11, so the axis tops at 110.
			// Max 10 gives an axis top of 20.
			int MaxScale;
			if (max<10) MaxScale=10;
			else MaxScale = Convert.ToInt32(Math.Floor(Convert.ToDouble(max)/9+1)*10);
			commisionReportChart.YAxis.Scale.Maximum=MaxScale;
			// One tenth of the maximum gives ten steps on the Y axis. Because MaxScale is a
			// multiple of 10 the step is whole: 11 in the 110 example, and 1 at the minimum scale.
			commisionReportChart.YAxis.Scale.MajorUnit = commisionReportChart.YAxis.Scale.Maximum/10;
		}

		/// <summary>
		/// Fills the per-network grid for one day. It fetches the day's commission and click
		/// totals, adds an INCOMESHARE text column with each network's share of the commission, and
		/// puts a TOTAL row at index 0 before binding. The returned table must already contain
		/// RNCODE, NETWORKNAME, FINALCOMMISIONTOTAL, CLICKTOTAL and EPC, since those are written or
		/// read by name below.
		/// </summary>
		private void RefreshIncomeOverview(DateTime aDate)
		{
			// The day totals come from their own queries rather than from summing the rows, so the
			// TOTAL row shows whatever those queries return.
			double totalCommision = networkCommision.CommisionTotalByDate(aDate, string.Empty);
			int totalClick = networkCommision.ClickTotalByDate(aDate, string.Empty);

			DataTable networkTotals=networkCommision.networkTotals(aDate,string.Empty);
			// Columns.Add with only a name creates a string column, so each share is stored as
			// finished text such as "12.50 %".
			networkTotals.Columns.Add("INCOMESHARE");
			// Shares are written only when the day's commission is positive. With a zero or
			// negative total every INCOMESHARE cell stays DBNull (blank), while the TOTAL row
			// still shows 100 %. Example: a network with 25 of a 200 total gets 100*25/200 = 12.5,
			// formatted as "12.50 %" with the current culture's separators.
			foreach (DataRow currentRow in networkTotals.Rows)
				if (totalCommision>0)
					currentRow["INCOMESHARE"] = (100*Convert.ToDouble(currentRow["FINALCOMMISIONTOTAL"])/totalCommision).ToString("##,##0.00") + " %";

			// Add total row
			DataRow totalRow = networkTotals.NewRow();
			// RNCODE -1 tags this row for gcIncomeOverview_DoubleClick, and NETWORKNAME carries
			// the literal TOTAL for display.
			totalRow["RNCODE"] = totalRowRNCode;
			totalRow["NETWORKNAME"] = "TOTAL";
			totalRow["INCOMESHARE"] = "100 %";
			totalRow["FINALCOMMISIONTOTAL"] = totalCommision;
			totalRow["CLICKTOTAL"] = totalClick.ToString();
			// The overall EPC is 100 * commission / clicks, so 50 over 200 clicks gives 25. With
			// no clicks it is set to 0, because this double division would otherwise give Infinity
			// or NaN instead of throwing.
			if (totalClick>0) totalRow["EPC"] = 100 * totalCommision / totalClick;
			else totalRow["EPC"] = 0;

			// Inserting at index 0 puts TOTAL first, and sorting is off on gvIncomeOverview, so it
			// stays there.
			networkTotals.Rows.InsertAt(totalRow ,0);
			// AcceptChanges marks the new row and the written share values as unchanged, so the
			// bound table carries no pending edits.
			networkTotals.AcceptChanges();

			// Rebinding replaces the previous day's table in the grid.
			gcIncomeOverview.DataSource = networkTotals;
		}

		/// <summary>
		/// Binds the first ten rows of the topMerchants query for a single day, with start and end
		/// both set to aDate. Which merchants count as top comes from the row order the query
		/// returns; this method only cuts the list.
		/// </summary>
		private void RefreshTopMerchants(DateTime aDate)
		{
			DataTable topMerchantsTotals=networkCommision.topMerchants(aDate,aDate,string.Empty);
			// Rows from index 10 up are deleted walking backwards, so each delete leaves the lower
			// indices valid, whether Delete removes a row at once or only marks it. Fourteen rows
			// delete indices 13, 12, 11 and 10 and keep 0..9; with ten rows or fewer the loop does
			// not run.
			for(int i=topMerchantsTotals.Rows.Count-1;i>=10;i--)
			{
				topMerchantsTotals.Rows[i].Delete();
			}
			// AcceptChanges removes the rows marked deleted, so the grid binds exactly the ten
			// kept rows.
			topMerchantsTotals.AcceptChanges();
			
			gcTopMerchants.DataSource = topMerchantsTotals;
		}


		/// <summary>
		/// Same steps as RefreshTopMerchants, applied to the poorMerchants query: one day, and the
		/// first ten rows kept.
		/// </summary>
		private void RefreshPoorMerchants(DateTime aDate)
		{
			DataTable poorMerchantsTotals=networkCommision.poorMerchants(aDate,aDate,string.Empty);
			for(int i=poorMerchantsTotals.Rows.Count-1;i>=10;i--)
			{
				poorMerchantsTotals.Rows[i].Delete();
			}
			poorMerchantsTotals.AcceptChanges();
			
			gcPoorMerchants.DataSource = poorMerchantsTotals;
		}

		/// <summary>
		/// The three grids share only the date, and none of these calls feeds another. The chart is
		/// not redrawn here because it follows graphYear/graphMonth.
		/// </summary>
		private void RefreshDateDependentComponents(DateTime aDate)
		{
			RefreshIncomeOverview(aDate);
			RefreshTopMerchants(aDate);
			RefreshPoorMerchants(aDate);
		}

		/// <summary>
		/// Redraws the chart for the stored month and reloads the grids for the editor's current
		/// date. Load calls it once, and since it is public other code can call it to reload
		/// everything.
		/// </summary>
		public void RefreshAll()
		{
			RefreshCommisionReportGraph(graphYear, graphMonth);
			RefreshDateDependentComponents(queryDate.DateTime);
		}

		private void SummaryReport_Load(object sender, System.EventArgs e)
		{
			// Shared grid styling is applied before the first refresh; prepareRevenueOverviewHTML
			// applies it again before each export.
			ZalriRix.UI.UICClass.ComponentOperations.setGridListBoxStyle(gvTopMerchants);
			ZalriRix.UI.UICClass.ComponentOperations.setGridListBoxStyle(gvPoorMerchants);
			ZalriRix.UI.UICClass.ComponentOperations.setGridListBoxStyle(gvIncomeOverview);
			// Set again after the shared styling, so that the TOTAL row placed at index 0 by
			// RefreshIncomeOverview is never moved by a sort.
			gvIncomeOverview.OptionsCustomization.AllowSort = false;
			
			// Setup the tooltips
			ToolTip tt = new ToolTip();
			// This ToolTip is held only in the local variable and not added to components. It
			// shows "Click for details" on the three link labels after one second and hides after
			// five.
			tt.AutoPopDelay = 5000;
			tt.InitialDelay = 1000;
			tt.ReshowDelay = 500;
			tt.ShowAlways = true;
			tt.SetToolTip(this.incomeOverviewLabel, "Click for details");
			tt.SetToolTip(this.topMerchantsLabel, "Click for details");
			tt.SetToolTip(this.poorMerchantsLabel, "Click for details");
			
			// First data load. networkCommision already exists because the constructor created it.
			RefreshAll();
		}

		/// <summary>
		/// The single path from the date editor to the grids; the chart keeps its own month.
		/// </summary>
		private void IncomeOverviewDate_EditValueChanged(object sender, System.EventArgs e)
		{
			RefreshDateDependentComponents(queryDate.DateTime);
		}

		private void btnDecDate_Click(object sender, System.EventArgs e)
		{
			// Moves the date back one day, rolling over months and years through DateTime, so
			// stepping back from day 1 lands on the previous month's last day. The grids reload
			// through IncomeOverviewDate_EditValueChanged.
			queryDate.DateTime = queryDate.DateTime.AddDays(-1);
			gcIncomeOverview.Focus();
		}

		/// <summary>
		/// Moves the date forward one day, the mirror of btnDecDate_Click; the last day of a month
		/// steps to day 1 of the next.
		/// </summary>
		private void btnIncDate_Click(object sender, System.EventArgs e)
		{
			queryDate.DateTime = queryDate.DateTime.AddDays(+1);
			gcIncomeOverview.Focus();
		}

		/// <summary>
		/// Hands the current query date to the merchantWatcher form before showing it in the MDI
		/// container, so it opens on the same day as this form.
		/// </summary>
		private void btnShowDetailReport_Click(object sender, System.EventArgs e)
		{
			UICClass.UIController.merchantWatcher.reportDate=queryDate.DateTime;
			UICClass.UIController.showInMDIContainer(UICClass.UIController.merchantWatcher);
		}

		/// <summary>
		/// Same hand-off as btnShowDetailReport_Click, for the topMerchantsReport form.
		/// </summary>
		private void btnShowTopMerchants_Click(object sender, System.EventArgs e)
		{
			UICClass.UIController.topMerchantsReport.reportDate=queryDate.DateTime;
			UICClass.UIController.showInMDIContainer(UICClass.UIController.topMerchantsReport);
		}

		/// <summary>
		/// Same hand-off for the poorMerchantsReport form.
		/// </summary>
		private void btnShowPoorMerchants_Click(object sender, System.EventArgs e)
		{
			UICClass.UIController.poorMerchantsReport.reportDate=queryDate.DateTime;
			UICClass.UIController.showInMDIContainer(UICClass.UIController.poorMerchantsReport);
		}

		/// <summary>
		/// Steps the chart back one month, wrapping month 0 to month 12 of the previous year, so
		/// month 1 becomes month 12 of the year before. Only the chart is redrawn.
		/// </summary>
		private void btnDecMonth_Click(object sender, System.EventArgs e)
		{
			graphMonth--;
			if (graphMonth==0) 
			{
				graphYear--;
				graphMonth = 12;
			}
			RefreshCommisionReportGraph(graphYear, graphMonth);
			gcIncomeOverview.Focus();
		}

		/// <summary>
		/// Steps the chart forward one month, wrapping month 13 to month 1 of the next year. Only
		/// the chart is redrawn.
		/// </summary>
		private void btnIncMonth_Click(object sender, System.EventArgs e)
		{
			graphMonth++;
			if (graphMonth==13) 
			{
				graphYear++;
				graphMonth = 1;
			}
			RefreshCommisionReportGraph(graphYear, graphMonth);
			gcIncomeOverview.Focus();
		}

		/// <summary>
		/// Splits the height below the graph evenly among the three grid panels as
		/// (ClientSize.Height - 230) / 3, dropping the remainder. At 624 that is 394 / 3 = 131
		/// remainder 1, so the panels take 393, the date bar 24 and the fill-docked graph 207.
		/// Below a height of 230 the computed value is negative.
		/// </summary>
		private void SummaryReport_Resize(object sender, System.EventArgs e)
		{
			int reminder;
			int each = Math.DivRem((this.ClientSize.Height-230),3,out reminder);
			incomeOverviewPanel.Height = each;
			topMerchantsPanel.Height = each;
			poorMerchantsPanel.Height = each;
		}

		/// <summary>
		/// Opens merchant details for the first selected row, for the single day in queryDate.
		/// RNCODE passes through ToString and ToInt32, so a DBNull becomes an empty string and
		/// makes ToInt32 throw a FormatException.
		/// </summary>
		private void gcTopMerchants_DoubleClick(object sender, System.EventArgs e)
		{
			// GetSelectedRows returns row handles; when nothing is selected the double-click does
			// nothing.
			if (gvTopMerchants.GetSelectedRows().Length>0)
			{
				DataRow dataRow = gvTopMerchants.GetDataRow(gvTopMerchants.GetSelectedRows()[0]);
				int merchantCode = Convert.ToInt32(dataRow["RNCODE"].ToString());
				string merchantName = dataRow["MERCHANT"].ToString();
				UICClass.UIController.merchantDetails.ShowMerchantDetails(merchantCode,merchantName,queryDate.DateTime,queryDate.DateTime);
			}
		}

		/// <summary>
		/// Same as gcTopMerchants_DoubleClick, for the poor-merchants grid.
		/// </summary>
		private void gcPoorMerchants_DoubleClick(object sender, System.EventArgs e)
		{
			if (gvPoorMerchants.GetSelectedRows().Length>0)
			{
				DataRow dataRow = gvPoorMerchants.GetDataRow(gvPoorMerchants.GetSelectedRows()[0]);
				int merchantCode = Convert.ToInt32(dataRow["RNCODE"].ToString());
				string merchantName = dataRow["MERCHANT"].ToString();
				UICClass.UIController.merchantDetails.ShowMerchantDetails(merchantCode,merchantName,queryDate.DateTime,queryDate.DateTime);
			}
		}

		/// <summary>
		/// Opens network details for queryDate from the first selected row. The TOTAL row, tagged
		/// with totalRowRNCode, is skipped because it stands for no single network.
		/// </summary>
		private void gcIncomeOverview_DoubleClick(object sender, System.EventArgs e)
		{
			if (gvIncomeOverview.GetSelectedRows().Length>0)
			{
				DataRow dataRow = gvIncomeOverview.GetDataRow(gvIncomeOverview.GetSelectedRows()[0]);
				int rnCode = Convert.ToInt32(dataRow["RNCODE"].ToString());
				// Only real network codes get past this check, because the TOTAL row's RNCODE
				// equals the sentinel -1.
				if (rnCode!=totalRowRNCode)
					UICClass.UIController.networkDetails.ShowNetworkDetails(rnCode,queryDate.DateTime,queryDate.DateTime);
			}
		}

		/// <summary>
		/// Opens the dataRetriever form through its ShowAsContext method; this handler does not
		/// refresh this form.
		/// </summary>
		private void btnFetchData_Click(object sender, System.EventArgs e)
		{
			UICClass.UIController.dataRetriever.ShowAsContext();
		}

		/// <summary>
		/// Builds an HTML report for revenueDate from the three grids' own HTML exports. It sets
		/// the query date, exports each grid to a file, reads the file back, cuts out part of it,
		/// and joins the pieces under fixed headings. The first piece keeps everything before its
		/// &lt;/body&gt;, the middle piece keeps only its body content, and the last keeps its body
		/// content through the closing &lt;/html&gt;.
		/// </summary>
		public string prepareRevenueOverviewHTML(DateTime revenueDate)
		{
			// The grids are exported right after this without an explicit reload, so their content
			// for revenueDate comes from IncomeOverviewDate_EditValueChanged. The chart is not
			// changed.
			queryDate.DateTime = revenueDate;
			string htmlExport=string.Empty;
			int startIndex=0;
			int endIndex=0;

			
			////////////////// Income Overview //////////////////////
			UICClass.ComponentOperations.setGridListBoxStyle(gvIncomeOverview);
			// ExportToHTML returns a file path, and ReadFile loads that file as text.
			string htmlFilePath=UICClass.GridExporter.ExportToHTML(gcIncomeOverview);
			string incomeOverviewHTML=Common.CommonResource.ReadFile(htmlFilePath);
			startIndex=0;
			// Keeps the text from the start up to, but not including, </body>. If the tag is
			// missing, IndexOf gives -1 and Substring throws.
			endIndex=incomeOverviewHTML.IndexOf("</body>");
			incomeOverviewHTML=incomeOverviewHTML.Substring(startIndex,endIndex-startIndex);
			
			/////////////// Top Merchants /////////////////////////
			UICClass.ComponentOperations.setGridListBoxStyle(gvTopMerchants);
			string htmlFilePath2=UICClass.GridExporter.ExportToHTML(gcTopMerchants);
			string topMerchantsHTML=Common.CommonResource.ReadFile(htmlFilePath2);
			// Starts just past the exact text "<body>" (IndexOf + 6) and stops before </body>, so
			// only the body content remains.
			startIndex = topMerchantsHTML.IndexOf("<body>")+"<body>".Length;
			endIndex=topMerchantsHTML.IndexOf("</body>");
			topMerchantsHTML=topMerchantsHTML.Substring(startIndex,endIndex-startIndex);
			

			////////////// Poor Merchants //////////////////////////
			UICClass.ComponentOperations.setGridListBoxStyle(gvPoorMerchants);
			string htmlFilePath3=UICClass.GridExporter.ExportToHTML(gcPoorMerchants);
			string poorMerchantsHTML=Common.CommonResource.ReadFile(htmlFilePath3);
			startIndex = poorMerchantsHTML.IndexOf("<body>")+"<body>".Length;
			// Unlike the other two pieces, the end index includes "</html>" itself (IndexOf + 7),
			// so this piece runs from after <body> to the end of </html>, including any closing
			// tags in between.
			endIndex = poorMerchantsHTML.IndexOf("</html>")+"</html>".Length;
			poorMerchantsHTML=poorMerchantsHTML.Substring(startIndex,endIndex-startIndex);

			// The heading uses the current culture's short date format; the line after it stamps
			// DateTime.Now, the moment the string is built.
			htmlExport = "<font size=+2 color=#cc0000>Revenue Overview Report of "+ revenueDate.ToShortDateString()+ "</font>";
			htmlExport = htmlExport + "<br>This report shows data collected up to <b>"+DateTime.Now.ToString()+"</b>";
			htmlExport = htmlExport +"<br>The commision and click amounts may be changed by network in following hours/days.";
			htmlExport = htmlExport + "<br><br><font size=+1 color=#cc0000><b>Revenue Overview</b></font>";
			htmlExport=htmlExport+incomeOverviewHTML;
			htmlExport = htmlExport + "<br><font size=+1 color=#cc0000><b>Top Merchants</b></font>";
			htmlExport=htmlExport+topMerchantsHTML;
			htmlExport = htmlExport + "<br><font size=+1 color=#cc0000><b>Poor Merchants</b></font>";
			htmlExport=htmlExport+poorMerchantsHTML;

			// Removes every occurrence of the exact attribute text width="75" from the whole
			// string, in the headings and all three pieces alike.
			htmlExport = htmlExport.Replace("width=\"75\"",string.Empty);

			// Only the string is returned; the three exported files are left wherever ExportToHTML
			// wrote them.
			return htmlExport;
		}
        

	}
}
