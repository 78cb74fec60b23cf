using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Runtime;
using BeltaZa.Framework.Universal.Enums;
using System.Windows.Forms;
using BeltaZaAudio;


namespace BeltaZa.Client.RichClient.Reminder
{
    /// <summary>
    /// Base form of the application - visible when a reminder is activated
    /// Handles:
    /// - Load of reminder data
    /// - Control reminder generation
    /// - Spawning of browser clients
    /// - Exit application
    /// </summary>
    public partial class FormHidden : Form
    {
        // Trigger resultant priority values
        private Dictionary<string, int> trigResultPriority = new Dictionary<string, int>();

        // Trigger resultant delay times
        private Dictionary<string, int> trigResultDelay = new Dictionary<string, int>();

        // Trigger information array
        private reminder.dsTrigger triggerHistory = new reminder.dsTrigger();

        // Tracking last trigger
        private Enums.TriggerAction lastTriggerAction = Enums.TriggerAction.none;
        private Enums.TriggerAction lastTriggerActionBackup = Enums.TriggerAction.none;
        private Enums.TriggerAction lastSessionTriggerAction = Enums.TriggerAction.none;
        private Enums.TriggerAction lastMinBreakTriggerAction = Enums.TriggerAction.none;
        private Enums.TriggerAction lastEmulateTriggerAction = Enums.TriggerAction.none;
        /// <summary>
        /// These start at midnight today. ReinitializeTriggerMechanism resets them to the same
        /// values, except lastSessionDue, which it sets to MinValue.
        /// </summary>
        private DateTime lastSessionLaunched = System.DateTime.Today;
        private DateTime lastMicroLaunched = System.DateTime.Today;
        private DateTime lastSessionReminder = System.DateTime.Today;
        private Timer sessionReminderTimer = new Timer();
        private DateTime lastSessionDue = System.DateTime.Today;
        private DateTime lastMicroDue = System.DateTime.Today;
        private DateTime lastScheduledTime = System.DateTime.Today;
        private bool sessionCollisionCheck = true;
        /// <summary>
        /// DateTime.MinValue means no next time has been computed yet.
        /// </summary>
        private DateTime sessionNextSchedulePeriodic = DateTime.MinValue;
        private DateTime sessionNextScheduleSchedule = DateTime.MinValue;
        private DateTime microNextSchedulePeriodic = DateTime.MinValue;
        private DateTime microNextScheduleSchedule = DateTime.MinValue;

        // Keyboard / mouse action last results 
        private string manualInvocationResult = string.Empty;        
        private string mouseLimitResult = string.Empty;
        private string keyLimitResult = string.Empty;
        private string timeWithoutBreakResult = string.Empty;
        private string mouseLimitResultMicro = string.Empty;
        private string keyLimitResultMicro = string.Empty;
        private string timeWithoutBreakResultMicro = string.Empty;

        // Audio player for notifications
        AudioPlayer audioPlayer = new AudioPlayer();

        // Functionality extensions
        private DateTime timeWithoutBreakLastReminder = DateTime.Today;
        private DateTime timeWithoutBreakLastReminderMicro = DateTime.Today;
        private DateTime timeWithoutBreakDate = DateTime.Today;
        private DateTime timeWithoutBreakDateMicro = DateTime.Today;
        /// <summary>
        /// This starts at 1 and ReinitializeTriggerMechanism resets it to 1, not 0.
        /// </summary>
        private int continuousActivityLength = 1;

        // Menu items
        List<ToolStripItem> addedMenuItems = new List<ToolStripItem>();
        List<ToolStripItem> addedMenuItemsSession = new List<ToolStripItem>();
        List<ToolStripItem> addedMenuItemsMicro = new List<ToolStripItem>();

        // Animation timer
        Timer iconAnimateTimer = new Timer();

        // Message which pushed the alert, in order to encode in the session info
        private string messageLastTitle = string.Empty;
        private string messageLastBody = string.Empty;
        private string messageLastImage = string.Empty;
        private string messageLastAnimation = string.Empty;

        // Cache update timer
        private Timer cacheUpdateTimer = new Timer();
        private string commsErrorMessage = string.Empty;

        private string patientCacheVerboseLoggingLastTime = string.Empty;

        // Save cache to disk update timer
        Timer patientCacheSaveTimer = new Timer();

        // Automatic client web changes timer
        Timer webClientChangesTimer = new Timer();

        /// <summary>
        /// This is true until the first client launch.
        /// </summary>
        private bool firstClientLaunch = true;

        // Last reminder details
        private string lastAction = string.Empty;
        private string reminderLastTitle = string.Empty;
        private string reminderLastBody = string.Empty;
        private string reminderLastImage = string.Empty;
        private string reminderLastAnimation = string.Empty;

