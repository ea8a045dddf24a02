using System;
using System.Data;
using Xunit;
using ZalriRix.DBController;

namespace ZalriRix.Tests
{
	/// <summary>
	/// The rules of the stored sales (NetworkCommision) and rates (Currency) that the retrieval
	/// tests do not reach, against the embedded database made from the shipped schema.
	/// </summary>
	[Collection("Database")]
	public class StoredSalesAndRatesTests
	{
		public StoredSalesAndRatesTests()
		{
			Harness.Clean();
		}

		[Fact]
		public void ADaySavedTwiceIsReplacedAndARepeatedMerchantAdded()
		{
			int account = Harness.Account("CJ");
			Harness.Sales(account, "CJ", Harness.Day, "Shop", 99, "99");
			Harness.Sales(account, "CJ", Harness.Day, "Shop", 10, "2.5", "Shop", 5, "1.25", "Store", 0, "0");

			DataTable rows = new NetworkCommision().getCommisionTableMerchantTotals(account, Harness.Day, Harness.Day, string.Empty);
			Assert.Equal(2, rows.Rows.Count);
			Assert.Equal("Shop", rows.Rows[0]["MERCHANT"]);
			Assert.Equal(15L, Convert.ToInt64(rows.Rows[0]["CLICK"]));
			Assert.Equal(3.75m, Convert.ToDecimal(rows.Rows[0]["FINALCOMMISION"]));
		}

		[Fact]
		public void TheNearestRateIgnoresLaterDaysAndIsZeroWithoutAnEarlierOne()
		{
			Currency currency = new Currency();
			currency.saveCurrency(Harness.Day.AddDays(-2), "EUR", "USD", 1.2);
			currency.saveCurrency(Harness.Day.AddDays(1), "EUR", "USD", 1.3);

			Assert.Equal(1.2, currency.getNearestCurrency(Harness.Day, "EUR", "USD"));
			Assert.Equal(0, currency.getNearestCurrency(Harness.Day.AddDays(-3), "EUR", "USD"));
		}
	}
}
