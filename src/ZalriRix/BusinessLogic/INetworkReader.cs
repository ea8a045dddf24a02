using System.Collections;

namespace ZalriRix.BusinessLogic
{
	/// <summary>
	/// Summary description for INetworkReader.
	/// </summary>
	public interface INetworkReader
	{
		ArrayList FetchWebPageData(NetworkDefinitionList theNetworksDefinitionList);
	}
}
