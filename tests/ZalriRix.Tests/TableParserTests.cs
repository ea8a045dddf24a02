/*
 * Feeds hand-written report pages to TableParser.DecodeTableData and checks the MERCHANT, CLICK
 * and COMMISION columns it returns. Each page is wrapped in the program's internal page record
 * through reflection, one page per call. The network id and report number pick the table
 * definition. The cases cover skipping headers and footers, a nested table, decimal commas and an
 * unreadable amount.
 */
using System;
using System.Collections;
using System.Data;
using Xunit;
using ZalriRix.BusinessLogic;

namespace ZalriRix.Tests
{
	/// <summary>
	/// TableParser on report pages laid out as the repository's table definitions say.
	/// </summary>
	public class TableParserTests
	{
		private static DataTable decode(string netId, int reportNo, string html)
		{
			// pageResponse is internal to the program: the readers' page records are made the same way here
			Type pageResponse = typeof(TableParser).Assembly.GetType("ZalriRix.BusinessLogic.pageResponse");
			ArrayList pages = new ArrayList();
			// Activator matches the constructor by its arguments: report number, then page html.
			pages.Add(Activator.CreateInstance(pageResponse, reportNo, html));
			return new TableParser().DecodeTableData(netId, pages);
		}

		[Fact]
		public void TheDefinedTableAndColumnsAreReadPastHeaderAndFooter()
		{
			// CJ: second table, 2 header rows, 1 footer row, merchant 2, clicks 5, commission 3
			DataTable rows = decode("CJ", 1,
				"<html><body>\n<table><tr><td>Menu</td></tr></table>\n<table class=\"report\">\n" +
				"<tr><td colspan=\"5\">Commissions</td></tr>\n" +
				"<tr><th>Id</th><th>Merchant</th><th>Commission</th><th>Sales</th><th>Clicks</th></tr>\n<!-- rows -->\n" +
				"<tr><td>1</td><td><a href=\"#\">Gadget Hub</a></td><td>$1,234.56</td><td>3</td><td>1,200</td></tr>\n" +
				"<tr><td>2</td><td>Kitchen Corner</td><td>$12.40</td><td>0</td><td>45</td></tr>\n" +
				"<tr><td>3</td><td>&nbsp;</td><td>$1.00</td><td>0</td><td>5</td></tr>\n" +
				"<tr><td></td><td>Total</td><td>$1,247.96</td><td>3</td><td>1,250</td></tr>\n</table>\n" +
				"<table><tr><td>Page 1</td></tr></table>\n</body></html>");

			// The Menu and Page 1 tables are skipped, and neither the Total footer nor the row
			// with a blank merchant is returned.
			Assert.Equal(2, rows.Rows.Count);
			// The link's text is kept without its tag.
			Assert.Equal("Gadget Hub", rows.Rows[0]["MERCHANT"]);
			// Thousands commas and the dollar sign are dropped: 1,200 gives 1200 and $1,234.56
			// gives 1234.56.
			Assert.Equal(1200, rows.Rows[0]["CLICK"]);
			Assert.Equal(1234.56, (double)rows.Rows[0]["COMMISION"], 6);
			Assert.Equal("Kitchen Corner", rows.Rows[1]["MERCHANT"]);
			Assert.Equal(45, rows.Rows[1]["CLICK"]);
		}

		[Fact]
		public void ATableNestedInTheLastTableOfThePageKeepsTheRowsAfterIt()
		{
			// CJ's report table, the page's last, with a table nested in a merchant cell
			DataTable rows = decode("CJ", 1,
				"<html><body>\n<table><tr><td>Menu</td></tr></table>\n<table class=\"report\">\n" +
				"<tr><td colspan=\"5\">Commissions</td></tr>\n" +
				"<tr><th>Id</th><th>Merchant</th><th>Commission</th><th>Sales</th><th>Clicks</th></tr>\n" +
				"<tr><td>1</td><td><table><tr><td>Gadget Hub</td></tr></table></td><td>$20.00</td><td>1</td><td>400</td></tr>\n" +
				"<tr><td>2</td><td>Kitchen Corner</td><td>$12.40</td><td>0</td><td>45</td></tr>\n" +
				"<tr><td></td><td>Total</td><td>$32.40</td><td>1</td><td>445</td></tr>\n</table>\n</body></html>");

			// The inner table closing inside the merchant cell does not end the report table, so
			// Kitchen Corner is still read and the merchant is the inner cell's text.
			Assert.Equal(2, rows.Rows.Count);
			Assert.Equal("Gadget Hub", rows.Rows[0]["MERCHANT"]);
			Assert.Equal(400, rows.Rows[0]["CLICK"]);
			Assert.Equal("Kitchen Corner", rows.Rows[1]["MERCHANT"]);
			Assert.Equal(12.4, (double)rows.Rows[1]["COMMISION"], 6);
		}

		[Fact]
		public void TheLastTableIsReadWithDecimalCommasAndAnUnreadableAmountIsZero()
		{
			// AW report 2: last table, 2 header rows, no footer, merchant 1, clicks 2, commission 4
			DataTable rows = decode("AW", 2,
				"<table><tr><td>Menu</td></tr></table>\n<table>\n<tr><td colspan=\"4\">Leads</td></tr>\n" +
				"<tr><th>Merchant</th><th>Leads</th><th>Status</th><th>Commission</th></tr>\n" +
				"<tr><td>Acme Books</td><td>1.500</td><td>ok</td><td>1.234,50 &euro;</td></tr>\n" +
				"<tr><td>Fox Fashion</td><td>3</td><td>pending</td><td>n/a</td></tr>\n</table>");

			Assert.Equal(2, rows.Rows.Count);
			// With decimal commas the dot groups thousands: 1.500 reads as 1500, and 1.234,50 with
			// the euro entity reads as 1234.5.
			Assert.Equal(1500, rows.Rows[0]["CLICK"]);
			Assert.Equal(1234.5, (double)rows.Rows[0]["COMMISION"], 6);
			Assert.Equal("Fox Fashion", rows.Rows[1]["MERCHANT"]);
			// n/a cannot be read, so the row is kept with a commission of 0.
			Assert.Equal(0.0, (double)rows.Rows[1]["COMMISION"]);
		}
	}
}
