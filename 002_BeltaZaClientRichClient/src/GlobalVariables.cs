/*
 * Keeps process-wide client state in static fields behind get/set properties, so any code in the
 * client can read or change it. That state covers the screen position, reminder urgency and micro
 * pause state, the main and hidden reminder forms, main form status, a server failure flag, the
 * last reminder action, and login and proxy credentials. Setters store values as given with no
 * checks, and each value lasts until the process ends. The two directory properties have no stored
 * field and query the current Windows identity on every read.
 */
using System;
using System.Security.Principal;
using System.Drawing;
using BeltaZa.Client.RichClient.Reminder;
using BeltaZa.Framework.Universal.Enums;

namespace BeltaZa.Client.RichClient
{
    public static class GlobalVariables
    {
        #region fields in descending data type order
        /// <summary>
        /// Point.Empty is (0, 0), and this value holds until something assigns a location.
        /// </summary>
        private static System.Drawing.Point screenLocation = Point.Empty;
        private static bool showBrowserStartup = false;

        /// <summary>
        /// Both urgency levels start at 0, and nothing here keeps them in step, so callers must
        /// update the second-to-last level themselves.
        /// </summary>
        private static int urgencyLevel = 0;
        private static int secondLastUrgencyLevel = 0;

        private static bool sessionDue = false;

        /// <summary>
        /// Micro pause state starts cleared, with a count of 0.
        /// </summary>
        private static bool microPauseDue = false;
        private static int microPauseCount = 0;
        private static bool microPause = false;

        /// <summary>
        /// Null until assigned, so readers must check for null before using the form.
        /// </summary>
        private static FormHidden reminderForm = null;

        private static Main mainForm = null;

        private static bool mainFormRunning = false;
        private static bool mainFormFocused = false;
        /// <summary>
        /// DateTime.Now is evaluated once, when the static fields are first initialized, in local
        /// time. It reflects the real start of the main form only after a caller sets it.
        /// </summary>
        private static DateTime mainFormStarted = DateTime.Now;

        private static bool serverConnectionFailed = false;
               
        /// <summary>
        /// Defaults to MoreInformation before any reminder action is recorded.
        /// </summary>
        private static Enums.ReminderAction lastReminderAction = Enums.ReminderAction.MoreInformation;

        /// <summary>
        /// Credentials default to string.Empty rather than null, so readers get an empty string
        /// until a value is set.
        /// </summary>
        private static string userName = string.Empty;
        private static string password = string.Empty;

        private static string proxyUsername = string.Empty;
        private static string proxyPassword = string.Empty;
        private static string proxyDomain = string.Empty;
        #endregion fields in descending data type order

        #region Properties

        /// <summary>
        /// Auto-property, false until set.
        /// </summary>
        public static bool ScheduleBoxDisplayed { get; set; }

        public static System.Drawing.Point ScreenLocation
        {
            get { return screenLocation; }
            set { screenLocation = value; }
        }

        public static bool ShowBrowserStartup
        {
            get { return showBrowserStartup; }
            set { showBrowserStartup = value; }
        }

        public static int UrgencyLevel
        {
            get { return urgencyLevel; }
            set { urgencyLevel = value; }
        }
        public static int SecondLastUrgencyLevel
        {
            get { return secondLastUrgencyLevel; }
            set { secondLastUrgencyLevel = value; }
        }

        public static bool SessionDue
        {
            get { return sessionDue; }
            set { sessionDue = value; }
        }

        public static bool MicroPauseDue
        {
            get { return microPauseDue; }
            set { microPauseDue = value; }
        }
        public static int MicroPauseCount
        {
            get { return microPauseCount; }
            set { microPauseCount = value; }
        }
        public static bool MicroPause
        {
            get { return microPause; }
            set { microPause = value; }
        }

        public static FormHidden ReminderForm
        {
            get { return reminderForm; }
            set { reminderForm = value; }
        }

        public static Main MainForm
        {
            get { return mainForm; }
            set { mainForm = value; }
        }

        public static bool MainFormRunning
        {
            get { return mainFormRunning; }
            set { mainFormRunning = value; }
        }
        public static bool MainFormFocused
        {
            get { return mainFormFocused; }
            set { mainFormFocused = value; }
        }
        public static DateTime MainFormStarted
        {
            get { return mainFormStarted; }
            set { mainFormStarted = value; }
        }
        public static bool ServerConnectionFailed
        {
            get { return serverConnectionFailed; }
            set { serverConnectionFailed = value; }
        }

        public static Enums.ReminderAction LastReminderAction
        {
            // Qualifying the field with the class name reads the same static field as the other
            // properties do.
            get { return GlobalVariables.lastReminderAction; }
            set { GlobalVariables.lastReminderAction = value; }
        }

        public static string UserName
        {
            get { return GlobalVariables.userName; }
            set { GlobalVariables.userName = value; }
        }
        public static string Password
        {
            get { return GlobalVariables.password; }
            set { GlobalVariables.password = value; }
        }

        public static string ProxyUsername
        {
            get { return GlobalVariables.proxyUsername; }
            set { GlobalVariables.proxyUsername = value; }
        }

        public static string ProxyPassword
        {
            get { return GlobalVariables.proxyPassword; }
            set { GlobalVariables.proxyPassword = value; }
        }

        public static string ProxyDomain
        {
            get { return GlobalVariables.proxyDomain; }
            set { GlobalVariables.proxyDomain = value; }
        }        
        
        public static string UsernameActiveDirectory
        {
            // Returns the string form of the current user's security identifier, not a readable
            // account name. It is fetched anew on each read.
            get { return System.Security.Principal.WindowsIdentity.GetCurrent().User.Value; }
        }

        public static string DomainActiveDirectory
        {
            // Returns the domain part of the current user's security identifier as a string. It is
            // also fetched anew on each read.
            get { return System.Security.Principal.WindowsIdentity.GetCurrent().User.AccountDomainSid.Value; }
        }
        #endregion Properties


        /// <summary>
        /// Auto-property, false until set.
        /// </summary>
        public static bool ErrorBoxDisplayed { get; set; }
    }
}
