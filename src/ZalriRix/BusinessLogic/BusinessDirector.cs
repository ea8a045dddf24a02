/*
 * Runs one background retrieval pass at a time. FetchNetworkData checks Ready, marks the director
 * active, and starts both a worker thread on RetrieveAllNetworkData and a 100 ms UI timer that
 * polls for the worker's end. For each requested date the worker first refreshes currency rates.
 * It then reads, decodes and saves commission data for every active registered account, and
 * collects failures in FailedNetworks. Once the timer sees the worker has finished, it shows the
 * total for the first date, refreshes the summary views and sets the state back to idle, which
 * lets the next Ready call succeed. Status and ActivityStatus pass their text on to the UI
 * controller.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using ZalriRix.UI.UICClass;
using ZalriRix.DBController;
using ZalriRix.Common;
using System.Collections;


namespace ZalriRix.BusinessLogic
	{
		public class BusinessDirector
		{
			enum OperationState {idle, active};

			/// <summary>
			/// Prevents overlapping runs. It is set to active before the worker starts and set back
			/// to idle only in progressTimerTick, after the worker thread has ended.
			/// </summary>
			private OperationState currentState = OperationState.idle;
			private Thread networkReaderThread = null;		
			/// <summary>
			/// Dates for the current run. FetchNetworkData sets them, the worker iterates them, and
			/// the timer tick uses element 0 for its notification.
			/// </summary>
			private DateTime[] queryDateList;
			private System.Windows.Forms.Timer progressTimer;					
            /// <summary>
            /// A log of every date requested, with the time of each request. It keeps growing
            /// across runs of this instance and is written to disk only when CreateDebugFiles is
            /// true.
            /// </summary>
            private string  DateRetrieves = string.Empty;
            /// <summary>
            /// When true, the date log and every fetched report page are written to files.
            /// </summary>
            private bool CreateDebugFiles = false;
            // The accounts whose data could not be read or saved in this run, with the reason.
            private string FailedNetworks = string.Empty;

            
            public BusinessDirector() { }
            /// <summary>
            /// Aborts a worker that is still running when the director is disposed.
            /// </summary>
            public void Dispose() {
                if (networkReaderThread != null)
                    if (networkReaderThread.IsAlive)
                        networkReaderThread.Abort();
            }

            /// <summary>
            /// Write-only: each assignment is passed to the UI as the user message, including
            /// assignments from the worker thread.
            /// </summary>
            public string Status
            {
                set { UIController.popUserMessage(value); }
            }
            public string ActivityStatus
            {
                set { UIController.popActivityMessage(value); }
            }

            //This operation can be forced by the user so ignore Runschedule Settings
            public bool Ready(bool forceRefresh)
            { 
                // Only a forced refresh warns the user about a missing connection. Scheduled calls
                // just get false.
                if (forceRefresh && !Win32.InternetConnectionExists())
                    MessageBox.Show("Could not connect to Internet.", "Zalririx", MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                
                // Requires a connection and no run in progress. A forced call skips the timing
                // checks. Otherwise both minWaitTime and DataRetrieveFrequency minutes must have
                // passed since updateTime. For example, with updateTime 10:00, minWaitTime 5 and
                // frequency 30, a scheduled call at 10:20 returns false and one at 10:30 returns
                // true.
                return (Win32.InternetConnectionExists() && currentState == OperationState.idle &&
                    (forceRefresh ||
                        (DateTime.Now >= Settings.updateTime.AddMinutes(Settings.minWaitTime)) &&
                        (forceRefresh ? true : DateTime.Now >= Settings.updateTime.AddMinutes(Settings.DataRetrieveFrequency))
                    )
                );                    
            }
            public void FetchNetworkData(DateTime[] DateList, bool forceRefresh)
            {           
                // Ready is checked again here, so a call made while a run is active starts
                // nothing.
                if (Ready(forceRefresh)) {           
                    currentState = OperationState.active;
                    queryDateList = DateList;

                    // A Windows Forms timer fires on the UI thread, which is where the view
                    // refresh in progressTimerTick has to run. A new timer is created for each
                    // run.
                    progressTimer = new System.Windows.Forms.Timer();
                    progressTimer.Interval = 100;
                    progressTimer.Tick +=new EventHandler(progressTimerTick);
				                        
                    // networkReaderThread is assigned before the timer starts, because every tick
                    // reads it.
                    networkReaderThread = new Thread(new ThreadStart(this.RetrieveAllNetworkData));                
                    networkReaderThread.Start();

                    progressTimer.Start();
                }
            }
            
            private void progressTimerTick(object sender, EventArgs e)
            {
                // Results are used only after the worker has ended, since the worker keeps writing
                // settings and tables until then.
                if (!networkReaderThread.IsAlive)
                {             
                    progressTimer.Stop();

                    //Post a system notifier
                    DateTime DateToFetch = queryDateList[0];

                    // The notification covers only queryDateList[0], even when several dates were
                    // fetched in this run.
                    NetworkCommision aNetworkCommision = new NetworkCommision();
                    double _total = aNetworkCommision.CommisionTotalByDate(DateToFetch, string.Empty);

                    // State 1 means a notification after each run. State 2 is handled on
                    // JobSchedule's half-hourly timer instead.
                    if (Settings.RevenueNotificationState == 1)
                        UIController.showNotifier("Updated commision" + System.Environment.NewLine + DateToFetch.ToShortDateString() + System.Environment.NewLine + _total.ToString("##,##0.00") + " " + Settings.defaultCurrency);

                    UIController.summaryReport.RefreshAll();
                    UIController.executiveSummary.showTodaysSummary();
                    // Idle is set only after the views are refreshed, so Ready stays false until
                    // then.
                    currentState = OperationState.idle;
                    
                    GC.Collect();
                }
            }

			private void RetrieveAllNetworkData()
			{                            
                // Dates before this base are refused with a message box shown from the worker
                // thread. Other dates in the list are still processed.
                DateTime BaseDate = new DateTime(2006,1,1);

                Status = "Initializing...";
                UIController.displayStatusIcon(statusIcon.activity_exists);

                // Stamped when the run starts, so the Ready intervals are counted from the start
                // of fetching, not from its end.
                Settings.updateTime = DateTime.Now;
                // Reset for each run, so the final status lists only this run's failures.
                FailedNetworks = string.Empty;

                foreach (DateTime aDate in queryDateList)
                if (aDate >= BaseDate)
                {
                    Status = "Retrieving Currencies";
                    DateRetrieves = DateRetrieves + aDate.ToShortDateString() + " at " + DateTime.Now.ToString() + System.Environment.NewLine;

                    if (CreateDebugFiles) 
                        CommonResource.CreateFile(DateRetrieves, @"c:\dateretrieves.txt");

                    // Every required currency pair is refreshed for the date before any account is
                    // read, so the conversion below can find a rate for that date.
                    Currency aCurrency = new Currency();
                    DataTable currencyList = aCurrency.getRequiredCurrencyList();
                    foreach(DataRow _row in currencyList.Rows)     
                        RetrieveCurrency(_row["CURRENCYSYMBOL"].ToString(), _row["REPORTCURRENCY"].ToString(), aDate);                

                    
                    //Collect network list for current user                    
                    Network aNetwork = new Network();
                    DataRow[] networkList = aNetwork.getActiveRegisteredNetworkList();
                    int processedCount = 0;
                    foreach (DataRow NetworkRow in networkList)
                    {
                       processedCount++;
                       ActivityStatus = processedCount.ToString() + " of " + networkList.Length.ToString();

                        int RNCode = Convert.ToInt32(NetworkRow["RNCODE"].ToString());
                        string NET_ID = NetworkRow["NET_ID"].ToString();
                        string CurrencySymbol = NetworkRow["CURRENCYSYMBOL"].ToString();
                        // Accounts in the default currency use a factor of 1. Other accounts use
                        // the nearest stored rate to the date, which RetrieveCurrency may just
                        // have saved.
                        double CurrencyAmount = 1;
                        if (CurrencySymbol != Settings.defaultCurrency)
                            CurrencyAmount = aCurrency.getNearestCurrency(aDate, CurrencySymbol, Settings.defaultCurrency);

                        // The start and end dates are the same, so each account is read for one
                        // day per call.
                        RetrieveNetworkData(RNCode, NET_ID, CurrencySymbol, CurrencyAmount, aDate, aDate);

                    }
                }
                else
                    MessageBox.Show("You may not retrieve data before " + BaseDate.ToShortDateString(),"Zalririx", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                         

                ActivityStatus= string.Empty;

                Status= "Completed.";
                UIController.displayStatusIcon(statusIcon.activity_idle);
                // All messages are cleared before the failure list is posted, so that list is the
                // only status text left afterwards.
                UIController.clearUserMessage();
                UIController.clearActivityMessage();
                // A failed account stays reported in the status bar after the run.
                if (FailedNetworks != string.Empty)
                    Status = "Not retrieved:" + FailedNetworks;
                
            }
		    /// <summary>
		    /// Gets the rate for one currency pair and date, and stores it when it is positive.
		    /// </summary>
		    private void RetrieveCurrency(string FromCurrency, string ToCurrency, DateTime aDate)
            {
                Status= "Reading currencies...";
                CurrencyReader aCurrencyReader = new CurrencyReader();
                Currency aCurrencyTable = new Currency();

                double currencyAmount;
                // Any exception from the online reader counts as a rate of 0, which leads to the
                // stored-rate fallback below.
                try
                {
                    currencyAmount = aCurrencyReader.fetchCurrency(aDate, FromCurrency, ToCurrency);
                }
                catch (Exception)
                {
                    currencyAmount = 0;
                }
            
                // When neither source gives a positive rate, nothing is saved for this date.
                if (currencyAmount == 0)
                        currencyAmount = aCurrencyTable.getNearestCurrency(aDate, FromCurrency, ToCurrency);

                if (currencyAmount > 0)
                    aCurrencyTable.saveCurrency(aDate, FromCurrency, ToCurrency, currencyAmount);                

            }
		    /// <summary>
		    /// Reads one account for the date range, decodes the response pages into merchant,
		    /// click and commission rows, and saves them with the currency factor. Any failure,
		    /// whether an error response or an exception, is added to FailedNetworks instead of
		    /// ending the run.
		    /// </summary>
		    private void RetrieveNetworkData(int RNCode, string NET_ID, string CurrencySymbol, double CurrencyAmount, DateTime Date1, DateTime Date2)
		    {                
                Status = "Initializing (" + NET_ID + ")";
                NetworkReaderDirector netDirector = new NetworkReaderDirector();
                TableParser aTableParser = new TableParser();
                NetworkCommision aNetworkCommision = new NetworkCommision();
                // Starts as NET_ID, so a failure before the registered name is read is still
                // reported under some name.
                string NetworkName = NET_ID;
                
                try
                {
                    Network aNetwork = new Network();
                    // If RNCode has no registered row, Rows[0] throws and the catch records the
                    // account as failed.
                    DataRow aUserNetworkRow = aNetwork.getRegisteredNetwork(RNCode).Rows[0];
                    NetworkName = aUserNetworkRow["NETWORKNAME"].ToString();

                    Status = "Retrieving(" + aUserNetworkRow["NETWORKNAME"].ToString() + ")";

                    ArrayList reportResponseList = netDirector.fetchNetworkData(RNCode, Date1, Date2);

                    if (CreateDebugFiles)
                        foreach (pageResponse _page in reportResponseList)
                            CommonResource.CreateFile(_page.pageHTML, CommonResource.ApplicationTempFolder + @"\" + RNCode.ToString() + NET_ID + DateTime.Now.Ticks.ToString() + ".html");

                    //this takes care of any network returning error responses
                    if (!reportResponseList[0].ToString().StartsWith("ERROR"))
                    {
                        Status = "Decoding(" + aUserNetworkRow["NETWORKNAME"].ToString() + ")";
                        DataTable source = aTableParser.DecodeTableData(NET_ID, reportResponseList);
                        
                        // Releases the response pages, which can be large, before the decoded
                        // table is saved.
                        GC.Collect();

                        Status = "Saving Data to DB (" + aUserNetworkRow["NETWORKNAME"].ToString() + ")";                        
                        aNetworkCommision.saveNetworkCommisionTable(RNCode, NET_ID, CurrencySymbol, CurrencyAmount, Date2, source);
                        // The decoded table is used only for this save, so it is disposed straight
                        // away.
                        source.Dispose();
                    }
                    else
                        FailedNetworks += " " + NetworkName + " (" + reportResponseList[0].ToString() + ")";
                    
                    Status = "Completed (" + aUserNetworkRow["NETWORKNAME"].ToString() + ")";
                }
                catch (Exception ex)
                {
                    // Only the exception message is kept. The run goes on with the next account.
                    FailedNetworks += " " + NetworkName + " (" + ex.Message + ")";
                }
            }

		}
	}
