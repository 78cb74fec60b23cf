/*
 * Builds FormHidden instances without showing them and calls their private members through
 * reflection, with DataAccess filled from hand-made profiles instead of the server. LoadProfile
 * sets the reminders, schedule and preferences that the engine reads, and Call picks an overload
 * by name, argument count and last parameter type. DataAccess and GlobalVariables are static, so
 * each test sets the values it depends on before building its form and clears state that could
 * reach later tests. Every form is created and disposed on UiThread.
 */
using System;
using System.Reflection;
using BeltaZa.Client.RichClient;
using BeltaZa.Client.RichClient.Reminder;
using BeltaZa.Client.RichClient.RichClientRef;
using Xunit;
using Enums = BeltaZa.Framework.Universal.Enums.Enums;

namespace BeltaZa.Client.Tests
{
    /// <summary>
    /// The rules FormHidden's reminder engine carries across its pieces: the trigger names each
    /// piece sets reach the reminder types the server sends, scheduled days match, and the
    /// trigger history holds lower-priority actions back until its rows expire.
    /// </summary>
    public class ReminderEngineTests
    {
        /// <summary>
        /// Matches by name, count and exactly the runtime type of the last argument, so a boxed
        /// enum, bool, DateTime or int selects its overload; it needs at least one argument and
        /// throws MissingMethodException when nothing matches.
        /// </summary>
        private static object Call(FormHidden form, string name, params object[] args)
        {
            foreach (MethodInfo method in typeof(FormHidden).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                ParameterInfo[] parameters = method.GetParameters();
                if (method.Name == name && parameters.Length == args.Length && parameters[parameters.Length - 1].ParameterType == args[args.Length - 1].GetType())
                    return method.Invoke(form, args);
            }
            throw new MissingMethodException(name);
        }

        private static object Field(FormHidden form, string name)
        {
            return typeof(FormHidden).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private static void SetField(FormHidden form, string name, object value)
        {
            typeof(FormHidden).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, value);
        }

        private static ReminderWrapper Reminder(int id, Enums.ReminderAction type)
        {
            // The reminder type is the Framework enum's number, stored as an int the way the
            // server's wrapper carries it; the text only tells reminders apart.
            return new ReminderWrapper { Id = id, ReminderType = (int)type, Fun = 0, UrgencyLevel = 0, Text = "r" + id };
        }

        private static void LoadProfile(ScheduleWrapper[] schedule, params ReminderWrapper[] reminders)
        {
            // The default preferences set only reminderclass to 0.
            LoadProfile(schedule, new[] { "reminderclass" }, new[] { "0" }, reminders);
        }

        private static void LoadProfile(ScheduleWrapper[] schedule, string[] preferences, string[] values, params ReminderWrapper[] reminders)
        {
            // Initialize replaces the whole loaded profile, so parts not passed in are set to
            // empty arrays.
            DataAccess.Initialize(new ProfileClientWrapper
            {
                Schedule = schedule,
                ScheduleMiniBreak = new ScheduleWrapper[0],
                Reminders = reminders,
                Permissions = new string[0],
                PermissionsValues = new string[0],
                Preferences = preferences,
                PreferencesValues = values
            });
        }

