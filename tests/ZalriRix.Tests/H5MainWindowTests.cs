using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;
using ZalriRix.BusinessLogic;
using ZalriRix.Common;
using ZalriRix.DataAccessLayer;
using ZalriRix.DBController;
using ZalriRix.UI.UICClass;

namespace ZalriRix.Tests
{
	/// <summary>
	/// Data and the main window for the start, tray, screen switching, summary and help tests (H5*).
	/// </summary>
	internal static class H5
	{
		public static void Clean()
		{
			foreach (string table in new string[] { "NETWORKCOMMISION", "MERCHANTGROUP", "GROUPDEFINITION", "REGISTEREDNETWORK", "CURRENCYTABLE", "SETTINGS" })
				DatabasePool.dataPool.execSQL("DELETE FROM " + table);
			Settings.defaultCurrency = "EUR";
			Settings.RevenueNotificationState = RevenueNotificationState.OFF;
			// the start flags and lock state are the process's own, as in one run of the program
			foreach (string flag in new string[] { "showInSystemTray", "callerIsUpdate" })
				typeof(MainFrm).GetField(flag, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
			CommonResource.ApplicationIsLocked = false;
		}

		public static int Account(string netId)
		{
			new Network().addToRegisteredNetworkList(netId, netId + " account", "user", "secret", "EUR", "");
			return Convert.ToInt32(DatabasePool.dataPool.selectSQL("SELECT MAX(RNCODE) AS RNCODE FROM REGISTEREDNETWORK").Tables[0].Rows[0]["RNCODE"]);
		}

		/// <summary>Stores a day's merchant, clicks, commission rows as a retrieval does (rate 1).</summary>
		public static void Sales(int rnCode, string netId, DateTime day, params object[] merchantClickCommision)
		{
			DataTable table = new DataTable();
			foreach (string column in new string[] { "MERCHANT", "CLICK", "COMMISION" })
				table.Columns.Add(column);
			for (int i = 0; i < merchantClickCommision.Length; i += 3)
				table.Rows.Add(merchantClickCommision[i], merchantClickCommision[i + 1], merchantClickCommision[i + 2]);
			new NetworkCommision().saveNetworkCommisionTable(rnCode, netId, "EUR", 1, day, table);
		}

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
				Timer watcher = new Timer();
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
					StopTimers(main);
					try { look(main); }
					finally { Win32.SendMessage((int)main.Handle, Win32.WM_USER, 100, 0); }
				};
				watcher.Start();
				try { UiThread.Call(typeof(MainFrm), "Main", (object)args); }
				finally { watcher.Dispose(); }
			}, answer);
		}

		/// <summary>A loaded main window, as MainFrm_Load leaves it, with its scheduler stopped.</summary>
		public static MainFrm Start()
		{
			MainFrm main = null;
			UiThread.Run(() => { main = new MainFrm(); main.Show(); StopTimers(main); });
			return main;
		}

		public static void Shut(MainFrm main)
		{
			if (!main.IsDisposed)
				UiThread.Run(() => { Win32.SendMessage((int)main.Handle, Win32.WM_USER, 100, 0); main.Dispose(); });
			CommonResource.ApplicationIsLocked = false;
		}

		private static void StopTimers(MainFrm main)
		{
			JobSchedule jobs = UiThread.Field<JobSchedule>(main, "jobSchedule");
			UiThread.Field<Timer>(jobs, "dataRetrieverTimer").Stop();
			UiThread.Field<Timer>(jobs, "systemJobsTimer").Stop();
		}

		/// <summary>
		/// Xvfb runs no window manager to carry out a minimise: this marks the form's frame hidden
		/// (_NET_WM_STATE_HIDDEN) and takes the mark off again, as a window manager does.
		/// </summary>
		public static void MinimiseAsAWindowManager(Form form)
		{
			IntPtr display = XOpenDisplay(IntPtr.Zero), root, frame, children;
			int count;
			XQueryTree(display, form.Handle, out root, out frame, out children, out count);
			IntPtr hidden = XInternAtom(display, "_NET_WM_STATE_HIDDEN", false);
			IntPtr state = XInternAtom(display, "_NET_WM_STATE", false);
			XChangeProperty(display, frame, state, (IntPtr)4, 32, 0, ref hidden, 1);
			XFlush(display);
			UiThread.Pump(500);
			XDeleteProperty(display, frame, state);
			XCloseDisplay(display);
			UiThread.Pump(200);
		}

		[DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
		[DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);
		[DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
		[DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);
		[DllImport("libX11.so.6")] static extern int XFlush(IntPtr display);
		[DllImport("libX11.so.6")] static extern int XDeleteProperty(IntPtr display, IntPtr window, IntPtr property);
		[DllImport("libX11.so.6")] static extern int XChangeProperty(IntPtr display, IntPtr window, IntPtr property, IntPtr type, int format, int mode, ref IntPtr data, int count);

		/// <summary>Answers an InputBox with the text, anything else with OK.</summary>
		public static Func<Form, string, DialogResult> Type(string text)
		{
			return (form, shown) =>
			{
				if (form is InputBox)
					form.Controls.OfType<TextBox>().First().Text = text;
				return DialogResult.OK;
			};
		}
	}

	[Collection("Database")]
	public class H5MainWindowTests
	{
		public H5MainWindowTests()
		{
			H5.Clean();
		}

		[Fact]
		public void TheFirstStartOpensTheMainWindowAndDirectsToOptions()
		{
			bool visible = false, trayIcon = false, summary = false, executive = false;
			string[] menus = null;
			List<string> shown = H5.RunMain(new string[0], main =>
			{
				visible = main.Visible;
				trayIcon = UiThread.Field<NotifyIcon>(main, "AffxNotifyIcon").Visible;
				menus = main.Menu.MenuItems.Cast<MenuItem>().Select(item => item.Text).ToArray();
				summary = UIController.summaryReport.Parent == UiThread.Field<Panel>(main, "centerPanel");
				executive = UIController.executiveSummary.Parent == UiThread.Field<Panel>(main, "ExecutiveSummaryPanel");
			});

			Assert.Equal(2, shown.Count);
			Assert.Contains("You are using Zalririx for the first time", shown[0]);
			Assert.StartsWith("Options", shown[1]);
			Assert.True(visible && trayIcon && summary && executive);
			Assert.Equal(new string[] { "Tools", "Reports", "Help" }, menus);
			Assert.Equal(Environment.CurrentDirectory, RegistryController.ZalririxPath);
		}

		[Fact]
		public void AStartWithStStaysHiddenAndOneAfterAnUpdateKeepsTheStoredPath()
		{
			Settings.NumberOfExecution = 1;
			string stored = RegistryController.ZalririxPath;
			RegistryController.ZalririxPath = "/elsewhere/zalririx";
			try
			{
				bool visible = true;
				List<string> shown = H5.RunMain(new string[] { "-ST", "-updated" }, main => visible = main.Visible);

				Assert.Empty(shown);
				Assert.False(visible);
				Assert.Equal("/elsewhere/zalririx", RegistryController.ZalririxPath);
			}
			finally { RegistryController.ZalririxPath = stored; }
		}

		[Fact]
		public void ALockedStartAsksThePasswordAndStaysHiddenWithoutIt()
		{
			Settings.NumberOfExecution = 1;
			Settings.Password = CommonResource.Crypt("secret");
			bool visible = true;
			int asked = 0;
			// the prompt is left open for a while, as a user takes time to answer it
			List<string> shown = H5.RunMain(new string[0], main => visible = main.Visible,
				(form, text) => ++asked < 8 ? DialogResult.None : DialogResult.Cancel);

			Assert.Contains("Enter your password to unlock application.", shown.Distinct().Single());
			Assert.False(visible);
		}

		[Fact]
		public void StartUpEncryptsPlainPasswordsAndLeavesEncryptedOnes()
		{
			string encrypted = new AffCrypt("AW").Encrypt("done");
			DatabasePool.dataPool.execSQL("INSERT INTO REGISTEREDNETWORK(RNCODE, NET_ID, USERPASSWORD) VALUES(1, 'CJ', 'plain')");
			DatabasePool.dataPool.execSQL("INSERT INTO REGISTEREDNETWORK(RNCODE, NET_ID, USERPASSWORD) VALUES(2, 'AW', '" + encrypted + "')");

			UiThread.Run(() => { using (MainFrm main = new MainFrm()) UiThread.Call(main, "UpdateSystem"); });

			DataTable rows = DatabasePool.dataPool.selectSQL("SELECT USERPASSWORD FROM REGISTEREDNETWORK ORDER BY RNCODE").Tables[0];
			string migrated = rows.Rows[0][0].ToString();
			Assert.True(new AffCrypt("CJ").Crypted(migrated));
			Assert.Equal("plain", new AffCrypt("CJ").Decrypt(migrated));
			Assert.Equal(encrypted, rows.Rows[1][0].ToString());
		}

		[Fact]
		public void ASecondStartShowsTheRunningWindowInstead()
		{
			bool hidden = false, shownAgain = false;
			int windows = 0;
			H5.RunMain(new string[] { "-st" }, main =>
			{
				hidden = !main.Visible;
				UiThread.Call(typeof(MainFrm), "Main", (object)new string[0]);
				shownAgain = main.Visible;
				windows = Application.OpenForms.OfType<MainFrm>().Count();
			});

			Assert.True(hidden);
			Assert.True(shownAgain);
			Assert.Equal(1, windows);
		}

		private static string[] trayMenu(MainFrm main)
		{
			UiThread.Call(main, "beforeMainContextPopup", null, EventArgs.Empty);
			return UiThread.Field<ContextMenu>(main, "AffxNotifyContextMenu").MenuItems.Cast<MenuItem>().Select(item => item.Text).ToArray();
		}

		[Fact]
		public void TheTrayHidesLocksAndAsksThePasswordToShow()
		{
			MainFrm main = H5.Start();
			try
			{
				string[] visibleMenu = null, hiddenMenu = null, lockedMenu = null;
				bool closedHides = false, minimiseHides = false;
				UiThread.Run(() =>
				{
					visibleMenu = trayMenu(main);
					main.Close();
					closedHides = !main.Visible && !main.IsDisposed && !CommonResource.ApplicationIsLocked;
					hiddenMenu = trayMenu(main);
					Settings.Password = CommonResource.Crypt("secret");
					Settings.AutoLockGUI = true;
					UiThread.Call(main, "niShowForm", null, EventArgs.Empty);
					main.WindowState = FormWindowState.Minimized;
					H5.MinimiseAsAWindowManager(main);
					minimiseHides = !main.Visible && CommonResource.ApplicationIsLocked;
					lockedMenu = trayMenu(main);
				});
				Assert.Equal(new string[] { "Options", "Exit" }, visibleMenu);
				Assert.True(closedHides, "closing hides");
				Assert.Equal(new string[] { "Show", "Options", "Exit" }, hiddenMenu);
				Assert.True(minimiseHides, "minimising hides and locks");
				Assert.Equal(new string[] { "Unlock", "Show", "Options", "Exit" }, lockedMenu);

				List<string> shown = UiThread.Run(() => UiThread.Call(main, "niShowForm", null, EventArgs.Empty), H5.Type("wrong"));
				Assert.Contains("Password is wrong.", shown[1]);
				Assert.False(main.Visible, "a wrong password keeps it hidden");
				Assert.True(CommonResource.ApplicationIsLocked);

				shown = UiThread.Run(() => UiThread.Call(main, "niShowForm", null, EventArgs.Empty), H5.Type("secret"));
				Assert.Single(shown);
				Assert.True(main.Visible, "the password shows it");
				Assert.False(CommonResource.ApplicationIsLocked);

				bool lockedByMenu = false;
				UiThread.Run(() =>
				{
					Settings.AutoLockGUI = false;
					main.Close();
					ContextMenu menu = UiThread.Field<ContextMenu>(main, "AffxNotifyContextMenu");
					Assert.Equal(new string[] { "Lock", "Show", "Options", "Exit" }, trayMenu(main));
					menu.MenuItems[0].PerformClick();
					lockedByMenu = CommonResource.ApplicationIsLocked;
					trayMenu(main);
					menu.MenuItems.Cast<MenuItem>().Last().PerformClick();
				});
				Assert.True(lockedByMenu, "Lock locks");
				Assert.True(main.IsDisposed, "Exit ends the program");
			}
			finally { H5.Shut(main); }
		}

		[Fact]
		public void TheLeftButtonsAndReportsMenuShowTheirScreenAndHighlightIt()
		{
			MainFrm main = H5.Start();
			try
			{
				string[] buttons = { "btnRevenueSummary", "btnMerchantWatcher", "btnTopMerchants", "btnPoorMerchants" };
				Func<int[]> images = () => buttons.Select(button => UiThread.Field<Label>(main, button).ImageIndex).ToArray();
				Assert.Equal(new int[] { 1, 2, 4, 6 }, images());

				// handler (menu item or button), screen it shows, the buttons' images after it
				var screens = new[]
				{
					Tuple.Create("ShowTopMerchants", "topMerchantsReport", new int[] { 0, 2, 5, 6 }),
					Tuple.Create("ShowMerchantWarcher", "merchantWatcher", new int[] { 0, 3, 4, 6 }),
					Tuple.Create("ShowPoorMerchants", "poorMerchantsReport", new int[] { 0, 2, 4, 7 }),
					Tuple.Create("ShowRevenueSummary", "summaryReport", new int[] { 1, 2, 4, 6 }),
					Tuple.Create("ShowAccounts", "registeredNetworkList", new int[] { 0, 2, 4, 6 }),
				};
				foreach (var screen in screens)
				{
					Control front = null, expected = null;
					UiThread.Run(() =>
					{
						UiThread.Call(main, screen.Item1, null, EventArgs.Empty);
						front = UiThread.Field<Panel>(main, "centerPanel").Controls[0];
						expected = (Control)typeof(UIController).GetProperty(screen.Item2).GetValue(null);
					});
					Assert.Same(expected, front);
					Assert.Equal(screen.Item3, images());
				}
			}
			finally { H5.Shut(main); }
		}
	}
}
