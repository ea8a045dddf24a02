/*
 * Builds two accounts, CJ main and AW main, with sales on Day and the day after, plus a group
 * holding only CJ's Shop. The tests then drive the report screens on the UI thread through
 * reflection helpers and check their grids, labels, pie chart, dialogs and export. The constructor
 * rebuilds the same data after Harness.Clean before every test, so no test sees another's rows.
 * Dialogs that a screen opens are answered by the second delegate given to UiThread.Run. The
 * export is driven by real mouse clicks sent with xdotool, and the file it writes is then parsed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using Xunit;
using ZalriRix.DBController;
using ZalriRix.UI;
using ZalriRix.UI.UICClass;

namespace ZalriRix.Tests
{
	/// <summary>
	/// The report screens (J8 Merchant Watcher, J9 Top/Poor Merchants, J10 the details dialogs,
	/// J17 the grids' export) over two networks' sales of two days.
	/// </summary>
	[Collection("Database")]
	public class ReportScreenTests
	{
		/// <summary>
		/// Every range the tests query runs from Day to Next, and all sales fall on these two days.
		/// </summary>
		private static readonly DateTime Day = Harness.Day, Next = Harness.Day.AddDays(1);

		public ReportScreenTests()
		{
			Harness.Clean();
			int cj = Harness.Account("CJ", "CJ main");
			int aw = Harness.Account("AW", "AW main");
			// Each Sales call takes merchant, clicks and commission triples for one account and
			// day: CJ earns 10 + 5 on Shop and 0 on Store, and AW earns 30 on Books and 0 on
			// Games.
			Harness.Sales(cj, "CJ", Day, "Shop", 100, "10", "Store", 50, "0");
			Harness.Sales(cj, "CJ", Next, "Shop", 100, "5");
			Harness.Sales(aw, "AW", Day, "Books", 200, "30", "Games", 300, "0");
			// The group must exist before a merchant is added to it; because it holds only CJ's
			// Shop, filtering by it leaves 200 clicks and 15 commission.
			new MerchantGroup().addGroupDefinition("Watched");
			new MerchantGroup().addMerchant("Watched", "CJ", "Shop");
		}

		/// <summary>The watcher the program shows, new, over Day and the day after.</summary>
		private static MerchantWatcher watcher()
		{
			// Disposing the shown watcher first means a test does not inherit the previous test's
			// selection or dates; the grids are read right after the dates are set, so the tests
			// rely on a date change reloading them.
			UIController.merchantWatcher.Dispose();
			MerchantWatcher screen = UIController.merchantWatcher;
			screen.Show();
			UiThread.Field<DateEdit>(screen, "queryDate1").DateTime = Day;
			UiThread.Field<DateEdit>(screen, "queryDate2").DateTime = Next;
			return screen;
		}

		private static DataRow network(DataTable overview, string name)
		{
			// Select takes a filter string; indexing the first match throws when no network has
			// that name, so the test fails at this point.
			return overview.Select("NETWORKNAME='" + name + "'")[0];
		}

		[Fact]
		public void MerchantWatcherTotalsNetworksAndFillsTheSelectedNetworksGrids()
		{
			UiThread.Run(() =>
			{
				MerchantWatcher screen = watcher();
				DataTable overview = Harness.Rows(screen, "gcRevenueOverview");
				// TOTAL plus one row per network: 10 + 0 + 5 + 30 + 0 = 45 commission from 750
				// clicks, and CJ's 15 of 45 shows as 33.33 %.
				Assert.Equal(3, overview.Rows.Count);
				Assert.Equal("TOTAL", overview.Rows[0]["NETWORKNAME"]);
				Assert.Equal(45m, Convert.ToDecimal(overview.Rows[0]["FINALCOMMISIONTOTAL"]));
				Assert.Equal(750, Convert.ToInt32(overview.Rows[0]["CLICKTOTAL"]));
				Assert.Equal("33.33 %", network(overview, "CJ main")["INCOMESHARE"]);
				Assert.Equal("Sum : 45.00 EUR", UiThread.Field<Label>(screen, "lblSum").Text);

				System.Drawing.PieChart.PieChartControl pie = UiThread.Field<System.Drawing.PieChart.PieChartControl>(screen, "m_panelDrawing");
				// Slices are found by label rather than position, so the assert does not depend on
				// slice order.
				int cjSlice = Array.IndexOf(pie.Texts, "CJ");
				Assert.Equal(15m, pie.Values[cjSlice]);
				Assert.Equal("CJ main" + Environment.NewLine + "15.00 EUR" + Environment.NewLine + "33.33 %", pie.ToolTips[cjSlice]);

				Harness.Select(screen, "gcRevenueOverview", overview.Rows.IndexOf(network(overview, "CJ main")));
				Assert.Equal("CJ main details...", UiThread.Field<Label>(screen, "lblNetworkName").Text);
				Assert.Equal(3, Harness.Rows(screen, "gcDetailReportDays").Rows.Count);
				DataTable merchants = Harness.Rows(screen, "gcDetailReportTotals");
				// Merchant totals span both days: Shop has 100 + 100 clicks and 10 + 5 commission.
				Assert.Equal(new[] { "Shop 200 15", "Store 50 0" }, merchants.Rows.Cast<DataRow>().Select(r => r["MERCHANT"] + " " + r["CLICK"] + " " + Convert.ToDecimal(r["FINALCOMMISION"]).ToString("0.##")));
				screen.Dispose();
			});
		}

		[Fact]
		public void AGroupLimitsEveryWatcherFigureToItsMerchants()
		{
			UiThread.Run(() =>
			{
				MerchantWatcher screen = watcher();
				// Choosing the group reloads the overview with its merchants only, which leaves
				// TOTAL and CJ main.
				UiThread.Field<ImageComboBoxEdit>(screen, "cbGroup").EditValue = "Watched";
				DataTable overview = Harness.Rows(screen, "gcRevenueOverview");
				Assert.Equal(2, overview.Rows.Count);
				// the TOTAL row sums the rows below it: the group's clicks, not every merchant's
				Assert.Equal(15m, Convert.ToDecimal(overview.Rows[0]["FINALCOMMISIONTOTAL"]));
				Assert.Equal(200, Convert.ToInt32(overview.Rows[0]["CLICKTOTAL"]));
				// EPC is 100 x 15 / 200 = 7.5.
				Assert.Equal(7.5, Convert.ToDouble(overview.Rows[0]["EPC"]), 6);
				// Row 1 is CJ main, the only network with a merchant in the group.
				Harness.Select(screen, "gcRevenueOverview", 1);
				Assert.Single(Harness.Rows(screen, "gcDetailReportTotals").Rows);
				screen.Dispose();
			});
		}

		[Fact]
		public void TopMerchantsEarnedMostFirstAndPoorMerchantsClickedMostFirst()
		{
			UiThread.Run(() =>
			{
				// Both shared reports get the range before either grid is read.
				foreach (Form report in new Form[] { UIController.topMerchantsReport, UIController.poorMerchantsReport })
				{
					UiThread.Field<DateEdit>(report, "queryDate1").DateTime = Day;
					UiThread.Field<DateEdit>(report, "queryDate2").DateTime = Next;
				}
				DataTable top = Harness.Rows(UIController.topMerchantsReport, "gcTopMerchants");
				// Top lists earners by commission, Books with 30 ahead of Shop with 15; the
				// zero-commission merchants are absent.
				Assert.Equal(new[] { "Books", "Shop" }, top.Rows.Cast<DataRow>().Select(r => r["MERCHANT"].ToString()));
				Assert.Equal(15m, Convert.ToDecimal(top.Rows[1]["FINALCOMMISION"]));
				DataTable poor = Harness.Rows(UIController.poorMerchantsReport, "gcPoorMerchants");
				// Poor lists the zero-commission merchants by clicks, Games with 300 before Store
				// with 50.
				Assert.Equal(new[] { "Games", "Store" }, poor.Rows.Cast<DataRow>().Select(r => r["MERCHANT"].ToString()));
			});
		}

		[Fact]
		public void DetailsDialogsShowEachDayOverARangeThatCanBeChanged()
		{
			var seen = new List<string>();
			// For each dialog, the delegate records the day count and the first day's EPC, narrows
			// the range to Day, records the count again and cancels; Run returns one string per
			// dialog opened.
			List<string> shown = UiThread.Run(() =>
			{
				MerchantWatcher screen = watcher();
				DataTable overview = Harness.Rows(screen, "gcRevenueOverview");
				Harness.Select(screen, "gcRevenueOverview", overview.Rows.IndexOf(network(overview, "CJ main")));
				UiThread.Raise(screen, "gcRevenueOverview_DoubleClick");
				// Row 0 of the merchant grid is Shop, whose dialog text names CJ main Shop.
				Harness.Select(screen, "gcDetailReportTotals", 0);
				UiThread.Raise(screen, "gcDetailReportTotals_DoubleClick");
				screen.Dispose();
			}, (dialog, text) =>
			{
				string grid = dialog is NetworkDetails ? "gcNetworkDetails" : "gcMerchantDetails";
				DataTable days = Harness.Rows(dialog, grid);
				seen.Add(days.Rows.Count + " " + Convert.ToDouble(days.Rows[0]["EPC"]).ToString("0.00"));
				UiThread.Field<DateEdit>(dialog, "queryDate2").DateTime = Day;
				seen.Add(Harness.Rows(dialog, grid).Rows.Count.ToString());
				return DialogResult.Cancel;
			});
			Assert.Equal(2, shown.Count);
			Assert.Contains("|CJ main|", shown[0]);
			Assert.Contains("|CJ main Shop|", shown[1]);
			// EPC is 100 x commission / clicks: the network's first day 10 over 150, Shop's 10 over 100
			Assert.Equal(new[] { "2 6.67", "1", "2 10.00", "1" }, seen);
		}

		[Fact]
		public void ExportToXlsWritesTheGridsRows()
		{
			using (Harness.Opener opener = new Harness.Opener())
			{
				string written = null;
				UiThread.Run(() =>
				{
					TopMerchantsReport report = UIController.topMerchantsReport;
					report.Show();
					report.reportDate = Day;
					GridControl grid = UiThread.Field<GridControl>(report, "gcTopMerchants");
					// Exports land in Temp under the start folder; only a file written after
					// before counts, so older exports there are ignored.
					string folder = Path.Combine(Application.StartupPath, "Temp");
					DateTime before = DateTime.Now.AddSeconds(-1);
					// Pumping gives the report time to paint before the pointer targets it.
					UiThread.Pump(300);
					// a right click on the grid, then a click on the menu's first item
					Point at = grid.PointToScreen(new Point(40, 40));
					System.Diagnostics.Process.Start("xdotool", string.Format("sleep 0.3 mousemove {0} {1} click 3 sleep 0.7 mousemove {2} {3} click 1", at.X, at.Y, at.X + 15, at.Y + 8));
					UiThread.Pump(2500);
					// Single fails if no xls file, or more than one, was written since before.
					written = Directory.GetFiles(folder, "*.xls").Select(f => new FileInfo(f)).Where(f => f.LastWriteTime >= before).Single().FullName;
					report.Hide();
				});
				// the program's rows, highest earnings first, under the five column captions
				string[] cells = Regex.Matches(File.ReadAllText(written), "<ss:Data[^>]*>([^<]*)<").Cast<Match>().Select(cell => cell.Groups[1].Value).ToArray();
				// Skip passes the five captions. Because reportDate covers Day only, Shop shows
				// 10, and each row's last cell is 100 x commission / clicks: 15 for Books and 10
				// for Shop.
				Assert.Equal(new[] { "AW main", "Books", "200", "30", "15", "CJ main", "Shop", "100", "10", "10" }, cells.Skip(5).Take(10));
				// The export is also handed to the opener once, under the same path.
				Assert.Equal(written, opener.Opened(1).Single());
			}
		}
	}
}
