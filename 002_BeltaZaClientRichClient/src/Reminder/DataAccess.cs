/*
 * Keeps one client profile in static fields and turns its string settings into typed values for
 * the rest of the client. Initialize has to run first. It stores the profile's schedules,
 * triggers, live updates and reminders, and it loads the parallel name and value arrays into a
 * permissions dictionary and a preferences dictionary. Each typed property then parses its
 * preference string again on every read. Each Backup* field holds a value copied by
 * BackupPreferences or written through its setter. The Retrieve methods filter the stored usage
 * entries, live updates and reminders.
 */
using System;
using System.Collections.Generic;
using BeltaZa.Client.RichClient.RichClientRef;
using System.Web.Services;
using BeltaZa.Framework.Universal.Enums;
namespace BeltaZa.Client.RichClient.Reminder
{
    /// <summary>
    /// Every member is static, so all callers in the process share one profile's data. Initialize
    /// replaces most of it. It leaves Disclaimer and the Backup* values unchanged, and it also
    /// leaves the micropause system flag unchanged when the new profile lacks that preference.
    /// </summary>
    public class DataAccess
    {
        #region .-- Initialization --.

        /// <summary>
        /// Initialize replaces the saved entries of this list with the profile's, and keeps those
        /// still to be sent ahead of them. RetrieveComputerUsage returns the first entry dated
        /// today.
        /// </summary>
        static List<ComputerUsageWrapper> computerUsage = new List<ComputerUsageWrapper>();

        /// <summary>
        /// Maps each preference name to its raw string value, filled by ParsePreferences. The
        /// getters look up lower-case literals, and the dictionary compares keys case-sensitively.
        /// A name sent with capitals is stored but none of these getters ever finds it.
        /// </summary>
        static Dictionary<string, string> preferences = new Dictionary<string, string>();
        /// <summary>
        /// Maps each permission name to a value that the *_Editable getters search for the
        /// substring "locked". Keys follow the same lower-case lookup rule as preferences.
        /// </summary>
        static Dictionary<string, string> permissions = new Dictionary<string, string>();

        /// <summary>
        /// These four arrays stay null until Initialize assigns the profile's arrays to them. The
        /// properties below return those same array references.
        /// </summary>
        static TriggerWrapper[] triggers = null;
        static ScheduleWrapper[] schedule = null;
        static ScheduleWrapper[] scheduleMiniBreak = null;
        static LiveUpdateWrapper[] liveUpdates = null;
        /// <summary>
        /// Reminders keyed by their Id. Initialize fills this with Dictionary.Add, so two reminders
        /// that share an Id make Initialize throw ArgumentException.
        /// </summary>
        static Dictionary<int,ReminderWrapper> reminders = new Dictionary<int,ReminderWrapper>();
        /// <summary>
        /// Holds the profile last passed to Initialize. GivenName, FamilyName, Gender and PatientId
        /// read through it and throw NullReferenceException before the first Initialize call.
        /// </summary>
        static ProfileClientWrapper profileMain = null;
        /// <summary>
        /// Initialize never sets this; only the Disclaimer setter changes it.
        /// </summary>
        static string disclaimer = string.Empty;

        /// <summary>
        /// These flags and the backup numbers below start as false and 0. They change only through
        /// BackupPreferences or their own setters, never through Initialize, so they keep their
        /// values when a new profile is loaded.
        /// </summary>
        static bool backupSessionControl_Enabled = false;
        static bool backupMicropauseControl_Enabled = false;
        /// <summary>
        /// Set while parsing the "microsystemenabled" preference. If a later profile lacks that
        /// name, the previous profile's value remains.
        /// </summary>
        static bool micropauseControl_SystemEnabled = false;
        static bool backupBulletBreakControl_Enabled = false;
        static bool backupNotificationTones_Enabled = false;

        # region .-- Current / Backup Preferences --.
        
        static int backupKeyboardPresses__Threshold = 0;
        static int backupMouseMovement__Threshold = 0;
        
        static int backupKeyboardPresses__ThresholdMicro = 0;
        static int backupMouseMovement__ThresholdMicro = 0;

        static int backupSessionControl__Interval = 0;
        static int backupMicroControl__Interval = 0;
        static int backupBulletControl__Interval = 0;

