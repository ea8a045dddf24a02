/*
 * Keeps program settings as text key/value rows in the SETTINGS table through
 * DatabasePool.dataPool, with one parameter name per property. Writes delete any existing row and
 * then insert a new one; reads take the first matching row or an empty string. Typed properties
 * convert that text: flags are stored as "TRUE"/"FALSE", while numbers and dates go through
 * Convert and fall back to fixed defaults when conversion throws. Nothing is cached, so every
 * property get or set is a database round trip.
 */
using System;
using System.Data;
using ZalriRix.Common;
using ZalriRix.DataAccessLayer;

namespace ZalriRix.DBController
{
	/// <summary>
	/// The class provides access to static setting parameters of the program
	/// </summary>
	public class Settings
	{
		#region Constructor
		public Settings()
		{			
		}
		#endregion

		#region Main body
		/// <summary>
		/// Replaces a parameter's value with two separate statements, a delete of all rows for the
		/// parameter and then an insert. If the insert does not take effect, the parameter has no
		/// row and readers get their fallback.
		/// </summary>
		protected static void writeSettingValue(string aParameter, string aValue)
		{
			DatabasePool.dataPool.execSQL(@"DELETE FROM SETTINGS WHERE SETTINGPARAMETER=" + CommonResource.quotedStr(aParameter));
			DatabasePool.dataPool.execSQL(@"INSERT INTO SETTINGS(SETTINGPARAMETER, SETTINGVALUE) VALUES(" + CommonResource.quotedStr(aParameter) + "," + CommonResource.quotedStr(aValue) + ")");
		}

		/// <summary>
		/// Returns the first matching row's value, or an empty string when no row exists.
		/// Convert.ToInt32 and Convert.ToDateTime throw on that empty string, so the typed getters
		/// land in their catch defaults.
		/// </summary>
		protected static string readSettingValue(string aParameter)
		{
			DataTable dataTable = DatabasePool.dataPool.selectSQL("SELECT SETTINGVALUE FROM SETTINGS WHERE SETTINGPARAMETER=" + CommonResource.quotedStr(aParameter)).Tables[0];
			
			if(dataTable.Rows.Count == 0) return string.Empty;

			return dataTable.Rows[0]["SETTINGVALUE"].ToString();	
		}

		/// <summary>
		/// A missing or non-numeric stored value reads as 0.
		/// </summary>
		public static int NumberOfExecution
		{
			get
			{
				try
				{
					return Convert.ToInt32(readSettingValue("NUMBEROFEXECUTION"));
				}
				catch
				{
					return 0;
				}
			}
			set
			{
				writeSettingValue("NUMBEROFEXECUTION", value.ToString());
			}
		}

		public static string defaultCurrency
		{
			get
			{
				return readSettingValue("REPORTCURRENCY");
			}
			set
			{
				writeSettingValue("REPORTCURRENCY", value);
			}
		}

		/// <summary>
		/// The value is stored with DateTime.ToString and parsed with Convert.ToDateTime, both in
		/// the current culture. Unreadable text becomes yesterday at midnight. Any stored time
		/// later than now is pulled back to exactly 24 hours before now, so the getter never
		/// returns a future time.
		/// </summary>
		public static DateTime updateTime
		{
			get
			{
				DateTime result;
				try
				{
					result = Convert.ToDateTime(readSettingValue("UPDATETIME"));
				}
				catch
				{
					result = DateTime.Today.AddDays(-1);
				}

				if(result > DateTime.Now)
					result = DateTime.Now.AddDays(-1);

				return result;
			}
			set
			{
				writeSettingValue("UPDATETIME", value.ToString());
			}
		}

		public static bool mailerIsActive
		{
			get
			{
				// Only the exact text "TRUE" counts as true, so an absent row reads as false.
				return readSettingValue("MAILERISACTIVE") == "TRUE";
			}
			set
			{
				if(value)
					writeSettingValue("MAILERISACTIVE", "TRUE");
				else
					writeSettingValue("MAILERISACTIVE", "FALSE");
			}
		}

		public static string MailSMTPServer
		{
			get	{ return readSettingValue("MAILSMTPSERVER"); }
			set	{ writeSettingValue("MAILSMTPSERVER", value); }
		}

		public static string MailFromAddress
		{
			get	{ return readSettingValue("MAILFROMADDRESS"); }
			set	{ writeSettingValue("MAILFROMADDRESS", value); }
		}

		public static string MailToAddress
		{
			get	{ return readSettingValue("MAILTOADDRESS"); }
			set	{ writeSettingValue("MAILTOADDRESS", value); }
		}

		/// <summary>
		/// Falls back to 25 when the stored text is missing or not a whole number.
		/// </summary>
		public static int MailSMTPPort
		{
			get
			{
				try
				{
					return Convert.ToInt32(readSettingValue("MAILSMTPPORT"));
				}
				catch
				{
					return 25;
				}
			}
			set
			{
				writeSettingValue("MAILSMTPPORT", value.ToString());
			}
		}

		public static string MailSenderPassword
		{
			get { return readSettingValue("MAILSENDERPASSWORD"); }
			set	{ writeSettingValue("MAILSENDERPASSWORD", value); }
		}

