/*
 * Looks up one exchange rate for a date by posting a form to a rate web page and cutting the rate
 * out of the returned HTML or CSV text. fetchCurrency is the public entry and routes to
 * fetchCurrency_BOC. Each fetch method builds an ArrayList of "name=value" strings and hands it to
 * FetchWebPageData. FetchWebPageData joins them and posts them through the inherited GetResponse.
 * The rate is then found by fixed text markers, and a number that cannot be parsed gives 0.
 */
using System;
using System.Net;
using System.Collections;

namespace ZalriRix.BusinessLogic
{
	/// <summary>
	/// Summary description for CurrencyReader.
	/// </summary>
	public class CurrencyReader : WebPageReader
	{
		public CurrencyReader()
		{
		}

		/// <summary>
		/// Joins the parameters in list order with "&amp;", so ["a=1","b=2"] becomes "a=1&amp;b=2".
		/// An empty list gives an empty string, which GetResponse still sends as a POST body
		/// because it is not null. A new cookie container per call means lookups share no session.
		/// The TLS 1.2 setting is process-wide, so it also applies to every other request in the
		/// program.
		/// </summary>
		private string FetchWebPageData(string currencyURL, ArrayList paramList)
		{
			//Initialize the security protocol
			ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
			
			string WebPageText = string.Empty;
			
			//Prepare Cookies
			CookieContainer aspCookieContainer = new CookieContainer();

			//Prepare Post Data
			string PostData = string.Empty;
			for (int i=0; i<paramList.Count; i++)
				if (i==0)
					PostData += paramList[i];
				else
					PostData = PostData + "&" + paramList[i];
			
			WebPageText = GetResponse(currencyURL, aspCookieContainer, PostData);
			
			return WebPageText;

		}
		
		private double fetchCurrency_OANDA(DateTime currencyDate, string exchange, string currency)
		{
			string URL = "http://www.oanda.com/convert/fxdaily";
			
			// Parts are not zero-padded, so day 5 of month 3 is sent as "5/3/" followed by the
			// year.
			string oanda_Date = currencyDate.Day.ToString() + "/" + currencyDate.Month.ToString() + "/" + currencyDate.Year.ToString();
			ArrayList queryArgs = new ArrayList();
			queryArgs.Add ("redirected=1");
			queryArgs.Add ("value=1");
			queryArgs.Add ("date=" + oanda_Date);
			queryArgs.Add ("date_fmt=normal");
			queryArgs.Add ("result=1");
			queryArgs.Add ("lang=en");
			queryArgs.Add ("exch=" + exchange);
			queryArgs.Add ("Currency=" + currency);
			queryArgs.Add ("format=CSV");
			queryArgs.Add ("dest=Get+Table");

			string RateListText = string.Empty;
			try
			{
				RateListText = FetchWebPageData(URL, queryArgs);
			}
			catch (Exception ex)
			{
				// The exception message is kept as the response text instead of letting the
				// exception leave the method.
				RateListText = "ERROR:,0,0,0,0,:" + ex.Message.ToString();
			}
			
			//Parse the result
			int iStart, iEnd;
			string output;
			
			// The rate line is the one after the "Currency,Code" header. The start moves to the
			// line feed that ends the header, and the end is the next "</TD>".
			iStart = RateListText.IndexOf("Currency,Code");
			iStart = RateListText.IndexOf((char) 10, iStart);
			iEnd = RateListText.IndexOf("</TD>", iStart);
			
			output = RateListText.Substring(iStart, iEnd - iStart);
			
			// A split into at most four fields keeps any later commas inside the last field. Field
			// 2 is the rate, so "x,y,1.2345,rest" gives "1.2345".
			output = output.Split(new char[] {','}, 4)[2];
			
			double result;
			try
			{
				result = Convert.ToDouble(output.Replace(".", ","));
			}
			catch
			{
				result = 0;
			}

			return result;			
		}