        static int backupMonitoringTimeWithoutBreak = 0;
        static int backupMonitoringTimeWithoutBreakMicro = 0;

        static int backupMonitoringInactivity = 0;
        static bool backupMonitoringInactivityEnabled = false;

        #endregion .-- Current / Backup Preferences --.

        /// <summary>
        /// Returns the live list itself, so entries a caller adds or flags here are the ones
        /// Initialize decides to keep or drop.
        /// </summary>
        public static List<ComputerUsageWrapper> ComputerUsage
        {
            get { return computerUsage; }
        }

        public static TriggerWrapper[] Triggers
        {
            get { return triggers; }
        }

        public static ScheduleWrapper[] Schedule
        {
            get { return schedule; }
        }

        public static ScheduleWrapper[] ScheduleMiniBreak
        {
            get { return scheduleMiniBreak; }
        }

        public static string Disclaimer
        {
            get { return disclaimer; }
            set { disclaimer = value; }
        }

        public static LiveUpdateWrapper[] LiveUpdates
        {
            get { return liveUpdates; }
            set { liveUpdates = value; }
        }

        /// <summary>
        /// Returns the live dictionary. A caller that adds or removes entries changes what
        /// RetrieveReminders finds, until the next Initialize clears it.
        /// </summary>
        public static Dictionary<int, ReminderWrapper> Reminders
        {
            get { return reminders; }
        }

        public static string GivenName
        {
            get { return profileMain.GivenName; }
        }

        public static string FamilyName
        {
            get { return profileMain.FamilyName; }
        }

        public static string Gender
        {
            get { return profileMain.Gender; }
        }

        public static int PatientId
        {
            get { return profileMain.PatientId; }
        }

        
        #endregion .-- Initialization --.

        #region .-- Properties --.

        # region .-- Session Control --.

        /// <summary>
        /// Backup getters and setters only touch their own field. The matching non-backup property
        /// always reads the current preference, so the two can differ after BackupPreferences or a
        /// setter call.
        /// </summary>
        public static bool BackupSessionControl_Enabled
        {
            get { return backupSessionControl_Enabled; }
            set { backupSessionControl_Enabled = value; }
        }

        /// <summary>
        /// Convert.ToBoolean accepts "true" or "false" in any letter case with surrounding spaces,
        /// and returns false for null. "1" or any other text throws FormatException, and a missing
        /// key throws KeyNotFoundException. All other boolean preference getters behave the same
        /// way, except the two AutoLaunch getters.
        /// </summary>
        public static bool SessionControl_Enabled
        {
            get { return Convert.ToBoolean(preferences["SessionsEnabled".ToLower()]); }
        }

        /// <summary>
        /// Returns false only when a permission entry exists and its value contains "locked",
        /// matched case-sensitively; no entry means editable. Example: "readonly,locked" gives
        /// false, while "Locked" gives true. The other three *_Editable getters repeat this rule
        /// with their own key.
        /// </summary>
        public static bool SessionControl_Enabled_Editable
        {
            get
            {
                if (permissions.ContainsKey("SessionsEnabled".ToLower()))
                {
                    if (permissions["SessionsEnabled".ToLower()].Contains("locked"))
                        return false;
                    else
                        return true;
                }
                else
                    return true;
            }
        }

        # endregion .-- Session Control --.

        # region .-- Micropause Control --.

        public static bool BackupMicropauseControl_Enabled
        {
            get { return backupMicropauseControl_Enabled; }
            set { backupMicropauseControl_Enabled = value; }
        }

        public static bool MicropauseControl_Enabled
        {
            get { return Convert.ToBoolean(preferences["MicroEnabled".ToLower()]); }
        }

        /// <summary>
        /// Reads a field rather than the dictionary, so a value written through the setter holds
        /// until the next Initialize meets the "microsystemenabled" key.
        /// </summary>
        public static bool MicropauseControl_SystemEnabled
        {
            get { return micropauseControl_SystemEnabled; }
            set { micropauseControl_SystemEnabled = value; }
        }

        public static bool MicropauseControl_Enabled_Editable
        {
            get
            {
                if (permissions.ContainsKey("MicroEnabled".ToLower()))
                {
                    if (permissions["MicroEnabled".ToLower()].Contains("locked"))
                        return false;
                    else
                        return true;
                }
                else
                    return true;
            }
        }

