/*
 * A tabbed options dialog that copies stored Settings into its controls and writes them back on
 * OK. Settings_Load puts each loaded value in the control and also in its Tag. SaveSettings then
 * writes most values only when the control's text differs from that Tag. Currency and notification
 * settings are handled separately, and the Test button saves and reloads before it sends. The
 * password tab writes Settings at once through its own buttons, not through OK. Load calls the
 * enable handlers itself, so dependent controls match the loaded values whether or not setting
 * Checked raised a change event.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.UI.UICClass;
using ZalriRix.DBController;
using ZalriRix.Common;

namespace ZalriRix.UI
{
	public class OptionsForm : System.Windows.Forms.Form
	{
		
		
		#region Class Code
		public OptionsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// InitializeComponent never assigns components, so it stays null and only the base
			// disposal runs.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}
		#endregion
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support -- do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.ModalResultPanel = new System.Windows.Forms.Panel();
            this.CancelBtn = new DevExpress.XtraEditors.SimpleButton();
            this.OKBtn = new DevExpress.XtraEditors.SimpleButton();
            this.TCSettings = new System.Windows.Forms.TabControl();
            this.PageCurrency = new System.Windows.Forms.TabPage();
            this.label10 = new System.Windows.Forms.Label();
            this.cbCurrency = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.currencyLabel = new System.Windows.Forms.Label();
            this.currencyDescLabel = new System.Windows.Forms.Label();
            this.PageDataRetrival = new System.Windows.Forms.TabPage();
            this.cbDataRetrieveFrequency = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.label17 = new System.Windows.Forms.Label();
            this.PageMailSettings = new System.Windows.Forms.TabPage();
            this.mailSettingsPanel = new System.Windows.Forms.Panel();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.cbHour = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.btnTest = new DevExpress.XtraEditors.SimpleButton();
            this.label5 = new System.Windows.Forms.Label();
            this.eSMTPPort = new DevExpress.XtraEditors.TextEdit();
            this.label4 = new System.Windows.Forms.Label();
            this.ePassword = new DevExpress.XtraEditors.TextEdit();
            this.cbMailerRequiresSMTPAuthentication = new DevExpress.XtraEditors.CheckEdit();
            this.cbMailerUsesSSL = new DevExpress.XtraEditors.CheckEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.eMailFromAddress = new DevExpress.XtraEditors.TextEdit();
            this.label2 = new System.Windows.Forms.Label();
            this.eSMTPServer = new DevExpress.XtraEditors.TextEdit();
            this.cbActivateMailer = new DevExpress.XtraEditors.CheckEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.PagePasword = new System.Windows.Forms.TabPage();
            this.passwordDisablePanel = new System.Windows.Forms.Panel();
            this.btnDisablePassword = new DevExpress.XtraEditors.SimpleButton();
            this.label12 = new System.Windows.Forms.Label();
            this.passwordEnablePanel = new System.Windows.Forms.Panel();
            this.cbAutoLockApplication = new DevExpress.XtraEditors.CheckEdit();
            this.btnEnablePassword = new DevExpress.XtraEditors.SimpleButton();
            this.label9 = new System.Windows.Forms.Label();
            this.eUserPassword2 = new DevExpress.XtraEditors.TextEdit();
            this.label8 = new System.Windows.Forms.Label();
            this.eUserPassword1 = new DevExpress.XtraEditors.TextEdit();
            this.passwordLabel = new System.Windows.Forms.Label();
            this.passwordDescriptionPanel = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.PageNotification = new System.Windows.Forms.TabPage();
            this.cbRevenueNotification = new DevExpress.XtraEditors.CheckEdit();
            this.NotificationDecriptionLabel = new System.Windows.Forms.Label();
            this.rgNotification = new DevExpress.XtraEditors.RadioGroup();
            this.PageUpdate = new System.Windows.Forms.TabPage();
            this.label16 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.cbAutoUpdate = new DevExpress.XtraEditors.CheckEdit();
            this.cbNewsAndUpdates = new DevExpress.XtraEditors.CheckEdit();
            this.ModalResultPanel.SuspendLayout();
            this.TCSettings.SuspendLayout();
            this.PageCurrency.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).BeginInit();
            this.PageDataRetrival.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbDataRetrieveFrequency.Properties)).BeginInit();
            this.PageMailSettings.SuspendLayout();
            this.mailSettingsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbHour.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eSMTPPort.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ePassword.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMailerRequiresSMTPAuthentication.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMailerUsesSSL.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eMailFromAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eSMTPServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbActivateMailer.Properties)).BeginInit();
            this.PagePasword.SuspendLayout();
            this.passwordDisablePanel.SuspendLayout();
            this.passwordEnablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbAutoLockApplication.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eUserPassword2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.eUserPassword1.Properties)).BeginInit();
            this.passwordDescriptionPanel.SuspendLayout();
            this.PageNotification.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbRevenueNotification.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgNotification.Properties)).BeginInit();
            this.PageUpdate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbAutoUpdate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbNewsAndUpdates.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // ModalResultPanel
            // 
            this.ModalResultPanel.Controls.Add(this.CancelBtn);
            this.ModalResultPanel.Controls.Add(this.OKBtn);
            this.ModalResultPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ModalResultPanel.Location = new System.Drawing.Point(0, 336);
            this.ModalResultPanel.Name = "ModalResultPanel";
            this.ModalResultPanel.Size = new System.Drawing.Size(346, 40);
            this.ModalResultPanel.TabIndex = 0;
            // 
            // CancelBtn
            // 
            this.CancelBtn.Location = new System.Drawing.Point(256, 8);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.TabIndex = 10;
            this.CancelBtn.Text = "Cancel";
            this.CancelBtn.Click += new System.EventHandler(this.CancelBtn_Click);
            // 
            // OKBtn
            // 
            this.OKBtn.Location = new System.Drawing.Point(176, 8);
            this.OKBtn.Name = "OKBtn";
            this.OKBtn.TabIndex = 9;
            this.OKBtn.Text = "OK";
            this.OKBtn.Click += new System.EventHandler(this.OKBtn_Click);
            // 
            // TCSettings
            // 
            this.TCSettings.Controls.Add(this.PageCurrency);
            this.TCSettings.Controls.Add(this.PageDataRetrival);
            this.TCSettings.Controls.Add(this.PageMailSettings);
            this.TCSettings.Controls.Add(this.PagePasword);
            this.TCSettings.Controls.Add(this.PageNotification);
            this.TCSettings.Controls.Add(this.PageUpdate);
            this.TCSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TCSettings.Location = new System.Drawing.Point(0, 0);
            // Mono lays a multiline strip out on one row and cuts its last tab off; a single row
            // gets scroll buttons.
            this.TCSettings.Multiline = false;
            this.TCSettings.Name = "TCSettings";
            this.TCSettings.SelectedIndex = 0;
            this.TCSettings.Size = new System.Drawing.Size(346, 336);
            this.TCSettings.TabIndex = 1;
            this.TCSettings.SelectedIndexChanged += new System.EventHandler(this.TCSettings_SelectedIndexChanged);
            // 
            // PageCurrency
            // 
            this.PageCurrency.Controls.Add(this.label10);
            this.PageCurrency.Controls.Add(this.cbCurrency);
            this.PageCurrency.Controls.Add(this.currencyLabel);
            this.PageCurrency.Controls.Add(this.currencyDescLabel);
            this.PageCurrency.Location = new System.Drawing.Point(4, 40);
            this.PageCurrency.Name = "PageCurrency";
            this.PageCurrency.Size = new System.Drawing.Size(338, 292);
            this.PageCurrency.TabIndex = 0;
            this.PageCurrency.Text = "Currency";
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
            this.label10.Location = new System.Drawing.Point(80, 96);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(216, 56);
            this.label10.TabIndex = 142;
            this.label10.Text = "Changing currency will reset your commision data collected upto today.";
            // 
            // cbCurrency
            // 
            this.cbCurrency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.cbCurrency.EditValue = "imageComboBoxEdit1";
            this.cbCurrency.Location = new System.Drawing.Point(80, 72);
            this.cbCurrency.Name = "cbCurrency";
            this.cbCurrency.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.cbCurrency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																											   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});

            this.cbCurrency.Size = new System.Drawing.Size(146, 21);
            this.cbCurrency.TabIndex = 141;
            this.cbCurrency.Tag = "";
            // 
            // currencyLabel
            // 
            this.currencyLabel.AutoSize = true;
            this.currencyLabel.Location = new System.Drawing.Point(24, 75);
            this.currencyLabel.Name = "currencyLabel";
            this.currencyLabel.Size = new System.Drawing.Size(50, 16);
            this.currencyLabel.TabIndex = 1;
            this.currencyLabel.Text = "Currency";
            // 
            // currencyDescLabel
            // 
            this.currencyDescLabel.Location = new System.Drawing.Point(8, 16);
            this.currencyDescLabel.Name = "currencyDescLabel";
            this.currencyDescLabel.Size = new System.Drawing.Size(312, 48);
            this.currencyDescLabel.TabIndex = 0;
            this.currencyDescLabel.Text = @"Select currency you want to see reports. Once you have selected currency you cannot change unless you clear all previously fetched value. ";
            // 
            // PageDataRetrival
            // 
            this.PageDataRetrival.Controls.Add(this.cbDataRetrieveFrequency);
            this.PageDataRetrival.Controls.Add(this.label17);
            this.PageDataRetrival.Location = new System.Drawing.Point(4, 40);
            this.PageDataRetrival.Name = "PageDataRetrival";
            this.PageDataRetrival.Size = new System.Drawing.Size(338, 292);
            this.PageDataRetrival.TabIndex = 5;
            this.PageDataRetrival.Text = "Data Retrival";
            // 
            // cbDataRetrieveFrequency
            // 
            this.cbDataRetrieveFrequency.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.cbDataRetrieveFrequency.EditValue = "";
            this.cbDataRetrieveFrequency.Location = new System.Drawing.Point(214, 13);
            this.cbDataRetrieveFrequency.Name = "cbDataRetrieveFrequency";
            this.cbDataRetrieveFrequency.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.cbDataRetrieveFrequency.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																															new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbDataRetrieveFrequency.Properties.Items.AddRange(new object[] {
																					new DevExpress.XtraEditors.Controls.ImageComboBoxItem("15 Minutes", 15, -1),
																					new DevExpress.XtraEditors.Controls.ImageComboBoxItem("20 Minutes", 20, -1),
																					new DevExpress.XtraEditors.Controls.ImageComboBoxItem("30 Minutes", 30, -1),
																					new DevExpress.XtraEditors.Controls.ImageComboBoxItem("45 Minutes", 45, -1),
																					new DevExpress.XtraEditors.Controls.ImageComboBoxItem("hour", 60, -1),
																					new DevExpress.XtraEditors.Controls.ImageComboBoxItem("1.5 hour", 90, -1),
																					new DevExpress.XtraEditors.Controls.ImageComboBoxItem("2 hour", 120, -1),
																					new DevExpress.XtraEditors.Controls.ImageComboBoxItem("3 hour", 180, -1),
																					new DevExpress.XtraEditors.Controls.ImageComboBoxItem("4 hour", 240, -1),
																					new DevExpress.XtraEditors.Controls.ImageComboBoxItem("6 hour", 360, -1),
																					new DevExpress.XtraEditors.Controls.ImageComboBoxItem("12 hour", 720, -1),
																					new DevExpress.XtraEditors.Controls.ImageComboBoxItem("day", 1440, -1)});
            this.cbDataRetrieveFrequency.Size = new System.Drawing.Size(90, 21);
            this.cbDataRetrieveFrequency.TabIndex = 8;
            this.cbDataRetrieveFrequency.Tag = "";
            // 
            // label17
            // 
            this.label17.Location = new System.Drawing.Point(8, 16);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(216, 23);
            this.label17.TabIndex = 0;
            this.label17.Text = "Retrieve data from network(s) at each";
            // 
            // PageMailSettings
            // 
            this.PageMailSettings.Controls.Add(this.mailSettingsPanel);
            this.PageMailSettings.Controls.Add(this.label1);
            this.PageMailSettings.Controls.Add(this.cbActivateMailer);
            this.PageMailSettings.Location = new System.Drawing.Point(4, 40);
            this.PageMailSettings.Name = "PageMailSettings";
            this.PageMailSettings.Size = new System.Drawing.Size(338, 292);
            this.PageMailSettings.TabIndex = 1;
            this.PageMailSettings.Text = "Mail Settings";
            // 
            // mailSettingsPanel
            // 
            this.mailSettingsPanel.Controls.Add(this.label15);
            this.mailSettingsPanel.Controls.Add(this.label14);
            this.mailSettingsPanel.Controls.Add(this.label13);
            this.mailSettingsPanel.Controls.Add(this.label11);
            this.mailSettingsPanel.Controls.Add(this.cbHour);
            this.mailSettingsPanel.Controls.Add(this.btnTest);
            this.mailSettingsPanel.Controls.Add(this.label5);
            this.mailSettingsPanel.Controls.Add(this.eSMTPPort);
            this.mailSettingsPanel.Controls.Add(this.label4);
            this.mailSettingsPanel.Controls.Add(this.ePassword);
            this.mailSettingsPanel.Controls.Add(this.cbMailerRequiresSMTPAuthentication);
            this.mailSettingsPanel.Controls.Add(this.cbMailerUsesSSL);
            this.mailSettingsPanel.Controls.Add(this.label3);
            this.mailSettingsPanel.Controls.Add(this.eMailFromAddress);
            this.mailSettingsPanel.Controls.Add(this.label2);
            this.mailSettingsPanel.Controls.Add(this.eSMTPServer);
            this.mailSettingsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mailSettingsPanel.Location = new System.Drawing.Point(0, 76);
            this.mailSettingsPanel.Name = "mailSettingsPanel";
            this.mailSettingsPanel.Size = new System.Drawing.Size(338, 216);
            this.mailSettingsPanel.TabIndex = 2;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
            this.label15.Location = new System.Drawing.Point(224, 56);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(113, 16);
            this.label15.TabIndex = 146;
            this.label15.Text = "(name@domain.com)";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
            this.label14.Location = new System.Drawing.Point(136, 32);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(165, 16);
            this.label14.TabIndex = 145;
            this.label14.Text = "(default is 25 for many domains)";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
            this.label13.Location = new System.Drawing.Point(224, 8);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(98, 16);
            this.label13.TabIndex = 144;
            this.label13.Text = "(mail.domain.com)";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(8, 160);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(68, 16);
            this.label11.TabIndex = 143;
            this.label11.Text = "Send Mail At";
            // 
            // cbHour
            // 
            this.cbHour.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
            this.cbHour.EditValue = "";
            this.cbHour.Location = new System.Drawing.Point(88, 160);
            this.cbHour.Name = "cbHour";
            this.cbHour.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Flat;
            this.cbHour.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
																										   new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbHour.Properties.Items.AddRange(new object[] {
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("00:00", 0, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("01:00", 1, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("02:00", 2, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("03:00", 3, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("04:00", 4, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("05:00", 5, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("06:00", 6, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("07:00", 7, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("08:00", 8, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("09:00", 9, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("10:00", 10, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("11:00", 11, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("12:00", 12, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("13:00", 13, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("14:00", 14, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("15:00", 15, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("16:00", 16, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("17:00", 17, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("18:00", 18, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("19:00", 19, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("20:00", 20, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("21:00", 21, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("22:00", 22, -1),
																   new DevExpress.XtraEditors.Controls.ImageComboBoxItem("23:00", 23, -1)});
            this.cbHour.Size = new System.Drawing.Size(58, 21);
            this.cbHour.TabIndex = 7;
            this.cbHour.Tag = "";
            // 
            // btnTest
            // 
            this.btnTest.Location = new System.Drawing.Point(248, 184);
            this.btnTest.Name = "btnTest";
            this.btnTest.TabIndex = 8;
            this.btnTest.Text = "Test";
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(8, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(25, 16);
            this.label5.TabIndex = 9;
            this.label5.Text = "Port";
            // 
            // eSMTPPort
            // 
            this.eSMTPPort.EditValue = "";
            this.eSMTPPort.Location = new System.Drawing.Point(88, 32);
            this.eSMTPPort.Name = "eSMTPPort";
            this.eSMTPPort.Size = new System.Drawing.Size(40, 19);
            this.eSMTPPort.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 16);
            this.label4.TabIndex = 7;
            this.label4.Text = "Password";
            // 
            // ePassword
            // 
            this.ePassword.EditValue = "";
            this.ePassword.Location = new System.Drawing.Point(88, 80);
            this.ePassword.Name = "ePassword";
            this.ePassword.Properties.PasswordChar = '*';
            this.ePassword.Size = new System.Drawing.Size(136, 19);
            this.ePassword.TabIndex = 4;
            // 
            // cbMailerRequiresSMTPAuthentication
            // 
            this.cbMailerRequiresSMTPAuthentication.Location = new System.Drawing.Point(8, 128);
            this.cbMailerRequiresSMTPAuthentication.Name = "cbMailerRequiresSMTPAuthentication";
            this.cbMailerRequiresSMTPAuthentication.Properties.Caption = "SMTP Requires Authentication";
            this.cbMailerRequiresSMTPAuthentication.Size = new System.Drawing.Size(224, 19);
            this.cbMailerRequiresSMTPAuthentication.TabIndex = 6;
            this.cbMailerRequiresSMTPAuthentication.CheckedChanged += new System.EventHandler(this.cbMailerRequiresSMTPAuthentication_CheckedChanged);
            // 
            // cbMailerUsesSSL
            // 
            this.cbMailerUsesSSL.Location = new System.Drawing.Point(8, 104);
            this.cbMailerUsesSSL.Name = "cbMailerUsesSSL";
            this.cbMailerUsesSSL.Properties.Caption = "Server Uses Encyrpted Connection(SSL)";
            this.cbMailerUsesSSL.Size = new System.Drawing.Size(240, 19);
            this.cbMailerUsesSSL.TabIndex = 5;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(46, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "Address";
            // 
            // eMailFromAddress
            // 
            this.eMailFromAddress.EditValue = "";
            this.eMailFromAddress.Location = new System.Drawing.Point(88, 56);
            this.eMailFromAddress.Name = "eMailFromAddress";
            this.eMailFromAddress.Size = new System.Drawing.Size(136, 19);
            this.eMailFromAddress.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "SMTP Server";
            // 
            // eSMTPServer
            // 
            this.eSMTPServer.EditValue = "";
            this.eSMTPServer.Location = new System.Drawing.Point(88, 8);
            this.eSMTPServer.Name = "eSMTPServer";
            this.eSMTPServer.Size = new System.Drawing.Size(136, 19);
            this.eSMTPServer.TabIndex = 1;
            // 
            // cbActivateMailer
            // 
            this.cbActivateMailer.Location = new System.Drawing.Point(8, 56);
            this.cbActivateMailer.Name = "cbActivateMailer";
            this.cbActivateMailer.Properties.Caption = "Activate mailer";
            this.cbActivateMailer.Size = new System.Drawing.Size(104, 19);
            this.cbActivateMailer.TabIndex = 0;
            this.cbActivateMailer.CheckedChanged += new System.EventHandler(this.cbActivateMailer_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(312, 32);
            this.label1.TabIndex = 1;
            this.label1.Text = "Zalririx can send mails periodically if you properly set below settings.";
            // 
            // PagePasword
            // 
            this.PagePasword.Controls.Add(this.passwordDisablePanel);
            this.PagePasword.Controls.Add(this.passwordEnablePanel);
            this.PagePasword.Controls.Add(this.passwordDescriptionPanel);
            this.PagePasword.Location = new System.Drawing.Point(4, 40);
            this.PagePasword.Name = "PagePasword";
            this.PagePasword.Size = new System.Drawing.Size(338, 292);
            this.PagePasword.TabIndex = 2;
            this.PagePasword.Text = "Password Protection";
            // 
            // passwordDisablePanel
            // 
            this.passwordDisablePanel.Controls.Add(this.btnDisablePassword);
            this.passwordDisablePanel.Controls.Add(this.label12);
            this.passwordDisablePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.passwordDisablePanel.Location = new System.Drawing.Point(0, 224);
            this.passwordDisablePanel.Name = "passwordDisablePanel";
            this.passwordDisablePanel.Size = new System.Drawing.Size(338, 88);
            this.passwordDisablePanel.TabIndex = 6;
            // 
            // btnDisablePassword
            // 
            this.btnDisablePassword.Location = new System.Drawing.Point(192, 64);
            this.btnDisablePassword.Name = "btnDisablePassword";
            this.btnDisablePassword.Size = new System.Drawing.Size(128, 23);
            this.btnDisablePassword.TabIndex = 12;
            this.btnDisablePassword.Text = "Disable Password";
            this.btnDisablePassword.Click += new System.EventHandler(this.btnDisablePassword_Click);
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(16, 16);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(312, 48);
            this.label12.TabIndex = 4;
            this.label12.Text = "Currently application is  password protected. To disable password click \"Disable" +
				" Password\" button.";
            // 
            // passwordEnablePanel
            // 
            this.passwordEnablePanel.Controls.Add(this.cbAutoLockApplication);
            this.passwordEnablePanel.Controls.Add(this.btnEnablePassword);
            this.passwordEnablePanel.Controls.Add(this.label9);
            this.passwordEnablePanel.Controls.Add(this.eUserPassword2);
            this.passwordEnablePanel.Controls.Add(this.label8);
            this.passwordEnablePanel.Controls.Add(this.eUserPassword1);
            this.passwordEnablePanel.Controls.Add(this.passwordLabel);
            this.passwordEnablePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.passwordEnablePanel.Location = new System.Drawing.Point(0, 64);
            this.passwordEnablePanel.Name = "passwordEnablePanel";
            this.passwordEnablePanel.Size = new System.Drawing.Size(338, 160);
            this.passwordEnablePanel.TabIndex = 3;
            // 
            // cbAutoLockApplication
            // 
            this.cbAutoLockApplication.Location = new System.Drawing.Point(16, 104);
            this.cbAutoLockApplication.Name = "cbAutoLockApplication";
            this.cbAutoLockApplication.Properties.Caption = "Lock Application when minimized.";
            this.cbAutoLockApplication.Size = new System.Drawing.Size(208, 19);
            this.cbAutoLockApplication.TabIndex = 13;
            // 
            // btnEnablePassword
            // 
            this.btnEnablePassword.Location = new System.Drawing.Point(192, 128);
            this.btnEnablePassword.Name = "btnEnablePassword";
            this.btnEnablePassword.Size = new System.Drawing.Size(128, 23);
            this.btnEnablePassword.TabIndex = 12;
            this.btnEnablePassword.Text = "Enable Password";
            this.btnEnablePassword.Click += new System.EventHandler(this.btnEnablePassword_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(16, 80);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(97, 16);
            this.label9.TabIndex = 11;
            this.label9.Text = "Re-type Password";
            // 
            // eUserPassword2
            // 
            this.eUserPassword2.EditValue = "";
            this.eUserPassword2.Location = new System.Drawing.Point(120, 80);
            this.eUserPassword2.Name = "eUserPassword2";
            this.eUserPassword2.Properties.PasswordChar = '*';
            this.eUserPassword2.Size = new System.Drawing.Size(120, 19);
            this.eUserPassword2.TabIndex = 10;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 56);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(54, 16);
            this.label8.TabIndex = 9;
            this.label8.Text = "Password";
            // 
            // eUserPassword1
            // 
            this.eUserPassword1.EditValue = "";
            this.eUserPassword1.Location = new System.Drawing.Point(120, 56);
            this.eUserPassword1.Name = "eUserPassword1";
            this.eUserPassword1.Properties.PasswordChar = '*';
            this.eUserPassword1.Size = new System.Drawing.Size(120, 19);
            this.eUserPassword1.TabIndex = 8;
            // 
            // passwordLabel
            // 
            this.passwordLabel.Location = new System.Drawing.Point(16, 8);
            this.passwordLabel.Name = "passwordLabel";
            this.passwordLabel.Size = new System.Drawing.Size(312, 48);
            this.passwordLabel.TabIndex = 4;
            this.passwordLabel.Text = "Currently application is not password protected. To enable password protection " +
				"select a password and click \"Enable Password\" button.";
            // 
            // passwordDescriptionPanel
            // 
            this.passwordDescriptionPanel.Controls.Add(this.label7);
            this.passwordDescriptionPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.passwordDescriptionPanel.Location = new System.Drawing.Point(0, 0);
            this.passwordDescriptionPanel.Name = "passwordDescriptionPanel";
            this.passwordDescriptionPanel.Size = new System.Drawing.Size(338, 64);
            this.passwordDescriptionPanel.TabIndex = 5;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(8, 16);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(312, 48);
            this.label7.TabIndex = 1;
            this.label7.Text = @"To protect privacy of your data, you may wish to set a user password. This password will be asked whenever you want to access application.";
            // 
            // PageNotification
            // 
            this.PageNotification.Controls.Add(this.cbRevenueNotification);
            this.PageNotification.Controls.Add(this.NotificationDecriptionLabel);
            this.PageNotification.Controls.Add(this.rgNotification);
            this.PageNotification.Location = new System.Drawing.Point(4, 40);
            this.PageNotification.Name = "PageNotification";
            this.PageNotification.Size = new System.Drawing.Size(338, 292);
            this.PageNotification.TabIndex = 3;
            this.PageNotification.Text = "Notification";
            // 
            // cbRevenueNotification
            // 
            this.cbRevenueNotification.Location = new System.Drawing.Point(16, 40);
            this.cbRevenueNotification.Name = "cbRevenueNotification";
            this.cbRevenueNotification.Properties.Caption = "Notify final revenue information";
            this.cbRevenueNotification.Size = new System.Drawing.Size(192, 19);
            this.cbRevenueNotification.TabIndex = 14;
            this.cbRevenueNotification.CheckedChanged += new System.EventHandler(this.cbRevenueNotification_CheckedChanged);
            // 
            // NotificationDecriptionLabel
            // 
            this.NotificationDecriptionLabel.Location = new System.Drawing.Point(8, 16);
            this.NotificationDecriptionLabel.Name = "NotificationDecriptionLabel";
            this.NotificationDecriptionLabel.Size = new System.Drawing.Size(312, 16);
            this.NotificationDecriptionLabel.TabIndex = 1;
            this.NotificationDecriptionLabel.Text = "You may set notification window preferences in this window.";
            // 
            // rgNotification
            // 
            this.rgNotification.Location = new System.Drawing.Point(48, 64);
            this.rgNotification.Name = "rgNotification";
            this.rgNotification.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgNotification.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
																													new DevExpress.XtraEditors.Controls.RadioGroupItem(1, "Show Notification whenever revenue is updated"),
																													new DevExpress.XtraEditors.Controls.RadioGroupItem(2, "Show Notification once for each hour")});
            this.rgNotification.Properties.Style = new DevExpress.Utils.ViewStyle("ControlStyle", null, new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162))), "", DevExpress.Utils.StyleOptions.StyleEnabled, true, false, false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Utils.VertAlignment.Center, null, System.Drawing.SystemColors.Control, System.Drawing.SystemColors.WindowText);
            this.rgNotification.Size = new System.Drawing.Size(272, 56);
            this.rgNotification.TabIndex = 0;
            // 
            // PageUpdate
            // 
            this.PageUpdate.Controls.Add(this.label16);
            this.PageUpdate.Controls.Add(this.label6);
            this.PageUpdate.Controls.Add(this.cbAutoUpdate);
            this.PageUpdate.Controls.Add(this.cbNewsAndUpdates);
            this.PageUpdate.Location = new System.Drawing.Point(4, 40);
            this.PageUpdate.Name = "PageUpdate";
            this.PageUpdate.Size = new System.Drawing.Size(338, 292);
            this.PageUpdate.TabIndex = 4;
            this.PageUpdate.Text = "Updates&News";
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(8, 88);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(312, 32);
            this.label16.TabIndex = 19;
            this.label16.Text = "Auto update will periodically check for latest release and update Zalririx if new" +
				"er version exists.";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 8);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(312, 32);
            this.label6.TabIndex = 18;
            this.label6.Text = "If you enable News && Updates notification, you will be informed about the latest" +
				" events.";
            // 
            // cbAutoUpdate
            // 
            this.cbAutoUpdate.Location = new System.Drawing.Point(16, 120);
            this.cbAutoUpdate.Name = "cbAutoUpdate";
            this.cbAutoUpdate.Properties.Caption = "Automatically download and update Zalririx.";
            this.cbAutoUpdate.Size = new System.Drawing.Size(256, 19);
            this.cbAutoUpdate.TabIndex = 17;
            // 
            // cbNewsAndUpdates
            // 
            this.cbNewsAndUpdates.Location = new System.Drawing.Point(16, 40);
            this.cbNewsAndUpdates.Name = "cbNewsAndUpdates";
            this.cbNewsAndUpdates.Properties.Caption = "Enable News && Update notification";
            this.cbNewsAndUpdates.Size = new System.Drawing.Size(208, 19);
            this.cbNewsAndUpdates.TabIndex = 16;
            // 
            // OptionsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(346, 376);
            this.Controls.Add(this.TCSettings);
            this.Controls.Add(this.ModalResultPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.Load += new System.EventHandler(this.Settings_Load);
            this.ModalResultPanel.ResumeLayout(false);
            this.TCSettings.ResumeLayout(false);
            this.PageCurrency.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbCurrency.Properties)).EndInit();
            this.PageDataRetrival.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbDataRetrieveFrequency.Properties)).EndInit();
            this.PageMailSettings.ResumeLayout(false);
            this.mailSettingsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbHour.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eSMTPPort.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ePassword.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMailerRequiresSMTPAuthentication.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbMailerUsesSSL.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eMailFromAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eSMTPServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbActivateMailer.Properties)).EndInit();
            this.PagePasword.ResumeLayout(false);
            this.passwordDisablePanel.ResumeLayout(false);
            this.passwordEnablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbAutoLockApplication.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eUserPassword2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.eUserPassword1.Properties)).EndInit();
            this.passwordDescriptionPanel.ResumeLayout(false);
            this.PageNotification.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbRevenueNotification.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgNotification.Properties)).EndInit();
            this.PageUpdate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbAutoUpdate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbNewsAndUpdates.Properties)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

		#region Class Members
        private Panel ModalResultPanel;
		private DevExpress.XtraEditors.SimpleButton OKBtn;
		private DevExpress.XtraEditors.SimpleButton CancelBtn;
		private System.Windows.Forms.TabControl TCSettings;
		private System.Windows.Forms.TabPage PageCurrency;
		private System.Windows.Forms.TabPage PageMailSettings;
		private DevExpress.XtraEditors.CheckEdit cbActivateMailer;
		private DevExpress.XtraEditors.TextEdit eSMTPServer;
		private DevExpress.XtraEditors.TextEdit eMailFromAddress;
		private DevExpress.XtraEditors.TextEdit ePassword;
		private System.Windows.Forms.Label label5;
		private DevExpress.XtraEditors.TextEdit eSMTPPort;
		private DevExpress.XtraEditors.CheckEdit cbMailerRequiresSMTPAuthentication;
		private System.Windows.Forms.Label label1;
		private DevExpress.XtraEditors.SimpleButton btnTest;
		private System.Windows.Forms.TabPage PagePasword;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.Panel passwordEnablePanel;
		private System.Windows.Forms.Panel passwordDescriptionPanel;
		private System.Windows.Forms.Label label9;
		private DevExpress.XtraEditors.TextEdit eUserPassword2;
		private System.Windows.Forms.Label label8;
		private DevExpress.XtraEditors.TextEdit eUserPassword1;
		private DevExpress.XtraEditors.SimpleButton btnEnablePassword;
		private System.Windows.Forms.Panel passwordDisablePanel;
		private System.Windows.Forms.Label label12;
		private DevExpress.XtraEditors.SimpleButton btnDisablePassword;
		private System.Windows.Forms.TabPage PageNotification;
		private DevExpress.XtraEditors.RadioGroup rgNotification;
		private System.Windows.Forms.Label NotificationDecriptionLabel;
		private DevExpress.XtraEditors.CheckEdit cbRevenueNotification;
		private System.Windows.Forms.Label currencyDescLabel;
		private System.Windows.Forms.Label currencyLabel;
		/// <summary>
		/// EditValue and Tag are compared as strings in SaveSettings, and a difference starts the
		/// currency-change confirmation.
		/// </summary>
		private DevExpress.XtraEditors.ImageComboBoxEdit cbCurrency;
		private System.Windows.Forms.TabPage PageUpdate;
		private DevExpress.XtraEditors.CheckEdit cbNewsAndUpdates;
		private DevExpress.XtraEditors.CheckEdit cbAutoUpdate;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		/// <summary>
		/// Item values are the whole hours 0 to 23, matching the integer stored in
		/// Settings.MailHour.
		/// </summary>
		private DevExpress.XtraEditors.ImageComboBoxEdit cbHour;
		private DevExpress.XtraEditors.CheckEdit cbMailerUsesSSL;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel mailSettingsPanel;
		private DevExpress.XtraEditors.CheckEdit cbAutoLockApplication;
		private System.Windows.Forms.TabPage PageDataRetrival;
		private System.Windows.Forms.Label label17;
		/// <summary>
		/// Item values are minutes, from 15 up to 1440 for "day", and are what
		/// Settings.DataRetrieveFrequency stores.
		/// </summary>
		private DevExpress.XtraEditors.ImageComboBoxEdit cbDataRetrieveFrequency;
		private System.ComponentModel.Container components = null;
		#endregion

		#region EventHandlers
		/// <summary>
		/// Runs on Load and again from btnTest_Click after a save, so every Tag is reset to the
		/// values just stored.
		/// </summary>
		private void Settings_Load(object sender, System.EventArgs e)
		{
			// This sets the tab control's place in the focus order, not which page is selected.
			TCSettings.TabIndex=0;

			// fill currency combobox
			Currency currencyList=new Currency();
			ComponentOperations.fillComboBox(
				cbCurrency,
				currencyList.getCurrencyList(),
				"CURRENCYNAME",
				"CURRENCYSYMBOL" ,
				false);


			// select default item
			cbCurrency.EditValue=Settings.defaultCurrency;
			// Tag keeps the loaded value so SaveSettings can tell an edit from the original, e.g.
			// an unchanged currency gives equal strings and no prompt.
			cbCurrency.Tag=cbCurrency.EditValue;

			// assign settings to controls
			cbActivateMailer.Checked			= Settings.mailerIsActive;
			cbActivateMailer.Tag				= Settings.mailerIsActive;
			// The handler ignores its arguments, so passing nulls is enough to sync the panel's
			// Enabled state.
			this.cbActivateMailer_CheckedChanged(null,null);
			
			eSMTPServer.Text					= Settings.MailSMTPServer;
			eSMTPServer.Tag						= Settings.MailSMTPServer;
			eMailFromAddress.Text				= Settings.MailFromAddress;
			eMailFromAddress.Tag				= Settings.MailFromAddress;
			ePassword.Text						= Settings.MailSenderPassword;
			ePassword.Tag						= Settings.MailSenderPassword;
			// The port is kept as text, so the comparison is textual: "0025" differs from "25" and
			// is saved, parsing to 25.
			eSMTPPort.Text						= Settings.MailSMTPPort.ToString();
			eSMTPPort.Tag						= Settings.MailSMTPPort.ToString();
			
			cbMailerUsesSSL.Checked				= Settings.MailerUsesSSL;
			cbMailerUsesSSL.Tag					= Settings.MailerUsesSSL; 
			cbMailerRequiresSMTPAuthentication.Checked	= Settings.MailerRequiresSMTPAuthentication ;
			cbMailerRequiresSMTPAuthentication.Tag	 = Settings.MailerRequiresSMTPAuthentication;
			cbMailerRequiresSMTPAuthentication_CheckedChanged(null,null);

			cbHour.EditValue					= Settings.MailHour;
			cbHour.Tag							= Settings.MailHour;

			// A state of 0 means notifications are off; any other value is the chosen radio item,
			// 1 or 2. When they are off, the first item is chosen for the box being ticked.
			cbRevenueNotification.Checked		= !(Settings.RevenueNotificationState==RevenueNotificationState.OFF);
			// No Tag is kept for notification state, so SaveSettings writes it on every save.
			rgNotification.EditValue			= Settings.RevenueNotificationState==RevenueNotificationState.OFF ? 1 : Settings.RevenueNotificationState;

			cbNewsAndUpdates.Checked			= Settings.NotifyNewsAndUpdates;
			cbNewsAndUpdates.Tag				= Settings.NotifyNewsAndUpdates;
			cbAutoUpdate.Checked				= Settings.AutoUpdate;
			cbAutoUpdate.Tag					= Settings.AutoUpdate;
		
			
			cbDataRetrieveFrequency.EditValue	= Settings.DataRetrieveFrequency;
			cbDataRetrieveFrequency.Tag			= Settings.DataRetrieveFrequency;
			return;
		}
		/// <summary>
		/// Each block is independent, so declining the currency prompt still lets every later
		/// setting be saved.
		/// </summary>
		private void SaveSettings()
		{
			// currency
			if(cbCurrency.EditValue.ToString()!=cbCurrency.Tag.ToString()) 
			{
				if(MessageBox.Show(
					"Are you sure you want to change currency? This will reset your collected commision data collected upto today. You may not undo this action.",
					"Confirm",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question)==DialogResult.Yes) 
				{
					// The new currency is stored before the table is emptied, and neither happens
					// when the user answers No.
					Settings.defaultCurrency=cbCurrency.EditValue.ToString();

					// truncate table
					NetworkCommision trunc=new NetworkCommision();
					trunc.truncateTable();

				}
				
			}

			// mail settings
			if(cbActivateMailer.Checked!=Convert.ToBoolean(cbActivateMailer.Tag))
				Settings.mailerIsActive=cbActivateMailer.Checked;

			if(cbMailerRequiresSMTPAuthentication.Checked!=Convert.ToBoolean(cbMailerRequiresSMTPAuthentication.Tag))
				Settings.MailerRequiresSMTPAuthentication	 = cbMailerRequiresSMTPAuthentication.Checked;

			if(cbMailerUsesSSL.Checked!=Convert.ToBoolean(cbMailerUsesSSL.Tag))
				Settings.MailerUsesSSL				= cbMailerUsesSSL.Checked; 

			if(eSMTPServer.EditValue.ToString()!=eSMTPServer.Tag.ToString())
				Settings.MailSMTPServer					= eSMTPServer.EditValue.ToString();

			if(eMailFromAddress.EditValue.ToString()!=eMailFromAddress.Tag.ToString())
				Settings.MailFromAddress				= eMailFromAddress.EditValue.ToString();

			// The recipient is copied from the sender address on every save, changed or not.
			Settings.MailToAddress					= Settings.MailFromAddress;

			if(cbHour.EditValue.ToString()!=cbHour.Tag.ToString())
			{
				try
				{
					// Text that is not a whole number makes Convert throw, and hour 17 is stored
					// instead.
					Settings.MailHour					= Convert.ToInt32(cbHour.EditValue.ToString());
				}
				catch
				{
					Settings.MailHour					= 17;
				}
			}
			if(ePassword.EditValue.ToString()!=ePassword.Tag.ToString())
				Settings.MailSenderPassword				= ePassword.EditValue.ToString();

			if(eSMTPPort.EditValue.ToString()!=eSMTPPort.Tag.ToString())
			{
				try
				{
					// "587" is stored as 587, while text such as "abc" throws and port 25 is
					// stored instead.
					Settings.MailSMTPPort					= Convert.ToInt32(eSMTPPort.EditValue.ToString());
				}
				catch
				{
					Settings.MailSMTPPort					= 25;
				}
			}
			// notification settings
			if(!cbRevenueNotification.Checked)
				Settings.RevenueNotificationState=RevenueNotificationState.OFF;
			else
				Settings.RevenueNotificationState=Convert.ToInt32(rgNotification.EditValue.ToString());

			// Re-syncs the radio group's Enabled state, which matters when Test keeps the form
			// open after saving.
			cbRevenueNotification_CheckedChanged(null,null);

			// update settings
			if(cbNewsAndUpdates.Checked!=Convert.ToBoolean(cbNewsAndUpdates.Tag))
				Settings.NotifyNewsAndUpdates=cbNewsAndUpdates.Checked;

			if(cbAutoUpdate.Checked!=Convert.ToBoolean(cbAutoUpdate.Tag))
				Settings.AutoUpdate=cbAutoUpdate.Checked;

			// data retrieval settings
			if(cbDataRetrieveFrequency.EditValue.ToString()!=cbDataRetrieveFrequency.Tag.ToString())
			{
				try
				{
					// A value that fails to parse stores 30 minutes instead.
					Settings.DataRetrieveFrequency=Convert.ToInt32(cbDataRetrieveFrequency.EditValue.ToString());
				}
				catch
				{
					Settings.DataRetrieveFrequency			= 30;
				}
			}
		}
		/// <summary>
		/// Closes without saving, though changes already stored by Test or the password buttons
		/// remain.
		/// </summary>
		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void OKBtn_Click(object sender, System.EventArgs e)
		{
			// The form closes even when the currency prompt was declined, and in that case the old
			// currency stays.
			SaveSettings();
			this.Close();
		}

		private void cbActivateMailer_CheckedChanged(object sender, System.EventArgs e)
		{
			// Disabling the panel also disables every mail field inside it and the Test button.
			mailSettingsPanel.Enabled=cbActivateMailer.Checked;
		}

		private void cbMailerRequiresSMTPAuthentication_CheckedChanged(object sender, System.EventArgs e)
		{
			ePassword.Enabled=cbMailerRequiresSMTPAuthentication.Checked;
		}

		private void btnTest_Click(object sender, System.EventArgs e)
		{
			// Saves first, so the values on screen are stored before the send. A changed currency
			// also asks for confirmation here, and Cancel afterwards does not undo any of it. The
			// stored values and their Tags are loaded again, so OK saves what changes after this.
			SaveSettings();
			Settings_Load(null,null);
			// The whole form is disabled while the send runs, so no other control can be used
			// until the result box has been shown.
			this.Enabled=false;
			btnTest.Text="Please Wait";

			Mailer Mail=new Mailer();
			// SendMail reports success as a bool, and the result picks which message box is shown.
			if(Mail.SendMail("Zalririx Test Mail","<html><body><b>This is a test mail send by Zalririx. </b></body></html>"))
				MessageBox.Show("Test mail send succesfully!","Zalririx",MessageBoxButtons.OK,MessageBoxIcon.Information);
			else
				MessageBox.Show("Error sending test mail!","Zalririx",MessageBoxButtons.OK,MessageBoxIcon.Stop);

			btnTest.Text="Test";
			this.Enabled=true;

		}

		/// <summary>
		/// Exactly one of the two panels is visible, chosen by the stored protection flag, and the
		/// entry fields are cleared each time.
		/// </summary>
		private void RefreshPasswordScreen()
		{
			passwordEnablePanel.Visible			=!Settings.PasswordProtectionIsActive;
			passwordDisablePanel.Visible		=!(passwordEnablePanel.Visible);
			eUserPassword1.Text					= string.Empty;
			eUserPassword2.Text					= string.Empty;
			cbAutoLockApplication.Checked		= false;
		}

		private void btnEnablePassword_Click(object sender, System.EventArgs e)
		{
			// The empty check runs first, so a blank first box warns about a missing password even
			// if the second box has text.
			if(eUserPassword1.Text==string.Empty)
				MessageBox.Show("You must enter a password","Zalririx",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			else if(eUserPassword1.Text!=eUserPassword2.Text)
				MessageBox.Show("Passwords do not match. Please retype.","Zalririx",MessageBoxButtons.OK,MessageBoxIcon.Warning);
			else 
			{
				// Only the Crypt result is stored; btnDisablePassword_Click checks an entry by
				// running Crypt on it and comparing the two results.
				Settings.Password = CommonResource.Crypt(eUserPassword1.Text);
				// The auto-lock choice is saved only here, together with a new password.
				Settings.AutoLockGUI = cbAutoLockApplication.Checked;
				RefreshPasswordScreen();
			}
		}

		private void btnDisablePassword_Click(object sender, System.EventArgs e)
		{
			InputBoxResult Result=InputBox.Show("You must enter current password to disable it.","Password",string.Empty,"Disable",true);
			// Any result other than OK leaves the password unchanged.
			if(Result.ReturnCode == DialogResult.OK)
			{
				if(CommonResource.Crypt(Result.Text) != Settings.Password)
				{
					MessageBox.Show("Password is wrong.","Zalririx",MessageBoxButtons.OK,MessageBoxIcon.Stop);
				}
				else
				{
					// Clearing the stored password is the disable step; the refresh then shows the
					// panels again from the stored flag.
					Settings.Password = string.Empty;
					RefreshPasswordScreen();
				}
			}
		}
		#endregion

		/// <summary>
		/// Load does not call RefreshPasswordScreen, so the panels' visibility is set the first
		/// time this tab is chosen.
		/// </summary>
		private void TCSettings_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(TCSettings.SelectedTab==PagePasword)
				this.RefreshPasswordScreen();
		}

		private void cbRevenueNotification_CheckedChanged(object sender, System.EventArgs e)
		{
			// Keeps the radio group usable only while notifications are ticked.
			rgNotification.Enabled=cbRevenueNotification.Checked;
		}
		
	}
}
