/*
 * Runs a Windows Forms main window that lives in the system tray and allows one running copy. Main
 * looks for an existing window. If it finds one, it sends that window a WM_USER code and exits.
 * Otherwise it starts this form. WndProc maps WM_USER codes to show, shut down or refresh actions.
 * Load registers the panels with UIController, builds the tray icon, starts the job scheduler and
 * encrypts stored network passwords. Closing is cancelled and the form goes to the tray unless
 * ForceShutDown or the tray Exit item set a shutdown flag first. The lock state lives in
 * CommonResource.ApplicationIsLocked and is shared with the tray menu and niShowForm.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Resources;
using System.Data;
using System.Net;

using ZalriRix.Common;
using ZalriRix.Resource;
using ZalriRix.UI.UICClass;
using ZalriRix.BusinessLogic;
using ZalriRix.DBController;
using ZalriRix.DataAccessLayer;

namespace ZalriRix
{
    public class MainFrm : Form
    {
        /// <summary>
        /// WParam codes for WM_USER messages. Main sends 101 to an existing instance. Whoever posts
        /// 102 passes the active report's window handle in LParam.
        /// </summary>
        private const int systemAction_forceShutDown = 100;
        private const int systemAction_showApplicationForm = 101;
        private const int systemAction_refreshComponents = 102;

        /// <summary>
        /// Created in MainFrm_Load after the report containers are registered and before
        /// UpdateSystem runs.
        /// </summary>
        private JobSchedule jobSchedule;
        private NotifyIcon AffxNotifyIcon;
        private ContextMenu AffxNotifyContextMenu;
        /// <summary>
        /// Set by ForceShutDown. This flag and ShutDownUserDetected are the only two conditions
        /// under which MainFrm_Closing lets the form really close.
        /// </summary>
        private bool ShutDownSystemDetected;
        /// <summary>
        /// Set only by the tray menu's Exit item.
        /// </summary>
        private bool ShutDownUserDetected;
        /// <summary>
        /// Static because Main sets it from the "-st" argument before the form exists. MainFrm_Load
        /// then hides the form instead of showing it.
        /// </summary>
        private static bool showInSystemTray = false;
        /// <summary>
        /// Set by the "-updated" argument. It makes MainFrm_Load skip writing the current directory
        /// to the registry.
        /// </summary>
        private static bool callerIsUpdate = false;
        /// <summary>
        /// Starts true so that Resize events raised while InitializeComponent sets WindowState to
        /// Minimized cannot hide the form. Load clears it only after UpdateSystem has finished.
        /// </summary>
        private static bool systemIsInitializing = true;
        // Mono raises Resize with the minimized state that the form leaves while it is shown.
        private bool formIsBeingShown;
        private Panel topPanel;
        private Panel leftPanel;
        private Panel centerPanel;
        private System.ComponentModel.IContainer components;
        private StatusBar AffxStatusBar;
        private System.Windows.Forms.MainMenu applicationMainMenu;
        private MenuItem MIAccounts;
        private MenuItem MIReports;
        private MenuItem MIHelp;
        private MenuItem MIOnlineHelp;
        private MenuItem MIAbout;
        private MenuItem MIRevenueSummary;
        private Panel ExecutiveSummaryPanel;
        private MenuItem MIGroupDefinition;
        private StatusBarPanel activityStatePanel;
        public StatusBarPanel applicationInfoPanel;
        private MenuItem MITools;
        private MenuItem MITopMerchants;
        private MenuItem MIPoorMerchants;
        private MenuItem MIOptions;
        private MenuItem MIMerchantWatcher;
        private MenuItem MIDatabaseManagement;
        private ImageList zalririxImageList;
        private Label btnRevenueSummary;
        private Label btnMerchantWatcher;
        private Label btnTopMerchants;
        private Label btnPoorMerchants;
        private MenuItem MICheckForUpdate;

        public MainFrm()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// The base handler runs first so the message still gets default processing. Each branch
        /// that closes the form sets a shutdown flag before calling Close, so MainFrm_Closing does
        /// not cancel it. For example, WParam 102 with LParam equal to the merchant watcher's
        /// handle highlights that sidebar button.
        /// </summary>
        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == Win32.WM_QUERYENDSESSION)
                this.ForceShutDown();
            else if (m.Msg == Win32.WM_USER)
                if ((int)m.WParam == systemAction_forceShutDown)
                    this.ForceShutDown();
                else if ((int)m.WParam == systemAction_showApplicationForm)
                    this.niShowForm(null, null);
                else if ((int)m.WParam == systemAction_refreshComponents)
                    this.RefreshUIComponents((int)m.LParam);
        }

        /// <summary>
        /// The flag must be set before Close, because MainFrm_Closing reads it to decide whether to
        /// cancel.
        /// </summary>
        private void ForceShutDown()
        {
            this.ShutDownSystemDetected = true;
            this.Close();
        }

        #region "Event Handlers"
        /// <summary>
        /// Runs in this order: lock state, visibility, container registration, tray icon, initial
        /// reports, scheduler, registry path, password update, then the first-run check.
        /// </summary>
        private void MainFrm_Load(object sender, System.EventArgs e)
        {
            systemIsInitializing = true;
            this.ShutDownSystemDetected = false;
            this.ShutDownUserDetected = false;

            // security protocol : tls 1.2, 1.1 and 1.0
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12
                | SecurityProtocolType.Tls11
                | SecurityProtocolType.Tls; 

            // check the application password protection status
            CommonResource.ApplicationIsLocked = Settings.PasswordProtectionIsActive;

            // make application to be displayed or hide in system tray according command line
            if (!showInSystemTray)
                niShowForm(null, null);
            else
                this.Hide();

            // initialize the form as execution requirement
            UIController.ApplicationMainForm = this;
            // The report forms are hosted in these containers, so they must be assigned before the
            // showInMDIContainer calls below.
            UIController.ApplicationMDIContainer = this.centerPanel;
            UIController.ApplicationExecutiveSummaryContainer = this.ExecutiveSummaryPanel;
            UIController.ActivityStatusPanel = this.activityStatePanel;
            UIController.UserMessageBoard = this.applicationInfoPanel;
            UIController.displayStatusIcon(statusIcon.application_main);

            // set notify icon
            setApplicationNotifyIcon();

            // initalize the user interface components
            UIController.showInMDIContainer(UIController.summaryReport);
            UIController.showInExecutiveSummaryContainer(UIController.executiveSummary);

            // load the scheduler service
            this.jobSchedule = new JobSchedule();

            // set zalririx new path if changed
            if (!MainFrm.callerIsUpdate) RegistryController.ZalririxPath = System.Environment.CurrentDirectory;

            //update database
            this.UpdateSystem();

            // give the green sign for user to use the system
            systemIsInitializing = false;

            // on first run, direct the user to the Options window
            DBController.Settings.NumberOfExecution++;
            // The counter is incremented on each load. It equals 1 only on the first load, for
            // example going from 0 to 1, and only then is the user sent to Options.
            if (DBController.Settings.NumberOfExecution == 1)
            {
                System.Windows.Forms.MessageBox.Show("You are using Zalririx for the first time."
                    + System.Environment.NewLine
                    + "It is strongly recommended to set your reporting currency and data retrival period from Options window"
                    + System.Environment.NewLine
                    + "Now, you will be directed to Options window.",
                    "Zalririx",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
                // Opens Options modally with this form as owner. It is skipped if Options is
                // already visible.
                ShowOptionsForm(null, null);
            }
        }

        /// <summary>
        /// For each registered network row whose password AffCrypt does not report as encrypted,
        /// this encrypts the password with a key built from that row's NET_ID and writes it back.
        /// Rows already encrypted are left alone, so running this on every start does not encrypt
        /// twice.
        /// </summary>
        private void UpdateSystem()
        {
            DataTable networkList = new DBController.Network().getCompleteRegisteredNetworkList();
            foreach (DataRow network in networkList.Rows)
            {
                string rncode = network["RNCODE"].ToString();
                string netID = network["NET_ID"].ToString();
                string password = network["USERPASSWORD"].ToString();
                AffCrypt affCrypt = new AffCrypt(netID);
                if (!affCrypt.Crypted(password))
                {
                    long rncodeValue;
                    // A row whose RNCODE is not a whole number is skipped, so only a parsed number
                    // goes into the WHERE clause. For example, "17" gives WHERE RNCODE=17.
                    if (!long.TryParse(rncode, out rncodeValue))
                        continue;
                    password = affCrypt.Encrypt(password);
                    DatabasePool.dataPool.execSQL("UPDATE REGISTEREDNETWORK SET USERPASSWORD=" + CommonResource.quotedStr(password) + " WHERE RNCODE=" + rncodeValue.ToString());
                }
            }
        }

        /// <summary>
        /// The context menu starts empty and is filled on each Popup. Subscribing FreeUsedResources
        /// to Closed removes the icon when the form closes.
        /// </summary>
        private void setApplicationNotifyIcon()
        {
            this.AffxNotifyContextMenu = new ContextMenu();
            this.AffxNotifyContextMenu.Popup += new System.EventHandler(this.beforeMainContextPopup);
            
            this.AffxNotifyIcon = new NotifyIcon();
            this.AffxNotifyIcon.Icon = ResourcePool.ApplicationIcon;
            this.AffxNotifyIcon.Text = "ZalriRix";
            this.AffxNotifyIcon.ContextMenu = this.AffxNotifyContextMenu;
            this.AffxNotifyIcon.Visible = true;
            this.AffxNotifyIcon.DoubleClick += new EventHandler(niShowForm);
            this.Closed += new EventHandler(FreeUsedResources);
        }

        /// <summary>
        /// Clearing first stops items from piling up across popups. Lock and Unlock depend on
        /// opposite values of ApplicationIsLocked, so at most one of them appears. Lock, Unlock and
        /// Show are offered only while the form is hidden. Options and Exit are always offered.
        /// </summary>
        private void beforeMainContextPopup(object sender, EventArgs e)
        {
            this.AffxNotifyContextMenu.MenuItems.Clear();
            if (!this.Visible)
            {
                if ((Settings.PasswordProtectionIsActive)
                    && (!CommonResource.ApplicationIsLocked))
                {
                    this.AffxNotifyContextMenu.MenuItems.Add(new MenuItem("Lock", new System.EventHandler(this.LockApplication)));
                }
                if ((Settings.PasswordProtectionIsActive)
                    && (CommonResource.ApplicationIsLocked))
                {
                    this.AffxNotifyContextMenu.MenuItems.Add(new MenuItem("Unlock", new System.EventHandler(this.UnlockApplication)));
                }
                this.AffxNotifyContextMenu.MenuItems.Add(new MenuItem("Show", new System.EventHandler(this.niShowForm)));
            }

            this.AffxNotifyContextMenu.MenuItems.Add(new MenuItem("Options", new System.EventHandler(this.ShowOptionsForm)));
            
            this.AffxNotifyContextMenu.MenuItems.Add(new MenuItem("Exit", new System.EventHandler(this.niExitApplication)));
        }

        /// <summary>
        /// Does nothing while password protection is off.
        /// </summary>
        private void LockApplication(object sender, EventArgs e)
        {
            if (Settings.PasswordProtectionIsActive)
                CommonResource.ApplicationIsLocked = true;
        }

        /// <summary>
        /// Compares Crypt of the typed text with the stored Settings.Password. Cancelling the
        /// prompt or entering a wrong password leaves the application locked.
        /// </summary>
        private void UnlockApplication(object sender, EventArgs e)
        {
            if (CommonResource.ApplicationIsLocked)
            {
                InputBoxResult ResInput = InputBox.Show("Enter your password to unlock application.",
                    "Password", string.Empty,
                    "Unlock", true);
                if (ResInput.ReturnCode == DialogResult.OK)
                {
                    if (CommonResource.Crypt(ResInput.Text) == Settings.Password)
                        CommonResource.ApplicationIsLocked = false;
                    else
                        MessageBox.Show("Password is wrong.",
                            "Zalririx",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// A locked application first prompts for the password. If it is still locked afterwards,
        /// the form is not shown. During start-up it is hidden explicitly instead.
        /// </summary>
        private void niShowForm(object sender, EventArgs e)
        {
            if (CommonResource.ApplicationIsLocked)
                this.UnlockApplication(null, null);
            if (!CommonResource.ApplicationIsLocked)
            {
                UIController.optionsForm.Close();
                // Kept true while Show and the WindowState changes run, so that MainFrm_Resize
                // does not send the form straight back to the tray.
                formIsBeingShown = true;
                this.Show();
                // ApplicationIsDisplayed makes the first show maximized. Later shows restore the
                // form to Normal from the minimized state it was hidden in.
                if (!CommonResource.ApplicationIsDisplayed)
                {
                    this.WindowState = FormWindowState.Maximized;
                    CommonResource.ApplicationIsDisplayed = true;
                }
                else
                    this.WindowState = FormWindowState.Normal;
                formIsBeingShown = false;

                this.BringToFront();
            }
            else
                if (systemIsInitializing) this.Hide();
        }

        /// <summary>
        /// Sets the flag that lets MainFrm_Closing allow the close.
        /// </summary>
        private void niExitApplication(object sender, EventArgs e)
        {
            this.ShutDownUserDetected = true;
            this.Close();
        }

        /// <summary>
        /// The image list holds pairs: an even index for normal and the next odd index for active.
        /// The pairs are 0/1 revenue, 2/3 watcher, 4/5 top and 6/7 poor. All buttons are reset to
        /// normal, then the button whose form handle matches is set to active. A handle that
        /// matches none leaves all four normal.
        /// </summary>
        private void RefreshUIComponents(int activeFormHandle)
        {
            this.btnRevenueSummary.ImageIndex = 0;
            this.btnMerchantWatcher.ImageIndex = 2;
            this.btnTopMerchants.ImageIndex = 4;
            this.btnPoorMerchants.ImageIndex = 6;

            if (activeFormHandle == (int)UIController.summaryReport.Handle)
                this.btnRevenueSummary.ImageIndex = 1;
            else
                if (activeFormHandle == (int)UIController.merchantWatcher.Handle)
                this.btnMerchantWatcher.ImageIndex = 3;
            else
                if (activeFormHandle == (int)UIController.topMerchantsReport.Handle)
                this.btnTopMerchants.ImageIndex = 5;
            else
                if (activeFormHandle == (int)UIController.poorMerchantsReport.Handle)
                this.btnPoorMerchants.ImageIndex = 7;
        }

        /// <summary>
        /// Runs on Closed, which happens only after MainFrm_Closing has allowed the close.
        /// </summary>
        private void FreeUsedResources(object sender, System.EventArgs e)
        {
            this.AffxNotifyIcon.Dispose();
            this.AffxNotifyContextMenu.Dispose();
        }

        #endregion
        
        #region "Dispose"
        /// <summary>
        /// When disposing is true, this also disposes the shared GlobalBusinessDirector instance
        /// along with the designer components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                GlobalBusinessDirector.CurrentInstance.Dispose();
                
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region "Component Builder"
        //--------------------------------------------------------------------------------
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MainFrm));
            this.topPanel = new System.Windows.Forms.Panel();
            this.leftPanel = new System.Windows.Forms.Panel();
            this.btnPoorMerchants = new System.Windows.Forms.Label();
            this.zalririxImageList = new System.Windows.Forms.ImageList(this.components);
            this.btnTopMerchants = new System.Windows.Forms.Label();
            this.btnMerchantWatcher = new System.Windows.Forms.Label();
            this.btnRevenueSummary = new System.Windows.Forms.Label();
            this.ExecutiveSummaryPanel = new System.Windows.Forms.Panel();
            this.centerPanel = new System.Windows.Forms.Panel();
            this.AffxStatusBar = new System.Windows.Forms.StatusBar();
            this.activityStatePanel = new System.Windows.Forms.StatusBarPanel();
            this.applicationInfoPanel = new System.Windows.Forms.StatusBarPanel();
            this.applicationMainMenu = new System.Windows.Forms.MainMenu();
            this.MITools = new System.Windows.Forms.MenuItem();
            this.MIAccounts = new System.Windows.Forms.MenuItem();
            this.MIGroupDefinition = new System.Windows.Forms.MenuItem();
            this.MIDatabaseManagement = new System.Windows.Forms.MenuItem();
            this.MIOptions = new System.Windows.Forms.MenuItem();
            this.MIReports = new System.Windows.Forms.MenuItem();
            this.MIRevenueSummary = new System.Windows.Forms.MenuItem();
            this.MIMerchantWatcher = new System.Windows.Forms.MenuItem();
            this.MITopMerchants = new System.Windows.Forms.MenuItem();
            this.MIPoorMerchants = new System.Windows.Forms.MenuItem();
            this.MIHelp = new System.Windows.Forms.MenuItem();
            this.MIOnlineHelp = new System.Windows.Forms.MenuItem();
            this.MICheckForUpdate = new System.Windows.Forms.MenuItem();
            this.MIAbout = new System.Windows.Forms.MenuItem();
            this.leftPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.activityStatePanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationInfoPanel)).BeginInit();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("topPanel.BackgroundImage")));
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topPanel.Enabled = false;
            this.topPanel.Location = new System.Drawing.Point(0, 0);
            this.topPanel.Name = "topPanel";
            this.topPanel.Size = new System.Drawing.Size(692, 64);
            this.topPanel.TabIndex = 5;
            // 
            // leftPanel
            // 
            this.leftPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("leftPanel.BackgroundImage")));
            this.leftPanel.Controls.Add(this.btnPoorMerchants);
            this.leftPanel.Controls.Add(this.btnTopMerchants);
            this.leftPanel.Controls.Add(this.btnMerchantWatcher);
            this.leftPanel.Controls.Add(this.btnRevenueSummary);
            this.leftPanel.Controls.Add(this.ExecutiveSummaryPanel);
            this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanel.Location = new System.Drawing.Point(0, 64);
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.Size = new System.Drawing.Size(156, 569);
            this.leftPanel.TabIndex = 6;
            // 
            // btnPoorMerchants
            // 
            this.btnPoorMerchants.ImageIndex = 6;
            this.btnPoorMerchants.ImageList = this.zalririxImageList;
            this.btnPoorMerchants.Location = new System.Drawing.Point(20, 270);
            this.btnPoorMerchants.Name = "btnPoorMerchants";
            this.btnPoorMerchants.Size = new System.Drawing.Size(136, 30);
            this.btnPoorMerchants.TabIndex = 18;
            this.btnPoorMerchants.Click += new System.EventHandler(this.ShowPoorMerchants);
            // 
            // zalririxImageList
            // 
            this.zalririxImageList.ImageSize = new System.Drawing.Size(136, 30);
            this.zalririxImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("zalririxImageList.ImageStream")));
            this.zalririxImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnTopMerchants
            // 
            this.btnTopMerchants.ImageIndex = 4;
            this.btnTopMerchants.ImageList = this.zalririxImageList;
            this.btnTopMerchants.Location = new System.Drawing.Point(20, 240);
            this.btnTopMerchants.Name = "btnTopMerchants";
            this.btnTopMerchants.Size = new System.Drawing.Size(136, 30);
            this.btnTopMerchants.TabIndex = 17;
            this.btnTopMerchants.Click += new System.EventHandler(this.ShowTopMerchants);
            // 
            // btnMerchantWatcher
            // 
            this.btnMerchantWatcher.ImageIndex = 2;
            this.btnMerchantWatcher.ImageList = this.zalririxImageList;
            this.btnMerchantWatcher.Location = new System.Drawing.Point(20, 210);
            this.btnMerchantWatcher.Name = "btnMerchantWatcher";
            this.btnMerchantWatcher.Size = new System.Drawing.Size(136, 30);
            this.btnMerchantWatcher.TabIndex = 16;
            this.btnMerchantWatcher.Click += new System.EventHandler(this.ShowMerchantWarcher);
            // 
            // btnRevenueSummary
            // 
            this.btnRevenueSummary.ImageIndex = 0;
            this.btnRevenueSummary.ImageList = this.zalririxImageList;
            this.btnRevenueSummary.Location = new System.Drawing.Point(20, 180);
            this.btnRevenueSummary.Name = "btnRevenueSummary";
            this.btnRevenueSummary.Size = new System.Drawing.Size(136, 30);
            this.btnRevenueSummary.TabIndex = 15;
            this.btnRevenueSummary.Click += new System.EventHandler(this.ShowRevenueSummary);
            // 
            // ExecutiveSummaryPanel
            // 
            this.ExecutiveSummaryPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ExecutiveSummaryPanel.BackgroundImage")));
            this.ExecutiveSummaryPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.ExecutiveSummaryPanel.Location = new System.Drawing.Point(0, 0);
            this.ExecutiveSummaryPanel.Name = "ExecutiveSummaryPanel";
            this.ExecutiveSummaryPanel.Size = new System.Drawing.Size(156, 160);
            this.ExecutiveSummaryPanel.TabIndex = 10;
            // 
            // centerPanel
            // 
            this.centerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.centerPanel.Location = new System.Drawing.Point(156, 64);
            this.centerPanel.Name = "centerPanel";
            this.centerPanel.Size = new System.Drawing.Size(536, 547);
            this.centerPanel.TabIndex = 8;
            // 
            // AffxStatusBar
            // 
            this.AffxStatusBar.Location = new System.Drawing.Point(156, 611);
            this.AffxStatusBar.Name = "AffxStatusBar";
            this.AffxStatusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.activityStatePanel,
            this.applicationInfoPanel});
            this.AffxStatusBar.ShowPanels = true;
            this.AffxStatusBar.Size = new System.Drawing.Size(536, 22);
            this.AffxStatusBar.TabIndex = 11;
            // 
            // activityStatePanel
            // 
            this.activityStatePanel.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Raised;
            this.activityStatePanel.Width = 80;
            // 
            // applicationInfoPanel
            // 
            this.applicationInfoPanel.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.applicationInfoPanel.Width = 400;
            // 
            // applicationMainMenu
            // 
            this.applicationMainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.MITools,
            this.MIReports,
            this.MIHelp});
            // 
            // MITools
            // 
            this.MITools.Index = 0;
            this.MITools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.MIAccounts,
            this.MIGroupDefinition,
            this.MIDatabaseManagement,
            this.MIOptions});
            this.MITools.Text = "Tools";
            // 
            // MIAccounts
            // 
            this.MIAccounts.Index = 0;
            this.MIAccounts.Text = "Accounts";
            this.MIAccounts.Click += new System.EventHandler(this.ShowAccounts);
            // 
            // MIGroupDefinition
            // 
            this.MIGroupDefinition.Index = 1;
            this.MIGroupDefinition.Text = "Merchant Watcher Settings";
            this.MIGroupDefinition.Click += new System.EventHandler(this.ShowGroupDefinition);
            // 
            // MIDatabaseManagement
            // 
            this.MIDatabaseManagement.Index = 2;
            this.MIDatabaseManagement.Text = "Database Management";
            this.MIDatabaseManagement.Click += new System.EventHandler(this.MIDatabaseManagement_Click);
            // 
            // MIOptions
            // 
            this.MIOptions.Index = 3;
            this.MIOptions.Text = "Options";
            this.MIOptions.Click += new System.EventHandler(this.ShowOptionsForm);
            // 
            // MIReports
            // 
            this.MIReports.Index = 1;
            this.MIReports.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.MIRevenueSummary,
            this.MIMerchantWatcher,
            this.MITopMerchants,
            this.MIPoorMerchants});
            this.MIReports.Text = "Reports";
            // 
            // MIRevenueSummary
            // 
            this.MIRevenueSummary.Index = 0;
            this.MIRevenueSummary.Text = "Revenue Summary";
            this.MIRevenueSummary.Click += new System.EventHandler(this.ShowRevenueSummary);
            // 
            // MIMerchantWatcher
            // 
            this.MIMerchantWatcher.Index = 1;
            this.MIMerchantWatcher.Text = "Merchant Watcher";
            this.MIMerchantWatcher.Click += new System.EventHandler(this.ShowMerchantWarcher);
            // 
            // MITopMerchants
            // 
            this.MITopMerchants.Index = 2;
            this.MITopMerchants.Text = "Top Merchants";
            this.MITopMerchants.Click += new System.EventHandler(this.ShowTopMerchants);
            // 
            // MIPoorMerchants
            // 
            this.MIPoorMerchants.Index = 3;
            this.MIPoorMerchants.Text = "Poor Merchants";
            this.MIPoorMerchants.Click += new System.EventHandler(this.ShowPoorMerchants);
            // 
            // MIHelp
            // 
            this.MIHelp.Index = 2;
            this.MIHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.MIOnlineHelp,
            this.MICheckForUpdate,
            this.MIAbout});
            this.MIHelp.Text = "Help";
            // 
            // MIOnlineHelp
            // 
            this.MIOnlineHelp.Index = 0;
            this.MIOnlineHelp.Text = "Online Help";
            this.MIOnlineHelp.Click += new System.EventHandler(this.ShowOnlineHelp);
            // 
            // MICheckForUpdate
            // 
            this.MICheckForUpdate.Index = 1;
            this.MICheckForUpdate.Text = "Check For Update";
            this.MICheckForUpdate.Click += new System.EventHandler(this.MICheckForUpdate_Click);
            // 
            // MIAbout
            // 
            this.MIAbout.Index = 2;
            this.MIAbout.Text = "About";
            this.MIAbout.Click += new System.EventHandler(this.MIAbout_Click);
            // 
            // MainFrm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(692, 633);
            this.Controls.Add(this.centerPanel);
            this.Controls.Add(this.AffxStatusBar);
            this.Controls.Add(this.leftPanel);
            this.Controls.Add(this.topPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Menu = this.applicationMainMenu;
            this.MinimumSize = new System.Drawing.Size(700, 500);
            this.Name = "MainFrm";
            this.Text = "Zalririx";
            this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
            this.Resize += new System.EventHandler(this.MainFrm_Resize);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.MainFrm_Closing);
            this.Load += new System.EventHandler(this.MainFrm_Load);
            this.leftPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.activityStatePanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.applicationInfoPanel)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #region "Main Startup"
        //-----------------------------------------------------
        [System.STAThread]
        static void Main(string[] args)
        {
            // This is the single-instance check. It looks for a top-level window with this form's
            // class name and the exact title "Zalririx". Changing the form's Text breaks the
            // check, and a second copy would then start. If a window is found, this process only
            // asks it to show itself and then exits without running.
            int hWnd = Win32.FindWindow(ZalriRix.Common.CommonResource.FormClassName, "Zalririx");
            // A handle greater than zero means an instance already exists. It receives code 101
            // and runs niShowForm, which may ask for the password. This process then exits.
            if (hWnd > 0)
                Win32.SendMessage(hWnd, Win32.WM_USER, systemAction_showApplicationForm, 0);
            else
            {
                foreach (string arg in args)
                {
                    // Matching is case-insensitive and ORed across all arguments, so "-UPDATED
                    // -st" in any order sets both flags. Other arguments are ignored.
                    showInSystemTray = showInSystemTray || arg.ToLower().Equals("-st");
                    callerIsUpdate = callerIsUpdate || arg.ToLower().Equals("-updated");
                }
                Application.Run(new MainFrm());
            }
        }
        #endregion
        #region Form Events
        /// <summary>
        /// Title-bar minimize while the form is shown is routed through HideInIconTray, which can
        /// lock the application.
        /// </summary>
        private void MainFrm_Resize(object sender, EventArgs e)
        {
            // Only a form minimized while shown goes to the tray, not one being started or shown.
            if (FormWindowState.Minimized == this.WindowState && this.Visible && !systemIsInitializing && !formIsBeingShown)
                HideInIconTray();
        }

        /// <summary>
        /// The lock is assigned, not just set. Hiding locks the application only when both password
        /// protection and AutoLockGUI are on, and clears an existing lock otherwise. For example,
        /// protection on with auto-lock off leaves the application unlocked.
        /// </summary>
        private void HideInIconTray()
        {
            this.Hide();
            CommonResource.ApplicationIsLocked = (Settings.PasswordProtectionIsActive
                && Settings.AutoLockGUI);
        }
        #endregion
        #region Menu Item Events
        private void ShowAccounts(object sender, System.EventArgs e)
            => UIController.showInMDIContainer(UIController.registeredNetworkList);

        private void ShowMerchantWarcher(object sender, EventArgs e)
            => UIController.showInMDIContainer(UIController.merchantWatcher);

        /// <summary>
        /// Opens the support page through the shell's OPEN verb.
        /// </summary>
        private void ShowOnlineHelp(object sender, System.EventArgs e)
            => Win32.ShellExecute(0, "OPEN", "http://www.vendor-site.example/support", string.Empty, string.Empty, 1);


        private void ShowRevenueSummary(object sender, System.EventArgs e)
            => UIController.showInMDIContainer(UIController.summaryReport);

        private void ShowGroupDefinition(object sender, System.EventArgs e)
            => UIController.showInMDIContainer(UIController.groupDefinition);

        /// <summary>
        /// ShowDialog on a form that is already visible throws in Windows Forms, so the call is
        /// skipped while Options is showing.
        /// </summary>
        private void ShowOptionsForm(object sender, System.EventArgs e)
        {
            if (!UIController.optionsForm.Visible)
                UIController.optionsForm.ShowDialog(this);
        }

        private void ShowTopMerchants(object sender, System.EventArgs e)
            => UIController.showInMDIContainer(UIController.topMerchantsReport);

        private void ShowPoorMerchants(object sender, System.EventArgs e)
            => UIController.showInMDIContainer(UIController.poorMerchantsReport);

        /// <summary>
        /// The database management window is shown modally and disposed as soon as it closes.
        /// </summary>
        private void MIDatabaseManagement_Click(object sender, System.EventArgs e)
        {
            UIController.databaseManagement.ShowDialog();
            UIController.databaseManagement.Dispose();
        }

        private void MIAbout_Click(object sender, System.EventArgs e)
            => UIController.aboutBox.ShowDialog();

        private void MICheckForUpdate_Click(object sender, System.EventArgs e)
            => ZalririxUpdater.QueryUpdateState();

        #endregion
        #region "MainFrm_Closing"
        /// <summary>
        /// Closing without a shutdown flag, such as with the window's close button, is cancelled,
        /// and the form is hidden to the tray instead.
        /// </summary>
        private void MainFrm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!ShutDownSystemDetected && !ShutDownUserDetected)
            {
                e.Cancel = true;
                HideInIconTray();
            }
        }
        #endregion
    }
}