        # endregion .-- Micropause Control --.

        # region .-- Bullet Break Control --.

        public static bool BackupBulletBreakControl_Enabled
        {
            get { return backupBulletBreakControl_Enabled; }
            set { backupBulletBreakControl_Enabled = value; }
        }

        public static bool BulletBreakControl_Enabled
        {
            get { return Convert.ToBoolean(preferences["BulletEnabled".ToLower()]); }
        }

        public static bool BulletBreakControl_Enabled_Editable
        {
            get
            {
                if (permissions.ContainsKey("BulletEnabled".ToLower()))
                {
                    if (permissions["BulletEnabled".ToLower()].Contains("locked"))
                        return false;
                    else
                        return true;
                }
                else
                    return true;
            }
        }

        # endregion .-- Bullet Break Control --.

        # region .-- Notification Tones Enabled --.

        public static bool BackupNotificationTones_Enabled
        {
            get { return backupNotificationTones_Enabled; }
            set { backupNotificationTones_Enabled = value; }
        }

        public static bool NotificationTones_Enabled
        {
            get { return Convert.ToBoolean(preferences["TonesEnabled".ToLower()]); }
        }

        public static bool NotificationTones_Enabled_Editable
        {
            get
            {
                if (permissions.ContainsKey("TonesEnabled".ToLower()))
                {
                    if (permissions["TonesEnabled".ToLower()].Contains("locked"))
                        return false;
                    else
                        return true;
                }
                else
                    return true;
            }
        }

        # endregion .-- Notification Tones Enabled --.

        # region .-- Activity Notification Properties --.

        /// <summary>
        /// Convert.ToInt32 parses with the current culture. A null value gives 0, and non-numeric
        /// text throws FormatException. Every integer getter re-parses its string on each read.
        /// </summary>
        public static int ActivityNotification_ReminderLimit
        {
            get { return Convert.ToInt32(preferences["ReminderLimit".ToLower()]); }
        }

        public static int ActivityNotification_ReminderClass
        {
            get { return Convert.ToInt32(preferences["ReminderClass".ToLower()]); }
        }

        # endregion .-- Activity Notification Properties --.

        # region .-- System Exit Allowed --.

        /// <summary>
        /// The cast does not check the number against the enum's named members. A stored 99 passes
        /// through as an unnamed enum value, and the other enum getters behave the same.
        /// </summary>
        public static Enums.SystemExitAllowed System_ExitAllowed
        {
            get { return (Enums.SystemExitAllowed)Convert.ToInt32(preferences["SystemExitAllowed".ToLower()]); }
        }

        # endregion .-- System Exit Allowed --.

        # region .-- System Monitoring Disabled --.

        public static bool System_MonitoringDisabled
        {
            get { return Convert.ToBoolean(preferences["SystemMonitoringDisabled".ToLower()]); }
        }

        # endregion .-- System Monitoring Disabled --.

        # region .-- Computer Usage Reporting --.

        public static Enums.SystemLogLevel System_ComputerUsageReporting
        {
            get { return (Enums.SystemLogLevel)Convert.ToInt32(preferences["SystemLogLevel".ToLower()]); }
        }

        # endregion .-- Computer Usage Reporting --.

        # region .-- Keyboard Presses Reporting Threshold --.

        public static int BackupKeyboardPresses__Threshold
        {
            get { return backupKeyboardPresses__Threshold; }
            set { backupKeyboardPresses__Threshold = value; }
        }

        public static int KeyboardPresses__Threshold
        {
            get { return Convert.ToInt32(preferences["MonitoringKeyLimit".ToLower()]); }
        }

        # endregion .-- Keyboard Presses Reporting Threshold --.

        # region .-- Mouse Movement Reporting Threshold --.

        public static int BackupMouseMovement__Threshold
        {
            get { return backupMouseMovement__Threshold; }
            set { backupMouseMovement__Threshold = value; }
        }
        
        /// <summary>
        /// Scales the stored number by 100 on each read, so a stored "5" yields 500.
        /// BackupPreferences copies this scaled value, so compare the backup with this property,
        /// not with the raw preference.
        /// </summary>
        public static int MouseMovement__Threshold
        {
            get { return Convert.ToInt32(preferences["MonitoringMouseLimit".ToLower()]) * 100; }
        }

