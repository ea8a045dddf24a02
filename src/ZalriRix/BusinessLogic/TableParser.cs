using System;
using System.Collections;
using ZalriRix.Common;
using ZalriRix.DBController;
using System.Data.OleDb;
using System.Data;
using System.Text;

namespace ZalriRix.BusinessLogic
{
    public class TableParser
    {
        public TableParser() { }

        private string removeTags(string taggedString)
        {
            string untagged = taggedString;
            int tagFinder = untagged.IndexOf("<");
            int tagCutter;

            while (tagFinder != -1)
            {
                // If a '<' has no matching '>', IndexOf gives -1 and Remove throws. Callers pass
                // whole cells or whole tables.
                tagCutter = untagged.IndexOf(">", tagFinder) + 1;
                untagged = untagged.Remove(tagFinder, tagCutter - tagFinder);
                tagFinder = untagged.IndexOf("<");
            }
            //remove coded spaces
            untagged = untagged.Replace("&nbsp;", string.Empty);


            //strip all isolated spaces;
            untagged = untagged.Trim(' ', '£', '\t', '\n', '\r');

            //get out next line attachments <server response
            if (untagged.IndexOf('\n') > 0)
                untagged = untagged.Substring(0, untagged.IndexOf('\n'));

            return untagged;
        }
        
        /// <summary>
        /// Keeps only digits, '.' and ','. This drops signs too, so "-1,234.50" becomes "1,234.50".
        /// </summary>
        private string removeTagsForNumber(string taggedString)
        {
            //this will remove trailing punuations/symbols from numbers eg -, >,etc...
            string numbers = "0123456789.,";
            string str = removeTags(taggedString);
            string trimmedstr = "";

            for (int i = 0; i < str.Length; i++)
            {
                if (numbers.IndexOf(str[i]) >= 0)
                    trimmedstr = trimmedstr + str[i];
            }
            return trimmedstr;
        }

