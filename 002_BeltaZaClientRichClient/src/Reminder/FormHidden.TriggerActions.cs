/*
 * Timer handlers and trigger logic for a hidden form that decides when to show session,
 * micropause, bulletbreak, reminder and message notifications, and that uploads cached computer
 * usage. ExecuteTriggerAction is the central gate: it checks enable flags and whether the main
 * form is open, drops expired rows from the triggerHistory table, and blocks an action while a
 * live row has an equal or lower Priority value. Allowed actions go to the Execute* methods, which
 * set shared state (lastAction, reminder counts, GlobalVariables due flags) and start a 100 ms
 * timer to fetch content. The matching *_Show methods then play tones, set the tray icon, record
 * priority-0 reminder rows and push merged text to the main form. Monitoring is suspended around
 * the cache and usage timers and re-enabled at the end of each tick.
 */
using BeltaZa.Client.RichClient.RichClientRef;
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using BeltaZa.Framework.Universal.Enums;
using System.Windows.Forms;

using Properties = BeltaZa.Client.RichClient.Properties;
using TriggerActionExecutedRow = BeltaZa.Client.RichClient.reminder.dsTrigger.TriggerActionExecutedRow;
using SystemLogLevel = BeltaZa.Framework.Universal.Enums.Enums.SystemLogLevel;
using TriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction;
using FlashSystemTrayIcon = BeltaZa.Framework.Universal.Enums.Enums.FlashSystemTrayIcon;

namespace BeltaZa.Client.RichClient.Reminder
{
    public partial class FormHidden : Form
    {
        /// <summary>
        /// Polls until the main form reports FirstLoad, then enables monitoring and stops the
        /// sending timer, so monitoring is switched on once; ticks before that point do nothing.
        /// </summary>
        void InitializeTriggerMechanism_Tick(object sender, EventArgs e)
        {           
            if (GlobalVariables.MainForm.FirstLoad)
            {
                EnableMonitoring();
                ((Timer)sender).Stop();
            }
        }

        /// <summary>
        /// Each tick re-raises "reminder" through the normal gate with collision checks on.
        /// ExecuteTriggerAction lets "reminder" skip priority blocking, but it still requires
        /// session control (setting or tray toggle) to be enabled and the main form to be closed.
        /// </summary>
        void sessionReminderTimer_Tick(object sender, EventArgs e)
        {
            ExecuteTriggerAction("reminder", false);
        }

        void cacheUpdateTimer_Tick(object sender, EventArgs e)
        {
            // Monitoring is suspended and the timer stopped for the whole tick so that slow server
            // calls cannot overlap a following tick; both are resumed at the end of the handler.
            SuspendMonitoring();

            // Set only by the first loop, when at least one in-memory usage record reached the
            // server; entries replayed from the settings string do not set it. It decides whether
            // the main form's usage view is refreshed.
            bool saveDone = false;

            cacheUpdateTimer.Stop();

            Trace("CacheUpdate");

            //Push saved cache when server available
            foreach (ComputerUsageWrapper cu in DataAccess.ComputerUsage)
            {
                // Only records flagged new or updated are sent. The first exception ends the loop,
                // so the remaining records stay flagged and are retried on the next tick instead
                // of each being sent to a server that just failed.
                if (cu.IsNew || cu.IsUpdate)
                {
                    try
                    {
                        Services.SaveComputerUsage(cu);
                        saveDone = true;
                    }
                    catch
                    {
                        break;
                    }
                }
            }

            // Second source of unsent usage: the CachedUsage setting holds entries separated by
            // '|', each with seven '#'-separated fields in the order key usage, mouse usage, key
            // errors, mouse events, activity period count, start date, end date.
            if (!string.IsNullOrEmpty(Properties.Settings.Default.CachedUsage))
            {
                string[] cachedEntries = Properties.Settings.Default.CachedUsage.Split(new char[] { '|' });

                List<string> cacheSaveFail = new List<string>();
                ComputerUsageWrapper newCU;
                foreach(string entry in cachedEntries)
                {
                    newCU = new ComputerUsageWrapper();
                    newCU.IsNew = true;
                    // Every replayed entry is attributed to the current DataAccess.PatientId,
                    // whatever patient was active when it was cached.
                    newCU.PatientId = DataAccess.PatientId;
                    string[] fields = entry.Split(new char[] { '#' });
                    newCU.KeyUsage = Convert.ToInt32(fields[0]);
                    newCU.MouseUsage = Convert.ToInt32(fields[1]);
                    newCU.KeyUsageErrors = Convert.ToInt32(fields[2]);
                    newCU.MouseUsageEvents = Convert.ToInt32(fields[3]);
                    // The period count is stored as a time offset from SqlDateTime.MinValue:
                    // fields[4] = "3" with continuousActivityLength 20 gives MinValue plus 60
                    // minutes.
                    newCU.ComputerUsage = SqlDateTime.MinValue.Value.AddMinutes(Convert.ToInt32(fields[4]) * this.continuousActivityLength);
                    newCU.StartDate = DateTime.Parse(fields[5]);
                    newCU.EndDate = DateTime.Parse(fields[6]);

                    // Unlike the first loop, a failed entry does not stop the rest; each failure
                    // is kept so that only unsent entries remain cached.
                    try
                    {
                        Services.SaveComputerUsage(newCU);
                    }
                    catch
                    {
                        cacheSaveFail.Add(entry);
                    }
                }

                // Only the failed entries are written back, rejoined with '|'. With three cached
                // entries where just the second fails, the setting afterwards holds only that
                // entry; with no failures it becomes empty.
                if (cacheSaveFail.Count > 0)
                {
                    Properties.Settings.Default.CachedUsage = string.Join("|", cacheSaveFail.ToArray());
                }
                else
                {
                    Properties.Settings.Default.CachedUsage = string.Empty;
                }
                // Persisting the setting keeps the remaining entries across an application
                // restart.
                Properties.Settings.Default.Save();               
            }
 
            // The main form's usage display is refreshed only when the first loop sent at least
            // one record.
            if (saveDone)
            {
                Trace("CacheUpdate - Usage Saved");
                GlobalVariables.MainForm.RefreshComputerUsage();
            }

            //Retrieve latest message contents
            try
            {
                // Errors from requesting messages are swallowed so that the timer restart and
                // re-enabling of monitoring below still run.
                Services.LoadNewMessagesAsync(DataAccess.LiveUpdates);
            }
            catch
            {
            }

            cacheUpdateTimer.Start();
            EnableMonitoring(); //no mouse + key count if not sent
        }

