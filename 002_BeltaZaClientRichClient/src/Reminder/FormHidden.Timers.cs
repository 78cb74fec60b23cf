/*
 * Drives the reminder form's polling and scheduling with WinForms timers: keyboard check,
 * continuous activity, time without break, inactivity reset, scheduled times and periodic
 * intervals for sessions, micropauses and bullet breaks. Most tick handlers stop their own timer
 * and compare the shared key and mouse counters, or their Micro twins, with thresholds or with
 * values saved on the previous tick. They then update tray progress bars and labels and, when a
 * limit is reached, save lastTriggerAction into lastTriggerActionBackup and call
 * ExecuteTriggerAction with a result string. Several handlers then rearm through the matching
 * Start method, which creates its timer on first use and sets the interval, often from DataAccess
 * settings. The helper region turns configured minutes into millisecond intervals and sets the
 * tray icon, tooltip and menu item visibility from GlobalVariables flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BeltaZa.Client.RichClient.Reminder
{    
    public partial class FormHidden : System.Windows.Forms.Form
    {
        #region Keyboard timer

        /// <summary>
        /// Checks the session counters against the session thresholds, then separately checks the
        /// Micro counters against the micropause thresholds. Each half either fires a trigger or
        /// refreshes its tray progress bar. The timer is stopped on entry and restarted by
        /// StartKeyboardCheckTimer at the end, so no further tick fires while this handler and any
        /// trigger action run.
        /// </summary>
        private void keyCheckTimer_Tick(object sender, System.EventArgs e)
        {
            StopKeyCheckTimer();

            // Sessions at real threshold
            if (this.keyCount > this.currentKeyThreshold
                && ((mouseLimitResult != string.Empty) || (keyLimitResult != string.Empty))
                && GlobalVariables.SessionDue == false)
            {
                // This branch is reached only when keyCount is strictly above the threshold, at
                // least one limit result string is set and no session is already due. A count
                // equal to the threshold falls to the else branch and shows 100%.
                if (systemTrayMenuKeyProgress != null)
                {
                    // keyboard only
                    if (mouseLimitResult == string.Empty)
                    {
                        // With no mouse limit configured, the keyboard count alone decides. The
                        // key bar is cleared, errorCount is reset, and the previous trigger kind
                        // is kept in lastTriggerActionBackup before KeyboardActivity is recorded.
                        this.errorCount = 0;
                        this.systemTrayMenuKeyProgress.Value = 0;
                        this.systemTrayMenuKeyLabel.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_KeyboardActivity, "0%");
                        this.lastTriggerActionBackup = lastTriggerAction;
                        this.lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.KeyboardActivity;
                        ExecuteTriggerAction(keyLimitResult,false);
                    }
                    else
                        // keyboard and mouse
                        if (mouseKeyEitherLimit == true)
                        {
                            // mouseKeyEitherLimit lets the keyboard count fire on its own even
                            // though a mouse limit exists. Both bars are cleared and the
                            // mouseOrKey mode flags mark the keyboard as the source.
                            this.errorCount = 0;
                            this.systemTrayMenuKeyProgress.Value = 0;
                            this.systemTrayMenuKeyLabel.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_KeyboardActivity, "0%");
                            this.systemTrayMenuMouseProgress.Value = 0;
                            this.systemTrayMenuMouseLabel.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_MouseActivity, "0%");
                            mouseOrKeyKeyMode = true;
                            mouseOrKeyMouseMode = false;
                            this.lastTriggerActionBackup = lastTriggerAction;
                            this.lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.KeyboardActivity;
                            ExecuteTriggerAction(keyLimitResult,false);
                        }
                        else if (this.mouseCount > this.currentMouseThreshold)
                        {
                            // Otherwise both counters must be over their thresholds. This case
                            // records MouseActivity as the trigger kind and passes keyLimitResult
                            // to ExecuteTriggerAction. If the mouse count is not over its
                            // threshold, nothing happens and both bars keep their values.
                            this.errorCount = 0;
                            this.systemTrayMenuKeyProgress.Value = 0;
                            this.systemTrayMenuKeyLabel.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_KeyboardActivity, "0%");
                            this.systemTrayMenuMouseProgress.Value = 0;
                            this.systemTrayMenuMouseLabel.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_MouseActivity, "0%");
                            this.lastTriggerActionBackup = lastTriggerAction;
                            this.lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.MouseActivity;
                            ExecuteTriggerAction(keyLimitResult,false);
                        }
                }
            }
            else
            {
                // Runs when the count has not passed the threshold, when a session is already due,
                // or when no limit result is set. The key bar then shows keyCount as a percentage
                // of currentKeyThreshold.
                if (systemTrayMenuKeyProgress != null)
                {
                    // Update progress indicator to reflect progress to threshold

                    if (this.keyCount < this.currentKeyThreshold)
                    {
                        // Example: keyCount 250 with threshold 1000 gives 25. The bar and label
                        // are written only when the rounded percentage changes. Counts at or over
                        // the threshold skip the division and pin the bar at 100; this includes
                        // any non-negative count when the threshold is zero.
                        int newValue = Convert.ToInt32(((float)this.keyCount / (float)this.currentKeyThreshold) * 100f);
                        if (newValue != this.systemTrayMenuKeyProgress.Value)
                        {
                            this.systemTrayMenuKeyProgress.Value = newValue;
                            this.systemTrayMenuKeyLabel.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_KeyboardActivity, newValue + "%");
                        }
                    }
                    else
                    {
                        this.systemTrayMenuKeyProgress.Value = 100;
                        this.systemTrayMenuKeyLabel.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_KeyboardActivity, "100%");
                    }
                }
            }

            // Micropause at real threshold
            if (this.keyCountMicro > this.currentKeyThresholdMicro
                && (keyLimitResultMicro != string.Empty || mouseLimitResultMicro != string.Empty)
                && GlobalVariables.MicroPauseDue == false)
            {
                // Makes the same decision as the session half, using the Micro counters,
                // thresholds, result strings and controls and checking MicroPauseDue. It runs on
                // every tick whatever the session half did.
                if (systemTrayMenuKeyProgressMicro != null)
                {
                    // keyboard only
                    if (mouseLimitResultMicro == string.Empty)
                    {
                        this.errorCountMicro = 0;
                        this.systemTrayMenuKeyProgressMicro.Value = 0;
                        this.systemTrayMenuKeyLabelMicro.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_KeyboardActivity, "0%");
                        this.lastTriggerActionBackup = lastTriggerAction;
                        this.lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.KeyboardActivity;
                        ExecuteTriggerAction(keyLimitResultMicro, false);
                    }
                    else
                        // keyboard and mouse
                        if (mouseKeyEitherLimitMicro == true)
                        {
                            this.errorCountMicro = 0;
                            this.systemTrayMenuKeyProgressMicro.Value = 0;
                            this.systemTrayMenuKeyLabelMicro.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_KeyboardActivity, "0%");
                            this.systemTrayMenuMouseProgressMicro.Value = 0;
                            this.systemTrayMenuMouseLabelMicro.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_MouseActivity, "0%");
                            // These are the same mouseOrKey flags the session half sets; there is
                            // no Micro copy of them.
                            mouseOrKeyKeyMode = true;
                            mouseOrKeyMouseMode = false;
                            this.lastTriggerActionBackup = lastTriggerAction;
                            this.lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.KeyboardActivity;
                            ExecuteTriggerAction(keyLimitResultMicro, false);
                        }
                        else if (this.mouseCountMicro > this.currentMouseThresholdMicro)
                        {
                            // Records MouseActivity and passes keyLimitResultMicro, just as the
                            // session half passes keyLimitResult.
                            this.errorCountMicro = 0;
                            this.systemTrayMenuKeyProgressMicro.Value = 0;
                            this.systemTrayMenuKeyLabelMicro.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_KeyboardActivity, "0%");
                            this.systemTrayMenuMouseProgressMicro.Value = 0;
                            this.systemTrayMenuMouseLabelMicro.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_MouseActivity, "0%");
                            this.lastTriggerActionBackup = lastTriggerAction;
                            this.lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.MouseActivity;
                            ExecuteTriggerAction(keyLimitResultMicro, false);
                        }
                }
            }
            else
            {
                if (systemTrayMenuKeyProgressMicro != null)
                {
                    // Update progress indicator to reflect progress to threshold
                    if (this.keyCountMicro < this.currentKeyThresholdMicro)
                    {
                        // Example: keyCountMicro 30 with threshold 120 gives 25%.
                        int newValue = Convert.ToInt32(((float)this.keyCountMicro / (float)this.currentKeyThresholdMicro) * 100f);
                        if (newValue != this.systemTrayMenuKeyProgressMicro.Value)
                        {
                            this.systemTrayMenuKeyProgressMicro.Value = newValue;
                            systemTrayMenuKeyLabelMicro.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_KeyboardActivity, newValue + "%");
                        }
                    }
                    else
                    {
                        systemTrayMenuKeyProgressMicro.Value = 100;
                        systemTrayMenuKeyLabelMicro.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_KeyboardActivity, "100%");
                    }
                }
            }
            
            StartKeyboardCheckTimer();
        }

        private void StopKeyCheckTimer()
        {
            keyCheckTimer.Stop();
        }

        #endregion

        #region Continuous Activity
        /// <summary>
        /// Creates and starts the timer only once. Later calls do nothing while the field is set,
        /// so the interval keeps the continuousActivityLength read at creation. Example: a length
        /// of 5 minutes gives 300000 ms.
        /// </summary>
        private void StartContinuousActivityTimer()
        {
            if (continuousActivityTimer == null)
            {
                continuousActivityTimer = new System.Windows.Forms.Timer();
                continuousActivityTimer.Interval = continuousActivityLength * 60000;
                continuousActivityTimer.Tick += new EventHandler(continuousActivityTimer_Tick);
                continuousActivityTimer.Start();
            }
        }

        /// <summary>
        /// Counts each interval in which the session key count or mouse count moved since the
        /// previous tick. An interval with no input leaves continuousActivityCount unchanged rather
        /// than clearing it. The timer is neither stopped nor restarted here, so it keeps its fixed
        /// period.
        /// </summary>
        private void continuousActivityTimer_Tick(object sender, System.EventArgs e)
        {
            if (keyCount != this.lastKeyValueForContinuousActivity
                || mouseCount != this.lastMouseValueForContinuousActivity)
            {
                continuousActivityCount++;
                Trace("ContinuousActivity");
            }

            // These snapshots, taken after the comparison, become the baseline for the next tick.
            this.lastMouseValueForContinuousActivity = this.mouseCount;
            this.lastKeyValueForContinuousActivity = this.keyCount;
        }

        #endregion

        #region Time without break timer
        /// <summary>
        /// Builds the timer once but re-reads MonitoringTimeWithoutBreak on every call, so a
        /// changed setting applies from the next tick. The tick handler calls this after every
        /// tick, which makes fifteen active ticks add up to the configured minutes.
        /// </summary>
        private void StartTimeWithoutBreakTimer()
        {
            if (timeWithoutBreak == null)
            {
                timeWithoutBreak = new System.Windows.Forms.Timer();
                timeWithoutBreak.Tick += new EventHandler(this.timeWithoutBreak_Tick);
            }

            timeWithoutBreakMins = DataAccess.MonitoringTimeWithoutBreak;

            // The date shown in notifications
            if (timeWithoutBreakCount == 0
                && reminderCount == 0)
            {
                // The date is stamped only at the start of a fresh run with no reminder pending,
                // so an ongoing run keeps its original start time.
                timeWithoutBreakDate = System.DateTime.Now;
            }

            // Clamping to one minute keeps the interval below positive; one minute gives 4000 ms
            // ticks.
            if (timeWithoutBreakMins < 1)
                timeWithoutBreakMins = 1;

            // Fifteen ticks make up timeWithoutBreakMins
            int millisecs = Convert.ToInt32(((((float)timeWithoutBreakMins * (float)60000) / (float)15)));
            // Example: 30 minutes gives 30 × 60000 / 15 = 120000 ms, so a reminder needs fifteen
            // consecutive two-minute ticks that each saw input.
            timeWithoutBreak.Interval = millisecs;
            timeWithoutBreak.Start();
            Trace("StartTimeWithoutBreak - Session");
        }

        /// <summary>
        /// Micropause twin of StartTimeWithoutBreakTimer, using MonitoringTimeWithoutBreakMicro and
        /// the Micro counters, date and timer.
        /// </summary>
        private void StartTimeWithoutBreakTimerMicro()
        {
            if (timeWithoutBreakMicro == null)
            {
                timeWithoutBreakMicro = new System.Windows.Forms.Timer();
                timeWithoutBreakMicro.Tick += new EventHandler(this.timeWithoutBreak_TickMicro);
            }

            timeWithoutBreakMinsMicro = DataAccess.MonitoringTimeWithoutBreakMicro;

            // The date shown in notifications
            if (timeWithoutBreakCountMicro == 0
                && reminderCountMicro == 0)
            {
                timeWithoutBreakDateMicro = System.DateTime.Now;
            }

            if (timeWithoutBreakMinsMicro < 1)
                timeWithoutBreakMinsMicro = 1;

            // Fifteen ticks make up timeWithoutBreakMinsMicro
            int millisecs = Convert.ToInt32(((((float)timeWithoutBreakMinsMicro * (float)60000) / (float)15)));
            timeWithoutBreakMicro.Interval = millisecs;
            timeWithoutBreakMicro.Start();
            Trace("StartTimeWithoutBreak - Micro");
        }

        /// <summary>
        /// A tick counts as active when either session counter changed since the last tick. Fifteen
        /// active ticks in a row fire the time-without-break trigger, while one idle tick starts
        /// the run over. The timer is stopped here and restarted at the end with freshly read
        /// settings.
        /// </summary>
        private void timeWithoutBreak_Tick(object sender, System.EventArgs e)
        {
            StopTimeWithoutBreakTimer();

            if (mouseCount != lastMouseValueForBreak
                || keyCount != lastKeyValueForBreak)
            {
                // timeWithoutBreakCountReminder keeps growing and is not cleared by this handler
                // when the run resets.
                timeWithoutBreakCount++;
                timeWithoutBreakCountReminder++;
                Trace("TimeWithoutBreak - Session - Incremented");
                
                if (timeWithoutBreakCount >= 15)
                {
                    // The baselines are zeroed while mouseCount and keyCount keep their values.
                    // The next tick therefore sees a change whenever either count is non-zero, so
                    // a new run can begin at once.
                    lastMouseValueForBreak = 0;
                    lastKeyValueForBreak = 0;
                    this.errorCount = 0;
                    
                    timeWithoutBreakCount = 0;
                    // The trigger fires only when no reminder is outstanding; otherwise the run
                    // still restarts and the bar still drops to zero.
                    if (reminderCount == 0)
                    {
                        timeWithoutBreakLastReminder = System.DateTime.Now;
                        this.lastTriggerActionBackup = lastTriggerAction;
                        this.lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Workingatacomputerforxtimewithoutbreak;
                        ExecuteTriggerAction(timeWithoutBreakResult,false); 
                    }
                    
                    this.systemTrayMenuComputerProgress.Value = 0;
                }
                else
                {
                    lastMouseValueForBreak = mouseCount;
                    lastKeyValueForBreak = keyCount;
                    // Example: 6 active ticks show 6 / 15 × 100 = 40 on the computer progress bar.
                    this.systemTrayMenuComputerProgress.Value = Convert.ToInt32((this.timeWithoutBreakCount / (float)15) * 100);
                }
            }
            else
            {
                // An idle tick counts as a break: the run resets, and when no reminder is pending
                // the run's start date moves to now.
                lastMouseValueForBreak = mouseCount;
                lastKeyValueForBreak = keyCount;
                timeWithoutBreakCount = 0;
                if (reminderCount == 0)
                {
                    timeWithoutBreakDate = System.DateTime.Now;
                }

                this.systemTrayMenuComputerProgress.Value = 0;
            }

            StartTimeWithoutBreakTimer();
            
        }

        /// <summary>
        /// Micropause twin of timeWithoutBreak_Tick that also traces current and baseline counts.
        /// Unlike the session version, it zeroes the Micro counters themselves after fifteen active
        /// ticks.
        /// </summary>
        private void timeWithoutBreak_TickMicro(object sender, System.EventArgs e)
        {
            StopTimeWithoutBreakTimerMicro();

            Trace("TimeWithoutBreak - Micro - " + this.mouseCountMicro.ToString());
            Trace("TimeWithoutBreak - Micro - " + lastMouseValueForBreakMicro.ToString());

            Trace("TimeWithoutBreak - Micro - " + this.keyCountMicro.ToString());
            Trace("TimeWithoutBreak - Micro - " + lastKeyValueForBreakMicro.ToString());

            if (this.mouseCountMicro != lastMouseValueForBreakMicro || this.keyCountMicro != lastKeyValueForBreakMicro)
            {
                timeWithoutBreakCountMicro++;
                timeWithoutBreakCountReminderMicro++;
                Trace("TimeWithoutBreak - Micro - Incremented");
                Trace("TimeWithoutBreak - Micro - iteration " + timeWithoutBreakCountMicro.ToString());

                if (timeWithoutBreakCountMicro >= 15)
                {
                    lastMouseValueForBreakMicro = 0;
                    lastKeyValueForBreakMicro = 0;
                    this.timeWithoutBreakCountMicro = 0;

                    Trace("TimeWithoutBreak - MicroRem - " + reminderCountMicro.ToString());
                    if (reminderCountMicro == 0)
                    {
                        // Saves the Micro counts as they stood when the break was triggered,
                        // before they are zeroed below.
                        keyCountMicroBreak = keyCountMicro;
                        mouseCountMicroBreak = mouseCountMicro;
                        timeWithoutBreakLastReminderMicro = System.DateTime.Now;
                        this.lastTriggerActionBackup = lastTriggerAction;
                        this.lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Workingatacomputerforxtimewithoutbreak;
                        ExecuteTriggerAction(timeWithoutBreakResultMicro,false); 
                    }

                    // With counters and baselines both at zero, the next tick counts as active
                    // only if new input arrives.
                    this.mouseCountMicro = 0;
                    this.keyCountMicro = 0;
                    this.errorCountMicro = 0;
                    this.systemTrayMenuComputerProgressMicro.Value = 0;
                }
                else
                {
                    lastMouseValueForBreakMicro = this.mouseCountMicro;
                    lastKeyValueForBreakMicro = this.keyCountMicro;
                    this.systemTrayMenuComputerProgressMicro.Value = Convert.ToInt32((this.timeWithoutBreakCountMicro / (float)15) * 100);
                }
            }
            else
            {
                lastMouseValueForBreakMicro = this.mouseCountMicro;
                lastKeyValueForBreakMicro = this.keyCountMicro;
                timeWithoutBreakCountMicro = 0;

                if (reminderCountMicro == 0)
                {
                    timeWithoutBreakDateMicro = System.DateTime.Now;
                }

                this.systemTrayMenuComputerProgressMicro.Value = 0;
            }

            StartTimeWithoutBreakTimerMicro();
        }

        private void StopTimeWithoutBreakTimer()
        {
            timeWithoutBreak.Stop();
        }

        private void StopTimeWithoutBreakTimerMicro()
        {
            timeWithoutBreakMicro.Stop();
        }

        #endregion

        #region Reset mouse and keyboard timer

        /// <summary>
        /// Arms the inactivity reset only when it is enabled and the configured minutes are
        /// positive; otherwise no timer is created or started. Example: 10 minutes gives 600000 ms.
        /// </summary>
        private void StartKeyboardMouseResetTimer()
        {
            // Reset mouse and keyboard counters after a period of inactivity
            if (DataAccess.MonitoringInactivityEnabled)
            {
                int millisecs = DataAccess.MonitoringInactivity * 60000;
                if (millisecs > 0)
                {
                    if (mouseKeyReset == null)
                    {
                        mouseKeyReset = new System.Windows.Forms.Timer();
                        mouseKeyReset.Tick += new EventHandler(this.mouseKeyReset_Tick);
                    }
                    mouseKeyReset.Interval = millisecs;
                    mouseKeyReset.Start();
                    Trace("StartKeyboardMouseReset");
                }
            }
        }

        /// <summary>
        /// Clears all session and Micro counters when neither session count moved over a whole
        /// interval; any movement only updates the baselines. Only keyCount and mouseCount are
        /// compared, so the Micro counts do not affect whether the reset happens.
        /// </summary>
        private void mouseKeyReset_Tick(object sender, System.EventArgs e)
        {
            mouseKeyReset.Stop();

            if (this.lastMouseValueForReset == this.mouseCount
                && this.lastKeyValueForReset == this.keyCount)
            {
                // The baselines are zeroed to match the zeroed counts, so the next interval resets
                // again only if no input arrives.
                this.lastMouseValueForReset = 0;
                this.lastKeyValueForReset = 0;
                
                this.mouseCount = 0;
                this.keyCount = 0;
                errorCount = 0;

                this.mouseCountMicro = 0;
                this.keyCountMicro = 0;
                errorCountMicro = 0;

                Trace("KeyboardMouseReset");
            }
            else
            {
                this.lastMouseValueForReset = this.mouseCount;
                this.lastKeyValueForReset = this.keyCount;
            }

            // Restarts with the interval set in StartKeyboardMouseResetTimer; the setting is not
            // re-read here.
            mouseKeyReset.Start();
        }
        private void StopKeyboardMouseResetTimer()
        {
            mouseKeyReset.Stop();
        }
        #endregion

        #region Scheduled times timer

        /// <summary>
        /// Refreshes the next-scheduled label and sessionNextScheduleSchedule from
        /// sessionScheduledTimes, then polls every 20 seconds. ProfileCollisionAvoidance runs after
        /// each start.
        /// </summary>
        private void StartSessionScheduledTimesTimer()
        {
            Trace("StartSessionScheduledTimes");
            if (sessionScheduledTimesTimer == null)
            {
                sessionScheduledTimesTimer = new System.Windows.Forms.Timer();
                sessionScheduledTimesTimer.Tick += new EventHandler(this.sessionScheduledTimesTimer_Tick);
            }

            this.systemTrayMenuScheduledLabel.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_SessionScheduled, RetrieveNextScheduledTime(this.sessionScheduledTimes));
            this.sessionNextScheduleSchedule = RetrieveNextScheduledTimeDate(this.sessionScheduledTimes);
            sessionScheduledTimesTimer.Interval = 20000; // 20 sec
            
            sessionScheduledTimesTimer.Start();
            ProfileCollisionAvoidance();
        }

        /// <summary>
        /// On a match, the session trigger fires and the label and next date are refreshed. The
        /// timer is not restarted here, so polling stops until StartSessionScheduledTimesTimer is
        /// called again. With no match, polling resumes at once.
        /// </summary>
        private void sessionScheduledTimesTimer_Tick(object sender, System.EventArgs e)
        {
            StopSessionScheduledTimesTimer();

            if (IsCurrentTimeInSchedule(sessionScheduledTimes))
            {
                Trace("SessionScheduledTime");
                lastScheduledTime = System.DateTime.Now;
                this.lastTriggerActionBackup = lastTriggerAction;
                this.lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.AtAScheduledTime;
                ExecuteTriggerAction("session",false);
                this.systemTrayMenuScheduledLabel.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_SessionScheduled, RetrieveNextScheduledTime(this.sessionScheduledTimes));
                this.sessionNextScheduleSchedule = RetrieveNextScheduledTimeDate(this.sessionScheduledTimes);
                ProfileCollisionAvoidance();
            }
            else
                StartSessionScheduledTimesTimer();
        }

        private void StopSessionScheduledTimesTimer()
        {
            sessionScheduledTimesTimer.Stop();
        }

        #endregion

        #region Periodic interval timer session

        /// <summary>
        /// Labels the next periodic session as now plus sessionPeriodicInterval divided by 60000
        /// minutes. The timer interval itself comes from TimerGetSessionInterval, which may add
        /// random variation.
        /// </summary>
        private void StartSessionPeriodicIntervalTimer()
        {   
            Trace("StartSessionPeriodic");
            if (sessionPeriodicIntervalTimer == null)
            {
                sessionPeriodicIntervalTimer = new System.Windows.Forms.Timer();
                sessionPeriodicIntervalTimer.Tick += new EventHandler(this.sessionPeriodicIntervalTimer_Tick);
            }

            this.systemTrayMenuPeriodicLabel.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_SessionPeriodic, FunctionConvertDateToText(System.DateTime.Now.AddMinutes((double)(this.sessionPeriodicInterval / 60000))));
            this.sessionNextSchedulePeriodic = System.DateTime.Now.AddMinutes((double)(this.sessionPeriodicInterval / 60000));
            sessionPeriodicIntervalTimer.Interval = TimerGetSessionInterval();

            sessionPeriodicIntervalTimer.Start();
            ProfileCollisionAvoidance();
        }

        /// <summary>
        /// Arms the re-alert timer and enables the Remind Again menu item; zero asks for the
        /// configured re-alert delay and other values are used as given. Example:
        /// StartSessionReminderTimer(0) with ReAlert 15 uses 900000 ms, and with ReAlert 0 falls
        /// back to 1800000 ms.
        /// </summary>
        public void StartSessionReminderTimer(int millisecs)
        {
            Trace("StartSessionReminder");
            if (sessionReminderTimer == null)
            {
                sessionReminderTimer = new System.Windows.Forms.Timer();
                sessionReminderTimer.Tick += new EventHandler(this.sessionReminderTimer_Tick);
            }

            if (millisecs == 0)
            {
                sessionReminderTimer.Interval = TimerGetSessionReminder();
            }
            else
            {
                sessionReminderTimer.Interval = millisecs;                
            }
            Trace("StartSessionReminder - " + sessionReminderTimer.Interval);

            sessionReminderTimer.Start();
            systemTrayMenuRemindAgain.Enabled = true;
        }

        /// <summary>
        /// Unlike the NoUI variants, this one also disables the Remind Again item.
        /// </summary>
        private void StopSessionReminderTimer()
        {
            Trace("StopSessionReminder");
            sessionReminderTimer.Stop();
            systemTrayMenuRemindAgain.Enabled = false;
			
			// Gets disconnected in some situations otherwise - so reset everything
			if (slideUp != null) slideUp.SetReminderPeriod(0);
        }

        /// <summary>
        /// Stops the reminder timer only, leaving the menu item and the slide-up window as they
        /// are.
        /// </summary>
        public void StopSessionReminderTimerNoUI()
        {
            Trace("StopSessionReminder");
            sessionReminderTimer.Stop();
        }

        /// <summary>
        /// Resets the slide-up reminder period before stopping, and leaves the Remind Again item's
        /// enabled state untouched.
        /// </summary>
        public void StopSessionReminderTimerNoUIReset()
        {
            Trace("StopSessionReminder");
			// Gets disconnected in some situations otherwise - so reset everything
			if (slideUp != null) slideUp.SetReminderPeriod(0);
            sessionReminderTimer.Stop();
        }

        /// <summary>
        /// Fires the periodic session only while the main form is not running; the timer is stopped
        /// before the trigger and is not restarted here. While the main form runs, the timer keeps
        /// going, so the check repeats after the same interval. In both cases the label and
        /// sessionNextSchedulePeriodic move one interval ahead.
        /// </summary>
        private void sessionPeriodicIntervalTimer_Tick(object sender, System.EventArgs e)
        {
            if (GlobalVariables.MainFormRunning == false)
			{
                Trace("SessionPeriodic");
                lastScheduledTime = System.DateTime.Now;
                StopSessionPeriodicIntervalTimer();
                this.lastTriggerActionBackup = lastTriggerAction;
                this.lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.AtAPeriodicInterval;
                ExecuteTriggerAction("session", false);
			}
			else
			{
				this.Trace("SessionPeriodic - Main Form Running");
			}

            this.systemTrayMenuPeriodicLabel.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_SessionPeriodic, FunctionConvertDateToText(System.DateTime.Now.AddMinutes((double)(this.sessionPeriodicInterval / 60000))));
            sessionNextSchedulePeriodic = System.DateTime.Now.AddMinutes((double)(this.sessionPeriodicInterval / 60000));
            ProfileCollisionAvoidance();
		}

        private void StopSessionPeriodicIntervalTimer()
        {
            sessionPeriodicIntervalTimer.Stop();
        }

        #endregion

        #region Scheduled times timer

        /// <summary>
        /// Micropause twin of StartSessionScheduledTimesTimer, using microPauseScheduledTimes and
        /// its own label and next date.
        /// </summary>
        private void StartMicropauseScheduledTimesTimer()
        {
            Trace("StartMicroShcheduled");
            if (microPauseScheduledTimesTimer == null)
            {
                microPauseScheduledTimesTimer = new System.Windows.Forms.Timer();
                microPauseScheduledTimesTimer.Tick += new EventHandler(this.microPauseScheduledTimesTimer_Tick);
            }

            this.systemTrayMenuScheduledLabelMicro.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_MicroScheduled, RetrieveNextScheduledTime(this.microPauseScheduledTimes));
            this.microNextScheduleSchedule = RetrieveNextScheduledTimeDate(this.microPauseScheduledTimes);
            microPauseScheduledTimesTimer.Interval = 20000; // 20 sec

            microPauseScheduledTimesTimer.Start();
            ProfileCollisionAvoidance();
        }

        /// <summary>
        /// Unlike the session version, this handler resumes polling after a match as well, and the
        /// restart also refreshes the next-scheduled label.
        /// </summary>
        private void microPauseScheduledTimesTimer_Tick(object sender, System.EventArgs e)
        {
            StopMicropauseScheduledTimesTimer();

            if (IsCurrentTimeInSchedule(microPauseScheduledTimes))
            {
                Trace("MicroScheduled");
                lastScheduledTime = System.DateTime.Now;
                this.lastTriggerActionBackup = lastTriggerAction;
                this.lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.AtAScheduledTime;
                ExecuteTriggerAction("micropause",false);
            }

            StartMicropauseScheduledTimesTimer();
        }

        private void StopMicropauseScheduledTimesTimer()
        {
            microPauseScheduledTimesTimer.Stop();
        }

        #endregion

        #region Periodic interval timer micropause
        /// <summary>
        /// Labels the next micropause as now plus microPausePeriodicInterval divided by 60000
        /// minutes, and arms the timer from MicroControl__Interval.
        /// </summary>
        private void StartMicropausePeriodicIntervalTimer()
        {   
            Trace("StartMicroPeriodic");
            if (microPausePeriodicIntervalTimer == null)
            {
                microPausePeriodicIntervalTimer = new System.Windows.Forms.Timer();
                microPausePeriodicIntervalTimer.Tick += new EventHandler(this.microPausePeriodicIntervalTimer_Tick);
            }

            this.systemTrayMenuPeriodicLabelMicro.Text = string.Format(BeltaZa.Client.RichClient.Properties.Resources.FormHidden_MicroPeriodic, FunctionConvertDateToText(System.DateTime.Now.AddMinutes((double)(this.microPausePeriodicInterval / 60000))));
            this.microNextSchedulePeriodic = System.DateTime.Now.AddMinutes((double)(this.microPausePeriodicInterval / 60000));
            microPausePeriodicIntervalTimer.Interval = TimerGetMicropauseInterval();

            microPausePeriodicIntervalTimer.Start();
            ProfileCollisionAvoidance();
        }

        /// <summary>
        /// Fires without checking the main form or any due flag, then rearms at once, so
        /// micropauses repeat every configured interval.
        /// </summary>
        private void microPausePeriodicIntervalTimer_Tick(object sender, System.EventArgs e)
        {
            Trace("MicroPeriodic");
            StopMicropausePeriodicIntervalTimer();
            this.lastTriggerActionBackup = lastTriggerAction;
            this.lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.AtAPeriodicInterval;
            ExecuteTriggerAction("micropause",false);
            StartMicropausePeriodicIntervalTimer();
        }

        private void StopMicropausePeriodicIntervalTimer()
        {
            microPausePeriodicIntervalTimer.Stop();
        }        
        #endregion

        #region Periodic interval timer bulletbreak
        /// <summary>
        /// The trace line and the interval each call TimerGetBulletbreakInterval, which uses the
        /// same formula both times. An exception from Start is swallowed, leaving the timer as it
        /// was.
        /// </summary>
        private void StartBulletbreakPeriodicIntervalTimer()
        {
            Trace("StartBulletPeriodic (next:" + System.DateTime.Now.AddMilliseconds(TimerGetBulletbreakInterval()).ToString());
            
            if (bulletBreakPeriodicIntervalTimer == null)
            {
                bulletBreakPeriodicIntervalTimer = new System.Windows.Forms.Timer();
                bulletBreakPeriodicIntervalTimer.Tick += new EventHandler(this.bulletBreakPeriodicIntervalTimer_Tick);
            }

            bulletBreakPeriodicIntervalTimer.Interval = TimerGetBulletbreakInterval();
            try
            {
                bulletBreakPeriodicIntervalTimer.Start();
            }
            catch
            {
            }
        }  

        /// <summary>
        /// Fires the bullet-break trigger and rearms the timer without checking any due or running
        /// flags.
        /// </summary>
        private void bulletBreakPeriodicIntervalTimer_Tick(object sender, System.EventArgs e)
        {
            Trace("BulletPeriodic");

            StopBulletbreakPeriodicIntervalTimer();
            this.lastTriggerActionBackup = lastTriggerAction;
            this.lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.AtAPeriodicInterval;
            ExecuteTriggerAction("bulletbreak",false);
            StartBulletbreakPeriodicIntervalTimer(); 
        }  

        private void StopBulletbreakPeriodicIntervalTimer()
        {
            bulletBreakPeriodicIntervalTimer.Stop();
        }
        #endregion

        #region Timer Functions
        /// <summary>
        /// Converts the configured session interval to milliseconds. Only intervals strictly over
        /// ten minutes with a positive VaryBy are shifted, by a random amount of up to plus or
        /// minus VaryBy minutes, so exactly ten minutes is never varied.
        /// </summary>
        private int TimerGetSessionInterval()
        {
            int int32_Millisecs = DataAccess.SessionControl__Interval * 60000;
            if (int32_Millisecs > 10 * 60000 && DataAccess.SessionControl__VaryBy > 0)
            {
                Random randomise = new Random((int)DateTime.Now.Ticks);
                // Example: Interval 30 and VaryBy 5 give 1800000 ms. If Next returns -40, the
                // shift is 300000 × -40 / 100 = -120000, giving 1680000 ms; the full range is
                // 1500000 to 2100000 ms. A new Random seeded from the clock is built on each call.
                int int32_VaryBy = DataAccess.SessionControl__VaryBy * 60000 * randomise.Next(-100, 101) / 100;
                int32_Millisecs = int32_Millisecs + int32_VaryBy;
            }
            return int32_Millisecs;
        }

        /// <summary>
        /// A non-positive ReAlert setting falls back to 30 minutes, so this method never returns
        /// zero or less.
        /// </summary>
        private int TimerGetSessionReminder()
        {
            int int32_Millisecs = DataAccess.SessionControl__ReAlert * 60000;
            if (int32_Millisecs <= 0)
                int32_Millisecs = 30 * 60000;
            return int32_Millisecs;
        }

        /// <summary>
        /// No lower bound or variation is applied here. Like the other converters it multiplies in
        /// int, which holds results only up to 35791 minutes.
        /// </summary>
        private int TimerGetMicropauseInterval()
        {
            return DataAccess.MicroControl__Interval * 60000;
        }

        private int TimerGetBulletbreakInterval()
        {
            return DataAccess.BulletControl__Interval * 60000;
        }

        /// <summary>
        /// Shows or hides every item in addedMenuItemsSession; no other menu items are touched.
        /// </summary>
        private void SystemTraySessionEnabled(bool visible)
        {
            // Make sure we have the session menu items only
            foreach (System.Windows.Forms.ToolStripItem item in addedMenuItemsSession)
            {
                item.Visible = visible;
            }
        }

        /// <summary>
        /// When the micropause system is disabled, the Micro items are hidden whatever visible
        /// says.
        /// </summary>
        private void SystemTrayMicroEnabled(bool visible)
        {
            if (DataAccess.MicropauseControl_SystemEnabled)
            {
                // Make sure we have the micropause menu items only
                foreach (System.Windows.Forms.ToolStripItem item in addedMenuItemsMicro)
                {
                    item.Visible = visible;
                }
            }
            else
            {
                foreach (System.Windows.Forms.ToolStripItem item in addedMenuItemsMicro)
                {
                    item.Visible = false;
                }                
            }
        }        

        /// <summary>
        /// Does nothing when the tray icon has no context menu; otherwise the Read Message item is
        /// shown exactly when msgReceived is set.
        /// </summary>
        private void SystemTrayMenuText()
        {
            if (sysTrayIcon.ContextMenuStrip != null)
            {
                if (msgReceived)
                {
                    this.systemTrayMenuReadMessage.Visible = true;
                }
                else
                {
                    this.systemTrayMenuReadMessage.Visible = false;
                }
            }
        }

        /// <summary>
        /// Picks the first frame of the alert icon and starts iconAnimateTimer, resetting the
        /// animation position and repeat count so the animation starts over. A message takes
        /// precedence over any due break; otherwise a due micropause wins, and every other case
        /// shows the session-due icon.
        /// </summary>
        private void SystemTrayActiveIcon()
        {
            // Windows versions below 5.1, meaning a major version under 5 or exactly 5.0, get the
            // low-resolution icons; the message icons have no low-resolution form here.
            bool lowRes = false;
            if (System.Environment.OSVersion.Version.Major < 5
                || (System.Environment.OSVersion.Version.Major == 5 && System.Environment.OSVersion.Version.Minor == 0))
            {
                lowRes = true;
            }

            alertAnimationIconsPos = 0;
            alertAnimationIconsRepeat = 0;
            if (messageAnimating)
            {
                if (GlobalVariables.MicroPauseDue || GlobalVariables.SessionDue)
                {
                    // New message and session due
                    this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MailReceivedDue0;
                }
                else
                {
                    // New Message - no session due
                    this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MailReceivedNormal0;
                }
            }
            else if (GlobalVariables.MicroPauseDue)
            {
                if (lowRes)
                {
                    this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MicropauseDueNew3_LowRes;
                }
                else
                {
                    this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MicropauseDueNew3;
                }
            }
            else
            {
                if (lowRes)
                {
                    this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.SessionDue0_LowRes;
                }
                else
                {
                    this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.SessionDue0;
                }
            }

            // Any exception from starting the animation timer is swallowed, leaving the chosen
            // icon in place.
            try
            {
                this.iconAnimateTimer.Start();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the tray tooltip in a fixed priority: received message, then session due, then
        /// micropause due, then the normal text. The overdue text, with the time since
        /// lastSessionDue, is used only for an active reminder while the server connection works.
        /// The connection-down suffix is appended whenever the connection has failed.
        /// </summary>
        private void SystemTrayStaticIconText()
        {
            string iconText = string.Empty;
            if (msgReceived)
            {
                iconText = BeltaZa.Client.RichClient.Properties.Resources.TaskTrayIconToolTip_MessageReceived;
            }
            else if (GlobalVariables.SessionDue)
            {
                if (activeReminder)
                {
                    if (GlobalVariables.ServerConnectionFailed)
                    {
                        iconText = BeltaZa.Client.RichClient.Properties.Resources.TaskTrayIconToolTip_SessionDue;
                    }
                    else
                    {
                        iconText = string.Format(BeltaZa.Client.RichClient.Properties.Resources.TaskTrayIconToolTip_SessionOverdue, this.FunctionConvertTimespanToText(this.lastSessionDue));
                    }
                }
                else
                {
                    iconText = BeltaZa.Client.RichClient.Properties.Resources.TaskTrayIconToolTip_SessionDue;
                }
            }
            else if (GlobalVariables.MicroPauseDue)
            {
                iconText = BeltaZa.Client.RichClient.Properties.Resources.TaskTrayIconToolTip_MicropauseDue;
            }
            else
            {
                iconText = BeltaZa.Client.RichClient.Properties.Resources.TaskTrayIconToolTip_Normal;
            }

            if (GlobalVariables.ServerConnectionFailed)
            {
                iconText = iconText + BeltaZa.Client.RichClient.Properties.Resources.TaskTrayIconToolTip_ConnectionDown;
            }

            // Keeps the tooltip to at most 63 characters: a 70-character text becomes its first 60
            // characters plus three dots.
            if (iconText.Length > 63)
            {
                // Truncate
                iconText = iconText.Substring(0, 60) + "...";
            }

            this.sysTrayIcon.Text = iconText;

        }
        
        #endregion
    }
}
