using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Xunit;
using ZalriRix.BusinessLogic;
using ZalriRix.Common;
using ZalriRix.DataAccessLayer;
using ZalriRix.DBController;
using ZalriRix.UI.UICClass;

namespace ZalriRix.Tests
{
	/// <summary>
	/// What the tests stand on, one of each: the data as the program stores it, the stand-ins for
	/// the outside servers and the desktop's opener, the main window as a start of the program
	/// leaves it, the grids' rows and the InputBox's typing.
	/// </summary>
	internal static class Harness
	{
		public static readonly DateTime Day = new DateTime(2026, 2, 10);

		/// <summary>
		/// Empties the tables and puts the process's own state (start flags, lock) back as a new
		/// run of the program finds it.
		/// </summary>
		public static void Clean()
		{
			foreach (string table in new string[] { "NETWORKCOMMISION", "MERCHANTGROUP", "GROUPDEFINITION", "REGISTEREDNETWORK", "CURRENCYTABLE", "SETTINGS" })
				DatabasePool.dataPool.execSQL("DELETE FROM " + table);
			Settings.defaultCurrency = "EUR";
			Settings.RevenueNotificationState = RevenueNotificationState.OFF;
			foreach (string flag in new string[] { "showInSystemTray", "callerIsUpdate" })
				typeof(MainFrm).GetField(flag, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
			CommonResource.ApplicationIsLocked = false;
		}

		/// <summary>Registers an account; returns its RNCODE.</summary>
		public static int Account(string netId, string name = null, string user = "user", string password = "secret", string currency = "EUR", string site = "")
		{
			Assert.True(new Network().addToRegisteredNetworkList(netId, name ?? netId + " account", user, password, currency, site));
			return Convert.ToInt32(DatabasePool.dataPool.selectSQL("SELECT MAX(RNCODE) AS RNCODE FROM REGISTEREDNETWORK").Tables[0].Rows[0]["RNCODE"]);
		}

		/// <summary>Stores a day's rows of merchant, clicks, commission as a retrieval does (rate 1).</summary>
		public static void Sales(int rnCode, string netId, DateTime day, params object[] merchantClickCommision)
		{
			DataTable table = new DataTable();
			foreach (string column in new string[] { "MERCHANT", "CLICK", "COMMISION" })
				table.Columns.Add(column);
			for (int i = 0; i < merchantClickCommision.Length; i += 3)
				table.Rows.Add(merchantClickCommision[i], merchantClickCommision[i + 1], merchantClickCommision[i + 2]);
			new NetworkCommision().saveNetworkCommisionTable(rnCode, netId, "EUR", 1, day, table);
		}

		public static int Count(string where)
		{
			return Convert.ToInt32(DatabasePool.dataPool.selectSQL("SELECT COUNT(*) AS N FROM NETWORKCOMMISION " + where).Tables[0].Rows[0]["N"]);
		}

		public static DataTable Rows(Control form, string grid)
		{
			return (DataTable)UiThread.Field<GridControl>(form, grid).DataSource;
		}

		/// <summary>Selects one row of a grid as a click on it does.</summary>
		public static void Select(Control form, string grid, int row)
		{
			DataGridView table = UiThread.Field<GridControl>(form, grid).Controls.OfType<DataGridView>().First();
			table.ClearSelection();
			table.Rows[row].Selected = true;
		}

		/// <summary>Types the text into an InputBox; the answer is its OK button.</summary>
		public static DialogResult Type(Form inputBox, string text)
		{
			UiThread.Field<TextEdit>(inputBox, "eText").Text = text;
			return DialogResult.OK;
		}

		#region the main window
		/// <summary>
		/// Runs MainFrm.Main as a start of the program does. Once the window has loaded and no dialog
		/// is open, look runs inside the program's message loop; then the window is shut down as
		/// Windows does at session end (WM_USER 100).
		/// </summary>
		public static List<string> RunMain(string[] args, Action<MainFrm> look, Func<Form, string, DialogResult> answer = null)
		{
			return UiThread.Run(() =>
			{
				Form before = UIController.ApplicationMainForm;
				int quiet = 0;
				DateTime limit = DateTime.Now.AddSeconds(30);
				System.Windows.Forms.Timer watcher = new System.Windows.Forms.Timer();
				watcher.Interval = 150;
				watcher.Tick += (sender, e) =>
				{
					MainFrm main = UIController.ApplicationMainForm as MainFrm;
					bool loaded = main != null && main != before && UiThread.Field<JobSchedule>(main, "jobSchedule") != null
						&& !Application.OpenForms.Cast<Form>().Any(form => form.Modal && form.Visible);
					quiet = loaded ? quiet + 1 : 0;
					if (quiet < 2 && DateTime.Now < limit)
						return;
					watcher.Stop();
					main = Application.OpenForms.OfType<MainFrm>().Last();
					if (quiet < 2)
						Win32.SendMessage((int)main.Handle, Win32.WM_USER, 100, 0);
					Assert.True(quiet >= 2, "the main window did not finish loading");
					stopTimers(main);
					try { look(main); }
					finally { Win32.SendMessage((int)main.Handle, Win32.WM_USER, 100, 0); }
				};
				watcher.Start();
				try { UiThread.Call(typeof(MainFrm), "Main", (object)args); }
				finally { watcher.Dispose(); }
			}, answer);
		}

		/// <summary>A loaded main window, as MainFrm_Load leaves it, with its scheduler stopped.</summary>
		public static MainFrm StartMain()
		{
			MainFrm main = null;
			UiThread.Run(() => { main = new MainFrm(); main.Show(); stopTimers(main); });
			return main;
		}

		public static void ShutMain(MainFrm main)
		{
			if (!main.IsDisposed)
				UiThread.Run(() => { Win32.SendMessage((int)main.Handle, Win32.WM_USER, 100, 0); main.Dispose(); });
			CommonResource.ApplicationIsLocked = false;
		}

		private static void stopTimers(MainFrm main)
		{
			JobSchedule jobs = UiThread.Field<JobSchedule>(main, "jobSchedule");
			UiThread.Field<System.Windows.Forms.Timer>(jobs, "dataRetrieverTimer").Stop();
			UiThread.Field<System.Windows.Forms.Timer>(jobs, "systemJobsTimer").Stop();
		}

		/// <summary>
		/// Xvfb runs no window manager: this marks the form's frame hidden (_NET_WM_STATE_HIDDEN),
		/// as a window manager does when it minimises a window, or takes the mark off, as it does
		/// once the program has shown the window again. The X calls Win32 declares are made
		/// through Win32.
		/// </summary>
		public static void MinimisedAsAWindowManager(Form form, bool minimised)
		{
			IntPtr display = (IntPtr)UiThread.Call(typeof(Win32), "XOpenDisplay", IntPtr.Zero);
			object[] tree = { display, form.Handle, null, null, null, null };
			UiThread.Call(typeof(Win32), "XQueryTree", tree);
			IntPtr frame = (IntPtr)tree[3];
			IntPtr hidden = (IntPtr)UiThread.Call(typeof(Win32), "XInternAtom", display, "_NET_WM_STATE_HIDDEN", false);
			IntPtr state = (IntPtr)UiThread.Call(typeof(Win32), "XInternAtom", display, "_NET_WM_STATE", false);
			if (minimised)
				XChangeProperty(display, frame, state, (IntPtr)4, 32, 0, ref hidden, 1);
			else
				XDeleteProperty(display, frame, state);
			XFlush(display);
			UiThread.Call(typeof(Win32), "XCloseDisplay", display);
			UiThread.Pump(500);
		}

		[DllImport("libX11.so.6")] static extern int XFlush(IntPtr display);
		[DllImport("libX11.so.6")] static extern int XDeleteProperty(IntPtr display, IntPtr window, IntPtr property);
		[DllImport("libX11.so.6")] static extern int XChangeProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr type, int format, int mode, ref IntPtr data, int count);
		#endregion

