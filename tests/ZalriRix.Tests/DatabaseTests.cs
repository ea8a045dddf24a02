using System;
using System.Data;
using Xunit;
using ZalriRix.DataAccessLayer;
using ZalriRix.DBController;

namespace ZalriRix.Tests
{
	/// <summary>
	/// The controllers' rules against the embedded database made from the shipped schema.
	/// </summary>
	[Collection("Database")]
	public class DatabaseTests
	{
		private static readonly DateTime Day = new DateTime(2026, 3, 14);

		public DatabaseTests()
		{
			foreach (string table in new string[] { "NETWORKCOMMISION", "MERCHANTGROUP", "GROUPDEFINITION", "REGISTEREDNETWORK", "CURRENCYTABLE", "SETTINGS" })
				DatabasePool.dataPool.execSQL("DELETE FROM " + table);
		}

		private static DataTable commisionRows(params object[] merchantClickCommision)
		{
			DataTable table = new DataTable();
			table.Columns.Add("MERCHANT");
			table.Columns.Add("CLICK");
			table.Columns.Add("COMMISION");
			for (int i = 0; i < merchantClickCommision.Length; i += 3)
				table.Rows.Add(merchantClickCommision[i], merchantClickCommision[i + 1], merchantClickCommision[i + 2]);
			return table;
		}

		private static int addAccount(string netId)
		{
			Assert.True(new Network().addToRegisteredNetworkList(netId, netId + " account", "user", "secret", "USD", "site"));
			return Convert.ToInt32(DatabasePool.dataPool.selectSQL("SELECT MAX(RNCODE) AS RNCODE FROM REGISTEREDNETWORK").Tables[0].Rows[0]["RNCODE"]);
		}

		[Fact]
		public void AccountsAreNumberedAndTheirPasswordsEncrypted()
		{
			int first = addAccount("CJ");
			int second = addAccount("AW");
			Assert.Equal(1, first);
			Assert.Equal(2, second);
			DataRow account = new Network().getRegisteredNetwork(second).Rows[0];
			Assert.NotEqual("secret", account["USERPASSWORD"].ToString());
			Assert.Equal("secret", new ZalriRix.Common.AffCrypt("AW").Decrypt(account["USERPASSWORD"].ToString()));
		}

		[Fact]
		public void AnAccountWithCollectedDataIsNotDeleted()
		{
			int withData = addAccount("CJ");
			int withoutData = addAccount("TD");
			new NetworkCommision().saveNetworkCommisionTable(withData, "CJ", "USD", 1, Day, commisionRows("Shop", 10, "2.5"));

			Assert.False(new Network().deleteRegisteredNetwork(withData));
			Assert.True(new Network().deleteRegisteredNetwork(withoutData));
			Assert.Equal(1, new Network().getCompleteRegisteredNetworkList().Rows.Count);
		}

		[Fact]
		public void ADaySavedTwiceIsReplacedAndARepeatedMerchantAdded()
		{
			int account = addAccount("CJ");
			NetworkCommision commision = new NetworkCommision();
			commision.saveNetworkCommisionTable(account, "CJ", "EUR", 2, Day, commisionRows("Shop", 99, "99"));
			commision.saveNetworkCommisionTable(account, "CJ", "EUR", 2, Day, commisionRows("Shop", 10, "2.5", "Shop", 5, "1.25", "Store", 0, "0"));

			DataTable rows = commision.getCommisionTableMerchantTotals(account, Day, Day, string.Empty);
			Assert.Equal(2, rows.Rows.Count);
			Assert.Equal("Shop", rows.Rows[0]["MERCHANT"]);
			Assert.Equal(15L, Convert.ToInt64(rows.Rows[0]["CLICK"]));
			Assert.Equal(7.5m, Convert.ToDecimal(rows.Rows[0]["FINALCOMMISION"]));
		}

		[Fact]
		public void TheGroupFilterKeepsOnlyTheGroupsMerchants()
		{
			int account = addAccount("CJ");
			NetworkCommision commision = new NetworkCommision();
			commision.saveNetworkCommisionTable(account, "CJ", "USD", 1, Day, commisionRows("Shop", 10, "2", "Store", 20, "4"));
			MerchantGroup group = new MerchantGroup();
			Assert.True(group.addGroupDefinition("Watched"));
			Assert.True(group.addMerchant("Watched", "CJ", "Store"));

			DataTable filtered = commision.getCommisionTable(0, Day, Day, "Watched");
			Assert.Single(filtered.Rows);
			Assert.Equal("Store", filtered.Rows[0]["MERCHANT"]);
			Assert.Equal(2, commision.getCommisionTable(0, Day, Day, string.Empty).Rows.Count);
			DataTable notInGroup = group.getAvailableMerchants("Watched", "CJ");
			Assert.Single(notInGroup.Rows);
			Assert.Equal("Shop", notInGroup.Rows[0]["MERCHANT"]);
		}

		[Fact]
		public void TheNearestEarlierRateIsTaken()
		{
			Currency currency = new Currency();
			currency.saveCurrency(Day.AddDays(-10), "EUR", "USD", 1.1);
			currency.saveCurrency(Day.AddDays(-2), "EUR", "USD", 1.2);
			currency.saveCurrency(Day.AddDays(-2), "EUR", "USD", 1.25);
			currency.saveCurrency(Day.AddDays(3), "EUR", "USD", 1.3);

			Assert.Equal(1.25, currency.getNearestCurrency(Day, "EUR", "USD"));
			Assert.Equal(0, currency.getNearestCurrency(Day.AddDays(-11), "EUR", "USD"));
		}

		[Fact]
		public void SettingsHaveTheirDefaultsUntilWritten()
		{
			Assert.Equal(0, Settings.NumberOfExecution);
			Assert.Equal(1, Settings.RevenueNotificationState);
			Assert.False(Settings.PasswordProtectionIsActive);
			Assert.Equal(DateTime.Today.AddDays(-1), Settings.updateTime);

			Settings.NumberOfExecution++;
			Settings.Password = "x";
			Settings.AutoLockGUI = true;
			Assert.Equal(1, Settings.NumberOfExecution);
			Assert.True(Settings.AutoLockGUI);
		}
	}
}
