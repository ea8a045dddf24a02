/*
 * Shows a modal dialog listing per-date click and commission totals for one network over a date
 * range, with an EPC column computed locally. The caller uses ShowNetworkDetails, which stores the
 * network code and dates, loads the grid, fills the header name and then opens the form. Both date
 * editors and the Refresh button reload the grid through RefreshNetworkDetails. RefreshIsEnabled
 * keeps that handler idle while the dates are set from code.
 */
namespace ZalriRix.UI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using ZalriRix.UI.UICClass;
	
	/// <summary>
	/// Network Details
	/// </summary>
	public class NetworkDetails : System.Windows.Forms.Form
	{
		/// <summary>
		/// Network whose totals are queried; stays 0 until ShowNetworkDetails assigns it.
		/// </summary>
		private int _RNCode = 0;
		private System.Windows.Forms.GroupBox gbControl;
		private ZalriRix.UI.UICClass.HeaderPanel HeaderPanel;
		private System.Windows.Forms.Label HeaderLabel;
		private DevExpress.XtraEditors.SimpleButton btnClose;
		private System.Windows.Forms.Panel controlPanel;
		private DevExpress.XtraEditors.DateEdit queryDate2;
		private System.Windows.Forms.Label lblDate;
		private DevExpress.XtraEditors.DateEdit queryDate1;
		private DevExpress.XtraEditors.SimpleButton btnRefresh;
		private DevExpress.XtraGrid.Columns.GridColumn gcEPC;
		private DevExpress.XtraGrid.Columns.GridColumn gcCMDATE;
		private System.Windows.Forms.Label lblNetworkName;
		private DevExpress.XtraGrid.Views.Grid.GridView gvNetworkDetails;
		private DevExpress.XtraGrid.GridControl gcNetworkDetails;
		private DevExpress.XtraGrid.Columns.GridColumn gcCLICKTOTAL;
		private DevExpress.XtraGrid.Columns.GridColumn gcFINALCOMMISIONTOTAL;
		/// <summary>
		/// Starts false so the date edit events raised during InitializeComponent do not run a
		/// query with the unset network code.
		/// </summary>
		private bool RefreshIsEnabled = false;
		private System.ComponentModel.Container components = null;
				
		
		/// <summary>
		/// Main Construction Class
		/// </summary>
		public NetworkDetails()
		{
			InitializeComponent();
			ZalriRix.UI.UICClass.ComponentOperations.setGridListBoxStyle(this.gvNetworkDetails );
		}
		

		/// <summary>
		/// Network Details
		/// </summary>
		/// <param name="RNCode">Network Code</param>
		/// <param name="aDate1">Initial Date</param>
		/// <param name="aDate2">End Date</param>
		public void ShowNetworkDetails(int RNCode, DateTime aDate1, DateTime aDate2)
		{
			// Setting each date raises EditValueChanged, so the handler is held off until both
			// ends of the range are set.
			RefreshIsEnabled = false;
			_RNCode = RNCode;
			queryDate1.DateTime = aDate1;
			queryDate2.DateTime = aDate2;
			RefreshIsEnabled = true;
			// One explicit load, now that the code and both dates are in place.
			RefreshNetworkDetails(null,null );
      
      // Expects the network lookup to return at least one row.
      DataRow networkRow = new ZalriRix.DBController.Network().getRegisteredNetwork(_RNCode).Rows[0];
			this.lblNetworkName.Text = networkRow["NETWORKNAME"].ToString();

     
			// Blocks until the user closes the dialog.
			this.ShowDialog();
		}
    
		/// <summary>
		/// Disposes resources used by the form.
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(NetworkDetails));
			this.gbControl = new System.Windows.Forms.GroupBox();
			this.btnClose = new DevExpress.XtraEditors.SimpleButton();
			this.HeaderPanel = new ZalriRix.UI.UICClass.HeaderPanel();
			this.lblNetworkName = new System.Windows.Forms.Label();
			this.HeaderLabel = new System.Windows.Forms.Label();
			this.controlPanel = new System.Windows.Forms.Panel();
			this.queryDate2 = new DevExpress.XtraEditors.DateEdit();
			this.lblDate = new System.Windows.Forms.Label();
			this.queryDate1 = new DevExpress.XtraEditors.DateEdit();
			this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
			this.gcNetworkDetails = new DevExpress.XtraGrid.GridControl();
			this.gvNetworkDetails = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcCMDATE = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcCLICKTOTAL = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcFINALCOMMISIONTOTAL = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcEPC = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gbControl.SuspendLayout();
			this.HeaderPanel.SuspendLayout();
			this.controlPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.queryDate2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.queryDate1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gcNetworkDetails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvNetworkDetails)).BeginInit();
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
			this.HeaderPanel.Controls.Add(this.lblNetworkName);
			this.HeaderPanel.Controls.Add(this.HeaderLabel);
			this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.HeaderPanel.Name = "HeaderPanel";
			this.HeaderPanel.Size = new System.Drawing.Size(482, 24);
			this.HeaderPanel.TabIndex = 137;
			// 
			// lblNetworkName
			// 
			this.lblNetworkName.AutoSize = true;
			this.lblNetworkName.BackColor = System.Drawing.Color.Transparent;
			this.lblNetworkName.Location = new System.Drawing.Point(120, 5);
			this.lblNetworkName.Name = "lblNetworkName";
			this.lblNetworkName.Size = new System.Drawing.Size(92, 16);
			this.lblNetworkName.TabIndex = 1;
			this.lblNetworkName.Text = "<Network Name>";
			// 
			// HeaderLabel
			// 
			this.HeaderLabel.AutoSize = true;
			this.HeaderLabel.BackColor = System.Drawing.Color.Transparent;
			this.HeaderLabel.Location = new System.Drawing.Point(7, 5);
			this.HeaderLabel.Name = "HeaderLabel";
			this.HeaderLabel.Size = new System.Drawing.Size(83, 16);
			this.HeaderLabel.TabIndex = 0;
			this.HeaderLabel.Text = "Network Details";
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
			this.queryDate2.EditValueChanged += new System.EventHandler(this.RefreshNetworkDetails);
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
			this.queryDate1.EditValueChanged += new System.EventHandler(this.RefreshNetworkDetails);
			// 
			// btnRefresh
			// 
			this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
			this.btnRefresh.Location = new System.Drawing.Point(240, 7);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.TabIndex = 0;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.Click += new System.EventHandler(this.RefreshNetworkDetails);
			// 
			// gcNetworkDetails
			// 
			this.gcNetworkDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gcNetworkDetails.EmbeddedNavigator.Name = "";
			this.gcNetworkDetails.Location = new System.Drawing.Point(0, 56);
			this.gcNetworkDetails.MainView = this.gvNetworkDetails;
			this.gcNetworkDetails.Name = "gcNetworkDetails";
			this.gcNetworkDetails.Size = new System.Drawing.Size(482, 296);
			this.gcNetworkDetails.Styles.AddReplace("NumberStyle", new DevExpress.Utils.ViewStyleEx("NumberStyle", "", new System.Drawing.Font("Arial Unicode MS", 7F), "", (DevExpress.Utils.StyleOptions.StyleEnabled
				| DevExpress.Utils.StyleOptions.UseHorzAlignment), true, false, false, DevExpress.Utils.HorzAlignment.Far, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Window, System.Drawing.SystemColors.WindowText, System.Drawing.Color.Empty, System.Drawing.Drawing2D.LinearGradientMode.Horizontal));
			this.gcNetworkDetails.TabIndex = 139;
			// 
			// gvNetworkDetails
			// 
			this.gvNetworkDetails.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
			this.gvNetworkDetails.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {			  this.gcCMDATE,
																									 this.gcCLICKTOTAL,
																									 this.gcFINALCOMMISIONTOTAL,
																									 this.gcEPC});
			this.gvNetworkDetails.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.gvNetworkDetails.GridControl = this.gcNetworkDetails;
			this.gvNetworkDetails.Name = "gvNetworkDetails";
			this.gvNetworkDetails.OptionsBehavior.AutoSelectAllInEditor = false;
			this.gvNetworkDetails.OptionsBehavior.Editable = false;
			this.gvNetworkDetails.OptionsPrint.PrintHorzLines = false;
			this.gvNetworkDetails.OptionsPrint.PrintVertLines = false;
			this.gvNetworkDetails.OptionsView.RowAutoHeight = true;
			this.gvNetworkDetails.OptionsView.ShowDetailButtons = false;
			this.gvNetworkDetails.OptionsView.ShowFooter = true;
			this.gvNetworkDetails.OptionsView.ShowHorzLines = false;
			this.gvNetworkDetails.OptionsView.ShowIndicator = false;
			this.gvNetworkDetails.OptionsView.ShowVertLines = false;
			// 
			// gcCMDATE
			// 
			this.gcCMDATE.Caption = "Date";
			this.gcCMDATE.FieldName = "CMDATE";
			this.gcCMDATE.Name = "gcCMDATE";
			this.gcCMDATE.SummaryItem.DisplayFormat = "Grand Total";
			this.gcCMDATE.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Custom;
			this.gcCMDATE.VisibleIndex = 0;
			// 
			// gcCLICKTOTAL
			// 
			this.gcCLICKTOTAL.Caption = "Clicks";
			this.gcCLICKTOTAL.DisplayFormat.FormatString = "n0";
			this.gcCLICKTOTAL.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gcCLICKTOTAL.FieldName = "CLICKTOTAL";
			this.gcCLICKTOTAL.Name = "gcCLICKTOTAL";
			this.gcCLICKTOTAL.StyleName = "NumberStyle";
			this.gcCLICKTOTAL.SummaryItem.DisplayFormat = "{0:n0}";
			this.gcCLICKTOTAL.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
			this.gcCLICKTOTAL.VisibleIndex = 1;
			// 
			// gcFINALCOMMISIONTOTAL
			// 
			this.gcFINALCOMMISIONTOTAL.Caption = "Commision";
			this.gcFINALCOMMISIONTOTAL.DisplayFormat.FormatString = "n2";
			this.gcFINALCOMMISIONTOTAL.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.gcFINALCOMMISIONTOTAL.FieldName = "FINALCOMMISIONTOTAL";
			this.gcFINALCOMMISIONTOTAL.Name = "gcFINALCOMMISIONTOTAL";
			this.gcFINALCOMMISIONTOTAL.StyleName = "NumberStyle";
			this.gcFINALCOMMISIONTOTAL.SummaryItem.DisplayFormat = "{0:n2}";
			this.gcFINALCOMMISIONTOTAL.SummaryItem.SummaryType = DevExpress.Data.SummaryItemType.Sum;
			this.gcFINALCOMMISIONTOTAL.VisibleIndex = 2;
			// 
			// gcEPC
			// 
			this.gcEPC.Caption = "EPC";
			this.gcEPC.FieldName = "EPC";
			this.gcEPC.Name = "gcEPC";
			this.gcEPC.StyleName = "NumberStyle";
			this.gcEPC.VisibleIndex = 3;
			// 
			// NetworkDetails
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(482, 392);
			this.Controls.Add(this.gcNetworkDetails);
			this.Controls.Add(this.controlPanel);
			this.Controls.Add(this.HeaderPanel);
			this.Controls.Add(this.gbControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NetworkDetails";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Network Details";
			this.gbControl.ResumeLayout(false);
			this.HeaderPanel.ResumeLayout(false);
			this.controlPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.queryDate2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.queryDate1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gcNetworkDetails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvNetworkDetails)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			this.Close ();
		}

		private void RefreshNetworkDetails(object sender, System.EventArgs e)
		{
			if (RefreshIsEnabled) 
			{
				ZalriRix.DBController.NetworkCommision aCtrl = new ZalriRix.DBController.NetworkCommision ();
				DataTable aDt= aCtrl.networkDateTotals(_RNCode,queryDate1.DateTime, queryDate2.DateTime,string.Empty  );
				// The column is added untyped, so EPC holds formatted text.
				aDt.Columns.Add ("EPC");
				foreach (DataRow row in aDt.Rows)
				{
					// EPC is 100 × commission ÷ clicks, so 2.5 over 50 clicks gives 5.00. Rows
					// with no clicks get 0 instead of an infinite ratio.
					if (Convert.ToDouble(row["CLICKTOTAL"])>0) row["EPC"]= (100*Convert.ToDouble(row["FINALCOMMISIONTOTAL"])/Convert.ToDouble(row["CLICKTOTAL"])).ToString ("##,##0.00");
					else row["EPC"]=0 ;
				}
				this.gcNetworkDetails.DataSource=aDt ;
			}
		}

    
	}
  
}
