/*
 * A static hub for the application's screens. The main form hands it the host controls and
 * status-bar panels; it then embeds screen forms into those hosts and keeps the active one sized
 * to fill its container. Each screen form is cached in a static field and handed out by a getter
 * that makes a new one only when none exists or the old one is disposed. It also shows taskbar
 * notifications and writes status-bar text and icons. ApplicationMainForm, ApplicationMDIContainer
 * and both panels must be set before the show and message methods run, since those use them
 * without null checks.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using System.Drawing;

using ZalriRix.Resource;
using ZalriRix.DBController;
using ZalriRix.Common;

namespace ZalriRix.UI.UICClass {
	public partial class UIController {

		/// <summary>
		/// The click handler now attached to the notifier, kept so the next showNotifier can detach
		/// it before attaching a new one; null when none is attached.
		/// </summary>
		protected static EventHandler ActiveEventHandler = null;

		/// <summary>
		/// The form last passed to showInMDIContainer, which formResize keeps sized to its parent.
		/// </summary>
		protected static Form applicationActiveForm = null;
		protected static Form applicationMainForm = null;

		protected static Control applicationMDIContainer = null;		
		protected static Control applicationExecutiveSummaryContainer = null;		

		protected static StatusBarPanel userMessageBoard = null;
		protected static StatusBarPanel activityStatusPanel = null;

		/// <summary>
		/// Cached screen instances, each filled and replaced only by its matching getter below.
		/// </summary>
		protected static AboutBox _AboutBox	= null;
		protected static ExecutiveSummary _ExecutiveSummary = null;						
		protected static MerchantDetails _MerchantDetails = null;
		protected static NetworkDetails _NetworkDetails	= null;	
		protected static MerchantWatcher _MerchantWatcher = null;
		protected static PoorMerchantsReport _PoorMerchantsReport = null;
		protected static SummaryReport _SummaryReport = null;
		protected static TopMerchantsReport _TopMerchantsReport = null;
		protected static DatabaseManagement _DatabaseManagement = null;
		protected static GroupDefinition _GroupDefinition = null;
		protected static RegisteredNetworkList _RegisteredNetworkList = null;
		protected static OptionsForm _OptionsForm = null;
		protected static DataRetriever _DataRetriever = null;

		public static Form ApplicationMainForm
		{
			get { return UIController.applicationMainForm; }
			set { UIController.applicationMainForm = value; }
		}


		public static Control ApplicationMDIContainer
		{
			get { return UIController.applicationMDIContainer; }
			// Unhooking the old container stops its resizes from still resizing the active form
			// once a new container takes over. The new value must not be null, because the next
			// line subscribes to its Resize event.
			set {
				if (UIController.applicationMDIContainer != null)
					UIController.applicationMDIContainer.Resize -= new System.EventHandler(formResize);
				UIController.applicationMDIContainer = value;
				UIController.applicationMDIContainer.Resize += new System.EventHandler(formResize);
			}
		}

		public static Control ApplicationExecutiveSummaryContainer
		{
			get { return UIController.applicationExecutiveSummaryContainer; }
			set { UIController.applicationExecutiveSummaryContainer = value; }
		}

		public static StatusBarPanel UserMessageBoard
		{
			get { return UIController.userMessageBoard; }
			set { UIController.userMessageBoard = value; }
		}
		
		
		public static StatusBarPanel ActivityStatusPanel
		{
			get { return UIController.activityStatusPanel; }
			set { UIController.activityStatusPanel = value; }
		}

		public static Form ApplicationActiveForm 
		{
			get { return applicationActiveForm; }
		}		


		protected static TaskbarNotifier AffNotifier;

		/// <summary>
		/// Runs once before any static member is used, so CreateNotifier has run before the first
		/// showNotifier call.
		/// </summary>
		static UIController()
		{
			ActiveEventHandler = null;
			CreateNotifier();			
		}

		private static void formResize(Object sender, EventArgs e) 
		{
			// Keeps the active form filling its parent. Parent is set by showFormInControl, so
			// this assumes the form was shown through it; a closed (disposed) form has none.
			if (applicationActiveForm != null && !applicationActiveForm.IsDisposed) {												
				// For example, an 800x600 parent puts the form at 0,0 with size 800x600.
				applicationActiveForm.Top = 0;
				applicationActiveForm.Left = 0;
				applicationActiveForm.Width = applicationActiveForm.Parent.Width;
				applicationActiveForm.Height = applicationActiveForm.Parent.Height;			
			}			
		}

		private static void showFormInControl(Form aForm, Control aParent)
		{
			// The form is embedded as a borderless child of the given control, with no taskbar
			// entry of its own. BringToFront puts it above screens shown earlier in the same
			// control. Mono refuses a parent control for a form that has an MDI parent, so the form
			// is made a child window directly.
			aForm.TopLevel = false;
			aForm.Parent = aParent;
			aForm.ShowInTaskbar = false;			
			aForm.FormBorderStyle = FormBorderStyle.None;
			aForm.Show();			
			aForm.BringToFront();
		}

		

		/// <summary>
		/// Embeds the form, records it as the active form, and fits it to the container at once
		/// rather than waiting for the next Resize event. It then sends the main form a WM_USER
		/// message carrying 102 and the new form's handle.
		/// </summary>
		public static void showInMDIContainer(Form aForm)
		{
			showFormInControl(aForm, applicationMDIContainer);
			applicationActiveForm = aForm;
			// formResize reads neither argument, so nulls are fine here.
			formResize(null, null);
			Win32.SendMessage((int)ApplicationMainForm.Handle, Win32.WM_USER, 102, (int)aForm.Handle);
		}


		/// <summary>
		/// The container takes the form's height, so it grows or shrinks to fit the embedded form.
		/// This form is not recorded as active, so formResize does not resize it.
		/// </summary>
		public static void showInExecutiveSummaryContainer(Form aForm)
		{
			showFormInControl(aForm, applicationExecutiveSummaryContainer);
			applicationExecutiveSummaryContainer.Height = aForm.Height;
		}



		public static AboutBox aboutBox
		{
			get 
			{				
				// A closed form is disposed, so reopening a screen builds a fresh instance, while
				// a screen that is still open is reused. The getters below follow the same
				// pattern.
				if (UIController._AboutBox == null || UIController._AboutBox.IsDisposed)
					UIController._AboutBox = new AboutBox();
				return UIController._AboutBox;
			}
		}

		public static RegisteredNetworkList registeredNetworkList
		{
			get 
			{				
				if (UIController._RegisteredNetworkList == null || UIController._RegisteredNetworkList.IsDisposed)
					UIController._RegisteredNetworkList = new RegisteredNetworkList();
				return UIController._RegisteredNetworkList;
			}
		}

		public static SummaryReport summaryReport
		{
			get 
			{				
				if (UIController._SummaryReport == null || UIController._SummaryReport.IsDisposed)
					UIController._SummaryReport = new SummaryReport();
				return UIController._SummaryReport;
			}
		}

		public static TopMerchantsReport topMerchantsReport
		{
			get 
			{				
				if (UIController._TopMerchantsReport == null || UIController._TopMerchantsReport.IsDisposed) {
					UIController._TopMerchantsReport = new TopMerchantsReport();
					// The date is set only when the instance is created, so a reused report keeps
					// the date it last had.
					UIController._TopMerchantsReport.reportDate = DateTime.Today;					
				}
				return UIController._TopMerchantsReport;
			}
		}

		public static PoorMerchantsReport poorMerchantsReport
		{
			get 
			{				
				if (UIController._PoorMerchantsReport == null || UIController._PoorMerchantsReport.IsDisposed) {
					UIController._PoorMerchantsReport = new PoorMerchantsReport();
					// As with the top merchants report, today's date is given only to a new
					// instance.
					UIController._PoorMerchantsReport.reportDate = DateTime.Today;
				}
				return UIController._PoorMerchantsReport;
			}
		}

		
		public static GroupDefinition groupDefinition
		{
			get 
			{				
				if (UIController._GroupDefinition == null || UIController._GroupDefinition.IsDisposed)
					UIController._GroupDefinition = new GroupDefinition();
				return UIController._GroupDefinition;
			}
		}

		public static NetworkDetails networkDetails
		{
			get 
			{				
				if (UIController._NetworkDetails == null || UIController._NetworkDetails.IsDisposed)
					UIController._NetworkDetails = new NetworkDetails();
				return UIController._NetworkDetails;
			}
		}

		public static MerchantDetails merchantDetails
		{
			get 
			{
				if (UIController._MerchantDetails == null || UIController._MerchantDetails.IsDisposed)
					UIController._MerchantDetails = new MerchantDetails();
				return UIController._MerchantDetails;
			}
		}
		
		public static MerchantWatcher merchantWatcher
		{
			get 
			{				
				if (UIController._MerchantWatcher == null || UIController._MerchantWatcher.IsDisposed) {
					UIController._MerchantWatcher = new MerchantWatcher();
					// Same rule as the two reports: only a new watcher starts at today's date.
					UIController._MerchantWatcher.reportDate = DateTime.Today;
				}
				return UIController._MerchantWatcher;
			}
		}


		public static ExecutiveSummary executiveSummary
		{
			get 
			{
				if (UIController._ExecutiveSummary == null || UIController._ExecutiveSummary.IsDisposed)
					UIController._ExecutiveSummary = new ExecutiveSummary();
				return UIController._ExecutiveSummary;
			}
		}
		
		public static DatabaseManagement databaseManagement
		{
			get 
			{
				if (UIController._DatabaseManagement == null || UIController._DatabaseManagement.IsDisposed)
					UIController._DatabaseManagement = new DatabaseManagement();
				return UIController._DatabaseManagement;
			}
		}

		public static OptionsForm optionsForm
		{
			get 
			{
				if (UIController._OptionsForm == null || UIController._OptionsForm.IsDisposed)
					UIController._OptionsForm = new OptionsForm();
				return UIController._OptionsForm;
			}
		}

		public static DataRetriever dataRetriever
		{
			get 
			{
				if (UIController._DataRetriever == null || UIController._DataRetriever.IsDisposed)
					UIController._DataRetriever = new DataRetriever();
				return UIController._DataRetriever;
			}
		}
		

		/// <summary>
		/// Shows the message under the default title "Notification" with no click handler.
		/// </summary>
		public static bool showNotifier(string aMessage) { return showNotifier("Notification", aMessage); }

		public static bool showNotifier(string aTitle, string aMessage) { return showNotifier(aTitle, aMessage, null); }	
		
		/// <summary>
		/// Shows a notification only while the notifier is UnExpanded and revenue notifications are
		/// not turned off. Otherwise it changes nothing and returns false, so callers can tell
		/// whether the message appeared.
		/// </summary>
		public static bool showNotifier(string aTitle, string aMessage, EventHandler onClick)
		{
			if ((AffNotifier.TaskbarState == EnumTaskbarState.UnExpanded) && (Settings.RevenueNotificationState != RevenueNotificationState.OFF))
			{
				// Detaching the previous handler keeps at most one click handler attached, so a
				// click never runs the handler of an older message.
				if (ActiveEventHandler != null)
					AffNotifier.ContentClick -= ActiveEventHandler;

				if (onClick != null) {
					AffNotifier.ContentClickable = true;
					AffNotifier.ContentClick += onClick;					
				} else
					AffNotifier.ContentClickable = false;

				ActiveEventHandler = onClick;
				AffNotifier.Show(aTitle, aMessage, 500, 5000, 500);
				
				return true;
			} else
				return false;
		}

		/// <summary>
		/// These four helpers need the panels set through UserMessageBoard and ActivityStatusPanel
		/// first; the clear methods set an empty string.
		/// </summary>
		public static void popUserMessage(string aMessage) { UserMessageBoard.Text = aMessage; }
		public static void clearUserMessage() { UserMessageBoard.Text = string.Empty; }
		public static void popActivityMessage(string aMessage) { ActivityStatusPanel.Text = aMessage; }
		public static void clearActivityMessage() { ActivityStatusPanel.Text = string.Empty; }

		public static void displayStatusIcon(statusIcon iconName)
		{
			switch (iconName) {
				case statusIcon.application_main:
					ActivityStatusPanel.Icon = ResourcePool.ApplicationIcon;
					break;
				case statusIcon.activity_exists:
					ActivityStatusPanel.Icon = ResourcePool.ActivityExistsIcon;
					break;
				case statusIcon.activity_idle:
					ActivityStatusPanel.Icon = ResourcePool.ActivityIdleIcon;
					break;
				// A value not listed above shows the application icon, the same as
				// application_main.
				default:
					ActivityStatusPanel.Icon = ResourcePool.ApplicationIcon;
					break;
			}			
		}		
	}
}
