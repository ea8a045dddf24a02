using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;
using ZalriRix.Common;
using ZalriRix.DBController;
using ZalriRix.UI;
using ZalriRix.UI.UICClass;

namespace ZalriRix.Tests
{
	/// <summary>
	/// The Tools screens: J11 Accounts, J12 Merchant Watcher Settings, J13 Database Management,
	/// J14 Options.
	/// </summary>
	[Collection("Database")]
	public class H6ManagementTests
	{
		private static readonly DateTime Day = H6.Day, Next = H6.Day.AddDays(1);

		public H6ManagementTests()
		{
			H6.Clean();
		}

		private static void click(Form form, string handler)
		{
			UiThread.Call(form, handler, null, EventArgs.Empty);
		}

		/// <summary>Types the text into an InputBox and presses its OK button.</summary>
		private static DialogResult type(Form inputBox, string text)
		{
			H6.Control<TextEdit>(inputBox, "eText").Text = text;
			return DialogResult.OK;
		}

		[Fact]
		public void AccountsAreAddedModifiedAndKeptWhileTheyHaveData()
		{
			string loadedPassword = null;
			DataTable afterAdd = null, afterModify = null, afterRefusal = null, afterDelete = null;
			List<string> shown = UiThread.Run(() =>
			{
				RegisteredNetworkList list = UIController.registeredNetworkList;
				list.Show();
				click(list, "btnAdd_Click");
				afterAdd = H6.Rows(list, "gcRegisteredNetworkList").Copy();
				H6.Select(list, "gcRegisteredNetworkList", 0);
				click(list, "btnModify_Click");
				afterModify = H6.Rows(list, "gcRegisteredNetworkList").Copy();
				H6.Sales(Convert.ToInt32(afterAdd.Rows[0]["RNCODE"]), "AW", Day, "Books", 10, "1");
				click(list, "btnDelete_Click");
				afterRefusal = H6.Rows(list, "gcRegisteredNetworkList").Copy();
				new NetworkCommision().truncateTable();
				click(list, "btnDelete_Click");
				afterDelete = H6.Rows(list, "gcRegisteredNetworkList").Copy();
				list.Dispose();
			}, (dialog, text) =>
			{
				if (!(dialog is NetworkProperties))
					return DialogResult.OK;
				if (UiThread.Field<int>(dialog, "rnCode") == -1)
				{
					H6.Control<ImageComboBoxEdit>(dialog, "cbNetwork").EditValue = "AW";
					H6.Control<TextEdit>(dialog, "eNetworkName").Text = "My AW";
					H6.Control<TextEdit>(dialog, "eUserName").Text = "aw_user";
					H6.Control<TextEdit>(dialog, "ePassword").Text = "aw_pass";
				}
				else
				{
					loadedPassword = H6.Control<TextEdit>(dialog, "ePassword").Text;
					H6.Control<TextEdit>(dialog, "eNetworkName").Text = "Old AW";
					H6.Control<CheckEdit>(dialog, "cbActive").Checked = false;
				}
				click(dialog, "OKBtn_Click");
				return DialogResult.OK;
			});
			Assert.Equal("My AW AffiliWave EUR Yes", string.Join(" ", new[] { "NETWORKNAME", "NETWORKTYPE", "CURRENCYSYMBOL", "ACTIVENETWORK" }.Select(column => afterAdd.Rows[0][column])));
			Assert.Equal("aw_pass", loadedPassword);
			Assert.Equal("Old AW", afterModify.Rows[0]["NETWORKNAME"]);
			Assert.Equal("No", afterModify.Rows[0]["ACTIVENETWORK"]);
			Assert.Equal("aw_pass", new AffCrypt("AW").Decrypt(afterModify.Rows[0]["USERPASSWORD"].ToString()));
			Assert.Contains(shown, text => text.Contains("could not be removed"));
			Assert.Single(afterRefusal.Rows);
			Assert.Empty(afterDelete.Rows);
		}

