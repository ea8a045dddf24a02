/*
 * Shows total commission, click count and EPC for a chosen date range in a small borderless form.
 * The constructor builds the controls and then loads today's figures. Choosing a range in the
 * combo maps its value (0–4) to a start date, with today as the end. RefreshTable then queries a
 * NetworkCommision instance and writes the formatted results into the labels.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZalriRix.UI
{
	public class ExecutiveSummary : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblClickTitle;
		private System.Windows.Forms.Label lblCaption;
		private System.Windows.Forms.Label lblEPCTitle;
		private System.Windows.Forms.Label lblRevenueTitle;
		private System.Windows.Forms.Label lblRevenue;
		private System.Windows.Forms.Label lblClick;
		private System.Windows.Forms.Label lblEPC;
		private DevExpress.XtraEditors.ImageComboBoxEdit cbDateSelector;
		private System.Windows.Forms.Label lblDateState;
		private System.Windows.Forms.Panel rangePanel;
		private System.Windows.Forms.Label lblRange;

		private System.ComponentModel.Container components = null;

		public ExecutiveSummary()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Must follow InitializeComponent, because it sets the combo and writes labels created
            // there.
            showTodaysSummary();
		}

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
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ExecutiveSummary));
			this.lblClickTitle = new System.Windows.Forms.Label();
			this.lblCaption = new System.Windows.Forms.Label();
			this.lblEPCTitle = new System.Windows.Forms.Label();
			this.lblRevenueTitle = new System.Windows.Forms.Label();
			this.lblRevenue = new System.Windows.Forms.Label();
			this.lblClick = new System.Windows.Forms.Label();
			this.lblEPC = new System.Windows.Forms.Label();
			this.cbDateSelector = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.lblDateState = new System.Windows.Forms.Label();
			this.rangePanel = new System.Windows.Forms.Panel();
			this.lblRange = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.cbDateSelector.Properties)).BeginInit();
			this.rangePanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblClickTitle
			// 
			this.lblClickTitle.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(214)), ((System.Byte)(248)));
			this.lblClickTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblClickTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.lblClickTitle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblClickTitle.Location = new System.Drawing.Point(2, 85);
			this.lblClickTitle.Name = "lblClickTitle";
			this.lblClickTitle.Size = new System.Drawing.Size(46, 18);
			this.lblClickTitle.TabIndex = 11;
			this.lblClickTitle.Text = "Click";
			this.lblClickTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCaption
			// 
			this.lblCaption.AutoSize = true;
			this.lblCaption.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(34)), ((System.Byte)(50)), ((System.Byte)(102)));
			this.lblCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.lblCaption.ForeColor = System.Drawing.Color.Yellow;
			this.lblCaption.Location = new System.Drawing.Point(12, 7);
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.Size = new System.Drawing.Size(132, 19);
			this.lblCaption.TabIndex = 21;
			this.lblCaption.Text = "Executive Summary";
			// 
			// lblEPCTitle
			// 
			this.lblEPCTitle.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(214)), ((System.Byte)(248)));
			this.lblEPCTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblEPCTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.lblEPCTitle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEPCTitle.Location = new System.Drawing.Point(2, 102);
			this.lblEPCTitle.Name = "lblEPCTitle";
			this.lblEPCTitle.Size = new System.Drawing.Size(46, 18);
			this.lblEPCTitle.TabIndex = 22;
			this.lblEPCTitle.Text = "EPC";
			this.lblEPCTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblRevenueTitle
			// 
			this.lblRevenueTitle.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(214)), ((System.Byte)(248)));
			this.lblRevenueTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblRevenueTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.lblRevenueTitle.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblRevenueTitle.Location = new System.Drawing.Point(2, 68);
			this.lblRevenueTitle.Name = "lblRevenueTitle";
			this.lblRevenueTitle.Size = new System.Drawing.Size(46, 18);
			this.lblRevenueTitle.TabIndex = 23;
			this.lblRevenueTitle.Text = "Revenue";
			this.lblRevenueTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblRevenue
			// 
			this.lblRevenue.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(214)), ((System.Byte)(248)));
			this.lblRevenue.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblRevenue.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.lblRevenue.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblRevenue.Location = new System.Drawing.Point(47, 68);
			this.lblRevenue.Name = "lblRevenue";
			this.lblRevenue.Size = new System.Drawing.Size(105, 18);
			this.lblRevenue.TabIndex = 26;
			this.lblRevenue.Text = "Revenue";
			this.lblRevenue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblClick
			// 
			this.lblClick.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(214)), ((System.Byte)(248)));
			this.lblClick.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblClick.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.lblClick.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblClick.Location = new System.Drawing.Point(47, 85);
			this.lblClick.Name = "lblClick";
			this.lblClick.Size = new System.Drawing.Size(105, 18);
			this.lblClick.TabIndex = 27;
			this.lblClick.Text = "Click";
			this.lblClick.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblEPC
			// 
			this.lblEPC.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(214)), ((System.Byte)(248)));
			this.lblEPC.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblEPC.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.lblEPC.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblEPC.Location = new System.Drawing.Point(47, 102);
			this.lblEPC.Name = "lblEPC";
			this.lblEPC.Size = new System.Drawing.Size(105, 18);
			this.lblEPC.TabIndex = 28;
			this.lblEPC.Text = "EPC";
			this.lblEPC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cbDateSelector
			// 
			this.cbDateSelector.Location = new System.Drawing.Point(48, 3);
			this.cbDateSelector.Name = "cbDateSelector";
			this.cbDateSelector.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																												   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbDateSelector.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
																													   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Today", 0, -1),
																													   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("This Week", 1, -1),
																													   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Last 7 Days", 2, -1),
																													   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("This Month", 3, -1),
																													   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Last 30 Days", 4, -1)});
			this.cbDateSelector.Size = new System.Drawing.Size(96, 19);
			this.cbDateSelector.TabIndex = 30;
			this.cbDateSelector.SelectedValueChanged += new System.EventHandler(this.cbDateSelector_SelectedValueChanged);
			// 
			// lblDateState
			// 
			this.lblDateState.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(214)), ((System.Byte)(248)));
			this.lblDateState.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblDateState.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.lblDateState.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDateState.Location = new System.Drawing.Point(2, 51);
			this.lblDateState.Name = "lblDateState";
			this.lblDateState.Size = new System.Drawing.Size(150, 18);
			this.lblDateState.TabIndex = 31;
			this.lblDateState.Text = "Date";
			this.lblDateState.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// rangePanel
			// 
			this.rangePanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(214)), ((System.Byte)(248)));
			this.rangePanel.Controls.Add(this.cbDateSelector);
			this.rangePanel.Location = new System.Drawing.Point(3, 26);
			this.rangePanel.Name = "rangePanel";
			this.rangePanel.Size = new System.Drawing.Size(148, 25);
			this.rangePanel.TabIndex = 32;
			// 
			// lblRange
			// 
			this.lblRange.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(221)), ((System.Byte)(214)), ((System.Byte)(248)));
			this.lblRange.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.lblRange.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblRange.Location = new System.Drawing.Point(10, 30);
			this.lblRange.Name = "lblRange";
			this.lblRange.Size = new System.Drawing.Size(38, 18);
			this.lblRange.TabIndex = 33;
			this.lblRange.Text = "Range";
			this.lblRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ExecutiveSummary
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(128)));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = new System.Drawing.Size(154, 128);
			this.Controls.Add(this.lblRange);
			this.Controls.Add(this.rangePanel);
			this.Controls.Add(this.lblDateState);
			this.Controls.Add(this.lblCaption);
			this.Controls.Add(this.lblEPC);
			this.Controls.Add(this.lblClick);
			this.Controls.Add(this.lblRevenue);
			this.Controls.Add(this.lblRevenueTitle);
			this.Controls.Add(this.lblEPCTitle);
			this.Controls.Add(this.lblClickTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "ExecutiveSummary";
			this.Text = "ExecutiveSummary";
			((System.ComponentModel.ISupportInitialize)(this.cbDateSelector.Properties)).EndInit();
			this.rangePanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		public void showTodaysSummary()
		{
			cbDateSelector.EditValue = 0; //today
			// The handler reads only EditValue, so calling it directly with null arguments is
			// fine.
			cbDateSelector_SelectedValueChanged(null, null);
		}

		private void cbDateSelector_SelectedValueChanged(object sender, System.EventArgs e)
		{
			DateTime d1;
			DateTime d2=DateTime.Today;
			// EditValue holds the item value from Items (0–4); any other value falls to default
			// and shows today only.
			switch(Convert.ToInt32(cbDateSelector.EditValue))
			{
				case 0:	//today
					d1=DateTime.Today;
					break;
				case 1: //this week
					d1=DateTime.Today;
					// Steps back at most six days: on a Thursday d1 lands on that week's Monday,
					// and on a Monday it stays put.
					while(d1.DayOfWeek!=DayOfWeek.Monday)
						d1=d1.AddDays(-1);
					break;
				case 2: //last 7 days
					// Minus 6 plus today gives seven days inclusive.
					d1=DateTime.Today.AddDays(-6);
					break;
				case 3: //this month
					d1=new DateTime(DateTime.Today.Year,DateTime.Today.Month,1);
					break;
				case 4:
					// Minus 29 keeps today inside a 30-day window, as the 7-day case does.
					d1=DateTime.Today.AddDays(-29);
					break;
				default:
					d1=DateTime.Today;
					break;
			}
			RefreshTable(d1, d2);
		}
		private void RefreshTable(DateTime aDate1, DateTime aDate2)
		//date1 < date2
		{
			DBController.NetworkCommision c=new DBController.NetworkCommision();
		
			double commision=c.CommisionTotalByDate(aDate1, aDate2,string.Empty  );
			int click=c.ClickTotalByDate( aDate1,  aDate2, string.Empty);
			double epc=0;
			// With zero clicks EPC stays 0 instead of dividing by zero; 12.50 over 250 clicks
			// gives 100*12.5/250 = 5.00.
			if(click != 0)
				epc=(100*commision)/click;
			lblRevenue.Text=commision.ToString("##,##0.00")+" "+DBController.Settings.defaultCurrency;
			lblClick.Text=click.ToString();
			lblEPC.Text=epc.ToString("##,##0.00");
			// Today yields equal dates, so a single date is shown instead of a range.
			if(aDate1==aDate2)
				lblDateState.Text=aDate1.ToShortDateString();
			else
				lblDateState.Text=aDate1.ToShortDateString()+" - "+aDate2.ToShortDateString();

		}
	}
}