        # endregion .-- Mouse Movement Reporting Threshold --.

        # region .-- Keyboard Presses Reporting Threshold (Micro) --.

        public static int BackupKeyboardPresses__ThresholdMicro
        {
            get { return backupKeyboardPresses__ThresholdMicro; }
            set { backupKeyboardPresses__ThresholdMicro = value; }
        }

        public static int KeyboardPresses__ThresholdMicro
        {
            get { return Convert.ToInt32(preferences["MonitoringKeyLimitMicro".ToLower()]); }
        }

        # endregion .-- Keyboard Presses Reporting Threshold (Micro) --.

        # region .-- Mouse Movement Reporting Threshold (Micro) --.

        public static int BackupMouseMovement__ThresholdMicro
        {
            get { return backupMouseMovement__ThresholdMicro; }
            set { backupMouseMovement__ThresholdMicro = value; }
        }

        /// <summary>
        /// Same scaling as MouseMovement__Threshold: a stored "3" reads as 300, and its backup
        /// holds 300.
        /// </summary>
        public static int MouseMovement__ThresholdMicro
        {
            get { return Convert.ToInt32(preferences["MonitoringMouseLimitMicro".ToLower()]) * 100; }
        }

        # endregion .-- Mouse Movement Reporting Threshold (Micro) --.

        # region .-- Prohibited Applications --.

        /// <summary>
        /// Unlike the other getters, this one tolerates a missing key and returns an empty string.
        /// A present value is trimmed of surrounding whitespace.
        /// </summary>
        public static string System_ProhibitedApplications
        {
            get 
            {
                if (preferences.ContainsKey("SystemProhibitedApplications".ToLower()))
                    return preferences["SystemProhibitedApplications".ToLower()].Trim();
                else
                    return string.Empty;
            }
        }

        # endregion .-- Prohibited Applications --.

        # region .-- Notification Alert Tone --.

        public static bool ActivityNotification__Tone
        {
            get { return Convert.ToBoolean(preferences["PlayAlertTone".ToLower()]); }
        }

        public static bool MicroNotification__Tone
        {
            get { return Convert.ToBoolean(preferences["MicroPlayAlertTone".ToLower()]); }
        }

        public static bool BulletNotification__Tone
        {
            get { return Convert.ToBoolean(preferences["BulletPlayAlertTone".ToLower()]); }
        }

        /// <summary>
        /// Returns the stored string unparsed. A missing key throws KeyNotFoundException, as with
        /// the other tone-resource getters.
        /// </summary>
        public static string ActivityNotification__ToneResource
        {
            get { return preferences["AlertTone".ToLower()]; }
        }

        public static string MicroNotification__ToneResource
        {
            get { return preferences["MicroAlertTone".ToLower()]; }
        }

        public static string BulletNotification__ToneResource
        {
            get { return preferences["BulletAlertTone".ToLower()]; }
        }

        # endregion .-- Notification Alert Tone --.

        # region .-- Notification Display Time (Bullet) --.

        public static int BulletNotification__DisplayTime
        {
            get { return Convert.ToInt32(preferences["BulletDisplayTime".ToLower()]); }
        }

        # endregion .-- Notification Display Time (Bullet) --.

        # region .-- Session Control Interval Properties --.

        public static int SessionControl__VaryBy
        {
            get { return Convert.ToInt32(preferences["SessionIntervalVary".ToLower()]); }
        }

        public static int SessionControl__AllowedSessionFrequency
        {
            get { return Convert.ToInt32(preferences["SessionAllowedFrequency".ToLower()]); }
        }

        public static int BackupSessionControl__Interval
        {
            get { return backupSessionControl__Interval; }
            set { backupSessionControl__Interval = value; }
        }

        public static int SessionControl__Interval
        {
            get { return Convert.ToInt32(preferences["SessionInterval".ToLower()]); }
        }

        public static int SessionControl__ReAlert
        {
            get { return Convert.ToInt32(preferences["SessionRealert".ToLower()]); }
        }
      
        # endregion .-- Session Control Interval Properties --.

        # region .-- Micropause Control Interval Properties --.

        public static int BackupMicroControl__Interval
        {
            get { return backupMicroControl__Interval; }
            set { backupMicroControl__Interval = value; }
        }

