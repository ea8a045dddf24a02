/*
 * Stores and reports daily clicks and commissions in NETWORKCOMMISION, keyed by registered network
 * code, network id, date and merchant. saveNetworkCommisionTable replaces one network's rows for a
 * day with the rows of a DataTable and stores each commission times a supplied rate as
 * FINALCOMMISION. The report methods sum CLICK and FINALCOMMISION over date ranges whose bounds
 * are both inclusive. Most reports take a group name, and groupFilter uses it to keep only
 * merchants listed for that group in MERCHANTGROUP. EPC columns are 100 × commission ÷ clicks,
 * with 0 when there are no clicks.
 */
using System;
using System.Data;
using ZalriRix.DataAccessLayer;
using ZalriRix.Resource;
using ZalriRix.Common;

namespace ZalriRix.DBController
{
	/// <summary>
	/// Summary description for NetworkCommision.
	/// </summary>
	public class NetworkCommision
	{
		public NetworkCommision()
		{
		}

		/// <summary>
		/// netTable must supply MERCHANT, CLICK and COMMISION columns, and CurrencyAmount is the
		/// rate applied to every row's commission.
		/// </summary>
		public void saveNetworkCommisionTable(int RNCode, string NET_ID, string CurrencySymbol, double CurrencyAmount, DateTime queryDate, DataTable netTable)
		{
			// Clearing the day's rows for this network first makes a repeated import replace the
			// day's figures instead of adding to them.
			string sql="DELETE FROM NETWORKCOMMISION WHERE RNCODE="+RNCode.ToString()+" AND NET_ID="+CommonResource.quotedStr(NET_ID)+" AND CMDATE="+CommonResource.dateToFBSQL(queryDate);
			DatabasePool.dataPool.execSQL(sql);

			if(netTable.Rows.Count>0)
			{
				foreach(DataRow dr in netTable.Rows)
				{
					// CLICK is formatted with the invariant culture so the literal carries no
					// culture-specific characters. A null or non-numeric CLICK throws here, which
					// leaves the rows already inserted in place.
					string click = System.Convert.ToInt64(dr["CLICK"]).ToString(System.Globalization.CultureInfo.InvariantCulture);
					sql="INSERT INTO NETWORKCOMMISION(RNCODE,NET_ID,CMDATE,MERCHANT,CLICK,COMMISION,CURRENCYSYMBOL,CURRENCYAMOUNT,FINALCOMMISION) VALUES(";
					sql+=RNCode.ToString()+", ";
					sql+=CommonResource.quotedStr(NET_ID)+", ";
					sql+=CommonResource.dateToFBSQL(queryDate)+", ";
					sql+=CommonResource.quotedStr(dr["MERCHANT"].ToString())+",";
					sql+=click+",";
					sql+=CommonResource.numberFormat(dr["COMMISION"].ToString())+",";
					sql+=CommonResource.quotedStr(CurrencySymbol)+",";
					sql+=CommonResource.numberFormat(CurrencyAmount.ToString())+",";
					// The final commission is the rate times the commission; for example, a rate
					// of 0.9 and a commission of 50 store 45.
					sql+=CommonResource.numberFormat(System.Convert.ToString(CurrencyAmount*System.Convert.ToDouble(dr["COMMISION"])))+")";

					// When the insert fails, this row's clicks, commission and final commission
					// are added to the stored row with the same code, id, date and merchant, and
					// CURRENCYAMOUNT keeps its first value. If no such row exists, the update
					// changes nothing.
					if(!DatabasePool.dataPool.execSQL(sql))
					{
                        sql = "UPDATE NETWORKCOMMISION SET";
                        sql += " CLICK = CLICK+" + click + ",";
                        sql += " COMMISION = COMMISION+" + CommonResource.numberFormat(dr["COMMISION"].ToString()) + ",";
                        sql += " FINALCOMMISION = FINALCOMMISION+" + CommonResource.numberFormat(System.Convert.ToString(CurrencyAmount * System.Convert.ToDouble(dr["COMMISION"])));
                        sql += " WHERE RNCODE=" + RNCode.ToString();
                        sql += " AND NET_ID=" + CommonResource.quotedStr(NET_ID);
                        sql += " AND CMDATE=" + CommonResource.dateToFBSQL(queryDate);
                        sql += " AND MERCHANT=" + CommonResource.quotedStr(dr["MERCHANT"].ToString());
						DatabasePool.dataPool.execSQL(sql);

					}
				}
			}
		}

