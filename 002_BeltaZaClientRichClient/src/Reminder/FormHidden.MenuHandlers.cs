#region Using Directives

using BeltaZa.Client.RichClient.RichClientRef;
using BeltaZa.Framework.Universal.Enums;

using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#endregion Using Directives

namespace BeltaZa.Client.RichClient.Reminder
{
    /// <summary>
    /// Reminder form.
    /// </summary>
    public partial class FormHidden : Form
    {
        #region Events

        #region System Tray Context Menu

        /// <summary>
        /// Handles the CheckedChanged event of the systemTrayMenuFullSessionsEnabled control.
        /// Switches state between on and off (enable / disable).
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void systemTrayMenuFullSessionsEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // The preference is stored before the tray state is changed, so tray code that reads
            // preferences sees the new value.
            GlobalVariables.MainForm.SetPreferencesSessionsEnabled(systemTrayMenuFullSessionsEnabled.Checked);
            SystemTraySessionEnabled(systemTrayMenuFullSessionsEnabled.Checked);
        }

        /// <summary>
        /// Handles the CheckedChanged event of the systemTrayMenuMicropausesEnabled control.
        /// Switches state between on and off (enable / disable).
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void systemTrayMenuMicropausesEnabled_CheckedChanged(object sender, EventArgs e)
        {
            GlobalVariables.MainForm.SetPreferencesMicroEnabled(systemTrayMenuMicropausesEnabled.Checked);
            SystemTrayMicroEnabled(systemTrayMenuMicropausesEnabled.Checked);
        }

