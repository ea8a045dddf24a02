/*
 * Tests MainFrm's start-up, single-instance, tray and screen switching by raising private handlers
 * and reading private fields by name through UiThread, while Harness.RunMain and StartMain start
 * the window with given arguments. Settings, RegistryController, CommonResource and DatabasePool
 * hold the state the tests set up beforehand or read back afterwards. Dialogs are answered by
 * callbacks whose collected texts the assertions count and inspect. The Database collection makes
 * xUnit run these tests one after another with the other classes in that collection, since they
 * share this state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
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
	/// The main window: J1 the start, J2 the start-up migration, J3 the single instance, J4 the
	/// tray, J5 switching screens.
	/// </summary>
	[Collection("Database")]
	public class MainWindowTests
	{
		/// <summary>
		/// xUnit creates the class anew for each fact, so every test starts after Harness.Clean.
		/// </summary>
		public MainWindowTests()
		{
			Harness.Clean();
		}

		[Fact]
		public void TheFirstStartOpensTheMainWindowAndDirectsToOptions()
		{
			bool visible = false, trayIcon = false, summary = false, executive = false;
			string[] menus = null;
			List<string> shown = Harness.RunMain(new string[0], main =>
			{
				visible = main.Visible;
				trayIcon = UiThread.Field<NotifyIcon>(main, "AffxNotifyIcon").Visible;
				menus = main.Menu.MenuItems.Cast<MenuItem>().Select(item => item.Text).ToArray();
				summary = UIController.summaryReport.Parent == UiThread.Field<Panel>(main, "centerPanel");
				executive = UIController.executiveSummary.Parent == UiThread.Field<Panel>(main, "ExecutiveSummaryPanel");
			});

			// A first start shows exactly two dialogs: the first-time welcome, then the Options
			// form, whose text starts with "Options".
			Assert.Equal(2, shown.Count);
			Assert.Contains("You are using Zalririx for the first time", shown[0]);
			Assert.StartsWith("Options", shown[1]);
			Assert.True(visible && trayIcon && summary && executive);
			Assert.Equal(new string[] { "Tools", "Reports", "Help" }, menus);
			// After a first start the stored program path is the current directory.
			Assert.Equal(Environment.CurrentDirectory, RegistryController.ZalririxPath);
		}

		[Fact]
		public void AStartWithStStaysHiddenAndOneAfterAnUpdateKeepsTheStoredPath()
		{
			// With an execution count of 1 the first-start dialogs seen in the test above are not
			// expected, so shown must stay empty.
			Settings.NumberOfExecution = 1;
			string stored = RegistryController.ZalririxPath;
			// The stored path is replaced for this test and put back in finally, so later tests
			// see the original.
			RegistryController.ZalririxPath = "/elsewhere/zalririx";
			try
			{
				bool visible = true;
				// "-ST" starts hidden, and "-updated" must leave the stored path as it was instead
				// of setting it to the current directory.
				List<string> shown = Harness.RunMain(new string[] { "-ST", "-updated" }, main => visible = main.Visible);

				Assert.Empty(shown);
				Assert.False(visible);
				Assert.Equal("/elsewhere/zalririx", RegistryController.ZalririxPath);
			}
			finally { RegistryController.ZalririxPath = stored; }
		}

		[Fact]
		public void ALockedStartAsksThePasswordAndShowsTheWindowOnlyWithIt()
		{
			Settings.NumberOfExecution = 1;
			// The password is stored in the form CommonResource.Crypt gives, as the program
			// compares it.
			Settings.Password = CommonResource.Crypt("secret");
			bool withoutIt = true, withIt = false;
			int asked = 0;
			// the prompt is left open for a while, as a user takes time to answer it
			List<string> shown = Harness.RunMain(new string[0], main => withoutIt = main.Visible,
				(form, text) => ++asked < 8 ? DialogResult.None : DialogResult.Cancel);
			Harness.RunMain(new string[0], main => withIt = main.Visible, (form, text) => Harness.Type(form, "secret"));

			// The first run answers the prompt with None seven times (asked 1 to 7 is below 8) and
			// Cancel on the eighth, so the window stays hidden. Distinct().Single() proves every
			// one of those answers saw the same prompt text.
			Assert.Contains("Enter your password to unlock application.", shown.Distinct().Single());
			Assert.False(withoutIt);
			Assert.True(withIt);
		}

		[Fact]
		public void StartUpEncryptsPlainPasswordsAndLeavesEncryptedOnes()
		{
			// AffCrypt is keyed by network id; the AW row is stored already encrypted with the AW
			// key.
			string encrypted = new AffCrypt("AW").Encrypt("done");
			DatabasePool.dataPool.execSQL("INSERT INTO REGISTEREDNETWORK(RNCODE, NET_ID, USERPASSWORD) VALUES(1, 'CJ', 'plain')");
			DatabasePool.dataPool.execSQL("INSERT INTO REGISTEREDNETWORK(RNCODE, NET_ID, USERPASSWORD) VALUES(2, 'AW', '" + encrypted + "')");

			// UpdateSystem is called directly on a new window that is never shown.
			UiThread.Run(() => { using (MainFrm main = new MainFrm()) UiThread.Call(main, "UpdateSystem"); });

			DataTable rows = DatabasePool.dataPool.selectSQL("SELECT USERPASSWORD FROM REGISTEREDNETWORK ORDER BY RNCODE").Tables[0];
			string migrated = rows.Rows[0][0].ToString();
			// The CJ row must now be encrypted with the CJ key and decrypt back to "plain"; the AW
			// row must be unchanged, so an encrypted value is not encrypted again.
			Assert.True(new AffCrypt("CJ").Crypted(migrated));
			Assert.Equal("plain", new AffCrypt("CJ").Decrypt(migrated));
			Assert.Equal(encrypted, rows.Rows[1][0].ToString());
		}

		[Fact]
		public void ASecondStartShowsTheRunningWindowInstead()
		{
			bool hidden = false, shownAgain = false;
			int exitCode = -1;
			// The lowercase "-st" must hide the window too, as the hidden flag checks.
			Harness.RunMain(new string[] { "-st" }, main =>
			{
				hidden = !main.Visible;
				// the program started once more from its folder, while this one runs
				ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + typeof(MainFrm).Assembly.Location + "\"");
				start.UseShellExecute = false;
				using (Process second = Process.Start(start))
				{
					// Messages keep being pumped while the second process lives, so this
					// instance's UI stays responsive. The wait is capped at 30 seconds, after
					// which the process is killed.
					for (DateTime limit = DateTime.Now.AddSeconds(30); !second.HasExited && DateTime.Now < limit; )
						UiThread.Pump(200);
					if (!second.HasExited)
						second.Kill();
					second.WaitForExit();
					exitCode = second.ExitCode;
				}
				// A further short pump runs before the window's visibility is read, so it must
				// have become visible by then.
				UiThread.Pump(500);
				shownAgain = main.Visible;
			});

			Assert.True(hidden);
			Assert.Equal(0, exitCode);
			Assert.True(shownAgain);
		}

		/// <summary>
		/// The popup handler runs before the items are read, because the menu's items differ with
		/// the window's state, as the test below shows.
		/// </summary>
		private static string[] trayMenu(MainFrm main)
		{
			UiThread.Raise(main, "beforeMainContextPopup");
			return UiThread.Field<ContextMenu>(main, "AffxNotifyContextMenu").MenuItems.Cast<MenuItem>().Select(item => item.Text).ToArray();
		}

		[Fact]
		public void TheTrayHidesLocksAndAsksThePasswordToShow()
		{
			MainFrm main = Harness.StartMain();
			try
			{
				string[] visibleMenu = null, hiddenMenu = null, lockedMenu = null;
				bool closedHides = false, minimiseHides = false;
				UiThread.Run(() =>
				{
					visibleMenu = trayMenu(main);
					// Closing must hide the window without disposing it or locking the
					// application.
					main.Close();
					closedHides = !main.Visible && !main.IsDisposed && !CommonResource.ApplicationIsLocked;
					hiddenMenu = trayMenu(main);
					Settings.Password = CommonResource.Crypt("secret");
					Settings.AutoLockGUI = true;
					UiThread.Raise(main, "niShowForm");
					main.WindowState = FormWindowState.Minimized;
					// After the minimise, the harness marks the window minimised as a window
					// manager would. With AutoLockGUI and a password set, that must hide the
					// window and lock the application.
					Harness.MinimisedAsAWindowManager(main, true);
					minimiseHides = !main.Visible && CommonResource.ApplicationIsLocked;
					lockedMenu = trayMenu(main);
				});
				Assert.Equal(new string[] { "Options", "Exit" }, visibleMenu);
				Assert.True(closedHides, "closing hides");
				Assert.Equal(new string[] { "Show", "Options", "Exit" }, hiddenMenu);
				Assert.True(minimiseHides, "minimising hides and locks");
				Assert.Equal(new string[] { "Unlock", "Show", "Options", "Exit" }, lockedMenu);

				// The first dialog is the password prompt and the second the wrong-password
				// message, so shown[1] is checked.
				List<string> shown = UiThread.Run(() => UiThread.Raise(main, "niShowForm"), (form, text) => form is InputBox ? Harness.Type(form, "wrong") : DialogResult.OK);
				Assert.Contains("Password is wrong.", shown[1]);
				Assert.False(main.Visible, "a wrong password keeps it hidden");
				Assert.True(CommonResource.ApplicationIsLocked);

				// the window manager takes its mark off once the program has shown the window
				shown = UiThread.Run(() => { UiThread.Raise(main, "niShowForm"); Harness.MinimisedAsAWindowManager(main, false); },
					(form, text) => form is InputBox ? Harness.Type(form, "secret") : DialogResult.OK);
				// With the right password only the prompt appears, and no error follows.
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
					// Once the window is hidden and unlocked, the first tray item is "Lock".
					menu.MenuItems[0].PerformClick();
					lockedByMenu = CommonResource.ApplicationIsLocked;
					trayMenu(main);
					// The menu is rebuilt once more before its last item, "Exit", is clicked; that
					// must dispose the window.
					menu.MenuItems.Cast<MenuItem>().Last().PerformClick();
				});
				Assert.True(lockedByMenu, "Lock locks");
				Assert.True(main.IsDisposed, "Exit ends the program");
			}
			finally { Harness.ShutMain(main); }
		}

		[Fact]
		public void TheLeftButtonsAndReportsMenuShowTheirScreenAndHighlightIt()
		{
			MainFrm main = Harness.StartMain();
			try
			{
				string[] buttons = { "btnRevenueSummary", "btnMerchantWatcher", "btnTopMerchants", "btnPoorMerchants" };
				Func<int[]> images = () => buttons.Select(button => UiThread.Field<Label>(main, button).ImageIndex).ToArray();
				// Each button has a plain image and a highlighted one at the next index: 0/1, 2/3,
				// 4/5 and 6/7. At the start only Revenue Summary is highlighted, so the indexes
				// are 1, 2, 4, 6.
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
				// Each handler must put its screen first in centerPanel and highlight only its own
				// button. For example, ShowTopMerchants turns Top Merchants from 4 to 5 and
				// Revenue Summary from 1 to 0. ShowAccounts has no button, so all four show their
				// plain images.
				foreach (var screen in screens)
				{
					Control front = null, expected = null;
					UiThread.Run(() =>
					{
						UiThread.Raise(main, screen.Item1);
						front = UiThread.Field<Panel>(main, "centerPanel").Controls[0];
						// The expected screen is the UIController static property with the tuple's
						// name, read by reflection.
						expected = (Control)typeof(UIController).GetProperty(screen.Item2).GetValue(null);
					});
					Assert.Same(expected, front);
					Assert.Equal(screen.Item3, images());
				}
			}
			finally { Harness.ShutMain(main); }
		}
	}
}