        // Web reload
        private string webServiceReload = string.Empty;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="startupLaunch"></param>
        /// <param name="splash"></param>
        public FormHidden(bool startupLaunch, Splash splash)
        {
            InitializeComponent();

            // No session is due until triggers have been evaluated.
            GlobalVariables.SessionDue = false;

            this.systemStartupLaunch = startupLaunch;
            
            this.iconAnimateTimer.Tick += new System.EventHandler(this.IconAnimateTimer_Tick);
            // The animation speed comes from user settings, in milliseconds.
            this.iconAnimateTimer.Interval = RichClient.Properties.Settings.Default.FormHidden_AnimationIntervalMilliSecs;

            this.ShowInTaskbar = false;
            this.WindowState = FormWindowState.Minimized;
            this.Visible = false;

            // System tray related
            this.sysTrayIcon.MouseDoubleClick += new MouseEventHandler(SysTrayIcon_DoubleClick);
            this.sysTrayIcon.MouseMove += new MouseEventHandler(this.sysTrayIcon_MouseMove);
            
            

            // In the unlikely event of this being set, reset it - implies it's never been reset, avoids main client
            // showing...
            if (RichClient.Properties.Settings.Default.Program_LastCacheUpdate == DateTime.MinValue)
            {
                // Saving persists the timestamp, so later runs no longer see MinValue.
                RichClient.Properties.Settings.Default.Program_LastCacheUpdate = DateTime.Now;
                RichClient.Properties.Settings.Default.Save();
            }

            // Other parts of the program reach this form through GlobalVariables.ReminderForm.
            GlobalVariables.ReminderForm = this;

            this.splashScreen = splash;
        }

        //
        // Debugging related functions
        //
        private void InitializeDebugging()
        {
            if (BeltaZa.Client.RichClient.Properties.Settings.Default.DebugMode)
            {
                String debugFilePath = string.Empty;
                // The local profile stays on this machine, while ApplicationData is the roaming
                // profile.
                if (BeltaZa.Client.RichClient.Properties.Settings.Default.Program_UseLocalProfile)
                {
                    debugFilePath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\BeltaZa\debug.txt";
                }
                else
                {
                    debugFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\BeltaZa\debug.txt";
                }

                // A listener is added on every call, so this must run only once per session.
                Debug.Listeners.Add(new TextWriterTraceListener(debugFilePath));
            }
        }

        private void CloseDebugging()
        {
            if (BeltaZa.Client.RichClient.Properties.Settings.Default.DebugMode)
            {
                // Each listener is closed, so the debug file is flushed and released. Clear then
                // removes every listener, including the default one, not just the debug file.
                foreach (TraceListener listener in Debug.Listeners)
                    listener.Close();
                Debug.Listeners.Clear();
            }
        }

        /// <summary>
        /// Simple trace facility
        /// </summary>
        /// <param name="message"></param>
        public void Trace(String message)
        {
            if (BeltaZa.Client.RichClient.Properties.Settings.Default.DebugMode)
            {
            }
        }

        /// <summary>
        /// Close splash screen if configured (not run at startup)
        /// </summary>
        public void CloseSplash()
        {
            if (!this.systemStartupLaunch)
            {
                // Close the splash screen if it's being displayed
                // This can be run a second time when we receive the Load() message
                this.splashScreen.Close();             
            }
        }

        /// <summary>
        /// Display splash screen if configured (not run at startup)
        /// </summary>
        public void DisplaySplash()
        {
            if (!this.systemStartupLaunch)
            {
                // The splash may be null when none was passed in, so create one on demand.
                if (this.splashScreen == null)
                {
                    this.splashScreen = new Splash();
                }

                // Show is skipped if the splash is already visible, so repeated calls are
                // harmless.
                if (!this.splashScreen.Visible)
                {
                    this.splashScreen.Show();
                }
            }
        }

