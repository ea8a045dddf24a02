/*
 * Supplies the HTTP and text-scraping helpers the readers share. GetResponse has CreateNewRequest
 * build a form POST when post data is given or a GET when it is null, then readPage returns the
 * whole body as text. Failures while getting or reading the response come back as text starting
 * with "ERROR:", so callers parse it like a page. DecodeWebParam and DecodeOptionValue pull single
 * values out of HTML by fixed markers, and UrlEncodeUnicode prepares values for form bodies.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace ZalriRix.BusinessLogic
{
	/// <summary>
	/// Summary description for WebPageReader.
	/// </summary>
	public class WebPageReader
	{
		protected static char [] hexChars = "0123456789ABCDEF".ToCharArray();

		public WebPageReader()
		{
		}

		/// <summary>
		/// A space becomes "+", and ASCII letters, digits and - _ . * pass through unchanged. Other
		/// characters up to 255 become %XX, and characters above 255 become %u with four hex
		/// digits. For example, "a b&amp;é" gives "a+b%26%E9", and U+20AC gives "%u20AC". Null
		/// input returns null.
		/// </summary>
		protected internal static string UrlEncodeUnicode(string str)
		{
			if (str == null)
				return null;
  
			StringBuilder sb = new StringBuilder();
			int len = str.Length;
  
			for (int i = 0; i < len; i++)
			{
				int ch;

				int c = str[i];
    
				if (c == ' ') 
                {
					sb.Append('+');
					continue;
				}
                
				if (c > 255)
				{
					sb.Append("%u");
					
					ch = c >> 12;
					sb.Append(hexChars[ch & 0x0F]);
					ch = (c >> 8) & 0x0F;
					sb.Append(hexChars[ch & 0x0F]);
					ch = (c >> 4) & 0x0F;
					sb.Append(hexChars[ch & 0x0F]);
					ch = c &0x0F;
					sb.Append(hexChars[ch ]);
				}
				else if (((c >= '0' && c <= '9') ||
						  (c >= 'A' && c <= 'Z') || 
						  (c >= 'a' && c <= 'z') || 
						  c == '-' ||  c == '_' || 
						  c == '.' ||  c == '*' )==false)
				{
					sb.Append('%');					
					// c is at most 255 here, so c/16 and c%16 both index 0 to 15.
					ch = c/16;
					sb.Append(hexChars[ch]);
					ch = c%16;
					sb.Append(hexChars[ch]);
				}
				else
					sb.Append( (char) c);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Each Remove keeps character 0 and cuts from index 1, so character 0 is a spare and the
		/// value ends up starting at index 1. The second Remove drops everything through the quote
		/// after "value=", and the Substring takes index 1 up to the next quote. For example,
		/// name="__VIEWSTATE" value="dDw1" gives "dDw1". This needs value=" written with no spaces.
		/// </summary>
		protected string DecodeWebParam(string param, string searchText)
		{
			searchText = searchText.Remove(1,searchText.IndexOf(param));
			searchText = searchText.Remove(1,searchText.IndexOf("value") + 6);
			
			searchText = searchText.Substring(1,searchText.IndexOf("\"") - 1);
			
			return searchText;
		}

		protected string DecodeOptionValue(string optionName, string paramText, string searchText)
		{

			string result = string.Empty;

			if (optionName == "affiliate_id") 
			{
				// Takes the text from "new Array(new site" to just before the next ";", drops the
				// 10 characters of "new Array(" and splits it into entries at each "new site(".
				// The last entry that contains paramText after position 0 is kept, and the digits
				// after its last comma are returned, so an entry ("Shop",42) with paramText Shop
				// gives "42".
				searchText = searchText.Substring(searchText.IndexOf("new Array(new site"));
				searchText = searchText.Substring(0, searchText.IndexOf(";") - 1);
				searchText = searchText.Remove(0,10);
				searchText = searchText.Replace(",new site(","new site(");
				searchText = searchText.Replace(", new site(","new site(");
				searchText = searchText.Replace("new site(",">(");

				string[] parsedText = searchText.Split(Convert.ToChar(">"));

				foreach (string aParsedText in parsedText)
					if (aParsedText.IndexOf(paramText) > 0)
						searchText = aParsedText;

				searchText = searchText.Substring(searchText.LastIndexOf(","));

				for (int i=0; i<searchText.Length; i++)
					if (searchText[i]>=48 && searchText[i]<=57)
						result += searchText[i];

			}
			else
			{
				// Starts at the first "<form" and then at optionName, finds ">" plus paramText,
				// which is the option's visible text, and steps back to the "<option" before it.
				// For example, <option value = "17">Shop gives "17".
				searchText = searchText.Substring(searchText.IndexOf("<form"));
				searchText = searchText.Remove(0,searchText.IndexOf(optionName));
				
				int iStartIndex = searchText.IndexOf(">" + paramText);
				int iEndIndex = searchText.LastIndexOf("<option", iStartIndex);

				result = searchText.Substring(iEndIndex, iStartIndex-iEndIndex);

				// Spaces around "=" are removed repeatedly so that "value=" can be found. The
				// value must be quoted so that iValStart lands just after the opening quote.
				while (result.IndexOf(" =")>0)
					result = result.Replace(" =","=");

				while (result.IndexOf("= ")>0)
					result = result.Replace("= ","=");

				result = result.Substring(result.IndexOf("value=") + 6);

				int iValStart = result.IndexOf("\"") + 1;
				int iValEnd = result.IndexOf("\"",iValStart);

				result = result.Substring(iValStart, iValEnd - iValStart);
				result = result.Replace("\"",string.Empty);
			}

			return result;
		}

		/// <summary>
		/// Null postData means GET, and any non-null string, even an empty one, means a form POST.
		/// ContentLength is the character count, which matches the bytes written only for ASCII
		/// text, such as the output of UrlEncodeUnicode. The body is written here, before readPage
		/// asks for the response.
		/// </summary>
		private HttpWebRequest CreateNewRequest(string requestedURL, CookieContainer cookieContainer, string postData)
		{
			HttpWebRequest myWebRequest = WebRequest.Create(requestedURL) as HttpWebRequest;

			myWebRequest.UserAgent = "Internet Explorer 6.0";
			myWebRequest.CookieContainer = cookieContainer;
			
			if (postData != null)
			{
				myWebRequest.Method="POST";
				myWebRequest.ContentType = "application/x-www-form-urlencoded";
				myWebRequest.ContentLength = postData.Length;
				StreamWriter writer = new StreamWriter(myWebRequest.GetRequestStream());
				writer.Write(postData);
				writer.Close();
			}

			return myWebRequest;

		}

		/// <summary>
		/// The response is closed in every case, and any exception is returned as "ERROR:" plus its
		/// message.
		/// </summary>
		private string readPage(HttpWebRequest request)
		{
			WebResponse myResponse = null;
			try
			{
				myResponse = request.GetResponse();
				StreamReader myStreamReader = new StreamReader(myResponse.GetResponseStream());

				string outputText = myStreamReader.ReadToEnd();
				myStreamReader.Close();
				return outputText;

			}
			catch (Exception e)
			{
				return "ERROR:" + e.Message.ToString();
			}
			finally
			{
				if (myResponse != null)
					myResponse.Close();
			}

		}


		protected string GetResponse(string requestedURL, CookieContainer cookieContainer, string postData)
		{
			HttpWebRequest myWebRequest = CreateNewRequest(requestedURL, cookieContainer, postData);

			return readPage(myWebRequest);
		}
	}
}
