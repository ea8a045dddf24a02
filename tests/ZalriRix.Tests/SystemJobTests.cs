/*
 * Runs the system jobs one tick at a time on a JobSchedule whose own timers are disposed, then
 * checks what the tick did. The checks cover the temp folder being emptied, the revenue mail
 * reaching a local mail receiver, the notifier showing revenue or news, and the update offer
 * answered through a dialog delegate. Settings are written directly before each tick.
 * Harness.WebStub serves the product home from the constructor until Dispose. Clicks on the
 * notifier go through xdotool, with pumping so it can expand and react.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZalriRix.BusinessLogic;
using ZalriRix.Common;
using ZalriRix.DBController;
using ZalriRix.UI.UICClass;

namespace ZalriRix.Tests
{
	/// <summary>
	/// J16: the system jobs the half-hourly timer runs, against the web stand-in's example product
	/// home (a newer release 2 and one news item) and a mail receiver.
	/// </summary>
	[Collection("Database")]
	public class SystemJobTests : IDisposable
	{
		/// <summary>
		/// Held for the test's life and disposed with the class, which ends the served product
		/// home.
		/// </summary>
		private readonly IDisposable stub;

		public SystemJobTests()
		{
			Harness.Clean();
			Settings.AutoUpdate = false;
			stub = Harness.WebStub("stubs/webstub/example");
		}

		public void Dispose()
		{
			stub.Dispose();
		}

		private static TaskbarNotifier notifier
		{
			// Reads the static notifier field through reflection.
			get { return UiThread.Field<TaskbarNotifier>(typeof(UIController), "AffNotifier"); }
		}

		/// <summary>One tick of the system jobs timer of a new schedule whose timers are stopped.</summary>
		private static void tick()
		{
			// A notification still showing from an earlier tick is hidden first, so the state read
			// afterwards reflects this tick alone.
			if (notifier.TaskbarState != EnumTaskbarState.UnExpanded)
				UiThread.Call(notifier, "hideNotifier");
			JobSchedule jobs = new JobSchedule();
			// Disposing both timers stops them firing on their own; the tick handler is raised by
			// hand, exactly once.
			UiThread.Field<Timer>(jobs, "dataRetrieverTimer").Dispose();
			UiThread.Field<Timer>(jobs, "systemJobsTimer").Dispose();
			UiThread.Raise(jobs, "systemJobsTimerTick");
		}

		[Fact]
		public void TheJobsEmptyTempMailTheOverviewNotifyHourlyAndOfferTheUpdate()
		{
			Harness.Sales(Harness.Account("CJ", "CJ main"), "CJ", DateTime.Today, "Shop", 100, "12.5");
			int port;
			using (Harness.Server receiver = Harness.MailReceiver(out port))
			{
				Settings.mailerIsActive = true;
				Settings.MailSMTPServer = "127.0.0.1";
				Settings.MailSMTPPort = port;
				Settings.MailFromAddress = Settings.MailToAddress = "me@example.com";
				// Setting the current hour makes the mail due on this tick.
				Settings.MailHour = DateTime.Now.Hour;
				Settings.RevenueNotificationState = 2;
				// The news item is already marked read, so this tick's notification is the revenue
				// one.
				Settings.FinalReadNewsNo = 1;
				// Not yet warned, so the tick offers the update, and the delegate answers No.
				CommonResource.UserIsWarnedForUpdate = false;
				string leftOver = Path.Combine(CommonResource.ApplicationTempFolder, "left-over.txt");
				File.WriteAllText(leftOver, "x");
				DateTime start = DateTime.Now.AddSeconds(-1);
				string notified = null;

				List<string> shown = UiThread.Run(() =>
				{
					tick();
					// State and text are captured before the second tick hides the notification.
					notified = notifier.TaskbarState + " " + UiThread.Field<string>(notifier, "contentText");
					// half an hour later: no second mail, notification or update prompt
					tick();
					notified += " " + notifier.TaskbarState;
				}, (dialog, text) => DialogResult.No);

				Assert.False(File.Exists(leftOver));
				Assert.NotNull(receiver.Printed("Subject: Revenue Overview " + DateTime.Today.ToShortDateString()));
				Assert.NotNull(receiver.Printed("Shop"));
				Assert.True(Settings.mailPostTime >= start.AddSeconds(-1));
				Assert.Equal("Expanding Updated commision" + Environment.NewLine + DateTime.Today.ToShortDateString() + Environment.NewLine + "12.50 EUR UnExpanded", notified);
				// The wait gives a late second mail time to arrive before the subject lines are
				// counted.
				System.Threading.Thread.Sleep(500);
				Assert.Single(receiver.Lines, line => line.StartsWith("Subject: Revenue Overview"));
				Assert.True(Settings.LastNotificationTime >= start.AddSeconds(-1));
				// Only one dialog appears, because the second tick does not offer the update
				// again.
				Assert.Contains("A newer version (1.1) of Zalririx is available", Assert.Single(shown));
			}
		}

		/// <summary>
		/// One tick of the system jobs, then a click on the middle of the notification it shows;
		/// returns the notification's title.
		/// </summary>
		private static string tickAndClickTheNews()
		{
			string title = null;
			// Marked as warned, so no update dialog blocks the tick.
			CommonResource.UserIsWarnedForUpdate = true;
			UiThread.Run(() =>
			{
				tick();
				title = UiThread.Field<string>(notifier, "titleText");
				// The pause lets the notifier expand, so the content rectangle is on screen before
				// the click.
				UiThread.Pump(800);
				Rectangle content = UiThread.Field<Rectangle>(notifier, "contentRectangle");
				// Converts the middle of the content rectangle to screen coordinates for xdotool.
				Point at = notifier.PointToScreen(new Point(content.X + content.Width / 2, content.Y + content.Height / 2));
				Process.Start("xdotool", "mousemove " + at.X + " " + at.Y + " click 1");
				UiThread.Pump(1500);
			});
			return title;
		}

		[Fact]
		public void UnreadNewsIsShownOnceAndItsClickOpensItsSite()
		{
			Settings.RevenueNotificationState = 1;
			using (Harness.Opener opener = new Harness.Opener())
			{
				Assert.Equal("Version 1.1 is out", tickAndClickTheNews());
				// The unread item is marked read as number 1, and its site is passed to the opener
				// once.
				Assert.Equal(1, Settings.FinalReadNewsNo);
				Assert.Equal("http://www.product-home.example/news/", opener.Opened(1).Single());
			}
		}

		[Fact]
		public void ANewsSiteThatIsNoWebAddressIsNotOpened()
		{
			Settings.RevenueNotificationState = 1;
			Settings.FinalReadNewsNo = 1;
			// The extra path and content pairs override the product home with a second news item
			// whose related site is a local file path.
			using (Harness.WebStub("stubs/webstub/example", "home/news/NewsInfo.txt", "FNL 2\n", "home/news/AffNews2.xml",
				"<NEWS><ITEM><VALID>T</VALID><EXPIREDATE>2099-12-31</EXPIREDATE><TITLE>Release notes</TITLE>" +
				"<EXPLAINATION>Click to read them.</EXPLAINATION><RELATEDSITE>/usr/share/doc/zalririx/notes.txt</RELATEDSITE></ITEM></NEWS>"))
			using (Harness.Opener opener = new Harness.Opener())
			{
				Assert.Equal("Release notes", tickAndClickTheNews());
				// The item is still marked read, but the opener receives nothing.
				Assert.Equal(2, Settings.FinalReadNewsNo);
				Assert.Empty(opener.Opened(0));
			}
		}
	}
}