        [Fact]
        public void EngineTriggersPickTheServersReminderTypes()
        {
            // Reminder types as the server numbers them, under the Framework's own names.
            LoadProfile(new ScheduleWrapper[0],
                Reminder(1, Enums.ReminderAction.SessionKeyLimit),
                Reminder(2, Enums.ReminderAction.SessionMouseLimit),
                Reminder(3, Enums.ReminderAction.SessionScheduled),
                Reminder(4, Enums.ReminderAction.SessionTimeWithoutBreak),
                Reminder(5, Enums.ReminderAction.SessionPeriodic),
                Reminder(6, Enums.ReminderAction.MicroKeyLimit),
                Reminder(7, Enums.ReminderAction.MicroPeriodic));
            // Set to the urgency level that every reminder here carries.
            GlobalVariables.UrgencyLevel = 0;

            UiThread.Run(() =>
            {
                var form = new FormHidden(false, null);
                try
                {
                    // The names the trigger timers (FormHidden.Monitoring.cs, FormHidden.Timers.cs) and the retry checks (FormHidden.TriggerActions.cs) set.
                    Assert.Equal(1, Call(form, "RetrieveReminderIdentifier", "session", Enums.TriggerAction.KeyboardActivity));
                    Assert.Equal(1, Call(form, "RetrieveReminderIdentifier", "reminder", Enums.TriggerAction.KeyboardTriggered));
                    Assert.Equal(2, Call(form, "RetrieveReminderIdentifier", "session", Enums.TriggerAction.EventTriggered));
                    Assert.Equal(2, Call(form, "RetrieveReminderIdentifier", "session", Enums.TriggerAction.MouseActivity));
                    Assert.Equal(3, Call(form, "RetrieveReminderIdentifier", "session", Enums.TriggerAction.AtAScheduledTime));
                    Assert.Equal(4, Call(form, "RetrieveReminderIdentifier", "session", Enums.TriggerAction.Workingatacomputerforxtimewithoutbreak));
                    Assert.Equal(5, Call(form, "RetrieveReminderIdentifier", "session", Enums.TriggerAction.AtAPeriodicInterval));
                    Assert.Equal(6, Call(form, "RetrieveReminderIdentifier", "micropause", Enums.TriggerAction.KeyboardActivity));
                    Assert.Equal(7, Call(form, "RetrieveReminderIdentifier", "micropause", Enums.TriggerAction.AtAPeriodicInterval));
                    // The demonstration menu's names (FormHidden.MenuHandlers.cs) reach the same reminders.
                    Assert.Equal(1, Call(form, "RetrieveReminderIdentifier", "session", Enums.TriggerAction.ActiveKeyboard));
                    Assert.Equal(3, Call(form, "RetrieveReminderIdentifier", "session", Enums.TriggerAction.ScheduledTimes));
                    Assert.Equal(4, Call(form, "RetrieveReminderIdentifier", "session", Enums.TriggerAction.ContinuousActivity));
                }
                finally
                {
                    form.Dispose();
                }
            });
        }

        [Fact]
        public void ScheduledTimeCountsOnlyOnItsOwnDay()
        {
            // The proxy's days run Monday=0 to Sunday=6.
            var today = (BeltaZa.Client.RichClient.RichClientRef.DayOfWeek)(((int)DateTime.Now.DayOfWeek + 6) % 7);
            // One day back in the same numbering: Monday (1) gives (1+5)%7 = 6, Sunday.
            var yesterday = (BeltaZa.Client.RichClient.RichClientRef.DayOfWeek)(((int)DateTime.Now.DayOfWeek + 5) % 7);
            var noon = DateTime.Today.AddHours(12);

            UiThread.Run(() =>
            {
                var form = new FormHidden(false, null);
                try
                {
                    LoadProfile(new[] { new ScheduleWrapper { Day = today, Time = noon } });
                    // Five minutes after today's noon entry counts as within the scheduled time,
                    // twenty minutes after does not.
                    Assert.Equal(true, Call(form, "CalendarPeriodicWithinScheduledTime", true, noon.AddMinutes(5)));
                    Assert.Equal(false, Call(form, "CalendarPeriodicWithinScheduledTime", true, noon.AddMinutes(20)));

                    LoadProfile(new[] { new ScheduleWrapper { Day = yesterday, Time = noon } });
                    // The same time on another day's entry does not count.
                    Assert.Equal(false, Call(form, "CalendarPeriodicWithinScheduledTime", true, noon.AddMinutes(5)));
                }
                finally
                {
                    form.Dispose();
                }
            });
        }

        [Fact]
        public void ReloadedProfileReplacesTodaysUsageAndTheMicroSystemSwitch()
        {
            // Yesterday's new, unsent entry; the other two share Id 7 and today's date.
            var unsent = new ComputerUsageWrapper { StartDate = DateTime.Today.AddDays(-1), IsNew = true };
            var saved = new ComputerUsageWrapper { Id = 7, StartDate = DateTime.Today, KeyUsage = 5 };
            var reloaded = new ComputerUsageWrapper { Id = 7, StartDate = DateTime.Today, KeyUsage = 40 };
            LoadProfile(new ScheduleWrapper[0], new[] { "microsystemenabled" }, new[] { "true" });
            // Cleared first so entries left by earlier tests don't change the expected list.
            DataAccess.ComputerUsage.Clear();
            DataAccess.ComputerUsage.Add(unsent);
            DataAccess.ComputerUsage.Add(saved);
            Assert.True(DataAccess.MicropauseControl_SystemEnabled);

            // The page's "prefinit" reloads the profile (Services.LoadAsync).
            DataAccess.Initialize(new ProfileClientWrapper
            {
                Schedule = new ScheduleWrapper[0],
                ScheduleMiniBreak = new ScheduleWrapper[0],
                ComputerUsage = new[] { reloaded },
                Reminders = new ReminderWrapper[0],
                Permissions = new string[0],
                PermissionsValues = new string[0],
                Preferences = new[] { "microsystemenabled" },
                PreferencesValues = new[] { "false" }
            });

            // After reloading, today's usage is the reloaded object, while the unsent entry is
            // kept ahead of it.
            Assert.Same(reloaded, DataAccess.RetrieveComputerUsage());
            Assert.Equal(new[] { unsent, reloaded }, DataAccess.ComputerUsage);
            // The switch follows the reloaded preference, here false.
            Assert.False(DataAccess.MicropauseControl_SystemEnabled);
            // The unsent entry would otherwise reach the stub server in a later test's upload.
            DataAccess.ComputerUsage.Clear();
        }

