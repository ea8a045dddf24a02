/*
 * Shows registered networks in a read-only grid on a borderless form and lets the user add, modify
 * or delete them. Loading the form and every action call RefreshGrid, which fetches the table from
 * a Network object, adds two display columns and binds the grid to it. Add and Modify open a
 * NetworkProperties dialog modally, passing -1 or the selected row's RNCODE, then refresh once it
 * closes. Double-clicking the grid runs the Modify handler. Delete asks Network to remove the
 * selected entry and warns when it refuses.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using ZalriRix.DBController;
using ZalriRix.UI.UICClass;

namespace ZalriRix.UI
{
	/// <summary>
	/// Summary description for RegisteredNetworkList.
	/// </summary>
	public class RegisteredNetworkList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel controlPanel;
		private DevExpress.XtraEditors.SimpleButton btnAdd;
		private DevExpress.XtraEditors.SimpleButton btnModify;
		private DevExpress.XtraEditors.SimpleButton btnDelete;
		private System.Windows.Forms.Panel listPanel;
		private DevExpress.XtraGrid.GridControl gcRegisteredNetworkList;
		private DevExpress.XtraGrid.Views.Grid.GridView gvRegisteredNetworkList;
		private DevExpress.XtraGrid.Columns.GridColumn cnRNCODE;
		private DevExpress.XtraGrid.Columns.GridColumn cnNET_ID;
		private DevExpress.XtraGrid.Columns.GridColumn cnNETWORKNAME;
		private DevExpress.XtraGrid.Columns.GridColumn cnUSERNAME;
		private DevExpress.XtraGrid.Columns.GridColumn cnSITE;
		private DevExpress.XtraGrid.Columns.GridColumn cnACTIVENETWORK;
		private DevExpress.XtraGrid.Columns.GridColumn cnCURRENCYSYMBOL;
		private DevExpress.XtraGrid.Columns.GridColumn gcNETWORKNAME;
		private UICClass.HeaderPanel HeaderPanel;
		private System.Windows.Forms.Label HeaderLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// constructor
        /// </summary>
		public RegisteredNetworkList()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Must follow InitializeComponent, because the grid view is only created there.
			ComponentOperations.setGridListBoxStyle(this.gvRegisteredNetworkList);
		}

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RegisteredNetworkList));
            this.HeaderLabel = new System.Windows.Forms.Label();
            this.controlPanel = new System.Windows.Forms.Panel();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.btnModify = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.listPanel = new System.Windows.Forms.Panel();
            this.gcRegisteredNetworkList = new DevExpress.XtraGrid.GridControl();
            this.gvRegisteredNetworkList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.cnRNCODE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cnNET_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcNETWORKNAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cnNETWORKNAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cnUSERNAME = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cnCURRENCYSYMBOL = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cnSITE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cnACTIVENETWORK = new DevExpress.XtraGrid.Columns.GridColumn();
            this.HeaderPanel = new ZalriRix.UI.UICClass.HeaderPanel();
            this.controlPanel.SuspendLayout();
            this.listPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcRegisteredNetworkList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRegisteredNetworkList)).BeginInit();
            this.HeaderPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // HeaderLabel
            // 
            this.HeaderLabel.AutoSize = true;
            this.HeaderLabel.BackColor = System.Drawing.Color.Transparent;
            this.HeaderLabel.Location = new System.Drawing.Point(7, 5);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.Size = new System.Drawing.Size(124, 16);
            this.HeaderLabel.TabIndex = 0;
            this.HeaderLabel.Text = "Registered Network List";
            // 
            // controlPanel
            // 
            this.controlPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("controlPanel.BackgroundImage")));
            this.controlPanel.Controls.Add(this.btnDelete);
            this.controlPanel.Controls.Add(this.btnModify);
            this.controlPanel.Controls.Add(this.btnAdd);
            this.controlPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.controlPanel.Location = new System.Drawing.Point(0, 24);
            this.controlPanel.Name = "controlPanel";
            this.controlPanel.Size = new System.Drawing.Size(464, 32);
            this.controlPanel.TabIndex = 1;
            // 
            // btnDelete
            // 
            this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
            this.btnDelete.Location = new System.Drawing.Point(168, 5);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(71, 23);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnModify
            // 
            this.btnModify.Image = ((System.Drawing.Image)(resources.GetObject("btnModify.Image")));
            this.btnModify.Location = new System.Drawing.Point(88, 5);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(71, 23);
            this.btnModify.TabIndex = 1;
            this.btnModify.Text = "Modify";
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.Location = new System.Drawing.Point(9, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(71, 23);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // listPanel
            // 
            this.listPanel.Controls.Add(this.gcRegisteredNetworkList);
            this.listPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listPanel.Location = new System.Drawing.Point(0, 56);
            this.listPanel.Name = "listPanel";
            this.listPanel.Size = new System.Drawing.Size(464, 296);
            this.listPanel.TabIndex = 2;
            // 
            // gcRegisteredNetworkList
            // 
            this.gcRegisteredNetworkList.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // gcRegisteredNetworkList.EmbeddedNavigator
            // 
            this.gcRegisteredNetworkList.EmbeddedNavigator.Name = "";
            this.gcRegisteredNetworkList.Location = new System.Drawing.Point(0, 0);
            this.gcRegisteredNetworkList.MainView = this.gvRegisteredNetworkList;
            this.gcRegisteredNetworkList.Name = "gcRegisteredNetworkList";
            this.gcRegisteredNetworkList.Size = new System.Drawing.Size(464, 296);
            this.gcRegisteredNetworkList.TabIndex = 0;
            this.gcRegisteredNetworkList.DoubleClick += new System.EventHandler(this.btnModify_Click);
            // 
            // gvRegisteredNetworkList
            // 
            this.gvRegisteredNetworkList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.cnRNCODE,
            this.cnNET_ID,
            this.gcNETWORKNAME,
            this.cnNETWORKNAME,
            this.cnUSERNAME,
            this.cnCURRENCYSYMBOL,
            this.cnSITE,
            this.cnACTIVENETWORK});
            this.gvRegisteredNetworkList.GridControl = this.gcRegisteredNetworkList;
            this.gvRegisteredNetworkList.Name = "gvRegisteredNetworkList";
            this.gvRegisteredNetworkList.OptionsBehavior.Editable = false;
            this.gvRegisteredNetworkList.OptionsView.ShowGroupPanel = false;
            // 
            // cnRNCODE
            // 
            this.cnRNCODE.FieldName = "RNCODE";
            this.cnRNCODE.Name = "cnRNCODE";
            // 
            // cnNET_ID
            // 
            this.cnNET_ID.FieldName = "NET_ID";
            this.cnNET_ID.Name = "cnNET_ID";
            // 
            // gcNETWORKNAME
            // 
            this.gcNETWORKNAME.Caption = "Network";
            this.gcNETWORKNAME.FieldName = "NETWORKTYPE";
            this.gcNETWORKNAME.Name = "gcNETWORKNAME";
            this.gcNETWORKNAME.VisibleIndex = 0;
            this.gcNETWORKNAME.Width = 70;
            // 
            // cnNETWORKNAME
            // 
            this.cnNETWORKNAME.Caption = "Name";
            this.cnNETWORKNAME.FieldName = "NETWORKNAME";
            this.cnNETWORKNAME.Name = "cnNETWORKNAME";
            this.cnNETWORKNAME.VisibleIndex = 1;
            this.cnNETWORKNAME.Width = 85;
            // 
            // cnUSERNAME
            // 
            this.cnUSERNAME.Caption = "User";
            this.cnUSERNAME.FieldName = "USERNAME";
            this.cnUSERNAME.Name = "cnUSERNAME";
            this.cnUSERNAME.VisibleIndex = 2;
            this.cnUSERNAME.Width = 60;
            // 
            // cnCURRENCYSYMBOL
            // 
            this.cnCURRENCYSYMBOL.Caption = "Currency";
            this.cnCURRENCYSYMBOL.FieldName = "CURRENCYSYMBOL";
            this.cnCURRENCYSYMBOL.Name = "cnCURRENCYSYMBOL";
            this.cnCURRENCYSYMBOL.VisibleIndex = 3;
            this.cnCURRENCYSYMBOL.Width = 48;
            // 
            // cnSITE
            // 
            this.cnSITE.Caption = "Site";
            this.cnSITE.FieldName = "SITE";
            this.cnSITE.Name = "cnSITE";
            this.cnSITE.VisibleIndex = 4;
            this.cnSITE.Width = 135;
            // 
            // cnACTIVENETWORK
            // 
            this.cnACTIVENETWORK.Caption = "Active";
            this.cnACTIVENETWORK.FieldName = "ACTIVENETWORK";
            this.cnACTIVENETWORK.Name = "cnACTIVENETWORK";
            this.cnACTIVENETWORK.VisibleIndex = 5;
            this.cnACTIVENETWORK.Width = 52;
            // 
            // HeaderPanel
            // 
            this.HeaderPanel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(249)), ((System.Byte)(169)), ((System.Byte)(0)));
            this.HeaderPanel.Controls.Add(this.HeaderLabel);
            this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
            this.HeaderPanel.Name = "HeaderPanel";
            this.HeaderPanel.Size = new System.Drawing.Size(464, 24);
            this.HeaderPanel.TabIndex = 5;
            // 
            // RegisteredNetworkList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(464, 352);
            this.Controls.Add(this.listPanel);
            this.Controls.Add(this.controlPanel);
            this.Controls.Add(this.HeaderPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "RegisteredNetworkList";
            this.Text = "RegisteredNetworkList";
            this.Load += new System.EventHandler(this.RegisteredNetworkList_Load);
            this.controlPanel.ResumeLayout(false);
            this.listPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcRegisteredNetworkList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvRegisteredNetworkList)).EndInit();
            this.HeaderPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        private void RegisteredNetworkList_Load(object sender, System.EventArgs e)
        {
            RefreshGrid();
        }

        private void RefreshGrid()
        {
            Network nt = new Network();
            DataTable dt = nt.getCompleteRegisteredNetworkList();
            // The grid columns gcNETWORKNAME and cnACTIVENETWORK bind to these two field names, so
            // they are added to the fetched table and filled row by row below.
            dt.Columns.Add("NETWORKTYPE");
            dt.Columns.Add("ACTIVENETWORK");
            foreach (DataRow dr in dt.Rows)
            {
                // Only "T" shows as Yes; any other value, including an empty one, shows as No.
                if (dr["RNACTIVE"].ToString() == "T")
                    dr["ACTIVENETWORK"] = "Yes";
                else
                    dr["ACTIVENETWORK"] = "No";
                // Each row costs one more lookup, by its NET_ID, whose NAME value becomes the
                // Network column text.
                dr["NETWORKTYPE"] = nt.getRepositoryNetworkInfo(dr["NET_ID"].ToString())["NAME"].ToString();
            }
            gcRegisteredNetworkList.DataSource = dt;
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            NetworkProperties nwppm = new NetworkProperties(-1);
            nwppm.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // before the grid reloads.
            nwppm.Dispose();
            RefreshGrid();
        }

        private void btnModify_Click(object sender, System.EventArgs e)
        {
            // Also runs on grid double-click; it does nothing without a selection and uses only
            // the first selected row.
            if (gvRegisteredNetworkList.GetSelectedRows().Length > 0)
            {
                DataRow dr = gvRegisteredNetworkList.GetDataRow(gvRegisteredNetworkList.GetSelectedRows()[0]);
                // RNCODE is read through its string form, so an empty value makes Convert.ToInt32
                // throw.
                int rn_code = Convert.ToInt32(dr["RNCODE"].ToString());
                NetworkProperties nwppm = new NetworkProperties(rn_code);
                nwppm.ShowDialog();
                nwppm.Dispose();
                RefreshGrid();
            }
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            if (gvRegisteredNetworkList.GetSelectedRows().Length > 0)
            {
                DataRow dr = gvRegisteredNetworkList.GetDataRow(gvRegisteredNetworkList.GetSelectedRows()[0]);
                int rn_code = Convert.ToInt32(dr["RNCODE"].ToString());
                Network nt = new Network();
                // A false result means the entry was kept; the grid is reloaded either way.
                if (!nt.deleteRegisteredNetwork(rn_code))
                    MessageBox.Show("Selected network could not be removed since zalririx contains data for this network. If you are sure to remove this network, Delete network's data from 'Tools\\Databasa Management' window.", "Zalririx", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                RefreshGrid();
            }
        }
	}
}
