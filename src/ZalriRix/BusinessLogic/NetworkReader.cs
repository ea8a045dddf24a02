/*
 * Collects an account's report pages from a network website.
 * NetworkReaderDirector.fetchNetworkData loads the account and the network's page layout from the
 * database and decrypts the password. It fills the placeholder tokens in the login and report
 * parameters and then picks a reader by network key. Each reader uses one cookie container for its
 * whole run, so the login session carries into the report requests, and it returns pageResponse
 * items tagged with a report number. Request failures appear as "ERROR:" text inside pageHTML, and
 * an exception thrown by a reader comes back as a single "ERROR:" string in the list.
 */
using System;
using System.Collections;
using System.Net;
using System.Data;

using ZalriRix.DBController;
using ZalriRix.Common;

namespace ZalriRix.BusinessLogic
{
	#region Internal Structures
	/// <summary>
	/// Pairs a page's HTML with its report: 1 for the first report, 2 for the second. Paged reports
	/// add one entry per page under the same number.
	/// </summary>
	internal struct pageResponse
	{
		public int reportNo;
		public string pageHTML;

		public pageResponse(int _ReportNo, string _pageHTML)
		{
			reportNo = _ReportNo;
			pageHTML = _pageHTML;
		}

	}
	
	public class webPageParamList : ArrayList
	{
		/// <summary>
		/// Joins the entries with "&amp;" in insertion order, and an empty list gives an empty
		/// string. Each entry is cast to string, so a list element of any other type throws
		/// InvalidCastException here.
		/// </summary>
		public string BuildParamList()
		{
			string paramResult = string.Empty;
			for (int i=0; i<this.Count; i++)
				if (i==0)
					paramResult += (string)this.ToArray()[i];
				else
					paramResult = paramResult + "&" + (string)this.ToArray()[i];
		
			return paramResult;
		}

	}
	#endregion

	/// <summary>
	/// Base class for the per-network readers. It inherits the request and parsing helpers of
	/// WebPageReader and leaves the order of requests to each subclass.
	/// </summary>
	public abstract class NetworkReader : WebPageReader, INetworkReader
	{
		public abstract ArrayList FetchWebPageData(NetworkDefinitionList netDefinitionList);
	}