        /// <summary>
        /// Initialize hidden form
        /// </summary>
        private void FormHidden_Load(object sender, System.EventArgs e)
        {
            // Minimize form        
            this.WindowState = FormWindowState.Minimized;
            this.Visible = false;
            this.ShowInTaskbar = false;
            
            // Hide taskbar icon
            int windowExtendedLong = GetWindowLong(this.Handle, GWL_EXSTYLE);
            SetWindowLong(this.Handle, GWL_EXSTYLE, windowExtendedLong | WS_EX_TOOLWINDOW);

            // Show splash screen in display         
            this.DisplaySplash();
            
            // The quick start guide is shown only until Program_Launched is saved as true, so once
            // per user settings store.
            if (!BeltaZa.Client.RichClient.Properties.Settings.Default.Program_Launched)
            {
                // Show quick start dialogue box, open browser on video link if clicked
                BeltaZaMessageBox quickStartBox = new BeltaZaMessageBox(string.Empty, RichClient.Properties.Resources.FormHidden_QuickStartGuide, BeltaZaMessageBox.Status.info, MessageBoxButtons.YesNo);
                if (quickStartBox.ShowDialog() == DialogResult.Yes)
                {
                    // Process.Start with a URL opens it in the default browser.
                    System.Diagnostics.Process.Start(BeltaZa.Client.RichClient.Properties.Settings.Default.Web_Video_Url);
                }

                // Set program launched
                BeltaZa.Client.RichClient.Properties.Settings.Default.Program_Launched = true;
                BeltaZa.Client.RichClient.Properties.Settings.Default.Save();
            }

            // Need to spawn client - command line or user preferences
            this.SpawnClientApplicationStartup();

            // Wait for Web Services to respond from Load event - also setup event handler
            // to load remaining part of application once we've loaded profile data
            Services.LoadNewMessagesCompleteEvent += new Services.LoadNewMessagesComplete(this.cacheUpdateTimer_TickMessages);
            Services.LoadCompleteEvent += new Services.LoadComplete(this.FormHidden_LoadReady);
            try
            {
                // These catch blocks only see exceptions thrown before LoadAsync returns.
                Services.LoadAsync();
            }
            catch (System.Net.WebException we)
            {
                // Response is null when no HTTP response was received, and then the message
                // without a status code is shown.
                System.Net.HttpWebResponse response = we.Response as System.Net.HttpWebResponse;
                string errorMessage = (response != null) ? string.Format(RichClient.Properties.Resources.Setup_ServerConnectionError, response.StatusCode, response.StatusDescription) : RichClient.Properties.Resources.Setup_ServerConnectionErrorNoCode;
                BeltaZaMessageBox errorBox = new BeltaZaMessageBox(string.Empty, errorMessage, BeltaZaMessageBox.Status.error, MessageBoxButtons.OK);
                errorBox.ShowDialog();

                // Exit application
                System.Windows.Forms.Application.Exit();
            }
            catch
            {
                BeltaZaMessageBox errorBox = new BeltaZaMessageBox(string.Empty, RichClient.Properties.Resources.Setup_ServerConnectionErrorNoCode, BeltaZaMessageBox.Status.error, MessageBoxButtons.OK);
                errorBox.ShowDialog();

                // Exit application
                System.Windows.Forms.Application.Exit();
            }
        }

        /// <summary>
        /// Once data load has been completed from Web Service, continue with initialising the applciation
        /// </summary>
        private void FormHidden_LoadReady()
        {
            // 'Continue' past the splash screen if it hung around longer than the web requests
            Services.LoadCompleteEvent -= new Services.LoadComplete(this.FormHidden_LoadReady);
            Services.LoadCompleteEvent += new Services.LoadComplete(this.ReinitializeData);
            this.LoadedData = true;

            // Switch to hidden icon if main client is still loading
            if (!GlobalVariables.MainForm.LoadedBody)
            {
                this.sysTrayIcon.Visible = false;
            }
            else
            {
                this.sysTrayIcon.Visible = true;

                this.CloseSplash();
            }

            // Initialise trace file
            InitializeDebugging();

            // Modify menu if running in demo mode
            this.InitializeSystemMenu();

            // Set context menu
            this.sysTrayIcon.ContextMenuStrip = this.systemTrayMenu;

            // Set icon
            this.SystemTrayStaticIcon();

            // Update menu
            this.SystemTrayMenuText();

            // Initialise the reminder system itself
            InitializeTriggerMechanism();
        }

        /// <summary>
        /// Handler to perform launch of main client (called after timer expires to allow webservice call to happen first)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormHidden_LoadReadyLaunch(object sender, System.EventArgs e) 
        {
            // The timer is stopped on its first tick so the client launches only once.
            ((Timer)sender).Stop();

            // Launch browser real
            this.SpawnClientApplication(string.Empty);            
        }

        /// <summary>
        /// Setup menu
        /// </summary>
        private void InitializeSystemMenu()
        {
            // Set the menu options
            this.systemTrayMenuPlayAlertSound.Checked = DataAccess.NotificationTones_Enabled;
            this.systemTrayMenuPlayAlertSound.Enabled = DataAccess.NotificationTones_Enabled_Editable;
            this.systemTrayMenuFullSessionsEnabled.Checked = DataAccess.SessionControl_Enabled;
            this.systemTrayMenuFullSessionsEnabled.Enabled = DataAccess.SessionControl_Enabled_Editable;
            this.systemTrayMenuMicropausesEnabled.Checked = DataAccess.MicropauseControl_Enabled;
            this.systemTrayMenuMicropausesEnabled.Enabled = DataAccess.MicropauseControl_Enabled_Editable;
            this.systemTrayMenuBulletBreaksEnabled.Checked = DataAccess.BulletBreakControl_Enabled;
            this.systemTrayMenuBulletBreaksEnabled.Enabled = DataAccess.BulletBreakControl_Enabled_Editable;
            
            this.SystemTraySessionEnabled(DataAccess.SessionControl_Enabled);

            // Demo mode menu options
            if (BeltaZa.Client.RichClient.Properties.Settings.Default.FormHidden_DemoMenuOptions)
            {
                this.systemTrayMenuSep3.Visible = true;
                this.systemTrayMenuDemonstration.Visible = true;
            }

            // Disallow exit from menu
            if (DataAccess.System_ExitAllowed == Enums.SystemExitAllowed.AllowedOnlyInWindow)
            {
                this.systemTrayMenuExit.Enabled = false;
            }

            // Not all reminders enabled - therefore disable micro menu items
            this.InitializeSystemMenuMicroEnabled();
        }

