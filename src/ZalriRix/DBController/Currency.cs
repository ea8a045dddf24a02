/*
 * Reads and writes currency rates in CURRENCYTABLE, where each rate is keyed by date, exchange
 * symbol and currency symbol, through the shared DatabasePool.dataPool. getNearestCurrency finds
 * the latest rate dated on or before a requested day. saveCurrency replaces a rate by deleting any
 * row with the same date and symbol pair and then inserting the new one. The full currency list is
 * read from the NETCURRENCY table in ResourcePool.RepositoryDataSet, so no query is run for it.
 */
using System;
using System.Data;
using ZalriRix.DataAccessLayer;
using ZalriRix.Resource;
using ZalriRix.Common;

namespace ZalriRix.DBController
{
	/// <summary>
	/// Summary description for Currency.
	/// </summary>
	public class Currency
	{      
        /// <summary>
        /// Constructor
        /// </summary>
		public Currency()
		{
		}

        /// <summary>
        /// Get The List of Currencies
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable getCurrencyList()
        {
            // No query runs here, so the result holds whatever the repository data set currently
            // contains.
            return ResourcePool.RepositoryDataSet.Tables["NETCURRENCY"];
        }

        /// <summary>
        /// Get The List of Requiered Currency List
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable getRequiredCurrencyList()
        {
            // The join pairs each network currency with the REPORTCURRENCY setting value. The <>
            // condition drops currencies already equal to the report currency, and DISTINCT
            // removes repeats. If the setting row is missing, the result has no rows.
            return DatabasePool.dataPool.selectSQL("SELECT DISTINCT REGISTEREDNETWORK.CURRENCYSYMBOL, SETTINGS.SETTINGVALUE AS REPORTCURRENCY FROM REGISTEREDNETWORK, SETTINGS WHERE SETTINGPARAMETER='REPORTCURRENCY' AND REGISTEREDNETWORK.CURRENCYSYMBOL <> SETTINGS.SETTINGVALUE").Tables[0];
        }

        /// <summary>
        /// Get Currency Value On Desired Day
        /// </summary>
        public double getNearestCurrency(DateTime CrDate, string ExchangeSymbol, string CurrencySymbol)
        {
            string sql="SELECT CURRENCYAMOUNT FROM CURRENCYTABLE";
            sql+=" WHERE CRDATE <= "+CommonResource.dateToFBSQL(CrDate);
            sql+=" AND EXCHANGESYMBOL = "+CommonResource.quotedStr(ExchangeSymbol);
            sql+=" AND CURRENCYSYMBOL = "+CommonResource.quotedStr(CurrencySymbol);
            // Descending order puts the newest date not after CrDate first. For example, with
            // rates on the 1st and the 10th and CrDate on the 5th, row 0 holds the rate from the
            // 1st.
            sql+=" ORDER BY CRDATE DESC";
            DataTable currTable=DatabasePool.dataPool.selectSQL(sql).Tables[0];
            // With no matching row, Rows[0] throws and the catch returns 0. A null amount also
            // ends there, so a missing rate and a zero rate look the same to callers.
            try 
            {
                return System.Convert.ToDouble(currTable.Rows[0]["CURRENCYAMOUNT"]);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Save Currency
        /// </summary>
        public bool saveCurrency(DateTime CrDate, string ExchangeSymbol, string CurrencySymbol, double CurrencyAmount)
        {
            // Deleting first turns the insert into a replace for that date and symbol pair. The
            // delete's result is ignored, and only the insert's result is returned.
            this.deleteCurrency(CrDate, ExchangeSymbol, CurrencySymbol);
            string sql = "INSERT INTO CURRENCYTABLE(CRDATE,EXCHANGESYMBOL,CURRENCYSYMBOL,CURRENCYAMOUNT) VALUES(";
            sql += CommonResource.dateToFBSQL(CrDate)+", ";
            sql += CommonResource.quotedStr(ExchangeSymbol)+", ";
            sql += CommonResource.quotedStr(CurrencySymbol)+", ";
            sql += CommonResource.numberFormat(CurrencyAmount.ToString())+")";
            return DatabasePool.dataPool.execSQL(sql);
        }

        /// <summary>
        /// Delete Currency
        /// </summary>
        public bool deleteCurrency(DateTime CrDate, string ExchangeSymbol, string CurrencySymbol)
        {
            string sql="DELETE FROM CURRENCYTABLE";
            sql+=" WHERE CRDATE = "+CommonResource.dateToFBSQL(CrDate);
            sql+=" AND EXCHANGESYMBOL = "+CommonResource.quotedStr(ExchangeSymbol);
            sql+=" AND CURRENCYSYMBOL = "+CommonResource.quotedStr(CurrencySymbol);
            return DatabasePool.dataPool.execSQL(sql);
        }
	}
}
