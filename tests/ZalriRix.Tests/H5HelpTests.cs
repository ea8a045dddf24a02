using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZalriRix.UI;
using ZalriRix.UI.UICClass;

namespace ZalriRix.Tests
{
	[Collection("Database")]
	public class H5HelpTests
	{
		public H5HelpTests()
		{
			H5.Clean();
		}

		private static string root([CallerFilePath] string source = "")
		{
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", ".."));
		}

		[Fact]
		public void OnlineHelpAndAboutsLinksOpenTheirPagesAndAboutShowsTheVersion()
		{
			// the desktop's opener, xdg-open, is played by a script that writes down what it opens
			string folder = Path.Combine(Path.GetTempPath(), "zalririx-h5-opener");
			string log = Path.Combine(folder, "opened.txt"), opener = Path.Combine(folder, "xdg-open");
			Directory.CreateDirectory(folder);
			File.WriteAllText(opener, "#!/bin/sh\necho \"$@\" >> " + log + "\n");
			Process.Start("chmod", "+x " + opener).WaitForExit();
			File.Delete(log);
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
			try
			{
				List<string> shown = UiThread.Run(() =>
				{
					using (MainFrm main = new MainFrm())
					{
						UiThread.Call(main, "ShowOnlineHelp", null, EventArgs.Empty);
						UiThread.Call(main, "MIAbout_Click", null, EventArgs.Empty);
					}
				}, (form, text) =>
				{
					UiThread.Call(form, "FeaturesLabel_LinkClicked", null, null);
					return DialogResult.OK;
				});
				Assert.Single(shown);
				Assert.Contains("(Free Version, 1.0)", shown[0]);

				for (int wait = 0; wait < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length < 2); wait++)
					Thread.Sleep(100);
				Assert.True(File.Exists(log), "nothing was opened");
				Assert.Equal(new string[] { "http://www.vendor-site.example/support", "http://www.product-site.example/features.htm" },
					File.ReadAllLines(log).OrderByDescending(line => line.Contains("support")));
			}
			finally
			{
				Environment.SetEnvironmentVariable("PATH", path);
				Directory.Delete(folder, true);
			}
		}

		[Fact]
		public void CheckForUpdateTellsOfANewerVersionTheLatestOrThatItCouldNotAsk()
		{
			string data = Path.Combine(Path.GetTempPath(), "zalririx-h5-home-" + Guid.NewGuid().ToString("N"));
			string version = Path.Combine(data, "home", "update", "version.txt");
			Directory.CreateDirectory(Path.GetDirectoryName(version));
			File.WriteAllText(Path.Combine(data, "accounts.csv"), "network,user,password,site,site_id\n");
			File.WriteAllText(Path.Combine(data, "sales.csv"), "network,report,date,merchant,clicks,commission\n");
			File.WriteAllText(Path.Combine(data, "rates.csv"), "date,from,to,rate\n");
			ProcessStartInfo start = new ProcessStartInfo("python3", "stubs/webstub/webstub.py 0 " + data);
			start.WorkingDirectory = root();
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			Process stub = Process.Start(start);
			try
			{
				string line = stub.StandardOutput.ReadLine(); // "webstub listening on 127.0.0.1:PORT"
				WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + line.Substring(line.LastIndexOf(':') + 1));
				Func<string, string> check = answer =>
				{
					if (answer == null) File.Delete(version);
					else File.WriteAllText(version, answer);
					List<string> shown = UiThread.Run(() =>
					{
						using (MainFrm main = new MainFrm())
							UiThread.Call(main, "MICheckForUpdate_Click", null, EventArgs.Empty);
					}, (form, text) => DialogResult.No);
					return string.Join(" / ", shown);
				};

				string newer = check("VER 1.1\nRLS 2\n");
				Assert.Contains("A newer version (1.1) of Zalririx is available", newer);
				Assert.DoesNotContain("will be downloaded", newer);
				Assert.Contains("You are currently using the latest version", check("VER 1.0\nRLS 1\n"));
				Assert.Contains("Could not query for the latest version", check(null));
			}
			finally
			{
				stub.Kill();
				stub.WaitForExit();
				Directory.Delete(data, true);
			}
		}
	}
}
