using System;
using System.Data;
using FirebirdSql.Data.FirebirdClient;

namespace ZalriRix.DataAccessLayer
{
	/// <summary>
	/// Runs the controllers' SQL on the one connection that the given connection manager names,
	/// one statement at a time: the forms' thread and the retrieval's thread share it.
	/// </summary>
	public class DataBaseOperations
	{
		public FbConnection connectionObject;

		public DataBaseOperations(IConnectionManager connectionManager)
		{
			connectionObject = new FbConnection(connectionManager.ConnectionString);
			connectionObject.Open();
		}

		public DataSet selectSQL(string sql)
		{
			DataSet dataSet = new DataSet();
			lock (connectionObject)
				using (FbDataAdapter adapter = new FbDataAdapter(sql, connectionObject))
					adapter.Fill(dataSet);
			return dataSet;
		}

		/// <summary>
		/// Returns false when the statement fails, for example on a duplicate key or a foreign key
		/// that still has rows.
		/// </summary>
		public bool execSQL(string sql)
		{
			try
			{
				lock (connectionObject)
					using (FbCommand command = new FbCommand(sql, connectionObject))
						command.ExecuteNonQuery();
				return true;
			}
			catch (FbException)
			{
				return false;
			}
		}
	}
}