		public void truncateTable()
		{
			string sql="DELETE FROM NETWORKCOMMISION";
			DatabasePool.dataPool.execSQL(sql);

		}

		/// <summary>
		/// Only dates strictly before dateBefore are removed, so rows on that date stay.
		/// </summary>
		public void truncateTable(DateTime dateBefore)
		{
			string sql="DELETE FROM NETWORKCOMMISION WHERE CMDATE<"+CommonResource.dateToFBSQL(dateBefore);
			DatabasePool.dataPool.execSQL(sql);

		}

		/// <summary>
		/// Removes this network's rows for every date.
		/// </summary>
		public void truncateTable(int RNCode)
		{
			string sql="DELETE FROM NETWORKCOMMISION WHERE RNCODE="+RNCode.ToString();
			DatabasePool.dataPool.execSQL(sql);

		}

        private string groupFilter(string groupName)
        {
            string sql = string.Empty;
            // An empty name adds no text and so no filter. Any other name appends a correlated
            // EXISTS that keeps only rows whose NET_ID and MERCHANT are listed under the group.
            if (groupName != string.Empty)
                sql = " AND EXISTS(SELECT * FROM MERCHANTGROUP WHERE GROUPNAME=" + CommonResource.quotedStr(groupName) + " AND NETWORKCOMMISION.NET_ID = MERCHANTGROUP.NET_ID AND  NETWORKCOMMISION.MERCHANT = MERCHANTGROUP.MERCHANT)";
            return sql;
        }

		public DataTable getCommisionTable(int RNCode, DateTime aDate1, DateTime aDate2, string groupName)
		{
            string sql = "SELECT * FROM NETWORKCOMMISION WHERE CMDATE>=" + CommonResource.dateToFBSQL(aDate1) + " AND CMDATE<=" + CommonResource.dateToFBSQL(aDate2);
			// An RNCode of 0 or less leaves the network unfiltered, so all networks are included.
			if (RNCode>0) sql += " AND RNCODE="+RNCode.ToString();
            sql += this.groupFilter(groupName);
			return DatabasePool.dataPool.selectSQL(sql).Tables[0];

		}

        public DataTable getMerchantDetails(int RNCode, string merchant, DateTime aDate1, DateTime aDate2)
        {
            // The CASE guards against dividing by zero; for example, a final commission of 45 over
            // 300 clicks gives an EPC of 15.
            string sql = "SELECT CMDATE,CLICK,FINALCOMMISION, CASE CLICK WHEN 0 THEN 0 ELSE 100*FINALCOMMISION/CLICK END AS EPC FROM NETWORKCOMMISION WHERE CMDATE>=" + CommonResource.dateToFBSQL(aDate1) + " AND CMDATE<=" + CommonResource.dateToFBSQL(aDate2);
            if (RNCode > 0) sql += " AND RNCODE=" + RNCode.ToString();
            sql += " AND MERCHANT=" + CommonResource.quotedStr(merchant);
            sql += " ORDER BY CMDATE";
            return DatabasePool.dataPool.selectSQL(sql).Tables[0];
        }

		public DataTable getCommisionTableMerchantTotals(int RNCode, DateTime aDate1, DateTime aDate2, string groupName)
		{
            // Returns one row per network and merchant, with clicks and final commission summed
            // over the range.
            string sql = "SELECT RNCODE, MERCHANT, SUM(CLICK) AS CLICK, SUM(FINALCOMMISION) AS FINALCOMMISION FROM NETWORKCOMMISION WHERE CMDATE>=" + CommonResource.dateToFBSQL(aDate1) + " AND CMDATE<=" + CommonResource.dateToFBSQL(aDate2);
			if (RNCode>0) sql += " AND RNCODE="+RNCode.ToString();
            sql += this.groupFilter(groupName);
			sql += " GROUP BY RNCODE, MERCHANT";
			sql += " ORDER BY MERCHANT";
			return DatabasePool.dataPool.selectSQL(sql).Tables[0];

		}