	public class NetworkReaderDirector
	{
		/// <summary>
		/// RNCode selects the registered account, and only the first returned row is read, so an
		/// account with no row throws before any request is made. Date1 and Date2 fill the
		/// &lt;DAY1&gt; to &lt;YEAR2&gt; tokens in the report parameters.
		/// </summary>
		public ArrayList fetchNetworkData(int RNCode, DateTime Date1, DateTime Date2)
		{
			//Get the registry information
			ZalriRix.DBController.Network myNetwork = new ZalriRix.DBController.Network();

			DataTable myUserNetwork = myNetwork.getRegisteredNetwork(RNCode);
			string aNET_ID = myUserNetwork.Rows[0]["NET_ID"].ToString();
			string aSITE = myUserNetwork.Rows[0]["SITE"].ToString();
			string aUSERNAME = myUserNetwork.Rows[0]["USERNAME"].ToString();
			string aUSERPASSWORD = myUserNetwork.Rows[0]["USERPASSWORD"].ToString();
			AffCrypt myCrypt = new AffCrypt(aNET_ID);
			// The decryptor is built with the network id, and the decrypted text replaces the
			// stored value before it goes into the login parameters.
			aUSERPASSWORD = myCrypt.Decrypt(aUSERPASSWORD);

			//Get the repository information
			DataRow myRepNetworkInfo = myNetwork.getRepositoryNetworkInfo(aNET_ID);

			NetworkDefinitionList theNetworkDef = new NetworkDefinitionList();

			theNetworkDef.NET_ID = aNET_ID;

			theNetworkDef.pageTech = myRepNetworkInfo["PAGETECH"].ToString();
			theNetworkDef.networkSecurityProtocol = myRepNetworkInfo["SPROTOCOL"].ToString();

			theNetworkDef.sidText = myRepNetworkInfo["SID"].ToString();
			theNetworkDef.siteParamID = myRepNetworkInfo["SITE_PARAM"].ToString();
			theNetworkDef.siteParamText = aSITE;

			theNetworkDef.loginParamURL = myRepNetworkInfo["LOGINPARAMPAGE"].ToString();
			theNetworkDef.loginURL = myRepNetworkInfo["LOGINPAGE"].ToString();
			theNetworkDef.reportParamURL = myRepNetworkInfo["REPORTPARAMPAGE"].ToString();
			theNetworkDef.reportURL = myRepNetworkInfo["REPORTPAGE"].ToString();

			theNetworkDef.reportParamURL2 = myRepNetworkInfo["REPORTPARAMPAGE2"].ToString();
			theNetworkDef.reportURL2 = myRepNetworkInfo["REPORTPAGE2"].ToString();

			//Prepare Login Param List Data
			DataRow[] loginParamList = myNetwork.getRepositoryLoginParamList(aNET_ID);

			theNetworkDef.loginParamList = new webPageParamList();
			foreach (DataRow myLoginParamRow in loginParamList) 
			{
				// The username and password are URL-encoded because the entry becomes part of a
				// form body. PARAMETER and VALUE are inserted exactly as stored, so they must
				// already be in encoded form.
				string myParamText = myLoginParamRow["PARAMETER"].ToString() + "=" + myLoginParamRow["VALUE"].ToString();
				myParamText = myParamText.Replace("<USERNAME>", WebPageReader.UrlEncodeUnicode(aUSERNAME));
				myParamText = myParamText.Replace("<PASSWORD>", WebPageReader.UrlEncodeUnicode(aUSERPASSWORD));
				theNetworkDef.loginParamList.Add(myParamText);
			}
			
						
			//Prepare First Report Param List Data
			DataRow[] reportParamList = myNetwork.getRepositoryReportParamList(aNET_ID, 1);

			theNetworkDef.reportParamList = new webPageParamList();
			foreach (DataRow myReportParamRow in reportParamList) 
			{
				string myParamText =  myReportParamRow["PARAMETER"].ToString() + "=" + myReportParamRow["VALUE"].ToString();
				// Dates are inserted without zero padding, so day 5 becomes "5", not "05".
				myParamText = myParamText.Replace("<DAY1>", Date1.Day.ToString());
				myParamText = myParamText.Replace("<MONTH1>", Date1.Month.ToString());
				myParamText = myParamText.Replace("<YEAR1>", Date1.Year.ToString());
				myParamText = myParamText.Replace("<DAY2>", Date2.Day.ToString());
				myParamText = myParamText.Replace("<MONTH2>", Date2.Month.ToString());
				myParamText = myParamText.Replace("<YEAR2>", Date2.Year.ToString());

				theNetworkDef.reportParamList.Add(myParamText);
			}
			
			//Prepare Second Report Param List Data
			DataRow[] reportParamList2 = myNetwork.getRepositoryReportParamList(aNET_ID, 2);

			theNetworkDef.reportParamList2 = new webPageParamList();

			foreach (DataRow myReportParamRow in reportParamList2) 
			{
				string myParamText =  myReportParamRow["PARAMETER"].ToString() + "=" + myReportParamRow["VALUE"].ToString();
				myParamText = myParamText.Replace("<DAY1>", Date1.Day.ToString());
				myParamText = myParamText.Replace("<MONTH1>", Date1.Month.ToString());
				myParamText = myParamText.Replace("<YEAR1>", Date1.Year.ToString());
				myParamText = myParamText.Replace("<DAY2>", Date2.Day.ToString());
				myParamText = myParamText.Replace("<MONTH2>", Date2.Month.ToString());
				myParamText = myParamText.Replace("<YEAR2>", Date2.Year.ToString());
				
				theNetworkDef.reportParamList2.Add(myParamText);
			}

			//Fetch the Affiliate Network Data from the web
			ArrayList pageResponses = new ArrayList();
			NetworkReader theReader;

			// Only choosing and running the reader is inside the try. Database or decryption
			// errors above it propagate to the caller.
			try
			{
				switch (aNET_ID)
				{
					case ("TD"):
						theReader = new NetworkReader_TD();
						break;
					case ("AW"):
						theReader = new NetworkReader_AW();
						break;
					case ("AF"):
						theReader = new NetworkReader_AF();
						break;
					case ("WG"):
						theReader = new NetworkReader_WG();
						break;
					case ("CJ"):
						theReader = new NetworkReader_CJ();
						break;
					case ("BA"):
						theReader = new NetworkReader_BA();
						break;
					case ("GG"):
						theReader = new NetworkReader_GG();
						break;
				
					// An unknown key gets NetworkReader_DEFAULT.
					default:
						theReader = new NetworkReader_DEFAULT();
						break;
				}

				pageResponses = theReader.FetchWebPageData(theNetworkDef);
			}
			catch (Exception ex)
			{
				// pageResponses is still the empty list created above because the assignment never
				// ran, so the result holds only this string.
				pageResponses.Add("ERROR:" + ex.Message.ToString());
			}
			
		
			return pageResponses;
		}
	}

	/// <summary>
	/// Summary description for NetworkReader.
	/// </summary>
	public class NetworkReader_DEFAULT : NetworkReader