        public static int MicroControl__Interval
        {
            get { return Convert.ToInt32(preferences["MicroInterval".ToLower()]); }
        }

        # endregion .-- Micropause Control Interval Properties --.

        # region .-- Bullet Break Control Interval Properties --.

        public static int BackupBulletControl__Interval
        {
            get { return backupBulletControl__Interval; }
            set { backupBulletControl__Interval = value; }
        }

        public static int BulletControl__Interval
        {
            get { return Convert.ToInt32(preferences["BulletInterval".ToLower()]); }
        }

        # endregion .-- Bullet Break Control Interval Properties --.

        # region .-- Flash System Tray Icon Properties --.

        public static Enums.FlashSystemTrayIcon ActivityNotification__FlashSystemTrayIcon
        {
            get { return (Enums.FlashSystemTrayIcon)Convert.ToInt32(preferences["FlashSystemTrayIcon".ToLower()]); }
        }

        public static Enums.FlashSystemTrayIcon MicroNotification__FlashSystemTrayIcon
        {
            get { return (Enums.FlashSystemTrayIcon)Convert.ToInt32(preferences["MicroFlashSystemTrayIcon".ToLower()]); }
        }

        # endregion .-- Flash System Tray Icon Properties --.

        # region .-- FadeIn Alert --.

        public static bool ActivityNotification__MessageBox
        {
            get { return Convert.ToBoolean(preferences["FadeInAlert".ToLower()]); }
        }

        public static bool MicroNotification__MessageBox
        {
            get { return Convert.ToBoolean(preferences["MicroFadeInAlert".ToLower()]); }
        }

        public static bool MessageNotification__MessageBox
        {
            get { return Convert.ToBoolean(preferences["MessageFadeInAlert".ToLower()]); }
        }

        # endregion .-- FadeIn Alert --.

		# region .-- Message Flash System Tray Icon Properties --.

		public static Enums.FlashSystemTrayIcon MessageNotification__FlashSystemTrayIcon 
		{
			get { return (Enums.FlashSystemTrayIcon)Convert.ToInt32(preferences["MessageFlashSystemTrayIcon".ToLower()]); }
		}

		# endregion .-- Message Flash System Tray Icon Properties --.

		# region .-- Message Notification Alert Tone Properties--.

		public static string MessageNotification__ToneResource
		{
			get { return preferences["MessageAlertTone".ToLower()]; }
		}
	
		public static bool MessageNotification__Tone
		{
			get { return Convert.ToBoolean(preferences["MessagePlayAlertTone".ToLower()]); }
		}

		# endregion .-- Message Notification Alert Tone Properties- -.

		# region .-- Session Notification Properties --.