        public double CommisionTotalByDate(DateTime aDate1, DateTime aDate2, string groupName)
        {
            try
            {
                string sql = "SELECT SUM(FINALCOMMISION) FINALCOMMISIONTOTAL FROM NETWORKCOMMISION WHERE CMDATE>=" + CommonResource.dateToFBSQL(aDate1) + " AND CMDATE<=" + CommonResource.dateToFBSQL(aDate2);
                sql += this.groupFilter(groupName);
                DataTable dTable = DatabasePool.dataPool.selectSQL(sql).Tables[0];
                // A SUM over no rows yields a database null whose text does not convert, so the
                // catch returns 0, just as it does for any query failure.
                return System.Convert.ToDouble(dTable.Rows[0]["FINALCOMMISIONTOTAL"].ToString());
            }
            catch
            {
                return 0;
            }
        }

        public double CommisionTotalByDate(DateTime aDate, string groupName)
        {
            // Passing the same date as both bounds gives the total for that single day.
            return CommisionTotalByDate(aDate, aDate, groupName);
        }

        public int ClickTotalByDate(DateTime aDate1, DateTime aDate2, string groupName)
        {
            try
            {
                string sql = "SELECT SUM(CLICK) CLICKTOTAL FROM NETWORKCOMMISION WHERE CMDATE>=" + CommonResource.dateToFBSQL(aDate1) + " AND CMDATE<=" + CommonResource.dateToFBSQL(aDate2);
                sql += this.groupFilter(groupName);
                DataTable dTable = DatabasePool.dataPool.selectSQL(sql).Tables[0];
                // A sum that does not fit in an int throws on conversion and also returns 0
                // through the catch.
                return System.Convert.ToInt32(dTable.Rows[0]["CLICKTOTAL"].ToString());
            }
            catch
            {
                return 0;
            }
        }

        public int ClickTotalByDate(DateTime aDate, string groupName)
        {
            return ClickTotalByDate(aDate, aDate, groupName); 
        }

        public DataTable networkDateTotals(DateTime Date1, DateTime Date2, string groupName)
        {
            // Returns one row per date across all networks, and days without rows are absent from
            // the result.
            string sql = "SELECT CMDATE, SUM(FINALCOMMISION) FINALCOMMISIONTOTAL, SUM(CLICK) CLICKTOTAL FROM NETWORKCOMMISION WHERE CMDATE>=" + CommonResource.dateToFBSQL(Date1) + " AND CMDATE<=" + CommonResource.dateToFBSQL(Date2);
            sql += this.groupFilter(groupName);
            sql += " GROUP BY CMDATE ORDER BY CMDATE";
            return DatabasePool.dataPool.selectSQL(sql).Tables[0];
        }

        public DataTable networkDateTotals(int RNCode, DateTime Date1, DateTime Date2, string groupName)
        {
            string sql = "SELECT CMDATE, SUM(FINALCOMMISION) FINALCOMMISIONTOTAL, SUM(CLICK) CLICKTOTAL FROM NETWORKCOMMISION WHERE CMDATE>=" + CommonResource.dateToFBSQL(Date1) + " AND CMDATE<=" + CommonResource.dateToFBSQL(Date2);
            // Unlike getCommisionTable, this method always filters by RNCode, so an RNCode of 0
            // matches only rows stored with code 0.
            sql += " AND RNCODE = " + RNCode.ToString();
            sql += this.groupFilter(groupName);
            sql += " GROUP BY CMDATE ORDER BY CMDATE";
            return DatabasePool.dataPool.selectSQL(sql).Tables[0];
        }

