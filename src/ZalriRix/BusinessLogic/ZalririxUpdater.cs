/*
 * Checks the home site for a newer release, then downloads and starts its installer. All state is
 * static and shared. readLatestVersion fills LatestVersionNo and LatestReleaseNo from version.txt,
 * and newerVersionExists rereads that file on every call and compares it with the running release
 * number. The two UI entry points ask the user before starting DownloadLatestVersion on a new
 * thread.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Threading;

using ZalriRix.UI.UICClass;
using ZalriRix.Common;

namespace ZalriRix.BusinessLogic
{
	/// <summary>
	/// Summary description for ZalririxUpdater.
	/// </summary>
	public class ZalririxUpdater
	{
		private static string homeLink = "http://www.product-home.example/update/";

		private static WebClient homeClient;

		private static string LatestVersionNo = string.Empty;
		private static int LatestReleaseNo = 0;

		private static bool DownloadingFile = false;
		
		static ZalririxUpdater()
		{
			//Connect to home
			homeClient = new WebClient();
		}

		/// <summary>
		/// Reads version.txt only while LatestVersionNo is empty, so a failed read is retried on
		/// the next access.
		/// </summary>
		public static string currentVersionNo
		{
			get 
			{
				if (LatestVersionNo == string.Empty)
					readLatestVersion();

				return LatestVersionNo;
			}
		}

		/// <summary>
		/// Reads only while the release is 0, so an offline lookup is retried on each access.
		/// </summary>
		public static int currentReleaseNo
		{
			get 
			{
				if (LatestReleaseNo == 0)
					readLatestVersion();

				return LatestReleaseNo;
			}
		}


		/// <summary>
		/// Lines are "VER" or "RLS", one separator character, then the value, so "RLS 42" gives
		/// release 42; lines of four characters or fewer are skipped. A failed download resets only
		/// LatestReleaseNo, keeping any version text from an earlier read.
		/// </summary>
		private static void readLatestVersion()
		{
			//Get the latest version data from home site
			Stream remoteStream = null;
			try
			{
				remoteStream = homeClient.OpenRead(homeLink + "version.txt");
				StreamReader streamReader = new StreamReader(remoteStream);
				string strLine;
				do
				{
					strLine = streamReader.ReadLine();
					if (strLine != null && strLine.Length>4)
						if (strLine.Substring(0,3).Equals("VER"))
						{
							try
							{
								LatestVersionNo = strLine.Substring(4);
							}
							catch
							{
								LatestVersionNo = string.Empty;
							}
						}
						else if (strLine.Substring(0,3).Equals("RLS"))
						{
							try
							{
								LatestReleaseNo = Convert.ToInt32(strLine.Substring(4));
							}
							catch
							{
								LatestReleaseNo = 0;
							}
						}
				}
				while (strLine != null);
			}
			catch
			{
				LatestReleaseNo = 0;
			}
			finally
			{
				if (remoteStream != null)
					remoteStream.Close();
			}

		}

		/// <summary>
		/// Rereads version.txt every time. It is true only when a positive release number above
		/// CommonResource.ApplicationReleaseNo was read.
		/// </summary>
		public static bool newerVersionExists
		{
			get
			{
				readLatestVersion();
				return (LatestReleaseNo>0 && LatestReleaseNo>CommonResource.ApplicationReleaseNo);
			}
		}

		public static void DownloadLatestVersion()
		{
			// A call made while DownloadingFile is set returns without doing anything.
			if (!DownloadingFile)
			{
				if (newerVersionExists)
				{
					// Release 42 downloads ZalririxUpdate42.zip and saves it as
					// ZalririxUpdate42.exe in the application temp folder.
					string remoteFile = homeLink + "ZalririxUpdate" + LatestReleaseNo + ".zip";
					string localFile = Path.Combine(CommonResource.ApplicationTempFolder, "ZalririxUpdate" + LatestReleaseNo + ".exe");

					try
					{
						DownloadingFile = true;
						homeClient.DownloadFile(remoteFile, localFile);
						if (File.Exists(localFile))
						{
							// DisplayStatus is "-st" when the main window is minimised and empty
							// otherwise, and it is set before the file is started.
							if (UIController.ApplicationMainForm.WindowState == FormWindowState.Minimized)
								RegistryController.DisplayStatus = "-st";
							else
								RegistryController.DisplayStatus = string.Empty;

							System.Diagnostics.Process.Start(localFile);
						}
					}
					catch
					{
						// Failures in the download and in starting the process both end here.
						// DownloadingFile is cleared in finally either way.
						UIController.popUserMessage("Could not download update.");
					}
					finally
					{
						DownloadingFile = false;
					}
				}
			}

		}
		
		/// <summary>
		/// Asks twice before downloading. When no newer release is found, it tells a failed lookup
		/// (release 0) apart from being up to date. For release 0, currentReleaseNo reads
		/// version.txt once more before the warning.
		/// </summary>
		public static void QueryUpdateState()
		{
			if (newerVersionExists)
			{
				if (MessageBox.Show("A newer version (" + currentVersionNo + ") of Zalririx is available. Would you like to upgrade Zalririx now?",
						"Confirmation", MessageBoxButtons.YesNo ,MessageBoxIcon.Question) == DialogResult.Yes)
					if (MessageBox.Show("The newer version will be downloaded from remote server shortly. After upgrade pack is retrieved, Zalririx will be restarted to apply changes. Continue?",
							"Confirmation", MessageBoxButtons.OKCancel ,MessageBoxIcon.Question) == DialogResult.OK)
					{
						Thread DownloadThread = new Thread(new ThreadStart(DownloadLatestVersion));
						DownloadThread.Start();
						UIController.popUserMessage("Downloading update...");
					}
			}
			else
				if (currentReleaseNo==0)
					MessageBox.Show("Could not query for the latest version. You may be offline or web site may be unavailable at the moment.",
						"Zalririx", MessageBoxButtons.OK ,MessageBoxIcon.Warning);
				else if (currentReleaseNo>0) 
					MessageBox.Show("You are currently using the latest version Zalririx. Please check frequently to make sure you are up to date.",
					"Information", MessageBoxButtons.OK ,MessageBoxIcon.Information);
		}


		/// <summary>
		/// Asks at most once while UserIsWarnedForUpdate stays false, with a single confirmation.
		/// The flag is tested first, so once it is set, no download of version.txt happens. It is
		/// set before the question, so declining also prevents later prompts.
		/// </summary>
		public static void CheckForUpdateState()
		{
			if (!CommonResource.UserIsWarnedForUpdate && newerVersionExists)
			{
				CommonResource.UserIsWarnedForUpdate = true;
				if (MessageBox.Show("A newer version (" + currentVersionNo + ") of Zalririx is available. Would you like to upgrade Zalririx now?",
					"Confirmation", MessageBoxButtons.YesNo ,MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Thread DownloadThread = new Thread(new ThreadStart(DownloadLatestVersion));
					DownloadThread.Start();
					UIController.popUserMessage("Downloading update...");
				}
			}


		}
	}
}