	{
		/// <summary>
		/// Makes no request and returns a new empty list, so the caller gets neither pages nor an
		/// error.
		/// </summary>
		public override ArrayList FetchWebPageData(NetworkDefinitionList netDefinitionList)
		{
			return new ArrayList();
		}
	}

	public class NetworkReader_TD : NetworkReader
	{
		/// <summary>
		/// First GETs the login form page so any cookies it sets are in the container, then POSTs
		/// the login parameters. When a site field is set, the report form page is fetched and the
		/// option whose text matches siteParamText supplies one more parameter; for example,
		/// siteParamID "site" and option value "123" append "&amp;site=123". Only the final report
		/// page is returned, tagged as report 1.
		/// </summary>
		public override ArrayList FetchWebPageData(NetworkDefinitionList netDefinitionList)
		{
			//Initialize the security protocol
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

			ArrayList resultSet = new ArrayList();
			string WebPageText = string.Empty;

			//Prepare Cookies
			CookieContainer aspCookieContainer = new CookieContainer();

			//Prepare Post Data
			string loginParamList = netDefinitionList.loginParamList.BuildParamList(); 
			
			WebPageText = GetResponse(netDefinitionList.loginParamURL, aspCookieContainer, null);
			WebPageText = GetResponse(netDefinitionList.loginURL, aspCookieContainer, loginParamList);
			
			string reportParamList = netDefinitionList.reportParamList.BuildParamList(); 
			if (netDefinitionList.siteParamID != string.Empty)
			{
				// string.Empty, unlike null, makes this a POST with an empty body.
				WebPageText = GetResponse(netDefinitionList.reportParamURL, aspCookieContainer, string.Empty);
				reportParamList = reportParamList + "&" + netDefinitionList.siteParamID + "=" + WebPageReader.UrlEncodeUnicode(DecodeOptionValue(netDefinitionList.siteParamID, netDefinitionList.siteParamText, WebPageText));
			}
			WebPageText = GetResponse(netDefinitionList.reportURL, aspCookieContainer, reportParamList);

			resultSet.Add(new pageResponse(1, WebPageText));

			return resultSet;
		}
	}

	public class NetworkReader_AW : NetworkReader
	{
		/// <summary>
		/// Uses the same login sequence as NetworkReader_TD, then fetches report 1 and report 2 and
		/// follows each one through its "Next" links.
		/// </summary>
		public override ArrayList FetchWebPageData(NetworkDefinitionList netDefinitionList)
		{
			//Initialize the security protocol
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			
			ArrayList resultSet = new ArrayList();
			string WebPageText = string.Empty;

			//Prepare Cookies
			CookieContainer aspCookieContainer = new CookieContainer();

			//Prepare Login Post Data
			string loginParamList = netDefinitionList.loginParamList.BuildParamList();
			
			WebPageText = GetResponse(netDefinitionList.loginParamURL, aspCookieContainer, null);
			WebPageText = GetResponse(netDefinitionList.loginURL, aspCookieContainer, loginParamList);

			//Prepare First Report Post Data
			string reportParamList = netDefinitionList.reportParamList.BuildParamList();

			WebPageText = GetResponse(netDefinitionList.reportURL, aspCookieContainer, reportParamList);
			resultSet.Add(new pageResponse(1, WebPageText));
			
			// Finds the anchor whose text is Next, steps back to the nearest "href" before it, and
			// copies from "startNum" up to the next "&", for example "startNum=51". That fragment
			// is added to the report parameters, and each page is stored under report 1 until a
			// page has no Next link.
			while (WebPageText.IndexOf(">Next<") > 0)
			{
				int indexOfNextRecordsLink = WebPageText.IndexOf(">Next<") + 1;
				int indexOfHref = WebPageText.LastIndexOf("href", indexOfNextRecordsLink);
				int indexOfStartNum = WebPageText.IndexOf("startNum", indexOfHref);
				// A link without the start number or the "&" after it ends the paging; the pages
				// read so far are kept.
				if (indexOfStartNum < 0)
					break;
				int indexIndexOfEnd = WebPageText.IndexOf("&", indexOfStartNum);
				if (indexIndexOfEnd < 0)
					break;
				string url_part = 	WebPageText.Substring(indexOfStartNum, indexIndexOfEnd - indexOfStartNum);
				string nextparamList = reportParamList + "&" + url_part;			
				// Null post data makes this a GET, so the parameters travel as a query string
				// instead of a body.
				WebPageText = GetResponse(netDefinitionList.reportURL + "?" + nextparamList, aspCookieContainer, null);
				resultSet.Add(new pageResponse(1,WebPageText));
			}
			
			//Prepare Second Report Post Data
			string reportParamList2 = netDefinitionList.reportParamList2.BuildParamList();

			// Report 2 reuses the same cookie container, so it runs in the session opened by the
			// login above.
			WebPageText = GetResponse(netDefinitionList.reportURL2, aspCookieContainer, reportParamList2);
			resultSet.Add(new pageResponse(2, WebPageText));

			// Uses the same paging as report 1, built on reportParamList2, with pages tagged as
			// report 2.
			while (WebPageText.IndexOf(">Next<") > 0)
			{
				int indexOfNextRecordsLink = WebPageText.IndexOf(">Next<") + 1;
				int indexOfHref = WebPageText.LastIndexOf("href", indexOfNextRecordsLink);
				int indexOfStartNum = WebPageText.IndexOf("startNum", indexOfHref);
				// A link without the start number or the "&" after it ends the paging; the pages
				// read so far are kept.
				if (indexOfStartNum < 0)
					break;
				int indexIndexOfEnd = WebPageText.IndexOf("&", indexOfStartNum);
				if (indexIndexOfEnd < 0)
					break;
				string url_part = 	WebPageText.Substring(indexOfStartNum, indexIndexOfEnd - indexOfStartNum);
				string nextparamList = reportParamList2 + "&" + url_part;
				WebPageText = GetResponse(netDefinitionList.reportURL2 + "?" + nextparamList, aspCookieContainer, null);
				resultSet.Add(new pageResponse(2,WebPageText));
			}

			return resultSet;
		}
	}

