/*
 * Drives FormHidden, the tray window, through its context menu items, its timers and its keyboard
 * hook, and checks what each job leaves in GlobalVariables, Settings and on the stub server. The
 * constructor logs demo in, shows a Splash and a FormHidden on UiThread, and waits until the form
 * has loaded its data. Dispose closes every open form, disposes the main window, strips this
 * form's handlers from Services' static events and points the service URL back at the server.
 * FormHidden's private fields and timers are read through reflection. Timer intervals are
 * shortened so that ticks normally seconds or minutes apart come within a test.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using BeltaZa.Client.RichClient;
using BeltaZa.Client.RichClient.Reminder;
using BeltaZa.Client.RichClient.RichClientRef;
using BeltaZa.SystemHooks;
using Xunit;
using Enums = BeltaZa.Framework.Universal.Enums.Enums;
using Encryption = BeltaZa.Framework.Universal.Encryption.Encryption;

namespace BeltaZa.Client.Tests
{
    /// <summary>
    /// The tray program's jobs, with demo logged in to the stub server as Program does it
    /// (Services.Login, then FormHidden(noLaunch, splash) shown on the UI thread). Mono has no
    /// browser engine: a job that calls into the main window's page (Main's InvokeScript calls)
    /// stops there with a NullReferenceException, so those tests check what runs before that call
    /// and where it stops (README, "Jobs that stop at the browser page"). Keys are typed with
    /// xdotool into the splash, which stays open, and reach the UserActivityHook stand-in.
    /// Reminders and the snooze items are in ReminderEngineStartTests.
    /// </summary>
    public class TrayJobTests : IDisposable
    {
        /// <summary>
        /// Encrypts demo's credentials, both for Login and for the direct service calls in
        /// ServerUsage.
        /// </summary>
        private const string Key = "ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// The client's Settings instance, read once by reflection and shared by every test in the
        /// process. Tests write CachedUsage, Program_Launched and the service URL through it.
        /// </summary>
        private static readonly ApplicationSettingsBase Settings = (ApplicationSettingsBase)typeof(Services).Assembly
            .GetType("BeltaZa.Client.RichClient.Properties.Settings").GetProperty("Default").GetValue(null, null);

        /// <summary>
        /// The form each test drives; Dispose finds this form's Services handlers by comparing
        /// delegate targets against it.
        /// </summary>
        private readonly FormHidden form;
        /// <summary>
        /// FormHidden is given this splash, and Type sends keystrokes to its window.
        /// </summary>
        private readonly Splash splash;

        public TrayJobTests()
        {
            StubServer.EnsureStarted();
            // A second run: the quick start guide was seen on the first.
            Settings["Program_Launched"] = true;
            // An empty CachedUsage means no usage from an earlier test is waiting to be sent.
            Settings["CachedUsage"] = string.Empty;
            // These flags are static, so they are reset in case an earlier test left them set.
            GlobalVariables.SessionDue = false;
            GlobalVariables.MicroPauseDue = false;
            GlobalVariables.MainFormRunning = false;

            // Login has to succeed before FormHidden is built, as it does in Program.
            Assert.Equal(Enums.LoginResult.LoginSuccess, Services.Login(E("demo"), E("demo123"), false));
            splash = UiThread.Run(() => new Splash());
            form = UiThread.Run(() =>
            {
                splash.Show();
                var hidden = new FormHidden(false, splash);
                hidden.Show();
                return hidden;
            });
            // LoadedData turns true once the form has its profile; nothing is clicked before then.
            Assert.True(UiThread.WaitFor(() => form.LoadedData));
        }

        public void Dispose()
        {
            UiThread.Run(() =>
            {
                // Closing FormHidden stops its timers (FormClosed runs ApplicationClose).
                foreach (var open in Application.OpenForms.Cast<Form>().ToList())
                    open.Close();
                GlobalVariables.MainForm.Dispose();
            });
            // Program runs one FormHidden per process: drop the handlers this one left on Services.
            foreach (var name in new[] { "_LoadComplete", "_LoadNewMessagesComplete" })
            {
                // The events' backing fields are private statics; handlers cannot be listed from
                // outside the class, so reflection reads them.
                var field = typeof(Services).GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
                var handlers = (Delegate)field.GetValue(null);
                // Only delegates whose target is this form are removed, so handlers added by any
                // other code stay.
                foreach (var handler in handlers.GetInvocationList().Where(h => h.Target == form))
                    handlers = Delegate.Remove(handlers, handler);
                // Delegate.Remove returns a new delegate and leaves the old one as it was, so the
                // result has to be written back into the field.
                field.SetValue(null, handlers);
            }
            Settings["CachedUsage"] = string.Empty;
            // Points the service URL back at the server in case a test aimed it at a dead port.
            StubServer.EnsureStarted();
        }

        private static string E(string text)
        {
            return Encryption.Encrypt(text, Key);
        }

        private object Field(string name)
        {
            // The field is read on the UI thread, where the form's timers change it.
            return UiThread.Run(() => typeof(FormHidden).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
        }

        private Timer Timer(string name)
        {
            return (Timer)Field(name);
        }

        private ToolStripMenuItem Item(string text)
        {
            // Item texts include the ampersand mnemonic, so callers pass the text as shown on the
            // menu, for example E&xit. Single fails the test when no item, or more than one, has
            // that text.
            return UiThread.Run(() => All(form.sysTrayIcon.ContextMenuStrip.Items).OfType<ToolStripMenuItem>().Single(i => i.Text == text));
        }

        /// <summary>
        /// Walks the menu depth first, yielding each item before the items of its submenu, so
        /// nested entries are found too.
        /// </summary>
        private static IEnumerable<ToolStripItem> All(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                if (item is ToolStripMenuItem menu)
                    foreach (var inner in All(menu.DropDownItems))
                        yield return inner;
            }
        }

        /// <summary>Clicks the item; the job must stop at the named call into the page.</summary>
        private void ClickStopsAt(string text, string mainMethod)
        {
            var item = Item(text);
            // The click runs on the UI thread, and the exception it raises is caught there and
            // returned, not thrown.
            var stop = UiThread.Run(() => Record.Exception(() => item.PerformClick()));
            Assert.IsType<NullReferenceException>(stop);
            // Only the top stack frame is checked, so the exception must come from that Main
            // method itself and not from something it calls. The trailing space stops a longer
            // method name with the same start from matching.
            Assert.Contains("BeltaZa.Client.RichClient.Main." + mainMethod + " ", stop.StackTrace.Split('\n')[0]);
        }

        /// <summary>
        /// Monitoring starts at the first usage save tick (20 s); InitializeTriggerMechanism's own
        /// start waits for the page's first load, which never comes under Mono. The tick is made
        /// to come at once, then put back.
        /// </summary>
        private void StartMonitoring()
        {
            var save = Timer("patientCacheSaveTimer");
            // The hook's private flag, which turns true once the keyboard hook is in place.
            var installed = typeof(UserActivityHook).GetField("keyboardInstalled", BindingFlags.Instance | BindingFlags.NonPublic);
            // At 50 ms the save timer ticks almost at once; the wait then polls the hook flag.
            UiThread.Run(() => save.Interval = 50);
            Assert.True(UiThread.WaitFor(() => (bool)installed.GetValue(form.SystemHooks)));
            // Put back to 20 s so further saves do not fire during the test.
            UiThread.Run(() => save.Interval = 20000);
        }

        private void Type(string keys)
        {
            // The splash's native window id, read on the UI thread, is the window xdotool focuses
            // before typing.
            var window = UiThread.Run(() => splash.Handle.ToInt64());
            // --sync makes xdotool wait until the window has focus; if xdotool does not exit
            // within 10 s, the test fails.
            using (var xdotool = Process.Start(new ProcessStartInfo("xdotool", "windowfocus --sync " + window + " type --delay 5 " + keys) { UseShellExecute = false }))
                Assert.True(xdotool.WaitForExit(10000));
        }

        private static ComputerUsageWrapper[] ServerUsage()
        {
            // A separate web service proxy loads demo's profile straight from the server, apart
            // from the client's state, so the test sees what was actually stored.
            return new RichClient.RichClientRef.RichClient { Url = StubServer.Url }.Load(E("demo"), E("demo123"), string.Empty).ComputerUsage;
        }

        [Fact]
        public void StartBreak_RecordsAManualSessionAndStopsAtThePage()
        {
            // Preset to other values so that the asserts show the job changed them.
            GlobalVariables.LastReminderAction = Enums.ReminderAction.none;
            GlobalVariables.UrgencyLevel = 2;

            ClickStopsAt("Start &Break", "ReminderAdjustAction");

            Assert.Equal(Enums.ReminderAction.ManualSession, GlobalVariables.LastReminderAction);
            Assert.Equal(0, GlobalVariables.UrgencyLevel);
        }

        [Fact]
        public void StartTargetBreak_RecordsAManualMicropauseAndStopsAtThePage()
        {
            GlobalVariables.LastReminderAction = Enums.ReminderAction.none;

            ClickStopsAt("Start &Target-Break", "ReminderAdjustAction");

            Assert.Equal(Enums.ReminderAction.ManualMicropause, GlobalVariables.LastReminderAction);
        }

        [Fact]
        public void AlertTones_TogglesAndStopsAtThePage()
        {
            // Tones start out enabled for demo, so one click turns them off.
            Assert.True(form.SystemTrayTonesEnabled);

            ClickStopsAt("Enable &Alert Tones", "SetPreferencesTonesEnabled");

            Assert.False(form.SystemTrayTonesEnabled);
        }

        [Fact]
        public void SessionTypes_BreaksAndTargetBreaksToggleAndStopAtThePage_AdviceTipsLocked()
        {
            ClickStopsAt("&Breaks", "SetPreferencesSessionsEnabled");
            ClickStopsAt("&Target Breaks", "SetPreferencesMicroEnabled");

            Assert.False(form.SystemTrayMenuSessionEnabled);
            Assert.False(form.SystemTrayMenuMicroEnabled);
            // demo's division locks advice tips (permission "locked"), and they are off.
            Assert.False(UiThread.Run(() => Item("&Advice Tips").Enabled));
            Assert.False(form.SystemTrayMenuBulletEnabled);
        }

        [Fact]
        public void EnableAll_ChecksEveryTypeAndStopsAtThePage()
        {
            // Everything is disabled first so that Enable All has something to turn back on; both
            // clicks stop at the same page call.
            ClickStopsAt("&Disable All", "SetPreferencesSessionsEnabled");

            ClickStopsAt("&Enable All", "SetPreferencesSessionsEnabled");

            Assert.True(form.SystemTrayMenuSessionEnabled);
            Assert.True(form.SystemTrayMenuMicroEnabled);
            Assert.True(form.SystemTrayMenuBulletEnabled);
        }

        [Fact]
        public void DisableAll_UnchecksEveryTypeHidesTheSchedulingItemsAndStopsAtThePage()
        {
            // Found by its exact text as a ToolStripItem of any kind. Available reports the item's
            // own setting even while the menu is closed, unlike Visible.
            var scheduling = UiThread.Run(() => All(form.sysTrayIcon.ContextMenuStrip.Items).Single(i => i.Text == "Break scheduling"));
            Assert.True(UiThread.Run(() => scheduling.Available));

            ClickStopsAt("&Disable All", "SetPreferencesSessionsEnabled");

            Assert.False(form.SystemTrayMenuSessionEnabled);
            Assert.False(form.SystemTrayMenuMicroEnabled);
            Assert.False(form.SystemTrayMenuBulletEnabled);
            Assert.False(UiThread.Run(() => scheduling.Available));
        }

        [Fact]
        public void CheckForMessages_StopsAtThePageAtOnce()
        {
            // This job calls into the page before doing anything else, so there is nothing earlier
            // to check.
            ClickStopsAt("Check for Messages/Updates", "AbandonSession");
        }

        [Fact]
        public void MainWindow_ClosedBeforeItsPageLoads_LeavesTheUiThreadFree()
        {
            // Runs on a pool thread and is bounded to 5 s, so a CloseWindow that blocks the UI
            // thread fails the test instead of hanging it.
            var closing = Task.Run(() => UiThread.Run(() => GlobalVariables.MainForm.CloseWindow()));
            Assert.True(closing.Wait(5000));
        }

        [Fact]
        public void AltF4_MinimizesTheRunningMainWindow()
        {
            // Windows message numbers for a key press and a key release made with Alt held.
            const int WM_SYSKEYDOWN = 0x104, WM_SYSKEYUP = 0x105;
            StartMonitoring();
            // The main window is marked as running, the way it is when shown.
            GlobalVariables.MainFormRunning = true;
            UiThread.Run(() =>
            {
                // Alt (Keys.Menu) goes down, then F4 goes down and up. The messages go straight to
                // the hook's message filter and are not typed.
                foreach (var key in new[] { Tuple.Create(WM_SYSKEYDOWN, Keys.Menu), Tuple.Create(WM_SYSKEYDOWN, Keys.F4), Tuple.Create(WM_SYSKEYUP, Keys.F4) })
                {
                    var m = Message.Create(form.Handle, key.Item1, (IntPtr)key.Item2, IntPtr.Zero);
                    form.SystemHooks.PreFilterMessage(ref m);
                }
            });

            Assert.Equal(FormWindowState.Minimized, UiThread.Run(() => GlobalVariables.MainForm.WindowState));
        }

        [Fact]
        public void About_ShowsTheAccount()
        {
            UiThread.Run(() => Item("&About").PerformClick());

            Form about = null;
            // The About form is looked up by name in OpenForms; the assignment inside the lambda
            // keeps it for the checks below.
            Assert.True(UiThread.WaitFor(() => (about = Application.OpenForms["About"]) != null));
            UiThread.Run(() =>
            {
                Assert.True(about.Visible);
                var labels = about.Controls.Find("lblAccountDetails", true).Concat(about.Controls.Find("lblUsername", true)).Select(c => c.Text);
                // The account label shows the given and family name; the user label shows the
                // plain user name.
                Assert.Equal(new[] { "Dana Demo", "demo" }, labels);
            });
        }

        /// <summary>Clicks Exit and gives the modal confirmation the answer.</summary>
        private void ClickExit(DialogResult answer)
        {
            var exit = Item("E&xit");
            UiThread.Run(() =>
            {
                // A WinForms timer still ticks inside the modal loop the confirmation box runs, so
                // it can find the box and answer it.
                var answering = new Timer { Interval = 50 };
                answering.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.OfType<BeltaZaMessageBox>().FirstOrDefault();
                    if (box != null)
                    {
                        // Stopped first so the answer is given only once.
                        answering.Stop();
                        // Setting DialogResult on a modal form closes it, and ShowDialog returns
                        // that value.
                        box.DialogResult = answer;
                    }
                };
                answering.Start();
                exit.PerformClick();
                answering.Dispose();
                // Application.Exit posts a quit message, which would end the tests' own message
                // loop (UiThread): it is taken here.
                Application.DoEvents();
            });
        }

        [Fact]
        public void Exit_Confirmed_KeepsUnsentUsageInCachedUsageAndCloses()
        {
            StartMonitoring();
            // Twelve typed letters must raise the form's key count to 12.
            Type("abcdefghijkl");
            Assert.True(UiThread.WaitFor(() => (ulong)Field("keyCountCache") == 12));

            ClickExit(DialogResult.OK);

            Assert.True(UiThread.Run(() => form.IsDisposed && Application.OpenForms.Count == 0));
            // CachedUsage holds #-separated fields with the key count first, so the 12 presses not
            // yet sent are kept for a later run.
            Assert.StartsWith("12#0#0#0#", (string)Settings["CachedUsage"]);
            Assert.False(UiThread.Run(() => Timer("cacheUpdateTimer").Enabled));
        }

        [Fact]
        public void Exit_Cancelled_KeepsRunning()
        {
            ClickExit(DialogResult.Cancel);

            Assert.True(UiThread.Run(() => form.Visible && Timer("cacheUpdateTimer").Enabled));
        }

        [Fact]
        public void CacheTimer_SavesTheUsageToTheServer()
        {
            StartMonitoring();
            // Today's key total before typing, so the check below looks for exactly 9 more,
            // whatever earlier tests stored.
            var before = ServerUsage().Where(u => u.StartDate == DateTime.Today).Sum(u => u.KeyUsage);
            Type("abcdefghi");
            Assert.True(UiThread.WaitFor(() => (ulong)Field("keyCountCache") == 9));

            // The usage save (20 s) and cache (5 min) ticks, made to come at once.
            UiThread.Run(() => Timer("patientCacheSaveTimer").Interval = 50);
            // A short cache tick follows the save tick; the wait then polls the server until
            // today's sum has grown by 9.
            UiThread.Run(() => Timer("cacheUpdateTimer").Interval = 200);

            Assert.True(UiThread.WaitFor(() => ServerUsage().Where(u => u.StartDate == DateTime.Today).Sum(u => u.KeyUsage) == before + 9));
        }

        [Fact]
        public void CacheTimer_NewMessageIsTakenAndStopsAtThePage()
        {
            // Message 101 came with the profile: the client is made to hold it no longer.
            DataAccess.LiveUpdates = DataAccess.LiveUpdates.Where(m => m.ID != 101).ToArray();

            // A 200 ms cache tick asks the server for new messages, and message 101 now counts as
            // new.
            UiThread.Run(() => Timer("cacheUpdateTimer").Interval = 200);

            // Its popup waits for the text from the page (Main.ReminderRetrieve).
            Assert.True(UiThread.WaitFor(() => DataAccess.LiveUpdates.Any(m => m.ID == 101)));
            // msgReceived and a message row in triggerHistory show that the form took the message.
            Assert.True((bool)Field("msgReceived"));
            var history = (BeltaZa.Client.RichClient.reminder.dsTrigger)Field("triggerHistory");
            Assert.Contains(history.TriggerActionExecuted.Select(), r => (string)r["TriggerAction"] == "message");
        }

        [Fact]
        public void CacheTimer_ServerDown_KeepsCachedUsageThenSendsIt()
        {
            var day = DateTime.Today.AddDays(-1);
            // A cached record for yesterday: 7 key presses, then four zeros, then a start at
            // midnight and an end 23 hours later, in the same #-separated form the Exit test
            // checks.
            Settings["CachedUsage"] = "7#0#0#0#0#" + day + "#" + day.AddHours(23);
            // The service URL now points at a port with no listener, so every send fails.
            Settings["BeltaZa_Client_RichClient_RichClientRef_RichClient"] = "http://127.0.0.1:1/RichClient.asmx";
            var cache = Timer("cacheUpdateTimer");
            var ticks = 0;
            UiThread.Run(() =>
            {
                // Added after the form's own handler, and handlers run in the order they were
                // added, so two counted ticks mean the form's handler has run with the server
                // unreachable.
                cache.Tick += (s, e) => ticks++;
                cache.Interval = 100;
            });

            Assert.True(UiThread.WaitFor(() => ticks >= 2));
            // A failed send leaves the cache unchanged and stores nothing for yesterday on the
            // server.
            Assert.Equal("7#0#0#0#0#" + day + "#" + day.AddHours(23), Settings["CachedUsage"]);
            Assert.DoesNotContain(ServerUsage(), u => u.StartDate == day);

            // With the URL restored, the next tick sends the cached record, and CachedUsage is
            // then emptied.
            StubServer.EnsureStarted();
            Assert.True(UiThread.WaitFor(() => (string)Settings["CachedUsage"] == string.Empty));
            Assert.Contains(ServerUsage(), u => u.StartDate == day && u.KeyUsage == 7);
        }
    }
}