        /// <summary>
        /// Setup micro menu - hide menu if disabled
        /// </summary>
        private void InitializeSystemMenuMicroEnabled()
        {
            // Hide the menu items
            if (DataAccess.MicropauseControl_SystemEnabled)
            {
                this.systemTrayMenuStartMicropause.Visible = true;
                this.systemTrayMenuMicropausesEnabled.Visible = true;
                this.systemTrayMenuDemonstrationMicropause.Visible = true;
            }
            else
            {
                this.systemTrayMenuStartMicropause.Visible = false;
                this.systemTrayMenuMicropausesEnabled.Visible = false;
                this.systemTrayMenuDemonstrationMicropause.Visible = false;
            }
        }

        /// <summary>
        /// Method to reinitialize mechanisms once cache data is reloaded from WebService - triggers, schedules, preferences
        /// </summary>
        public void ReinitializeData()
        {
            // Dispatch on the pending reload kind. An empty or unknown value matches no case and
            // nothing is reloaded.
            switch (this.webServiceReload)
            {
                case ("triggerinit"):
                    this.ReinitializeTriggerMechanism();
                    break;

                case ("scheduleinit"):
                    this.Trace("ReinitializeSchedule - Session");

                    // Find the matching trigger in the web services data
                    foreach (BeltaZa.Client.RichClient.RichClientRef.TriggerWrapper trigger in DataAccess.Triggers)
                    {
                        if (trigger.TriggerAction == BeltaZa.Client.RichClient.RichClientRef.TriggerAction.Scheduled && trigger.TriggerResult == BeltaZa.Client.RichClient.RichClientRef.TriggerResult.Session)
                        {
                            // Rebuild Session scheduled times
                            this.sessionScheduledTimes = CalendarBuildScheduledTimes(true);

                            // Update label etc
                            if (sessionScheduledTimesTimer.Enabled)
                            {
                                StopSessionScheduledTimesTimer();
                                StartSessionScheduledTimesTimer();
                            }
                            else
                            {
                                // Timer was disabled - presumably a scheduled session affecting it at the moment - update the label with nowhere!
                                this.systemTrayMenuScheduledLabel.Text = string.Format(RichClient.Properties.Resources.FormHidden_SessionScheduled, RetrieveNextScheduledTime(sessionScheduledTimes));
                            }

                            break;
                        }
                    }

                    break;

                case ("schedulemicroinit"):
                    this.Trace("ReinitializeSchedule - Micro");

                    // Find the matching trigger in the web services data
                    foreach (BeltaZa.Client.RichClient.RichClientRef.TriggerWrapper trigger in DataAccess.Triggers)
                    {
                        if (trigger.TriggerAction == BeltaZa.Client.RichClient.RichClientRef.TriggerAction.Scheduled && trigger.TriggerResult == BeltaZa.Client.RichClient.RichClientRef.TriggerResult.MicroPause)
                        {
                            // Rebuild micropause scheduled times
                            StopMicropauseScheduledTimesTimer();
                            this.microPauseScheduledTimes = CalendarBuildScheduledTimes(false);
                            StartMicropauseScheduledTimesTimer();
                            break;
                        }
                    }

                    break;

                case ("prefinit"):
                    this.Trace("ReinitializePreferences");

                    // Keyboard threshold
                    if (DataAccess.BackupKeyboardPresses__Threshold != DataAccess.KeyboardPresses__Threshold)
                    {
                        // Zero the key count: we've changed the arithmetic so any build-up in the count can 
                        // therefore be annihilated...
                        if (Convert.ToUInt32(DataAccess.KeyboardPresses__Threshold) < this.keyCount)
                        {
                            this.keyCount = 0;
                        }

                        // Realtime update of keyboard threshold
                        this.currentKeyThreshold = Convert.ToUInt64(DataAccess.KeyboardPresses__Threshold);
                    }

                    // Micropause keyboard threshold
                    if (DataAccess.BackupKeyboardPresses__ThresholdMicro != DataAccess.KeyboardPresses__ThresholdMicro)
                    {
                        // Zero the key count: we've changed the arithmetic so any build-up in the count can 
                        // therefore be annihilated...
                        if (Convert.ToUInt32(DataAccess.KeyboardPresses__ThresholdMicro) < this.keyCountMicro)
                        {
                            this.keyCountMicro = 0;
                        }

                        // Realtime update of keyboard threshold
                        this.currentKeyThresholdMicro = Convert.ToUInt64(DataAccess.KeyboardPresses__ThresholdMicro);
                    }

                    // Mouse threshold
                    if (DataAccess.BackupMouseMovement__Threshold != DataAccess.MouseMovement__Threshold)
                    {
                        // Zero the mouse count: we've changed the arithmetic so any build up in the count 
                        // can therefore be annihilated...
                        if (Convert.ToUInt32(DataAccess.MouseMovement__Threshold) < this.mouseCount)
                        {
                            this.mouseCount = 0;
                        }

                        // Realtime update of mouse threshold
                        this.currentMouseThreshold = Convert.ToUInt64(DataAccess.MouseMovement__Threshold);
                    }

                    // Micropause mouse threshold
                    if (DataAccess.BackupMouseMovement__ThresholdMicro != DataAccess.MouseMovement__ThresholdMicro)
                    {
                        // Zero the mouse count: we've changed the arithmetic so any build up in the count 
                        // can therefore be annihilated...
                        if (Convert.ToUInt32(DataAccess.MouseMovement__ThresholdMicro) < this.mouseCountMicro)
                        {
                            this.mouseCountMicro = 0;
                        }

                        // Realtime update of mouse threshold
                        this.currentMouseThresholdMicro = Convert.ToUInt64(DataAccess.MouseMovement__ThresholdMicro);
                    }

                    //
                    // Bullet break interval
                    //

                    if (DataAccess.BackupBulletControl__Interval != DataAccess.BulletControl__Interval)
                    {
                        // Update BulletBreak periodic interval
                        foreach (BeltaZa.Client.RichClient.RichClientRef.TriggerWrapper trigger in DataAccess.Triggers)
                        {
                            if (trigger.TriggerAction == BeltaZa.Client.RichClient.RichClientRef.TriggerAction.Periodic && trigger.TriggerResult == BeltaZa.Client.RichClient.RichClientRef.TriggerResult.BulletBreak)
                            {
                                this.bulletBreakPeriodicInterval = TimerGetBulletbreakInterval();

                                this.StopBulletbreakPeriodicIntervalTimer();
                                this.StartBulletbreakPeriodicIntervalTimer();

                                break;
                            }
                        }
                    }

                    //
                    // Session interval
                    //

                    if (DataAccess.BackupSessionControl__Interval != DataAccess.SessionControl__Interval)
                    {
                        // Update reminder delay
                        if (this.sessionReminderTimer.Enabled)
                        {
                            // Only a reminder that is already pending is restarted. An idle
                            // reminder timer is not started by an interval change.
                            this.StopSessionReminderTimer();
                            this.StartSessionReminderTimer(0);
                        }

                        // Update session periodic interval
                        foreach (BeltaZa.Client.RichClient.RichClientRef.TriggerWrapper trigger in DataAccess.Triggers)
                        {
                            if (trigger.TriggerAction == BeltaZa.Client.RichClient.RichClientRef.TriggerAction.Periodic && trigger.TriggerResult == BeltaZa.Client.RichClient.RichClientRef.TriggerResult.Session)
                            {
                                // Store periodic interval in database - to be retained through data refreshes in case its the last set - or one of the other modes...
                                this.sessionPeriodicInterval = TimerGetSessionInterval();

                                // Stop/start timer if configured (may not be if scheduled times are in place)
                                if (this.sessionPeriodicIntervalTimer.Enabled)
                                {
                                    this.StopSessionPeriodicIntervalTimer();
                                    this.StartSessionPeriodicIntervalTimer();
                                }
                                else
                                {
                                    // Timer was disabled - presumably a scheduled session affecting it at the moment - update the label with nowhere!
                                    this.systemTrayMenuPeriodicLabel.Text = string.Format(RichClient.Properties.Resources.FormHidden_SessionPeriodic, FunctionConvertDateToText(DateTime.Now.AddMinutes(this.sessionPeriodicInterval / 60000)));
                                }
                                 
                                break;
                            }
                        }

                    }

                    //
                    // MicroPause Control Interval
                    //

                    if (DataAccess.BackupMicroControl__Interval != DataAccess.MicroControl__Interval)
                    {
                        // Update micropause periodic interval
                        foreach (BeltaZa.Client.RichClient.RichClientRef.TriggerWrapper trigger in DataAccess.Triggers)
                        {
                            if (trigger.TriggerAction == BeltaZa.Client.RichClient.RichClientRef.TriggerAction.Periodic && trigger.TriggerResult == BeltaZa.Client.RichClient.RichClientRef.TriggerResult.MicroPause)
                            {
                                // Stop before taking the new interval so the restart picks up the
                                // new value.
                                this.StopMicropausePeriodicIntervalTimer();
                                this.microPausePeriodicInterval = TimerGetMicropauseInterval();
                                this.StartMicropausePeriodicIntervalTimer();

                                break;
                            }
                        }
                    }

                    //
                    // Monitoring settings
                    //

                    // Continuous Work - Session
                    if (DataAccess.BackupMonitoringTimeWithoutBreak != DataAccess.MonitoringTimeWithoutBreak)
                    {
                        // Stop/start the mechanism if currently enabled
                        if (this.timeWithoutBreakResult != string.Empty && this.timeWithoutBreak.Enabled)
                        {
                            this.StopTimeWithoutBreakTimer();
                            this.StartTimeWithoutBreakTimer();
                        }
                    }

                    // Continuous Work - Micropause
                    if (DataAccess.BackupMonitoringTimeWithoutBreakMicro != DataAccess.MonitoringTimeWithoutBreakMicro)
                    {
                        // Stop/start the mechanism if currently enabled
                        if (this.timeWithoutBreakResultMicro != string.Empty && this.timeWithoutBreakMicro.Enabled)
                        {
                            this.StopTimeWithoutBreakTimerMicro();
                            this.StartTimeWithoutBreakTimerMicro();
                        }
                    }

                    // Inactivity Enabled - Session
                    if (DataAccess.BackupMonitoringInactivityEnabled != DataAccess.MonitoringInactivityEnabled)
                    {
                        // Update the system monitoring state
                        if (!monitoringDisabled)
                        {
                            // Restart the keyboard/mouse reset timer only when at least one
                            // keyboard or mouse limit trigger, session or micro, is configured. It
                            // is always stopped but only restarted while inactivity monitoring is
                            // on, so switching it off leaves it stopped.
                            if ((this.mouseLimitResult != string.Empty) || (this.keyLimitResult != string.Empty) || (this.mouseLimitResultMicro != string.Empty) || (this.keyLimitResultMicro != string.Empty))
                            {
                                // Stop/start the mechanism
                                this.StopKeyboardMouseResetTimer();

                                // Any new setting will be uptodate via the server copy of preferences so we can just start using the DataAccess directly                            
                                if (DataAccess.MonitoringInactivityEnabled)
                                {
                                    this.StartKeyboardMouseResetTimer();
                                }
                            }
                        }
                    }
                    else if (DataAccess.BackupMonitoringInactivity != DataAccess.MonitoringInactivity)
                    {
                        // Update the system monitoring state
                        if (!monitoringDisabled)
                        {
                            if ((this.mouseLimitResult != string.Empty) || (this.keyLimitResult != string.Empty) || (this.mouseLimitResultMicro != string.Empty) || (this.keyLimitResultMicro != string.Empty))
                            {
                                // Stop/start the mechanism
                                this.StopKeyboardMouseResetTimer();

                                // Any new setting will be uptodate via the server copy of preferences so we can just start using the DataAccess directly                            
                                if (DataAccess.MonitoringInactivityEnabled)
                                {
                                    this.StartKeyboardMouseResetTimer();
                                }
                            }
                        }                        
                    }

                    //
                    // Menu options
                    //
                    if (DataAccess.BackupNotificationTones_Enabled != DataAccess.NotificationTones_Enabled)
                    {
                        this.systemTrayMenuPlayAlertSound.Checked = DataAccess.NotificationTones_Enabled;
                    }

                    if (DataAccess.BackupSessionControl_Enabled != DataAccess.SessionControl_Enabled)
                    {
                        this.systemTrayMenuFullSessionsEnabled.Checked = DataAccess.SessionControl_Enabled;
                        // The tray state follows the checkbox value that was just set from the
                        // server copy.
                        this.SystemTraySessionEnabled(this.systemTrayMenuFullSessionsEnabled.Checked);
                    }

                    if (DataAccess.BackupMicropauseControl_Enabled != DataAccess.MicropauseControl_Enabled)
                    {
                        this.systemTrayMenuMicropausesEnabled.Checked = DataAccess.MicropauseControl_Enabled;
                        this.SystemTrayMicroEnabled(this.systemTrayMenuMicropausesEnabled.Checked);
                    }

                    if (DataAccess.BackupBulletBreakControl_Enabled != DataAccess.BulletBreakControl_Enabled)
                    {
                        // Only the checkbox changes here; the bullet break timer is reset by the
                        // interval block above.
                        this.systemTrayMenuBulletBreaksEnabled.Checked = DataAccess.BulletBreakControl_Enabled;
                    }

                    break;
            }
        }