	public class NetworkReader_AF : NetworkReader
	{
		/// <summary>
		/// The login form and the report form both carry a __VIEWSTATE field. Each form page is
		/// fetched first, and its __VIEWSTATE value is URL-encoded and appended, so the post
		/// matches the form the server has just issued.
		/// </summary>
		public override ArrayList FetchWebPageData(NetworkDefinitionList netDefinitionList)
		{
			//Initialize the security protocol
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			
			ArrayList resultSet = new ArrayList();
			string WebPageText = string.Empty;

			//Prepare Cookies
			CookieContainer aspCookieContainer = new CookieContainer();


			//Prepare Login Post Data 
			string loginParamList = netDefinitionList.loginParamList.BuildParamList();
			
			WebPageText = GetResponse(netDefinitionList.loginParamURL, aspCookieContainer, null);
			loginParamList = loginParamList + "&__VIEWSTATE=" + UrlEncodeUnicode(DecodeWebParam("__VIEWSTATE", WebPageText));

			WebPageText = GetResponse(netDefinitionList.loginURL, aspCookieContainer, loginParamList);

			//Prepare First Report Post Data
			string reportParamList = netDefinitionList.reportParamList.BuildParamList();

			// Unlike the login form, the report form page is requested as a POST with an empty
			// body.
			WebPageText = GetResponse(netDefinitionList.reportParamURL, aspCookieContainer, string.Empty);
			reportParamList = reportParamList + "&__VIEWSTATE=" + UrlEncodeUnicode(DecodeWebParam("__VIEWSTATE", WebPageText));
			
			WebPageText = GetResponse(netDefinitionList.reportURL, aspCookieContainer, reportParamList);
			resultSet.Add(new pageResponse(1, WebPageText));

			return resultSet;
		}
	}

	public class NetworkReader_WG : NetworkReader
	{
		/// <summary>
		/// Follows the same sequence as NetworkReader_TD: a GET of the login form, the login POST,
		/// the optional lookup of the site option, then one report page tagged as 1.
		/// </summary>
		public override ArrayList FetchWebPageData(NetworkDefinitionList netDefinitionList)
		{
			//Initialize the security protocol
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

			ArrayList resultSet = new ArrayList();
			string WebPageText = string.Empty;

			//Prepare Cookies
			CookieContainer aspCookieContainer = new CookieContainer();

			//Prepare Login Post Data 
			string loginParamList = netDefinitionList.loginParamList.BuildParamList();

			WebPageText = GetResponse(netDefinitionList.loginParamURL, aspCookieContainer, null);
			WebPageText = GetResponse(netDefinitionList.loginURL, aspCookieContainer, loginParamList);

			//Prepare First Report Post Data
			string reportParamList = netDefinitionList.reportParamList.BuildParamList();

			if (netDefinitionList.siteParamID != string.Empty)
			{
				WebPageText = GetResponse(netDefinitionList.reportParamURL, aspCookieContainer, string.Empty);
				reportParamList = reportParamList + "&" + netDefinitionList.siteParamID + "=" + WebPageReader.UrlEncodeUnicode(DecodeOptionValue(netDefinitionList.siteParamID, netDefinitionList.siteParamText, WebPageText));
			}
			
			WebPageText = GetResponse(netDefinitionList.reportURL, aspCookieContainer, reportParamList);
			resultSet.Add(new pageResponse(1, WebPageText));

			return resultSet;
		}
	}


}