        /// <summary>
        /// Accepts "1" as well as the words Convert.ToBoolean understands. Any other text,
        /// including "0", makes Convert.ToBoolean throw, and the catch turns that into false. A
        /// missing key still throws, because the first lookup sits outside the try.
        /// </summary>
        public static bool SessionNotification__AutoLaunch
        {
            get 
            {
                if (preferences["SessionAutoLaunch".ToLower()] == "1")
                    return true;

                try
                {
                    return Convert.ToBoolean(preferences["SessionAutoLaunch".ToLower()]);
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Follows the same "1", word and fallback rules as SessionNotification__AutoLaunch, using
        /// the micro key.
        /// </summary>
        public static bool MicroNotification__AutoLaunch
        {
            get 
            {
                if (preferences["MicroAutoLaunch".ToLower()] == "1")
                    return true;

                try
                {
                    return Convert.ToBoolean(preferences["MicroAutoLaunch".ToLower()]);
                }
                catch
                {
                    return false;
                }
            }
        }

		# endregion .-- Session Notification Properties --.

        # region .-- Activity Monitoring Properties --.

        public static int BackupMonitoringTimeWithoutBreak
        {
            get { return backupMonitoringTimeWithoutBreak; }
            set { backupMonitoringTimeWithoutBreak = value; }
        }

        public static int MonitoringTimeWithoutBreak
        {
            get { return Convert.ToInt32(preferences["MonitoringTimeWithoutBreak".ToLower()]); }
        }

        # endregion .-- Activity Monitoring Properties --.

        # region .-- Micropause Monitoring Properties --.

        public static int BackupMonitoringTimeWithoutBreakMicro
        {
            get { return backupMonitoringTimeWithoutBreakMicro; }
            set { backupMonitoringTimeWithoutBreakMicro = value; }
        }

        public static int MonitoringTimeWithoutBreakMicro
        {
            get { return Convert.ToInt32(preferences["MonitoringTimeWithoutBreakMicro".ToLower()]); }
        }

        # endregion .-- Micropause Monitoring Properties --.

        # region .-- Inactivity Monitoring Properties --.

        public static int BackupMonitoringInactivity
        {
            get { return backupMonitoringInactivity; }
            set { backupMonitoringInactivity = value; }
        }

        public static int MonitoringInactivity
        {
            get { return Convert.ToInt32(preferences["MonitoringInactivity".ToLower()]); }
        }

        public static bool BackupMonitoringInactivityEnabled
        {
            get { return backupMonitoringInactivityEnabled; }
            set { backupMonitoringInactivityEnabled = value; }
        }

        public static bool MonitoringInactivityEnabled
        {
            get { return Convert.ToBoolean(preferences["MonitoringInactivityActive".ToLower()]); }
        }

        # endregion .-- Inactivity Monitoring Properties --.

        #endregion .-- Properties --.

        /// <summary>
        /// Merges by ID, appending each profile update whose ID is not yet present and building a
        /// new array for each append. Existing entries are kept as they are, so their Viewed state
        /// survives. The check also sees updates appended earlier in the same call, so a repeated
        /// ID is added once: existing IDs 1, 2 and profile IDs 2, 3, 3 give 1, 2, 3. LiveUpdates
        /// must be non-null, which Initialize or the setter provides.
        /// </summary>
        public static void ReinitializeLiveUpdates(ProfileClientWrapper profile)
        {
            foreach (LiveUpdateWrapper liveUpdate in profile.LiveUpdates)
            {
                bool idExists = false;

                foreach (LiveUpdateWrapper existing in LiveUpdates)
                {
                    if (existing.ID == liveUpdate.ID)
                    {
                        idExists = true;
                        break;
                    }
                }

                if (!idExists)
                {
                    LiveUpdates = new List<LiveUpdateWrapper>(LiveUpdates){liveUpdate}.ToArray();
                }
            }
        }
        
        /// <summary>
        /// Must run before any preference getter, profile getter or Retrieve method. Its steps run
        /// in order with no rollback. An exception partway, such as a duplicate reminder Id, leaves
        /// the new profile's arrays in place while permissions and preferences still hold the
        /// previous profile's values.
        /// </summary>
        public static void Initialize(ProfileClientWrapper profile)
        {
            schedule = profile.Schedule;
            scheduleMiniBreak = profile.ScheduleMiniBreak;
            triggers = profile.Triggers;
            liveUpdates = profile.LiveUpdates;
            // Cleared before refilling so that Ids from the previous profile neither linger nor
            // collide with Add.
            reminders.Clear();
            // Example: of three stored entries where only one has IsNew set, that one survives and
            // the profile's entries are appended after it.
            computerUsage.RemoveAll(usage => !usage.IsNew && !usage.IsUpdate);

            // A null usage list is skipped. profile.Reminders below has no such check, so a null
            // there throws NullReferenceException.
            if(profile.ComputerUsage != null)
                foreach (ComputerUsageWrapper computerUsageWrapper in profile.ComputerUsage)
                    computerUsage.Add(computerUsageWrapper);

            foreach (ReminderWrapper reminderWrapper in profile.Reminders)
                reminders.Add(reminderWrapper.Id, reminderWrapper);

            profileMain = profile;

            // Both dictionaries are cleared first because the parsers use Add, which throws
            // ArgumentException on a key that is already present.
            permissions.Clear();
            preferences.Clear();

            ParsePermissions(profile.Permissions, profile.PermissionsValues);
            ParsePreferences(profile.Preferences, profile.PreferencesValues);
        }

        /// <summary>
        /// Pairs names and values by index. A values array shorter than names throws
        /// IndexOutOfRangeException, extra values are ignored, and a repeated name throws
        /// ArgumentException.
        /// </summary>
        private static void ParsePreferences(string[] names, string[] values)
        {
            for (int i = 0; i < names.Length; i++)
            {
                preferences.Add(names[i], values[i]);

                // Only this exact lower-case name sets the flag, and only the exact value "true"
                // sets it to true; "True" or "1" clear it.
                if (names[i] == "microsystemenabled")
                    MicropauseControl_SystemEnabled = values[i] == "true";
            }
        }
        /// <summary>
        /// Uses the same index pairing and the same duplicate-name behaviour as ParsePreferences.
        /// </summary>
        private static void ParsePermissions(string[] names, string[] values)
        {
            for (int i = 0; i < names.Length; i++)
                permissions.Add(names[i], values[i]);
        }

        /// <summary>
        /// Copies the current parsed values into the backup fields, so it must follow Initialize;
        /// each read goes through the preference dictionary and throws KeyNotFoundException for a
        /// missing key. The micropause system flag is not copied.
        /// </summary>
        public static void BackupPreferences()
        {
            #region .-- Backup Preference Values --.

            backupKeyboardPresses__Threshold= KeyboardPresses__Threshold;
            backupKeyboardPresses__ThresholdMicro = KeyboardPresses__ThresholdMicro;
            backupMouseMovement__Threshold = MouseMovement__Threshold;
            backupMouseMovement__ThresholdMicro = MouseMovement__ThresholdMicro;
            backupBulletControl__Interval = BulletControl__Interval;
            backupMonitoringInactivity = BackupMonitoringInactivity;
            backupSessionControl__Interval = SessionControl__Interval;
            backupMicroControl__Interval = MicroControl__Interval;
            backupMonitoringTimeWithoutBreak = MonitoringTimeWithoutBreak;
            backupMonitoringTimeWithoutBreakMicro = MonitoringTimeWithoutBreakMicro;
            backupMonitoringInactivityEnabled = MonitoringInactivityEnabled;
            backupMonitoringInactivity = MonitoringInactivity;  
            backupNotificationTones_Enabled = NotificationTones_Enabled;
            backupSessionControl_Enabled= SessionControl_Enabled;
            backupMicropauseControl_Enabled = MicropauseControl_Enabled;
            backupBulletBreakControl_Enabled = BulletBreakControl_Enabled;

            #endregion .-- Backup Preference Values --.
        }

        /// <summary>
        /// Matches only a StartDate exactly equal to DateTime.Today, which is local midnight, so an
        /// entry whose StartDate carries a time of day is not returned. Unsent entries sit ahead of
        /// the profile's, so an unsent entry for today wins over a profile entry for the same day.
        /// Returns null when nothing matches.
        /// </summary>
        public static ComputerUsageWrapper RetrieveComputerUsage()
        {
            foreach (ComputerUsageWrapper usageWrapper in computerUsage)
                if (usageWrapper.StartDate == DateTime.Today)
                    return usageWrapper;

            return null;
        }

        /// <summary>
        /// Builds a new array of the entries whose Viewed flag is false, in stored order. Throws
        /// NullReferenceException if liveUpdates was never set.
        /// </summary>
        public static LiveUpdateWrapper[] RetrieveLiveUpdates()
        {
            List<LiveUpdateWrapper> results = new List<LiveUpdateWrapper>();

            foreach (LiveUpdateWrapper liveWrapper in liveUpdates)
                if (!liveWrapper.Viewed)
                    results.Add(liveWrapper);

            return results.ToArray();
        }

        /// <summary>
        /// Keeps reminders whose Fun equals the argument and whose ReminderType equals the enum's
        /// integer value, then orders them from most to least urgent.
        /// </summary>
        public static ReminderWrapper[] RetrieveReminders(Enums.ReminderAction reminderAction, int fun)
        {
            List<ReminderWrapper> matching = new List<ReminderWrapper>();

            foreach (ReminderWrapper reminderWrapper in reminders.Values)
                if (reminderWrapper.Fun == fun && reminderWrapper.ReminderType == (int)reminderAction)
                    matching.Add(reminderWrapper);

            matching.Sort(
                delegate(ReminderWrapper x, ReminderWrapper y)
                {
                    // Negating the comparison makes the sort descending, so urgencies 1, 3, 2 come
                    // out as 3, 2, 1. List.Sort is not stable, so reminders of equal urgency have
                    // no guaranteed order.
                    return -x.UrgencyLevel.CompareTo(y.UrgencyLevel);
                }
            );

            return matching.ToArray();
        }
    }
}
