/*
 * Manages named merchant groups. GROUPDEFINITION holds the group names, and MERCHANTGROUP lists
 * each group's members as network id and merchant pairs. getAvailableMerchants offers the
 * merchants recorded in NETWORKCOMMISION for one network that the group does not hold yet, which
 * are the candidates for addMerchant. deleteGroupDefinition removes a group's members before
 * removing the group itself.
 */
using System.Data;
using ZalriRix.DataAccessLayer;
using ZalriRix.Resource;
using ZalriRix.Common;

namespace ZalriRix.DBController
{
	/// <summary>
	/// Summary description for MerchantGroup.
	/// </summary>
	public class MerchantGroup
	{
		public MerchantGroup()
		{
		}

		public DataTable getGroupDefinitionList()
		{
			string sql="SELECT * FROM GROUPDEFINITION";
			return DatabasePool.dataPool.selectSQL(sql).Tables[0];
		}

        public DataTable getGroupMerchants(string groupName)
        {
            string sql = "SELECT * FROM MERCHANTGROUP WHERE GROUPNAME="+CommonResource.quotedStr(groupName);
            return DatabasePool.dataPool.selectSQL(sql).Tables[0];
        }

		public DataTable getAvailableMerchants(string groupName, string NET_ID)
		{
			// Candidates come only from recorded commission rows, so a merchant with no such rows
			// for this NET_ID is never offered.
			string sql="SELECT DISTINCT MERCHANT FROM NETWORKCOMMISION";
			sql+=" WHERE NET_ID = "+CommonResource.quotedStr(NET_ID);
            // The correlated NOT EXISTS skips merchants already listed under this group for the
            // same NET_ID.
            sql+="AND NOT EXISTS(SELECT * FROM MERCHANTGROUP WHERE GROUPNAME="+CommonResource.quotedStr(groupName)+" AND NETWORKCOMMISION.NET_ID = MERCHANTGROUP.NET_ID AND  NETWORKCOMMISION.MERCHANT = MERCHANTGROUP.MERCHANT)";
            sql+="ORDER BY MERCHANT";
			return DatabasePool.dataPool.selectSQL(sql).Tables[0];
		}

        public bool addGroupDefinition(string groupName)
        {
            string sql = "INSERT INTO GROUPDEFINITION(GROUPNAME) VALUES("+CommonResource.quotedStr(groupName)+")";
            return DatabasePool.dataPool.execSQL(sql);
        }
		
        public bool deleteGroupDefinition(string groupName)
        {
            // Member rows are removed first and that result is ignored, so the returned value
            // reflects only the GROUPDEFINITION delete.
            string sql = "DELETE FROM MERCHANTGROUP WHERE GROUPNAME="+CommonResource.quotedStr(groupName);
            DatabasePool.dataPool.execSQL(sql);
			sql = "DELETE FROM GROUPDEFINITION  WHERE GROUPNAME="+CommonResource.quotedStr(groupName);
			return DatabasePool.dataPool.execSQL(sql);
		}

        /// <summary>
        /// No existing-row check is made, so what happens to a duplicate membership depends on the
        /// table's constraints, reported through execSQL's result.
        /// </summary>
        public bool addMerchant(string groupName, string NET_ID, string Merchant)
        {
            string sql = "INSERT INTO MERCHANTGROUP(GROUPNAME,NET_ID,MERCHANT) VALUES(";
			sql+=CommonResource.quotedStr(groupName)+",";
            sql+=CommonResource.quotedStr(NET_ID)+",";
			sql+=CommonResource.quotedStr(Merchant)+")";

            return DatabasePool.dataPool.execSQL(sql);
		}
		
        public bool deleteMerchant(string groupName, string NET_ID, string Merchant)
        {
            // All three keys must match, so only this one membership is removed and the merchant
            // stays in any other group.
            string sql = "DELETE FROM MERCHANTGROUP";
			sql+=" WHERE GROUPNAME="+CommonResource.quotedStr(groupName);
            sql+=" AND NET_ID="+CommonResource.quotedStr(NET_ID);
			sql+=" AND MERCHANT="+CommonResource.quotedStr(Merchant);
			return DatabasePool.dataPool.execSQL(sql);
		}

	}
}
