using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZalriRix.UI.UICClass
{
	/// <summary>
	/// Fixed 24-pixel header strip; its colour and height are set once here.
	/// </summary>
	public class HeaderPanel : System.Windows.Forms.Panel{
		public HeaderPanel()
		{
			this.BackColor = Color.FromArgb(249,169,0);
			this.Height =24;
		}
	}

	public class InputBoxResult
	{
	    // holds the return value from the Show() method.
		public DialogResult ReturnCode;
        // holds the text from the TextBox control.
		public string Text;
	}
}
