using System;
using System.Diagnostics;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace ZalriRix.Common
{
	/// <summary>
	/// The Windows API calls the application makes, done with calls that also work under Mono:
	/// windows of this process get their messages through their WindowTarget, and the windows of
	/// another process are found and reached through the X server the forms are shown on.
	/// </summary>
	public class Win32
	{
		public const int WM_USER = 0x0400;
		public const int WM_QUERYENDSESSION = 0x0011;

		/// <summary>
		/// Returns the handle of the top-level window with the given class and title, 0 if none.
		/// </summary>
		public static int FindWindow(string lpClassName, string lpWindowName)
		{
			IntPtr display = OpenDisplay();
			if (display == IntPtr.Zero)
				return 0;
			try
			{
				return (int)FindWindow(display, XDefaultRootWindow(display), lpClassName, lpWindowName);
			}
			finally
			{
				XCloseDisplay(display);
			}
		}

		/// <summary>
		/// Delivers the message to the window's WndProc and returns its result. A window of another
		/// process gets the message posted through the X server.
		/// </summary>
		public static int SendMessage(int hWnd, uint Msg, int wParam, int lParam)
		{
			Control control = Control.FromHandle(new IntPtr(hWnd));
			if (control != null)
			{
				Message message = Message.Create(control.Handle, (int)Msg, new IntPtr(wParam), new IntPtr(lParam));
				control.WindowTarget.OnMessage(ref message);
				return (int)message.Result;
			}
			IntPtr display = OpenDisplay();
			if (display == IntPtr.Zero)
				return 0;
			XClientMessageEvent post = new XClientMessageEvent();
			post.type = 33; // ClientMessage
			post.display = display;
			post.window = new IntPtr(hWnd);
			post.message_type = XInternAtom(display, "_SWF_PostMessageAtom", false);
			post.format = 32;
			post.hwnd = new IntPtr(hWnd);
			post.msg = new IntPtr(Msg);
			post.wParam = new IntPtr(wParam);
			post.lParam = new IntPtr(lParam);
			XSendEvent(display, post.window, false, IntPtr.Zero, ref post);
			XCloseDisplay(display);
			return 0;
		}

		public static int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount)
		{
			string className = ClassOf(hWnd);
			lpClassName.Length = 0;
			lpClassName.Append(className.Length < nMaxCount ? className : className.Substring(0, nMaxCount - 1));
			return lpClassName.Length;
		}

		/// <summary>
		/// Opens a file or a web address with the program the desktop associates with it; returns
		/// a value above 32 on success, as the Windows call does.
		/// </summary>
		public static int ShellExecute(int hwnd, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd)
		{
			try
			{
				// Mono's shell execute only runs programs: a document or a web address fails with
				// "Cannot find the specified file". The desktop's opener is started with it instead,
				// and a path the program joined with backslashes is given with the system's separators.
				ProcessStartInfo startInfo = new ProcessStartInfo("xdg-open", "\"" + lpFile.Replace('\\', Path.DirectorySeparatorChar) + "\" " + lpParameters);
				startInfo.UseShellExecute = false;
				if (lpDirectory != null && lpDirectory.Length > 0)
					startInfo.WorkingDirectory = lpDirectory;
				Process.Start(startInfo);
				return 33;
			}
			catch (Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// True when a network interface other than the loopback is up.
		/// </summary>
		public static bool InternetConnectionExists()
		{
			return NetworkInterface.GetIsNetworkAvailable();
		}

		#region X server calls
		private static string ClassOf(IntPtr hWnd)
		{
			IntPtr display = OpenDisplay();
			if (display == IntPtr.Zero)
				return string.Empty;
			string className = ClassOf(display, hWnd);
			XCloseDisplay(display);
			return className;
		}

		private static string ClassOf(IntPtr display, IntPtr window)
		{
			XClassHint hint;
			if (XGetClassHint(display, window, out hint) == 0)
				return string.Empty;
			string className = Marshal.PtrToStringAnsi(hint.res_class);
			XFree(hint.res_name);
			XFree(hint.res_class);
			return className;
		}

		/// <summary>
		/// Searches the window and the whole tree below it, as a window manager puts the program's
		/// windows inside frames of its own. The form's own handle is the client window inside the
		/// window that bears the title.
		/// </summary>
		private static IntPtr FindWindow(IntPtr display, IntPtr window, string className, string windowName)
		{
			IntPtr root, parent, children, name, found = IntPtr.Zero;
			int count;
			if (XQueryTree(display, window, out root, out parent, out children, out count) == 0)
				return IntPtr.Zero;
			if (XFetchName(display, window, out name) != 0)
			{
				bool named = Marshal.PtrToStringAnsi(name) == windowName;
				XFree(name);
				if (named && ClassOf(display, window) == className)
					found = count > 0 ? Marshal.ReadIntPtr(children, 0) : window;
			}
			for (int i = 0; i < count && found == IntPtr.Zero; i++)
				found = FindWindow(display, Marshal.ReadIntPtr(children, i * IntPtr.Size), className, windowName);
			if (children != IntPtr.Zero)
				XFree(children);
			return found;
		}

		private static IntPtr OpenDisplay()
		{
			return XOpenDisplay(IntPtr.Zero);
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct XClassHint
		{
			public IntPtr res_name;
			public IntPtr res_class;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct XClientMessageEvent
		{
			public int type;
			public IntPtr serial;
			public bool send_event;
			public IntPtr display;
			public IntPtr window;
			public IntPtr message_type;
			public int format;
			public IntPtr hwnd, msg, wParam, lParam, unused;
		}

		[DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(IntPtr displayName);
		[DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);
		[DllImport("libX11.so.6")] private static extern IntPtr XDefaultRootWindow(IntPtr display);
		[DllImport("libX11.so.6")] private static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
		[DllImport("libX11.so.6")] private static extern int XFetchName(IntPtr display, IntPtr window, out IntPtr name);
		[DllImport("libX11.so.6")] private static extern int XGetClassHint(IntPtr display, IntPtr window, out XClassHint hint);
		[DllImport("libX11.so.6")] private static extern int XFree(IntPtr data);
		[DllImport("libX11.so.6")] private static extern IntPtr XInternAtom(IntPtr display, string atomName, bool onlyIfExists);
		[DllImport("libX11.so.6")] private static extern int XSendEvent(IntPtr display, IntPtr window, bool propagate, IntPtr eventMask, ref XClientMessageEvent sendEvent);
		#endregion
	}
}