		#region the stand-ins for the outside servers and the desktop's opener
		/// <summary>The repository's root, two folders above this file.</summary>
		private static string root([CallerFilePath] string source = "")
		{
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", ".."));
		}

		/// <summary>
		/// A server the test started, with what it prints; Dispose ends it and puts back what
		/// starting it changed.
		/// </summary>
		public sealed class Server : IDisposable
		{
			private readonly Process process;
			private readonly List<string> output = new List<string>();
			public Action Restore;

			/// <summary>Starts file with the arguments in the repository's root.</summary>
			public Server(string file, string arguments)
			{
				ProcessStartInfo start = new ProcessStartInfo(file, arguments);
				start.WorkingDirectory = root();
				start.UseShellExecute = false;
				start.RedirectStandardOutput = true;
				start.RedirectStandardError = true;
				process = Process.Start(start);
				DataReceivedEventHandler collect = (sender, e) => { if (e.Data != null) lock (output) output.Add(e.Data); };
				process.OutputDataReceived += collect;
				process.ErrorDataReceived += collect;
				process.BeginOutputReadLine();
				process.BeginErrorReadLine();
			}

			/// <summary>Waits until a line it printed contains the text; returns that line.</summary>
			public string Printed(string text)
			{
				for (DateTime limit = DateTime.Now.AddSeconds(10); DateTime.Now < limit; Thread.Sleep(100))
					lock (output)
						foreach (string line in output)
							if (line.Contains(text))
								return line;
				return null;
			}