		public static bool MailerUsesSSL
		{
			get
			{
				return readSettingValue("MAILERUSESSSL") == "TRUE";
			}
			set
			{
				if(value)
					writeSettingValue("MAILERUSESSSL", "TRUE");
				else
					writeSettingValue("MAILERUSESSSL", "FALSE");
			}
		}

		public static bool MailerRequiresSMTPAuthentication
		{
			get
			{
				return readSettingValue("MAILERREQUIRESAUTHENTICATION") == "TRUE";
			}
			set
			{
				if(value)
					writeSettingValue("MAILERREQUIRESAUTHENTICATION", "TRUE");
				else
					writeSettingValue("MAILERREQUIRESAUTHENTICATION", "FALSE");
			}
		}

		/// <summary>
		/// For example, a stored "9" reads as 9, while an absent or non-numeric value reads as 17.
		/// </summary>
		public static int MailHour
		{
			get
			{
				try
				{
					return Convert.ToInt32(readSettingValue("MAILHOUR"));
				}
				catch
				{
					return 17;
				}
			}
			set
			{
				writeSettingValue("MAILHOUR", value.ToString());
			}
		}
		
		/// <summary>
		/// Follows the same parse, fallback and no-future rules as updateTime, under its own key.
		/// </summary>
		public static DateTime mailPostTime
		{
			get
			{
				DateTime result;
				try
				{
					result = Convert.ToDateTime(readSettingValue("MAILPOSTTIME"));
				}
				catch
				{
					result = DateTime.Today.AddDays(-1);
				}

				if(result > DateTime.Now)
					result = DateTime.Now.AddDays(-1);

				return result;
			}
			set
			{
				writeSettingValue("MAILPOSTTIME", value.ToString());
			}
		}

		public static string Password
		{
			get	{ return readSettingValue("PASSWORD"); }
			set	{ writeSettingValue("PASSWORD", value); }
		}

		public static bool PasswordProtectionIsActive
		{
			// Each evaluation costs one database read; any non-empty stored password counts as
			// active.
			get { return Password != string.Empty; }
		}

		public static bool AutoLockGUI
		{
			get
			{
				// Reads false while no password is set, even if "TRUE" is stored. The setter
				// stores the flag regardless of the password.
				return PasswordProtectionIsActive && readSettingValue("AUTOLOCKGUI") == "TRUE";
			}
			set
			{
				if(value)
					writeSettingValue("AUTOLOCKGUI", "TRUE");
				else
					writeSettingValue("AUTOLOCKGUI", "FALSE");
			}
		}

		public static int RevenueNotificationState
		{
			get
			{
				try
				{
					// A missing or invalid value reads as 1.
					return Convert.ToInt32(readSettingValue("REVENUENOTIFICATIONSTATE"));
				}
				catch
				{
					return 1;
				}
			}
			set
			{
				writeSettingValue("REVENUENOTIFICATIONSTATE", value.ToString());
			}
		}

		public static DateTime LastNotificationTime
		{
			get
			{
				DateTime result;
				try
				{
					result = Convert.ToDateTime(readSettingValue("LASTNOTIFICATIONTIME"));
				}
				catch
				{
					result = DateTime.Today.AddDays(-1);
				}

				if(result > DateTime.Now)
					result = DateTime.Now.AddDays(-1);

				return result;
			}
			set
			{
				writeSettingValue("LASTNOTIFICATIONTIME", value.ToString());
			}

		}

		public static bool NotifyNewsAndUpdates
		{
			get
			{
				// Unlike the other flags, this one defaults to true: an absent row counts as
				// enabled, and only a stored value other than "TRUE" turns it off.
				return readSettingValue("NOTIFYNEWS") == "TRUE" || readSettingValue("NOTIFYNEWS") == string.Empty;
			}
			set
			{
				if(value)
					writeSettingValue("NOTIFYNEWS", "TRUE");
				else
					writeSettingValue("NOTIFYNEWS", "FALSE");
			}
		}

		public static bool AutoUpdate
		{
			get
			{
				// Uses the same default-true rule as NotifyNewsAndUpdates.
				return readSettingValue("AUTOUPDATE") == "TRUE" || readSettingValue("AUTOUPDATE") == string.Empty;
			}
			set
			{
				if(value)
					writeSettingValue("AUTOUPDATE", "TRUE");
				else
					writeSettingValue("AUTOUPDATE", "FALSE");
			}
		}

		/// <summary>
		/// Fixed floor for DataRetrieveFrequency; this value is not stored.
		/// </summary>
		public static int minWaitTime
		{
			get
			{	
				return 15;
			}
		}

		public static int DataRetrieveFrequency
		{
			get
			{
				try
				{
					// Stored values below minWaitTime are raised to it, so "5" reads as 15 and
					// "40" reads as 40. Missing or invalid text gives 30. The setter stores
					// whatever it is given, without clamping.
					return Math.Max(minWaitTime, Convert.ToInt32(readSettingValue("DATARETRIVALFREQUENCY")));
				}
				catch
				{
					return 30;
				}
			}
			set
			{
				writeSettingValue("DATARETRIVALFREQUENCY", value.ToString());
			}
		}

		public static int FinalReadNewsNo
		{
			get
			{
				try
				{
					return Convert.ToInt32(readSettingValue("FINALREADNEWSNO"));
				}
				catch
				{
					return 0;
				}
			}
			set
			{
				writeSettingValue("FINALREADNEWSNO", value.ToString());
			}
		}
		#endregion
	}
}
