/*
 * Reads and writes the REGISTEREDNETWORK table through the shared DatabasePool.dataPool, building
 * each SQL statement by concatenation with CommonResource.quotedStr around text values. It also
 * looks up per-network metadata in the in-memory ResourcePool.RepositoryDataSet tables. The two
 * sources meet in getActiveRegisteredNetworkList, which matches each active registered row to its
 * repository NETWORK row by NET_ID to get SPROTOCOL. Passwords are passed through an AffCrypt
 * built from the row's NET_ID before they are stored.
 */
using System;
using System.Data;
using ZalriRix.Resource;
using ZalriRix.Common;
using ZalriRix.DataAccessLayer;

namespace ZalriRix.DBController
{
    public class Network
    {
        public Network()
        {

        }//end constructor
        
        ~Network()
        {

        }//end destructor

        public DataTable getRegisteredNetwork(int RNCode)
        {
            // Returns an empty table rather than null when no row has this code.
            return DatabasePool.dataPool.selectSQL("SELECT * FROM REGISTEREDNETWORK WHERE RNCODE=" + RNCode.ToString()).Tables[0]; 
        }//end function getRegisteredNetwork

        public DataTable getCompleteRegisteredNetworkList()
        {
            return DatabasePool.dataPool.selectSQL("SELECT * FROM REGISTEREDNETWORK").Tables[0];
        }//end function getCompleteRegisteredNetworkList
         
        public DataRow[] getActiveRegisteredNetworkList()
        {
			// Only rows flagged 'T' count as active. The added SPROTOCOL column is filled from the
			// repository, so a NET_ID with no NETWORK row makes getRepositoryNetworkInfo throw and
			// the whole call fails.
			DataTable dt = DatabasePool.dataPool.selectSQL("SELECT * FROM REGISTEREDNETWORK WHERE RNACTIVE='T'").Tables[0];
			dt.Columns.Add("SPROTOCOL"); 
			foreach (DataRow dr in dt.Rows)
			{
				string netID = dr["NET_ID"].ToString();
				DataRow drNetwork = this.getRepositoryNetworkInfo(netID);
				dr["SPROTOCOL"] = drNetwork["SPROTOCOL"].ToString();
			}//end foreach
		    // Accepting changes stops the filled-in SPROTOCOL values from leaving rows in the
		    // Modified state.
		    dt.AcceptChanges();
			// An empty filter keeps every row, ordered by protocol text from highest to lowest.
			return dt.Select("", "SPROTOCOL DESC");
        }//end function getActiveRegisteredNetworkList

		
        public bool addToRegisteredNetworkList(string NET_ID, string NetworkName, string Username, string Password, string Currency, string Site)
        {
            // The new code is the current maximum plus one, so codes 1, 2 and 5 give 6. On an
            // empty table MAX yields NULL, the string comes back empty, and the next line falls
            // back to 1.
            string strNewRecordCode = DatabasePool.dataPool.selectSQL("SELECT MAX(RNCODE)+1 AS MAXCODE FROM REGISTEREDNETWORK").Tables[0].Rows[0]["MAXCODE"].ToString();
            if(strNewRecordCode.Trim() == string.Empty) strNewRecordCode = "1";
            string strActiveFlag = "T";

            // The password is encrypted with an AffCrypt built from NET_ID, and every new row
            // starts active.
            AffCrypt crpt = new AffCrypt(NET_ID);
            Password = crpt.Encrypt(Password);

            string strSQL = "INSERT INTO REGISTEREDNETWORK(RNCODE,NET_ID,NETWORKNAME,USERNAME,USERPASSWORD,CURRENCYSYMBOL,SITE,RNACTIVE) VALUES(";
            strSQL += strNewRecordCode.ToString() + ",";
            strSQL += CommonResource.quotedStr(NET_ID) + ",";
            strSQL += CommonResource.quotedStr(NetworkName) + ",";
            strSQL += CommonResource.quotedStr(Username) + ",";
            strSQL += CommonResource.quotedStr(Password) + ",";
            strSQL += CommonResource.quotedStr(Currency) + ",";
            strSQL += CommonResource.quotedStr(Site) + ",";
            strSQL += CommonResource.quotedStr(strActiveFlag) + ")";

            return DatabasePool.dataPool.execSQL(strSQL);
        }//end function addToRegisteredNetworkList