        public DataTable networkTotals(DateTime aDate1, DateTime aDate2, string groupName )
        {
            // The join supplies NETWORKNAME, and rows whose RNCODE is missing from
            // REGISTEREDNETWORK drop out of the totals.
            string sql = "SELECT NETWORKCOMMISION.RNCODE, NETWORKCOMMISION.NET_ID, NETWORKNAME, SUM(CLICK) CLICKTOTAL, SUM(FINALCOMMISION) FINALCOMMISIONTOTAL, CASE SUM(CLICK) WHEN 0 THEN 0 ELSE 100*SUM(FINALCOMMISION)/SUM(CLICK) END AS EPC";
            sql += "\tFROM NETWORKCOMMISION, REGISTEREDNETWORK";
            sql += " WHERE NETWORKCOMMISION.RNCODE=REGISTEREDNETWORK.RNCODE";
            sql += " AND CMDATE>=" + CommonResource.dateToFBSQL(aDate1) + " AND CMDATE<=" + CommonResource.dateToFBSQL(aDate2);
            sql += this.groupFilter(groupName);
            sql += " GROUP BY NETWORKCOMMISION.RNCODE, NETWORKCOMMISION.NET_ID, NETWORKNAME";
            return DatabasePool.dataPool.selectSQL(sql).Tables[0];

        }

        public DataTable networkTotals(DateTime aDate, string groupName)
        {
            return networkTotals(aDate, aDate, groupName);
        }

        public DataTable topMerchants(DateTime aDate1, DateTime aDate2, string groupName)
        {
            string sql = "SELECT NETWORKCOMMISION.RNCODE, NETWORKCOMMISION.MERCHANT, NETWORKCOMMISION.NET_ID, NETWORKNAME, SUM(FINALCOMMISION) FINALCOMMISION, SUM(CLICK)CLICK, CASE SUM(CLICK) WHEN 0 THEN 0 ELSE 100*SUM(FINALCOMMISION)/SUM(CLICK) END AS EPC";
            sql += "\tFROM NETWORKCOMMISION, REGISTEREDNETWORK";
            sql += " WHERE NETWORKCOMMISION.RNCODE=REGISTEREDNETWORK.RNCODE";
            sql += " AND CMDATE>=" + CommonResource.dateToFBSQL(aDate1) + " AND CMDATE<=" + CommonResource.dateToFBSQL(aDate2);
            sql += this.groupFilter(groupName);
            sql += " GROUP BY NETWORKCOMMISION.RNCODE, NETWORKCOMMISION.MERCHANT, NETWORKCOMMISION.NET_ID, NETWORKNAME";
			// Keeps only merchants that earned something in the range, ordered from the largest
			// total down.
			sql += " HAVING SUM(FINALCOMMISION) > 0";
			sql += " ORDER BY SUM(FINALCOMMISION) DESC";
            return DatabasePool.dataPool.selectSQL(sql).Tables[0];
        }

        public DataTable poorMerchants(DateTime aDate1, DateTime aDate2, string groupName)
        {
            string sql = "SELECT NETWORKCOMMISION.RNCODE, NETWORKCOMMISION.MERCHANT, NETWORKCOMMISION.NET_ID, NETWORKNAME, SUM(FINALCOMMISION) FINALCOMMISION, SUM(CLICK) CLICK, CASE SUM(CLICK) WHEN 0 THEN 0 ELSE 100*SUM(FINALCOMMISION)/SUM(CLICK) END AS EPC";
            sql += "\tFROM NETWORKCOMMISION, REGISTEREDNETWORK";
            sql += " WHERE NETWORKCOMMISION.RNCODE=REGISTEREDNETWORK.RNCODE";
            sql += " AND CMDATE>=" + CommonResource.dateToFBSQL(aDate1) + " AND CMDATE<=" + CommonResource.dateToFBSQL(aDate2);
            sql += this.groupFilter(groupName);
            sql += " GROUP BY NETWORKCOMMISION.RNCODE, NETWORKCOMMISION.MERCHANT, NETWORKCOMMISION.NET_ID, NETWORKNAME";
			// Keeps merchants whose total final commission is exactly 0, with the most clicks
			// first. A negative total appears in neither this list nor topMerchants.
			sql += " HAVING SUM(FINALCOMMISION) = 0";
			sql += " ORDER BY SUM(CLICK) DESC";
            return DatabasePool.dataPool.selectSQL(sql).Tables[0];
        }
    }
}
