namespace ZalriRix.Common
{
	/// <summary>
	/// Values of Settings.RevenueNotificationState: 0 is off, 1 notifies after each retrieval and
	/// 2 every hour.
	/// </summary>
	public class RevenueNotificationState
	{
		public const int OFF = 0;
	}
}
