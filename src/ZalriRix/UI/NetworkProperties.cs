/*
 * The constructor keeps the account code. On Load the network and currency lists are filled and,
 * for an existing account, its stored row is put into the editors, with the loaded NET_ID and
 * decrypted password kept in the Tags. OK checks the required fields, then adds or updates the
 * account through Network. It closes with DialogResult.OK only when the save returned true;
 * otherwise the dialog stays open with its entries.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ZalriRix.Common;
using ZalriRix.DBController;
using ZalriRix.UI.UICClass;

namespace ZalriRix.UI
{
	/// <summary>
	/// Properties dialog of one registered network account, opened from the account list. An
	/// RNCode of -1 adds a new account; any other code loads that account and saves it back.
	/// </summary>
	public class NetworkProperties : System.Windows.Forms.Form
	{
		private UICClass.HeaderPanel HeaderPanel;
		private System.Windows.Forms.Label HeaderLabel;
		private System.Windows.Forms.Panel propertiesPanel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private DevExpress.XtraEditors.ImageComboBoxEdit cbNetwork;
		private DevExpress.XtraEditors.TextEdit eNetworkName;
		private DevExpress.XtraEditors.TextEdit eUserName;
		private DevExpress.XtraEditors.TextEdit ePassword;
		private DevExpress.XtraEditors.ImageComboBoxEdit cbCurrency;
		private DevExpress.XtraEditors.TextEdit eSite;
		private DevExpress.XtraEditors.CheckEdit cbActive;
		private System.Windows.Forms.Panel ModalResultPanel;
		private DevExpress.XtraEditors.SimpleButton OKBtn;
		private DevExpress.XtraEditors.SimpleButton CancelBtn;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// -1 for a new account; otherwise the key passed to getRegisteredNetwork and
		/// updateRegisteredNetwork.
		/// </summary>
		private int rnCode;

		public NetworkProperties(int RNCode)
		{
			InitializeComponent();
			rnCode = RNCode;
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
			this.propertiesPanel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.cbNetwork = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.label2 = new System.Windows.Forms.Label();
			this.eNetworkName = new DevExpress.XtraEditors.TextEdit();
			this.label3 = new System.Windows.Forms.Label();
			this.eUserName = new DevExpress.XtraEditors.TextEdit();
			this.label4 = new System.Windows.Forms.Label();
			this.ePassword = new DevExpress.XtraEditors.TextEdit();
			this.label5 = new System.Windows.Forms.Label();
			this.cbCurrency = new DevExpress.XtraEditors.ImageComboBoxEdit();
			this.label6 = new System.Windows.Forms.Label();
			this.eSite = new DevExpress.XtraEditors.TextEdit();
			this.cbActive = new DevExpress.XtraEditors.CheckEdit();
			this.ModalResultPanel = new System.Windows.Forms.Panel();
			this.OKBtn = new DevExpress.XtraEditors.SimpleButton();
			this.CancelBtn = new DevExpress.XtraEditors.SimpleButton();
			this.HeaderPanel.SuspendLayout();
			this.propertiesPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbNetwork.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eNetworkName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eUserName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ePassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eSite.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbActive.Properties)).BeginInit();
			this.ModalResultPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// HeaderPanel
			// 
			this.HeaderPanel.Controls.Add(this.HeaderLabel);
			this.HeaderPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.HeaderPanel.Location = new System.Drawing.Point(0, 0);
			this.HeaderPanel.Name = "HeaderPanel";
			this.HeaderPanel.Size = new System.Drawing.Size(312, 24);
			this.HeaderPanel.TabIndex = 0;
			// 
			// HeaderLabel
			// 
			this.HeaderLabel.AutoSize = true;
			this.HeaderLabel.BackColor = System.Drawing.Color.Transparent;
			this.HeaderLabel.Location = new System.Drawing.Point(7, 5);
			this.HeaderLabel.Name = "HeaderLabel";
			this.HeaderLabel.Size = new System.Drawing.Size(96, 16);
			this.HeaderLabel.TabIndex = 0;
			this.HeaderLabel.Text = "Network Account";
			// 
			// propertiesPanel
			// 
			this.propertiesPanel.Controls.Add(this.label1);
			this.propertiesPanel.Controls.Add(this.cbNetwork);
			this.propertiesPanel.Controls.Add(this.label2);
			this.propertiesPanel.Controls.Add(this.eNetworkName);
			this.propertiesPanel.Controls.Add(this.label3);
			this.propertiesPanel.Controls.Add(this.eUserName);
			this.propertiesPanel.Controls.Add(this.label4);
			this.propertiesPanel.Controls.Add(this.ePassword);
			this.propertiesPanel.Controls.Add(this.label5);
			this.propertiesPanel.Controls.Add(this.cbCurrency);
			this.propertiesPanel.Controls.Add(this.label6);
			this.propertiesPanel.Controls.Add(this.eSite);
			this.propertiesPanel.Controls.Add(this.cbActive);
			this.propertiesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertiesPanel.Location = new System.Drawing.Point(0, 24);
			this.propertiesPanel.Name = "propertiesPanel";
			this.propertiesPanel.Size = new System.Drawing.Size(312, 200);
			this.propertiesPanel.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(16, 19);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(46, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Network";
			// 
			// cbNetwork
			// 
			this.cbNetwork.EditValue = "";
			this.cbNetwork.Location = new System.Drawing.Point(96, 16);
			this.cbNetwork.Name = "cbNetwork";
			this.cbNetwork.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			this.cbNetwork.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											  new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbNetwork.Size = new System.Drawing.Size(200, 21);
			this.cbNetwork.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(16, 43);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(34, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Name";
			// 
			// eNetworkName
			// 
			this.eNetworkName.EditValue = "";
			this.eNetworkName.Location = new System.Drawing.Point(96, 40);
			this.eNetworkName.Name = "eNetworkName";
			this.eNetworkName.Size = new System.Drawing.Size(200, 19);
			this.eNetworkName.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(16, 67);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(28, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "User";
			// 
			// eUserName
			// 
			this.eUserName.EditValue = "";
			this.eUserName.Location = new System.Drawing.Point(96, 64);
			this.eUserName.Name = "eUserName";
			this.eUserName.Size = new System.Drawing.Size(200, 19);
			this.eUserName.TabIndex = 5;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(16, 91);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(54, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Password";
			// 
			// ePassword
			// 
			this.ePassword.EditValue = "";
			this.ePassword.Location = new System.Drawing.Point(96, 88);
			this.ePassword.Name = "ePassword";
			this.ePassword.Properties.PasswordChar = '*';
			this.ePassword.Size = new System.Drawing.Size(200, 19);
			this.ePassword.TabIndex = 7;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(16, 115);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(50, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "Currency";
			// 
			// cbCurrency
			// 
			this.cbCurrency.EditValue = "";
			this.cbCurrency.Location = new System.Drawing.Point(96, 112);
			this.cbCurrency.Name = "cbCurrency";
			this.cbCurrency.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
			this.cbCurrency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbCurrency.Size = new System.Drawing.Size(200, 21);
			this.cbCurrency.TabIndex = 9;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(16, 139);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(24, 16);
			this.label6.TabIndex = 10;
			this.label6.Text = "Site";
			// 
			// eSite
			// 
			this.eSite.EditValue = "";
			this.eSite.Location = new System.Drawing.Point(96, 136);
			this.eSite.Name = "eSite";
			this.eSite.Size = new System.Drawing.Size(200, 19);
			this.eSite.TabIndex = 11;
			// 
			// cbActive
			// 
			this.cbActive.Location = new System.Drawing.Point(94, 164);
			this.cbActive.Name = "cbActive";
			this.cbActive.Properties.Caption = "Active";
			this.cbActive.Size = new System.Drawing.Size(104, 19);
			this.cbActive.TabIndex = 12;
			// 
			// ModalResultPanel
			// 
			this.ModalResultPanel.Controls.Add(this.OKBtn);
			this.ModalResultPanel.Controls.Add(this.CancelBtn);
			this.ModalResultPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ModalResultPanel.Location = new System.Drawing.Point(0, 224);
			this.ModalResultPanel.Name = "ModalResultPanel";
			this.ModalResultPanel.Size = new System.Drawing.Size(312, 40);
			this.ModalResultPanel.TabIndex = 2;
			// 
			// OKBtn
			// 
			this.OKBtn.Location = new System.Drawing.Point(144, 8);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 13;
			this.OKBtn.Text = "OK";
			this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(224, 8);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 14;
			this.CancelBtn.Text = "Cancel";
			// 
			// NetworkProperties
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(312, 264);
			this.Controls.Add(this.propertiesPanel);
			this.Controls.Add(this.ModalResultPanel);
			this.Controls.Add(this.HeaderPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NetworkProperties";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Account";
			this.Load += new System.EventHandler(this.NetworkProperties_Load);
			this.HeaderPanel.ResumeLayout(false);
			this.propertiesPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cbNetwork.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eNetworkName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eUserName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ePassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eSite.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbActive.Properties)).EndInit();
			this.ModalResultPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void NetworkProperties_Load(object sender, System.EventArgs e)
		{
			Network network = new Network();
			// The network list shows NAME and keeps NET_ID as the value, and the currency list
			// shows CURRENCYNAME and keeps CURRENCYSYMBOL, so EditValue holds the id and the
			// symbol that are stored.
			ComponentOperations.fillComboBox(cbNetwork, network.getRepositoryNetworkList(), "NAME", "NET_ID", false);
			ComponentOperations.fillComboBox(cbCurrency, new Currency().getCurrencyList(), "CURRENCYNAME", "CURRENCYSYMBOL", false);

			// A new account starts in the reporting currency. It is always stored active, so the
			// Active box is offered only when modifying.
			cbCurrency.EditValue = Settings.defaultCurrency;
			cbActive.Checked = true;
			cbActive.Visible = (rnCode != -1);
			if (rnCode == -1)
				return;

			DataRow account = network.getRegisteredNetwork(rnCode).Rows[0];
			cbNetwork.EditValue = account["NET_ID"].ToString();
			// Tag keeps the network type as loaded, so OK can tell whether it changed.
			cbNetwork.Tag = account["NET_ID"].ToString();
			eNetworkName.Text = account["NETWORKNAME"].ToString();
			eUserName.Text = account["USERNAME"].ToString();
			// The stored password is encrypted with the account's NET_ID. It is shown decrypted
			// (masked), and Tag keeps it so saving can tell whether it was changed.
			ePassword.Text = new AffCrypt(account["NET_ID"].ToString()).Decrypt(account["USERPASSWORD"].ToString());
			ePassword.Tag = ePassword.Text;
			cbCurrency.EditValue = account["CURRENCYSYMBOL"].ToString();
			eSite.Text = account["SITE"].ToString();
			// Only the stored text T checks the box; any other value leaves it unchecked.
			cbActive.Checked = (account["RNACTIVE"].ToString() == "T");
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// The network type picks the reader and the currency the conversion; the name and the
			// user identify the account.
			if (cbNetwork.SelectedIndex < 0 || cbCurrency.SelectedIndex < 0 || eNetworkName.Text.Trim() == string.Empty || eUserName.Text.Trim() == string.Empty)
			{
				MessageBox.Show("Please select the network and the currency, and enter the account name and the user.", "Zalririx", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			Network network = new Network();
			// EditValue holds the selected network's NET_ID, the value column filled on Load.
			string netID = cbNetwork.EditValue.ToString();
			bool saved;
			// An add takes no active flag. For an update, the flag after the password is true when
			// the password text or the network type differs from the loaded one, so editing only
			// the name passes false.
			if (rnCode == -1)
				saved = network.addToRegisteredNetworkList(netID, eNetworkName.Text, eUserName.Text, ePassword.Text, cbCurrency.EditValue.ToString(), eSite.Text);
			else
				// The password is encrypted with the NET_ID, so a changed network type stores it
				// again as well.
				saved = network.updateRegisteredNetwork(rnCode, netID, eNetworkName.Text, eUserName.Text, ePassword.Text,
					(ePassword.Text != ePassword.Tag.ToString()) || (netID != cbNetwork.Tag.ToString()),
					cbCurrency.EditValue.ToString(), eSite.Text, cbActive.Checked);

			// On false the message is shown and the dialog stays open with the entries for another
			// try.
			if (saved)
			{
				this.DialogResult = DialogResult.OK;
				Close();
			}
			else
				MessageBox.Show("The account could not be saved.", "Zalririx", MessageBoxButtons.OK, MessageBoxIcon.Stop);
		}
	}
}
