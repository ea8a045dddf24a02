using System;
using System.IO;
using System.Reflection;
using FirebirdSql.Data.FirebirdClient;

namespace ZalriRix.DataAccessLayer
{
	/// <summary>
	/// Names the embedded Firebird database in the program's folder. A missing database is created
	/// from the schema that ships with the program; an existing one is used as it is.
	/// </summary>
	public class DatabaseConnectionManager : IConnectionManager
	{
		public static string DatabaseFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ZALRIRIX.FDB");

		public string ConnectionString
		{
			get
			{
				FbConnectionStringBuilder builder = new FbConnectionStringBuilder();
				builder.Database = DatabaseFile;
				builder.UserID = "SYSDBA";
				builder.ServerType = FbServerType.Embedded;
				builder.ClientLibrary = "libfbclient.so.2";
				builder.Charset = "UTF8";
				builder.Dialect = 3;
				if (!File.Exists(DatabaseFile))
					createDatabase(builder.ConnectionString);
				return builder.ConnectionString;
			}
		}

		private static void createDatabase(string connectionString)
		{
			FbConnection.CreateDatabase(connectionString);
			string schema;
			using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("ZalriRix.DataAccessLayer.Schema.sql")))
				schema = reader.ReadToEnd();
			using (FbConnection connection = new FbConnection(connectionString))
			{
				connection.Open();
				foreach (string statement in schema.Split(';'))
					if (statement.Trim().Length > 0)
						using (FbCommand command = new FbCommand(statement, connection))
							command.ExecuteNonQuery();
			}
		}
	}
}
