namespace ZalriRix.DataAccessLayer
{
    /// <summary>
    /// Static holder for the one DataBaseOperations object the application uses.
    /// </summary>
    public class DatabasePool
    {
        public static DataBaseOperations dataPool
        {
            get
            {
                return _dataPool;
            }
        }

        public static void refreshConnections()
        {
			// Closes and reopens the single shared connection that every controller uses through
			// dataPool. The connection's lock keeps another thread's command from running meanwhile.
			lock (_dataPool.connectionObject)
			{
				_dataPool.connectionObject.Close();
				_dataPool.connectionObject.Open();
			}
        }
        
		/// <summary>
		/// Created once per process; all DBController classes share this one instance and its
		/// connection.
		/// </summary>
		private static DataBaseOperations _dataPool = new DataBaseOperations(new DatabaseConnectionManager());
    }
}