			public string[] Lines
			{
				get { lock (output) return output.ToArray(); }
			}

			public void Dispose()
			{
				if (!process.HasExited)
					process.Kill();
				process.WaitForExit();
				if (Restore != null)
					Restore();
			}
		}

		/// <summary>The mail receiver (Debian's python3-aiosmtpd) on a free port.</summary>
		public static Server MailReceiver(out int port)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			Server receiver = new Server("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + port);
			for (DateTime limit = DateTime.Now.AddSeconds(10); DateTime.Now < limit; Thread.Sleep(100))
				try { new TcpClient("127.0.0.1", port).Close(); break; }
				catch (SocketException) { }
			return receiver;
		}

		/// <summary>
		/// The web stand-in serving dataDir, or a copy of it with text added to some of its files
		/// (file, text, ...); the program's requests go to it until Dispose.
		/// </summary>
		public static Server WebStub(string dataDir, params string[] fileAndAddedText)
		{
			string data = dataDir;
			if (fileAndAddedText.Length > 0)
			{
				data = Path.Combine(Path.GetTempPath(), "zalririx-webstub-" + Guid.NewGuid().ToString("N"));
				string source = Path.Combine(root(), dataDir);
				foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
				{
					string copy = Path.Combine(data, file.Substring(source.Length + 1));
					Directory.CreateDirectory(Path.GetDirectoryName(copy));
					File.Copy(file, copy);
				}
				for (int i = 0; i < fileAndAddedText.Length; i += 2)
					File.AppendAllText(Path.Combine(data, fileAndAddedText[i]), fileAndAddedText[i + 1]);
			}
			Server stub = new Server("python3", "stubs/webstub/webstub.py 0 " + data);
			IWebProxy before = WebRequest.DefaultWebProxy;
			stub.Restore = () =>
			{
				WebRequest.DefaultWebProxy = before;
				if (data != dataDir)
					Directory.Delete(data, true);
			};
			string line = stub.Printed("listening on"); // "webstub listening on 127.0.0.1:PORT"
			if (line == null)
			{
				stub.Dispose();
				throw new InvalidOperationException("the web stand-in did not start: " + string.Join("\n", stub.Lines));
			}
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + line.Substring(line.LastIndexOf(':') + 1));
			return stub;
		}

		/// <summary>
		/// The desktop's opener, xdg-open, played by a script put first on PATH that notes what it
		/// is asked to open; Dispose takes it off PATH.
		/// </summary>
		public sealed class Opener : IDisposable
		{
			private readonly string bin = Path.Combine(Path.GetTempPath(), "zalririx-opener-" + Guid.NewGuid().ToString("N"));
			private readonly string path = Environment.GetEnvironmentVariable("PATH");

			public Opener()
			{
				Directory.CreateDirectory(bin);
				File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\nprintf '%s\\n' \"$1\" >> " + bin + "/opened\n");
				Process.Start("chmod", "+x " + bin + "/xdg-open").WaitForExit();
				Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
			}

			/// <summary>What it was asked to open, waiting until that is count files or addresses.</summary>
			public string[] Opened(int count)
			{
				string log = Path.Combine(bin, "opened");
				for (int wait = 0; wait < 100 && count > 0 && (!File.Exists(log) || File.ReadAllLines(log).Length < count); wait++)
					Thread.Sleep(100);
				return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
			}

			public void Dispose()
			{
				Environment.SetEnvironmentVariable("PATH", path);
				Directory.Delete(bin, true);
			}
		}
		#endregion
	}
}
