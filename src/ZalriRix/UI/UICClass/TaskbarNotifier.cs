using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.UI.UICClass
{
	/// <summary>
	/// The states a notification goes through: hidden, sliding in, staying, sliding out.
	/// </summary>
	public enum EnumTaskbarState { UnExpanded, Expanding, Expanded, Collapsing }

	/// <summary>
	/// Popup that slides in at the bottom right of the primary screen's working area, stays, then
	/// slides out. It is drawn on a skin bitmap with a close box at the top right, the title in the
	/// title band and the content below it; the content raises ContentClick when ContentClickable.
	/// </summary>
	public class TaskbarNotifier : System.Windows.Forms.Form
	{
		// The slide moves the top edge once every stepInterval milliseconds.
		private const int stepInterval = 10;

		private System.Windows.Forms.Timer notifierTimer;
		private System.ComponentModel.IContainer components;

		private Bitmap skinBitmap;
		private Bitmap closeBitmap;
		private Font titleFont;
		private Rectangle titleRectangle;
		private Rectangle contentRectangle;
		private Rectangle closeRectangle;

		private EnumTaskbarState taskbarState = EnumTaskbarState.UnExpanded;
		private string titleText = string.Empty;
		private string contentText = string.Empty;
		private int showStep, hideStep, timeToStay;
		private bool contentClickable = false;

		public event EventHandler ContentClick;

		public TaskbarNotifier(Bitmap skin, Bitmap closeBox)
		{
			InitializeComponent();
			// Drawn from 32-bit copies: libgdiplus converts an indexed bitmap again on every paint.
			skinBitmap = new Bitmap(skin);
			closeBitmap = new Bitmap(closeBox);
			this.BackgroundImage = skinBitmap;
			this.ClientSize = skin.Size;
			titleFont = new Font(this.Font, FontStyle.Bold);
			// The title band is the top 22 pixels of the skin; the close box sits at its right.
			closeRectangle = new Rectangle(skin.Width - closeBox.Width - 5, 5, closeBox.Width, closeBox.Height);
			titleRectangle = new Rectangle(8, 4, closeRectangle.Left - 12, 16);
			contentRectangle = new Rectangle(8, 28, skin.Width - 16, skin.Height - 36);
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
			this.components = new System.ComponentModel.Container();
			this.notifierTimer = new System.Windows.Forms.Timer(this.components);
			// 
			// notifierTimer
			// 
			this.notifierTimer.Tick += new System.EventHandler(this.notifierTimer_Tick);
			// 
			// TaskbarNotifier
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "TaskbarNotifier";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.TopMost = true;
		}
		#endregion

		public EnumTaskbarState TaskbarState
		{
			get { return taskbarState; }
		}

		public bool ContentClickable
		{
			get { return contentClickable; }
			set { contentClickable = value; }
		}

		/// <summary>
		/// The three times are in milliseconds: sliding in, staying, sliding out.
		/// </summary>
		public void Show(string title, string content, int timeToShow, int timeToStay, int timeToHide)
		{
			titleText = title;
			contentText = content;
			this.timeToStay = Math.Max(1, timeToStay);
			showStep = Math.Max(1, skinBitmap.Height * stepInterval / Math.Max(stepInterval, timeToShow));
			hideStep = Math.Max(1, skinBitmap.Height * stepInterval / Math.Max(stepInterval, timeToHide));

			taskbarState = EnumTaskbarState.Expanding;
			setVisibleHeight(1);
			base.Show();
			Invalidate();
			notifierTimer.Interval = stepInterval;
			notifierTimer.Start();
		}

		/// <summary>
		/// Only the top visibleHeight pixels of the skin show, with the bottom edge on the bottom of
		/// the working area.
		/// </summary>
		private void setVisibleHeight(int visibleHeight)
		{
			Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;
			SetBounds(workingArea.Right - skinBitmap.Width - 8, workingArea.Bottom - visibleHeight, skinBitmap.Width, visibleHeight);
		}

		private void hideNotifier()
		{
			notifierTimer.Stop();
			taskbarState = EnumTaskbarState.UnExpanded;
			base.Hide();
		}

		private void notifierTimer_Tick(object sender, EventArgs e)
		{
			switch (taskbarState)
			{
				case EnumTaskbarState.Expanding:
					if (Height + showStep < skinBitmap.Height)
						setVisibleHeight(Height + showStep);
					else
					{
						setVisibleHeight(skinBitmap.Height);
						taskbarState = EnumTaskbarState.Expanded;
						notifierTimer.Interval = timeToStay;
					}
					break;
				case EnumTaskbarState.Expanded:
					taskbarState = EnumTaskbarState.Collapsing;
					notifierTimer.Interval = stepInterval;
					break;
				case EnumTaskbarState.Collapsing:
					if (Height - hideStep > 0)
						setVisibleHeight(Height - hideStep);
					else
						hideNotifier();
					break;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawImage(closeBitmap, closeRectangle);
			StringFormat format = new StringFormat();
			format.Trimming = StringTrimming.EllipsisCharacter;
			e.Graphics.DrawString(titleText, titleFont, Brushes.White, titleRectangle, format);
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			// Clickable content is blue, like a link.
			e.Graphics.DrawString(contentText, this.Font, contentClickable ? Brushes.Blue : Brushes.Black, contentRectangle, format);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (closeRectangle.Contains(e.X, e.Y))
				hideNotifier();
			else if (contentClickable && contentRectangle.Contains(e.X, e.Y) && ContentClick != null)
				ContentClick(this, EventArgs.Empty);
		}
	}
}