        public bool updateRegisteredNetwork(int RNCode, string NET_ID, string NetworkName, string Username, string Password, bool PasswordChanged, string Currency, string Site, bool Active)
        {
            string strSQL = "UPDATE REGISTEREDNETWORK SET";
            strSQL += " NET_ID=" + CommonResource.quotedStr(NET_ID) + ",";
            strSQL += " NETWORKNAME=" + CommonResource.quotedStr(NetworkName) + ",";
            strSQL += " USERNAME=" + CommonResource.quotedStr(Username) + ",";
            strSQL += " CURRENCYSYMBOL=" + CommonResource.quotedStr(Currency) + ",";
            strSQL += " SITE=" + CommonResource.quotedStr(Site) + ",";
            // Active.ToString() gives "True" or "False", so its first letter stores 'T' or 'F',
            // the flag getActiveRegisteredNetworkList filters on.
            strSQL += " RNACTIVE=" + CommonResource.quotedStr(Active.ToString().Substring(0,1));

            // The stored password is left untouched unless PasswordChanged is set. A new value is
            // encrypted with an AffCrypt built from the NET_ID being saved.
            if(PasswordChanged)
            {
                AffCrypt crpt = new AffCrypt(NET_ID);
                Password = crpt.Encrypt(Password);
                strSQL += ", USERPASSWORD=" + CommonResource.quotedStr(Password);
            }

            strSQL += " WHERE RNCODE=" + RNCode.ToString();

            return DatabasePool.dataPool.execSQL(strSQL);
        }//end function updateRegisteredNetwork

        public bool deleteRegisteredNetwork(int RNCode)
        {
            string strSQL = "DELETE FROM REGISTEREDNETWORK WHERE RNCODE=" + RNCode.ToString();
            // The result of execSQL is ignored. Success is decided by re-querying instead, so this
            // returns true whenever no row with the code remains, even if none existed.
            DatabasePool.dataPool.execSQL(strSQL); 

            strSQL = "SELECT * FROM REGISTEREDNETWORK WHERE RNCODE=" + RNCode.ToString();
            if (DatabasePool.dataPool.selectSQL(strSQL).Tables[0].Rows.Count == 0)
                return true;
            else
                return false;
  
        }//end function deleteRegisteredNetwork

		

		public System.Data.DataTable getRepositoryNetworkList()
		{
			return ResourcePool.RepositoryDataSet.Tables["NETWORK"];
		}//end function getRepositoryNetworkList

		public System.Data.DataRow getRepositoryNetworkInfo(string netID)
		{
			System.Data.DataTable dt = ResourcePool.RepositoryDataSet.Tables["NETWORK"];
			// Indexing [0] throws when no repository network matches netID.
			return dt.Select("NET_ID=" + CommonResource.quotedStr(netID))[0];
		}//end function getRepositoryNetworkInfo

		public System.Data.DataRow[] getRepositoryLoginParamList(string netID)
		{
			System.Data.DataTable dt = ResourcePool.RepositoryDataSet.Tables["INPUTPARAM"];
			// Returns an empty array when the network has no login parameters.
			return dt.Select("NET_ID=" + CommonResource.quotedStr(netID));
		}//end function getRepositoryLoginParamList

		public System.Data.DataRow[] getRepositoryReportParamList(string netID, int ReportNo)
		{
			System.Data.DataTable dt = ResourcePool.RepositoryDataSet.Tables["REPORTPARAM"];
			// Rows must match both the network and the report number, and the result may be empty.
			return dt.Select("NET_ID=" + CommonResource.quotedStr(netID) + " AND REPORTNO=" + ReportNo.ToString());
		}//end function getRepositoryReportParamList


        public System.Data.DataRow getRepositoryReportDefinitionList(string netID, int ReportNo)
        {
            System.Data.DataTable dt = ResourcePool.RepositoryDataSet.Tables["REPORTTABLEDEFINITION"];
            // Takes the first matching definition and throws if there is none.
            return dt.Select("NET_ID=" + CommonResource.quotedStr(netID) + " AND REPORTNO=" + ReportNo.ToString())[0];
        }//end function getRepositoryReportDefinitionList
		

    }//end class Network
}//end namespace ZalriRix.DBController