        /// <summary>
        /// Uses the report definition (table number, header and footer row counts, and column
        /// indexes) to turn each page's table rows into merchant, click and commission rows. Rows
        /// with no merchant are dropped.
        /// </summary>
        public DataTable DecodeTableData(string networkID, ArrayList htmlCodeList)
        {
            NewtorkDefinition aNewtorkDefinition = new NewtorkDefinition();
            DataTable networkRevenue = aNewtorkDefinition.NewtorkDefinitionTable();

            //Create a string builder instance and load the html code				                
            System.Text.StringBuilder htmlCode;
            int tableNo, headerLines, footerLines;
            int merchantColumn, clickColumn, commisionColumn;
            string galleryHTML;
            int startPos;
            int endPos;
            int blockCount;
            int tableEndPos;
            int tableStartPos;

            foreach (pageResponse aResponse in htmlCodeList)
            {
                htmlCode = new StringBuilder(aResponse.pageHTML);

                Network aNetwork = new Network();
                System.Data.DataRow aNetworkRow = aNetwork.getRepositoryReportDefinitionList(networkID, aResponse.reportNo);

                tableNo = System.Convert.ToInt32(aNetworkRow["TNUM"]);
                headerLines = System.Convert.ToInt32(aNetworkRow["HLC"]);
                footerLines = System.Convert.ToInt32(aNetworkRow["FLC"]);
                merchantColumn = System.Convert.ToInt32(aNetworkRow["IXMER"]);
                clickColumn = System.Convert.ToInt32(aNetworkRow["IXCL"]);
                commisionColumn = System.Convert.ToInt32(aNetworkRow["IXCM"]);

                //Define a variant for gallery HTML view where all items are stored in a dynamic gallery
                galleryHTML = string.Empty;

                //Define next character line locator
                startPos = 0;

                //Decompose the html etiquets not required for the processing
                htmlCode.Replace("TABLE", "table");
                htmlCode.Replace("Table", "table");
                htmlCode.Replace("<TR", "<tr");
                htmlCode.Replace("<TD", "<td");

                //Clear Comments into New lines
                while (htmlCode.ToString().IndexOf("<!--") > 0)
                {
                    startPos = htmlCode.ToString().IndexOf("<!--");
                    endPos = htmlCode.ToString().IndexOf("-->", startPos) + 3;
                    htmlCode.Remove(startPos, endPos - startPos);
                }

                //only extract data of interest from the page (the required table)
                if (tableNo > 0)
                {
                    startPos = 0;
                    for (int i = 1; i <= tableNo; i++)
                    {
                        startPos++;
                        startPos = htmlCode.ToString().IndexOf("<table", startPos);
                    }
                }
                else if (tableNo < 0)
                {
                    startPos = htmlCode.Length;
                    for (int i = 1; i <= -tableNo; i++)
                    {
                        startPos--;
                        startPos = htmlCode.ToString().LastIndexOf("<table", startPos);
                    }
                }
                else
                    startPos = 0;

                //move pointer to beginning of the table					
                AffLibrary.SBSubstring(ref htmlCode, startPos);


                //Find the first ending position of a table (nested tables occupy the block)
                startPos = 2;
                tableEndPos = 0;
                blockCount = 0;

                while (blockCount >= 0)
                {
                    tableStartPos = htmlCode.ToString().IndexOf("<table", startPos);
                    tableEndPos = htmlCode.ToString().IndexOf("</table>", startPos);

                    // When no more tables open and none is left open inside, tableEndPos is the
                    // table's own close tag; a nested table still open is closed first.
                    if (tableStartPos == -1 && blockCount == 0)
                        blockCount = -1;
                    else if (tableStartPos == -1 || tableStartPos > tableEndPos)
                    {
                        blockCount--;
                        startPos = tableEndPos + 8;
                    }
                    else //(tableStartPos <= tableEndPos)
                    {
                        blockCount++;
                        startPos = tableStartPos + 5;
                    }
                }

                endPos = tableEndPos;
                // Cuts right before the closing tag. Each nested table is then replaced by its
                // text alone, so its rows do not mix with the outer rows.
                AffLibrary.SBSubstring(ref htmlCode, 0, endPos);


                //Clear the rest of info within the last block
                while (htmlCode.ToString().IndexOf("</table>") > 0)
                {
                    //Get the block end position
                    endPos = htmlCode.ToString().IndexOf("</table>") + 8;
                    //Find block header start position
                    startPos = htmlCode.ToString().LastIndexOf("<table", endPos);
                    //remove all tags, remaining only content
                    string gallery = removeTags(htmlCode.ToString().Substring(startPos, endPos - startPos));
                    //Remove the decoded block from the HTML Source
                    htmlCode.Remove(startPos, endPos - startPos);
                    //insert the decoded text
                    htmlCode.Insert(startPos, gallery);
                }



                startPos = 0;
                // Skips headerLines rows by moving past that many "</tr>" tags.
                for (int i = 1; i <= headerLines; i++)
                {
                    startPos++;
                    startPos = htmlCode.ToString().IndexOf("</tr>", startPos) + 5;
                }

                AffLibrary.SBSubstring(ref htmlCode, startPos);


                //find the total size of the table
                startPos = 0;
                int RowCount = 0;

                while (startPos != -1)
                {
                    startPos = htmlCode.ToString().IndexOf("</tr>", startPos);
                    if (startPos != -1)
                    {
                        RowCount++;
                        startPos = startPos + 5;
                    }
                }


                // Footer rows are the last rows, so leaving them out of the count keeps totals
                // from being read as merchants.
                RowCount = RowCount - footerLines;
                //adjust total row count to get data records only	


                startPos = 0;
                string earlierDecimalCharacter;
                earlierDecimalCharacter = string.Empty;
                string groupingCharacter;
                groupingCharacter = string.Empty;

                //Process the required rows
                for (int i = 1; i <= RowCount; i++)
                {



                    endPos = htmlCode.ToString().IndexOf("</tr>", startPos);

                    //extract the current working row
                    galleryHTML = htmlCode.ToString().Substring(startPos, endPos - startPos);

                    //clear data
                    int maxColumn = System.Math.Max(commisionColumn, System.Math.Max(merchantColumn, clickColumn));
                    string clickStr = string.Empty;
                    string commisionStr = string.Empty;
                    string merchantStr = string.Empty;

                    //Fixed merchant name for AdSense reports
                    if (networkID == "GG")
                        merchantStr = "AdSense for content";

                    //cell starting pointer
                    int blockPtr = 1;

                    //Process the defined columns in the processed row                        
                    for (int c = 1; c <= maxColumn; c++)
                    {
                        //Decode the start and end pos of the defined column
                        blockPtr = galleryHTML.IndexOf("<td", blockPtr);
                        int blockEndPos = galleryHTML.IndexOf("</td>", blockPtr) + 5;

                        //get the requested column data by title|type
                        if (merchantColumn == c)
                            merchantStr = removeTags(galleryHTML.Substring(blockPtr, blockEndPos - blockPtr));
                        else if (clickColumn == c)
                            clickStr = removeTagsForNumber(galleryHTML.Substring(blockPtr, blockEndPos - blockPtr));
                        else if (commisionColumn == c)
                            commisionStr = removeTagsForNumber(galleryHTML.Substring(blockPtr, blockEndPos - blockPtr));

                        blockPtr = blockEndPos;
                    }

                    // The decimal mark is decided once, from the first row's commission, and then
                    // used for every later row.
                    if (earlierDecimalCharacter.Equals(string.Empty))
                    {
                        //get the first amount decimal sign
                        //and decide the operation mode
                        if (commisionStr.Length > 3)
                        {
                            // The mark is the third character from the end. For example,
                            // "1.234,56" gives ',', so '.' is treated as the grouping mark.
                            earlierDecimalCharacter = commisionStr.Substring(commisionStr.Length - 3, 1);

                            //check it it's a outstanding symbol (incorrect format given)
                            if ((earlierDecimalCharacter != ".") && (earlierDecimalCharacter != ","))
                                earlierDecimalCharacter = ".";

                        }
                        else
                            earlierDecimalCharacter = ".";

                        if (earlierDecimalCharacter.Equals(","))
                            groupingCharacter = ".";
                        else
                            groupingCharacter = ",";
                    }

                    DataRow aRow = networkRevenue.NewRow();

                    int toClick = 0;
                    double toCommission = 0;

                    // The grouping mark is removed, and the decimal mark is then changed to the
                    // current culture's separator, so that Convert parses it under that culture.
                    clickStr = clickStr.Replace(groupingCharacter, string.Empty);
                    try { toClick = System.Convert.ToInt32(clickStr); }
                    catch { toClick = 0; }


                    commisionStr = commisionStr.Replace(groupingCharacter, string.Empty);
                    commisionStr = commisionStr.Replace(earlierDecimalCharacter, System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

                    // A value that cannot be parsed is stored as 0 rather than dropping the row.
                    try { toCommission = System.Convert.ToDouble(commisionStr); }
                    catch { toCommission = 0; }


                    aRow["MERCHANT"] = merchantStr;
                    aRow["CLICK"] = toClick;
                    aRow["COMMISION"] = toCommission;

                    if (merchantStr != string.Empty)
                        networkRevenue.Rows.Add(aRow);

                    startPos = endPos + 5;
                }

            }

            return networkRevenue;
        }

    }
}