        /// <summary>
        /// Handles a ProfileClientWrapper carrying live updates. When it holds any, they replace
        /// DataAccess's copy and a full message notification runs; otherwise the stored list is
        /// replaced with an empty array rather than left as it was.
        /// </summary>
        void cacheUpdateTimer_TickMessages(ProfileClientWrapper wrapper)
        {
            if (wrapper.LiveUpdates != null && wrapper.LiveUpdates.Length > 0)
            {
                DataAccess.ReinitializeLiveUpdates(wrapper);

                // Clearing messageNoCollision before ExecuteMessageRead makes that call add a
                // "message" row to the trigger history.
                messageNoCollision = false;
                ExecuteMessageRead(false);
                GlobalVariables.MainForm.RefreshMessages();
            }
            else
            {
                DataAccess.LiveUpdates = new List<LiveUpdateWrapper>().ToArray();
                //Store Live Updates locally even if none, user will not be prompted by splash/abbr.
            }
        }

        /// <summary>
        /// Records mouse and key usage on each tick, with monitoring suspended while it runs.
        /// </summary>
        void patientCacheSaveTimer_Tick(object sender, EventArgs e)
        {
            SuspendMonitoring();
            Trace("CacheSave");

            // In verbose mode usage is logged only when the current time matches an entry of
            // patientCacheVerboseLoggingTimes. The matched entry is remembered, so a slot that
            // still matches on a later tick is not logged twice; any other reporting level logs on
            // every tick.
            if (DataAccess.System_ComputerUsageReporting == SystemLogLevel.Verbose)
            {
                string verboseSchedule = IsCurrentTimeInScheduleMatch(patientCacheVerboseLoggingTimes);
                if (verboseSchedule != string.Empty && verboseSchedule != patientCacheVerboseLoggingLastTime)
                {
                    patientCacheVerboseLoggingLastTime = verboseSchedule;
                    RegisterMouseKeyUsageVerbose(patientCacheVerboseLoggingLastTime);
                }
            }
            else
            {
                RegisterMouseKeyUsage();
            }

            EnableMonitoring(); //no mouse + key count if not sent
        }

        /// <summary>
        /// Runs an action directly, without the enable flags and priority collision test of
        /// ExecuteTriggerAction. It does nothing while content downloads, and while the setup
        /// wizard setting is on it launches the basic client instead of any action.
        /// </summary>
        void ExecuteTriggerActionManual(string actionName)
        {
            if (DownloadingContent)
            {
                return;
            }

            if (BeltaZa.Client.RichClient.Properties.Settings.Default.Program_SetupWizard)
            {
                SpawnClientApplicationBasic();
                return;
            }

            bool allow = false;
            // "session", "micropause" and "bulletbreak" are allowed only when the main form is
            // closed; any other name leaves allow false.
            switch (actionName)
            {
                case "session":
                    if (!GlobalVariables.MainFormRunning)
                    {
                        allow = true;
                    }
                    break;
                case "micropause":
                case "bulletbreak":
                    if (!GlobalVariables.MainFormRunning)
                    {
                        allow = true;
                    }
                    break;
            }

            // With the main form open, it is activated with the action name instead; allow is
            // false in that case, so nothing is recorded or spawned below.
            if (GlobalVariables.MainFormRunning)
            {
                ActivateClientApplication(actionName);
            }

            // The history row is added before launching so that later ExecuteTriggerAction calls
            // see it and hold back actions whose priority value is equal or higher until the row
            // expires after trigResultDelay minutes.
            if (allow)
            {
                TriggerActionExecutedRow triggerHistoryRow = triggerHistory.TriggerActionExecuted.NewTriggerActionExecutedRow();
                triggerHistoryRow.DateExecuted = System.DateTime.Now;
                triggerHistoryRow.Delay = trigResultDelay[actionName];
                triggerHistoryRow.Priority = trigResultPriority[actionName];
                triggerHistoryRow.TriggerAction = actionName;
                triggerHistory.TriggerActionExecuted.AddTriggerActionExecutedRow(triggerHistoryRow);

                switch (actionName)
                {
                    // A session spawns the client with "/M" once a message has been received,
                    // otherwise with "/H"; a micropause uses spawnClientMicropause or "/MicroPause
                    // /M" on the same condition. Only "bulletbreak" can reach the default branch,
                    // since allow stays false for any other name.
                    case "session":    
                        if (msgReceived)
                        {
                            SpawnClientApplication("/M");
                            break;
                        }
                        SpawnClientApplication("/H");
                        break;
                    case "micropause":
                        if (!msgReceived)
                        {
                            SpawnClientApplication(spawnClientMicropause);
                            break;
                        }
                        SpawnClientApplication("/MicroPause /M");
                        break;
                    default:
                        ExecuteBulletbreak();
                        break;
                }
            }
        }

