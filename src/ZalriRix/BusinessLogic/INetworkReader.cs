/*
 * Defines the contract for network readers and the bundle of settings they receive.
 * NetworkReaderDirector fills one NetworkDefinitionList from stored data and passes it by value to
 * the chosen INetworkReader, which returns an ArrayList of page results.
 */
using System.Collections;

namespace ZalriRix.BusinessLogic
{
	#region --INTERFACE INetworkReader
	/// <summary>
	/// Interface for web page fetcher so that protocol drivers can be swapped by changing 
	/// concrete implementation of this interface
	/// </summary>
	public interface INetworkReader
	{
		/// <summary>
		/// Fetches the login and report pages described by the given definition and returns the
		/// collected page data as an untyped ArrayList.
		/// </summary>
		ArrayList FetchWebPageData(NetworkDefinitionList netDefinitionList);
	}
	#endregion


	#region --STRUCT NetworkDefinitionList
	/// <summary>
	/// This structure passes web page related parameters to web crawler.
	/// </summary>
	public struct NetworkDefinitionList
	{
		/// <summary>
		/// NetworkReaderDirector chooses the reader class by comparing this key with fixed codes
		/// and falls back to a reader that fetches nothing.
		/// </summary>
		public string NET_ID;
		public string pageTech;
		public string networkSecurityProtocol;
		public string sidText;
		/// <summary>
		/// An empty value makes NetworkReader_TD and NetworkReader_WG skip the request that looks
		/// up the site's option value.
		/// </summary>
		public string siteParamID;
		/// <summary>
		/// The user's site name; the readers search the fetched form for it to find the option
		/// value to post.
		/// </summary>
		public string siteParamText;
		public string loginParamURL;
		public string loginURL;
		public string reportParamURL;
		public string reportURL;
		/// <summary>
		/// Optional second report page, with its own parameter list.
		/// </summary>
		public string reportParamURL2;
		public string reportURL2;
		/// <summary>
		/// Each list holds finished "name=value" entries with placeholders already replaced;
		/// BuildParamList joins them with "&amp;".
		/// </summary>
		public webPageParamList loginParamList;
		public webPageParamList reportParamList;
		public webPageParamList reportParamList2;
	}
	#endregion
}
