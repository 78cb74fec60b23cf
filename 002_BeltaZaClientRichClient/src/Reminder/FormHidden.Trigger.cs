/*
 * Turns the configured triggers into the state the reminder loop runs on. For each trigger it
 * picks the action to start ("session", "micropause" or, by default, "bulletbreak"), keeps the
 * best priority and delay for that action, and records which keyboard, mouse, time-without-break,
 * scheduled, periodic or manual source feeds it. Non-empty result strings, non-null schedules and
 * non-zero intervals then decide which tray menu progress items are built and which timers start,
 * so trigger kinds that nobody configured get neither. The tray items are inserted into the menu
 * before toolStripSeparator4, the session group first, and are listed in addedMenuItems. Keyboard
 * and mouse hooks are created last, and a one-second timer hands control to its Tick handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BeltaZa.Client.RichClient.RichClientRef;
using BeltaZa.SystemHooks;

namespace BeltaZa.Client.RichClient.Reminder
{
    public partial class FormHidden : Form
    {
        #region Trigger Mechanism

        /// <summary>
        /// Builds the reminder system from the triggers, schedules and preferences held in
        /// DataAccess: trigger results, thresholds, tray menu progress items, timers and activity
        /// hooks. ReinitializeTriggerMechanism tears all of this down and calls it again.
        /// </summary>
        private void InitializeTriggerMechanism()
        {
            this.Trace("InitializeTriggerMechanism");

            // Each trigger is read once. The order of DataAccess.Triggers matters only where a
            // later trigger overwrites a field, as with equal priorities, Manual and the result
            // fields below.
            foreach (TriggerWrapper trigger in DataAccess.Triggers)
            {
                // The action the trigger starts. Its priority and delay drive collision avoidance
                // in ExecuteTriggerAction.
                string result = "bulletbreak";
                // Any trigger result other than Session or MicroPause becomes "bulletbreak", so
                // every other value is handled as a bullet break.
                if (trigger.TriggerResult == TriggerResult.Session)
                {
                    result = "session";
                }
                else if (trigger.TriggerResult == TriggerResult.MicroPause)
                {
                    result = "micropause";
                }
                // Both flags are false for a bullet break, so in the switch below only Periodic
                // and Manual wire one up; a bullet break's limit, time-without-break and scheduled
                // triggers set nothing.
                bool session = (result == "session");
                bool micro = (result == "micropause");

                // Several triggers may start the same action: the most important (lowest
                // priority number) one gives its priority and delay.
                if (!this.trigResultPriority.ContainsKey(result) || trigger.Priority < this.trigResultPriority[result])
                {
                    // The test is strict, so on equal priorities the first trigger seen keeps its
                    // delay. For example, session triggers with priorities 3, then 1, then 1 leave
                    // priority 1 with the second trigger's delay.
                    this.trigResultPriority[result] = trigger.Priority;
                    this.trigResultDelay[result] = trigger.DelayAfter;
                }

                switch (trigger.TriggerAction)
                {
                    case TriggerAction.KeyLimitReached:
                        // The standalone flag records that a single count, keyboard or mouse
                        // alone, can fire the session action; the Micro fields do the same for
                        // micropauses.
                        if (session) { this.keyLimitResult = result; this.mouseKeyStandalone = true; }
                        else if (micro) { this.keyLimitResultMicro = result; this.mouseKeyStandaloneMicro = true; }
                        break;
                    case TriggerAction.MouseLimitReached:
                        if (session) { this.mouseLimitResult = result; this.mouseKeyStandalone = true; }
                        else if (micro) { this.mouseLimitResultMicro = result; this.mouseKeyStandaloneMicro = true; }
                        break;
                    case TriggerAction.MouseOrKeyLimitReached:
                        // Either count over its threshold is enough.
                        if (session) { this.keyLimitResult = result; this.mouseLimitResult = result; this.mouseKeyEitherLimit = true; }
                        else if (micro) { this.keyLimitResultMicro = result; this.mouseLimitResultMicro = result; this.mouseKeyEitherLimitMicro = true; }
                        break;
                    case TriggerAction.MouseAndKeyLimitReached:
                        // Both counts are wired up, but unlike the cases above no standalone or
                        // either flag is set, so those flags stay as other triggers left them.
                        if (session) { this.keyLimitResult = result; this.mouseLimitResult = result; }
                        else if (micro) { this.keyLimitResultMicro = result; this.mouseLimitResultMicro = result; }
                        break;
                    case TriggerAction.TimeWithoutBreak:
                        if (session) { this.timeWithoutBreakResult = result; }
                        else if (micro) { this.timeWithoutBreakResultMicro = result; }
                        break;
                    case TriggerAction.Scheduled:
                        // A non-null list both starts the scheduled timer and adds a scheduled
                        // label further down. The bool picks the session (true) or micropause
                        // (false) calendar.
                        if (session) { this.sessionScheduledTimes = this.CalendarBuildScheduledTimes(true); }
                        else if (micro) { this.microPauseScheduledTimes = this.CalendarBuildScheduledTimes(false); }
                        break;
                    // An interval of 0 means the action has no periodic trigger: its menu label
                    // and timer below are only created when the interval is non-zero. Bullet
                    // breaks get their interval only here.
                    case TriggerAction.Periodic:
                        if (session) { this.sessionPeriodicInterval = this.TimerGetSessionInterval(); }
                        else if (micro) { this.microPausePeriodicInterval = this.TimerGetMicropauseInterval(); }
                        else { this.bulletBreakPeriodicInterval = this.TimerGetBulletbreakInterval(); }
                        break;
                    case TriggerAction.Manual:
                        // What a double-click on the tray icon starts when nothing is due.
                        this.manualInvocationResult = result;
                        break;
                }
            }

            // The reminder row a shown session leaves in the history has priority 0 and never
            // expires until the session completes (see ExecuteSession_Show).
            this.trigResultPriority["reminder"] = 0;
            // The Delay column of the history table is an int, so int.MaxValue is the longest
            // delay it can hold. No trigger maps to "reminder", so the loop above never sets this
            // key.
            this.trigResultDelay["reminder"] = int.MaxValue;

            // Thresholds and preferences
            this.currentKeyThreshold = Convert.ToUInt64(DataAccess.KeyboardPresses__Threshold);
            this.currentMouseThreshold = Convert.ToUInt64(DataAccess.MouseMovement__Threshold);
            this.currentKeyThresholdMicro = Convert.ToUInt64(DataAccess.KeyboardPresses__ThresholdMicro);
            this.currentMouseThresholdMicro = Convert.ToUInt64(DataAccess.MouseMovement__ThresholdMicro);
            this.reminderLimit = DataAccess.ActivityNotification_ReminderLimit;
            this.monitoringDisabled = DataAccess.System_MonitoringDisabled;
            this.patientCacheVerboseLoggingTimes = this.CalendarBuildVerboseCacheUpdateTimes();

            // Tray menu progress items for the triggers in use, session then micropause
            if (this.keyLimitResult != string.Empty)
            {
                // The label is the resource format with "0%" as its argument, because nothing has
                // been counted yet.
                this.systemTrayMenuKeyLabel = new ToolStripLabel(string.Format(Properties.Resources.FormHidden_KeyboardActivity, "0%"), Properties.Resources.KeyboardSmall);
                this.systemTrayMenuKeyProgress = new ToolStripProgressBar();
                this.addedMenuItemsSession.Add(this.systemTrayMenuKeyLabel);
                this.addedMenuItemsSession.Add(this.systemTrayMenuKeyProgress);
            }
            if (this.mouseLimitResult != string.Empty)
            {
                this.systemTrayMenuMouseLabel = new ToolStripLabel(string.Format(Properties.Resources.FormHidden_MouseActivity, "0%"), Properties.Resources.MouseSmall);
                this.systemTrayMenuMouseProgress = new ToolStripProgressBar();
                this.addedMenuItemsSession.Add(this.systemTrayMenuMouseLabel);
                this.addedMenuItemsSession.Add(this.systemTrayMenuMouseProgress);
            }
            if (this.timeWithoutBreakResult != string.Empty)
            {
                // Unlike the keyboard and mouse labels, the computer-activity label carries no
                // percentage in its text.
                this.systemTrayMenuComputerLabel = new ToolStripLabel(Properties.Resources.FormHidden_ComputerActivity, Properties.Resources.ComputerSmall);
                this.systemTrayMenuComputerProgress = new ToolStripProgressBar();
                this.addedMenuItemsSession.Add(this.systemTrayMenuComputerLabel);
                this.addedMenuItemsSession.Add(this.systemTrayMenuComputerProgress);
            }
            // Periodic and scheduled triggers get a calendar label with empty text and no progress
            // bar.
            if (this.sessionPeriodicInterval != 0)
            {
                this.systemTrayMenuPeriodicLabel = new ToolStripLabel(string.Empty, Properties.Resources.Calendar);
                this.addedMenuItemsSession.Add(this.systemTrayMenuPeriodicLabel);
            }
            if (this.sessionScheduledTimes != null)
            {
                this.systemTrayMenuScheduledLabel = new ToolStripLabel(string.Empty, Properties.Resources.Calendar);
                this.addedMenuItemsSession.Add(this.systemTrayMenuScheduledLabel);
            }

            // The micropause group repeats the session checks against the Micro fields, into its
            // own list, so that each group gets its own heading when inserted.
            if (this.keyLimitResultMicro != string.Empty)
            {
                this.systemTrayMenuKeyLabelMicro = new ToolStripLabel(string.Format(Properties.Resources.FormHidden_KeyboardActivity, "0%"), Properties.Resources.KeyboardSmall);
                this.systemTrayMenuKeyProgressMicro = new ToolStripProgressBar();
                this.addedMenuItemsMicro.Add(this.systemTrayMenuKeyLabelMicro);
                this.addedMenuItemsMicro.Add(this.systemTrayMenuKeyProgressMicro);
            }
            if (this.mouseLimitResultMicro != string.Empty)
            {
                this.systemTrayMenuMouseLabelMicro = new ToolStripLabel(string.Format(Properties.Resources.FormHidden_MouseActivity, "0%"), Properties.Resources.MouseSmall);
                this.systemTrayMenuMouseProgressMicro = new ToolStripProgressBar();
                this.addedMenuItemsMicro.Add(this.systemTrayMenuMouseLabelMicro);
                this.addedMenuItemsMicro.Add(this.systemTrayMenuMouseProgressMicro);
            }
            if (this.timeWithoutBreakResultMicro != string.Empty)
            {
                this.systemTrayMenuComputerLabelMicro = new ToolStripLabel(Properties.Resources.FormHidden_ComputerActivity, Properties.Resources.ComputerSmall);
                this.systemTrayMenuComputerProgressMicro = new ToolStripProgressBar();
                this.addedMenuItemsMicro.Add(this.systemTrayMenuComputerLabelMicro);
                this.addedMenuItemsMicro.Add(this.systemTrayMenuComputerProgressMicro);
            }
            if (this.microPausePeriodicInterval != 0)
            {
                this.systemTrayMenuPeriodicLabelMicro = new ToolStripLabel(string.Empty, Properties.Resources.Calendar);
                this.addedMenuItemsMicro.Add(this.systemTrayMenuPeriodicLabelMicro);
            }
            if (this.microPauseScheduledTimes != null)
            {
                this.systemTrayMenuScheduledLabelMicro = new ToolStripLabel(string.Empty, Properties.Resources.Calendar);
                this.addedMenuItemsMicro.Add(this.systemTrayMenuScheduledLabelMicro);
            }

            // Each insert goes before toolStripSeparator4, so the micropause group, inserted next,
            // lands below the session group and still above the separator.
            this.InsertTriggerMenuItems(this.addedMenuItemsSession, Properties.Resources.FormHidden_SessionScheduling, Properties.Resources.SessionReminderSmall);
            this.InsertTriggerMenuItems(this.addedMenuItemsMicro, Properties.Resources.FormHidden_MiniBreakScheduling, Properties.Resources.MicroReminderSmall);
            this.SystemTraySessionEnabled(this.SystemTrayMenuSessionEnabled);
            this.SystemTrayMicroEnabled(this.SystemTrayMenuMicroEnabled);

            // Activity timers
            if (this.keyLimitResult != string.Empty || this.keyLimitResultMicro != string.Empty)
            {
                // One keyboard check timer serves both the session and the micropause limits.
                this.StartKeyboardCheckTimer();
            }
            if (this.mouseLimitResult != string.Empty || this.mouseLimitResultMicro != string.Empty)
            {
                this.StartMouseCheckTimer();
            }
            // The reset timer runs if any of the four limit results is in use, whether keyboard or
            // mouse, session or micropause.
            if ((this.mouseLimitResult != string.Empty) || (this.keyLimitResult != string.Empty) || (this.mouseLimitResultMicro != string.Empty) || (this.keyLimitResultMicro != string.Empty))
            {
                this.StartKeyboardMouseResetTimer();
            }
            if (this.timeWithoutBreakResult != string.Empty)
            {
                this.StartTimeWithoutBreakTimer();
            }
            if (this.timeWithoutBreakResultMicro != string.Empty)
            {
                this.StartTimeWithoutBreakTimerMicro();
            }
            // Started whichever triggers exist.
            this.StartContinuousActivityTimer();

            // Scheduled and periodic timers
            if (this.sessionScheduledTimes != null)
            {
                this.StartSessionScheduledTimesTimer();
            }
            if (this.sessionPeriodicInterval != 0)
            {
                this.StartSessionPeriodicIntervalTimer();
            }
            if (this.microPauseScheduledTimes != null)
            {
                this.StartMicropauseScheduledTimesTimer();
            }
            if (this.microPausePeriodicInterval != 0)
            {
                this.StartMicropausePeriodicIntervalTimer();
            }
            if (this.bulletBreakPeriodicInterval != 0)
            {
                this.StartBulletbreakPeriodicIntervalTimer();
            }

            // Timers ReinitializeTriggerMechanism replaces with fresh ones
            this.sessionReminderTimer.Tick += new EventHandler(this.sessionReminderTimer_Tick);

            // The cache update and patient-cache save timers start whatever triggers are
            // configured. sessionReminderTimer above only gets its handler here and is not
            // started.
            this.cacheUpdateTimer.Interval = 300000; // 5 min
            this.cacheUpdateTimer.Tick += new EventHandler(this.cacheUpdateTimer_Tick);
            this.cacheUpdateTimer.Start();

            // Often enough to tick inside each half-hour minute that verbose logging matches
            this.patientCacheSaveTimer.Interval = 20000; // 20 sec
            this.patientCacheSaveTimer.Tick += new EventHandler(this.patientCacheSaveTimer_Tick);
            this.patientCacheSaveTimer.Start();

            // ReinitializeTriggerMechanism only stops this one, so its handler is detached first
            // to stay single.
            this.webClientChangesTimer.Tick -= new EventHandler(this.webClientChangesTimer_Tick);
            this.webClientChangesTimer.Tick += new EventHandler(this.webClientChangesTimer_Tick);
            // The interval is set after the handler swap; both happen before Start.
            this.webClientChangesTimer.Interval = 1000;
            this.webClientChangesTimer.Start();

            // Activity hooks: the system hooks count keyboard and mouse use, the session hook
            // keeps the keyboard shortcuts working while monitoring is suspended.
            this.systemHooks = new UserActivityHook();
            this.systemHooks.OnMouseActivity += new MouseEventHandler(this.SystemMouseMoved);
            this.systemHooks.KeyPress += new KeyPressEventHandler(this.SystemKeyboardPressed);
            this.systemHooks.KeyDown += new KeyEventHandler(this.SystemKeyboardDown);
            this.systemHooks.KeyUp += new KeyEventHandler(this.SystemKeyboardUp);

            this.sessionHook = new UserActivityHook();
            this.sessionHook.KeyDown += new KeyEventHandler(this.SystemKeyboardDown);
            this.sessionHook.KeyUp += new KeyEventHandler(this.SystemKeyboardUp);

            // Monitoring begins once the main client has first loaded.
            Timer initializeTimer = new Timer();
            // The timer is a local held in no field; its Tick handler receives it as the sender.
            initializeTimer.Interval = 1000;
            initializeTimer.Tick += new EventHandler(this.InitializeTriggerMechanism_Tick);
            initializeTimer.Start();
        }

        /// <summary>
        /// Puts a group of tray menu items under its heading, between the menu's first two
        /// separators, and records them for removal by ReinitializeTriggerMechanism.
        /// </summary>
        private void InsertTriggerMenuItems(List<ToolStripItem> items, string heading, Image headingImage)
        {
            // An empty group adds nothing, not even its heading.
            if (items.Count == 0)
            {
                return;
            }

            // The heading goes into the caller's list itself, so afterwards addedMenuItemsSession
            // or addedMenuItemsMicro also holds the heading label.
            items.Insert(0, new ToolStripLabel(heading, headingImage));
            // toolStripSeparator4 must be in the menu, since IndexOf gives -1 otherwise. For
            // example, with the separator at index 3 and a group of a heading plus four items, the
            // items take indexes 3 to 7 and the separator moves to 8.
            int position = this.systemTrayMenu.Items.IndexOf(this.toolStripSeparator4);
            foreach (ToolStripItem item in items)
            {
                this.systemTrayMenu.Items.Insert(position++, item);
                // The heading is added to addedMenuItems too, along with every other inserted
                // item.
                this.addedMenuItems.Add(item);
            }
        }

        #endregion
    }
}
