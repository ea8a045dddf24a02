/*
 * Holds application-wide static flags and version data read from ResourcePool. It also provides
 * helpers that build SQL literal text, manage a Temp folder under the startup path, derive a
 * letter code from a phrase and read a form's window class name. The temp-file helpers all go
 * through ApplicationTempFolder, which creates the folder on first use.
 */
using System;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using Microsoft.Win32;
using ZalriRix.Resource;

namespace ZalriRix.Common
{
	public class CommonResource
	{
		protected static bool applicationIsLocked;
		protected static bool applicationIsDisplayed;
		protected static bool userIsWarnedForUpdate;
		#region Properties
		static CommonResource()
		{
			applicationIsDisplayed = false;
			userIsWarnedForUpdate = false;
		}
		public static bool ApplicationIsLocked
		{
			get{ return CommonResource.applicationIsLocked; }
			set{ CommonResource.applicationIsLocked = value; }
		}
		public static bool ApplicationIsDisplayed
		{
			get{ return CommonResource.applicationIsDisplayed; }
			set{ CommonResource.applicationIsDisplayed = value; }
		}
		public static bool UserIsWarnedForUpdate
		{
			get{ return CommonResource.userIsWarnedForUpdate; }
			set{ CommonResource.userIsWarnedForUpdate = value; }
		}
		public static int ApplicationReleaseNo
		{
			get{ return Convert.ToInt32(ResourcePool.VersionDataSet.Tables[0].Rows[0]["RLS"].ToString()); }
		}
		public static string ApplicationVersionNo
		{
			get{ return ResourcePool.VersionDataSet.Tables[0].Rows[0]["VER"].ToString(); }
		}
		#endregion
		public static string quotedStr( string str )
		{
			if( str != null ) str = str.Trim();
			// Null, empty or all-blank input becomes the bare word NULL. Otherwise quotes are
			// doubled, so it's becomes 'it''s'.
			if( str == String.Empty || str == null ) str = "NULL";
			else
			{
				str = str.Replace( "'", "''" );
				str = "'" + str + "'";
			}
			return str;
		}
		public static string dateToFBSQL( DateTime qDate )
		{
			// There is no zero padding: day 5 of month 3 gives '5.3.' followed by the year.
			return( "'" + qDate.Day.ToString() + '.' + qDate.Month.ToString() + '.' +
				qDate.Year.ToString() + "'" );
		}
		public static string numberFormat( string str )
		{
			if( str != null ) str = str.Trim();
			if( str == String.Empty || str == null ) str = "0";
			else
			{
				str = str.Replace( ",", "." );
			}
			return str;
		}
		#region Temporary Files and Folders

		public static void CreateFile(string buffer, string filename)
		{
			StreamWriter oFile = new StreamWriter(filename);
			oFile.Write(buffer);
			oFile.Close();
		}

		public static string ReadFile(string filename)
		{
			string retVal;
			try
			{
				StreamReader oFile = new StreamReader(filename);
				retVal = oFile.ReadToEnd();
				oFile.Close();
			}
			catch(Exception err)
			{
				// Failures are returned as text, so callers check for the ERROR: prefix instead of
				// catching an exception.
				retVal = "ERROR:" + err.Message;
			}
			return retVal;
		}

		public static string ApplicationTempFolder
		{
			get
			{
				string retVal = Application.StartupPath + @"\Temp";
				if( !Directory.Exists( retVal ) )
					Directory.CreateDirectory(retVal);
				return retVal;
			}
		}

		public static void ClearResources(string directoryName)
		{
			// Directory'lerin içini boþalt.
			string[] directories = Directory.GetDirectories(directoryName);
			// Works depth-first, so each subfolder is emptied before its own delete is tried.
			// Failed deletes are ignored, and the folder passed in is kept.
			foreach(string dir in directories)
			{
				ClearResources(dir);
				try { Directory.Delete(dir); } catch {}
			}

			// File'larý sil.
			string[] files = Directory.GetFiles(directoryName);
			foreach(string file in files)
			{
				try { File.Delete(file); } catch {}
			}
		}
		public static void ClearResources()
		{
			ClearResources( ApplicationTempFolder );
		}

		public static string GenerateTempFileName( string Extension )
		{
			// Names have millisecond resolution, so two calls within one millisecond return the
			// same path.
			return ApplicationTempFolder + @"\" + DateTime.Now.ToString("ddMMyyHHmmssfff") + "." + Extension;
		}

		#endregion

		#region Encrypting

		public static string Crypt( string phrase )
		{
			string retVal = string.Empty;
			string str = string.Empty;
			string str2 = string.Empty;
			for(int i = 0; i < 5; i++)
			{
				// Shifts each character up by its 1-based position, so ab adds bc. retVal keeps
				// earlier rounds' text and is cut at 30.
				for(int j = 0; j < phrase.Length; j++)
					retVal += Convert.ToChar(phrase[j] + (j+1));

				if(retVal.Length > 30)
					retVal = retVal.Substring(0, 30);

				str = retVal;
				// Pads to 30 characters, each being the sum of all preceding characters modulo
				// 255.
				for(int j = retVal.Length; j < 30; j++)
				{
					int _imz = 0;
					for(int k = 0; k < j; k++)
						_imz += str[k];
					Math.DivRem(_imz, 0X00FF, out _imz);
					str += Convert.ToChar(_imz);
				}

				str2 = string.Empty;
				for(int j = 0; j < 15; j++)
				{
					// Folds 30 characters into 15 letters A–Z. For example, 65 and 66 in round 1
					// give 131 mod 26 = 1, which is B. Round 0 ignores the second half.
					int _imz = str[j] + str[j+15] * i;
					Math.DivRem(_imz, 26, out _imz);
					str2 += Convert.ToChar(_imz + 65);
				}
				phrase = str2.ToLower();
			}
			return str2;
		}

		#endregion

		#region Miscellaneous
		public static string FormClassName
		{
			get
			{
				StringBuilder className = new StringBuilder(256);
				Form f = new Form();
				// A throwaway form supplies a window handle, and its class name is read into a
				// 256-character buffer.
				Win32.GetClassName(f.Handle, className, className.Capacity);
				f.Dispose();
				return className.ToString();
			}
		}
		#endregion
	}
}