        /// <summary>
        /// Called when the cloud cache is updated, triggers, schedule, or preferences are changed - a few main mechanisms we
        /// can just trigger a reload of the mechanism, without having to close the application as a whole.
        /// </summary>
        public void ReinitializeTriggerMechanism()
        {
            this.Trace("ReinitializeTriggerMechanism");

            // Stop timers - trigger mechanism
            if (this.sessionScheduledTimesTimer != null) { this.sessionScheduledTimesTimer.Stop(); }
            if (this.sessionPeriodicIntervalTimer != null) { this.sessionPeriodicIntervalTimer.Stop(); }
            if (this.sessionReminderTimer != null) { this.sessionReminderTimer.Stop(); }
            if (this.microPauseScheduledTimesTimer != null) { this.microPauseScheduledTimesTimer.Stop(); }
            if (this.microPausePeriodicIntervalTimer != null) { this.microPausePeriodicIntervalTimer.Stop(); }
            if (this.bulletBreakPeriodicIntervalTimer != null) { this.bulletBreakPeriodicIntervalTimer.Stop(); }
            if (this.mouseCheckTimer != null) { this.mouseCheckTimer.Stop(); }
            if (this.keyCheckTimer != null) { this.keyCheckTimer.Stop(); }
            if (this.mouseKeyReset != null) { this.mouseKeyReset.Stop(); }
            if (this.timeWithoutBreak != null) { this.timeWithoutBreak.Stop(); }
            if (this.timeWithoutBreakMicro != null) { this.timeWithoutBreakMicro.Stop(); }
            if (this.continuousActivityTimer != null) { this.continuousActivityTimer.Stop();  }
            if (this.iconAnimateTimer != null) { this.iconAnimateTimer.Stop(); }
            if (this.cacheUpdateTimer != null) { this.cacheUpdateTimer.Stop(); }
            if (this.patientCacheSaveTimer != null) { this.patientCacheSaveTimer.Stop(); }
            if (this.webClientChangesTimer != null) { this.webClientChangesTimer.Stop(); }

            // Trigger resultant priority and delay values
            if (trigResultPriority != null) { trigResultPriority.Clear(); }
            if (trigResultDelay != null) { trigResultDelay.Clear(); }

            // Trigger history
            this.triggerHistory = new reminder.dsTrigger();

            // Last Trigger
            this.lastTriggerAction = Enums.TriggerAction.none;
            this.lastTriggerActionBackup = Enums.TriggerAction.none;
            this.lastSessionTriggerAction = Enums.TriggerAction.none;

            // Set scheduling and timer mechanisms to unused, reinitialize
            this.sessionScheduledTimes = null;
            this.sessionPeriodicInterval = 0;
            this.sessionScheduledTimesTimer = null;
            this.sessionPeriodicIntervalTimer = null;
            // The reminder timer is replaced, not set to null, so it is never null when it is
            // stopped and restarted.
            this.sessionReminderTimer = new Timer();
            this.lastSessionDue = DateTime.MinValue;
            this.activeReminder = false;

            this.microPauseScheduledTimes = null;
            this.microPausePeriodicInterval = 0;
            this.microPauseScheduledTimesTimer = null;
            this.microPausePeriodicIntervalTimer = null;

            this.bulletBreakScheduledTimes = null;
            this.bulletBreakPeriodicInterval = 0;
            this.bulletBreakPeriodicIntervalTimer = null;
            this.numberBulletsDisplayed = 0;

            // Keyboard / mouse action last results
            this.manualInvocationResult = string.Empty;            
            this.mouseLimitResult = string.Empty;
            this.keyLimitResult = string.Empty;
            this.timeWithoutBreakResult = string.Empty;
            mouseKeyEitherLimit = false;
            this.mouseKeyStandalone = false;

            // Micro
            this.mouseLimitResultMicro = string.Empty;
            this.keyLimitResultMicro = string.Empty;
            this.timeWithoutBreakResultMicro = string.Empty;
            this.mouseKeyEitherLimitMicro = false;

            // Reset events
            this.resetKeyAfterCacheUpdate = false;
            this.resetMouseAfterCacheUpdate = false;

            // Zero the counters to prevent immediate cascade of triggers...
            this.keyCount = 0;
            this.mouseCount = 0;
            this.errorCount = 0;

            // Micro
            this.keyCountMicro = 0;
            this.mouseCountMicro = 0;
            this.errorCountMicro = 0;

            // Cache
            this.keyCountCache = 0;
            this.mouseCountCache = 0;
            this.mouseEventCache = 0;
            this.errorCountCache = 0;

            // Stop global hooks
            this.SuspendMonitoring();
            if (this.systemHooks != null) { this.systemHooks.Stop(); }
            if (this.sessionHook != null) { this.sessionHook.Stop(); }
            
            // Reset global hook class
            this.systemHooks = null;
            this.sessionHook = null;

            // Reset timers and base data
            this.mouseCheckTimer = null;
            this.keyCheckTimer = null;
            this.currentKeyThreshold = 0;
            this.currentMouseThreshold = 0;

            // Micro
            this.currentKeyThresholdMicro = 0;
            this.currentMouseThresholdMicro = 0;

            // Monitoring
            this.mouseKeyReset = null;
            this.lastMouseValueForReset = 0;
            this.lastKeyValueForReset = 0;

            // Session
            this.timeWithoutBreak = null;
            this.lastMouseValueForBreak = 0;
            this.lastKeyValueForBreak = 0;
            this.timeWithoutBreakCount = 0;
            this.timeWithoutBreakMins = 0;
            this.timeWithoutBreakDate = DateTime.MinValue;

            // Continuous work session duration
            this.continuousActivityTimer = null;
            this.continuousActivityCount = 0;
            this.lastMouseValueForContinuousActivity = 0;
            this.lastKeyValueForContinuousActivity = 0;
            this.continuousActivityLength = 1;

            // Remove menu items
            foreach (ToolStripItem menuItem in this.addedMenuItems)
            {
                this.systemTrayMenu.Items.Remove(menuItem);
            }
            this.addedMenuItems = new List<ToolStripItem>();
            this.addedMenuItemsSession = new List<ToolStripItem>();
            this.addedMenuItemsMicro = new List<ToolStripItem>();

            // The dynamic labels and progress bars are dropped here and rebuilt when the trigger
            // mechanism is initialised again.
            this.systemTrayMenuKeyLabel = null;
            this.systemTrayMenuKeyProgress = null;
            this.systemTrayMenuMouseLabel = null;
            this.systemTrayMenuMouseProgress = null;

            // Micro
            this.systemTrayMenuKeyLabelMicro = null;
            this.systemTrayMenuKeyProgressMicro = null;
            this.systemTrayMenuMouseLabelMicro = null;
            this.systemTrayMenuMouseProgressMicro = null;

            // Animation timer
            this.iconAnimateTimer = new Timer();
            this.alertAnimationIconsPos = 0;
            this.alertAnimationIconsRepeat = 0;
            this.msgReceived = false;

            // Alert message
            this.messageAnimating = false;

            // Cache update timer
            this.cacheUpdateTimer = new Timer();
            this.commsErrorMessage = string.Empty;

            // Save cache to disk update timer
            this.patientCacheSaveTimer = new Timer();

            // Automatic client spawning
            this.spawnedClientAtStartup = false;
            this.closeProcessed = false;

            // Intervention preferences
            this.lastSessionLaunched = System.DateTime.Today;
            this.lastMicroLaunched = System.DateTime.Today;
            this.lastSessionReminder = System.DateTime.Today;
            this.sessionCollisionCheck = true;
            this.sessionNextSchedulePeriodic = DateTime.MinValue;
            this.sessionNextScheduleSchedule = DateTime.MinValue;
            this.microNextSchedulePeriodic = DateTime.MinValue;
            this.microNextScheduleSchedule = DateTime.MinValue;
            this.bulletContentRetrievalCount = 0;
            this.lastMinBreakTriggerAction = Enums.TriggerAction.none;
            this.lastEmulateTriggerAction = Enums.TriggerAction.none;
            this.lastScheduledTime = System.DateTime.Today;

            this.mouseKeyStandaloneMicro = false;
            this.keyCountMicroBreak = 0;
            this.mouseCountMicroBreak = 0;

            // Reminders
            this.keyCountReminder = 0;
            this.mouseCountReminder = 0;
            this.lastMouseValueForBreakMicro = 0;
            this.lastKeyValueForBreakMicro = 0;            

            this.timeWithoutBreakCountReminder = 0;
            this.timeWithoutBreakLastReminder = System.DateTime.Today;
            this.timeWithoutBreakCountMicro = 0;

            this.timeWithoutBreakCountReminderMicro = 0;
            this.timeWithoutBreakLastReminderMicro = System.DateTime.Today;
            this.timeWithoutBreakMinsMicro = 0;

            this.timeWithoutBreakDateMicro = System.DateTime.Today;
            this.messageNoCollision = false;
            this.messageEmulating = false;

            // Message to memory
            this.messageLastTitle = string.Empty;
            this.messageLastBody = string.Empty;
            this.messageLastImage = string.Empty;
            this.messageLastAnimation = string.Empty;

            // Last reminder details
            this.reminderLastTitle = string.Empty;
            this.reminderLastBody = string.Empty;
            this.reminderLastImage = string.Empty;
            this.reminderLastAnimation = string.Empty;

            this.reminderCountMicro = 0;
            this.reminderCount = 0;
            this.reminderLimit = 0;
            this.reminderContentRetrievalCount = 0;

            this.lastAction = string.Empty;
            this.monitoringDisabled = false;
            this.keyIsCtrlDown = false;
            this.keyIsShiftDown = false;
            this.keyIsAltDown = false;

            // Global reminder state
            GlobalVariables.SessionDue = false;
            GlobalVariables.MicroPauseDue = false;
            GlobalVariables.LastReminderAction = Enums.ReminderAction.none;
            GlobalVariables.UrgencyLevel = 0;

            // System tray related
            this.SystemTrayStaticIcon();

            // Reinitialise the reminder system itself
            InitializeTriggerMechanism();
        }
    }
}
