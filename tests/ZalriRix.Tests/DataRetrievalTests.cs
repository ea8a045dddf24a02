using System;
using System.Data;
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
	/// Data retrieval (J15) forced from the Data Retriever on the forms' thread, as a user does it,
	/// against the web stand-in in stubs/webstub playing the networks and the rate page from its
	/// example data.
	/// </summary>
	[Collection("Database")]
	public class DataRetrievalTests : IDisposable
	{
		private readonly IDisposable stub;

		public DataRetrievalTests()
		{
			Harness.Clean();
			// the status bar's panels, which MainFrm_Load hands to UIController
			UIController.UserMessageBoard = new StatusBarPanel();
			UIController.ActivityStatusPanel = new StatusBarPanel();
			stub = Harness.WebStub("stubs/webstub/example");
		}

		public void Dispose()
		{
			stub.Dispose();
		}

		/// <summary>
		/// The summary's fetch button opens the Data Retriever; its days are set and Fetch pressed.
		/// The forms' thread then handles its messages until the director's completion tick has run.
		/// </summary>
		private static void retrieve(DateTime firstDay, DateTime lastDay)
		{
			UiThread.Run(() =>
			{
				UiThread.Raise(UIController.summaryReport, "btnFetchData_Click");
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
			int aw = Harness.Account("AW", null, "aw_user", "aw_pass", "GBP");
			int cj = Harness.Account("CJ", null, "cj_user", "cj_pass", "USD");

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
			// the readers leave the process on no broken SSL 3.0
			Assert.False(ServicePointManager.SecurityProtocol.HasFlag(SecurityProtocolType.Ssl3));
		}

		[Fact]
		public void AFailedSignInStoresNothingAndIsReported()
		{
			int signedIn = Harness.Account("TD", null, "td_user", "td_pass", "EUR", "My Blog");
			int refused = Harness.Account("TD", "TD refused", "td_user", "wrong", "EUR", "My Blog");
			// AW's reader reaches the report without a session, so its decoding fails
			int refusedAW = Harness.Account("AW", "AW refused", "aw_user", "wrong", "EUR");

			retrieve(DateTime.Today, DateTime.Today);

			Assert.Equal(3, stored(signedIn, DateTime.Today).Rows.Count);
			Assert.Equal(0, stored(refused, DateTime.Today).Rows.Count);
			Assert.Equal(0, stored(refusedAW, DateTime.Today).Rows.Count);
			string status = UIController.UserMessageBoard.Text;
			Assert.StartsWith("Not retrieved:", status);
			Assert.Contains("TD refused", status);
			Assert.Contains("AW refused", status);
			Assert.DoesNotContain("TD account", status);
		}

		[Fact]
		public void APasswordWithFormCharactersSignsIn()
		{
			using (Harness.WebStub("stubs/webstub/example", "accounts.csv", "AW,aw_plus,Tr&de+2026 ok%,,\n"))
			{
				int aw = Harness.Account("AW", null, "aw_plus", "Tr&de+2026 ok%", "EUR");

				retrieve(DateTime.Today, DateTime.Today);

				Assert.Equal(6, stored(aw, DateTime.Today).Rows.Count);
			}
		}

		[Fact]
		public void TheNearestStoredRateIsUsedWhenTheRatePageFails()
		{
			// the example rates file has no rate two days back, so the rate page answers 404
			DateTime day = DateTime.Today.AddDays(-2);
			int aw = Harness.Account("AW", null, "aw_user", "aw_pass", "GBP");
			new Currency().saveCurrency(day.AddDays(-3), "GBP", "EUR", 1.10);

			retrieve(day, day);

			Assert.Equal(8.0 * 1.10, finalTotal(stored(aw, day)), 3);
			// and that rate is kept as the day's rate
			DataTable rates = DatabasePool.dataPool.selectSQL("SELECT CURRENCYAMOUNT FROM CURRENCYTABLE WHERE CRDATE=" + CommonResource.dateToFBSQL(day)).Tables[0];
			Assert.Equal(1.10, Convert.ToDouble(rates.Rows[0]["CURRENCYAMOUNT"]), 6);
		}
	}
}
