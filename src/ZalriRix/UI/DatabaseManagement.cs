/*
 * A fixed dialog that permanently deletes collected data in one of three ways: all of it, records
 * before a chosen date, or records of one network. The constructor fills the network combo from
 * the registered network list. Each delete button asks a Yes/No question first. On Yes, it creates
 * a fresh NetworkCommision and calls the matching truncateTable overload: no argument, a DateTime,
 * or an int network code. It then reports completion and closes the form; on No, the form stays
 * open.
 */
namespace ZalriRix.UI
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using DevExpress.XtraEditors;

	public class DatabaseManagement : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel ModalResultPanel;
		private DevExpress.XtraEditors.SimpleButton btnClose;
		private System.Windows.Forms.Panel layerPanel;
		private System.Windows.Forms.GroupBox gbDeleteOldRecords;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.GroupBox gbResetDatabase;
		private DevExpress.XtraEditors.SimpleButton btnReset;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel definitionPanel;
		private System.Windows.Forms.Label lblDefinition;
		private DevExpress.XtraEditors.SimpleButton btnDeleteOldData;
		private System.Windows.Forms.Label label3;
		private DevExpress.XtraEditors.DateEdit queryDate;
		private System.Windows.Forms.GroupBox gbDeleteSingleNetwork;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private DevExpress.XtraEditors.ImageComboBoxEdit cbNetwork;
		private DevExpress.XtraEditors.SimpleButton btnDeleteNetworkData;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;


		public DatabaseManagement()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// The Network object is used only to fetch the list for the combo, with NETWORKNAME as
			// the shown text and RNCODE as the item value.
			DBController.Network n = new ZalriRix.DBController.Network ();
			UICClass.ComponentOperations.fillComboBox (cbNetwork,n.getCompleteRegisteredNetworkList () ,"NETWORKNAME" , "RNCODE" ,true);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The container is disposed only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ModalResultPanel = new System.Windows.Forms.Panel();
			this.btnClose = new DevExpress.XtraEditors.SimpleButton();
			this.layerPanel = new System.Windows.Forms.Panel();
			this.definitionPanel = new System.Windows.Forms.Panel();
			this.lblDefinition = new System.Windows.Forms.Label();
			this.gbResetDatabase = new System.Windows.Forms.GroupBox();
			this.btnReset = new DevExpress.XtraEditors.SimpleButton();
			this.label1 = new System.Windows.Forms.Label();
			this.gbDeleteOldRecords = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.queryDate = new DevExpress.XtraEditors.DateEdit();
			this.btnDeleteOldData = new DevExpress.XtraEditors.SimpleButton();
			this.label2 = new System.Windows.Forms.Label();
			this.gbDeleteSingleNetwork = new System.Windows.Forms.GroupBox();
			this.cbNetwork = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.btnDeleteNetworkData = new DevExpress.XtraEditors.SimpleButton();
			this.label5 = new System.Windows.Forms.Label();
			this.ModalResultPanel.SuspendLayout();
			this.layerPanel.SuspendLayout();
			this.definitionPanel.SuspendLayout();
			this.gbResetDatabase.SuspendLayout();
			this.gbDeleteOldRecords.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.queryDate.Properties)).BeginInit();
			this.gbDeleteSingleNetwork.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbNetwork.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// ModalResultPanel
			// 
			this.ModalResultPanel.Controls.Add(this.btnClose);
			this.ModalResultPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ModalResultPanel.Location = new System.Drawing.Point(0, 328);
			this.ModalResultPanel.Name = "ModalResultPanel";
			this.ModalResultPanel.Size = new System.Drawing.Size(344, 40);
			this.ModalResultPanel.TabIndex = 0;
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(256, 8);
			this.btnClose.Name = "btnClose";
			this.btnClose.TabIndex = 10;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.CancelBtn_Click);
			// 
			// layerPanel
			// 
			this.layerPanel.Controls.Add(this.definitionPanel);
			this.layerPanel.Controls.Add(this.gbResetDatabase);
			this.layerPanel.Controls.Add(this.gbDeleteOldRecords);
			this.layerPanel.Controls.Add(this.gbDeleteSingleNetwork);
			this.layerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layerPanel.DockPadding.All = 5;
			this.layerPanel.Location = new System.Drawing.Point(0, 0);
			this.layerPanel.Name = "layerPanel";
			this.layerPanel.Size = new System.Drawing.Size(344, 328);
			this.layerPanel.TabIndex = 1;
			// 
			// definitionPanel
			// 
			this.definitionPanel.Controls.Add(this.lblDefinition);
			this.definitionPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.definitionPanel.Location = new System.Drawing.Point(5, 5);
			this.definitionPanel.Name = "definitionPanel";
			this.definitionPanel.Size = new System.Drawing.Size(334, 67);
			this.definitionPanel.TabIndex = 6;
			// 
			// lblDefinition
			// 
			this.lblDefinition.Location = new System.Drawing.Point(8, 16);
			this.lblDefinition.Name = "lblDefinition";
			this.lblDefinition.Size = new System.Drawing.Size(312, 48);
			this.lblDefinition.TabIndex = 2;
			this.lblDefinition.Text = "You may delete data collected by zalririx if you think you will not need it any " +
				"further. Zalririx will delete the data permanently and you will not be able to " +
				"reach this data again.";
			// 
			// gbResetDatabase
			// 
			this.gbResetDatabase.Controls.Add(this.btnReset);
			this.gbResetDatabase.Controls.Add(this.label1);
			this.gbResetDatabase.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.gbResetDatabase.Location = new System.Drawing.Point(5, 72);
			this.gbResetDatabase.Name = "gbResetDatabase";
			this.gbResetDatabase.Size = new System.Drawing.Size(334, 75);
			this.gbResetDatabase.TabIndex = 7;
			this.gbResetDatabase.TabStop = false;
			this.gbResetDatabase.Text = "Reset Database";
			// 
			// btnReset
			// 
			this.btnReset.Location = new System.Drawing.Point(240, 48);
			this.btnReset.Name = "btnReset";
			this.btnReset.TabIndex = 11;
			this.btnReset.Text = "Reset";
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(312, 32);
			this.label1.TabIndex = 3;
			this.label1.Text = "This option lets you to clear the whole data collected by zalririx upto today.";
			// 
			// gbDeleteOldRecords
			// 
			this.gbDeleteOldRecords.Controls.Add(this.label3);
			this.gbDeleteOldRecords.Controls.Add(this.queryDate);
			this.gbDeleteOldRecords.Controls.Add(this.btnDeleteOldData);
			this.gbDeleteOldRecords.Controls.Add(this.label2);
			this.gbDeleteOldRecords.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.gbDeleteOldRecords.Location = new System.Drawing.Point(5, 147);
			this.gbDeleteOldRecords.Name = "gbDeleteOldRecords";
			this.gbDeleteOldRecords.Size = new System.Drawing.Size(334, 80);
			this.gbDeleteOldRecords.TabIndex = 8;
			this.gbDeleteOldRecords.TabStop = false;
			this.gbDeleteOldRecords.Text = "Delete Old Records";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 53);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(113, 16);
			this.label3.TabIndex = 13;
			this.label3.Text = "Delete records before";
			// 
			// queryDate
			// 
			this.queryDate.EditValue = new System.DateTime(2005, 1, 1, 0, 0, 0, 0);
			this.queryDate.Location = new System.Drawing.Point(128, 51);
			this.queryDate.Name = "queryDate";
			this.queryDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.queryDate.Size = new System.Drawing.Size(90, 19);
			this.queryDate.TabIndex = 12;
			this.queryDate.ToolTip = "Select Day";
			// 
			// btnDeleteOldData
			// 
			this.btnDeleteOldData.Location = new System.Drawing.Point(240, 48);
			this.btnDeleteOldData.Name = "btnDeleteOldData";
			this.btnDeleteOldData.TabIndex = 11;
			this.btnDeleteOldData.Text = "Delete";
			this.btnDeleteOldData.Click += new System.EventHandler(this.btnDeleteOldData_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(312, 32);
			this.label2.TabIndex = 3;
			this.label2.Text = "This option lets you to delete old data you do not need any more.";
			// 
			// gbDeleteSingleNetwork
			// 
			this.gbDeleteSingleNetwork.Controls.Add(this.cbNetwork);
			this.gbDeleteSingleNetwork.Controls.Add(this.label4);
			this.gbDeleteSingleNetwork.Controls.Add(this.btnDeleteNetworkData);
			this.gbDeleteSingleNetwork.Controls.Add(this.label5);
			this.gbDeleteSingleNetwork.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.gbDeleteSingleNetwork.Location = new System.Drawing.Point(5, 227);
			this.gbDeleteSingleNetwork.Name = "gbDeleteSingleNetwork";
			this.gbDeleteSingleNetwork.Size = new System.Drawing.Size(334, 96);
			this.gbDeleteSingleNetwork.TabIndex = 9;
			this.gbDeleteSingleNetwork.TabStop = false;
			this.gbDeleteSingleNetwork.Text = "Delete Single Network";
			// 
			// cbNetwork
			// 
			this.cbNetwork.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.cbNetwork.EditValue = "imageComboBoxEdit1";
			this.cbNetwork.Location = new System.Drawing.Point(56, 64);
			this.cbNetwork.Name = "cbNetwork";
			this.cbNetwork.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			this.cbNetwork.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbNetwork.Size = new System.Drawing.Size(176, 21);
			this.cbNetwork.TabIndex = 134;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(8, 66);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(46, 16);
			this.label4.TabIndex = 13;
			this.label4.Text = "Network";
			// 
			// btnDeleteNetworkData
			// 
			this.btnDeleteNetworkData.Location = new System.Drawing.Point(240, 64);
			this.btnDeleteNetworkData.Name = "btnDeleteNetworkData";
			this.btnDeleteNetworkData.TabIndex = 11;
			this.btnDeleteNetworkData.Text = "Delete";
			this.btnDeleteNetworkData.Click += new System.EventHandler(this.btnDeleteNetworkData_Click);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 16);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(312, 40);
			this.label5.TabIndex = 3;
			this.label5.Text = "This option lets you to delete data of a single network. You may use this option " +
				"if you do not want to see data of a network .";
			// 
			// DatabaseManagement
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(344, 368);
			this.Controls.Add(this.layerPanel);
			this.Controls.Add(this.ModalResultPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DatabaseManagement";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Database Management";
			this.ModalResultPanel.ResumeLayout(false);
			this.layerPanel.ResumeLayout(false);
			this.definitionPanel.ResumeLayout(false);
			this.gbResetDatabase.ResumeLayout(false);
			this.gbDeleteOldRecords.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.queryDate.Properties)).EndInit();
			this.gbDeleteSingleNetwork.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbNetwork.Properties)).EndInit();
			this.ResumeLayout(false);

		}
	
		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void btnReset_Click(object sender, System.EventArgs e)
		{
			// The confirmation text promises that definitions survive; only the parameterless
			// truncateTable call below backs that promise.
			if (MessageBox.Show ("Are you sure you want to reset database? You may not undo this action." + Environment.NewLine + " Your network/merchant definitions will be kept, only collected data will be deleted." ,
				"Confirm" , MessageBoxButtons.YesNo , MessageBoxIcon.Question) == DialogResult.Yes)
			{
				DBController.NetworkCommision nc = new ZalriRix.DBController.NetworkCommision ();
				nc.truncateTable ();
				MessageBox.Show ("Completed" , "Zalririx" , MessageBoxButtons.OK , MessageBoxIcon.Information);
				Close ();
			}
		}

		private void btnDeleteOldData_Click(object sender, System.EventArgs e)
		{
			// The same queryDate.DateTime is both shown to the user, in short current-culture
			// form, and passed as the cutoff, so what is confirmed matches what is deleted.
			if (MessageBox.Show ("Are you sure you want to delete records before " + queryDate.DateTime.ToShortDateString () +"? You may not undo this action." + Environment.NewLine + " Your network/merchant definitions will be kept, only collected data will be deleted." ,
				"Confirm" , MessageBoxButtons.YesNo , MessageBoxIcon.Question) == DialogResult.Yes)
			{
				DBController.NetworkCommision nc = new ZalriRix.DBController.NetworkCommision ();
				nc.truncateTable (queryDate.DateTime);
				MessageBox.Show ("Completed" , "Zalririx" , MessageBoxButtons.OK , MessageBoxIcon.Information);
				Close ();
			}
		}

		private void btnDeleteNetworkData_Click(object sender, System.EventArgs e)
		{
			// Index -1 (nothing selected) and index 0 are both ignored, so clicking with either
			// silently does nothing, with no message.
			if (cbNetwork.SelectedIndex > 0)
				if (MessageBox.Show ("Are you sure you want to delete records of " + cbNetwork.Text +"? You may not undo this action." + Environment.NewLine + " Your network/merchant definitions will be kept, only collected data will be deleted." ,
					"Confirm" , MessageBoxButtons.YesNo , MessageBoxIcon.Question) == DialogResult.Yes)
				{
					DBController.NetworkCommision nc = new ZalriRix.DBController.NetworkCommision ();
					// The selected item's value goes through its string form into an int; a
					// non-numeric value throws FormatException before anything is deleted.
					nc.truncateTable (Convert.ToInt32 (cbNetwork.EditValue.ToString ()));
					MessageBox.Show ("Completed" , "Zalririx" , MessageBoxButtons.OK , MessageBoxIcon.Information);
					Close ();
				}
		}
	}
}
