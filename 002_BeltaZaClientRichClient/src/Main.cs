/*
 * Runs the main window around two embedded browsers: a main page loaded from the starting URL and,
 * while a break or content item runs, a session browser laid over the same panel. C# calls named
 * functions in each page through InvokeScript, and a one-second timer polls the session page for
 * '|'-separated notifications that drive completion, abandonment and closing. Three flags record
 * which kind of session is active. A session browser is removed in two steps: a method sets
 * sessionBrowserClosing and navigates to about:blank, then the next completion event disposes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BeltaZa.Client.RichClient.Properties;
using BeltaZa.Framework.Universal;


namespace BeltaZa.Client.RichClient
{
    public partial class Main : Form
    {
        /// <summary>
        /// URL the main browser loads. Retries and reloads add "&amp;play=0" when they navigate,
        /// without storing that suffix; reloadBrowser rewrites this field in place.
        /// </summary>
        private string startingUrl = string.Empty;
        /// <summary>
        /// True between a mouse-down and a mouse-up on the form. While it is set, mouse moves
        /// reposition the window, which the designer gives no system border.
        /// </summary>
        private bool drag;
        /// <summary>
        /// Offset of the cursor from the form's left edge, taken at mouse-down and held constant
        /// while dragging; mousey does the same for the top edge.
        /// </summary>
        private int mousex;
        private int mousey;
        /// <summary>
        /// Set once the main page loads without an error page, and readable and writable through
        /// LoadedBody.
        /// </summary>
        private bool loadedBody;
        /// <summary>
        /// Counts consecutive failed loads of the main page. It is reset to zero on success and
        /// allows at most ten automatic retries.
        /// </summary>
        private int loadAttempts;
        /// <summary>
        /// Raised only for the length of a call that writes or navigates to a placeholder page. A
        /// completion handler that runs inside that call returns early instead of treating the
        /// placeholder as a real load.
        /// </summary>
        private bool loadMessage;
        /// <summary>
        /// Marks that the session browser was sent to about:blank so it can be removed. Its next
        /// completion disposes it instead of showing it.
        /// </summary>
        private bool sessionBrowserClosing;
        /// <summary>
        /// Becomes true on the main browser's first completion, whether that load succeeded or
        /// produced an error page.
        /// </summary>
        private bool firstLoad;

        /// <summary>
        /// A new one is created on each InitializeSession call and set to null after teardown. Any
        /// user must either check for null or rely on a session being active.
        /// </summary>
        private WebBrowser sessionBrowser;
        /// <summary>
        /// Created on the first successful session load and reused afterwards. It ticks once a
        /// second to poll the session page.
        /// </summary>
        private Timer sessionBrowserTimer;

        /// <summary>
        /// InitializeSession sets exactly one of these three flags. They choose the dialog text on
        /// load errors, what VerifyClose asks and which browser gets focus.
        /// </summary>
        private bool sessionInProgress;
        private bool microInProgress;
        private bool contentInProgress;

        /// <summary>
        /// Set by ReminderUnscheduled and ReminderScheduled, and passed to each break page after it
        /// loads.
        /// </summary>
        private bool isUnscheduled;

        /// <summary>
        /// Starts at construction time, so a resume message with no earlier suspend is measured
        /// from when the form was created.
        /// </summary>
        private DateTime timeWentToSleep = DateTime.Now;
        /// <summary>
        /// Session code from the last InitializeSession call. The code "b" causes the client
        /// application to be spawned with "/L" once its page loads.
        /// </summary>
        private string lastSessionRequest = string.Empty;
        /// <summary>
        /// Full launch URL, including its tick stamp. Retries navigate to this exact string again.
        /// </summary>
        private string lastSessionRequestUrl = string.Empty;

        public bool SessionInProgress
        {
            get { return sessionInProgress; }
        }
        public bool MicroInProgress
        {
            get { return microInProgress; }
        }

        /// <summary>
        /// Writable from outside, so a caller can clear it and wait for the next successful load to
        /// set it again.
        /// </summary>
        public bool LoadedBody
        {
            get { return loadedBody; }
            set { loadedBody = value; }
        }
        public string TitleBarText
        {
            get { return titleBar.Text; }
            set { titleBar.Text = value; }
        }
        public bool FirstLoad
        {
            get { return firstLoad; }
        }

        /// <summary>
        /// The controls are built first because the completion handler has to be attached before
        /// the first navigation can complete.
        /// </summary>
        public Main(string url)
        {
            this.startingUrl = url;
            this.InitializeComponent();
            this.webBrowser.ScriptErrorsSuppressed = false;
            // Script error dialogs stay enabled when either proxy credential is set. They are
            // suppressed only when both the proxy username and password are empty.
            if (GlobalVariables.ProxyUsername == string.Empty &&
                GlobalVariables.ProxyPassword == string.Empty)
            {
                this.webBrowser.ScriptErrorsSuppressed = true;
            }
            this.webBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser_DocumentCompleted);
            // The first load uses the URL unchanged; every retry and reload adds "&play=0".
            webBrowser.Navigate(this.startingUrl);
            // In high-contrast mode the skinned close button becomes a plain system-coloured
            // button labelled "X".
            if (System.Windows.Forms.SystemInformation.HighContrast)
            {
                closeButton.BackColor = SystemColors.Control;
                closeButton.ForeColor = SystemColors.ControlText;
                closeButton.Text = "X";
                closeButton.Height = 20;
            }
        }

        /// <summary>
        /// One-shot retry: it stops its own timer on the first tick, so each failed load schedules
        /// exactly one new navigation.
        /// </summary>
        private void webBrowser_DocumentCompletedReload(object sender, EventArgs e)
        {
            ((Timer)sender).Stop();
            webBrowser.Navigate(this.startingUrl + "&play=0");
        }
        /// <summary>
        /// Handles every completion of the main browser. A page counts as an error by its title or
        /// by "Server Error in" in its text. Errors are retried up to ten times behind a waiting
        /// message; on success the page, tray icon and splash are prepared.
        /// </summary>
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            bool error = false;
            firstLoad = true;
            // A completion raised while a placeholder message is being written is ignored.
            if (loadMessage)
            {
                return;
            }
            if (webBrowser.DocumentTitle == "Internet Explorer cannot display the webpage")
            {
                error = true;
            }
            else if (webBrowser.Document != null && webBrowser.DocumentText.Contains("Server Error in"))
            {
                error = true;
            }
            if (error)
            {
                GlobalVariables.ReminderForm.Trace("Document Load - Error Ocurred at " + DateTime.Now);
                // Counting from zero, attempts 0 through 9 each show the waiting message and
                // schedule a retry, so the traces run from #0 to #9. The error that finds
                // loadAttempts at 10 gives up and shows a manual link instead.
                if (loadAttempts < 10)
                {
                    GlobalVariables.ReminderForm.Trace("Document Load Retry #" + loadAttempts + " - at " + DateTime.Now);

                    loadAttempts += 1;
                    loadMessage = true;
                    // The error page is replaced in place with a fresh document, so the message
                    // appears without another navigation.
                    webBrowser.Document.OpenNew(true);
                    webBrowser.Document.Write("<html><head></head><body><div style='width:250px;height:160px;position:absolute;top:50%;margin-top:-120px;left:50%;margin-left:-125px;z-index:1000;text-align:center;'><p style='font-size:11px;font-family:Tahoma;'>Unable to access BeltaZa, please verify you are connected to the internet. BeltaZa will try again shortly.</p></div></body></html>");
                    loadMessage = false;
                    Timer reloadTimer = new Timer();
                    // The interval is in milliseconds, so 10000 gives a ten-second wait before the
                    // retry.
                    reloadTimer.Interval = 10000;
                    reloadTimer.Tick += new EventHandler(webBrowser_DocumentCompletedReload);
                    reloadTimer.Start();
                    return;
                }
                GlobalVariables.ReminderForm.Trace("Document Load Retry - Gave up at " + DateTime.Now);

                loadMessage = true;
                webBrowser.Document.OpenNew(true);
                // The link targets the starting URL plus "&play=0", which is the same address the
                // automatic retries use.
                webBrowser.Document.Write("<html><head></head><body><div style='width:250px;height:160px;position:absolute;top:50%;margin-top:-120px;left:50%;margin-left:-125px;z-index:1000;text-align:center;'><p style='font-size:11px;font-family:Tahoma;'>Unable to access BeltaZa, please click <a href='" + this.startingUrl + "&play=0'>here</a> to try again.</p></div></body></html>");
                loadMessage = false;
                return;
            }
            GlobalVariables.ReminderForm.Trace("Document Load - Successful at " + DateTime.Now);
            // A success resets the counter, so a later outage gets a new set of ten retries.
            loadAttempts = 0;

            // Shifts the page body inside the browser, which the designer already places at (-5,
            // -18) within its panel.
            webBrowser.Document.Body.ScrollLeft = 100;
            webBrowser.Document.Body.ScrollTop = 200;
            loadedBody = true;

            // The tray icon is shown and the splash closed only after the reminder form reports
            // that its data is loaded.
            if (!GlobalVariables.ReminderForm.LoadedData)
            {
                GlobalVariables.ReminderForm.sysTrayIcon.Visible = false;
            }
            else
            {
                GlobalVariables.ReminderForm.sysTrayIcon.Visible = true;
                GlobalVariables.ReminderForm.CloseSplash();
            }
            if (System.Windows.Forms.SystemInformation.HighContrast)
            {
                SetHighContrast();
            }
            // Starts the client application with no arguments when the startup setting asks for
            // it.
            if (GlobalVariables.ShowBrowserStartup)
            {
                GlobalVariables.ReminderForm.SpawnClientApplication(string.Empty);
            }
            // Passes "major.minor" to the page, so version 2.3.x.y becomes "2.3".
            Version version = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            webBrowser.Document.InvokeScript("webRichClientVersionVersion", new object[] { version.Major + "." + version.Minor });

            MemoryManagement.FlushProcess();
        }
        /// <summary>
        /// Starts a break or content item in a new hidden session browser. The main page must
        /// already be loaded, because three preferences are read from its scripts and converted
        /// with ToString. Code "s" starts a break and "m" a target break. "cs", "ca" and "b" load
        /// content by the info id. Any other code marks content in progress but starts no
        /// navigation.
        /// </summary>
        public void InitializeSession(string session, string info)
        {
            lastSessionRequest = session;
            sessionBrowserClosing = false;

            sessionBrowser = new WebBrowser();
            panMain.Controls.Add(sessionBrowser);
            // Sent to the back so it stays hidden behind the main browser until its page completes
            // and is made visible.
            sessionBrowser.SendToBack();
            sessionBrowser.AllowWebBrowserDrop = false;
            sessionBrowser.IsWebBrowserContextMenuEnabled = false;
            // Uses the same geometry as the main browser so the two overlay exactly.
            sessionBrowser.Location = new Point(-5, -18);
            sessionBrowser.ScrollBarsEnabled = false;
            sessionBrowser.Size = new Size(1024, 691);
            sessionBrowser.WebBrowserShortcutsEnabled = false;
            sessionBrowser.ScriptErrorsSuppressed = false;
            if (GlobalVariables.ProxyUsername == string.Empty &&
                GlobalVariables.ProxyPassword == string.Empty)
            {
                sessionBrowser.ScriptErrorsSuppressed = true;
            }
            sessionBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(sessionBrowser_DocumentCompleted);
            // Each value returned by a script goes into the query string in its string form.
            string tipVoices = webBrowser.Document.InvokeScript("preferenceGetUseTipVoices").ToString();
            string tips = webBrowser.Document.InvokeScript("preferenceGetDisplayTips").ToString();
            string autoAdvance = webBrowser.Document.InvokeScript("preferenceGetAutoAdvance").ToString();
            if (session == "s")
            {
                sessionInProgress = true;
                microInProgress = false;
                contentInProgress = false;
                // The trailing DateTime.Now.Ticks is a bare query part that makes each launch URL
                // different.
                lastSessionRequestUrl = BeltaZa.Client.RichClient.Properties.Settings.Default.ServerPath + "LaunchSession.aspx?type=s&tips=" + tips +
                    "&tipVoices=" + tipVoices + "&autoAdvance=" + autoAdvance + "&" + DateTime.Now.Ticks;
                sessionBrowser.Navigate(lastSessionRequestUrl);
                // Only the two break codes change the title bar when they start; content leaves it
                // as it is.
                TitleBarText = Resources.MainForm_Title_BreakInProgress;

            }
            else if (session == "m")
            {
                sessionInProgress = false;
                microInProgress = true;
                contentInProgress = false;
                lastSessionRequestUrl = BeltaZa.Client.RichClient.Properties.Settings.Default.ServerPath + "LaunchSession.aspx?type=m&tips=" + tips +
                    "&tipVoices=" + tipVoices + "&autoAdvance=" + autoAdvance + "&" + DateTime.Now.Ticks;
                sessionBrowser.Navigate(lastSessionRequestUrl);
                TitleBarText = Resources.MainForm_Title_TargetBreakInProgress;
            }
            else
            {
                sessionInProgress = false;
                microInProgress = false;
                contentInProgress = true;
                // The content codes differ only in their flags: "cs" sets stretch=true, "ca" sets
                // both flags false and "b" sets bullet=true.
                if (session == "cs")
                {
                    lastSessionRequestUrl = BeltaZa.Client.RichClient.Properties.Settings.Default.ServerPath + "LaunchContent.aspx?id=" + info + "&tips=" + tips +
                        "&tipVoices=" + tipVoices + "&stretch=true&bullet=false&" + DateTime.Now.Ticks;
                    sessionBrowser.Navigate(lastSessionRequestUrl);
                }
                else if (session == "ca")
                {
                    lastSessionRequestUrl = BeltaZa.Client.RichClient.Properties.Settings.Default.ServerPath + "LaunchContent.aspx?id=" + info + "&tips=" + tips +
                        "&tipVoices=" + tipVoices + "&stretch=false&bullet=false&" + DateTime.Now.Ticks;
                    sessionBrowser.Navigate(lastSessionRequestUrl);
                }
                else if (session == "b")
                {
                    lastSessionRequestUrl = BeltaZa.Client.RichClient.Properties.Settings.Default.ServerPath + "LaunchContent.aspx?id=" + info + "&tips=" + tips +
                        "&tipVoices=" + tipVoices + "&stretch=false&bullet=true&" + DateTime.Now.Ticks;
                    sessionBrowser.Navigate(lastSessionRequestUrl);
                }
            }
        }
        /// <summary>
        /// One-shot retry for the session page. It navigates to the stored URL again, keeping the
        /// original tick stamp.
        /// </summary>
        private void sessionBrowser_DocumentCompletedReload(object sender, EventArgs e)
        {
            ((Timer)sender).Stop();

            GlobalVariables.ReminderForm.Trace("Document Session Reload - Ocurred at " + DateTime.Now);
            GlobalVariables.ReminderForm.Trace("Document Session Reload " + lastSessionRequestUrl);
            sessionBrowser.Navigate(lastSessionRequestUrl);
        }
        /// <summary>
        /// Handles every completion of the session browser. It finishes a pending teardown, offers
        /// Retry or Cancel on an error page, or reveals the loaded page and starts the notification
        /// poll.
        /// </summary>
        private void sessionBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (loadMessage)
            {
                return;
            }
            // The about:blank load requested by an abandon or complete call arrives here. The
            // browser is disposed, memory is flushed, the field is cleared and the default title
            // comes back.
            if (sessionBrowserClosing)
            {
                sessionBrowserClosing = false;
                sessionBrowser.Dispose();
                MemoryManagement.Flush();
                MemoryManagement.FlushProcess();
                sessionBrowser = null;
                this.TitleBarText = Resources.MainForm_Title_Default;
                return;
            }
            bool error = false;
            // Unlike the main browser's check, "Navigation Canceled" also counts as an error here.
            if (sessionBrowser.DocumentTitle == "Internet Explorer cannot display the webpage" |
                sessionBrowser.DocumentTitle == "Navigation Canceled")
            {
                error = true;
            }
            else if (sessionBrowser.Document != null && sessionBrowser.DocumentText.Contains("Server Error in"))
            {
                error = true;
                GlobalVariables.ReminderForm.Trace("Document Session Load Error - Ocurred at " + DateTime.Now);
            }
            if (error)
            {
                // The flag covers only the Navigate call itself.
                loadMessage = true;
                sessionBrowser.Navigate("about:blank");
                loadMessage = false;

                string title = string.Empty;
                string message = string.Empty;
                // The checks run in order and each one overrides the last, so the session text
                // wins over the micro text. If no flag is set, both strings stay empty.
                if (contentInProgress)
                {
                    title = Resources.MainForm_Title_Content;
                    message = Resources.MainForm_Title_ContentLoadError;
                }
                if (microInProgress)
                {
                    title = Resources.MainForm_Title_TargetBreak;
                    message = Resources.MainForm_Title_TargetBreakLoadError;
                }
                if (sessionInProgress)
                {
                    title = Resources.MainForm_Title_Break;
                    message = Resources.MainForm_Title_BreakLoadError;
                }
                // Stays true while the modal dialog is open and is cleared on both the Cancel path
                // and the Retry path.
                GlobalVariables.ErrorBoxDisplayed = true;
                BeltaZaMessageBox alert = new BeltaZaMessageBox(title, message, BeltaZaMessageBox.Status.info, MessageBoxButtons.RetryCancel);
                alert.TopMost = true;
                alert.ShowDialog();
                // Cancel abandons whatever is running and hides the window. Any other result falls
                // through to a half-second timer that navigates again.
                if (alert.DialogResult == DialogResult.Cancel)
                {
                    if (contentInProgress)
                    {
                        AbandonContent();
                    }
                    else
                    {
                        AbandonBreak();
                    }
                    this.CloseWindow();
                    GlobalVariables.ErrorBoxDisplayed = false;
                    return;
                }
                Timer retryTimer = new Timer();
                retryTimer.Interval = 500;
                retryTimer.Tick += new EventHandler(sessionBrowser_DocumentCompletedReload);
                GlobalVariables.ErrorBoxDisplayed = false;
                retryTimer.Start();
                return;
            }
            ((WebBrowser)sender).Visible = true;
            ((WebBrowser)sender).Focus();
            webBrowser.Visible = false;
            // The timer is built once and only restarted for later sessions. Before any session
            // page has loaded, the field is still null.
            if (sessionBrowserTimer == null)
            {
                sessionBrowserTimer = new Timer();
                sessionBrowserTimer.Interval = 1000;
                sessionBrowserTimer.Tick += new System.EventHandler(sessionBrowserTimer_Tick);
            }
            sessionBrowserTimer.Start();
            // Only break pages, not content pages, are told whether the reminder was scheduled.
            if (sessionInProgress || microInProgress)
            {
                if (isUnscheduled)
                {
                    sessionBrowser.Document.InvokeScript("responseFlagUnscheduled");
                }
                else
                {
                    sessionBrowser.Document.InvokeScript("responseFlagScheduled");
                }
            }

            if (lastSessionRequest == "b")
            {
                GlobalVariables.ReminderForm.SpawnClientApplication("/L");
            }
        }
        /// <summary>
        /// Acts on each notification by the part before '='. For "abandonSession" and
        /// "contentSwapTab", the part after '=' is a tab name and must be present. Unknown names
        /// are ignored.
        /// </summary>
        private void sessionBrowserTimer_Tick(object sender, EventArgs e)
        {
            // Goes through GlobalVariables.MainForm to reach the private overload for the session
            // browser. Once that browser is null or disposed, the result is null and the tick does
            // nothing.
            List<string> webClientNotifications = GlobalVariables.MainForm.RetrieveWebClientNotifications(sessionBrowser);

            if (webClientNotifications != null)
            {
                foreach (string webClientNotification in webClientNotifications)
                {
                    switch (webClientNotification.Split('=')[0])
                    {
                        case "sessioncomplete":
                            GlobalVariables.ReminderForm.Trace("WebNotification - SessionComplete");
                            // A failure while reporting completion to the reminder form is
                            // swallowed, so the session page is still closed.
                            try
                            {
                                GlobalVariables.ReminderForm.ExecuteSession_Complete();
                            }
                            catch
                            {
                            }
                            CompleteSession();
                            break;
                        case "microcomplete":
                            GlobalVariables.ReminderForm.Trace("WebNotification - MicroComplete");
                            GlobalVariables.ReminderForm.ExecuteMicropause_Complete();
                            // The window is hidden before the micro page is closed, and
                            // CompleteMicro then starts the teardown.
                            CloseWindow();
                            CompleteMicro();
                            break;
                        case "abandonSession":
                            GlobalVariables.ReminderForm.Trace("WebNotification - Abandon Session/Micro");
                            AbandonSessionMicro(webClientNotification.Split('=')[1]);
                            break;
                        case "contentreturn":
                            GlobalVariables.MainForm.AbandonContent();
                            break;
                        case "contentSwapTab":
                            GlobalVariables.MainForm.AbandonContent();
                            webBrowser.Document.InvokeScript("tabsMenu_Set", new object[] { webClientNotification.Split('=')[1] });
                            break;
                        case "closewindow":
                            CloseWindow();
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Ends a break when the page asks to abandon it. It reports completion of whichever kind
        /// was active, clears both flags, shows the main page and tells it which tab to open, then
        /// starts the two-step teardown.
        /// </summary>
        public void AbandonSessionMicro(string switchToTabName)
        {
            if (sessionInProgress)
            {
                GlobalVariables.ReminderForm.ExecuteSession_Complete();
            }
            if (microInProgress)
            {
                GlobalVariables.ReminderForm.ExecuteMicropause_Complete();
            }
            microInProgress = false;
            sessionInProgress = false;
            if (sessionBrowserTimer != null)
            {
                sessionBrowserTimer.Stop();
            }
            if (webBrowser != null)
            {
                webBrowser.Visible = true;
                webBrowser.Document.InvokeScript("webRichClientAbandonSessionMicro", new object[] { switchToTabName });
            }
            // Set even when there is no session browser; the next InitializeSession call clears
            // it.
            sessionBrowserClosing = true;
            if (sessionBrowser != null)
            {
                sessionBrowser.Visible = false;
                sessionBrowser.Navigate("about:blank");
            }
        }
        /// <summary>
        /// Requires the timer and the session browser to exist, which holds when the tick handler
        /// calls it. It tells the main page the session finished and should be saved, then starts
        /// the teardown.
        /// </summary>
        public void CompleteSession()
        {
            sessionInProgress = false;
            sessionBrowserTimer.Stop();
            sessionBrowser.Visible = false;
            webBrowser.Visible = true;
            webBrowser.Document.InvokeScript("webClientCompleteSession");
            webBrowser.Document.InvokeScript("responseSaveSessionComplete");
            sessionBrowserClosing = true;
            sessionBrowser.Navigate("about:blank");
        }
        /// <summary>
        /// Works like CompleteSession for a micro break, and refreshes the main page's micro view
        /// with "complete".
        /// </summary>
        public void CompleteMicro()
        {
            microInProgress = false;
            sessionBrowserTimer.Stop();
            sessionBrowser.Visible = false;
            webBrowser.Visible = true;
            webBrowser.Document.InvokeScript("webClientCompleteMicro");
            webBrowser.Document.InvokeScript("microRefresh", new object[] { "complete" });
            sessionBrowserClosing = true;
            sessionBrowser.Navigate("about:blank");

        }
        /// <summary>
        /// Toggles play or pause of the stretch in the session page. It does nothing outside a
        /// break, and any script failure is swallowed.
        /// </summary>
        public void StartStretch()
        {
            if (sessionInProgress || microInProgress)
            {
                if (sessionBrowser != null && sessionBrowser.Document != null)
                {
                    try
                    {
                        sessionBrowser.Document.InvokeScript("startSession_PlayPauseStretch");
                    }
                    catch
                    {
                    }
                }
            }
        }
        public void CloseAdviceTip()
        {
            webBrowser.Document.InvokeScript("returnButtonClicked");
        }

        public bool TabSessionActivated()
        {
            return this.sessionInProgress;
        }
        public bool TabMicroActivated()
        {
            return this.microInProgress;
        }
        /// <summary>
        /// This is the only tab setter that checks for a loaded document; the others assume one
        /// exists.
        /// </summary>
        public void SetTabHome()
        {
            if (webBrowser != null && webBrowser.Document != null)
            {
                webBrowser.Document.InvokeScript("tabsMenu_SetHome");
            }
        }
        public void SetTabHomeDirect()
        {
            webBrowser.Document.InvokeScript("tabsMenu_SetHomeDirect");
        }
        public void SetTabHomeNoPlay()
        {
            webBrowser.Document.InvokeScript("tabsMenu_SetHome_NoPlay");
        }
        public void SetTabOptions()
        {
            webBrowser.Document.InvokeScript("tabsMenu_SetOptions");
        }
        public void SetTabOptionsBullets()
        {
            webBrowser.Document.InvokeScript("tabsMenu_SetOptionsBullets");
        }
        public void SetTabOptionsSessions()
        {
            webBrowser.Document.InvokeScript("tabsMenu_SetOptionsSession");
        }
        public void SetTabOptionsMicro()
        {
            webBrowser.Document.InvokeScript("tabsMenu_SetOptionsMicro");
        }
        public void SetPreferencesSessionsEnabled(bool enabled)
        {
            this.webBrowser.Document.InvokeScript("preferenceSetSessionsEnabled", new object[] { enabled });
        }
        public void SetPreferencesMicroEnabled(bool enabled)
        {
            this.webBrowser.Document.InvokeScript("preferenceSetMicroEnabled", new object[] { enabled });
        }
        public void SetPreferencesBulletsEnabled(bool enabled)
        {
            this.webBrowser.Document.InvokeScript("preferenceSetBulletsEnabled", new object[] { enabled });
        }
        public void SetPreferencesTonesEnabled(bool enabled)
        {
            this.webBrowser.Document.InvokeScript("preferenceSetTonesEnabled", new object[] { enabled });
        }
        
        public void SetHighContrast()
        {
            webBrowser.Document.InvokeScript("webClientSetHighContrast");
        }
        /// <summary>
        /// Asks the main page to start a bullet. On failure it traces which object was null instead
        /// of rethrowing.
        /// </summary>
        public void InitializeBullet()
        {
            try
            {
                webBrowser.Document.InvokeScript("webRichClientBulletBreak");
            }
            catch
            {
                GlobalVariables.ReminderForm.Trace("Initialize Bullet Exception");
                if (webBrowser == null)
                {
                    GlobalVariables.ReminderForm.Trace("web browser control is null");
                }
                else if (webBrowser.Document == null)
                {
                    GlobalVariables.ReminderForm.Trace("web browser's document is null");
                }
                else
                {
                    GlobalVariables.ReminderForm.Trace("web browser and document exist. Unknown null object.");
                }
            }
        }
        /// <summary>
        /// Any failure, including a null script result whose ToString throws, returns an empty
        /// string.
        /// </summary>
        public string RetrieveBullet()
        {
            try
            {
                return webBrowser.Document.InvokeScript("webRichClientBulletBreakRetrieve").ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Ends a break from the native side, that is, the error dialog or the close confirmation.
        /// It clears both flags, stops polling, shows the main page and starts the teardown. Unlike
        /// AbandonSessionMicro it reports nothing to the reminder form; VerifyClose does that
        /// itself after calling it.
        /// </summary>
        public void AbandonBreak()
        {
            sessionInProgress = false;
            microInProgress = false;
            if (sessionBrowserTimer != null)
            {
                sessionBrowserTimer.Stop();
            }
            if (webBrowser != null)
            {
                webBrowser.Visible = true;
                webBrowser.Document.InvokeScript("webClientCloseSession");
            }
            sessionBrowserClosing = true;
            if (sessionBrowser != null)
            {
                sessionBrowser.Visible = false;
                sessionBrowser.Navigate("about:blank");
            }
        }

        /// <summary>
        /// Only asks the main page to abandon; the flags and the browsers are left untouched.
        /// </summary>
        public void AbandonSession()
        {
            webBrowser.Document.InvokeScript("sessionStateAbandon");
        }
        /// <summary>
        /// Requires the session browser to exist; its timer exists only once a content page has
        /// loaded.
        /// </summary>
        public void AbandonContent()
        {
            contentInProgress = false;
            if (sessionBrowserTimer != null)
            {
                sessionBrowserTimer.Stop();
            }
            sessionBrowser.Visible = false;
            webBrowser.Visible = true;
            sessionBrowserClosing = true;
            sessionBrowser.Navigate("about:blank");
        }

        /// <summary>
        /// Opens the library tab at a bullet's entry, but only when no break is running. Any
        /// content in progress is closed first.
        /// </summary>
        public void ExpandBullet(int identifier)
        {
            if (!sessionInProgress && !microInProgress)
            {
                if (contentInProgress)
                {
                    AbandonContent();
                }
                GlobalVariables.MainForm.TitleBarText = Resources.MainForm_Title_Advice;

                webBrowser.Document.InvokeScript("tabsMenu_SetLibrary");
                webBrowser.Document.InvokeScript("contentLibraryInitializeFromBullet", new object[] { identifier });
            }
        }

        /// <summary>
        /// Stores the flag for later break pages and passes it to the main page right away.
        /// </summary>
        public void ReminderUnscheduled()
        {
            isUnscheduled = true;
            webBrowser.Document.InvokeScript("responseFlagUnscheduled");
        }
        public void ReminderScheduled()
        {
            isUnscheduled = false;
            webBrowser.Document.InvokeScript("responseFlagScheduled");
        }
        /// <summary>
        /// Failures are swallowed, so a call made before the page loads has no effect.
        /// </summary>
        public void ReminderInitialize(int reminder)
        {
            try
            {
                webBrowser.Document.InvokeScript("webRichClientReminder", new object[] { reminder });
            }
            catch
            {
            }
        }
        public string ReminderRetrieve()
        {
            try
            {
                return webBrowser.Document.InvokeScript("webRichClientReminderRetrieve").ToString();
            }
            catch
            {
                return string.Empty;
            }
        }
        public void ReminderApply(string action, string title, string text, string image, string animation, bool play)
        {
            webBrowser.Document.InvokeScript("webRichClientApplyReminder", new object[] { action, title, text, image, animation, play });
        }
        public void ReminderAdjustAction(string action)
        {
            webBrowser.Document.InvokeScript("webRichClientAdjustReminderAction", new object[] { action });
        }
        public void ReminderPlay()
        {
            if (webBrowser.Document != null)
            {
                webBrowser.Document.InvokeScript("webRichClientPlayReminder");
            }
        }

        /// <summary>
        /// Public form of the poll, for the main browser.
        /// </summary>
        public List<string> RetrieveWebClientNotifications()
        {
            return RetrieveWebClientNotifications(webBrowser);
        }
        /// <summary>
        /// Returns null for a null or disposed browser, a missing document, a null script result or
        /// an empty string. Otherwise it splits on '|', so "sessioncomplete|closewindow" gives two
        /// entries; empty entries between doubled separators are kept.
        /// </summary>
        private List<string> RetrieveWebClientNotifications(WebBrowser webBrowserCheck)
        {
            if (webBrowserCheck != null)
            {
                if (!webBrowserCheck.IsDisposed)
                {
                    if (webBrowserCheck.Document != null)
                    {
                        string notifications = string.Empty;
                        object scriptResult = webBrowserCheck.Document.InvokeScript("webRichClientRetrieveNotifications");
                        if (scriptResult != null)
                        {
                            notifications = scriptResult.ToString();
                        }
                        if (notifications == string.Empty)
                        {
                            return null;
                        }
                        return new List<string>(notifications.Split('|'));
                    }
                    return null;
                }
                return null;
            }
            return null;
        }
        public void RefreshComputerUsage()
        {
            try
            {
                if (webBrowser.Document != null)
                {
                    webBrowser.Document.InvokeScript("progressRefreshComputerStatistics");
                }
            }
            catch
            {
            }
        }
        public void RefreshMessages()
        {
            webBrowser.Document.InvokeScript("setupLiveUpdateRefresh");
        }

        /// <summary>
        /// Stores the cursor's offset from the window's corner. With Left at 100 and the cursor at
        /// X 130, mousex becomes 30.
        /// </summary>
        private void Main_MouseDown(object sender, MouseEventArgs e)
        {
            this.drag = true;
            this.mousex = Cursor.Position.X - this.Left;
            this.mousey = Cursor.Position.Y - this.Top;
        }
        /// <summary>
        /// Keeps that offset: moving the cursor to X 200 sets Left to 170.
        /// </summary>
        private void Main_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.drag)
            {
                this.Top = Cursor.Position.Y - this.mousey;
                this.Left = Cursor.Position.X - this.mousex;
            }
        }
        private void Main_MouseUp(object sender, MouseEventArgs e)
        {
            this.drag = false;
        }

        /// <summary>
        /// Decides whether the window may hide. With nothing running it returns true, and content
        /// is abandoned silently before returning true. A break asks Yes or No: Yes abandons it,
        /// reports completion and returns true; No returns false and leaves the break running.
        /// </summary>
        private bool VerifyClose()
        {
            if (!sessionInProgress && !microInProgress && !contentInProgress)
            {
                return true;
            }
            if (contentInProgress)
            {
                AbandonContent();
                return true;
            }
            if (sessionInProgress)
            {
                BeltaZaMessageBox alert = new BeltaZaMessageBox(
                    Resources.Main_AbandonSessionTitle,
                    Resources.Main_AbandonSession,
                    BeltaZaMessageBox.Status.info,
                    MessageBoxButtons.YesNo);
                if (alert.ShowDialog() == DialogResult.Yes)
                {
                    AbandonBreak();
                    GlobalVariables.ReminderForm.ExecuteSession_Complete();
                    return true;
                }
                return false;
            }
            else
            {
                BeltaZaMessageBox alert = new BeltaZaMessageBox(
                    Resources.Main_AbandonMicroTitle,
                    Resources.Main_AbandonMicro,
                    BeltaZaMessageBox.Status.info,
                    MessageBoxButtons.YesNo);
                if (alert.ShowDialog() == DialogResult.Yes)
                {
                    AbandonBreak();
                    GlobalVariables.ReminderForm.ExecuteMicropause_Complete();
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Hides the window instead of closing it, returns the main page to the home tab without
        /// playing, and re-enables reminder monitoring. Without a document the first script call
        /// throws, and the catch repeats the close once the page completes.
        /// </summary>
        public void CloseWindow()
        {
            try
            {
                this.webBrowser.Document.InvokeScript("stopHomeAnimation");
                GlobalVariables.MainForm.Visible = false;
                GlobalVariables.MainForm.SetTabHomeNoPlay();
                GlobalVariables.MainFormRunning = false;
                GlobalVariables.ReminderForm.EnableMonitoring();
            }
            catch (System.NullReferenceException)
            {
                // The page has not loaded yet: close once it has, without holding up the UI
                // thread that loads it.
                WebBrowserDocumentCompletedEventHandler closeOnLoad = null;
                closeOnLoad = (sender, e) =>
                {
                    // Unsubscribes first, so the handler runs for one completion only, even if the
                    // repeated close throws again and subscribes a new one.
                    this.webBrowser.DocumentCompleted -= closeOnLoad;
                    this.CloseWindow();
                };
                this.webBrowser.DocumentCompleted += closeOnLoad;
            }

        }
        /// <summary>
        /// A user close is always cancelled because the form stays alive while hidden, whatever
        /// VerifyClose decides. Any other close reason goes ahead.
        /// </summary>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                if (VerifyClose())
                {
                    this.CloseWindow();
                }
                e.Cancel = true;
            }
        }
        /// <summary>
        /// Runs the same check as a user close, but has no event to cancel.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            if (VerifyClose())
            {
                this.CloseWindow();
            }
        }
        private void closeButton_MouseEnter(object sender, EventArgs e)
        {
            this.closeButton.BackgroundImage = Resources.Frame_Close_Selected;
        }
        private void closeButton_MouseLeave(object sender, EventArgs e)
        {
            this.closeButton.BackgroundImage = Resources.Frame_Close;
        }
        private void minimizeButton_MouseEnter(object sender, EventArgs e)
        {
            this.minimizeButton.BackgroundImage = Resources.Frame_Minimize_Selected;
        }
        private void minimizeButton_MouseLeave(object sender, EventArgs e)
        {
            this.minimizeButton.BackgroundImage = Resources.Frame_Minimize;
        }
        private void minimizeButton_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Minimized;            
        }

        /// <summary>
        /// Resets the client to its start page. It drops any running session with errors swallowed,
        /// rewrites startingUrl, navigates with "&amp;play=0", then resets the reminder trigger and
        /// the last reminder.
        /// </summary>
        public void reloadBrowser()
        {
            sessionInProgress = false;
            microInProgress = false;
            contentInProgress = false;
            if (sessionBrowser != null)
            {
                try
                {
                    // Needs the timer, which exists only after a session page has loaded; the
                    // surrounding catch absorbs the case where it is null.
                    sessionBrowserTimer.Stop();
                    sessionBrowser.Visible = false;
                    webBrowser.Visible = true;
                    sessionBrowserClosing = true;
                    sessionBrowser.Navigate("about:blank");
                }
                catch
                {
                }
            }
            // Rebuilds startingUrl part by part. When the setup wizard setting is off, every 'w'
            // is removed from the part containing "options=", so "id=5&options=aw" becomes
            // "id=5&options=a". The result is stored, so later reloads start from the rewritten
            // URL.
            string[] startingUrls = startingUrl.Split('&');
            startingUrl = string.Empty;
            for (int loop = 0; loop < startingUrls.Length; loop ++)
            {
                if (loop > 0)
                {
                    startingUrl += "&";
                } 
                if (startingUrls[loop].Contains("options="))
                {
                    if (!Settings.Default.Program_SetupWizard)
                    {
                        startingUrl += startingUrls[loop].Replace("w", string.Empty);
                    }
                    else
                    {
                        startingUrl += startingUrls[loop];
                    }
                }
                else
                {
                    startingUrl += startingUrls[loop];
                }
            }
            GlobalVariables.ReminderForm.Trace("Navigating to (Reload) - " + this.startingUrl + "&play=0");
            webBrowser.Navigate(this.startingUrl + "&play=0");
            GlobalVariables.ReminderForm.ReinitializeTriggerMechanism();
            GlobalVariables.ReminderForm.ResetLastReminder();
        }
       
        /// <summary>
        /// Message 536 is the power broadcast, as its trace says. A resume more than ten minutes
        /// after the last recorded suspend reloads the whole client: 15 minutes reloads, while 5
        /// minutes only writes a trace.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 536)
            {
                GlobalVariables.ReminderForm.Trace("PowerBroadCast Msg - Param: " + m.WParam.ToInt32() + " at " + DateTime.Now);
                if (m.WParam.ToInt32() == 18) // PBT_APMRESUMESUSPEND
                {
                    TimeSpan span = DateTime.Now - timeWentToSleep;
                    if (span.TotalMinutes > 10)
                    {
                        reloadBrowser();
                        GlobalVariables.ReminderForm.Trace("Power - Restored (Reloaded) at " + DateTime.Now);
                    }
                    else
                    {
                        GlobalVariables.ReminderForm.Trace("Power - Restored at" + DateTime.Now);
                    }
                }
                if (m.WParam.ToInt32() == 4) // PBT_APMSUSPEND
                {
                   GlobalVariables.ReminderForm.Trace("Power - Suspended at" + DateTime.Now);
                    // Only the suspend notice updates the timestamp that the resume check compares
                    // against.
                    timeWentToSleep = DateTime.Now;
                }
            }
            if (m.Msg == 0x1C) // WM_ACTIVATEAPP
            {
                
                    // A wParam of 0 means the application lost activation. The stretch animation
                    // is then paused in the session page if one exists, otherwise in the main
                    // page.
                    if (m.WParam.ToInt32() == 0x0)
                    {
                        GlobalVariables.MainFormFocused = false;


                        if (sessionBrowser != null && sessionBrowser.Document != null)
                        {
                            sessionBrowser.Document.InvokeScript("animationPlayerPause", new object[] { "SessionStretchExerciseRendererPlayer" });

                        }
                        else if (webBrowser != null && webBrowser.Document != null)
                        {
                            webBrowser.Document.InvokeScript("animationPlayerPause", new object[] { "SessionStretchExerciseRendererPlayer" });

                        }

                    }
                    else {
                        GlobalVariables.MainFormFocused = true;
                }
                
            }

            // Every message, handled here or not, still goes to the base handler.
            base.WndProc(ref m);
        }
        /// <summary>
        /// KeyPreview is on, so the form sees Ctrl+F5 before its controls do and marks it handled.
        /// </summary>
        private void Main_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.F5)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Gives focus to the browser in front: the session browser while anything runs and it
        /// exists, otherwise the main browser.
        /// </summary>
        private void Main_Activated(object sender, EventArgs e)
        {
            if ((sessionInProgress || microInProgress || contentInProgress) &&
                sessionBrowser != null)
            {
                sessionBrowser.Focus();

            }
            else
            {
                webBrowser.Focus();
            }
        }
    }
}