		[Fact]
		public void AGroupIsNamedAndGetsAndLosesMembers()
		{
			int cj = H6.Account("CJ", "CJ main");
			H6.Sales(cj, "CJ", Day, "Shop", 10, "1", "Store", 20, "0");
			string name = new string('g', 49) + "-cut here";
			var available = new List<string>();
			List<string> shown = UiThread.Run(() =>
			{
				GroupDefinition screen = UIController.groupDefinition;
				screen.Show();
				click(screen, "btnAddGroup_Click");
				Assert.Equal(name.Substring(0, 50), H6.Control<ListBoxControl>(screen, "lbGroups").SelectedItem);
				Assert.Contains(name.Substring(0, 50), H6.Control<ImageComboBoxEdit>(UIController.merchantWatcher, "cbGroup").Items.Cast<object>().Select(i => i.ToString()));

				H6.Control<ImageComboBoxEdit>(screen, "cbNetwork").EditValue = "CJ";
				ListBoxControl merchants = H6.Control<ListBoxControl>(screen, "lbAvailableMerchants");
				available.Add(string.Join(",", merchants.Items.Cast<object>()));
				merchants.SelectedIndex = 1;
				click(screen, "btnAddMerchant_Click");
				available.Add(string.Join(",", merchants.Items.Cast<object>()));
				DataTable members = H6.Rows(screen, "gcRegisteredGroupMerchants");
				available.Add(members.Rows[0]["NETWORKNAME"] + " " + members.Rows[0]["MERCHANT"]);
				H6.Select(screen, "gcRegisteredGroupMerchants", 0);
				H6.Control<ImageComboBoxEdit>(screen, "cbNetwork").SelectedIndex = 0; // the blank entry
				click(screen, "btnRemoveMerchant_Click");
				H6.Control<ImageComboBoxEdit>(screen, "cbNetwork").EditValue = "CJ";
				available.Add(string.Join(",", merchants.Items.Cast<object>()) + " " + H6.Rows(screen, "gcRegisteredGroupMerchants").Rows.Count);

				click(screen, "btnDeleteSelected_Click");
				Assert.Empty(H6.Control<ListBoxControl>(screen, "lbGroups").Items);
				screen.Dispose();
			}, (dialog, text) => dialog is InputBox ? type(dialog, name) : DialogResult.Yes);
			Assert.Equal(new[] { "Shop,Store", "Shop", "ClickJunction Store", "Shop,Store 0" }, available);
			Assert.Empty(new MerchantGroup().getGroupDefinitionList().Rows);
		}

		[Fact]
		public void DatabaseManagementDeletesOnlyAfterYes()
		{
			int cj = H6.Account("CJ", "CJ main");
			int aw = H6.Account("AW", "AW main");
			H6.Sales(cj, "CJ", Day, "Shop", 10, "1");
			H6.Sales(cj, "CJ", Next, "Shop", 10, "1");
			H6.Sales(aw, "AW", Day, "Books", 10, "1");
			H6.Sales(aw, "AW", Next, "Books", 10, "1");
			Queue<DialogResult> confirm = new Queue<DialogResult>(new[] { DialogResult.No, DialogResult.Yes, DialogResult.Yes, DialogResult.Yes });
			var counts = new List<int>();
			List<string> shown = UiThread.Run(() =>
			{
				H6.Control<DateEdit>(UIController.databaseManagement, "queryDate").DateTime = Next;
				click(UIController.databaseManagement, "btnDeleteOldData_Click");
				counts.Add(H6.Count(""));
				click(UIController.databaseManagement, "btnDeleteOldData_Click");
				counts.Add(H6.Count(""));
				UIController.databaseManagement.Dispose();
				H6.Control<ImageComboBoxEdit>(UIController.databaseManagement, "cbNetwork").EditValue = cj.ToString();
				click(UIController.databaseManagement, "btnDeleteNetworkData_Click");
				counts.Add(H6.Count("WHERE RNCODE=" + aw));
				UIController.databaseManagement.Dispose();
				click(UIController.databaseManagement, "btnReset_Click");
				counts.Add(H6.Count(""));
			}, (dialog, text) => text.StartsWith("Confirm") ? confirm.Dequeue() : DialogResult.OK);
			Assert.Equal(new[] { 4, 2, 1, 0 }, counts);
			Assert.Contains("records before " + Next.ToShortDateString(), shown[1]);
			Assert.Contains("records of CJ main?", shown[3]);
		}