        /// <summary>
        /// Returns false only when the foreground window's process name equals one of the
        /// '|'-separated names in System_ProhibitedApplications; an empty setting returns true
        /// without looking at any window. Callers use false to hold back notifications.
        /// </summary>
        bool ExecuteTriggerActionProcessCheck()
        {
            if (DataAccess.System_ProhibitedApplications == string.Empty)
            {
                return true;
            }

            IntPtr foregroundWindow = GetForegroundWindow();
            uint foregroundProcessId;
            // The Win32 calls map the foreground window to the id of the process that owns it.
            GetWindowThreadProcessId(foregroundWindow, out foregroundProcessId);
            Process foregroundProcess = Process.GetProcessById((int)foregroundProcessId);

            if (foregroundProcess == null)
            {
                return true;
            }
            // Both sides are lowercased, so "AppA|appB" matches a foreground process named "appa".
            // Process.ProcessName has no ".exe" extension, so entries must be written without it
            // to match.
            string[] prohibitedApps = DataAccess.System_ProhibitedApplications.ToLower().Split(new char[] { '|' });
            foreach (string prohibitedApp in prohibitedApps)
            {
                if (prohibitedApp == foregroundProcess.ProcessName.ToLower())
                {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Main entry point for timed triggers. noCollisionCheck true skips the enable checks,
        /// priority blocking and history recording; false applies all of them.
        /// </summary>
        void ExecuteTriggerAction(string actionName, bool noCollisionCheck)
        {
            // Logs the requested action together with lastTriggerAction, the trigger that led to
            // this call.
            Trace("ExecuteTriggerAction - " + actionName + " " +lastTriggerAction);

            // Calls that arrive while content downloads or while the setup wizard setting is on
            // are dropped without restarting any timer.
            if (DownloadingContent)
            {
                Trace("ExecuteTriggerAction - Downloading Content - " + actionName);
                return;
            }

            if (BeltaZa.Client.RichClient.Properties.Settings.Default.Program_SetupWizard)
            {
                return;
            }

            bool allow = false;
            if (!noCollisionCheck) //Allow all sessions in NoCollisionCheck mode
            {
                // With collision checks on, nothing is allowed while the main form runs. Each
                // action needs its DataAccess control flag or matching tray menu toggle;
                // micropause also needs MicropauseControl_SystemEnabled. An unknown name leaves
                // allow false.
                if (!GlobalVariables.MainFormRunning)
                {
                    switch (actionName)
                    {
                        case "session":
                            if (DataAccess.SessionControl_Enabled || SystemTrayMenuSessionEnabled)
                            {
                                allow = true;
                            }
                            else
                            {
                                Trace("ExecuteTriggerAction - Not Enabled - " + actionName);
                            }
                            break;
                        case "micropause":
                            if ((DataAccess.MicropauseControl_Enabled || SystemTrayMenuMicroEnabled) && DataAccess.MicropauseControl_SystemEnabled)
                            {
                                allow = true;
                            }
                            else
                            {
                                Trace("ExecuteTriggerAction - Not Enabled - " + actionName);
                            }
                            break;
                        case "bulletbreak":
                            if (DataAccess.BulletBreakControl_Enabled || SystemTrayMenuBulletEnabled)
                            {
                                allow = true;
                            }
                            else
                            {
                                Trace("ExecuteTriggerAction - Not Enabled - " + actionName);
                            }
                            break;
                        case "reminder":
                            if (DataAccess.SessionControl_Enabled || SystemTrayMenuSessionEnabled)
                            {
                                allow = true;
                            }
                            else
                            {
                                Trace("ExecuteTriggerAction - Not Enabled - " + actionName);
                            }
                            break;
                    }
                }
                else
                {
                    Trace("ExecuteTriggerAction - Form Running - " + actionName); 
                }
            }
            else
            {
                allow = true;
            }

            if (allow)
            {
                //Delete outdated trigger executions from history
                List<int> triggerHistoryKeys = new List<int>();
                // A row expires once the current time passes DateExecuted plus Delay minutes: a
                // row executed at 10:00 with Delay 15 is removed from 10:15 on. Keys are collected
                // first and removed afterwards because rows cannot be removed while the collection
                // is being enumerated.
                foreach (TriggerActionExecutedRow executedRow in triggerHistory.TriggerActionExecuted.Rows)
                {
                    if (System.DateTime.Now > executedRow.DateExecuted.AddMinutes(executedRow.Delay))
                    {
                        triggerHistoryKeys.Add(executedRow.Id);
                    }
                }

                foreach (int pk in triggerHistoryKeys)
                {
                    triggerHistory.TriggerActionExecuted.RemoveTriggerActionExecutedRow(triggerHistory.TriggerActionExecuted.FindById(pk));
                }

                //Collision avoidance
                bool allowTriggerAction = false;

                // Without collision checks, and for "reminder", the action always proceeds. Other
                // actions are blocked when any live row has Priority less than or equal to the
                // action's own value. With a priority of 3, live rows of 0 to 3 block it and a row
                // of 4 does not. The priority-0 reminder rows therefore block every action with a
                // non-negative priority while they remain.
                if (noCollisionCheck)
                {
                    allowTriggerAction = true;
                }
                else if (actionName == "reminder")
                {
                    allowTriggerAction = true;
                }
                else
                {
                    // The Select filter compares against trigResultPriority[actionName], so that
                    // map must contain every action name that reaches this point.
                    TriggerActionExecutedRow[] blockingRows = (TriggerActionExecutedRow[])triggerHistory.TriggerActionExecuted.Select("Priority<=" + trigResultPriority[actionName]);

                    if (blockingRows.Length == 0)
                    {
                        allowTriggerAction = true; //No collision (higher priority actions, results executed)
                    }
                    else
                    {
                        Trace("ExecuteTriggerAction - Collision Avoidance - " + actionName);
                        Trace("ExecuteTriggerAction - Collision Avoidance - " + blockingRows[0].TriggerAction + ", " + blockingRows[0].DateExecuted + ", " + blockingRows[0].Priority);
                    }

                    // A micropause is also refused while a session or a micropause is already due,
                    // even when no history row blocks it.
                    if (actionName == "micropause")
                    {
                        if (GlobalVariables.SessionDue || GlobalVariables.MicroPauseDue)
                        {
                            allowTriggerAction = false; //Session already due
                            Trace("ExecuteTriggerAction - Session Already Due - " + actionName);
                        }
                    }
                }

                if (allowTriggerAction)
                {
                    TriggerActionExecutedRow triggerHistoryRow = triggerHistory.TriggerActionExecuted.NewTriggerActionExecutedRow();
                    triggerHistoryRow.DateExecuted = System.DateTime.Now;
                    triggerHistoryRow.Delay = trigResultDelay[actionName];
                    triggerHistoryRow.Priority = trigResultPriority[actionName];
                    triggerHistoryRow.TriggerAction = actionName;

                    // Without collision checks nothing is recorded. Session and micropause are
                    // recorded only when no prohibited application is in front; bulletbreak is
                    // always recorded; a "reminder" row is added only if none exists yet, so
                    // reminders never stack in the history.
                    if (!noCollisionCheck)
                    {
                        switch (actionName)
                        {
                            case "session":
                                if (ExecuteTriggerActionProcessCheck())
                                {
                                    triggerHistory.TriggerActionExecuted.AddTriggerActionExecutedRow(triggerHistoryRow);
                                }
                                break;
                            case "micropause":
                                if (ExecuteTriggerActionProcessCheck())
                                {
                                    triggerHistory.TriggerActionExecuted.AddTriggerActionExecutedRow(triggerHistoryRow);
                                }
                                break;
                            case "bulletbreak":
                                triggerHistory.TriggerActionExecuted.AddTriggerActionExecutedRow(triggerHistoryRow);
                                break;
                            case "reminder":
                                TriggerActionExecutedRow[] reminderRows = (TriggerActionExecutedRow[])triggerHistory.TriggerActionExecuted.Select("TriggerAction='reminder'");
                                if (reminderRows.Length == 0)
                                {
                                    triggerHistory.TriggerActionExecuted.AddTriggerActionExecutedRow(triggerHistoryRow);
                                }
                                break;
                        }
                    }

                    switch (actionName)
                    {
                        case "session":
                            // lastSessionTriggerAction keeps the trigger behind this session for
                            // later content and reminders. sessionCollisionCheck is set to
                            // noCollisionCheck; when true, ExecuteSession_Show neither adds the
                            // priority-0 reminder row nor starts the reminder timer.
                            errorCount = 0;
                            lastSessionTriggerAction = lastTriggerAction;
                            lastSessionDue = DateTime.Now;
                            if (noCollisionCheck)
                            {
                                sessionCollisionCheck = true;
                                ExecuteSession();

                            }
                            else
                            {
                                sessionCollisionCheck = false;
                                ExecuteSession();
                            }
                            // If a prohibited application held the session back, schedule-driven
                            // triggers restart their timer when it exists. Triggers based on
                            // activity counts get no restart here.
                            if (!ExecuteTriggerActionProcessCheck())
                            {
                                if (lastTriggerAction == TriggerAction.TimesSchedulePeriodicInterval)
                                {
                                    if (sessionPeriodicIntervalTimer != null)
                                    {
                                        StartSessionPeriodicIntervalTimer();
                                    }
                                }
                                else if (lastTriggerAction == TriggerAction.TimesSchedule)
                                {
                                    if (sessionScheduledTimesTimer != null)
                                    {
                                        StartSessionScheduledTimesTimer();
                                    }
                                }
                            }
                            break;

                        case "micropause":
                            // lastMinBreakTriggerAction plays the same role for micropauses that
                            // lastSessionTriggerAction plays for sessions, and is read by
                            // ExecuteMicropause and ExecuteMicropause_Show.
                            lastMicroDue = DateTime.Now;
                            lastMinBreakTriggerAction = lastTriggerAction;
                            ExecuteMicropause();
                            if (!ExecuteTriggerActionProcessCheck())
                            {
                                if (lastTriggerAction == TriggerAction.TimesSchedulePeriodicInterval)
                                {
                                    if (microPausePeriodicIntervalTimer != null)
                                    {
                                        StartMicropausePeriodicIntervalTimer();
                                    }
                                }
                                else if (lastTriggerAction == TriggerAction.TimesSchedule)
                                {
                                    if (microPauseScheduledTimesTimer != null)
                                    {
                                        StartMicropauseScheduledTimesTimer();
                                    }
                                }
                            }
                            break;

                        case "bulletbreak":
                            ExecuteBulletbreak();
                            break;

                        case "reminder":
                            sessionCollisionCheck = false;
                            ExecuteSessionReminder();
                            break;
                    }
                    
                }
                else //Collision avoidance
                {
                    // Blocked by an earlier action: schedule-driven session triggers restart their
                    // timers, and activity-driven triggers keep only the overshoot past the
                    // threshold.
                    switch (actionName)
                    {
                        case "session":
                            if (lastTriggerAction == TriggerAction.TimesSchedulePeriodicInterval)
                            {
                                if (sessionPeriodicIntervalTimer != null)
                                {
                                    StartSessionPeriodicIntervalTimer();
                                }
                            }
                            if (lastTriggerAction == TriggerAction.TimesSchedule)
                            {
                                if (sessionScheduledTimesTimer != null)
                                {
                                    StartSessionScheduledTimesTimer();
                                }
                            }
                            if (lastTriggerAction == TriggerAction.ContinuousActivityLength
                                || lastTriggerAction == TriggerAction.KeyCount
                                || lastTriggerAction == TriggerAction.MouseCount
                                || lastTriggerAction == TriggerAction.MouseScrollCount)
                            {
                                // Counts above the threshold keep the remainder, and counts at or
                                // below it reset. With threshold 100, keyCount 250 becomes 50 and
                                // keyCount 100 becomes 0, so a new attempt needs almost a full
                                // threshold of fresh activity.
                                if (keyCount > currentKeyThreshold)
                                {
                                    keyCount = keyCount % currentKeyThreshold;
                                }
                                else
                                {
                                    keyCount = 0;
                                }
                                if (mouseCount > currentMouseThreshold)
                                {
                                    mouseCount = mouseCount % currentMouseThreshold;
                                }
                                else
                                {
                                    mouseCount = 0;
                                }
                            }
                            break;

                        // Micropause trims its own micro counters the same way, for example
                        // mouseCountMicro 130 with threshold 50 becomes 30. Unlike session, a
                        // blocked schedule-driven micropause restarts no timer in this branch.
                        case "micropause":
                            if (lastTriggerAction == TriggerAction.ContinuousActivityLength
                                || lastTriggerAction == TriggerAction.KeyCount
                                || lastTriggerAction == TriggerAction.MouseCount
                                || lastTriggerAction == TriggerAction.MouseScrollCount)
                            {
                                if (keyCountMicro > currentKeyThresholdMicro)
                                {
                                    keyCountMicro = keyCountMicro % currentKeyThresholdMicro;
                                }
                                else
                                {
                                    keyCountMicro = 0;
                                }
                                if (mouseCountMicro > currentMouseThresholdMicro)
                                {
                                    mouseCountMicro = mouseCountMicro % currentMouseThresholdMicro;
                                }
                                else
                                {
                                    mouseCountMicro = 0;
                                }
                            }
                            break;
                    }
                }
            }
            else //Collision avoidance
            {
                // Reached when the action is disabled or the main form is running. Only session
                // restarts its schedule-driven timers here, and activity counters are left
                // untouched.
                switch (actionName)
                {
                    case "session":
                        if (lastTriggerAction == TriggerAction.TimesSchedulePeriodicInterval)
                        {
                            if (sessionPeriodicIntervalTimer != null)
                            {
                                StartSessionPeriodicIntervalTimer();
                            }
                        }
                        if (lastTriggerAction == TriggerAction.TimesSchedule)
                        {
                            if (sessionScheduledTimesTimer != null)
                            {
                                StartSessionScheduledTimesTimer();
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// msgReceived makes later manual session and micropause launches use "/M". lastAction is
        /// cleared, so the reminder identifier is looked up with an empty action and
        /// TriggerAction.Message.
        /// </summary>
        void ExecuteMessageRead(bool reminderOnly)
        {
            msgReceived = true;
            lastAction = string.Empty;

            // The "message" row has Delay 1 and Priority int.MaxValue, so it expires after about a
            // minute and can block only an action whose priority value is int.MaxValue.
            if (!messageNoCollision && !reminderOnly)
            {
                TriggerActionExecutedRow triggerHistoryRow = triggerHistory.TriggerActionExecuted.NewTriggerActionExecutedRow();
                triggerHistoryRow.DateExecuted = System.DateTime.Now;
                triggerHistoryRow.Delay = 1;
                triggerHistoryRow.Priority = int.MaxValue;
                triggerHistoryRow.TriggerAction = "message";
                triggerHistory.TriggerActionExecuted.AddTriggerActionExecutedRow(triggerHistoryRow);
            }

            int reminderId = RetrieveReminderIdentifier(lastAction, TriggerAction.Message);
            GlobalVariables.MainForm.ReminderInitialize(reminderId);

            // Each call creates a new timer; its Tag tells the shared tick handler which content
            // to fetch, and "messagereminderonly" marks the variant that adds no history row.
            // Resetting reminderContentRetrievalCount starts the polling budget from zero.
            Timer retrieveContent = new Timer();
            if (reminderOnly)
            {
                retrieveContent.Tag = "messagereminderonly";
            }
            else
            {
                retrieveContent.Tag = "message";
            }
            retrieveContent.Interval = 100;
            retrieveContent.Tick += new EventHandler(ExecuteReminderContent_Tick);
            reminderContentRetrievalCount = 0;
            retrieveContent.Start();
        }

        /// <summary>
        /// Presents a received message. A tone plays when tones are enabled by setting or tray
        /// toggle, the message tone flag is set and the audio path is non-empty.
        /// </summary>
        void ExecuteMessageRead_Show(string audio, string title, string body, string mainBody, string mainImage, string mainAnimation)
        {
            if (DataAccess.NotificationTones_Enabled || SystemTrayTonesEnabled)
            {
                if (DataAccess.MessageNotification__Tone)
                {
                    if (audio != string.Empty)
                    {
                        FunctionAlertTone(new FileInfo(audio));
                    }
                }
            }

            messageAnimating = true;
            // The tray icon flashes unless the message setting is Off. When it is Off, the static
            // icon is set only when messageNoCollision is true; otherwise the icon is left as it
            // was.
            if (DataAccess.MessageNotification__FlashSystemTrayIcon != FlashSystemTrayIcon.Off)
            {
                SystemTrayActiveIcon();
            }
            else if (messageNoCollision)
            {
                SystemTrayStaticIcon();
            }

            SystemTrayMenuText();
            
            if (DataAccess.MessageNotification__MessageBox)
            {
                DisplayReminderPopup(lastAction, TriggerAction.Message);
            }

            // Merged title and body are applied to the main form with lastSessionTriggerAction as
            // the trigger, even though this is a message.
            GlobalVariables.LastReminderAction = GetReminderAction(false, TriggerAction.Message);
            GlobalVariables.MainForm.ReminderApply("message", RetrieveReminderMergedText(title, lastAction, lastSessionTriggerAction), RetrieveReminderMergedText(mainBody, lastAction, lastSessionTriggerAction), mainImage, mainAnimation, GlobalVariables.MainFormRunning);

            // Content shown during an emulation only clears messageEmulating, so it does not
            // replace the stored last message title, body, image and animation.
            if (messageEmulating)
            {
                messageEmulating = false;
            }
            else
            {
                messageLastTitle = title;
                messageLastBody = mainBody;
                messageLastImage = mainImage;
                messageLastAnimation = mainAnimation;
            }
        }

        /// <summary>
        /// Starts a session notification unless a prohibited application is in front. Setting
        /// SessionDue clears any pending micropause, so the session takes its place.
        /// </summary>
        void ExecuteSession()
        {
            if (ExecuteTriggerActionProcessCheck())
            {
                Trace("ExecuteSession");

                GlobalVariables.SessionDue = true;
                if (GlobalVariables.MicroPauseDue)
                {
                    GlobalVariables.MicroPauseDue = false;
                }
                // reminderCount starts at 1, so UrgencyLevel is 0 for the first display;
                // timeWithoutBreakCountReminder is reset for the new session.
                lastSessionReminder = DateTime.Now;
                lastAction = "session";
                reminderCount = 1;
                GlobalVariables.UrgencyLevel = reminderCount - 1;
                timeWithoutBreakCountReminder = 0;

                // The main form is prepared with the identifier first; the content then arrives
                // through the "session" retrieval timer, which leads to ExecuteSession_Show.
                int reminderId = RetrieveReminderIdentifier(lastAction, lastSessionTriggerAction);
                GlobalVariables.MainForm.ReminderInitialize(reminderId);

                Timer retrieveContent = new Timer();
                retrieveContent.Tag = "session";
                retrieveContent.Interval = 100;
                retrieveContent.Tick += new EventHandler(ExecuteReminderContent_Tick);
                reminderContentRetrievalCount = 0;
                retrieveContent.Start();
            }
            else
            {
                Trace("ExecuteSession - ProcessCheck");
            }
        }

        /// <summary>
        /// Escalates an open session on each reminder tick; it reuses the lastAction and
        /// lastSessionTriggerAction set by the session.
        /// </summary>
        void ExecuteSessionReminder()
        {
            if (ExecuteTriggerActionProcessCheck())
            {
                Trace("ExecuteReminder");

                // The count rises before the limit test. With reminderLimit 3, reminders take it
                // to 2, 3 and 4 (urgency 1 to 3), and the call that reaches 5 returns without
                // showing anything. Emulation and a limit of 0 skip the cap.
                reminderCount++;
                if (reminderLimit != 0 && !emulating)
                {
                    if (reminderCount > reminderLimit + 1)
                    {
                        return;
                    }
                }
                GlobalVariables.UrgencyLevel = reminderCount - 1;
                GlobalVariables.SessionDue = true;

                int reminderId = RetrieveReminderIdentifier(lastAction, lastSessionTriggerAction);
                GlobalVariables.MainForm.ReminderInitialize(reminderId);

                Timer retrieveContent = new Timer();
                retrieveContent.Tag = "reminder";
                retrieveContent.Interval = 100; //normal
                retrieveContent.Tick += new EventHandler(ExecuteReminderContent_Tick);
                reminderContentRetrievalCount = 0;
                retrieveContent.Start();
            }
            else
            {
                Trace("ExecuteReminder - Process Check");
            }
        }

        /// <summary>
        /// Micropause counterpart of ExecuteSession: it sets MicroPauseDue, starts
        /// reminderCountMicro at 1 so urgency is 0, resets errorCount and fetches content through a
        /// timer tagged "micropause".
        /// </summary>
        void ExecuteMicropause()
        {
            if (ExecuteTriggerActionProcessCheck())
            {
                Trace("ExecuteMicro");

                GlobalVariables.MicroPauseDue = true;
                reminderCountMicro = 1;
                GlobalVariables.UrgencyLevel = reminderCountMicro - 1;
                errorCount = 0;
                lastAction = "micropause";

                // The identifier comes from lastMinBreakTriggerAction, so micropause content
                // follows the trigger recorded in ExecuteTriggerAction rather than the session
                // trigger.
                int reminderId = RetrieveReminderIdentifier(lastAction, lastMinBreakTriggerAction);
                GlobalVariables.MainForm.ReminderInitialize(reminderId);

                Timer retrieveContent = new Timer();
                retrieveContent.Tag = "micropause";
                retrieveContent.Interval = 100;
                retrieveContent.Tick += new EventHandler(ExecuteReminderContent_Tick);
                reminderContentRetrievalCount = 0;
                retrieveContent.Start();
            }
            else
            {
                Trace("ExecuteMicro - Process Check");
            }
        }

        /// <summary>
        /// Displays fetched session content. It stores the content as the last reminder, applies
        /// merged text, sets the break title and then handles the tone and the tray icon.
        /// </summary>
        void ExecuteSession_Show(string audio, Stream image, string strImage, string title, string body, string mainBody, string mainImage, string mainAnimation)
        {
             GlobalVariables.LastReminderAction = GetReminderAction(true, lastSessionTriggerAction);

            reminderLastTitle = title;
            reminderLastBody = mainBody;
            reminderLastImage = mainImage;
            reminderLastAnimation = mainAnimation;
            GlobalVariables.MainForm.ReminderApply("session", RetrieveReminderMergedText(title, lastAction, lastSessionTriggerAction), RetrieveReminderMergedText(mainBody, lastAction, lastSessionTriggerAction), mainImage, mainAnimation, GlobalVariables.MainFormRunning);
            GlobalVariables.MainForm.TitleBarText = BeltaZa.Client.RichClient.Properties.Resources.MainForm_Title_Break;

            if (DataAccess.NotificationTones_Enabled || SystemTrayTonesEnabled)
            {
                if (DataAccess.ActivityNotification__Tone)
                {
                    if (audio != string.Empty)
                    {
                        FunctionAlertTone(new FileInfo(audio));
                    }
                }
            }

            messageAnimating = false;
            if (DataAccess.ActivityNotification__FlashSystemTrayIcon == FlashSystemTrayIcon.Off)
            {
                SystemTrayStaticIcon();
            }
            else
            {
                SystemTrayActiveIcon();
            }

            // On the normal path, the first display adds a "reminder" row with Priority 0 and
            // Delay int.MaxValue and starts the reminder timer. If such a row already exists,
            // nothing is added and the timer is not restarted.
            if (!sessionCollisionCheck)
            {
                TriggerActionExecutedRow[] reminderRows = (TriggerActionExecutedRow[])triggerHistory.TriggerActionExecuted.Select("Priority=0");
                if (reminderRows.Length == 0)
                {
                    TriggerActionExecutedRow triggerHistoryRow = triggerHistory.TriggerActionExecuted.NewTriggerActionExecutedRow();
                    triggerHistoryRow.DateExecuted = System.DateTime.Now;
                    triggerHistoryRow.Delay = int.MaxValue;
                    triggerHistoryRow.Priority = 0;
                    triggerHistoryRow.TriggerAction = "reminder";
                    triggerHistory.TriggerActionExecuted.AddTriggerActionExecutedRow(triggerHistoryRow);
                    StartSessionReminderTimer(0);
                }
            }
            
            // With AutoLaunch the client opens with "/H" and no popup appears. Otherwise the popup
            // is shown only if the process check still passes, since the foreground window may
            // have changed while content was fetched.
            if (DataAccess.SessionNotification__AutoLaunch)
            {
                SpawnClientApplication("/H");
            }
            else
            {
                if (DataAccess.ActivityNotification__MessageBox)
                {
                    if (ExecuteTriggerActionProcessCheck())
                    {
                        DisplayReminderPopup(lastAction, lastSessionTriggerAction, title, body, image, strImage);
                    }
                }
            }
            // The emulating flag is cleared after one display, so an emulation affects only this
            // notification.
            if (emulating)
            {
                emulating = false;
            }
        }

        /// <summary>
        /// Displays fetched reminder content and marks a reminder as active.
        /// </summary>
        void ExecuteSessionReminder_Show(string audio, Stream image, string strImage, string title, string body, string mainBody, string mainImage, string mainAnimation)
        {
            if (DataAccess.NotificationTones_Enabled || SystemTrayTonesEnabled)
            {
                if (DataAccess.ActivityNotification__Tone)
                {
                    if (audio != string.Empty)
                    {
                        FunctionAlertTone(new FileInfo(audio));
                    }
                }
            }
            
            activeReminder = true;

            messageAnimating = false;
            if (DataAccess.ActivityNotification__FlashSystemTrayIcon == FlashSystemTrayIcon.Off)
            {
                SystemTrayStaticIcon();
            }
            else
            {
                SystemTrayActiveIcon();
            }

            if (!sessionCollisionCheck)
            {
                // The first row carrying the session's priority gets a new DateExecuted, so its
                // Delay counts from this reminder: with a 30-minute delay and a reminder at 10:20,
                // the row now expires at 10:50 instead of 10:30.
                TriggerActionExecutedRow[] sessionRows = (TriggerActionExecutedRow[])triggerHistory.TriggerActionExecuted.Select("Priority=" + trigResultPriority["session"]);
                if (sessionRows.Length > 0)
                {
                    sessionRows[0].DateExecuted = DateTime.Now;
                }

                TriggerActionExecutedRow[] reminderRows = (TriggerActionExecutedRow[])triggerHistory.TriggerActionExecuted.Select("Priority=0");
                if (reminderRows.Length == 0)
                {
                    TriggerActionExecutedRow triggerHistoryRow = triggerHistory.TriggerActionExecuted.NewTriggerActionExecutedRow();
                    triggerHistoryRow.DateExecuted = System.DateTime.Now;
                    triggerHistoryRow.Delay = int.MaxValue;
                    triggerHistoryRow.Priority = 0;
                    triggerHistoryRow.TriggerAction = "reminder";
                    triggerHistory.TriggerActionExecuted.AddTriggerActionExecutedRow(triggerHistoryRow);
                    StartSessionReminderTimer(0);
                }
                else
                {
                    // If a reminder row already exists, the timer is stopped without a UI reset
                    // and started again, which restarts its interval from this display.
                    StopSessionReminderTimerNoUIReset();
                    StartSessionReminderTimer(0);
                }
            }

            // lastAction becomes "reminder" only here, after ExecuteSessionReminder has already
            // looked up the identifier with the previous value; the popup and merged text below
            // use the new value.
            lastAction = "reminder";

            if (DataAccess.ActivityNotification__MessageBox)
            {
                DisplayReminderPopup(lastAction, lastSessionTriggerAction, title, body, image, strImage);
            }

            GlobalVariables.LastReminderAction = GetReminderAction(true, lastSessionTriggerAction);
            GlobalVariables.MainForm.ReminderApply("session", RetrieveReminderMergedText(title, lastAction, lastSessionTriggerAction), RetrieveReminderMergedText(mainBody, lastAction, lastSessionTriggerAction), mainImage, mainAnimation, GlobalVariables.MainFormRunning);

            // After an emulated reminder the real trigger is put back into
            // lastSessionTriggerAction from lastEmulateTriggerAction.
            if (emulating)
            {
                emulating = false;
                lastSessionTriggerAction = lastEmulateTriggerAction;
            }
        }

        /// <summary>
        /// Displays fetched micropause content using lastMinBreakTriggerAction for text merging and
        /// the micropause tone flag; unlike session display, it adds no history row and starts no
        /// reminder timer.
        /// </summary>
        void ExecuteMicropause_Show(string audio, Stream image, string strImage, string title, string body, string mainBody, string mainImage, string mainAnimation)
        {
            reminderLastTitle = title;
            reminderLastBody = mainBody;
            reminderLastImage = mainImage;
            reminderLastAnimation = mainAnimation;
            GlobalVariables.MainForm.ReminderApply("micropause", RetrieveReminderMergedText(title, lastAction, lastMinBreakTriggerAction), RetrieveReminderMergedText(mainBody, lastAction, lastMinBreakTriggerAction), mainImage, mainAnimation, GlobalVariables.MainFormRunning);
            GlobalVariables.MainForm.TitleBarText = BeltaZa.Client.RichClient.Properties.Resources.MainForm_Title_TargetBreak;

            if (DataAccess.NotificationTones_Enabled || SystemTrayTonesEnabled)
            {
                if (DataAccess.MicroNotification__Tone)
                {
                    if (audio != string.Empty)
                    {
                        FunctionAlertTone(new FileInfo(audio));
                    }
                }
            }

            GlobalVariables.LastReminderAction = GetReminderAction(false, lastMinBreakTriggerAction);

            // AutoLaunch spawns the client with spawnClientMicropause and leaves the tray icon,
            // popup and tab unchanged. Otherwise the icon is set, the optional popup is shown and
            // the main form switches to its home tab.
            if (DataAccess.MicroNotification__AutoLaunch)
            {
                SpawnClientApplication(spawnClientMicropause);
            }
            else
            {
                messageAnimating = false;
                if (DataAccess.MicroNotification__FlashSystemTrayIcon == FlashSystemTrayIcon.Off)
                {
                    SystemTrayStaticIcon();
                }
                else
                {
                    SystemTrayActiveIcon();
                }

                if (DataAccess.MicroNotification__MessageBox)
                {
                    DisplayReminderPopup(lastAction, lastMinBreakTriggerAction, title, body, image, strImage);
                }
                GlobalVariables.MainForm.SetTabHome();
            }

            if (emulating)
            {
                emulating = false;
            }
        }

        /// <summary>
        /// Polls the main form for content. The timer is stopped first so that the handler does not
        /// fire again while it works, and restarted only when another poll is needed.
        /// </summary>
        void ExecuteUnscheduledContent_Tick(object sender, EventArgs e)
        {
            ((Timer)sender).Stop();
            
            // An empty string means the content is not ready, "error" hands over to
            // Handle_ReminderError, and anything else is '|'-separated content.
            string reminderInfo = GlobalVariables.MainForm.ReminderRetrieve();

            if (reminderInfo != string.Empty)
            {
                if (reminderInfo == "error")
                {
                    Trace("ExecuteUnscheduledContent - Error");
                    Handle_ReminderError(sender);
                    return;
                }

                // Index 0 is the title, 1 the main body, 3 the image and 4 the animation; index 2
                // is not used here. Fewer than five parts would make the indexing throw.
                string[] reminderInfoArr = reminderInfo.Split(new char[] { '|' });

                // Only the "session" and "micropause" tags are applied; other tags are ignored,
                // but the retry counter is still reset.
                switch (((Timer)sender).Tag.ToString())
                {
                    case "session":
                        GlobalVariables.MainForm.ReminderApply("session", RetrieveReminderMergedText(reminderInfoArr[0], lastAction, lastSessionTriggerAction), RetrieveReminderMergedText(reminderInfoArr[1], lastAction, lastSessionTriggerAction), reminderInfoArr[3], reminderInfoArr[4], GlobalVariables.MainFormRunning);
                        break;
                    case "micropause":
                        GlobalVariables.MainForm.ReminderApply("micropause", RetrieveReminderMergedText(reminderInfoArr[0], lastAction, lastMinBreakTriggerAction), RetrieveReminderMergedText(reminderInfoArr[1], lastAction, lastMinBreakTriggerAction), reminderInfoArr[3], reminderInfoArr[4], GlobalVariables.MainFormRunning);
                        break;
                }
                reminderContentRetrievalCount = 0;
            }
            else
            {
                // Each empty result uses one attempt. Starting from 0, the timer restarts while
                // the count is below 200, so polling stops for good after the 200th empty result:
                // about 20 seconds at a 100 ms interval, with no error handling.
                reminderContentRetrievalCount++;
                if (reminderContentRetrievalCount < 200)
                {
                    ((Timer)sender).Start();
                }
            }
        }
    }
}