        [Fact]
        public void NextScheduledTimeOnTheFollowingDayHasThatDaysDate()
        {
            // Today's number as the callers give it (Monday 1 to Sunday 7), late in the evening.
            int today = DateTime.Now.DayOfWeek == System.DayOfWeek.Sunday ? 7 : (int)DateTime.Now.DayOfWeek;
            var tomorrow = DateTime.Today.AddDays(1);
            // Each scheduled time is written as "Day|hour|minute", here tomorrow at 9:30.
            var times = new System.Collections.Generic.List<string> { tomorrow.DayOfWeek.ToString() + "|9|30" };

            UiThread.Run(() =>
            {
                var form = new FormHidden(false, null);
                try
                {
                    // Past Sunday the search does not look ahead.
                    var expected = today == 7 ? DateTime.MinValue : tomorrow.AddHours(9).AddMinutes(30);
                    // The last argument is an int, so Call selects the overload that takes the
                    // list, the day and the hour and minute.
                    Assert.Equal(expected, Call(form, "RetrieveNextScheduledTimeDate", times, today, 23, 59));
                }
                finally
                {
                    form.Dispose();
                }
            });
        }

        [Fact]
        public void LiveHigherPriorityHistoryHoldsMicropauseBackAndExpiredRowsGo()
        {
            // Micro-pauses enabled both for the user and system-wide, so only the trigger history
            // can hold one back.
            LoadProfile(new ScheduleWrapper[0], new[] { "reminderclass", "microenabled", "microsystemenabled" }, new[] { "0", "true", "true" });
            GlobalVariables.MainFormRunning = false;
            GlobalVariables.SessionDue = false;
            GlobalVariables.MicroPauseDue = false;

            UiThread.Run(() =>
            {
                var form = new FormHidden(false, null);
                try
                {
                    // What the trigger set-up gives each action: lower numbers win.
                    ((System.Collections.Generic.Dictionary<string, int>)Field(form, "trigResultPriority"))["micropause"] = 2;
                    ((System.Collections.Generic.Dictionary<string, int>)Field(form, "trigResultDelay"))["micropause"] = 5;

                    var history = ((BeltaZa.Client.RichClient.reminder.dsTrigger)Field(form, "triggerHistory")).TriggerActionExecuted;
                    // A session row executed just now with a ten-minute delay, still in force.
                    var live = history.NewTriggerActionExecutedRow();
                    live.DateExecuted = DateTime.Now;
                    live.Delay = 10;
                    live.Priority = 1;
                    live.TriggerAction = "session";
                    history.AddTriggerActionExecutedRow(live);
                    // A micro-pause row from five minutes ago with a one-minute delay, already
                    // expired.
                    var expired = history.NewTriggerActionExecutedRow();
                    expired.DateExecuted = DateTime.Now.AddMinutes(-5);
                    expired.Delay = 1;
                    expired.Priority = 2;
                    expired.TriggerAction = "micropause";
                    history.AddTriggerActionExecutedRow(expired);

                    // A keyboard limit reached, as the keyboard timer reports it.
                    SetField(form, "lastTriggerAction", Enums.TriggerAction.KeyboardActivity);
                    // 250 counted key presses against a threshold of 100, so the limit has been
                    // reached.
                    SetField(form, "keyCountMicro", 250UL);
                    SetField(form, "currentKeyThresholdMicro", 100UL);

                    Call(form, "ExecuteTriggerAction", "micropause", false);

                    // Only the expired row is removed; the live session row stays.
                    Assert.Equal(1, history.Rows.Count);
                    Assert.Equal("session", history.FindById(live.Id).TriggerAction);
                    // Held back: the count keeps only what is over the threshold.
                    Assert.Equal(50UL, Field(form, "keyCountMicro"));
                    // The live higher-priority session holds the micro-pause back, so it is not
                    // made due.
                    Assert.False(GlobalVariables.MicroPauseDue);
                }
                finally
                {
                    form.Dispose();
                }
            });
        }
    }
}
