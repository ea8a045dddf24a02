/*
 * Shows a fixed-size "about" dialog with the application's version and several links. The
 * constructor builds the controls, then replaces the placeholder version text with the version
 * from CommonResource. Each link's click handler passes a fixed web address to Win32.ShellExecute
 * with the "OPEN" verb, and the OK button closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using ZalriRix.Common;

namespace ZalriRix.UI
{
	/// <summary>
	/// Summary description for AboutBox.
	/// </summary>
	public class AboutBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.PictureBox logoBox;
		private System.Windows.Forms.LinkLabel FeaturesLabel;
		private System.Windows.Forms.Label lblVersionHeader;
		private System.Windows.Forms.LinkLabel lblPrivacyPolicy;
		private System.Windows.Forms.Label lblVersion;
		private DevExpress.XtraEditors.SimpleButton btnOK;
		private System.Windows.Forms.Label lblFB1;
		private System.Windows.Forms.LinkLabel lblFB2;
		private System.Windows.Forms.Label lblCopyRight;
		private System.Windows.Forms.LinkLabel lblCurr2;
		private System.Windows.Forms.Label lblCurr1;
		private System.Windows.Forms.Label lblCurr3;
		/// <summary>
		/// Nothing in InitializeComponent assigns this, so it stays null; Dispose checks for that
		/// before disposing it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public AboutBox()
		{
			InitializeComponent();
			// This must run after InitializeComponent, which creates lblVersion and gives it the
			// placeholder text "()". With a version number of 1.2, the label reads "(Free Version,
			// 1.2)".
			lblVersion.Text = "(Free Version, " + CommonResource.ApplicationVersionNo + ")";
		}

		protected override void Dispose( bool disposing )
		{
			// The container is released only on an explicit dispose, but the base form is disposed
			// on every call.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutBox));
			this.lblInfo = new System.Windows.Forms.Label();
			this.logoBox = new System.Windows.Forms.PictureBox();
			this.FeaturesLabel = new System.Windows.Forms.LinkLabel();
			this.lblVersionHeader = new System.Windows.Forms.Label();
			this.lblPrivacyPolicy = new System.Windows.Forms.LinkLabel();
			this.lblVersion = new System.Windows.Forms.Label();
			this.btnOK = new DevExpress.XtraEditors.SimpleButton();
			this.lblFB1 = new System.Windows.Forms.Label();
			this.lblFB2 = new System.Windows.Forms.LinkLabel();
			this.lblCopyRight = new System.Windows.Forms.Label();
			this.lblCurr2 = new System.Windows.Forms.LinkLabel();
			this.lblCurr1 = new System.Windows.Forms.Label();
			this.lblCurr3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblInfo
			// 
			this.lblInfo.AutoSize = true;
			this.lblInfo.BackColor = System.Drawing.Color.Transparent;
			this.lblInfo.Location = new System.Drawing.Point(8, 80);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(291, 16);
			this.lblInfo.TabIndex = 0;
			this.lblInfo.Text = "Automatization Tool For Consolidating Affiliate Revenues";
			// 
			// logoBox
			// 
			this.logoBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.logoBox.Image = ((System.Drawing.Image)(resources.GetObject("logoBox.Image")));
			this.logoBox.Location = new System.Drawing.Point(0, 0);
			this.logoBox.Name = "logoBox";
			this.logoBox.Size = new System.Drawing.Size(306, 72);
			this.logoBox.TabIndex = 1;
			this.logoBox.TabStop = false;
			// 
			// FeaturesLabel
			// 
			this.FeaturesLabel.AutoSize = true;
			this.FeaturesLabel.BackColor = System.Drawing.Color.Transparent;
			this.FeaturesLabel.Location = new System.Drawing.Point(8, 152);
			this.FeaturesLabel.Name = "FeaturesLabel";
			this.FeaturesLabel.Size = new System.Drawing.Size(95, 16);
			this.FeaturesLabel.TabIndex = 2;
			this.FeaturesLabel.TabStop = true;
			this.FeaturesLabel.Text = "Zalririx Features";
			this.FeaturesLabel.VisitedLinkColor = System.Drawing.Color.Blue;
			this.FeaturesLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.FeaturesLabel_LinkClicked);
			// 
			// lblVersionHeader
			// 
			this.lblVersionHeader.AutoSize = true;
			this.lblVersionHeader.BackColor = System.Drawing.Color.Transparent;
			this.lblVersionHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.lblVersionHeader.Location = new System.Drawing.Point(8, 104);
			this.lblVersionHeader.Name = "lblVersionHeader";
			this.lblVersionHeader.Size = new System.Drawing.Size(44, 16);
			this.lblVersionHeader.TabIndex = 3;
			this.lblVersionHeader.Text = "Version";
			// 
			// lblPrivacyPolicy
			// 
			this.lblPrivacyPolicy.AutoSize = true;
			this.lblPrivacyPolicy.BackColor = System.Drawing.Color.Transparent;
			this.lblPrivacyPolicy.Location = new System.Drawing.Point(8, 168);
			this.lblPrivacyPolicy.Name = "lblPrivacyPolicy";
			this.lblPrivacyPolicy.Size = new System.Drawing.Size(75, 16);
			this.lblPrivacyPolicy.TabIndex = 4;
			this.lblPrivacyPolicy.TabStop = true;
			this.lblPrivacyPolicy.Text = "Privacy Policy";
			this.lblPrivacyPolicy.VisitedLinkColor = System.Drawing.Color.Blue;
			this.lblPrivacyPolicy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblPrivacyPolicy_LinkClicked);
			// 
			// lblVersion
			// 
			this.lblVersion.AutoSize = true;
			this.lblVersion.BackColor = System.Drawing.Color.Transparent;
			this.lblVersion.Location = new System.Drawing.Point(64, 104);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(12, 16);
			this.lblVersion.TabIndex = 5;
			this.lblVersion.Text = "()";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(224, 248);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 6;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// lblFB1
			// 
			this.lblFB1.AutoSize = true;
			this.lblFB1.BackColor = System.Drawing.Color.Transparent;
			this.lblFB1.Location = new System.Drawing.Point(8, 200);
			this.lblFB1.Name = "lblFB1";
			this.lblFB1.Size = new System.Drawing.Size(64, 16);
			this.lblFB1.TabIndex = 7;
			this.lblFB1.Text = "Powered by";
			// 
			// lblFB2
			// 
			this.lblFB2.AutoSize = true;
			this.lblFB2.BackColor = System.Drawing.Color.Transparent;
			this.lblFB2.Location = new System.Drawing.Point(72, 200);
			this.lblFB2.Name = "lblFB2";
			this.lblFB2.Size = new System.Drawing.Size(43, 16);
			this.lblFB2.TabIndex = 8;
			this.lblFB2.TabStop = true;
			this.lblFB2.Text = "Firebird";
			this.lblFB2.VisitedLinkColor = System.Drawing.Color.Blue;
			this.lblFB2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblFB2_LinkClicked);
			// 
			// lblCopyRight
			// 
			this.lblCopyRight.AutoSize = true;
			this.lblCopyRight.BackColor = System.Drawing.Color.Transparent;
			this.lblCopyRight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.lblCopyRight.Location = new System.Drawing.Point(8, 120);
			this.lblCopyRight.Name = "lblCopyRight";
			this.lblCopyRight.Size = new System.Drawing.Size(166, 17);
			this.lblCopyRight.TabIndex = 9;
			this.lblCopyRight.Text = "Copyright (©) 2006 - ZalriRix";
			// 
			// lblCurr2
			// 
			this.lblCurr2.AutoSize = true;
			this.lblCurr2.BackColor = System.Drawing.Color.Transparent;
			this.lblCurr2.Location = new System.Drawing.Point(160, 224);
			this.lblCurr2.Name = "lblCurr2";
			this.lblCurr2.Size = new System.Drawing.Size(88, 16);
			this.lblCurr2.TabIndex = 11;
			this.lblCurr2.TabStop = true;
			this.lblCurr2.Text = "Bank Of Canada";
			this.lblCurr2.VisitedLinkColor = System.Drawing.Color.Blue;
			this.lblCurr2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblCurr2_LinkClicked);
			// 
			// lblCurr1
			// 
			this.lblCurr1.AutoSize = true;
			this.lblCurr1.BackColor = System.Drawing.Color.Transparent;
			this.lblCurr1.Location = new System.Drawing.Point(8, 224);
			this.lblCurr1.Name = "lblCurr1";
			this.lblCurr1.Size = new System.Drawing.Size(153, 16);
			this.lblCurr1.TabIndex = 10;
			this.lblCurr1.Text = "For the currency conversions ";
			// 
			// lblCurr3
			// 
			this.lblCurr3.AutoSize = true;
			this.lblCurr3.BackColor = System.Drawing.Color.Transparent;
			this.lblCurr3.Location = new System.Drawing.Point(8, 240);
			this.lblCurr3.Name = "lblCurr3";
			this.lblCurr3.Size = new System.Drawing.Size(68, 16);
			this.lblCurr3.TabIndex = 12;
			this.lblCurr3.Text = "data is used.";
			// 
			// AboutBox
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(306, 280);
			this.Controls.Add(this.lblCurr3);
			this.Controls.Add(this.lblCurr2);
			this.Controls.Add(this.lblCurr1);
			this.Controls.Add(this.lblCopyRight);
			this.Controls.Add(this.lblFB2);
			this.Controls.Add(this.lblFB1);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.lblPrivacyPolicy);
			this.Controls.Add(this.lblVersionHeader);
			this.Controls.Add(this.FeaturesLabel);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.logoBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About Zalririx";
			this.ResumeLayout(false);

		}

		private void FeaturesLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Win32.ShellExecute(0, "OPEN", "http://www.product-site.example/features.htm", 
								string.Empty, string.Empty, 
								1);
		}

		private void lblPrivacyPolicy_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Win32.ShellExecute(0, "OPEN", "http://www.product-site.example/privacy_policy.htm", 
								string.Empty, string.Empty, 
								1);
		}

		private void lblFB2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Win32.ShellExecute(0, "OPEN", "http://www.dotnetfirebird.org", 
								string.Empty, string.Empty, 
								1);		
		}

		private void lblCurr2_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Win32.ShellExecute(0, "OPEN", "http://www.bankofcanada.ca/en/index.html", 
								string.Empty, string.Empty, 
								1);				
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
