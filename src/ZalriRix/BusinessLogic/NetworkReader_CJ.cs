/*
 * Fetches one report page over one cookie container through a fixed sequence: a GET of the
 * login-parameter page, the login post, an optional GET of the report-parameter page, and the
 * report post. A session value found in the first page is appended to the login and report URLs
 * after ";". When siteParamID is set, the option value for the configured site text is read from
 * the report-parameter page and added, URL-encoded, to the report parameters.
 */
using System;
using System.Collections;
using ZalriRix.Common;
using System.Net;

namespace ZalriRix.BusinessLogic
{
	public class NetworkReader_CJ : NetworkReader
	{
        #region Extractors  

        /// <summary>
        /// Searches with the text as given. A result below 1, which includes a match at position 0,
        /// triggers a retry with the upper-case text.
        /// </summary>
        private int FindIndex(string strSearch, int nStart, string page)
        {
            int nIndex = 0;
            //try default search
            nIndex = page.IndexOf(strSearch, nStart);
            if (nIndex < 1) nIndex = page.IndexOf(strSearch.ToUpper(), nStart);
            return nIndex;
        }
        /// <summary>
        /// Returns the text from the start of sidText up to the next double quote, so the result
        /// begins with sidText itself. For example, a page containing ;jsid=ABC" with sidText
        /// "jsid=" returns "jsid=ABC". The result is empty when no match is found or the cut
        /// throws.
        /// </summary>
        protected string FindParamValue(string page, string sidText)
        {
            int nIndex1 = 0;
            int nIndex2 = 0;

            try
            {
                if ((nIndex1 = FindIndex(sidText, 0, page)) > 0)
                    nIndex2 = FindIndex("\"", nIndex1, page);
                if (nIndex1 > 0)
                    return page.Substring(nIndex1, nIndex2 - nIndex1);

                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        #endregion 

        public override ArrayList FetchWebPageData(NetworkDefinitionList netDefinitionList)
		{
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;
            
            ArrayList ResponseList = new ArrayList();
			string pageHTML = string.Empty;			
			CookieContainer aCookieContainer = new CookieContainer();		

			string paramList = netDefinitionList.loginParamList.BuildParamList();
			// A plain GET with no data, used only to read a possible session value.
			pageHTML = GetResponse(netDefinitionList.loginParamURL, aCookieContainer, null);
            
            //Check if it requires dynamic loging parameters
            string sidValue = FindParamValue(pageHTML, netDefinitionList.sidText);

            // An empty value means the site needs no session value, and the URLs are left
            // unchanged.
            if (sidValue != string.Empty)
            {
                netDefinitionList.loginURL      = netDefinitionList.loginURL + ";" + sidValue;
                netDefinitionList.reportURL     = netDefinitionList.reportURL + ";" + sidValue;

            }

			pageHTML = GetResponse(netDefinitionList.loginURL, aCookieContainer, paramList);

			paramList = netDefinitionList.reportParamList.BuildParamList();	
			
			if(netDefinitionList.siteParamID!= string.Empty)
			{
				// The report-parameter page is needed only to look up the site's option value.
				pageHTML = GetResponse(netDefinitionList.reportParamURL, aCookieContainer, string.Empty);

				//Get the variable name of the site list for the site drop down controller
                paramList = paramList + "&" + netDefinitionList.siteParamID + "=" + WebPageReader.UrlEncodeUnicode(this.DecodeOptionValue(netDefinitionList.siteParamID, netDefinitionList.siteParamText, pageHTML));
			}

            pageHTML = GetResponse(netDefinitionList.reportURL, aCookieContainer, paramList);
            
            ResponseList.Add(new pageResponse(1,pageHTML));

			return ResponseList; 	
		}
    }
}
