/*
 * Shows one news item from the product's home site when it is newer than the last one the user has
 * seen. DisplayUnreadNews reads NewsInfo.txt through unreadNewsExists and compares the number
 * found with the stored FinalReadNewsNo setting. If it is newer, the single item after the stored
 * number is fetched as XML and shown through a notifier. Network or parse failures show nothing
 * and change nothing.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Data;

using ZalriRix.UI.UICClass;
using ZalriRix.Common;

namespace ZalriRix.BusinessLogic
{
	/// <summary>
	/// Summary description for ZalririxNews.
	/// </summary>
	public class ZalririxNews
	{
		private WebClient homeClient;

		private string homeLink = "http://www.product-home.example/news/";

		private int FinalNewsNo;

		private string activeSite;
		
		public ZalririxNews()
		{
			//Connect to home
			homeClient = new WebClient();
		}

		/// <summary>
		/// Takes the text from index 4 of any line that starts with "FNL" and is longer than four
		/// characters, so "FNL:12" gives 12, and a later FNL line overrides an earlier one. A bad
		/// number or a failed download sets 0. A file with no FNL line keeps the value from an
		/// earlier read.
		/// </summary>
		private void readFinalNewsNo()
		{
			//Get the final release number from home site
			Stream remoteStream = null;
			try
			{
				remoteStream = homeClient.OpenRead(homeLink + "NewsInfo.txt");
				StreamReader streamReader = new StreamReader(remoteStream);
				string strLine;
				do
				{
					strLine = streamReader.ReadLine();
					if (strLine != null && strLine.Length>4 && strLine.Substring(0,3).Equals("FNL"))
					{
						try
						{
							FinalNewsNo = Convert.ToInt32(strLine.Substring(4));
						}
						catch
						{
							FinalNewsNo = 0;
						}
					}
				}
				while (strLine != null);
			}
			catch
			{
				FinalNewsNo = 0;
			}
			finally
			{
				if (remoteStream != null)
					remoteStream.Close();
			}
		}


		/// <summary>
		/// Each read goes to the network, so every DisplayUnreadNews call downloads NewsInfo.txt
		/// again.
		/// </summary>
		private bool unreadNewsExists
		{
			get
			{
				readFinalNewsNo();
				return (FinalNewsNo>0 && FinalNewsNo>DBController.Settings.FinalReadNewsNo);
			}
		}

		/// <summary>
		/// Only one item is shown per call: with 5 stored as read and 8 available, item 6 is shown
		/// and the next call moves on to 7.
		/// </summary>
		public void DisplayUnreadNews()
		{
			if (unreadNewsExists)
				DisplayNews(DBController.Settings.FinalReadNewsNo + 1);
		}
		
		private void DisplayNews(int DisplayNewsNo)
		{
			Stream remoteStream = null;
			try
			{
				remoteStream = homeClient.OpenRead(homeLink + "AffNews" + DisplayNewsNo + ".xml");
				StreamReader streamReader = new StreamReader(remoteStream);
				string xmlNewsFile = streamReader.ReadToEnd();

				DataSet resultSet = new DataSet();
				resultSet.ReadXml(new StringReader(xmlNewsFile));
				
				DataRow infoRow = resultSet.Tables[0].Rows[0];
				// An item that is invalid or expired counts as read because _displayed stays true.
				// When the notifier returns false, the item stays unread and is offered again.
				bool _displayed = true;
				if (infoRow["VALID"].ToString().Equals("T") && Convert.ToDateTime(infoRow["EXPIREDATE"].ToString())>DateTime.Today)
				{
					// Kept in a field because OpenWebSite, the notifier's click handler, reads it
					// later.
					activeSite = infoRow["RELATEDSITE"].ToString();
					_displayed = UIController.showNotifier(infoRow["TITLE"].ToString(), infoRow["EXPLAINATION"].ToString(), new EventHandler(OpenWebSite));

				}
				// Math.Max keeps the stored number from moving backwards.
				if (_displayed)
					DBController.Settings.FinalReadNewsNo = Math.Max(DBController.Settings.FinalReadNewsNo, DisplayNewsNo);

			}
			catch
			{
			}
			finally
			{
				if (remoteStream != null)
					remoteStream.Close();
			}

		}

		private void OpenWebSite(object sender, EventArgs e)
		{
			// Only a web page is opened: a related site that is no http or https address is not
			// handed to the shell.
			Uri site;
			if (Uri.TryCreate(activeSite, UriKind.Absolute, out site) && (site.Scheme == Uri.UriSchemeHttp || site.Scheme == Uri.UriSchemeHttps))
				Common.Win32.ShellExecute(0, "OPEN", site.AbsoluteUri, string.Empty, string.Empty, 1);
		}
	}
}
