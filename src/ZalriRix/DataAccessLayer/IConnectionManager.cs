/*
 * Declares a contract that exposes only a read-only connection string.
 */
namespace ZalriRix.DataAccessLayer
{
	#region --INTERFACE IConnectionManager
	public interface IConnectionManager
	{
		string ConnectionString
		{
			get;
		}
	}
	#endregion
}