		private double fetchCurrency_BOC(DateTime currencyDate, string exchange, string currency)
		{
			string URL = "http://www.bankofcanada.ca/cgi-bin/famecgi_fdps";

			int currencyDate_Day = currencyDate.Day;
			int currencyDate_Month = currencyDate.Month;
			int currencyDate_Year = currencyDate.Year;

			string currencyDate_Month_Text = string.Empty;
			string exchange_code = string.Empty;
			string currency_code = string.Empty;

			// Maps the month number to the three-letter English name the form expects. A DateTime
			// month is always 1 to 12, so the default branch is never taken.
			switch (currencyDate_Month)
			{
				case 1: 
					currencyDate_Month_Text = "Jan";
					break;
				case 2: 
					currencyDate_Month_Text = "Feb";
					break;
				case 3: 
					currencyDate_Month_Text = "Mar";
					break;
				case 4: 
					currencyDate_Month_Text = "Apr";
					break;
				case 5: 
					currencyDate_Month_Text = "May";
					break;
				case 6: 
					currencyDate_Month_Text = "Jun";
					break;
				case 7: 
					currencyDate_Month_Text = "Jul";
					break;
				case 8: 
					currencyDate_Month_Text = "Aug";
					break;
				case 9: 
					currencyDate_Month_Text = "Sep";
					break;
				case 10: 
					currencyDate_Month_Text = "Oct";
					break;
				case 11: 
					currencyDate_Month_Text = "Nov";
					break;
				case 12: 
					currencyDate_Month_Text = "Dec";
					break;

				default: 
					currencyDate_Month_Text = "Jan";
					break;
			}

			// Only EUR, USD and GBP are mapped to the form's series codes. Any other currency
			// leaves the code empty, so it is posted as "fromCurrency=" with no value.
			if (exchange == "EUR") exchange_code = "EUROCAE01";
			else if (exchange == "USD") exchange_code = "IEXE0101";
			else if (exchange == "GBP") exchange_code = "IEXE1201";

			if (currency == "EUR") currency_code = "EUROCAE01";
			else if (currency == "USD") currency_code = "IEXE0101";
			else if (currency == "GBP") currency_code = "IEXE1201";

			ArrayList queryArgs = new ArrayList();
			queryArgs.Add("cgi=famescript");
			queryArgs.Add("ExchangeRates_dateclause=ExchangeRatesByDates");
			queryArgs.Add("famescript_html_template=exchconvert10y-nojs.html");
			queryArgs.Add("exchangeRates_frequency=business");
			// This entry has no "=" and is sent as a bare field name.
			queryArgs.Add("exchangeRates_replace_ND");
			queryArgs.Add("cashRate=0");
			queryArgs.Add("show_html=TRUE");
			queryArgs.Add("radiotemplate=exchconvert10y-nojs.html");
			queryArgs.Add("fromCurrency=" + exchange_code);
			queryArgs.Add("ExchangeRates=" + currency_code);
			queryArgs.Add("ExchangeRatesByDates_daterange_start_Month=" + currencyDate_Month_Text);
			queryArgs.Add("ExchangeRatesByDates_daterange_start_Day=" + currencyDate_Day.ToString());
			queryArgs.Add("ExchangeRatesByDates_daterange_start_Year=" + currencyDate_Year.ToString());
			queryArgs.Add("ExchangeRatesToday_frequency=business");
			queryArgs.Add("ExchangeRatesByWeek_frequency=business");
			queryArgs.Add("ExchangeRatesByDates_frequency=daily");
			queryArgs.Add("submit=Convert");

			string RateListText = string.Empty;
			try
			{
				RateListText = FetchWebPageData(URL, queryArgs);
			}
			catch (Exception ex)
			{
				RateListText = "ERROR::" + ex.Message.ToString();
			}

			//Parse the result
			string output = string.Empty;
			int iStart, iEnd;

			// The rate is found by position: the third "<tr" after the first "<table", then the
			// third "<td" after that row start, then the text between the next "<b>" and "</b>".
			// Each search starts one past the previous hit so the same tag is not found twice.
			iStart = RateListText.IndexOf("<table");
			iStart = RateListText.IndexOf("<tr", iStart+1);
			iStart = RateListText.IndexOf("<tr", iStart+1);
			iStart = RateListText.IndexOf("<tr", iStart+1);

			iStart = RateListText.IndexOf("<td", iStart+1);
			iStart = RateListText.IndexOf("<td", iStart+1);
			iStart = RateListText.IndexOf("<td", iStart+1);

			// iStart++ passes the value from before the increment, so this search starts at the
			// third "<td" itself. The assignment then overwrites the incremented value.
			iStart = RateListText.IndexOf("<b>", iStart++);

			iStart += "<b>".Length;

			iEnd = RateListText.IndexOf("</b>", iStart);

			output = RateListText.Substring(iStart, iEnd - iStart);
			
			double result;
			// The dot becomes the current culture's currency decimal separator, so in a culture
			// that uses a comma, "1.3456" is parsed as "1,3456". A failure gives 0.
			string myDecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;

			try
			{
				result = Convert.ToDouble(output.Replace(".", myDecimalSeparator));
			}
			catch
			{
				result = 0;
			}

			return result;			
		}

		public double fetchCurrency(DateTime currencyDate, string exchange, string currency)
		{
			return fetchCurrency_BOC(currencyDate, exchange, currency);
		}
	}

}
