/*
 * Names three icon states as an enum valued zero through two.
 */
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace ZalriRix.UI.UICClass
{
	public enum statusIcon
	{
		application_main,
		activity_exists,
		activity_idle
	}
}
