/*
 * Checks the revenue summary and the executive summary against sales written straight into the
 * database, which Harness.Clean empties before every test. The revenue test fills one day with
 * twelve earning CJ merchants, eleven idle AW merchants and one AW earner with no clicks. It then
 * reads the overview, top and poor grids, steps the chart a month and the date a day back and
 * forth, and double-clicks overview rows. The header test starts the main form and checks that
 * each label brings the right shared screen to the front for the shown day. The executive test
 * sums fixed spans counted back from today.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LanmeVia.ChartControl;
using Xunit;
using ZalriRix.UI;
using ZalriRix.UI.UICClass;

namespace ZalriRix.Tests
{
	/// <summary>
	/// J6 Revenue Summary and J7 the executive summary.
	/// </summary>
	[Collection("Database")]
	public class SummaryScreenTests
	{
		public SummaryScreenTests()
		{
			Harness.Clean();
		}

		[Fact]
		public void RevenueSummaryShowsTheDaysNetworksMerchantsAndTheMonthsChart()
		{
			// the 14th of last month, so the chart is one "previous month" away
			DateTime day = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 14).AddMonths(-1);
			int cj = Harness.Account("CJ"), aw = Harness.Account("AW");
			List<object> earning = new List<object>(), idle = new List<object> { "Big", 0, 22 };
			for (int i = 1; i <= 12; i++)
				earning.AddRange(new object[] { "C" + i.ToString("00"), 10, i });
			for (int i = 1; i <= 11; i++)
				idle.AddRange(new object[] { "A" + i.ToString("00"), i, 0 });
			Harness.Sales(cj, "CJ", day, earning.ToArray());
			Harness.Sales(aw, "AW", day, idle.ToArray());
			// The 13th is still in last month, so last month's chart holds both days.
			Harness.Sales(cj, "CJ", day.AddDays(-1), "C01", 5, 7.4);

			SummaryReport report = null;
			DataTable overview = null, top = null, poor = null, dayBefore = null;
			ChartSeriesValue[] lastMonth = null;
			decimal lastMonthScale = 0, thisMonthScale = 0;
			int thisMonthPoints = -1;
			List<string> shown = UiThread.Run(() =>
			{
				report = new SummaryReport();
				report.Show();
				UiThread.Field<DateEdit>(report, "queryDate").DateTime = day;
				overview = Harness.Rows(report, "gcIncomeOverview");
				top = Harness.Rows(report, "gcTopMerchants");
				poor = Harness.Rows(report, "gcPoorMerchants");

				Chart chart = UiThread.Field<Chart>(report, "commisionReportChart");
				// Stepping back shows last month; stepping forward returns to the current month,
				// which has no sales.
				UiThread.Raise(report, "btnDecMonth_Click");
				lastMonth = chart.Series.Values.ToArray();
				lastMonthScale = chart.YAxis.Scale.Maximum;
				UiThread.Raise(report, "btnIncMonth_Click");
				thisMonthPoints = chart.Series.Values.Count;
				thisMonthScale = chart.YAxis.Scale.Maximum;

				UiThread.Raise(report, "btnDecDate_Click");
				dayBefore = Harness.Rows(report, "gcIncomeOverview");
				UiThread.Raise(report, "btnIncDate_Click");

				// a double-click on TOTAL opens nothing, on a network its details
				foreach (int row in new int[] { 0, 1 })
				{
					Harness.Select(report, "gcIncomeOverview", row);
					UiThread.Raise(report, "gcIncomeOverview_DoubleClick");
				}
				report.Dispose();
			});

			Assert.Equal(new string[] { "TOTAL", "CJ account", "AW account" }, overview.Rows.Cast<DataRow>().Select(r => r["NETWORKNAME"].ToString()));
			// 78 and 22 are shares of a total of 100.
			Assert.Equal(new string[] { "100 %", "78.00 %", "22.00 %" }, overview.Rows.Cast<DataRow>().Select(r => r["INCOMESHARE"].ToString()));
			Assert.Equal(100m, Convert.ToDecimal(overview.Rows[0]["FINALCOMMISIONTOTAL"]));
			Assert.Equal("186", overview.Rows[0]["CLICKTOTAL"].ToString());
			// EPC is 100 x 100 / 186 = 53.76.
			Assert.Equal(53.76, Convert.ToDouble(overview.Rows[0]["EPC"]), 2);

			Assert.Equal(10, top.Rows.Count);
			// The top ten are Big with 22, then C12 down to C04, so C03 to C01 are cut.
			Assert.Equal("Big", top.Rows[0]["MERCHANT"]);
			Assert.Equal("C04", top.Rows[9]["MERCHANT"]);
			Assert.Equal(10, poor.Rows.Count);
			// The poor ten are the zero-commission merchants ordered by clicks, A11 down to A02,
			// which leaves A01 out.
			Assert.Equal("A11", poor.Rows[0]["MERCHANT"]);
			Assert.Equal("A02", poor.Rows[9]["MERCHANT"]);

			Assert.Equal(new DateTime[] { day.AddDays(-1), day }, lastMonth.Select(v => v.X));
			// The day before's 7.4 is asserted as the point 7.
			Assert.Equal(new decimal[] { 7, 100 }, lastMonth.Select(v => v.Y));
			// The asserted axis maxima are 120 over a peak of 100, and 10 when the month has no
			// points.
			Assert.Equal(120m, lastMonthScale);
			Assert.Equal(0, thisMonthPoints);
			Assert.Equal(10m, thisMonthScale);

			Assert.Equal(2, dayBefore.Rows.Count);
			// The day before holds only C01's 7.4, so the overview has TOTAL and CJ account.
			Assert.Equal(7.4m, Convert.ToDecimal(dayBefore.Rows[0]["FINALCOMMISIONTOTAL"]));

			// Only the network row opened a dialog; TOTAL opened none.
			Assert.Single(shown);
			Assert.Contains("CJ account", shown[0]);
		}

		[Fact]
		public void TheHeaderLabelsOpenTheirScreenForTheShownDay()
		{
			DateTime day = new DateTime(2026, 3, 14);
			// The finally block shuts the main form even when an assert fails.
			MainFrm main = Harness.StartMain();
			try
			{
				// Pairs each label's click handler with the name of the UIController property for
				// the screen it should bring up.
				var labels = new[]
				{
					Tuple.Create("btnShowDetailReport_Click", "merchantWatcher"),
					Tuple.Create("btnShowTopMerchants_Click", "topMerchantsReport"),
					Tuple.Create("btnShowPoorMerchants_Click", "poorMerchantsReport"),
				};
				foreach (var label in labels)
				{
					Control front = null, expected = null;
					DateTime from = DateTime.MinValue, to = DateTime.MinValue;
					UiThread.Run(() =>
					{
						SummaryReport report = UIController.summaryReport;
						UiThread.Field<DateEdit>(report, "queryDate").DateTime = day;
						UiThread.Raise(report, label.Item1);
						// The first control in the center panel is the screen in front.
						front = UiThread.Field<Panel>(main, "centerPanel").Controls[0];
						expected = (Control)typeof(UIController).GetProperty(label.Item2).GetValue(null);
						from = UiThread.Field<DateEdit>(front, "queryDate1").DateTime;
						to = UiThread.Field<DateEdit>(front, "queryDate2").DateTime;
					});
					Assert.Same(expected, front);
					Assert.Equal(day, from.Date);
					// Both ends of the range must be the summary's day, compared by date only.
					Assert.Equal(day, to.Date);
				}
			}
			finally { Harness.ShutMain(main); }
		}

		[Fact]
		public void ExecutiveSummaryTotalsThePeriodChosen()
		{
			DateTime today = DateTime.Today;
			int cj = Harness.Account("CJ");
			// Sales sit 0, 6, 7, 29 and 31 days back, on both sides of the 7-day and 30-day spans.
			Harness.Sales(cj, "CJ", today, "Shop", 10, 2);
			Harness.Sales(cj, "CJ", today.AddDays(-6), "Shop", 20, 3);
			Harness.Sales(cj, "CJ", today.AddDays(-7), "Shop", 30, 5);
			Harness.Sales(cj, "CJ", today.AddDays(-29), "Shop", 40, 7);
			Harness.Sales(cj, "CJ", today.AddDays(-31), "Shop", 50, 11);

			List<string[]> periods = new List<string[]>();
			UiThread.Run(() =>
			{
				ExecutiveSummary summary = new ExecutiveSummary();
				ComboBox choice = UiThread.Field<ComboBox>(summary, "cbDateSelector");
				// Each of the five choices is selected in turn, and the labels are read before the
				// next choice.
				for (int index = 0; index < 5; index++)
				{
					choice.SelectedIndex = index;
					periods.Add(new string[] { "lblRevenue", "lblClick", "lblEPC", "lblDateState" }
						.Select(label => UiThread.Field<Label>(summary, label).Text).ToArray());
				}
				summary.Dispose();
			});

			Func<DateTime, string> date = d => d.ToShortDateString();
			// Today alone: 2 from 10 clicks, so EPC is 100 x 2 / 10 = 20.
			Assert.Equal(new string[] { "2.00 EUR", "10", "20.00", date(today) }, periods[0]);
			// Six days back to today: 2 + 3 from 30 clicks gives 16.67, and the sale 7 days back
			// is outside the span.
			Assert.Equal(new string[] { "5.00 EUR", "30", "16.67", date(today.AddDays(-6)) + " - " + date(today) }, periods[2]);
			// 29 days back to today: 17 from 100 clicks gives an EPC of 17, and the 31-day-old
			// sale is outside the span.
			Assert.Equal(new string[] { "17.00 EUR", "100", "17.00", date(today.AddDays(-29)) + " - " + date(today) }, periods[4]);

			// this week runs from its Monday, this month from its 1st
			DateTime monday = today.AddDays(-(((int)today.DayOfWeek + 6) % 7));
			// Only the ends of the range are checked, because the sums depend on which weekday and
			// date today is.
			Assert.EndsWith(date(today), periods[1][3]);
			Assert.StartsWith(date(monday), periods[1][3]);
			Assert.StartsWith(date(new DateTime(today.Year, today.Month, 1)), periods[3][3]);
		}
	}
}
