/*
 * Fetches one report page through a login whose parameter list may hold <PARAM:name> placeholders.
 * Each placeholder is replaced with a value that DecodeWebParam reads from the login-parameter
 * page. For NET_ID "GG", the login response is followed one step further: a link taken from it is
 * requested with a new cookie container. The report then uses reportType=property, or, when a site
 * text is configured, reportType=channel plus the value of the matching checkbox from the
 * report-parameter page.
 */
using System;
using System.Collections;
using ZalriRix.Common;
using System.Net;
using System.Web;

namespace ZalriRix.BusinessLogic
{
    public class NetworkReader_GG : NetworkReader
    {
        #region Extractors

        protected string DecodeCheckBoxValue(string name, string param, string searchText)
        {
            try
            {
                searchText = searchText.Replace("\\u003d", "=");
                searchText = searchText.Replace("\\\"", "\"");

                bool found = false;
                int spos = 0;
                while (found == false)
                {
                    spos = searchText.IndexOf("type=\"checkbox\"", spos + 1);
                    int checkboxStartSpos = searchText.LastIndexOf("<", spos);
                    int checkboxEndSpos = searchText.IndexOf(">", spos);
                    string checkboxCaption = searchText.Substring(checkboxStartSpos, checkboxEndSpos - checkboxStartSpos);

                    found = ((checkboxCaption.IndexOf("name=\"" + name + "\"") > 0) && (checkboxCaption.IndexOf("alt=\"" + param + "\"") > 0));

                    if (found)
                    {
                        int pos1 = checkboxCaption.IndexOf("value=");
                        pos1 = checkboxCaption.IndexOf("\"", pos1) + 1;
                        int pos2 = checkboxCaption.IndexOf("\"", pos1 + 1);
                        
                        checkboxCaption = checkboxCaption.Substring(pos1, pos2 - pos1);
                        return checkboxCaption;
                    }
                }

                return searchText;
            }
            catch (Exception) { return string.Empty; }
        }

        #endregion

        public override ArrayList FetchWebPageData(NetworkDefinitionList netDefinitionList)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;

            ArrayList ResponseList = new ArrayList();
            string pageHTML = string.Empty;
            CookieContainer aCookieContainer = new CookieContainer();

            string paramList = netDefinitionList.loginParamList.BuildParamList();

            // A plain GET whose page supplies the values for the placeholders below.
            pageHTML = GetResponse(netDefinitionList.loginParamURL, aCookieContainer, null);

            int pos;
            // Each pass replaces one placeholder everywhere it occurs. For example,
            // "<PARAM:token>" gives the paramID "token", once the 7-character prefix and the
            // closing ">" are removed. The pos > 0 test means a placeholder at the very start of
            // the list is not replaced.
            while ((pos = paramList.IndexOf("<PARAM:")) > 0)
            {
                int pos2 = paramList.IndexOf(">", pos+1);

                string paramIdentity = paramList.Substring(pos, pos2 - pos + 1);
                string paramID = paramIdentity.Substring(7, paramIdentity.Length - 8);

                string paramValue = DecodeWebParam(paramID, pageHTML);

                paramList = paramList.Replace(paramIdentity, paramValue);
            }

            pageHTML = GetResponse(netDefinitionList.loginURL, aCookieContainer, paramList);                    
            
                     if (netDefinitionList.NET_ID == "GG")
            {
                //Get the div of interest
                int startPos = pageHTML.IndexOf("https://www.google.com");
                // Uses the second occurrence of the link prefix when there is one, and otherwise
                // the first.
                if (pageHTML.IndexOf("https://www.google.com", startPos + 1) > 0)
                    startPos = pageHTML.IndexOf("https://www.google.com", startPos + 1);
                int endPos = pageHTML.IndexOf("\"", startPos) - 1;

                string divStr = pageHTML.Substring(startPos, endPos - startPos);

                // From here on, the followed link and the report requests use a new container, so
                // cookies from the login are not sent with them.
                aCookieContainer = new CookieContainer();
                pageHTML = GetResponse(divStr, aCookieContainer, null);
                
            }
            
            //Add the parameters of the report final page
            paramList = netDefinitionList.reportParamList.BuildParamList();

            // With no site text configured, the report covers the whole property. Otherwise it is
            // narrowed to one channel.
            if (netDefinitionList.siteParamText.Equals(string.Empty))
                paramList = paramList + "&reportType=property";
            else
            {
                pageHTML = GetResponse(netDefinitionList.reportParamURL, aCookieContainer, string.Empty);

                //Get the variable name of the site list               
                paramList = paramList + "&reportType=channel&" + netDefinitionList.siteParamID + "=" + WebPageReader.UrlEncodeUnicode(this.DecodeCheckBoxValue(netDefinitionList.siteParamID, netDefinitionList.siteParamText, pageHTML));
            }
            
            pageHTML = GetResponse(netDefinitionList.reportURL, aCookieContainer, paramList);

            ResponseList.Add(new pageResponse(1, pageHTML));

            return ResponseList;
        }
    }
}
