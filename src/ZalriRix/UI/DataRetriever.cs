/*
 * ShowAsContext sets both days to today, places the popup at the pointer and shows it modally.
 * Fetch rejects a first day after the last, lists the days from the last back to the first, closes
 * the popup and hands the list with true to FetchNetworkData on the current
 * GlobalBusinessDirector; Cancel closes it without fetching.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;

namespace ZalriRix.UI
{
	/// <summary>
	/// Small popup opened at the mouse pointer by Revenue Summary's fetch button. The user picks a
	/// day or a range of days, and the retrieval of those days is forced at once.
	/// </summary>
	public class DataRetriever : System.Windows.Forms.Form
	{
		private UICClass.HeaderPanel HeaderPanel;
		private System.Windows.Forms.Label HeaderLabel;
		private System.Windows.Forms.Panel bodyPanel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private DevExpress.XtraEditors.DateEdit queryDate1;
		private DevExpress.XtraEditors.DateEdit queryDate2;
		private DevExpress.XtraEditors.SimpleButton btnFetch;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private System.ComponentModel.Container components = null;

		public DataRetriever()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.HeaderPanel = new ZalriRix.UI.UICClass.HeaderPanel();
			this.HeaderLabel = new System.Windows.Forms.Label();
			this.bodyPanel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.queryDate1 = new DevExpress.XtraEditors.DateEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.queryDate2 = new DevExpress.XtraEditors.DateEdit();
			this.btnFetch = new DevExpress.XtraEditors.SimpleButton();
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.HeaderPanel.SuspendLayout();
			this.bodyPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.queryDate1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.queryDate2.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// HeaderPanel
			// 
			this.HeaderPanel.Controls.Add(this.HeaderLabel);
			this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.HeaderPanel.Name = "HeaderPanel";
			this.HeaderPanel.Size = new System.Drawing.Size(200, 24);
			this.HeaderPanel.TabIndex = 0;
			// 
			// HeaderLabel
			// 
			this.HeaderLabel.AutoSize = true;
			this.HeaderLabel.BackColor = System.Drawing.Color.Transparent;
			this.HeaderLabel.Location = new System.Drawing.Point(7, 5);
			this.HeaderLabel.Name = "HeaderLabel";
			this.HeaderLabel.Size = new System.Drawing.Size(78, 16);
			this.HeaderLabel.TabIndex = 0;
			this.HeaderLabel.Text = "Data Retriever";
			// 
			// bodyPanel
			// 
			this.bodyPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.bodyPanel.Controls.Add(this.label1);
			this.bodyPanel.Controls.Add(this.queryDate1);
			this.bodyPanel.Controls.Add(this.label2);
			this.bodyPanel.Controls.Add(this.queryDate2);
			this.bodyPanel.Controls.Add(this.btnFetch);
			this.bodyPanel.Controls.Add(this.btnCancel);
			this.bodyPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bodyPanel.Location = new System.Drawing.Point(0, 24);
			this.bodyPanel.Name = "bodyPanel";
			this.bodyPanel.Size = new System.Drawing.Size(200, 96);
			this.bodyPanel.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(30, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "From";
			// 
			// queryDate1
			// 
			this.queryDate1.Location = new System.Drawing.Point(48, 8);
			this.queryDate1.Name = "queryDate1";
			this.queryDate1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.queryDate1.Size = new System.Drawing.Size(140, 19);
			this.queryDate1.TabIndex = 1;
			this.queryDate1.ToolTip = "First day to retrieve";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 37);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(18, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "To";
			// 
			// queryDate2
			// 
			this.queryDate2.Location = new System.Drawing.Point(48, 34);
			this.queryDate2.Name = "queryDate2";
			this.queryDate2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.queryDate2.Size = new System.Drawing.Size(140, 19);
			this.queryDate2.TabIndex = 3;
			this.queryDate2.ToolTip = "Last day to retrieve";
			// 
			// btnFetch
			// 
			this.btnFetch.Location = new System.Drawing.Point(32, 64);
			this.btnFetch.Name = "btnFetch";
			this.btnFetch.TabIndex = 4;
			this.btnFetch.Text = "Fetch";
			this.btnFetch.Click += new System.EventHandler(this.btnFetch_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(113, 64);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// DataRetriever
			// 
			this.AcceptButton = this.btnFetch;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(200, 120);
			this.Controls.Add(this.bodyPanel);
			this.Controls.Add(this.HeaderPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "DataRetriever";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Data Retriever";
			this.HeaderPanel.ResumeLayout(false);
			this.bodyPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.queryDate1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.queryDate2.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Opens modally at the mouse pointer, moved in as far as needed to stay on the screen, with
		/// both days set to today.
		/// </summary>
		public void ShowAsContext()
		{
			queryDate1.DateTime = DateTime.Today;
			queryDate2.DateTime = DateTime.Today;
			Point pointer = Cursor.Position;
			Rectangle workingArea = Screen.FromPoint(pointer).WorkingArea;
			// Each axis is clamped to the working area: a 200-pixel form with the pointer at X
			// 1900 in an area 1920 wide gets X = Min(1900, 1720) = 1720.
			this.Location = new Point(Math.Max(workingArea.Left, Math.Min(pointer.X, workingArea.Right - Width)),
				Math.Max(workingArea.Top, Math.Min(pointer.Y, workingArea.Bottom - Height)));
			ShowDialog();
		}

		private void btnFetch_Click(object sender, System.EventArgs e)
		{
			// Date drops the time of day so the subtraction below counts whole days.
			DateTime firstDay = queryDate1.DateTime.Date;
			DateTime lastDay = queryDate2.DateTime.Date;
			if (firstDay > lastDay)
			{
				MessageBox.Show("The first day must not be after the last day.", "Zalririx", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Newest day first, as the scheduler lists them; the notification after the retrieval
			// reports the first day of the list.
			DateTime[] dates = new DateTime[(lastDay - firstDay).Days + 1];
			// For the 1st to the 3rd, the array holds 3 days in the order 3rd, 2nd, 1st; equal
			// days give one entry.
			for (int i = 0; i < dates.Length; i++)
				dates[i] = lastDay.AddDays(-i);

			Close();
			GlobalBusinessDirector.CurrentInstance.FetchNetworkData(dates, true);
		}
	}
}
