using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using ZalriRix.DataAccessLayer;
using ZalriRix.DBController;

namespace ZalriRix.Tests
{
	/// <summary>
	/// Data and outside servers for the screen and system job tests (H6*).
	/// </summary>
	internal static class H6
	{
		public static readonly DateTime Day = new DateTime(2026, 2, 10);

		public static string Root([CallerFilePath] string source = "")
		{
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", ".."));
		}

		public static void Clean()
		{
			foreach (string table in new string[] { "NETWORKCOMMISION", "MERCHANTGROUP", "GROUPDEFINITION", "REGISTEREDNETWORK", "CURRENCYTABLE", "SETTINGS" })
				DatabasePool.dataPool.execSQL("DELETE FROM " + table);
			Settings.defaultCurrency = "EUR";
		}

		public static int Account(string netId, string name)
		{
			new Network().addToRegisteredNetworkList(netId, name, "user", "secret", "EUR", "");
			return Convert.ToInt32(DatabasePool.dataPool.selectSQL("SELECT MAX(RNCODE) AS RNCODE FROM REGISTEREDNETWORK").Tables[0].Rows[0]["RNCODE"]);
		}

		/// <summary>Stores a day's rows of merchant, clicks, commission as a retrieval does (rate 1).</summary>
		public static void Sales(int rnCode, string netId, DateTime day, params object[] merchantClickCommision)
		{
			DataTable table = new DataTable();
			table.Columns.Add("MERCHANT");
			table.Columns.Add("CLICK");
			table.Columns.Add("COMMISION");
			for (int i = 0; i < merchantClickCommision.Length; i += 3)
				table.Rows.Add(merchantClickCommision[i], merchantClickCommision[i + 1], merchantClickCommision[i + 2]);
			new NetworkCommision().saveNetworkCommisionTable(rnCode, netId, "EUR", 1, day, table);
		}

		public static int Count(string where)
		{
			return Convert.ToInt32(DatabasePool.dataPool.selectSQL("SELECT COUNT(*) AS N FROM NETWORKCOMMISION " + where).Tables[0].Rows[0]["N"]);
		}

		public static DataTable Rows(object form, string grid)
		{
			return (DataTable)UiThread.Field<GridControl>(form, grid).DataSource;
		}

		/// <summary>Selects one row of a grid as a click on it does.</summary>
		public static void Select(object form, string grid, int row)
		{
			DataGridView table = UiThread.Field<GridControl>(form, grid).Controls.OfType<DataGridView>().First();
			table.ClearSelection();
			table.Rows[row].Selected = true;
		}

		public static T Control<T>(object form, string name)
		{
			return UiThread.Field<T>(form, name);
		}

		public static int FreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}

		/// <summary>Starts a child process whose output lines are collected.</summary>
		public static Process Start(string file, string arguments, List<string> output)
		{
			ProcessStartInfo start = new ProcessStartInfo(file, arguments);
			start.WorkingDirectory = Root();
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			Process process = Process.Start(start);
			DataReceivedEventHandler collect = (sender, e) => { if (e.Data != null) lock (output) output.Add(e.Data); };
			process.OutputDataReceived += collect;
			process.ErrorDataReceived += collect;
			process.BeginOutputReadLine();
			process.BeginErrorReadLine();
			return process;
		}

		/// <summary>The mail receiver; what it prints is collected in output.</summary>
		public static Process MailReceiver(List<string> output, out int port)
		{
			port = FreePort();
			Process receiver = Start("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:" + port, output);
			DateTime limit = DateTime.Now.AddSeconds(10);
			while (DateTime.Now < limit)
				try { new TcpClient("127.0.0.1", port).Close(); break; }
				catch (SocketException) { System.Threading.Thread.Sleep(100); }
			return receiver;
		}

		/// <summary>Waits until a collected line contains the text.</summary>
		public static bool Received(List<string> output, string text)
		{
			DateTime limit = DateTime.Now.AddSeconds(10);
			while (DateTime.Now < limit)
			{
				lock (output)
					if (output.Any(line => line.Contains(text)))
						return true;
				System.Threading.Thread.Sleep(100);
			}
			return false;
		}

		/// <summary>The web stand-in serving dataDir; the program's requests go to it.</summary>
		public static Process WebStub(string dataDir)
		{
			ProcessStartInfo start = new ProcessStartInfo("python3", "stubs/webstub/webstub.py 0 " + dataDir);
			start.WorkingDirectory = Root();
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			Process stub = Process.Start(start);
			stub.ErrorDataReceived += (sender, e) => { };
			stub.BeginErrorReadLine();
			string line = stub.StandardOutput.ReadLine();
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + line.Substring(line.LastIndexOf(':') + 1));
			return stub;
		}

		/// <summary>Puts a stand-in for the desktop's opener first on PATH; it notes what it opens in the file returned.</summary>
		public static string FakeOpener()
		{
			string bin = Path.Combine(Path.GetTempPath(), "h6-open-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(bin);
			File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\nprintf '%s\\n' \"$1\" >> " + bin + "/opened\n");
			Process.Start("chmod", "+x " + bin + "/xdg-open").WaitForExit();
			Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));
			return Path.Combine(bin, "opened");
		}

		/// <summary>What the stand-in opener was asked to open; then it is taken off PATH.</summary>
		public static string Opened(string log)
		{
			string bin = Path.GetDirectoryName(log);
			for (int wait = 0; wait < 50 && !File.Exists(log); wait++)
				System.Threading.Thread.Sleep(100);
			string opened = File.Exists(log) ? File.ReadAllText(log).Trim() : null;
			Environment.SetEnvironmentVariable("PATH", Environment.GetEnvironmentVariable("PATH").Replace(bin + ":", ""));
			Directory.Delete(bin, true);
			return opened;
		}

		public static void Stop(Process process)
		{
			if (!process.HasExited)
				process.Kill();
			process.WaitForExit();
		}
	}
}