        /// <summary>
        /// Handles the CheckedChanged event of the systemTrayMenuBulletBreaksEnabled control.
        /// Switches state between on and off (enable / disable).
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void systemTrayMenuBulletBreaksEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // Bullet breaks have no tray indicator of their own, so only the preference changes.
            GlobalVariables.MainForm.SetPreferencesBulletsEnabled(systemTrayMenuBulletBreaksEnabled.Checked);
        }

        /// <summary>
        /// Handles the Click event of the systemTrayMenuEnableAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void systemTrayMenuEnableAll_Click(object sender, EventArgs e)
        {
            // Checked is set only when it differs. If the CheckedChanged handler above is
            // attached, setting it also writes the preference and updates the tray, so the extra
            // calls here repeat that work.
            if (!systemTrayMenuFullSessionsEnabled.Checked)
            {
                systemTrayMenuFullSessionsEnabled.Checked = true;
                SystemTraySessionEnabled(true);
            }

            if (!systemTrayMenuMicropausesEnabled.Checked)
            {
                // Micropauses are switched on only when the system level allows them. Otherwise
                // the item stays unchecked.
                if (DataAccess.MicropauseControl_SystemEnabled)
                {
                    systemTrayMenuMicropausesEnabled.Checked = true;
                    SystemTrayMicroEnabled(true);
                }
            }

            if (!systemTrayMenuBulletBreaksEnabled.Checked)
            {
                systemTrayMenuBulletBreaksEnabled.Checked = true;
            }

            // Preferences are written even for items that were already checked, so stored settings
            // always end up matching the menu.
            GlobalVariables.MainForm.SetPreferencesSessionsEnabled(true);
            if (DataAccess.MicropauseControl_SystemEnabled)
            {
                GlobalVariables.MainForm.SetPreferencesMicroEnabled(true);
            }
            GlobalVariables.MainForm.SetPreferencesBulletsEnabled(true);
        }

        /// <summary>
        /// Handles the Click event of the systemTrayMenuDisableAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void systemTrayMenuDisableAll_Click(object sender, EventArgs e)
        {
            if (systemTrayMenuFullSessionsEnabled.Checked)
            {
                systemTrayMenuFullSessionsEnabled.Checked = false;
                SystemTraySessionEnabled(false);
            }

            // The micropause item is unchecked regardless of the system flag, but the preference
            // below is written only when the system flag allows micropauses.
            if (systemTrayMenuMicropausesEnabled.Checked)
            {
                systemTrayMenuMicropausesEnabled.Checked = false;
                SystemTrayMicroEnabled(false);
            }

            if (systemTrayMenuBulletBreaksEnabled.Checked)
            {
                systemTrayMenuBulletBreaksEnabled.Checked = false;
            }

            GlobalVariables.MainForm.SetPreferencesSessionsEnabled(false);
            // The micropause preference is left alone when micropauses are disabled at system
            // level, matching the enable path above.
            if (DataAccess.MicropauseControl_SystemEnabled)
            {
                GlobalVariables.MainForm.SetPreferencesMicroEnabled(false);
            }
            GlobalVariables.MainForm.SetPreferencesBulletsEnabled(false);
        }

        /// <summary>
        /// Handles the Click event of the systemTrayMenuDemonstrationMessage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void systemTrayMenuDemonstrationMessage_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == false) // Must not have download in progress.
            {
                // These flags must be set before the display call reads them. msgReceived is true
                // only for the length of ExecuteMessageRead and is cleared afterwards.
                messageEmulating = true;
                msgReceived = true;
                messageAnimating = true;
                DisplayReminderEmulatePause();
                // messageNoCollision is set only after the emulated pause display has already run.
                messageNoCollision = true;

                ExecuteMessageRead(false);

                msgReceived = false;
            }
        }

        /// <summary>
        /// Handles the Click event of the backToNormalToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void backToNormalToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == false) // Must not have download in progress.
            {
                msgReceived = false;
                // Clearing both due flags stops a later double-click from bringing the cleared
                // reminder back.
                GlobalVariables.SessionDue = false;
                GlobalVariables.MicroPauseDue = false;

                // We must reset the reminder action so that the next reminder is able to switch the 
                // UI, such as does not throw away the transition to emulation back to normal.
                GlobalVariables.LastReminderAction = Enums.ReminderAction.Postsession;

                // Reset urgency level - if an active urgency level is continued during the Back To Normal act
                // it is possible to hit a max urgency level without this being reset.
                GlobalVariables.UrgencyLevel = 0;

                GlobalVariables.MainForm.ReminderAdjustAction("session");

                // The interval and scheduled timers are resumed only if the reminder timer was
                // running. A null timer means that trigger kind is not configured.
                if (sessionReminderTimer.Enabled == true)
                {
                    StopSessionReminderTimer();
                    // Resume periodic interval timer, if configured.
                    if (sessionPeriodicIntervalTimer != null)
                    {
                        StartSessionPeriodicIntervalTimer();
                    }

                    // Resume scheduled times timer, if configured.
                    if (sessionScheduledTimesTimer != null)
                    {
                        StartSessionScheduledTimesTimer();
                    }
                }

                // The tray icon goes back to its static state in every non-download case.
                SystemTrayStaticIcon();
            }
        }

        /// <summary>
        /// Handles the Click event of the emulateSessionDueMouseToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void emulateSessionDueMouseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // While content is downloading, the client is started instead of emulating.
            if (DownloadingContent == true) // Must not have download in progress.
            {
                // Instead, spawn client to resolve deadlock.
                SpawnClientApplicationBasic();
            }
            else
            {
                // The real trigger is swapped out only for this call and put back afterwards, so
                // the demonstration does not change what the reminder engine treats as the live
                // trigger. The restore runs only once ExecuteTriggerAction returns.
                Enums.TriggerAction savedTrigger = lastTriggerAction;
                lastTriggerAction = Enums.TriggerAction.ActiveMouse;
                ExecuteTriggerAction("session", true);
                lastTriggerAction = savedTrigger;
            }
        }

        /// <summary>
        /// Handles the Click event of the emulateSessionDueKeyboardToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void emulateSessionDueKeyboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == true) // Must not have download in progress.
            {
                // Instead, spawn client to resolve deadlock.
                SpawnClientApplicationBasic();
            }
            else
            {
                Enums.TriggerAction savedTrigger = lastTriggerAction;
                lastTriggerAction = Enums.TriggerAction.ActiveKeyboard;
                ExecuteTriggerAction("session", true);
                lastTriggerAction = savedTrigger;
            }
        }

        /// <summary>
        /// Handles the Click event of the systemTrayMenuDemonstrationBulletBreak control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void systemTrayMenuDemonstrationBulletBreak_Click(object sender, EventArgs e)
        {
            ExecuteTriggerAction("bulletbreak", true);
        }

        /// <summary>
        /// Handles the Click event of the systemTrayMenuDelay1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void systemTrayMenuDelay1_Click(object sender, EventArgs e)
        {
            // The running reminder timer is stopped without touching the UI first, so the snooze
            // restarts from zero instead of adding to time already counted.
            StopSessionReminderTimerNoUI();
            // Convert.ToInt32 rounds the double TotalMilliseconds to the nearest whole number and
            // throws OverflowException above int.MaxValue, so a snooze setting must stay under
            // about 24.8 days. For example, 10 minutes gives 600000. The other snooze items use
            // the same conversion.
            StartSessionReminderTimer(Convert.ToInt32(Properties.Settings.Default.FormHidden_SnoozePeriod1.TotalMilliseconds));
            if (slideUp != null)
            {
                // slideUp is null when no slide-up window exists. The number passed matches the
                // snooze setting used above (1 to 8) and must be kept in step with it.
                slideUp.SetReminderPeriod(1);
            }
        }

        /// <summary>
        /// Handles the Click event of the systemTrayMenuDelay2 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void systemTrayMenuDelay2_Click(object sender, EventArgs e)
        {
            StopSessionReminderTimerNoUI();
            StartSessionReminderTimer(Convert.ToInt32(Properties.Settings.Default.FormHidden_SnoozePeriod2.TotalMilliseconds));
            if (slideUp != null)
            {
                slideUp.SetReminderPeriod(2);
            }
        }

        /// <summary>
        /// Handles the Click event of the systemTrayMenuDelay3 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void systemTrayMenuDelay3_Click(object sender, EventArgs e)
        {
            StopSessionReminderTimerNoUI();
            StartSessionReminderTimer(Convert.ToInt32(Properties.Settings.Default.FormHidden_SnoozePeriod3.TotalMilliseconds));
            if (slideUp != null)
            {
                slideUp.SetReminderPeriod(3);
            }
        }

        /// <summary>
        /// Handles the Click event of the systemTrayMenuDelay4 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void systemTrayMenuDelay4_Click(object sender, EventArgs e)
        {
            StopSessionReminderTimerNoUI();
            StartSessionReminderTimer(Convert.ToInt32(Properties.Settings.Default.FormHidden_SnoozePeriod4.TotalMilliseconds));
            if (slideUp != null)
            {
                slideUp.SetReminderPeriod(4);
            }
        }

        /// <summary>
        /// Handles the Click event of the systemTrayMenuDelay5 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void systemTrayMenuDelay5_Click(object sender, EventArgs e)
        {
            StopSessionReminderTimerNoUI();
            StartSessionReminderTimer(Convert.ToInt32(Properties.Settings.Default.FormHidden_SnoozePeriod5.TotalMilliseconds));
            if (slideUp != null)
            {
                slideUp.SetReminderPeriod(5);
            }
        }

        /// <summary>
        /// Handles the Click event of the systemTrayMenuDelay6 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void systemTrayMenuDelay6_Click(object sender, EventArgs e)
        {
            StopSessionReminderTimerNoUI();
            StartSessionReminderTimer(Convert.ToInt32(Properties.Settings.Default.FormHidden_SnoozePeriod6.TotalMilliseconds));
            if (slideUp != null)
            {
                slideUp.SetReminderPeriod(6);
            }
        }

        /// <summary>
        /// Handles the Click event of the systemTrayMenuDelay7 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void systemTrayMenuDelay7_Click(object sender, EventArgs e)
        {
            StopSessionReminderTimerNoUI();
            StartSessionReminderTimer(Convert.ToInt32(Properties.Settings.Default.FormHidden_SnoozePeriod7.TotalMilliseconds));
            if (slideUp != null)
            {
                slideUp.SetReminderPeriod(7);
            }
        }

        /// <summary>
        /// Handles the Click event of the systemTrayMenuDelay8 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void systemTrayMenuDelay8_Click(object sender, EventArgs e)
        {
            StopSessionReminderTimerNoUI();
            StartSessionReminderTimer(Convert.ToInt32(Properties.Settings.Default.FormHidden_SnoozePeriod8.TotalMilliseconds));
            if (slideUp != null)
            {
                slideUp.SetReminderPeriod(8);
            }
        } 

        #endregion System Tray Context Menu

        /// <summary>
        /// Handles the Click event of the systemTrayMenuReadMessage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void systemTrayMenuReadMessage_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == true) // Must not have download in progress.
            {
                SpawnClientApplicationBasic();
            }
            else
            {
                // While the setup wizard is pending, the client is started without switches.
                if (Properties.Settings.Default.Program_SetupWizard)
                {
                    SpawnClientApplicationBasic();
                }
                else
                {
                    SpawnClientApplication("/M");
                }
            }
        }

        #region Emulation

        /// <summary>
        /// Handles the Click event of the MenuPeriodicToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuPeriodicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == true) // Must not have download in progress.
            {
                SpawnClientApplicationBasic();
            }
            else
            {
                // emulating is set before the display call so the rest of the flow treats this run
                // as a demonstration.
                emulating = true;

                Enums.TriggerAction savedTrigger = lastTriggerAction;
                lastTriggerAction = Enums.TriggerAction.PeriodicInterval;
                DisplayReminderEmulatePause();

                GlobalVariables.MainForm.ReminderAdjustAction("session");

                ExecuteTriggerAction("session", true);

                // The live trigger is put back first. Only then is the demonstrated trigger
                // recorded, so later code can tell which kind was emulated.
                lastTriggerAction = savedTrigger;

                lastEmulateTriggerAction = Enums.TriggerAction.PeriodicInterval;
            }
        }

        /// <summary>
        /// Handles the Click event of the MenuScheduledToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuScheduledToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == true) // Must not have download in progress.
            {
                SpawnClientApplicationBasic();
            }
            else
            {
                emulating = true;

                // Must set time of day that reminder is expected.
                lastScheduledTime = FunctionRoundDateToHalfHour(DateTime.Now);

                Enums.TriggerAction savedTrigger = lastTriggerAction;
                lastTriggerAction = Enums.TriggerAction.ScheduledTimes;
                DisplayReminderEmulatePause();

                GlobalVariables.MainForm.ReminderAdjustAction("session");

                ExecuteTriggerAction("session", true);

                lastTriggerAction = savedTrigger;

                lastEmulateTriggerAction = Enums.TriggerAction.ScheduledTimes;
            }
        }

        /// <summary>
        /// Handles the Click event of the MenuKeyboardToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuKeyboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == true) // Must not have download in progress.
            {
                SpawnClientApplicationBasic();
            }
            else
            {
                emulating = true;

                Enums.TriggerAction savedTrigger = lastTriggerAction;
                lastTriggerAction = Enums.TriggerAction.ActiveKeyboard;
                DisplayReminderEmulatePause();

                GlobalVariables.MainForm.ReminderAdjustAction("session");

                ExecuteTriggerAction("session", true);

                lastTriggerAction = savedTrigger;

                lastEmulateTriggerAction = Enums.TriggerAction.ActiveKeyboard;
            }
        }

        /// <summary>
        /// Handles the Click event of the MenuMouseToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuMouseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == true) // Must not have download in progress.
            {
                SpawnClientApplicationBasic();
            }
            else
            {
                emulating = true;

                Enums.TriggerAction savedTrigger = lastTriggerAction;
                lastTriggerAction = Enums.TriggerAction.ActiveMouse;
                DisplayReminderEmulatePause();

                GlobalVariables.MainForm.ReminderAdjustAction("session");

                ExecuteTriggerAction("session", true);

                lastTriggerAction = savedTrigger;

                lastEmulateTriggerAction = Enums.TriggerAction.ActiveMouse;
            }
        }

        /// <summary>
        /// Handles the Click event of the MenuKeyboardOrMouseToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuKeyboardOrMouseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == true) // Must not have download in progress.
            {
                SpawnClientApplicationBasic();
            }
            else
            {
                // Keyboard-or-mouse emulation starts in keyboard mode with mouse mode cleared,
                // before the trigger reads these flags.
                mouseOrKeyKeyMode = true;
                mouseOrKeyMouseMode = false;

                emulating = true;

                Enums.TriggerAction savedTrigger = lastTriggerAction;
                lastTriggerAction = Enums.TriggerAction.ActiveKeyboardOrMouse;
                DisplayReminderEmulatePause();

                GlobalVariables.MainForm.ReminderAdjustAction("session");

                ExecuteTriggerAction("session", true);

                lastTriggerAction = savedTrigger;

                lastEmulateTriggerAction = Enums.TriggerAction.ActiveKeyboardOrMouse;
            }
        }

        /// <summary>
        /// Handles the Click event of the MenuKeyboardAndMouseToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuKeyboardAndMouseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == true) // Must not have download in progress.
            {
                SpawnClientApplicationBasic();
            }
            else
            {
                emulating = true;

                Enums.TriggerAction savedTrigger = lastTriggerAction;
                lastTriggerAction = Enums.TriggerAction.ActiveKeyboardAndMouse;
                DisplayReminderEmulatePause();

                GlobalVariables.MainForm.ReminderAdjustAction("session");

                ExecuteTriggerAction("session", true);

                lastTriggerAction = savedTrigger;

                lastEmulateTriggerAction = Enums.TriggerAction.ActiveKeyboardAndMouse;
            }
        }

        /// <summary>
        /// Handles the Click event of the MenuContinuousActivityToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuContinuousActivityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == true) // Must not have download in progress.
            {
                SpawnClientApplicationBasic();
            }
            else
            {
                emulating = true;

                Enums.TriggerAction savedTrigger = lastTriggerAction;
                lastTriggerAction = Enums.TriggerAction.ContinuousActivity;
                // Continuous activity is measured from the moment of the click.
                timeWithoutBreakDate = DateTime.Now;
                DisplayReminderEmulatePause();
                GlobalVariables.MainForm.ReminderAdjustAction("micropause");

                ExecuteTriggerAction("micropause", true); // Force use of micropause

                lastTriggerAction = savedTrigger;

                lastEmulateTriggerAction = Enums.TriggerAction.ContinuousActivity;
            }
        }

        /// <summary>
        /// Handles the Click event of the MenuPeriodicToolStripMenuItem1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuPeriodicToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == true) // Must not have download in progress.
            {
                SpawnClientApplicationBasic();
            }
            else
            {
                // With micropause auto-launch on, the trigger runs directly, without the emulation
                // flag or a trigger swap.
                if (DataAccess.MicroNotification__AutoLaunch)
                {
                    ExecuteTriggerAction("micropause", true);
                }
                else
                {
                    // The micropause emulation items do not record lastEmulateTriggerAction,
                    // unlike the session items.
                    emulating = true;

                    Enums.TriggerAction savedTrigger = lastTriggerAction;
                    lastTriggerAction = Enums.TriggerAction.PeriodicInterval;
                    DisplayReminderEmulatePause();
                    GlobalVariables.MainForm.ReminderAdjustAction("micropause");

                    ExecuteTriggerAction("micropause", true);

                    lastTriggerAction = savedTrigger;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the MenuKeyboardToolStripMenuItem1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuKeyboardToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == true) // Must not have download in progress.
            {
                SpawnClientApplicationBasic();
            }
            else
            {
                emulating = true;

                Enums.TriggerAction savedTrigger = lastTriggerAction;
                lastTriggerAction = Enums.TriggerAction.ActiveKeyboard;
                DisplayReminderEmulatePause();
                GlobalVariables.MainForm.ReminderAdjustAction("micropause");

                ExecuteTriggerAction("micropause", true);

                lastTriggerAction = savedTrigger;
            }
        }

        /// <summary>
        /// Handles the Click event of the MenuMouseToolStripMenuItem1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuMouseToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == true) // Must not have download in progress.
            {
                SpawnClientApplicationBasic();
            }
            else
            {
                emulating = true;

                Enums.TriggerAction savedTrigger = lastTriggerAction;
                lastTriggerAction = Enums.TriggerAction.ActiveMouse;
                DisplayReminderEmulatePause();
                GlobalVariables.MainForm.ReminderAdjustAction("micropause");

                ExecuteTriggerAction("micropause", true);

                lastTriggerAction = savedTrigger;
            }
        }

        /// <summary>
        /// Handles the Click event of the MenuKeyboardOrMouseToolStripMenuItem1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuKeyboardOrMouseToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == true) // Must not have download in progress.
            {
                SpawnClientApplicationBasic();
            }
            else
            {
                mouseOrKeyKeyMode = true;
                mouseOrKeyMouseMode = false;

                emulating = true;

                Enums.TriggerAction savedTrigger = lastTriggerAction;
                lastTriggerAction = Enums.TriggerAction.ActiveKeyboardOrMouse;
                DisplayReminderEmulatePause();
                GlobalVariables.MainForm.ReminderAdjustAction("micropause");

                ExecuteTriggerAction("micropause", true);

                lastTriggerAction = savedTrigger;
            }
        }

        /// <summary>
        /// Handles the Click event of the MenuKeyboardAndMouseToolStripMenuItem1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuKeyboardAndMouseToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == true) // Must not have download in progress.
            {
                SpawnClientApplicationBasic();
            }
            else
            {
                emulating = true;

                Enums.TriggerAction savedTrigger = lastTriggerAction;
                lastTriggerAction = Enums.TriggerAction.ActiveKeyboardAndMouse;
                DisplayReminderEmulatePause();
                GlobalVariables.MainForm.ReminderAdjustAction("micropause");

                ExecuteTriggerAction("micropause", true);

                lastTriggerAction = savedTrigger;
            }
        }

        /// <summary>
        /// Handles the Click event of the MenuContinuousActivityToolStripMenuItem1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuContinuousActivityToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == true) // Must not have download in progress.
            {
                SpawnClientApplicationBasic();
            }
            else
            {
                emulating = true;

                Enums.TriggerAction savedTrigger = lastTriggerAction;
                lastTriggerAction = Enums.TriggerAction.ContinuousActivity;
                timeWithoutBreakDate = DateTime.Now;
                DisplayReminderEmulatePause();
                // This continuous-activity item drives a session reminder, not a micropause.
                GlobalVariables.MainForm.ReminderAdjustAction("session");

                ExecuteTriggerAction("session", true);

                lastTriggerAction = savedTrigger;
            }
        }

        #region Demonstration Reminders

        /// <summary>
        /// Handles the Click event of the MenuEmulateSessionReminderToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MenuEmulateSessionReminderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (DownloadingContent == true) // Must not have download in progress.
            {
                SpawnClientApplicationBasic();
            }
            else
            {
                emulating = true;

                // The previous session trigger is saved as the emulated one, and the session
                // trigger is left at PeriodicInterval afterwards.
                lastEmulateTriggerAction = lastSessionTriggerAction;
                lastSessionTriggerAction = Enums.TriggerAction.PeriodicInterval;
                GlobalVariables.MainForm.ReminderAdjustAction("session");
                DisplayReminderEmulatePause();
                // The collision check is switched off so the demonstration session reminder is not
                // held back by one already pending.
                sessionCollisionCheck = false;

                ExecuteSessionReminder();
            }
        }

        /// <summary>
        /// Handles the Click event of the emulateSessionReminderToolStripMenuItem control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void emulateSessionReminderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This item has no download check, and it runs both the trigger and the session
            // reminder.
            Enums.TriggerAction savedTrigger = lastTriggerAction;
            lastTriggerAction = Enums.TriggerAction.PeriodicInterval;
            GlobalVariables.MainForm.ReminderAdjustAction("session");
            ExecuteTriggerAction("session", true);
            ExecuteSessionReminder();
            lastTriggerAction = savedTrigger;
            lastEmulateTriggerAction = Enums.TriggerAction.PeriodicInterval;
        }

        #endregion Demonstration Reminders

        #endregion Emulation

        /// <summary>
        /// Reloads the browser of the main form when clicked.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void emulateAwakeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GlobalVariables.MainForm.reloadBrowser();
        }

        /// <summary>
        /// Handles the MouseMove event of the sysTrayIcon control.
        /// Developer notes: Unless another functionality must be optioned, this adds the default app name as a tooltip for the tray icon.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void sysTrayIcon_MouseMove(object sender, MouseEventArgs e)
        {
            // The tooltip text is refreshed on every mouse move over the icon.
            SystemTrayStaticIconText();
        }

        /// <summary>
        /// Opens the client application in the mode that matches the slide-up notification.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        public void SlideUpStart_Click(object sender, EventArgs e)
        {
            // Message notifications take precedence, whatever trigger the slide-up last showed.
            if (slideUp.MessageReceivedNotify)
            {
                if (Properties.Settings.Default.Program_SetupWizard)
                {
                    SpawnClientApplicationBasic();
                }
                else
                {
                    SpawnClientApplication("/M");
                }
            }
            else
            {
                // Only "session" and "reminder" open the session view. Any other value opens the
                // micropause view.
                if (slideUp.LastTriggerAction == "session" || slideUp.LastTriggerAction == "reminder")
                {
                    if (msgReceived == true)
                    {
                        SpawnClientApplication("/M");
                    }
                    else
                    {
                        SpawnClientApplication("/H");
                    }
                }
                else
                {
                    if (msgReceived == true)
                    {
                        // When a message has also arrived, "/M" is appended so the client opens
                        // with both.
                        SpawnClientApplication(FormHidden.spawnClientMicropause + " /M");
                    }
                    else
                    {
                        SpawnClientApplication(FormHidden.spawnClientMicropause);
                    }
                }
            }
        }

        /// <summary>
        /// Displays the About screen - link from Help menu.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mnuHelpAbout_Click(object sender, EventArgs e)
        {
            // The window is modeless, so each click opens another About window.
            About form = new About();
            form.Show();
        }

        /// <summary>
        /// Displays the top-level help page located on the web BeltaZa web site.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mnuHelpViewHelp_Click(object sender, EventArgs e)
        {
            try
            {
                // The shell first opens the help address with the default handler. Any failure
                // falls back to starting IExplore.exe directly.
                Process.Start(Properties.Resources.FormHidden_HelpURL
                );
            }
            catch
            {
                try
                {
                    // First check to see if iexplore.exe is on the path - if so, start that specific instance and navigate
                    // to the specified URI - the operating system automatically looks in the Windows\System32 folder.
                    string destination = Properties.Resources.FormHidden_HelpURL;
                    // Found through the normal executable search when the bare name is not on the
                    // path.
                    ProcessStartInfo startInfo = new ProcessStartInfo("IExplore.exe");

                    // On non-Windows Vista platforms WindowStyle is a way to hide the browser - on 
                    // Windows Vista this property is supported but other overrides are preferred.
                    startInfo.WindowStyle = ProcessWindowStyle.Normal;

                    // On Windows Vista if we create a process first, failing that a second process with the URI as an argument it trips up 
                    // security - thus passing the argument on the start looks much more elegant and less error-prone.
                    startInfo.Arguments = destination;
                    Process.Start(startInfo);
                }
                catch (Exception)
                {
                    // No default browser - likely something is wrong with the registry, and is logged in eventlog.
                    BeltaZaMessageBox box = new BeltaZaMessageBox("BeltaZa", Properties.Resources.FormHidden_Exception_DefaultBrowserNotFoundMessage, BeltaZaMessageBox.Status.error, MessageBoxButtons.OK);
                    // ShowDialog blocks until the user closes the box. A form shown modally is not
                    // disposed on close, so it is disposed here.
                    box.ShowDialog(); // user closes.
                    box.Dispose();
                }
            }
        }

        /// <summary>
        /// This methods serves two purposes - to prevent the message from appearing and to switch the control panel on 
        /// the tray icon to the session crate if needed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void SysTrayIcon_DoubleClick(object sender, MouseEventArgs e)
        {
            // While content is downloading, only the client is started, and nothing in the
            // reminder state is touched.
            if (DownloadingContent == true) // Must not have download in progress.
            {
                SpawnClientApplicationBasic();
                return;
            }

            #region Next best manual invocation identified by reminder engine running on startup

            // Priority on double-click: a due session first, then a due micropause, then a pending
            // manual invocation, and only then live updates or the welcome content. Each earlier
            // branch returns.
            if (GlobalVariables.SessionDue)
            {
                if (GlobalVariables.LastReminderAction != GetReminderAction(true, lastSessionTriggerAction))
                {
                    // Leaving the presession state restores the urgency level saved before it, so
                    // the session reminder resumes at its earlier urgency instead of the
                    // presession one.
                    if (GlobalVariables.LastReminderAction == Enums.ReminderAction.Presession)
                    {
                        GlobalVariables.UrgencyLevel = GlobalVariables.SecondLastUrgencyLevel;
                    }
                    // The reminder action is reassigned only when it differs, so a repeat
                    // double-click keeps the current urgency.
                    GlobalVariables.LastReminderAction = GetReminderAction(true, lastSessionTriggerAction);
                }
                GlobalVariables.MainForm.ReminderApply("session", 
                    RetrieveReminderMergedText(reminderLastTitle, lastAction, lastSessionTriggerAction),
                    RetrieveReminderMergedText(reminderLastBody, lastAction, lastSessionTriggerAction),
                    reminderLastImage, reminderLastAnimation, true);
                ExecuteTriggerActionManual("session");
                return;
            }
            if (GlobalVariables.MicroPauseDue)
            {
                GlobalVariables.LastReminderAction = GetReminderAction(false, lastMinBreakTriggerAction);
                // A micropause always starts again at urgency zero.
                GlobalVariables.UrgencyLevel = 0;
                GlobalVariables.MainForm.ReminderApply("micropause", 
                    RetrieveReminderMergedText(reminderLastTitle, lastAction, lastMinBreakTriggerAction),
                    RetrieveReminderMergedText(reminderLastBody, lastAction, lastMinBreakTriggerAction), 
                    reminderLastImage, reminderLastAnimation, true);
                ExecuteTriggerActionManual("micropause");
                return;
            }
            // A pending manual invocation names the reminder kind. The same string drives both the
            // UI switch and the trigger.
            if (manualInvocationResult != string.Empty)
            {
                GlobalVariables.MainForm.ReminderAdjustAction(manualInvocationResult);
                ExecuteTriggerActionManual(manualInvocationResult);
                return;
            }
            #endregion

            if (GlobalVariables.MainForm != null)
            {
                LiveUpdateWrapper[] liveUpdates = DataAccess.RetrieveLiveUpdates();
                // Live updates are shown only once per welcome cycle. The branch sets
                // lastTriggerAction to WelcomeMessage, so the next double-click falls through to
                // the welcome-complete branch.
                if (liveUpdates != null && liveUpdates.Length > 0 &&
                    lastTriggerAction != Enums.TriggerAction.WelcomeMessage && lastTriggerAction != Enums.TriggerAction.WelcomeMessageComplete)
                {
                    lastTriggerAction = Enums.TriggerAction.WelcomeMessage;
                    GlobalVariables.LastReminderAction = Enums.ReminderAction.Message;
                    GlobalVariables.UrgencyLevel = 0;
                    if (GlobalVariables.MainForm != null)
                    {
                        // With no cached message title, the message is read afresh instead of
                        // reusing cached text.
                        if (messageLastTitle != string.Empty)
                        {
                            GlobalVariables.MainForm.ReminderApply("message", 
                                RetrieveReminderMergedText(messageLastTitle, lastAction, lastSessionTriggerAction),
                                RetrieveReminderMergedText(messageLastBody, lastAction, lastSessionTriggerAction), 
                                messageLastImage, messageLastAnimation, GlobalVariables.MainFormRunning);
                        }
                        else
                        {
                            ExecuteMessageRead(true);
                        }

                        // Completion runs after either path, so the message is marked done whether
                        // it was cached or freshly read.
                        ExecuteMessageRead_Complete();
                    }
                }
                else
                {
                    // This sets the session trigger field, while the retry path below sets the
                    // general trigger field. The two are separate state.
                    lastSessionTriggerAction = Enums.TriggerAction.WelcomeMessageComplete;
                    GlobalVariables.LastReminderAction = Enums.ReminderAction.Postsession;
                    GlobalVariables.UrgencyLevel = 0; // Reset urgency level in all cases in postsession.
                    if (GlobalVariables.MainForm != null)
                    {
                        // Cached reminder text is reapplied when there is some. Content is rebuilt
                        // only when no session or micropause tab is active.
                        if (reminderLastTitle != string.Empty)
                        {
                            GlobalVariables.MainForm.ReminderApply("welcomecomplete", 
                                RetrieveReminderMergedText(reminderLastTitle, lastAction, lastSessionTriggerAction),
                                RetrieveReminderMergedText(reminderLastBody, lastAction, lastSessionTriggerAction),
                                reminderLastImage, reminderLastAnimation, true);
                        }
                        else if (GlobalVariables.MainForm.TabSessionActivated() == false && GlobalVariables.MainForm.TabMicroActivated() == false)
                        {
                            // Reminder engine was cleared of session mode. Re-initialize the hidden browser component
                            // if needed.
                            lastAction = "session";
                            lastTriggerAction = Enums.TriggerAction.WelcomeMessageComplete;

                            // The identifier is taken from lastAction, which was just set to
                            // "session", so the rebuild always targets session content.
                            int reminderIdentifier = RetrieveReminderIdentifier(lastAction, lastSessionTriggerAction);

                            GlobalVariables.MainForm.ReminderInitialize(reminderIdentifier);

                            // This is a Windows Forms timer, so its Tick runs on the UI thread.
                            // The Tag tells the shared tick handler which reminder kind to retry.
                            Timer timerRetry = new Timer();
                            timerRetry.Tag = "session";
                            // Retries every 100 ms until the tick handler stops the timer.
                            timerRetry.Interval = 100;
                            timerRetry.Tick += new EventHandler(ExecuteUnscheduledContent_Tick);
                            // The retry counter is reset before the timer starts, so the tick
                            // handler's count begins at zero for this round of retries.
                            reminderContentRetrievalCount = 0;
                            timerRetry.Start(); // Start retrying content retrieval.
                        }
                    }
                }
            }

            // This also runs when MainForm is null, and after either welcome branch.
            ExecuteTriggerActionManual("session");
        }
        
        /// <summary>
        /// Hides the 'form' itself when the form is re-sized.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void FormHidden_Resize(object sender, EventArgs e)
        {
            // Setting WindowState raises Resize again. This guard ends that second pass, because
            // the state is then already Minimized.
            if (this.WindowState != FormWindowState.Minimized)
            {
                this.WindowState = FormWindowState.Minimized;
            }
        }

        /// <summary>
        /// Hides the 'form' itself when the form is shown.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void FormHidden_Shown(object sender, EventArgs e)
        {
            // The form is minimized as soon as it first appears, so it never stays visible.
            this.WindowState = FormWindowState.Minimized;
        }

        /// <summary>
        /// Handles the FormClosed event of the FormHidden control.
        /// In case a close application invocation was run but not properly handled, ensure that the cleanup occurs.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.FormClosedEventArgs"/> instance containing the event data.</param>
        private void FormHidden_FormClosed(object sender, FormClosedEventArgs e)
        {
            // closeProcessed keeps ApplicationClose from running twice when an orderly close
            // already did the cleanup.
            if (!closeProcessed)
            {
                ApplicationClose();
            }
        } 

        #endregion Events

        #region Routines

        /// <summary>
        /// Retrieve resource name from URL string.
        /// </summary>
        /// <param name="url">URL string.</param>
        /// <returns>Resource name.</returns>
        private string RetrieveResourcePathFromUrl(string url)
        {
            string[] segments = url.Split('/');
            // Returns whatever follows the last '/'. For example, "a/b/c.png" gives "c.png". A
            // string with no '/' is returned whole, a trailing '/' gives an empty string, and a
            // null url throws.
            return segments[segments.Length - 1];
        }
        /// <summary>
        /// Retrieve common resource path from AppData folder.
        /// </summary>
        /// <returns>Resource folder path.</returns>
        private string RetrieveResourcePath()
        {
            string commonAppData = string.Empty;

            try
            {
                commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // The result ends in a backslash, so callers append a file name directly. An empty
                // string means the folder could not be resolved, and callers must check for it
                // before building paths.
                return commonAppData + "\\BeltaZa\\Resources\\";
            }
            catch
            {
                // Any failure resolving the folder gives an empty string instead of an exception.
                return string.Empty;
            }
        }

        /// <summary>
        /// Retrieve file stream from file path specified.
        /// </summary>
        /// <param name="path">File path.</param>
        /// <returns>File output stream.</returns>
        private FileStream RetrieveFileStream(string path)
        {
            try
            {
                // With only FileMode given, File.Open asks for read and write access with no
                // sharing. A missing, read-only or already open file therefore ends in the catch.
                // The caller owns the returned stream and must dispose it, and must handle null.
                return File.Open(path, FileMode.Open);
            }
            catch (Exception)
            {
                return null;
            }
        } 
        #endregion
    }
}
