/*
 * Stores string settings as values under a fixed subkey of the current user's registry hive, one
 * property per value name. Reads and writes swallow every error, so a missing key or value reads
 * as an empty string and a failed write is silent.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace ZalriRix.Common
{
	public class RegistryController
	{
		protected static string applicationRegPath = "Software\\Zalririx";

		#region Utility Functions
		private static string getKeyValue( string regKey )
		{
			try
			{
				RegistryKey rk = Registry.CurrentUser;
				rk= rk.OpenSubKey( applicationRegPath, true );
				try
				{
					return rk.GetValue(regKey, String.Empty).ToString();
				}
				finally
				{
					rk.Close();
				}
			}
			catch { return String.Empty; }
		}

		private static void setKeyValue( string regKey, string regValue )
		{
			try
			{
				RegistryKey rk = Registry.CurrentUser;
				// CreateSubKey makes sure the subkey exists before it is reopened writable.
				rk.CreateSubKey( applicationRegPath ).Close();
				rk = rk.OpenSubKey( applicationRegPath, true );
				try
				{
					rk.SetValue( regKey, regValue );
				}
				finally
				{
					rk.Close();
				}
			}
			catch{}
		}
		#endregion

		#region Properties
		public static string ZalririxPath
		{
			get{ return getKeyValue("ZalririxPath"); }
			set{ setKeyValue("ZalririxPath", value); }
		}
		public static string DisplayStatus
		{
			get{ return getKeyValue("DisplayStatus"); }
			set{ setKeyValue("DisplayStatus", value); }
		}
		#endregion

	}
}
