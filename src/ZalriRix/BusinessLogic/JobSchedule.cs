/*
 * Runs the background work from two Windows Forms timers started in the constructor. Every minute
 * it asks the shared BusinessDirector whether a scheduled fetch may run, and if so passes a date
 * list that reaches further back on some requests. Every 30 minutes it clears resources, sends the
 * daily revenue mail in the configured hour, posts the hourly revenue notification, checks for or
 * downloads updates, and shows unread news. The ticks run on the UI thread, so only the update
 * download is moved to a thread of its own.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using ZalriRix.UI.UICClass;
using ZalriRix.DBController;
using ZalriRix.Common;

namespace ZalriRix.BusinessLogic
    {
        public class JobSchedule
        {
            System.Windows.Forms.Timer dataRetrieverTimer;
            System.Windows.Forms.Timer systemJobsTimer;
            /// <summary>
            /// Counts only the fetches that passed Ready, so the date pattern advances once per
            /// actual run, not once per minute.
            /// </summary>
            int requestCount = 0;

            public JobSchedule()
            {
                dataRetrieverTimer = new System.Windows.Forms.Timer();
                dataRetrieverTimer.Interval = 1000 * 60;// 1min
                dataRetrieverTimer.Tick += new EventHandler(this.dataRetrieverTimerTick);
                dataRetrieverTimer.Start();

                systemJobsTimer = new System.Windows.Forms.Timer();
                systemJobsTimer.Interval = 1000 * 60 * 30; //30 mins
                systemJobsTimer.Tick += new EventHandler(this.systemJobsTimerTick);
                systemJobsTimer.Start();
            }

            #region DataRetriever timer

            /// <summary>
            /// Today is always included. Day k back is added when requestNo is divisible by the
            /// k-th divisor (4, 7, 11, 13, 17, 19, 29), so older days are fetched again less often.
            /// For example, request 1 gives only today, and request 28 gives today, one day back
            /// and two days back.
            /// </summary>
            private DateTime[] buildDateList(int requestNo)
            {
                System.Collections.ArrayList retList = new System.Collections.ArrayList();

                retList.Add(DateTime.Today);

                int remainder;
                
                System.Math.DivRem(requestNo, 4, out remainder);
                if (remainder.Equals(0)) retList.Add(DateTime.Today.AddDays(-1));
                System.Math.DivRem(requestNo, 7, out remainder);
                if (remainder.Equals(0)) retList.Add(DateTime.Today.AddDays(-2));
                System.Math.DivRem(requestNo, 11, out remainder);
                if (remainder.Equals(0)) retList.Add(DateTime.Today.AddDays(-3));
                System.Math.DivRem(requestNo, 13, out remainder);
                if (remainder.Equals(0)) retList.Add(DateTime.Today.AddDays(-4));
                System.Math.DivRem(requestNo, 17, out remainder);
                if (remainder.Equals(0)) retList.Add(DateTime.Today.AddDays(-5));
                System.Math.DivRem(requestNo, 19, out remainder);
                if (remainder.Equals(0)) retList.Add(DateTime.Today.AddDays(-6));
                System.Math.DivRem(requestNo, 29, out remainder);
                if (remainder.Equals(0)) retList.Add(DateTime.Today.AddDays(-7));                

                // Keeps the order in which dates were added, so index 0 is always today.
                DateTime[] retDateList = new DateTime[retList.Count];
                for (int colNo = 0; colNo < retList.Count; colNo++)
                    retDateList[colNo] = (DateTime)retList[colNo];

                return retDateList;                
            }

            private void dataRetrieverTimerTick(object sender, EventArgs e)
            {
                                
                // The count is increased before use, so the first scheduled run passes 1 and
                // fetches only today.
                if (GlobalBusinessDirector.CurrentInstance.Ready(false)){                
                    requestCount++;
                    GlobalBusinessDirector.CurrentInstance.FetchNetworkData(buildDateList(requestCount), false);
                }
                                
            }
            #endregion

            private void systemJobsTimerTick(object sender, EventArgs e)
            {
                CommonResource.ClearResources();

                // Sends at most once in the mail hour. mailPostTime changes only on a successful
                // send and must be more than an hour old, so a failed send is tried again on the
                // next tick within the same hour.
                if (Settings.mailerIsActive)
                    if (System.DateTime.Now.Hour == Settings.MailHour)
                        if (Settings.mailPostTime.AddHours(1) < System.DateTime.Now)
                        {
                            Mailer aMailer = new Mailer();
                            if (aMailer.SendRevenueOverview(System.DateTime.Today))
                                Settings.mailPostTime = System.DateTime.Now;
                        }
                
                // With ticks 30 minutes apart, the 58-minute gap lets a notification fall due on
                // every second tick, even when a tick comes slightly early.
                if (Settings.RevenueNotificationState == 2)
                    if(DateTime.Now >= Settings.LastNotificationTime.AddMinutes(58))
                    {
                        NetworkCommision aNetworkCommission = new NetworkCommision();
                        double total = aNetworkCommission.CommisionTotalByDate(System.DateTime.Today, string.Empty);

                        UIController.showNotifier("Updated commision" + System.Environment.NewLine + System.DateTime.Today.ToShortDateString() + System.Environment.NewLine + total.ToString("##,##0.00") + " " + Settings.defaultCurrency);
                        Settings.LastNotificationTime = System.DateTime.Now;
                    }

                if (Settings.AutoUpdate)
                {
                    //New thread to avoid UI Pausing
                    Thread updThread = new Thread(new ThreadStart(ZalririxUpdater.DownloadLatestVersion));
                    updThread.Start();
                }
                else
                    ZalririxUpdater.CheckForUpdateState();

                //Get news into list if exists
                ZalririxNews aNewsLoader = new ZalririxNews();
                aNewsLoader.DisplayUnreadNews();
            }
        }
}
