/*
 * Shows, as a modal dialog, a grid of per-date clicks, commission and EPC for one network code and
 * merchant over a date range. A caller runs ShowMerchantDetails, which stores the code and
 * merchant in fields, sets both date editors, loads the grid once and opens the dialog. After
 * that, each date change and the Refresh button run the same query handler, which reads those
 * fields and the current dates. The RefreshIsEnabled flag gates that handler so it queries only
 * once the fields are set.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using ZalriRix.UI.UICClass;
using ZalriRix.DBController;

namespace ZalriRix.UI
{
	public class MerchantDetails : System.Windows.Forms.Form
	{
		private int _RNCode;
		private string _merchant;
		private System.Windows.Forms.GroupBox gbControl;
		private ZalriRix.UI.UICClass.HeaderPanel HeaderPanel;
		private System.Windows.Forms.Label HeaderLabel;
		private DevExpress.XtraEditors.SimpleButton btnClose;
		private System.Windows.Forms.Panel controlPanel;
		private DevExpress.XtraEditors.DateEdit queryDate2;
		private System.Windows.Forms.Label lblDate;
		private DevExpress.XtraEditors.DateEdit queryDate1;
		private DevExpress.XtraEditors.SimpleButton btnRefresh;
		private DevExpress.XtraGrid.GridControl gcMerchantDetails;
		private DevExpress.XtraGrid.Views.Grid.GridView gvMerchantDetails;
		private DevExpress.XtraGrid.Columns.GridColumn gcCLICK;
		private DevExpress.XtraGrid.Columns.GridColumn gcFINALCOMMISION;
		private DevExpress.XtraGrid.Columns.GridColumn gcEPC;
		private DevExpress.XtraGrid.Columns.GridColumn gcCMDATE;
		private System.Windows.Forms.Label lblMerchantName;
		/// <summary>
		/// Starts false, so any refresh fired before ShowMerchantDetails does nothing and no query
		/// runs with an unset code and merchant.
		/// </summary>
		private bool RefreshIsEnabled = false;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public MerchantDetails()
		{
			InitializeComponent();
			ComponentOperations.setGridListBoxStyle(gvMerchantDetails);
		}

		#region Method : public void ShowMerchantDetails(int RNCode, string merchant, DateTime aDate1, DateTime aDate2)
		public void ShowMerchantDetails(int RNCode, string merchant, DateTime aDate1, DateTime aDate2)
		{
			// Both date editors fire this refresh on change, so refresh stays off while the dates
			// are set; this avoids queries over a half-updated range, and the single load runs after
			// them.
			RefreshIsEnabled = false;
			_RNCode = RNCode;
			_merchant = merchant;
			queryDate1.DateTime = aDate1;
			queryDate2.DateTime = aDate2;
			// The flag has to be back on before the explicit call, because the handler does
			// nothing while it is false.
			RefreshIsEnabled = true;
			RefreshMerchantDetails(null, null);
			DataRow aRow = new Network().getRegisteredNetwork(_RNCode).Rows[0];
			// Header text is the network name, a space, then the merchant: "Alpha" and "Shop" give
			// "Alpha Shop".
			lblMerchantName.Text = aRow["NETWORKNAME"].ToString() + " " +_merchant ;
			this.ShowDialog();
		}
		#endregion

		#region Method : protected override void Dispose( bool disposing )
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
		#endregion

		#region Windows.Forms code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MerchantDetails));
			this.gbControl = new System.Windows.Forms.GroupBox();
			this.btnClose = new DevExpress.XtraEditors.SimpleButton();
			this.HeaderPanel = new ZalriRix.UI.UICClass.HeaderPanel();
			this.lblMerchantName = new System.Windows.Forms.Label();
			this.HeaderLabel = new System.Windows.Forms.Label();
			this.controlPanel = new System.Windows.Forms.Panel();
			this.queryDate2 = new DevExpress.XtraEditors.DateEdit();
			this.lblDate = new System.Windows.Forms.Label();
			this.queryDate1 = new DevExpress.XtraEditors.DateEdit();
			this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
			this.gcMerchantDetails = new DevExpress.XtraGrid.GridControl();
			this.gvMerchantDetails = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcCMDATE = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcCLICK = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcFINALCOMMISION = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcEPC = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gbControl.SuspendLayout();
			this.HeaderPanel.SuspendLayout();
			this.controlPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.queryDate2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.queryDate1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcMerchantDetails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvMerchantDetails)).BeginInit();
			this.SuspendLayout();
			// 
			// gbControl
			// 
			this.gbControl.Controls.Add(this.btnClose);
			this.gbControl.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.gbControl.Location = new System.Drawing.Point(0, 352);
			this.gbControl.Name = "gbControl";
			this.gbControl.Size = new System.Drawing.Size(482, 40);
			this.gbControl.TabIndex = 134;
			this.gbControl.TabStop = false;
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(192, 13);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(72, 23);
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// HeaderPanel
			// 
			this.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(249)), ((System.Byte)(169)), ((System.Byte)(0)));
			this.HeaderPanel.Controls.Add(this.lblMerchantName);
			this.HeaderPanel.Controls.Add(this.HeaderLabel);
			this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.HeaderPanel.Name = "HeaderPanel";
			this.HeaderPanel.Size = new System.Drawing.Size(482, 24);
			this.HeaderPanel.TabIndex = 137;
			// 
			// lblMerchantName
			// 
			this.lblMerchantName.AutoSize = true;
			this.lblMerchantName.BackColor = System.Drawing.Color.Transparent;
			this.lblMerchantName.Location = new System.Drawing.Point(120, 5);
			this.lblMerchantName.Name = "lblMerchantName";
			this.lblMerchantName.Size = new System.Drawing.Size(98, 16);
			this.lblMerchantName.TabIndex = 1;
			this.lblMerchantName.Text = "<Merchant Name>";
			// 
			// HeaderLabel
			// 
			this.HeaderLabel.AutoSize = true;
			this.HeaderLabel.BackColor = System.Drawing.Color.Transparent;
			this.HeaderLabel.Location = new System.Drawing.Point(7, 5);
			this.HeaderLabel.Name = "HeaderLabel";
			this.HeaderLabel.Size = new System.Drawing.Size(89, 16);
			this.HeaderLabel.TabIndex = 0;
			this.HeaderLabel.Text = "Merchant Details";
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
			this.controlPanel.Size = new System.Drawing.Size(482, 32);
			this.controlPanel.TabIndex = 138;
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
			this.queryDate2.EditValueChanged += new System.EventHandler(this.RefreshMerchantDetails);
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
			this.queryDate1.EditValueChanged += new System.EventHandler(this.RefreshMerchantDetails);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
			this.btnRefresh.Location = new System.Drawing.Point(240, 7);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.TabIndex = 0;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.Click += new System.EventHandler(this.RefreshMerchantDetails);
			// 
			// gcMerchantDetails
			// 
			this.gcMerchantDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcMerchantDetails.EmbeddedNavigator.Name = "";
			this.gcMerchantDetails.Location = new System.Drawing.Point(0, 56);
			this.gcMerchantDetails.MainView = this.gvMerchantDetails;
			this.gcMerchantDetails.Name = "gcMerchantDetails";
			this.gcMerchantDetails.Size = new System.Drawing.Size(482, 296);
			this.gcMerchantDetails.Styles.AddReplace("NumberStyle", new DevExpress.Utils.ViewStyleEx("NumberStyle", "", new System.Drawing.Font("Arial Unicode MS", 7F), "", ((DevExpress.Utils.StyleOptions)(((DevExpress.Utils.StyleOptions.StyleEnabled | DevExpress.Utils.StyleOptions.UseBackColor) 
				| DevExpress.Utils.StyleOptions.UseHorzAlignment))), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this.gcMerchantDetails.TabIndex = 139;
			// 
			// gvMerchantDetails
			// 
			this.gvMerchantDetails.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.gvMerchantDetails.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																									 this.gcCMDATE,
																									 this.gcCLICK,
																									 this.gcFINALCOMMISION,
																									 this.gcEPC});
			this.gvMerchantDetails.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.gvMerchantDetails.GridControl = this.gcMerchantDetails;
			this.gvMerchantDetails.Name = "gvMerchantDetails";
			this.gvMerchantDetails.OptionsBehavior.AutoSelectAllInEditor = false;
			this.gvMerchantDetails.OptionsBehavior.Editable = false;
			this.gvMerchantDetails.OptionsPrint.PrintHorzLines = false;
			this.gvMerchantDetails.OptionsPrint.PrintVertLines = false;
			this.gvMerchantDetails.OptionsView.RowAutoHeight = true;
			this.gvMerchantDetails.OptionsView.ShowDetailButtons = false;
			this.gvMerchantDetails.OptionsView.ShowFooter = true;
			this.gvMerchantDetails.OptionsView.ShowHorzLines = false;
			this.gvMerchantDetails.OptionsView.ShowIndicator = false;
			this.gvMerchantDetails.OptionsView.ShowVertLines = false;
			// 
			// gcCMDATE
			// 
			this.gcCMDATE.Caption = "Date";
			this.gcCMDATE.FieldName = "CMDATE";
			this.gcCMDATE.Name = "gcCMDATE";
			this.gcCMDATE.SummaryItem.DisplayFormat = "Grand Total";
			this.gcCMDATE.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Count;
			this.gcCMDATE.VisibleIndex = 0;
			// 
			// gcCLICK
			// 
			this.gcCLICK.Caption = "Clicks";
			this.gcCLICK.DisplayFormat.FormatString = "n0";
			this.gcCLICK.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gcCLICK.FieldName = "CLICK";
			this.gcCLICK.Name = "gcCLICK";
			this.gcCLICK.StyleName = "NumberStyle";
			this.gcCLICK.SummaryItem.DisplayFormat = "{0:n0}";
			this.gcCLICK.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
			this.gcCLICK.VisibleIndex = 1;
			// 
			// gcFINALCOMMISION
			// 
			this.gcFINALCOMMISION.Caption = "Commision";
			this.gcFINALCOMMISION.DisplayFormat.FormatString = "n2";
			this.gcFINALCOMMISION.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gcFINALCOMMISION.FieldName = "FINALCOMMISION";
			this.gcFINALCOMMISION.Name = "gcFINALCOMMISION";
			this.gcFINALCOMMISION.StyleName = "NumberStyle";
			this.gcFINALCOMMISION.SummaryItem.DisplayFormat = "{0:n2}";
			this.gcFINALCOMMISION.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
			this.gcFINALCOMMISION.VisibleIndex = 2;
			// 
			// gcEPC
			// 
			this.gcEPC.Caption = "EPC";
			this.gcEPC.DisplayFormat.FormatString = "n2";
			this.gcEPC.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gcEPC.FieldName = "EPC";
			this.gcEPC.Name = "gcEPC";
			this.gcEPC.StyleName = "NumberStyle";
			this.gcEPC.VisibleIndex = 3;
			// 
			// MerchantDetails
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(482, 392);
			this.Controls.Add(this.gcMerchantDetails);
			this.Controls.Add(this.controlPanel);
			this.Controls.Add(this.HeaderPanel);
			this.Controls.Add(this.gbControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MerchantDetails";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Merchant Details";
			this.gbControl.ResumeLayout(false);
			this.HeaderPanel.ResumeLayout(false);
			this.controlPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.queryDate2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.queryDate1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcMerchantDetails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvMerchantDetails)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		#region Event : private void RefreshMerchantDetails(object sender, EventArgs e)
		private void RefreshMerchantDetails(object sender, EventArgs e)
		{
			// Each call replaces the grid's data source with a new result, and the footer recounts
			// the dates and re-sums clicks and commission over the new rows.
			if (RefreshIsEnabled) gcMerchantDetails.DataSource = new NetworkCommision().getMerchantDetails(_RNCode, _merchant, this.queryDate1.DateTime, this.queryDate2.DateTime);
		}
		#endregion

	}
}
