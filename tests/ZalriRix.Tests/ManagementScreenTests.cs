/*
 * Tests the Tools screens by taking them from UIController, setting their private editors by name
 * and raising their handlers on the UI thread. A callback answers every dialog: it fills
 * NetworkProperties, types into InputBox or takes the next answer from a queue. Because queued
 * answers are used in the order the dialogs appear, the order of the steps inside each Run
 * matters. Data is seeded directly through Harness.Account and Harness.Sales, and results are read
 * back from grid rows, Settings and Harness.Count.
 */
using System;
using System.Collections.Generic;
using System.Data;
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
	public class ManagementScreenTests
	{
		/// <summary>
		/// Day and Next are consecutive days, so sales can be seeded on both sides of a cut-off
		/// date.
		/// </summary>
		private static readonly DateTime Day = Harness.Day, Next = Harness.Day.AddDays(1);

		public ManagementScreenTests()
		{
			Harness.Clean();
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
				UiThread.Raise(list, "btnAdd_Click");
				// Copy keeps a snapshot of the rows, so later handler calls cannot change what is
				// asserted.
				afterAdd = Harness.Rows(list, "gcRegisteredNetworkList").Copy();
				Harness.Select(list, "gcRegisteredNetworkList", 0);
				UiThread.Raise(list, "btnModify_Click");
				afterModify = Harness.Rows(list, "gcRegisteredNetworkList").Copy();
				// Deleting an account with sales must be refused; truncating the commission table
				// removes those sales, so the second delete goes through.
				Harness.Sales(Convert.ToInt32(afterAdd.Rows[0]["RNCODE"]), "AW", Day, "Books", 10, "1");
				UiThread.Raise(list, "btnDelete_Click");
				afterRefusal = Harness.Rows(list, "gcRegisteredNetworkList").Copy();
				new NetworkCommision().truncateTable();
				UiThread.Raise(list, "btnDelete_Click");
				afterDelete = Harness.Rows(list, "gcRegisteredNetworkList").Copy();
				list.Dispose();
			}, (dialog, text) =>
			{
				if (!(dialog is NetworkProperties))
					return DialogResult.OK;
				// An rnCode of -1 marks the dialog opened by Add, where a new account is filled
				// in; otherwise it is the Modify dialog, whose stored password is read back and
				// whose name and active flag are changed.
				if (UiThread.Field<int>(dialog, "rnCode") == -1)
				{
					UiThread.Field<ImageComboBoxEdit>(dialog, "cbNetwork").EditValue = "AW";
					UiThread.Field<TextEdit>(dialog, "eNetworkName").Text = "My AW";
					UiThread.Field<TextEdit>(dialog, "eUserName").Text = "aw_user";
					UiThread.Field<TextEdit>(dialog, "ePassword").Text = "aw_pass";
				}
				else
				{
					loadedPassword = UiThread.Field<TextEdit>(dialog, "ePassword").Text;
					UiThread.Field<TextEdit>(dialog, "eNetworkName").Text = "Old AW";
					UiThread.Field<CheckEdit>(dialog, "cbActive").Checked = false;
				}
				UiThread.Raise(dialog, "OKBtn_Click");
				return DialogResult.OK;
			});
			// The new account must show its name, the network type AffiliWave, currency EUR and
			// Active "Yes".
			Assert.Equal("My AW AffiliWave EUR Yes", string.Join(" ", new[] { "NETWORKNAME", "NETWORKTYPE", "CURRENCYSYMBOL", "ACTIVENETWORK" }.Select(column => afterAdd.Rows[0][column])));
			Assert.Equal("aw_pass", loadedPassword);
			Assert.Equal("Old AW", afterModify.Rows[0]["NETWORKNAME"]);
			Assert.Equal("No", afterModify.Rows[0]["ACTIVENETWORK"]);
			// The modified account keeps its password, stored encrypted with the AW key.
			Assert.Equal("aw_pass", new AffCrypt("AW").Decrypt(afterModify.Rows[0]["USERPASSWORD"].ToString()));
			Assert.Contains(shown, text => text.Contains("could not be removed"));
			Assert.Single(afterRefusal.Rows);
			Assert.Empty(afterDelete.Rows);
		}

		[Fact]
		public void AGroupIsNamedAndGetsAndLosesMembers()
		{
			int cj = Harness.Account("CJ", "CJ main");
			Harness.Sales(cj, "CJ", Day, "Shop", 10, "1", "Store", 20, "0");
			// The name is 58 characters: 49 'g', then "-cut here". The group keeps the first 50,
			// which are the 49 'g' and the hyphen.
			string name = new string('g', 49) + "-cut here";
			var available = new List<string>();
			List<string> shown = UiThread.Run(() =>
			{
				GroupDefinition screen = UIController.groupDefinition;
				screen.Show();
				UiThread.Raise(screen, "btnAddGroup_Click");
				Assert.Equal(name.Substring(0, 50), UiThread.Field<ListBoxControl>(screen, "lbGroups").SelectedItem);
				// The new group must also appear in Merchant Watcher's group list.
				Assert.Contains(name.Substring(0, 50), UiThread.Field<ImageComboBoxEdit>(UIController.merchantWatcher, "cbGroup").Items.Cast<object>().Select(i => i.ToString()));

				UiThread.Field<ImageComboBoxEdit>(screen, "cbNetwork").EditValue = "CJ";
				ListBoxControl merchants = UiThread.Field<ListBoxControl>(screen, "lbAvailableMerchants");
				available.Add(string.Join(",", merchants.Items.Cast<object>()));
				// Index 1 is Store, so adding it leaves only "Shop" available and makes the member
				// show as "ClickJunction Store".
				merchants.SelectedIndex = 1;
				UiThread.Raise(screen, "btnAddMerchant_Click");
				available.Add(string.Join(",", merchants.Items.Cast<object>()));
				DataTable members = Harness.Rows(screen, "gcRegisteredGroupMerchants");
				available.Add(members.Rows[0]["NETWORKNAME"] + " " + members.Rows[0]["MERCHANT"]);
				Harness.Select(screen, "gcRegisteredGroupMerchants", 0);
				UiThread.Field<ImageComboBoxEdit>(screen, "cbNetwork").SelectedIndex = 0; // the blank entry
				UiThread.Raise(screen, "btnRemoveMerchant_Click");
				merchants.SelectedIndex = 0; // still the network's list: a member needs its network
				// With the blank network chosen this add must do nothing. After CJ is chosen
				// again, Store is back in the list and the member count is 0, giving "Shop,Store
				// 0".
				UiThread.Raise(screen, "btnAddMerchant_Click");
				UiThread.Field<ImageComboBoxEdit>(screen, "cbNetwork").EditValue = "CJ";
				available.Add(string.Join(",", merchants.Items.Cast<object>()) + " " + Harness.Rows(screen, "gcRegisteredGroupMerchants").Rows.Count);

				UiThread.Raise(screen, "btnDeleteSelected_Click");
				Assert.Empty(UiThread.Field<ListBoxControl>(screen, "lbGroups").Items);
				screen.Dispose();
			}, (dialog, text) => dialog is InputBox ? Harness.Type(dialog, name) : DialogResult.Yes);
			Assert.Equal(new[] { "Shop,Store", "Shop", "ClickJunction Store", "Shop,Store 0" }, available);
			Assert.Empty(new MerchantGroup().getGroupDefinitionList().Rows);
		}

		[Fact]
		public void DatabaseManagementDeletesOnlyAfterYes()
		{
			int cj = Harness.Account("CJ", "CJ main");
			int aw = Harness.Account("AW", "AW main");
			Harness.Sales(cj, "CJ", Day, "Shop", 10, "1");
			Harness.Sales(cj, "CJ", Next, "Shop", 10, "1");
			Harness.Sales(aw, "AW", Day, "Books", 10, "1");
			Harness.Sales(aw, "AW", Next, "Books", 10, "1");
			// The answers are used in order: No refuses the first old-data delete, then Yes for
			// the old-data delete, the network delete and the reset.
			Queue<DialogResult> confirm = new Queue<DialogResult>(new[] { DialogResult.No, DialogResult.Yes, DialogResult.Yes, DialogResult.Yes });
			var counts = new List<int>();
			List<string> shown = UiThread.Run(() =>
			{
				// With the cut-off at Next, the two rows dated Day are older, so the count goes
				// from 4 to 2 after the Yes.
				UiThread.Field<DateEdit>(UIController.databaseManagement, "queryDate").DateTime = Next;
				UiThread.Raise(UIController.databaseManagement, "btnDeleteOldData_Click");
				counts.Add(Harness.Count(""));
				UiThread.Raise(UIController.databaseManagement, "btnDeleteOldData_Click");
				counts.Add(Harness.Count(""));
				UIController.databaseManagement.Dispose();
				UiThread.Field<ImageComboBoxEdit>(UIController.databaseManagement, "cbNetwork").EditValue = cj.ToString();
				UiThread.Raise(UIController.databaseManagement, "btnDeleteNetworkData_Click");
				// Only AW rows are counted after CJ's data is deleted: AW's Next row must remain,
				// giving 1.
				counts.Add(Harness.Count("WHERE RNCODE=" + aw));
				UIController.databaseManagement.Dispose();
				UiThread.Raise(UIController.databaseManagement, "btnReset_Click");
				counts.Add(Harness.Count(""));
			}, (dialog, text) => text.StartsWith("Confirm") ? confirm.Dequeue() : DialogResult.OK);
			Assert.Equal(new[] { 4, 2, 1, 0 }, counts);
			Assert.Contains("records before " + Next.ToShortDateString(), shown[1]);
			Assert.Contains("records of CJ main?", shown[3]);
		}

		[Fact]
		public void OptionsChangeTheCurrencyOnlyAfterYesAndSaveNotificationAndFrequency()
		{
			int cj = Harness.Account("CJ", "CJ main");
			Harness.Sales(cj, "CJ", Day, "Shop", 10, "1");
			Queue<DialogResult> confirm = new Queue<DialogResult>(new[] { DialogResult.No, DialogResult.Yes });
			var kept = new List<string>();
			UiThread.Run(() =>
			{
				// notifications were off: ticking the box alone turns on its first choice
				OptionsForm first = UIController.optionsForm;
				first.Show();
				UiThread.Field<CheckEdit>(first, "cbRevenueNotification").Checked = true;
				UiThread.Raise(first, "OKBtn_Click");
				kept.Add("notification " + Settings.RevenueNotificationState);
				// On the first pass the currency change is answered No, so EUR stays and the one
				// sale remains. On the second it is answered Yes, giving USD with the sales count
				// at 0.
				for (int save = 0; save < 2; save++)
				{
					OptionsForm options = UIController.optionsForm;
					options.Show();
					UiThread.Field<ImageComboBoxEdit>(options, "cbCurrency").EditValue = "USD";
					UiThread.Field<CheckEdit>(options, "cbRevenueNotification").Checked = true;
					UiThread.Field<RadioGroup>(options, "rgNotification").EditValue = 2;
					UiThread.Field<ImageComboBoxEdit>(options, "cbDataRetrieveFrequency").EditValue = 60;
					UiThread.Raise(options, "OKBtn_Click");
					kept.Add(Settings.defaultCurrency + " " + Harness.Count(""));
				}
				// opened from the menu twice, each time closed with Cancel
				UIController.optionsForm.ShowDialog();
				UIController.optionsForm.ShowDialog();
			}, (dialog, text) =>
			{
				// Dialogs other than the Options form are the currency confirmations, taken from
				// the queue as No, then Yes.
				if (!(dialog is OptionsForm))
					return confirm.Dequeue();
				// Each Cancel-closed opening must already show "US Dollar", saved by the second
				// pass.
				kept.Add(UiThread.Field<ImageComboBoxEdit>(dialog, "cbCurrency").Text);
				return DialogResult.Cancel;
			});
			Assert.Equal(new[] { "notification 1", "EUR 1", "USD 0", "US Dollar", "US Dollar" }, kept);
			Assert.Equal(2, Settings.RevenueNotificationState);
			Assert.Equal(60, Settings.DataRetrieveFrequency);
		}

		[Fact]
		public void TheTestButtonSendsAMail()
		{
			int port;
			// MailReceiver starts a local server and gives back the port it listens on.
			using (Harness.Server receiver = Harness.MailReceiver(out port))
			{
				string loadedPort = null;
				int storedPort = 0;
				List<string> shown = UiThread.Run(() =>
				{
					OptionsForm options = UIController.optionsForm;
					options.Show();
					TextEdit portBox = UiThread.Field<TextEdit>(options, "eSMTPPort");
					loadedPort = portBox.Text;
					UiThread.Field<CheckEdit>(options, "cbActivateMailer").Checked = true;
					UiThread.Field<TextEdit>(options, "eSMTPServer").Text = "127.0.0.1";
					portBox.Text = port.ToString();
					UiThread.Field<TextEdit>(options, "eMailFromAddress").Text = "me@example.com";
					// The test mail goes to the port typed just before, that is, the local
					// receiver.
					UiThread.Raise(options, "btnTest_Click");
					// the port typed back after the test is the one OK keeps
					portBox.Text = loadedPort;
					UiThread.Raise(options, "OKBtn_Click");
					storedPort = Settings.MailSMTPPort;
				}, (dialog, text) => DialogResult.OK);
				Assert.Contains("Test mail send succesfully!", Assert.Single(shown));
				// OK must store the port shown when the form was loaded, since it was typed back
				// before saving.
				Assert.Equal(loadedPort, storedPort.ToString());
				Assert.NotNull(receiver.Printed("Subject: Zalririx Test Mail"));
				// The receiver must have got the test subject and a To line carrying the From
				// address that was entered.
				Assert.Contains(receiver.Lines, line => line.Contains("To: <me@example.com>"));
			}
		}

		[Fact]
		public void APasswordIsEnabledWhenTypedTwiceAndDisabledOnlyWithIt()
		{
			// The first InputBox answer goes to the first disable attempt and is wrong; the second
			// disable gets the right password.
			Queue<string> typed = new Queue<string>(new[] { "wrong", "s3cret" });
			var active = new List<bool>();
			List<string> shown = UiThread.Run(() =>
			{
				OptionsForm options = UIController.optionsForm;
				options.Show();
				TabControl pages = UiThread.Field<TabControl>(options, "TCSettings");
				pages.SelectedTab = UiThread.Field<TabPage>(options, "PagePasword");
				UiThread.Field<TextEdit>(options, "eUserPassword1").Text = "s3cret";
				// The two entries differ only in the case of the last letter, so enabling must
				// fail and protection stays off.
				UiThread.Field<TextEdit>(options, "eUserPassword2").Text = "s3creT";
				UiThread.Raise(options, "btnEnablePassword_Click");
				active.Add(Settings.PasswordProtectionIsActive);
				UiThread.Field<TextEdit>(options, "eUserPassword2").Text = "s3cret";
				UiThread.Field<CheckEdit>(options, "cbAutoLockApplication").Checked = true;
				UiThread.Raise(options, "btnEnablePassword_Click");
				active.Add(Settings.AutoLockGUI);
				// The first disable is given the wrong password and must leave protection on; the
				// second, with the right one, turns it off.
				UiThread.Raise(options, "btnDisablePassword_Click");
				active.Add(Settings.PasswordProtectionIsActive);
				UiThread.Raise(options, "btnDisablePassword_Click");
				active.Add(Settings.PasswordProtectionIsActive);
				options.Close();
			}, (dialog, text) => dialog is InputBox ? Harness.Type(dialog, typed.Dequeue()) : DialogResult.OK);
			Assert.Equal(new[] { false, true, true, false }, active);
			Assert.Contains("Passwords do not match", shown[0]);
			Assert.Contains("Password is wrong.", shown[2]);
		}
	}
}
