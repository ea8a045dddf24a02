/*
 * Shows a DevExpress grid of rows from networkCommision.poorMerchants for a date range chosen in
 * two date editors. Changing either date or clicking Refresh reloads the grid. The reportDate
 * setter sets both editors to one day and loads that day. Until reportDate is set,
 * RefreshIsEnabled stays false, so no query runs. Double-clicking a row opens merchant details
 * over the same range.
 */
namespace ZalriRix.UI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using ZalriRix.UI.UICClass;
	using ZalriRix.DBController;
	
	public class PoorMerchantsReport : System.Windows.Forms.Form
	{
		ZalriRix.DBController.NetworkCommision networkCommision;
		ZalriRix.DBController.Network network;
		private DevExpress.XtraGrid.Columns.GridColumn gcTMNETWORKNAME;
		private System.Windows.Forms.Panel controlPanel;
		private DevExpress.XtraEditors.SimpleButton btnRefresh;
		private System.Windows.Forms.Label lblDate;
		private DevExpress.XtraEditors.DateEdit queryDate1;
		private DevExpress.XtraEditors.DateEdit queryDate2;
		private System.Windows.Forms.Panel detailsPanel;
		private DevExpress.XtraGrid.Columns.GridColumn gcTMMERCHANT;
		private DevExpress.XtraGrid.Columns.GridColumn gcTMCLICK;
		private DevExpress.XtraGrid.Columns.GridColumn gcTMFINALCOMMISION;
		private DevExpress.XtraGrid.Columns.GridColumn gcTMEPC;
		private DevExpress.XtraGrid.GridControl gcPoorMerchants;
		private DevExpress.XtraGrid.Views.Grid.GridView gvPoorMerchants;
		private ZalriRix.UI.UICClass.HeaderPanel HeaderPanel;
		private System.Windows.Forms.Label HeaderLabel;

		/// <summary>
		/// Gates every load in Refresh; only the reportDate setter turns it on.
		/// </summary>
		bool RefreshIsEnabled = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PoorMerchantsReport()
		{
			InitializeComponent();

			networkCommision = new NetworkCommision();
			network = new Network();

			ComponentOperations.setGridListBoxStyle(gvPoorMerchants);
		}

		public System.DateTime reportDate
		{
			set
			{
				// Both date assignments fire EditValueChanged, which reloads the grid; disabling
				// the flag stops the half-updated range, where only one date has changed, from
				// being queried.
				RefreshIsEnabled = false;
				queryDate1.DateTime = queryDate2.DateTime = value;
				RefreshIsEnabled = true;
				// One explicit load replaces the suppressed ones, with a range that begins and
				// ends on the same day.
				Refresh(value, value);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PoorMerchantsReport));
			this.controlPanel = new System.Windows.Forms.Panel();
			this.queryDate2 = new DevExpress.XtraEditors.DateEdit();
			this.lblDate = new System.Windows.Forms.Label();
			this.queryDate1 = new DevExpress.XtraEditors.DateEdit();
			this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
			this.detailsPanel = new System.Windows.Forms.Panel();
			this.gcPoorMerchants = new DevExpress.XtraGrid.GridControl();
			this.gvPoorMerchants = new DevExpress.XtraGrid.Views.Grid.GridView();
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
			((System.ComponentModel.ISupportInitialize)(this.gcPoorMerchants)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvPoorMerchants)).BeginInit();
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
			this.btnRefresh.Location = new System.Drawing.Point(232, 7);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.TabIndex = 0;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// detailsPanel
			// 
			this.detailsPanel.Controls.Add(this.gcPoorMerchants);
			this.detailsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.detailsPanel.Location = new System.Drawing.Point(0, 56);
			this.detailsPanel.Name = "detailsPanel";
			this.detailsPanel.Size = new System.Drawing.Size(552, 326);
			this.detailsPanel.TabIndex = 4;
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
			this.gcPoorMerchants.Size = new System.Drawing.Size(552, 326);
			this.gcPoorMerchants.Styles.AddReplace("NumberStyle", new DevExpress.Utils.ViewStyleEx("NumberStyle", "", new System.Drawing.Font("Arial Unicode MS", 7F), "", ((DevExpress.Utils.StyleOptions)((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this.gcPoorMerchants.TabIndex = 3;
			this.gcPoorMerchants.DoubleClick += new System.EventHandler(this.gcPoorMerchants_DoubleClick);
			// 
			// gvPoorMerchants
			// 
			this.gvPoorMerchants.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.gvPoorMerchants.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																								   this.gcTMNETWORKNAME,
																								   this.gcTMMERCHANT,
																								   this.gcTMCLICK,
																								   this.gcTMFINALCOMMISION,
																								   this.gcTMEPC});
			this.gvPoorMerchants.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.gvPoorMerchants.GridControl = this.gcPoorMerchants;
			this.gvPoorMerchants.Name = "gvPoorMerchants";
			this.gvPoorMerchants.OptionsBehavior.AutoSelectAllInEditor = false;
			this.gvPoorMerchants.OptionsBehavior.Editable = false;
			this.gvPoorMerchants.OptionsPrint.PrintHorzLines = false;
			this.gvPoorMerchants.OptionsPrint.PrintVertLines = false;
			this.gvPoorMerchants.OptionsView.RowAutoHeight = true;
			this.gvPoorMerchants.OptionsView.ShowDetailButtons = false;
			this.gvPoorMerchants.OptionsView.ShowFooter = true;
			this.gvPoorMerchants.OptionsView.ShowHorzLines = false;
			this.gvPoorMerchants.OptionsView.ShowIndicator = false;
			this.gvPoorMerchants.OptionsView.ShowVertLines = false;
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
			this.HeaderPanel.TabIndex = 7;
			// 
			// HeaderLabel
			// 
			this.HeaderLabel.AutoSize = true;
			this.HeaderLabel.BackColor = System.Drawing.Color.Transparent;
			this.HeaderLabel.Location = new System.Drawing.Point(7, 5);
			this.HeaderLabel.Name = "HeaderLabel";
			this.HeaderLabel.Size = new System.Drawing.Size(84, 16);
			this.HeaderLabel.TabIndex = 0;
			this.HeaderLabel.Text = "Poor Merchants";
			// 
			// PoorMerchantsReport
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(552, 382);
			this.Controls.Add(this.detailsPanel);
			this.Controls.Add(this.controlPanel);
			this.Controls.Add(this.HeaderPanel);
			this.Name = "PoorMerchantsReport";
			this.Text = "Poor Merchants";
			this.controlPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.queryDate2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.queryDate1.Properties)).EndInit();
			this.detailsPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcPoorMerchants)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvPoorMerchants)).EndInit();
			this.HeaderPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void Refresh(DateTime aDate1, DateTime aDate2)
		{
			// When disabled, the grid keeps its previous DataSource.
			if(RefreshIsEnabled)
				gcPoorMerchants.DataSource = networkCommision.poorMerchants(aDate1, aDate2, String.Empty);
		}

		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			Refresh(queryDate1.DateTime, queryDate2.DateTime);
		}

		private void gcPoorMerchants_DoubleClick(object sender, System.EventArgs e)
		{
			// Only the first selected row is used; with nothing selected, nothing opens.
			if(gvPoorMerchants.GetSelectedRows().Length > 0)
			{
				DataRow vDataRow = gvPoorMerchants.GetDataRow(gvPoorMerchants.GetSelectedRows()[0]);
				// The bound row must carry an RNCODE whose text parses as an integer, or Convert
				// throws.
				int vRNCode = Convert.ToInt32(vDataRow["RNCODE"].ToString());
				String vMerchant = vDataRow["MERCHANT"].ToString();
				UIController.merchantDetails.ShowMerchantDetails(vRNCode, vMerchant,
					queryDate1.DateTime, queryDate2.DateTime);
			}
		}
	}
}
