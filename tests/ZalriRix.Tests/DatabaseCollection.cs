using Xunit;

namespace ZalriRix.Tests
{
	/// <summary>
	/// Tests that share the program's one database connection run one after another.
	/// </summary>
	[CollectionDefinition("Database", DisableParallelization = true)]
	public class DatabaseCollection
	{
	}
}