		[Fact]
		public void OptionsChangeTheCurrencyOnlyAfterYesAndSaveNotificationAndFrequency()
		{
			int cj = H6.Account("CJ", "CJ main");
			H6.Sales(cj, "CJ", Day, "Shop", 10, "1");
			Queue<DialogResult> confirm = new Queue<DialogResult>(new[] { DialogResult.No, DialogResult.Yes });
			var kept = new List<string>();
			UiThread.Run(() =>
			{
				for (int save = 0; save < 2; save++)
				{
					OptionsForm options = UIController.optionsForm;
					options.Show();
					H6.Control<ImageComboBoxEdit>(options, "cbCurrency").EditValue = "USD";
					H6.Control<CheckEdit>(options, "cbRevenueNotification").Checked = true;
					H6.Control<RadioGroup>(options, "rgNotification").EditValue = 2;
					H6.Control<ImageComboBoxEdit>(options, "cbDataRetrieveFrequency").EditValue = 60;
					click(options, "OKBtn_Click");
					kept.Add(Settings.defaultCurrency + " " + H6.Count(""));
				}
				// opened from the menu twice, each time closed with Cancel
				UIController.optionsForm.ShowDialog();
				UIController.optionsForm.ShowDialog();
			}, (dialog, text) =>
			{
				if (!(dialog is OptionsForm))
					return confirm.Dequeue();
				kept.Add(H6.Control<ImageComboBoxEdit>(dialog, "cbCurrency").Text);
				return DialogResult.Cancel;
			});
			Assert.Equal(new[] { "EUR 1", "USD 0", "US Dollar", "US Dollar" }, kept);
			Assert.Equal(2, Settings.RevenueNotificationState);
			Assert.Equal(60, Settings.DataRetrieveFrequency);
		}

		[Fact]
		public void TheTestButtonSendsAMail()
		{
			var received = new List<string>();
			int port;
			Process receiver = H6.MailReceiver(received, out port);
			try
			{
				List<string> shown = UiThread.Run(() =>
				{
					OptionsForm options = UIController.optionsForm;
					options.Show();
					H6.Control<CheckEdit>(options, "cbActivateMailer").Checked = true;
					H6.Control<TextEdit>(options, "eSMTPServer").Text = "127.0.0.1";
					H6.Control<TextEdit>(options, "eSMTPPort").Text = port.ToString();
					H6.Control<TextEdit>(options, "eMailFromAddress").Text = "me@example.com";
					click(options, "btnTest_Click");
					options.Close();
				}, (dialog, text) => DialogResult.OK);
				Assert.Contains("Test mail send succesfully!", Assert.Single(shown));
				Assert.True(H6.Received(received, "Subject: Zalririx Test Mail"), string.Join("\n", received));
				Assert.Contains(received, line => line.Contains("To: <me@example.com>"));
			}
			finally
			{
				H6.Stop(receiver);
			}
		}

		[Fact]
		public void APasswordIsEnabledWhenTypedTwiceAndDisabledOnlyWithIt()
		{
			Queue<string> typed = new Queue<string>(new[] { "wrong", "s3cret" });
			var active = new List<bool>();
			List<string> shown = UiThread.Run(() =>
			{
				OptionsForm options = UIController.optionsForm;
				options.Show();
				TabControl pages = H6.Control<TabControl>(options, "TCSettings");
				pages.SelectedTab = H6.Control<TabPage>(options, "PagePasword");
				H6.Control<TextEdit>(options, "eUserPassword1").Text = "s3cret";
				H6.Control<TextEdit>(options, "eUserPassword2").Text = "s3creT";
				click(options, "btnEnablePassword_Click");
				active.Add(Settings.PasswordProtectionIsActive);
				H6.Control<TextEdit>(options, "eUserPassword2").Text = "s3cret";
				H6.Control<CheckEdit>(options, "cbAutoLockApplication").Checked = true;
				click(options, "btnEnablePassword_Click");
				active.Add(Settings.AutoLockGUI);
				click(options, "btnDisablePassword_Click");
				active.Add(Settings.PasswordProtectionIsActive);
				click(options, "btnDisablePassword_Click");
				active.Add(Settings.PasswordProtectionIsActive);
				options.Close();
			}, (dialog, text) => dialog is InputBox ? type(dialog, typed.Dequeue()) : DialogResult.OK);
			Assert.Equal(new[] { false, true, true, false }, active);
			Assert.Contains("Passwords do not match", shown[0]);
			Assert.Contains("Password is wrong.", shown[2]);
		}
	}
}
