/*
 * Fetches one report page with two posts that share a cookie container: the login first, then the
 * report. Between them, the TOKEN cookie stored for the menu page is added again with path "/" on
 * the domain, so it is also sent with the report request. The result holds one pageResponse
 * numbered 1, and TableParser looks it up as report 1 of this network's definitions.
 */
using System;
using System.Collections;
using System.Web;
using ZalriRix.Common;
using System.Net;

namespace ZalriRix.BusinessLogic
	{
        public class NetworkReader_BA : NetworkReader
        {
            #region NetworkReader override methods

            public override ArrayList FetchWebPageData(NetworkDefinitionList netDefinitionList)
            {
                // Sets the allowed TLS versions for the whole process before the first request.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;

                ArrayList ResponseList = new ArrayList();
                string pageHTML = string.Empty;
                CookieContainer aCookieContainer = new CookieContainer();

                string paramList = netDefinitionList.loginParamList.BuildParamList();

                pageHTML = GetResponse(netDefinitionList.loginURL, aCookieContainer, paramList);
                
                paramList = netDefinitionList.reportParamList.BuildParamList();

                CookieCollection aCookieCollection = aCookieContainer.GetCookies(new Uri("https://users.buy.at/menu/index.php"));
                foreach (System.Net.Cookie aCookie in aCookieCollection)
                    if (aCookie.Name == "TOKEN")
                        aCookieContainer.Add(new Cookie("TOKEN", aCookie.Value, "/", "users.buy.at"));
                
                pageHTML = GetResponse(netDefinitionList.reportURL, aCookieContainer, paramList);

                ResponseList.Add(new pageResponse(1, pageHTML));

                return ResponseList;
            }            
            #endregion
        }
	}
