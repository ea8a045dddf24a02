using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;
using ZalriRix.BusinessLogic;
using ZalriRix.Common;
using ZalriRix.DataAccessLayer;
using ZalriRix.DBController;
using ZalriRix.UI;
using ZalriRix.UI.UICClass;

namespace ZalriRix.Tests
{
	/// <summary>
	/// Data retrieval (J15) as the Data Retriever forces it, against the web stand-in in
	/// stubs/webstub playing the networks and the rate page from its example data.
	/// </summary>
	[Collection("Database")]
	public class RetrievalTests : IDisposable
	{
		private readonly Process stub;
		private readonly IWebProxy proxy = WebRequest.DefaultWebProxy;

		public RetrievalTests()
		{
			foreach (string table in new string[] { "NETWORKCOMMISION", "REGISTEREDNETWORK", "CURRENCYTABLE", "SETTINGS" })
				DatabasePool.dataPool.execSQL("DELETE FROM " + table);
			Settings.defaultCurrency = "EUR";
			Settings.RevenueNotificationState = RevenueNotificationState.OFF;
			UIController.UserMessageBoard = new StatusBarPanel();
			UIController.ActivityStatusPanel = new StatusBarPanel();

			string root = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(root, "stubs/webstub/webstub.py")))
			{
				Assert.True(root.Length > 1, "stubs/webstub is not in a folder above the tests");
				root = Path.GetDirectoryName(root.TrimEnd('/'));
			}
			ProcessStartInfo start = new ProcessStartInfo("python3", "stubs/webstub/webstub.py 0 stubs/webstub/example");
			start.WorkingDirectory = root;
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			stub = Process.Start(start);
			stub.ErrorDataReceived += (sender, e) => { };
			stub.BeginErrorReadLine();
			string line = stub.StandardOutput.ReadLine(); // "webstub listening on 127.0.0.1:PORT"
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + line.Substring(line.LastIndexOf(':') + 1));
		}

		public void Dispose()
		{
			stub.Kill();
			stub.WaitForExit();
			WebRequest.DefaultWebProxy = proxy;
		}

		private static int addAccount(string netId, string user, string password, string currency, string site)
		{
			Assert.True(new Network().addToRegisteredNetworkList(netId, netId, user, password, currency, site));
			return Convert.ToInt32(DatabasePool.dataPool.selectSQL("SELECT MAX(RNCODE) AS RNCODE FROM REGISTEREDNETWORK").Tables[0].Rows[0]["RNCODE"]);
		}

		/// <summary>
		/// The summary's fetch button opens the Data Retriever; its days are set and Fetch pressed.
		/// The forms' thread then handles its messages until the director's completion tick has run.
		/// </summary>
		private static void retrieve(DateTime firstDay, DateTime lastDay)
		{
			UiThread.Run(() =>
			{
				UiThread.Call(UIController.summaryReport, "btnFetchData_Click", null, EventArgs.Empty);
				DateTime limit = DateTime.Now.AddSeconds(90);
				while (!GlobalBusinessDirector.CurrentInstance.Ready(true))
				{
					Assert.True(DateTime.Now < limit, "the retrieval did not finish");
					UiThread.Pump(50);
				}
			}, (dialog, text) =>
			{
				if (dialog is DataRetriever)
				{
					UiThread.Field<DateEdit>(dialog, "queryDate1").DateTime = firstDay;
					UiThread.Field<DateEdit>(dialog, "queryDate2").DateTime = lastDay;
					UiThread.Field<SimpleButton>(dialog, "btnFetch").PerformClick();
				}
				return DialogResult.Cancel;
			});
		}

		private static DataTable stored(int rnCode, DateTime day)
		{
			return DatabasePool.dataPool.selectSQL("SELECT MERCHANT, CLICK, COMMISION, FINALCOMMISION FROM NETWORKCOMMISION WHERE RNCODE=" + rnCode + " AND CMDATE=" + CommonResource.dateToFBSQL(day) + " ORDER BY MERCHANT").Tables[0];
		}

		private static double finalTotal(DataTable rows)
		{
			double total = 0;
			foreach (DataRow row in rows.Rows)
				total += Convert.ToDouble(row["FINALCOMMISION"]);
			return total;
		}

		[Fact]
		public void TheDataRetrieverStoresTwoNetworksDaysInTheReportingCurrency()
		{
			int aw = addAccount("AW", "aw_user", "aw_pass", "GBP", "");
			int cj = addAccount("CJ", "cj_user", "cj_pass", "USD", "");

			retrieve(DateTime.Today.AddDays(-1), DateTime.Today);

			// AW: five merchants over three pages of report 1, and report 2 adding to Acme Books and one more
			DataTable awRows = stored(aw, DateTime.Today);
			Assert.Equal(6, awRows.Rows.Count);
			Assert.Equal("Acme Books", awRows.Rows[0]["MERCHANT"]);
			Assert.Equal(125, Convert.ToInt32(awRows.Rows[0]["CLICK"]));
			Assert.Equal(18.0, Convert.ToDouble(awRows.Rows[0]["COMMISION"]), 4);
			Assert.Equal(146.25 * 1.15, finalTotal(awRows), 3);

			DataTable cjRows = stored(cj, DateTime.Today);
			Assert.Equal(3, cjRows.Rows.Count);
			Assert.Equal(1271.96 * 0.92, finalTotal(cjRows), 3);
			Assert.Equal(0.92, new Currency().getNearestCurrency(DateTime.Today, "USD", "EUR"), 6);
			// the day before, at that day's rates
			Assert.Equal(11.0 * 1.16, finalTotal(stored(aw, DateTime.Today.AddDays(-1))), 3);
			Assert.Equal(20.0 * 0.93, finalTotal(stored(cj, DateTime.Today.AddDays(-1))), 3);
		}

		[Fact]
		public void AFailedSignInStoresNothing()
		{
			int signedIn = addAccount("TD", "td_user", "td_pass", "EUR", "My Blog");
			int refused = addAccount("TD", "td_user", "wrong", "EUR", "My Blog");

			retrieve(DateTime.Today, DateTime.Today);

			Assert.Equal(3, stored(signedIn, DateTime.Today).Rows.Count);
			Assert.Equal(0, stored(refused, DateTime.Today).Rows.Count);
		}

		[Fact]
		public void TheNearestStoredRateIsUsedWhenTheRatePageFails()
		{
			// the example rates file has no rate two days back, so the rate page answers 404
			DateTime day = DateTime.Today.AddDays(-2);
			int aw = addAccount("AW", "aw_user", "aw_pass", "GBP", "");
			new Currency().saveCurrency(day.AddDays(-3), "GBP", "EUR", 1.10);

			retrieve(day, day);

			Assert.Equal(8.0 * 1.10, finalTotal(stored(aw, day)), 3);
			// and that rate is kept as the day's rate
			DataTable rates = DatabasePool.dataPool.selectSQL("SELECT CURRENCYAMOUNT FROM CURRENCYTABLE WHERE CRDATE=" + CommonResource.dateToFBSQL(day)).Tables[0];
			Assert.Equal(1.10, Convert.ToDouble(rates.Rows[0]["CURRENCYAMOUNT"]), 6);
		}
	}
}
