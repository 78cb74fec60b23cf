/*
 * Builds the text for reminder pop-ups, picks which server reminder to show, and provides calendar
 * helpers for session and micro-pause schedules. A trigger kind string ("session", "reminder" or
 * "micropause") and a TriggerAction value together decide which counters, intervals and timestamps
 * on the form feed a message. RetrieveReminderMergedText swaps <<...>> tokens in a reminder body
 * for those values. DisplayReminderPopupSecondaryMessage formats a due or overdue line from
 * resource strings. RetrieveReminderIdentifier maps the trigger through GetReminderAction to a
 * reminder type and chooses among the returned reminders by urgency level. The schedule helpers
 * turn DataAccess schedule entries into "day|hour|minute" strings, test whether a time falls just
 * after a scheduled entry, and rewrite tray menu labels when periodic and scheduled times land
 * close together.
 */
namespace BeltaZa.Client.RichClient.Reminder
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing.Drawing2D;
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using BeltaZa.Client.RichClient;

    /// <summary>Hidden Form to allow the system tray icon of the Client to display without its own form</summary>
    public partial class FormHidden : Form
    {
        /// <summary>
        /// Returns the one-line "due" or "overdue" text for a pop-up. triggerAction picks the block
        /// and the resource family: "session" and "micropause" use the _Due strings, and "reminder"
        /// uses the _Overdue strings. action picks the case within that block. An unrecognised
        /// triggerAction, or an action with no case in its block (Session_Escalation, for example),
        /// falls through and returns an empty string.
        /// </summary>
        private string DisplayReminderPopupSecondaryMessage(BeltaZa.Framework.Universal.Enums.Enums.TriggerAction action, string triggerAction)
        {
            string returnValue = string.Empty;

            int keyCount = 0;
            int mouseCount = 0;

            // While emulating, the current thresholds replace the live counters for every trigger
            // kind. Otherwise each kind reads its own pair of counters. The ulong fields are
            // narrowed to int here.
            if (this.emulating)
            {
                keyCount = (int)this.currentKeyThreshold;
                mouseCount = (int)this.currentMouseThreshold;
            }
            else if (triggerAction == "session")
            {
                keyCount = (int)this.keyCount;
                mouseCount = (int)this.mouseCount;
            }
            else if (triggerAction == "reminder")
            {
                keyCount = (int)this.keyCountReminder;
                mouseCount = (int)this.mouseCountReminder;
            }
            else if (triggerAction == "micropause")
            {
                keyCount = (int)this.keyCountMicro;
                mouseCount = (int)this.mouseCountMicro;
            }

            // In every block, key counts go to FunctionRound with -2 and mouse counts with -3, and
            // the result is formatted with "n0": group separators and no decimal places, following
            // the current culture.
            if (triggerAction == "session")
            {
                switch (action)
                {
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Keys: //Keys
                        returnValue = string.Format(Properties.Resources.FormSlideUp_Keys_Due,
                            (FunctionRound(keyCount, -2)).ToString("n0"));
                        break;
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Mouse: //Mouse
                        returnValue = string.Format(Properties.Resources.FormSlideUp_Mouse_Due,
                            (FunctionRound(mouseCount, -3)).ToString("n0"));
                        break;
                    // MouseOrKeyKeyMode decides whether a key-or-mouse trigger is reported as a
                    // keystroke count or as a mouse count. Only one figure is shown, never both.
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.KeyOrMouse: //Key or Mouse
                        if (this.MouseOrKeyKeyMode)
                        {
                            returnValue = string.Format(Properties.Resources.FormSlideUp_Keys_Due,
                                (FunctionRound(keyCount, -2)).ToString("n0"));
                        }
                        else
                        {
                            returnValue = string.Format(Properties.Resources.FormSlideUp_Mouse_Due,
                                (FunctionRound(mouseCount, -3)).ToString("n0"));
                        }
                        break;
                    // The combined resource string takes two arguments, the key figure first and
                    // the mouse figure second.
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.KeyAndMouse: //Key and Mouse
                        returnValue = string.Format(Properties.Resources.FormSlideUp_KeyMouse_Due,
                            (FunctionRound(keyCount, -2)).ToString("n0"), (FunctionRound(mouseCount, -3)).ToString("n0"));
                        break;
                    // The configured minutes are wrapped in a TimeSpan, so values above 59 roll
                    // into hours. For example, 90 minutes becomes one hour thirty minutes before
                    // conversion to text.
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Continuous: //Continuous
                        returnValue = string.Format(Properties.Resources.FormSlideUp_SessionContinuous_Due,
                            FunctionConvertTimespanToText(new TimeSpan(0, DataAccess.MonitoringTimeWithoutBreak, 0)));
                        break;
                    // Time-of-day sessions show the moment the session fell due, taken from
                    // lastSessionDue, rather than a length of time.
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_TimeOfDay: //TimeOfDay
                        returnValue = string.Format(Properties.Resources.FormSlideUp_Session_Due, FunctionConvertDateToText(this.lastSessionDue));
                        break;
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Periodic: //Periodic
                        returnValue = string.Format(Properties.Resources.FormSlideUp_SessionPeriodic_Due,
                            FunctionConvertTimespanToText(new TimeSpan(0, DataAccess.SessionControl__Interval, 0)));
                        break;
                    // Pre-periodic triggers reuse the periodic resource string and the same
                    // session interval, so the two cases produce identical text.
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Prepeat: //PrePeriodic
                        returnValue = string.Format(Properties.Resources.FormSlideUp_SessionPeriodic_Due,
                            FunctionConvertTimespanToText(new TimeSpan(0, DataAccess.SessionControl__Interval, 0)));
                        break;
                    default:
                        break;
                }
            }
            else if (triggerAction == "micropause")
            {
                // Same structure as the session block, but the continuous, time-of-day and
                // periodic cases read the micro-pause settings: MonitoringTimeWithoutBreakMicro,
                // lastMicroDue and MicroControl__Interval.
                switch (action)
                {
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Keys: //Keys
                        returnValue = string.Format(Properties.Resources.FormSlideUp_Keys_Due,
                           (FunctionRound(keyCount, -2)).ToString("n0"));
                        break;
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Mouse: //Mouse
                        returnValue = string.Format(Properties.Resources.FormSlideUp_Mouse_Due,
                            (FunctionRound(mouseCount, -3)).ToString("n0"));
                        break;
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.KeyOrMouse: //Key or Mouse
                        if (this.MouseOrKeyKeyMode)
                        {
                            returnValue = string.Format(Properties.Resources.FormSlideUp_Keys_Due,
                                (FunctionRound(keyCount, -2)).ToString("n0"));
                        }
                        else
                        {
                            returnValue = string.Format(Properties.Resources.FormSlideUp_Mouse_Due,
                                (FunctionRound(mouseCount, -3)).ToString("n0"));
                        }
                        break;
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.KeyAndMouse: //Key and Mouse
                        returnValue = string.Format(Properties.Resources.FormSlideUp_KeyMouse_Due,
                            (FunctionRound(keyCount, -2)).ToString("n0"), (FunctionRound(mouseCount, -3)).ToString("n0"));
                        break;
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Continuous: //Continuous
                        returnValue = string.Format(Properties.Resources.FormSlideUp_MicroPauseContinuous_Due,
                            FunctionConvertTimespanToText(new TimeSpan(0, DataAccess.MonitoringTimeWithoutBreakMicro, 0)));
                        break;
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_TimeOfDay: //TimeOfDay
                        returnValue = string.Format(Properties.Resources.FormSlideUp_MicroPause_Due,
                                                    FunctionConvertDateToText(this.lastMicroDue));
                        break;
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Periodic: //Periodic
                        returnValue = string.Format(Properties.Resources.FormSlideUp_MicroPausePeriodic_Due,
                            FunctionConvertTimespanToText(new TimeSpan(0, DataAccess.MicroControl__Interval, 0)));
                        break;
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Prepeat: //PrePeriodic
                        returnValue = string.Format(Properties.Resources.FormSlideUp_MicroPausePeriodic_Due,
                            FunctionConvertTimespanToText(new TimeSpan(0, DataAccess.MicroControl__Interval, 0)));
                        break;
                    default:
                        break;
                }
            }
            else if (triggerAction == "reminder")
            {
                // The overdue block reads keyCountReminder and mouseCountReminder directly for the
                // key and mouse cases. The emulation thresholds picked at the top of the method
                // therefore do not reach these cases, except KeyAndMouse, which reloads the locals
                // from the same reminder fields.
                switch (action)
                {
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Keys: //Keys
                        returnValue = string.Format(Properties.Resources.FormSlideUp_Keys_Overdue,
                            (FunctionRound(this.keyCountReminder, -2)).ToString("n0"));
                        break;
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Mouse: //Mouse
                        returnValue = string.Format(Properties.Resources.FormSlideUp_Mouse_Overdue,
                                                    (FunctionRound(this.mouseCountReminder, -3)).ToString("n0"));
                        break;
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.KeyOrMouse: //Key or Mouse
                        if (this.MouseOrKeyKeyMode)
                        {
                            returnValue = string.Format(Properties.Resources.FormSlideUp_Keys_Overdue,
                                                        (FunctionRound(this.keyCountReminder, -2)).ToString("n0"));
                        }
                        else
                        {
                            returnValue = string.Format(Properties.Resources.FormSlideUp_Mouse_Overdue,
                                                        (FunctionRound(this.mouseCountReminder, -3)).ToString("n0"));
                        }
                        break;
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.KeyAndMouse: //Key and Mouse
                        keyCount = (int)this.keyCountReminder;
                        mouseCount = (int)this.mouseCountReminder;
                        returnValue = string.Format(Properties.Resources.FormSlideUp_KeyMouse_Overdue,
                                                    (FunctionRound(keyCount, -2)).ToString("n0"), (FunctionRound(mouseCount, -3)).ToString("n0"));
                        break;
                    // The overdue continuous time is the full time since timeWithoutBreakDate.
                    // Emulation substitutes a fixed one-hour span so the preview does not depend
                    // on real activity.
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Continuous: //Continuous
                        TimeSpan continuousTimeInterval;
                        if (this.emulating)
                        {
                            continuousTimeInterval = new TimeSpan(1, 0, 0);
                            returnValue = string.Format(Properties.Resources.FormSlideUp_SessionContinuous_Overdue,
                                                        FunctionConvertTimespanToText(continuousTimeInterval));
                        }
                        else
                        {
                            continuousTimeInterval = DateTime.Now.Subtract(this.timeWithoutBreakDate);
                            returnValue = string.Format(Properties.Resources.FormSlideUp_SessionContinuous_Overdue,
                                                        FunctionConvertTimespanToText(continuousTimeInterval));
                        }
                        break;
                    // lastSessionDue is passed to both converters: once for the due time of day,
                    // and once to the TimeSpan-text converter for the DateTime argument that fills
                    // the second placeholder.
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_TimeOfDay: //TimeOfDay
                        returnValue = string.Format(Properties.Resources.FormSlideUp_Session_Overdue, FunctionConvertDateToText(this.lastSessionDue), 
                                                    FunctionConvertTimespanToText(this.lastSessionDue));
                        break;
                    // Overdue periodic time is the interval plus the time elapsed since
                    // lastSessionReminder. For example, a 60-minute interval and a reminder 10
                    // minutes ago give 70 minutes.
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Periodic: //Periodic
                        if (this.emulating)
                        {
                            // In emulation the elapsed part is Now minus (Now minus 30 minutes),
                            // which is about 30 minutes. Now is read twice, so the result can
                            // differ by the tiny gap between the two reads.
                            returnValue = string.Format(Properties.Resources.FormSlideUp_SessionPeriodic_Overdue,
                                                        FunctionConvertTimespanToText(new TimeSpan(0, DataAccess.SessionControl__Interval, 0).Add(DateTime.Now.Subtract(DateTime.Now.AddMinutes(-30)))));
                        }
                        else
                        {
                            returnValue = string.Format(Properties.Resources.FormSlideUp_SessionPeriodic_Overdue,
                                FunctionConvertTimespanToText(new TimeSpan(0, DataAccess.SessionControl__Interval, 0).Add(DateTime.Now.Subtract(this.lastSessionReminder))));
                        }
                        break;
                    // The pre-periodic overdue text passes a date, lastSessionLaunched, to the
                    // periodic-overdue resource string.
                    case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Prepeat: //PrePeriodic
                        returnValue = string.Format(Properties.Resources.FormSlideUp_SessionPeriodic_Overdue,
                            FunctionConvertDateToText(lastSessionLaunched));
                        break;
                    default:
                        break;
                }
            }
            return returnValue;
        }

        /// <summary>Merges a provided reminder body with all the relevant values etc.</summary>
        /// <param name="coreMessage">The core reminder to use</param>
        /// <param name="actionName">The action being taken</param>
        /// <param name="action">The type of action being taken</param>
        /// <returns>The core reminder with all the substitution characters replaced by the relevant values</returns>
        public string RetrieveReminderMergedText(string coreMessage, string actionName, BeltaZa.Framework.Universal.Enums.Enums.TriggerAction action)
        {
            // Works on a copy of the body, replacing each token only when it is present. Tokens
            // are matched by exact, case-sensitive text, so <<Genderboygirl>> and
            // <<GenderBoyGirl>> are separate tokens with differently cased output.
            string returnValue = coreMessage;

            // Live updates are fetched on every call, before any token is checked, whether or not
            // the body uses a message token.
            RichClientRef.LiveUpdateWrapper[] messages = DataAccess.RetrieveLiveUpdates();

            if (returnValue.Contains("<<UnreadMessages>>"))
            {
                if (messages != null)
                {
                    returnValue = returnValue.Replace("<<UnreadMessages>>", messages.Length.ToString());
                }
                else
                {
                    returnValue = returnValue.Replace("<<UnreadMessages>>", "0");
                }
            }
            // The plural suffix is empty only when exactly one live update exists. A null result
            // counts as zero and yields "s", matching the "0" that <<UnreadMessages>> shows in
            // that case.
            if (returnValue.Contains("<<UnreadMessagesPluralS>>"))
            {
                if (messages != null && messages.Length == 1)
                {
                    returnValue = returnValue.Replace("<<UnreadMessagesPluralS>>", "");
                }
                else
                {
                    returnValue = returnValue.Replace("<<UnreadMessagesPluralS>>", "s");
                }
            }
            // <<GivenName>> and <<FirstName>> both take DataAccess.GivenName; <<FamilyName>> and
            // <<Surname>> both take DataAccess.FamilyName.
            if (returnValue.Contains("<<GivenName>>"))
            {
                returnValue = returnValue.Replace("<<GivenName>>", DataAccess.GivenName);
            }
            if (returnValue.Contains("<<FirstName>>"))
            {
                returnValue = returnValue.Replace("<<FirstName>>", DataAccess.GivenName);
            }
            if (returnValue.Contains("<<FamilyName>>"))
            {
                returnValue = returnValue.Replace("<<FamilyName>>", DataAccess.FamilyName);
            }
            if (returnValue.Contains("<<Surname>>"))
            {
                returnValue = returnValue.Replace("<<Surname>>", DataAccess.FamilyName);
            }
            if (returnValue.Contains("<<UrgencyLevel>>"))
            {
                returnValue = returnValue.Replace("<<UrgencyLevel>>", this.reminderCount.ToString());
            }
            // FunctionRetrievePositionalNumeric turns reminderCount into its positional form for
            // the Nth token, while <<UrgencyLevel>> shows the plain number.
            if (returnValue.Contains("<<UrgencyLevelNth>>"))
            {
                returnValue = returnValue.Replace("<<UrgencyLevelNth>>", FunctionRetrievePositionalNumeric(this.reminderCount));
            }
            // <<OverdueTime>> always uses lastSessionDue, whatever actionName is, including
            // "micropause".
            if (returnValue.Contains("<<OverdueTime>>"))
            {
                returnValue = returnValue.Replace("<<OverdueTime>>", FunctionConvertTimespanToText(this.lastSessionDue));
            }

            // The counter pair is chosen in the same order as in
            // DisplayReminderPopupSecondaryMessage: emulation first, then the trigger kind. A
            // continuous micro-pause uses the MicroBreak counters instead of the Micro ones. An
            // unknown actionName leaves both counters at 0.
            ulong keyCount = 0;
            ulong mouseCount = 0;

            if(this.emulating)
            {
                keyCount = this.currentKeyThreshold;
                mouseCount = this.currentMouseThreshold;
            }
            else if (actionName == "session")
            {
                keyCount = this.keyCount;
                mouseCount = this.mouseCount;
            }
            else if (actionName == "reminder")
            {
                keyCount = this.keyCountReminder;
                mouseCount = this.mouseCountReminder;
            }
            else if (actionName == "micropause")
            {
                if (action == BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Continuous)
                {
                    keyCount = this.keyCountMicroBreak;
                    mouseCount = this.mouseCountMicroBreak;
                }
                else
                {
                    keyCount = this.keyCountMicro;
                    mouseCount = this.mouseCountMicro;
                }
            }

            // Key tokens get FunctionRound with -2 and mouse tokens with -3, then the "n0" format,
            // in the same way as the pop-up secondary message.
            if (returnValue.Contains("<<KeyCount>>"))
            {
                returnValue = returnValue.Replace("<<KeyCount>>", (FunctionRound(keyCount, -2)).ToString("n0"));
            }
            if (returnValue.Contains("<<Keystrokes>>"))
            {
                returnValue = returnValue.Replace("<<Keystrokes>>", (FunctionRound(keyCount, -2)).ToString("n0"));
            }
            if (returnValue.Contains("<<MouseCount>>"))
            {
                returnValue = returnValue.Replace("<<MouseCount>>", (FunctionRound(mouseCount, -3)).ToString("n0"));
            }
            if (returnValue.Contains("<<MouseMoves>>"))
            {
                returnValue = returnValue.Replace("<<MouseMoves>>", (FunctionRound(mouseCount, -3)).ToString("n0"));
            }
            // "session" and "reminder" read lastSessionDue; every other actionName reads
            // lastMicroDue.
            if (returnValue.Contains("<<TimeOfDayDue>>"))
            {
                if (actionName == "session" || actionName == "reminder")
                {
                    returnValue = returnValue.Replace("<<TimeOfDayDue>>", FunctionConvertDateToText(this.lastSessionDue));
                }
                else
                {
                    returnValue = returnValue.Replace("<<TimeOfDayDue>>", FunctionConvertDateToText(this.lastMicroDue));
                }
            }

            // Gender is lower-cased and compared with "male". Any other value, including an empty
            // one, produces the female word. Each capitalised and lower-case token pair is handled
            // separately.
            if (returnValue.Contains("<<Genderboygirl>>"))
            {
                if (DataAccess.Gender.ToLower() == "male")
                {
                    returnValue = returnValue.Replace("<<Genderboygirl>>", "boy");
                }
                else
                {
                    returnValue = returnValue.Replace("<<Genderboygirl>>", "girl");
                }
            }
            if (returnValue.Contains("<<GenderDudeMissy>>"))
            {
                if (DataAccess.Gender.ToLower() == "male")
                {
                    returnValue = returnValue.Replace("<<GenderDudeMissy>>", "Dude");
                }
                else
                {
                    returnValue = returnValue.Replace("<<GenderDudeMissy>>", "Missy");
                }
            }
            if (returnValue.Contains("<<GenderBoyGirl>>"))
            {
                if (DataAccess.Gender.ToLower() == "male")
                {
                    returnValue = returnValue.Replace("<<GenderBoyGirl>>", "Boy");
                }
                else
                {
                    returnValue = returnValue.Replace("<<GenderBoyGirl>>", "Girl");
                }
            }
            if (returnValue.Contains("<<Genderguygirl>>"))
            {
                if (DataAccess.Gender.ToLower() == "male")
                {
                    returnValue = returnValue.Replace("<<Genderguygirl>>", "guy");
                }
                else
                {
                    returnValue = returnValue.Replace("<<Genderguygirl>>", "girl");
                }
            }
            if (returnValue.Contains("<<GenderGuyGirl>>"))
            {
                if (DataAccess.Gender.ToLower() == "male")
                {
                    returnValue = returnValue.Replace("<<GenderGuyGirl>>", "Guy");
                }
                else
                {
                    returnValue = returnValue.Replace("<<GenderGuyGirl>>", "Girl");
                }
            }
            if (returnValue.Contains("<<Gendermanwoman>>"))
            {
                if (DataAccess.Gender.ToLower() == "male")
                {
                    returnValue = returnValue.Replace("<<Gendermanwoman>>", "man");
                }
                else
                {
                    returnValue = returnValue.Replace("<<Gendermanwoman>>", "woman");
                }
            }
            if (returnValue.Contains("<<GenderManWoman>>"))
            {
                if (DataAccess.Gender.ToLower() == "male")
                {
                    returnValue = returnValue.Replace("<<GenderManWoman>>", "Man");
                }
                else
                {
                    returnValue = returnValue.Replace("<<GenderManWoman>>", "Woman");
                }
            }

            // The checks below are independent ifs, not else-ifs. Once one of them replaces the
            // token, the later ones find nothing left to replace. Combinations that match none of
            // them, such as a time-of-day action, leave <<Period>> in the text.
            if (returnValue.Contains("<<Period>>"))
            {
                if (action == BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Continuous && actionName == "session")
                {
                    returnValue = returnValue.Replace("<<Period>>", FunctionConvertTimespanToText(new TimeSpan(0, DataAccess.MonitoringTimeWithoutBreak, 0)));
                }
                if (action == BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Periodic)
                {
                    if (actionName == "session" || actionName == "reminder")
                    {
                        returnValue = returnValue.Replace("<<Period>>", FunctionConvertTimespanToText(new TimeSpan(0, DataAccess.SessionControl__Interval, 0)));
                    }
                }
                if (action == BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Periodic && actionName == "micropause")
                {
                    returnValue = returnValue.Replace("<<Period>>", FunctionConvertTimespanToText(new TimeSpan(0, DataAccess.MicroControl__Interval, 0)));
                }
                // For activity-count micro-pauses, the period is the time since whichever launch
                // was more recent. For example, a session launched at 10:00 and a micro-pause
                // launched at 10:20 give the time since 10:20. Session and reminder kinds get no
                // replacement here.
                if (action == BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Keys ||
                    action == BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Mouse ||
                    action == BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.KeyAndMouse ||
                    action == BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.KeyOrMouse)
                {
                    if (actionName == "micropause")
                    {
                        if (this.lastSessionLaunched > this.lastMicroLaunched)
                        {
                            returnValue = returnValue.Replace("<<Period>>", FunctionConvertTimespanToText(DateTime.Now.Subtract(this.lastSessionLaunched)));
                        }
                        else
                        {
                            returnValue = returnValue.Replace("<<Period>>", FunctionConvertTimespanToText(DateTime.Now.Subtract(this.lastMicroLaunched)));
                        }
                    }
                }
                if (action == BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Continuous && actionName == "micropause")
                {
                    returnValue = returnValue.Replace("<<Period>>", FunctionConvertTimespanToText(new TimeSpan(0, DataAccess.MonitoringTimeWithoutBreakMicro, 0)));
                }
            }

            // For continuous actions this applies to any actionName and uses the same elapsed time
            // as the overdue pop-up. For periodic actions it applies only to "session" and
            // "reminder", as interval plus time since lastSessionReminder. It is about 30 extra
            // minutes while emulating.
            if (returnValue.Contains("<<PeriodPlusOverdueTime>>"))
            {
                if (action == BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Continuous)
                {
                    if (this.emulating)
                    {
                        TimeSpan continuousTimeInterval = new TimeSpan(1, 0, 0);
                        returnValue = returnValue.Replace("<<PeriodPlusOverdueTime>>", FunctionConvertTimespanToText(continuousTimeInterval));
                    }
                    else
                    {
                        TimeSpan continuousTimeInterval = DateTime.Now.Subtract(this.timeWithoutBreakDate);
                        returnValue = returnValue.Replace("<<PeriodPlusOverdueTime>>", FunctionConvertTimespanToText(continuousTimeInterval));
                    }
                }
                if (action == BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Periodic)
                {
                    if (actionName == "session" || actionName == "reminder")
                    {
                        if (this.emulating)
                        {
                            returnValue = returnValue.Replace("<<PeriodPlusOverdueTime>>",
                                FunctionConvertTimespanToText(new TimeSpan(0, DataAccess.SessionControl__Interval, 0).Add(DateTime.Now.Subtract(DateTime.Now.AddMinutes(-30)))));
                        }
                        else
                        {
                            returnValue = returnValue.Replace("<<PeriodPlusOverdueTime>>",
                                FunctionConvertTimespanToText(new TimeSpan(0, DataAccess.SessionControl__Interval, 0).Add(DateTime.Now.Subtract(this.lastSessionReminder))));
                        }
                    }
                }
            }

            // Doubles every ampersand so a Windows Forms label that treats "&" as a mnemonic
            // prefix shows it literally. For example, "Tea & cake" becomes "Tea && cake".
            return returnValue.Replace("&", "&&");
        }

        /// <summary>Retrieves the next reminder for the action</summary>
        /// <param name="actionName">The action to get a reminder for</param>
        /// <param name="reminderAction">The reminder type to get</param>
        /// <returns>The reminder identifier from the Server</returns>
        private int RetrieveReminderIdentifier(string actionName, BeltaZa.Framework.Universal.Enums.Enums.ReminderAction reminderAction)
        {
            // Picks one reminder id among those the server returns for this reminder type and the
            // configured reminder class. 0 means no usable reminder.
            RichClientRef.ReminderWrapper[] reminders =
                DataAccess.RetrieveReminders(reminderAction, DataAccess.ActivityNotification_ReminderClass);

            if (reminders.Length == 0)
            {
                return 0;
            }
            else
            {
                List<int> candidates = new List<int>();
                // -1 marks "no level chosen yet". The loop keeps only reminders whose level does
                // not exceed GlobalVariables.UrgencyLevel, and among them only those at the
                // highest such level.
                int urgencyLevel = -1;
                foreach (RichClientRef.ReminderWrapper reminder in reminders)
                {
                    // Example: with a global level of 2 and reminders (id 5, level 1), (id 6,
                    // level 3), (id 7, level 2), (id 8, level 2), id 5 starts the list. Id 6 is
                    // skipped because it is too urgent. Id 7 clears the list because its level is
                    // higher. Id 8 joins at the same level, leaving [7, 8].
                    if (GlobalVariables.UrgencyLevel >= reminder.UrgencyLevel)
                    {
                        if (urgencyLevel == -1)
                        {
                            urgencyLevel = reminder.UrgencyLevel;
                            candidates.Add(reminder.Id);
                        }
                        else if (reminder.UrgencyLevel == urgencyLevel)
                        {
                            candidates.Add(reminder.Id);
                        }
                        else if (reminder.UrgencyLevel > urgencyLevel)
                        {
                            // A higher qualifying level discards all candidates collected at the
                            // lower level. A lower level than the current best is ignored by all
                            // three branches.
                            urgencyLevel = reminder.UrgencyLevel;
                            candidates.Clear();
                            candidates.Add(reminder.Id);
                        }
                    }
                }

                // All reminders can be filtered out when every one has a level above the global
                // level, so this returns 0 even though the server list was not empty.
                if (candidates.Count == 0)
                {
                    return 0;
                }
                else if (candidates.Count == 1)
                {
                    return candidates[0];
                }
                else
                {
                    // Ties are broken at random. A new Random is created per call, and Next's
                    // upper bound is exclusive, so every index from 0 to Count - 1 can be picked.
                    Random random = new Random();
                    return candidates[random.Next(0, candidates.Count)];
                }
            }
        }

        /// <summary>Retrieves the next reminder for the action</summary>
        /// <param name="actionName">The action to get a reminder for</param>
        /// <param name="action">The action trigger point</param>
        /// <returns>The reminder identifier from the Server</returns>
        private int RetrieveReminderIdentifier(string actionName, BeltaZa.Framework.Universal.Enums.Enums.TriggerAction action)
        {
            BeltaZa.Framework.Universal.Enums.Enums.ReminderAction reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_Session;
            bool session = false;

            // Only "session" and "reminder" count as session triggers. "micropause", and any other
            // string, map to the micro-pause reminder types.
            if (actionName == "session" || actionName == "reminder")
            {
                session = true;
            }
            reminderAction = GetReminderAction(session, action);

            return RetrieveReminderIdentifier(actionName, reminderAction);
        }

        /// <summary>Gets the reminder type which should be displayed</summary>
        /// <param name="session">Is it a session that has been triggered</param>
        /// <param name="action">The action that was undertaken</param>
        /// <returns>The reminder type to get</returns>
        private BeltaZa.Framework.Universal.Enums.Enums.ReminderAction
            GetReminderAction(bool session, BeltaZa.Framework.Universal.Enums.Enums.TriggerAction action)
        {
            // Reminder_Session is the fallback for actions with no case below, and also the result
            // for a session Periodic trigger.
            BeltaZa.Framework.Universal.Enums.Enums.ReminderAction reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_Session;

            switch (action)
            {
                case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Keys:
                    if (session)
                    {
                        reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_Session_Keys;
                    }
                    else
                    {
                        reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_MicroPause_Keys;
                    }
                    break;
                case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Mouse:
                    if (session)
                    {
                        reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_Session_Mouse;
                    }
                    else
                    {
                        reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_MicroPause_Mouse;
                    }
                    break;
                case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.KeyOrMouse:
                    if (session)
                    {
                        reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_Session_KeyOrMouse;
                    }
                    else
                    {
                        reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_MicroPause_KeyOrMouse;
                    }
                    break;
                case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.KeyAndMouse:
                    if (session)
                    {
                        reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_Session_KeyAndMouse;
                    }
                    else
                    {
                        reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_MicroPause_KeyAndMouse;
                    }
                    break;
                case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Continuous:
                    if (session)
                    {
                        reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_Session_Continuous;
                    }
                    else
                    {
                        reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_MicroPause_Continuous;
                    }
                    break;
                case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_TimeOfDay:
                    if (session)
                    {
                        reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_Session_TimeOfDay;
                    }
                    else
                    {
                        reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_MicroPause_TimeOfDay;
                    }
                    break;
                case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Periodic:
                    if (session)
                    {
                        reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_Session;
                    }
                    else
                    {
                        reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_MicroPause_Periodic;
                    }
                    break;
                // Escalation resets the shared GlobalVariables.UrgencyLevel to 0 as a side effect.
                // It ignores the session flag and always returns the session escalation type. A
                // later RetrieveReminderIdentifier call then keeps only reminders at urgency level
                // 0 or lower.
                case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Escalation:
                    GlobalVariables.UrgencyLevel = 0;
                    reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_Session_Escalation;
                    break;
                case BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Session_Prepeat:
                    if (session)
                    {
                        reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_Session_PrePeriodic;
                    }
                    else
                    {
                        reminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.Reminder_MicroPause_PrePeriodic;
                    }
                    break;
                default:
                    break;
            }
            return reminderAction;
        }

        /// <summary>Resets the last reminders displayed to blank values</summary>
        public void ResetLastReminder()
        {
            // Clears the title, body, image and animation remembered from the last reminder by
            // setting each to an empty string.
            this.reminderLastTitle = string.Empty;
            this.reminderLastBody = string.Empty;
            this.reminderLastImage = string.Empty;
            this.reminderLastAnimation = string.Empty;
        }

        /// <summary>Tries to avoid the possibility of a session colliding with a micro pause session</summary>
        private void ProfileCollisionAvoidance()
        {
            // Acts only when both session timers exist and are enabled. Only the tray menu label
            // text changes here; the timers themselves are not touched.
            if (this.sessionPeriodicIntervalTimer != null
                        && this.sessionScheduledTimesTimer != null
                        && this.sessionPeriodicIntervalTimer.Enabled
                        && this.sessionScheduledTimesTimer.Enabled)
            {
                // A periodic session due less than 15 minutes after a scheduled one is shown as
                // coming two intervals from now. The interval is divided by 60000 to give minutes;
                // for example, 1,800,000 gives 30, doubled to 60 minutes ahead.
                if (this.sessionNextSchedulePeriodic > sessionNextScheduleSchedule && this.sessionNextSchedulePeriodic < sessionNextScheduleSchedule.AddMinutes(15))
                {
                    systemTrayMenuPeriodicLabel.Text = string.Format(Properties.Resources.FormHidden_SessionPeriodic, FunctionConvertDateToText(DateTime.Now.AddMinutes(this.sessionPeriodicInterval / 60000 * 2)));
                }

                // In the reverse case, where a scheduled session falls within 15 minutes after the
                // periodic one, the label shows the first scheduled time after the one being
                // skipped.
                if (this.sessionNextScheduleSchedule > sessionNextSchedulePeriodic && this.sessionNextScheduleSchedule < sessionNextSchedulePeriodic.AddMinutes(15))
                {
                    systemTrayMenuScheduledLabel.Text = string.Format(Properties.Resources.FormHidden_SessionScheduled, RetrieveNextScheduledTime(this.sessionScheduledTimes, this.sessionNextScheduleSchedule));
                }
            }

            // The micro-pause check mirrors the session check but uses a 5-minute window, with the
            // micro-pause interval and schedule.
            if (this.microPausePeriodicIntervalTimer != null
                        && this.microPauseScheduledTimesTimer != null
                        && this.microPausePeriodicIntervalTimer.Enabled
                        && this.microPauseScheduledTimesTimer.Enabled)
            {
                if (this.microNextSchedulePeriodic > microNextScheduleSchedule
                    && this.microNextSchedulePeriodic < microNextScheduleSchedule.AddMinutes(5))
                {
                    systemTrayMenuPeriodicLabelMicro.Text = string.Format(Properties.Resources.FormHidden_MicroPeriodic, FunctionConvertDateToText(DateTime.Now.AddMinutes(this.microPausePeriodicInterval / 60000 * 2)));
                }

                if (this.microNextScheduleSchedule > microNextSchedulePeriodic
                    && this.microNextScheduleSchedule < microNextSchedulePeriodic.AddMinutes(5))
                {
                    systemTrayMenuScheduledLabelMicro.Text = string.Format(Properties.Resources.FormHidden_MicroScheduled, RetrieveNextScheduledTime(this.microPauseScheduledTimes, this.microNextScheduleSchedule));
                }
            }
        }

        /// <summary>Calculates the cache keys for caching days / times connected with calendars</summary>
        /// <returns>The list of cache keys</returns>
        private List<string> CalendarBuildVerboseCacheUpdateTimes()
        {
            // Produces every half-hour slot of a week as "day|hour|minute", with day 1 to 7, hour
            // 0 to 23 and minute 0 or 30. That is 7 × 24 × 2 = 336 strings, running from "1|0|0",
            // "1|0|30" through to "7|23|30".
            List<string> returnValue = new List<string>();

            for (int day = 1; day <= 7; day++)
            {
                for (int hour = 0; hour <= 23; hour++)
                {
                    for (int halfHour = 0; halfHour < 2; halfHour++)
                    {
                        if (halfHour == 0)
                        {
                            returnValue.Add(day + "|" + hour + "|" + 0);
                        }
                        else
                        {
                            returnValue.Add(day + "|" + hour + "|" + 30);
                        }
                    }
                }
            }

            return returnValue;
        }

        /// <summary>Determines if the present day and time is within a window for a calendar event</summary>
        /// <param name="session">Are we dealing with a session or a break?</param>
        /// <param name="periodic">The focus date and time</param>
        /// <returns>Whether the current values are within a window of a calendar event</returns>
        private bool CalendarPeriodicWithinScheduledTime(bool session, DateTime periodic)
        {
            // DayOfWeek gives Sunday as 0, so Sunday is remapped to 7 and the week runs from
            // Monday as 1 to Sunday as 7.
            int day = (int)DateTime.Now.DayOfWeek;
            if (day == 0)
            {
                day = 7;
            }

            RichClientRef.ScheduleWrapper[] items = null;

            bool returnValue = false;

            if (session)
            {
                items = DataAccess.Schedule;
            }
            else
            {
                items = DataAccess.ScheduleMiniBreak;
            }

            // Only entries for today's weekday are considered. An entry matches when its Day value
            // plus one equals that number, and the entry's hour and minute are placed on today's
            // date.
            foreach (RichClientRef.ScheduleWrapper time in items)
            {
                if ((int)time.Day + 1 == day)
                {
                    DateTime triggerTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                        time.Time.Hour, time.Time.Minute, 0);
                    // Both bounds are exclusive. For a 10:00 entry, a periodic time of 10:05
                    // matches, while exactly 10:00 or 10:15 does not. Any matching entry makes the
                    // result true; the loop does not stop at the first match.
                    if (periodic > triggerTime
                        && periodic < triggerTime.AddMinutes(15))
                    {
                        returnValue = true;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>Gets all the times (including days) for a set of calendar events</summary>
        /// <param name="session">Is the focus a session or a break</param>
        /// <returns>The list of scheduled days and times</returns>
        private List<string> CalendarBuildScheduledTimes(bool session)
        {
            // Each schedule entry becomes the string form of its Day, its hour and its minute
            // joined by "|". Minutes are not zero-padded, so 09:05 becomes "…|9|5". Every entry is
            // also written to Trace.
            List<string> returnValue = new List<string>();

            if (session)
            {
                Trace("BuildScheduledTimes - Session");
                foreach (RichClientRef.ScheduleWrapper time in DataAccess.Schedule)
                {
                    TimeSpan timeOfDay = new TimeSpan(time.Time.Hour, time.Time.Minute, 0);
                    returnValue.Add(time.Day + "|" + timeOfDay.Hours + "|" + timeOfDay.Minutes);
                    Trace(time.Day + "|" + timeOfDay.Hours + "|" + timeOfDay.Minutes);
                }
            }
            else
            {
                Trace("BuildScheduledTimes - Micro");
                foreach (RichClientRef.ScheduleWrapper time in DataAccess.ScheduleMiniBreak)
                {
                    TimeSpan timeOfDay = new TimeSpan(time.Time.Hour, time.Time.Minute, 0);
                    returnValue.Add(time.Day + "|" + timeOfDay.Hours + "|" + timeOfDay.Minutes);
                    Trace(time.Day + "|" + timeOfDay.Hours + "|" + timeOfDay.Minutes);
                }
            }
            return returnValue;
        }

        /// <summary>Gets the next scheduled time</summary>
        /// <param name="times">The list of candidate times</param>
        /// <returns>The next scheduled time</returns>
        private string RetrieveNextScheduledTime(List<string> times)
        {
            // Uses the current weekday with Sunday as 7, plus the current hour and minute, and
            // passes them to the overload that takes those three numbers.
            int day = (int)DateTime.Now.DayOfWeek;
            int hour = DateTime.Now.TimeOfDay.Hours;
            int minute = DateTime.Now.TimeOfDay.Minutes;

            if (day == 0)
            {
                day = 7;
            }

            return RetrieveNextScheduledTime(times, day, hour, minute);
        }

        /// <summary>Gets the next scheduled time after a specified time/date</summary>
        /// <param name="times">The list of candidate times</param>
        /// <param name="postTime">The candidate time</param>
        /// <returns>The next scheduled time</returns>
        private string RetrieveNextScheduledTime(List<string> times, DateTime postTime)
        {
            // The search starts one minute after postTime, so postTime's own slot is not returned
            // again. The day is read from postTime itself. For 23:59 on a Sunday this gives day 7,
            // hour 0, minute 0.
            int day = (int)postTime.DayOfWeek;
            int hour = postTime.AddMinutes(1).TimeOfDay.Hours;
            int minute = postTime.AddMinutes(1).TimeOfDay.Minutes;

            if (day == 0)
            {
                day = 7;
            }

            return RetrieveNextScheduledTime(times, day, hour, minute);
        }

        /// <summary>Gets the next scheduled time as a date and time</summary>
        /// <param name="times">The list of candidate times</param>
        /// <returns>The next scheduled time</returns>
        private DateTime RetrieveNextScheduledTimeDate(List<string> times)
        {
            // Same weekday mapping as the string version, but passes the current day, hour and
            // minute to the overload that returns a DateTime.
            int day = (int)DateTime.Now.DayOfWeek;
            int hour = DateTime.Now.TimeOfDay.Hours;
            int minute = DateTime.Now.TimeOfDay.Minutes;

            if (day == 0)
            {
                day = 7;
            }

            return RetrieveNextScheduledTimeDate(times, day, hour, minute);
        }
    }
}
