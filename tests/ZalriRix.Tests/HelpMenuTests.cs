/*
 * Tests the Help menu by raising MainFrm's private handlers on the UI thread. UiThread.Run
 * collects the text of every dialog shown and lets a callback answer each one. Harness.Opener
 * records the pages the program asks to open. The update check is steered by writing, or deleting,
 * a version file under a temporary folder handed to Harness.WebStub, so each answer is checked on
 * a fresh main window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ZalriRix.Tests
{
	/// <summary>
	/// J18: the Help menu's Online Help, Check For Update and About.
	/// </summary>
	[Collection("Database")]
	public class HelpMenuTests
	{
		/// <summary>
		/// xUnit builds a new instance for every fact, so Harness.Clean runs before each test, not
		/// once per class.
		/// </summary>
		public HelpMenuTests()
		{
			Harness.Clean();
		}

		[Fact]
		public void OnlineHelpAndAboutsLinksOpenTheirPagesAndAboutShowsTheVersion()
		{
			using (Harness.Opener opener = new Harness.Opener())
			{
				List<string> shown = UiThread.Run(() =>
				{
					using (MainFrm main = new MainFrm())
					{
						UiThread.Raise(main, "ShowOnlineHelp");
						UiThread.Raise(main, "MIAbout_Click");
					}
				}, (form, text) =>
				{
					// The About dialog is answered by clicking its features link inside the
					// callback, which is why two pages get opened although only one dialog text is
					// collected.
					UiThread.Call(form, "FeaturesLabel_LinkClicked", null, null);
					return DialogResult.OK;
				});
				Assert.Single(shown);
				Assert.Contains("(Free Version, 1.0)", shown[0]);

				// The test does not fix the order the two pages open in, so they are sorted before
				// comparing: Contains("support") is true for the support page and true sorts after
				// false, so descending order puts it first.
				Assert.Equal(new string[] { "http://www.vendor-site.example/support", "http://www.product-site.example/features.htm" },
					opener.Opened(2).OrderByDescending(line => line.Contains("support")));
			}
		}

		[Fact]
		public void CheckForUpdateTellsOfANewerVersionTheLatestOrThatItCouldNotAsk()
		{
			string data = Path.Combine(Path.GetTempPath(), "zalririx-home-" + Guid.NewGuid().ToString("N"));
			string version = Path.Combine(data, "home", "update", "version.txt");
			Directory.CreateDirectory(Path.GetDirectoryName(version));
			// Header-only CSV files sit beside the version file in the folder given to WebStub.
			File.WriteAllText(Path.Combine(data, "accounts.csv"), "network,user,password,site,site_id\n");
			File.WriteAllText(Path.Combine(data, "sales.csv"), "network,report,date,merchant,clicks,commission\n");
			File.WriteAllText(Path.Combine(data, "rates.csv"), "date,from,to,rate\n");
			try
			{
				using (Harness.WebStub(data))
				{
					Func<string, string> check = answer =>
					{
						// A null answer removes the version file, which the program must report as
						// "Could not query for the latest version".
						if (answer == null) File.Delete(version);
						else File.WriteAllText(version, answer);
						List<string> shown = UiThread.Run(() =>
						{
							using (MainFrm main = new MainFrm())
								UiThread.Raise(main, "MICheckForUpdate_Click");
						}, (form, text) => DialogResult.No);
						return string.Join(" / ", shown);
					};

					string newer = check("VER 1.1\nRLS 2\n");
					Assert.Contains("A newer version (1.1) of Zalririx is available", newer);
					Assert.DoesNotContain("will be downloaded", newer);
					Assert.Contains("You are currently using the latest version", check("VER 1.0\nRLS 1\n"));
					Assert.Contains("Could not query for the latest version", check(null));
				}
			}
			finally
			{
				// The temporary folder is removed even when an assertion above fails.
				Directory.Delete(data, true);
			}
		}
	}
}
