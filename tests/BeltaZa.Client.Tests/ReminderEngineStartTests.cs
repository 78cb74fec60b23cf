/*
 * Runs FormHidden's reminder engine inside the test process on UiThread against the stub server,
 * with a single form shared by every test in the class. The StartedForm fixture sets settings,
 * logs in, shows the form and waits for the trigger set-up, and at the end closes the form and
 * detaches it from the static events on Services. Before each test, the constructor logs in again,
 * reloads the profile, resets the static GlobalVariables flags and rebuilds the triggers, so a
 * test starts from fresh thresholds and counters. Tests then drive the engine directly: key
 * messages through its hooks, menu clicks, timers and popups, reading private fields by
 * reflection.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BeltaZa.Client.RichClient;
using BeltaZa.Client.RichClient.Reminder;
using Xunit;
using Encryption = BeltaZa.Framework.Universal.Encryption.Encryption;

namespace BeltaZa.Client.Tests
{
    /// <summary>
    /// FormHidden's reminder engine, started the way the program starts it: the form loads,
    /// fetches the demo profile from the stub server and builds its trigger mechanism. Under Mono
    /// the main window's page never loads (no browser engine), so monitoring is switched on by
    /// hand and reminder contents, which that page supplies, never arrive.
    /// </summary>
    public class ReminderEngineStartTests : IClassFixture<ReminderEngineStartTests.StartedForm>
    {
        /// <summary>
        /// The Windows character message, which the activity hook counts as a key press.
        /// </summary>
        private const int WM_CHAR = 0x102;
        /// <summary>
        /// Static because xUnit builds a new test class instance for each test, while the fixture
        /// builds the form only once.
        /// </summary>
        private static FormHidden form;

        /// <summary>The form, loaded once for these tests and shut down after them.</summary>
        public class StartedForm : IDisposable
        {
            public StartedForm()
            {
                StubServer.EnsureStarted();
                // Written before the form exists, as a user past the first start and setup would
                // have them.
                Settings["Program_Launched"] = true;
                Settings["Program_SetupWizard"] = false;
                Login();
                // Created and shown on the UI thread; showing runs the form's load, which fetches
                // the profile.
                form = UiThread.Run(() => { var f = new FormHidden(false, null); f.Show(); return f; });
                // keyCheckTimer is set only once the triggers are built, so it serves as the sign
                // that the load finished; the wait is up to 20 seconds.
                Assert.True(UiThread.WaitFor(() => Field<Timer>("keyCheckTimer") != null, 20000));
            }

            public void Dispose()
            {
                UiThread.Run(() =>
                {
                    // The private ApplicationClose runs first, then the session hook is stopped
                    // and the form disposed, all on the thread that owns the form.
                    typeof(FormHidden).GetMethod("ApplicationClose", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                    Field<BeltaZa.SystemHooks.UserActivityHook>("sessionHook").Stop();
                    form.Dispose();
                });
                // The form's load left its handlers on the web service's static events.
                foreach (string name in new[] { "_LoadComplete", "_LoadNewMessagesComplete" })
                {
                    FieldInfo field = typeof(Services).GetField(name, BindingFlags.Static | BindingFlags.NonPublic);
                    Delegate handlers = (Delegate)field.GetValue(null);
                    // Only handlers whose target is this form are removed, so subscribers from
                    // elsewhere stay attached.
                    foreach (Delegate handler in handlers.GetInvocationList().Where(h => h.Target == form))
                    {
                        handlers = Delegate.Remove(handlers, handler);
                    }
                    // Delegates are immutable, so the reduced list must be written back to the
                    // static field.
                    field.SetValue(null, handlers);
                }
                // Cleared so a due session left by these tests does not carry over into other test
                // classes.
                GlobalVariables.SessionDue = false;
            }
        }

        public ReminderEngineStartTests(StartedForm started)
        {
            // Other tests log in elsewhere and load profiles of their own: the demo profile
            // comes back.
            Login();
            var loaded = false;
            // A local flag set by the completion event; the handler is removed after the wait so
            // it does not pile up across tests.
            Services.LoadComplete handler = () => loaded = true;
            Services.LoadCompleteEvent += handler;
            // The load is started on the UI thread, where its completion event is expected to
            // fire.
            UiThread.Run(() => Services.LoadAsync());
            Assert.True(UiThread.WaitFor(() => loaded));
            Services.LoadCompleteEvent -= handler;

            // The static flags are reset because tests change them, and
            // ReinitializeTriggerMechanism then rebuilds thresholds, timers and counters from the
            // reloaded profile.
            GlobalVariables.ReminderForm = form;
            GlobalVariables.MainFormRunning = false;
            GlobalVariables.MicroPauseDue = false;
            UiThread.Run(() => form.ReinitializeTriggerMechanism());
        }

        private static void Login()
        {
            // Both username and password are encrypted before being passed to Login.
            Services.Login(Encryption.Encrypt("demo", "ENCRYPTION_KEY_PLACEHOLDER"), Encryption.Encrypt("demo123", "ENCRYPTION_KEY_PLACEHOLDER"), false);
        }

        private static ApplicationSettingsBase Settings
        {
            // Reaches the generated Settings.Default through reflection; writes through it change
            // the live settings that the form reads.
            get { return (ApplicationSettingsBase)typeof(Services).Assembly.GetType("BeltaZa.Client.RichClient.Properties.Settings").GetProperty("Default").GetValue(null, null); }
        }

        private static T Field<T>(string name)
        {
            return (T)typeof(FormHidden).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>Key presses as the activity hook reports them once monitoring runs.</summary>
        private static void Type(int count)
        {
            UiThread.Run(() =>
            {
                // Monitoring is switched on before every batch, since no page starts it under
                // Mono.
                form.EnableMonitoring();
                for (int i = 0; i < count; i++)
                {
                    // Each character message is addressed to the form's handle and passed to the
                    // hooks' PreFilterMessage, as a message filter would deliver it.
                    var m = Message.Create(form.Handle, WM_CHAR, (IntPtr)'a', IntPtr.Zero);
                    form.SystemHooks.PreFilterMessage(ref m);
                }
            });
        }

        /// <summary>The session popup, as DisplayReminderPopup makes it.</summary>
        private static FormSlideUp Popup()
        {
            // Built on the UI thread with a no-op handler and the shared form as its parent.
            return UiThread.Run(() => new FormSlideUp((s, e) => { }, form));
        }

        private static T PopupField<T>(FormSlideUp popup, string name)
        {
            return (T)typeof(FormSlideUp).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(popup);
        }

        private static bool StaysFalse(Func<bool> condition, int ms)
        {
            // True when the condition does not become true within the given milliseconds.
            return !UiThread.WaitFor(condition, ms);
        }

        [Fact]
        public void Initialize_SetsThresholdsTimersAndMenuFromTheProfile()
        {
            // These values come from the demo profile the stub server returns.
            Assert.Equal(20UL, Field<ulong>("currentKeyThreshold"));
            Assert.Equal(10UL, Field<ulong>("currentKeyThresholdMicro"));
            Assert.Equal(1, Field<Dictionary<string, int>>("trigResultPriority")["session"]);
            Assert.True(Field<Timer>("keyCheckTimer").Enabled);
            Assert.Null(Field<Timer>("mouseCheckTimer"));
            Assert.True(Field<Timer>("sessionScheduledTimesTimer").Enabled);
            Assert.Null(Field<Timer>("sessionPeriodicIntervalTimer"));
            // 20 × 60000 ms = 1,200,000 ms, a twenty-minute micro-pause interval.
            Assert.Equal(20 * 60000, Field<Timer>("microPausePeriodicIntervalTimer").Interval);
            Assert.Equal(30 * 60000, Field<Timer>("bulletBreakPeriodicIntervalTimer").Interval);

            // Rebuilt once per ReinitializeTriggerMechanism, never added twice.
            var menu = form.sysTrayIcon.ContextMenuStrip.Items.Cast<ToolStripItem>().ToList();
            // Exactly one progress bar in the menu shows that rebuilding the triggers replaced the
            // item rather than adding a second one.
            Assert.Single(menu, i => i == Field<ToolStripProgressBar>("systemTrayMenuKeyProgress"));
            Assert.Single(menu.OfType<ToolStripProgressBar>());
            Assert.True(Field<ToolStripLabel>("systemTrayMenuPeriodicLabelMicro").Text.Length > 0);
        }

        [Fact]
        public void KeyPresses_OverTheThreshold_DueASession()
        {
            // Twenty presses equal the threshold of 20, which is not yet over it, so no session
            // becomes due.
            Type(20);
            Assert.True(StaysFalse(() => GlobalVariables.SessionDue, 1500));

            // The twenty-first press goes over the threshold and makes a session due.
            Type(1);
            Assert.True(UiThread.WaitFor(() => GlobalVariables.SessionDue, 3000));
            // The key progress bar starts again from zero once the session is due.
            Assert.Equal(0, Field<ToolStripProgressBar>("systemTrayMenuKeyProgress").Value);
        }

        [Fact]
        public void Snooze_RemindsAgainOnlyAfterItsPeriod()
        {
            // A shown session starts its re-alert timer (5 minutes); the user then snoozes.
            Settings["FormHidden_SnoozePeriod1"] = TimeSpan.FromSeconds(2);
            UiThread.Run(() =>
            {
                form.StartSessionReminderTimer(0);
                Field<ToolStripMenuItem>("systemTrayMenuDelay1").PerformClick();
            });

            // Not due within the first second, then due within the next three, so the snooze both
            // delays and still fires.
            Assert.True(StaysFalse(() => GlobalVariables.SessionDue, 1000));
            Assert.True(UiThread.WaitFor(() => GlobalVariables.SessionDue, 3000));
        }

        [Fact]
        public void SnoozeList_Placeholder_KeepsTheReminderTimer()
        {
            var popup = Popup();
            try
            {
                UiThread.Run(() =>
                {
                    // A shown session's re-alert timer runs; the popup's list shows the last
                    // snooze, and the user picks the placeholder.
                    form.StartSessionReminderTimer(0);
                    // The popup's list shows the snooze period chosen last, and index 0 is the
                    // placeholder.
                    popup.SetReminderPeriod(1);
                    PopupField<ComboBox>(popup, "cmbRemindAgainIn").SelectedIndex = 0;
                    // Picking the placeholder must leave the re-alert timer running.
                    Assert.True(Field<Timer>("sessionReminderTimer").Enabled);
                });
            }
            finally
            {
                UiThread.Run(() =>
                {
                    // The re-alert timer is stopped so it cannot make a session due in a later
                    // test.
                    form.StopSessionReminderTimerNoUI();
                    popup.Dispose();
                });
            }
        }

        [Fact]
        public void MessagePopup_WithoutAnImagePath_FadesInAndTakesTheMouse()
        {
            var popup = Popup();
            try
            {
                // A message popup ("" trigger) whose message has no image.
                Action show = () => popup.SlideUpAnimateUpStart("Message", "A new message", null, null, true, false, "", "", "", "");
                UiThread.Run(show);
                // The pause timer starting means the fade-in finished and the popup is waiting.
                Assert.True(UiThread.WaitFor(() => PopupField<Timer>(popup, "slideUpPauseTimer").Enabled));

                UiThread.Run(() =>
                {
                    popup.HideSlideUp();
                    show();
                    // The mouse enters while it fades in.
                    typeof(Control).GetMethod("OnMouseEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(popup, new object[] { EventArgs.Empty });
                    // Entering the popup jumps its opacity to full at once.
                    Assert.Equal(1.0, popup.Opacity);
                });
            }
            finally
            {
                UiThread.Run(() => popup.Dispose());
            }
        }

        [Fact]
        public void ScheduledTime_ShowsAsNextAndDuesASession()
        {
            var now = DateTime.Now;
            // Moves System.DayOfWeek's Sunday=0 to the proxy's Monday=0: Sunday (0) gives (0+6)%7
            // = 6 and Monday (1) gives 0.
            var day = (RichClient.RichClientRef.DayOfWeek)(((int)now.DayOfWeek + 6) % 7);
            // Edits the loaded schedule in place: every entry is moved to today two hours ahead,
            // then the first two are set to now and one minute from now.
            var schedule = DataAccess.Schedule;
            foreach (var entry in schedule)
            {
                entry.Day = day;
                entry.Time = now.AddHours(2);
            }
            schedule[0].Time = now;
            schedule[1].Time = now.AddMinutes(1);
            UiThread.Run(() => form.ReinitializeTriggerMechanism());

            // The label shows the entry one minute ahead as the next time, not the one at the
            // current minute.
            Assert.Contains(FormHidden.FunctionConvertDateToText(now.AddMinutes(1)), Field<ToolStripLabel>("systemTrayMenuScheduledLabel").Text);
            // The entry at the current time makes a session due within 25 seconds.
            Assert.True(UiThread.WaitFor(() => GlobalVariables.SessionDue, 25000));
        }

        [Fact]
        public void BulletBreak_ShowsItsContentThenClosesAfterItsDisplayTime()
        {
            var bullet = UiThread.Run(() =>
            {
                // The popup is parented to the shared form, and its content is shown on the UI
                // thread.
                var b = new BulletBreak(500) { ParentHidden = form };
                b.SlideUpAnimateUpStart("Stretch of the day", "Roll your shoulders back five times.", null, 102);
                return b;
            });
            try
            {
                Assert.True(UiThread.Run(() => bullet.Visible));
                Assert.Contains(UiThread.Run(() => bullet.Controls.OfType<Label>().Select(l => l.Text).ToList()), t => t == "Roll your shoulders back five times.");
                // It hides on its own within ten seconds, after its display time runs out.
                Assert.True(UiThread.WaitFor(() => !bullet.Visible, 10000));
            }
            finally
            {
                UiThread.Run(() => bullet.Dispose());
            }
        }
    }
}
