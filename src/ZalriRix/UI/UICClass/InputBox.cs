using System;
using System.Windows.Forms;

namespace ZalriRix.UI.UICClass
{
	/// <summary>
	/// Small modal prompt asking for one line of text (masked for a password). Show returns the
	/// button that closed it and the text typed.
	/// </summary>
	public class InputBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label PromptLabel;
		private DevExpress.XtraEditors.TextEdit eText;
		private DevExpress.XtraEditors.SimpleButton OKBtn;
		private DevExpress.XtraEditors.SimpleButton CancelBtn;
		private System.ComponentModel.Container components = null;

		private InputBox()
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
			this.PromptLabel = new System.Windows.Forms.Label();
			this.eText = new DevExpress.XtraEditors.TextEdit();
			this.OKBtn = new DevExpress.XtraEditors.SimpleButton();
			this.CancelBtn = new DevExpress.XtraEditors.SimpleButton();
			((System.ComponentModel.ISupportInitialize)(this.eText.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// PromptLabel
			// 
			this.PromptLabel.Location = new System.Drawing.Point(8, 8);
			this.PromptLabel.Name = "PromptLabel";
			this.PromptLabel.Size = new System.Drawing.Size(304, 32);
			this.PromptLabel.TabIndex = 0;
			// 
			// eText
			// 
			this.eText.EditValue = "";
			this.eText.Location = new System.Drawing.Point(8, 44);
			this.eText.Name = "eText";
			this.eText.Size = new System.Drawing.Size(304, 19);
			this.eText.TabIndex = 1;
			// 
			// OKBtn
			// 
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.Location = new System.Drawing.Point(156, 76);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.TabIndex = 2;
			this.OKBtn.Text = "OK";
			// 
			// CancelBtn
			// 
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.Location = new System.Drawing.Point(237, 76);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.TabIndex = 3;
			this.CancelBtn.Text = "Cancel";
			// 
			// InputBox
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(320, 108);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OKBtn);
			this.Controls.Add(this.eText);
			this.Controls.Add(this.PromptLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InputBox";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.eText.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		public static InputBoxResult Show(string prompt, string title, string defaultText, string buttonText)
		{
			return Show(prompt, title, defaultText, buttonText, false);
		}

		/// <summary>
		/// buttonText is the OK button's caption. Text is returned whichever button closed the box.
		/// </summary>
		public static InputBoxResult Show(string prompt, string title, string defaultText, string buttonText, bool password)
		{
			InputBoxResult result = new InputBoxResult();
			using (InputBox box = new InputBox())
			{
				box.Text = title;
				box.PromptLabel.Text = prompt;
				box.eText.Text = defaultText;
				box.OKBtn.Text = buttonText;
				if (password)
					box.eText.Properties.PasswordChar = '*';
				// Given no owner, Mono makes the active window the owner and activates it when the
				// box closes: a window manager then shows the main form even while it is hidden.
				result.ReturnCode = box.ShowDialog(new NativeWindow());
				result.Text = box.eText.Text;
			}
			return result;
		}
	}
}
