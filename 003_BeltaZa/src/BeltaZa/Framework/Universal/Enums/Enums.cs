using System;
using System.Runtime.Remoting;

namespace BeltaZa.Framework.Universal.Enums
{
    /// <summary>
    /// General Enumerations container class
    /// </summary>
    public class Enums
    {
        /// <summary>
        /// The numbers match System.DayOfWeek from Monday 1 to Saturday 6. Only Sunday differs: it
        /// is 7 here and 0 in System.DayOfWeek, so a plain cast would be wrong for Sunday.
        /// </summary>
        public static System.DayOfWeek ToSystemDayOfWeek(Enums.DayOfWeek day)
        {
            // Any value outside 1 to 7, including the zero default, comes back as Monday.
            System.DayOfWeek systemDay = System.DayOfWeek.Monday;

            switch (day)
            {
                case Enums.DayOfWeek.Monday:
                    systemDay = System.DayOfWeek.Monday;
                    break;
                case Enums.DayOfWeek.Tuesday:
                    systemDay = System.DayOfWeek.Tuesday;
                    break;
                case Enums.DayOfWeek.Wednesday:
                    systemDay = System.DayOfWeek.Wednesday;
                    break;
                case Enums.DayOfWeek.Thursday:
                    systemDay = System.DayOfWeek.Thursday;
                    break;
                case Enums.DayOfWeek.Friday:
                    systemDay = System.DayOfWeek.Friday;
                    break;
                case Enums.DayOfWeek.Saturday:
                    systemDay = System.DayOfWeek.Saturday;
                    break;
                case Enums.DayOfWeek.Sunday:
                    systemDay = System.DayOfWeek.Sunday;
                    break;
            }

            return systemDay;
        }

        /// <summary>
        /// Parses a tree name without regard to case, so "Micro" and "MICRO" both give MicroBreak.
        /// A null name throws on ToLower. Any other unknown text gives Session.
        /// </summary>
        public static ContentTreeType ToContentTreeType(string name)
        {
            ContentTreeType type = ContentTreeType.Session;

            switch (name.ToLower())
            {
                case "session":
                    type = ContentTreeType.Session;
                    break;
                case "micro":
                    type = ContentTreeType.MicroBreak;
                    break;
                case "bullet":
                    type = ContentTreeType.BulletBreak;
                    break;
            }

            return type;
        }

        /// <summary>
        /// Parses a preference group name without regard to case. Unknown text gives
        /// SessionControl, the same result as "sessioncontrol", so a mistyped name cannot be told
        /// apart from that group.
        /// </summary>
        public static PreferencesBreakdownType ToPreferencesBreakdownType(string name)
        {
            PreferencesBreakdownType type = PreferencesBreakdownType.SessionControl;

            switch (name.ToLower())
            {
                case "audio":
                    type = PreferencesBreakdownType.Audio;
                    break;
                case "bulletalerts":
                    type = PreferencesBreakdownType.BulletAlerts;
                    break;
                case "bulletcontrol":
                    type = PreferencesBreakdownType.BulletControl;
                    break;
                // The message and micro alert keys are singular ("messagealert", "microalert"),
                // while the bullet and session ones are plural. "messagealerts" therefore falls
                // through to SessionControl.
                case "messagealert":
                    type = PreferencesBreakdownType.MessageAlerts;
                    break;
                case "microalert":
                    type = PreferencesBreakdownType.MicroAlerts;
                    break;
                case "microcontent":
                    type = PreferencesBreakdownType.MicroContent;
                    break;
                case "microcontrol":
                    type = PreferencesBreakdownType.MicroControl;
                    break;
                case "reminders":
                    type = PreferencesBreakdownType.Reminders;
                    break;
                case "sessionalerts":
                    type = PreferencesBreakdownType.SessionAlerts;
                    break;
                case "sessioncontent":
                    type = PreferencesBreakdownType.SessionContent;
                    break;
                case "sessioncontrol":
                    type = PreferencesBreakdownType.SessionControl;
                    break;
                case "stretchesexercises":
                    type = PreferencesBreakdownType.StretchesExercises;
                    break;
                case "system":
                    type = PreferencesBreakdownType.System;
                    break;
                case "targets":
                    type = PreferencesBreakdownType.Targets;
                    break;
                case "thresholds":
                    type = PreferencesBreakdownType.Thresholds;
                    break;
            }

            return type;
        }

        /// <summary>
        /// Matches exactly, with case, the text written by ToProviderStatusString. Null or unknown
        /// text gives Valid. Manager has no text form here.
        /// </summary>
        public static ProviderStatus ToProviderStatus(string status)
        {
            ProviderStatus statusValue = ProviderStatus.Valid;

            switch (status)
            {
                case "Valid":
                    statusValue = ProviderStatus.Valid;
                    break;
                case "Pending":
                    statusValue = ProviderStatus.Pending;
                    break;
                case "Disabled":
                    statusValue = ProviderStatus.Disabled;
                    break;
            }

            return statusValue;
        }

        /// <summary>
        /// Inverse of ToProviderStatus. Manager and undefined values give an empty string, which
        /// ToProviderStatus reads back as Valid.
        /// </summary>
        public static string ToProviderStatusString(ProviderStatus status)
        {
            string statusValue = string.Empty;

            switch (status)
            {
                case ProviderStatus.Valid:
                    statusValue = "Valid";
                    break;
                case ProviderStatus.Pending:
                    statusValue = "Pending";
                    break;
                case ProviderStatus.Disabled:
                    statusValue = "Disabled";
                    break;
            }

            return statusValue;
        }

        /// <summary>
        /// Matches with case, and the display text differs from the member names: "User" is Patient
        /// and "Power User" is ManagerReport. Null or unknown text gives Patient, the lowest tier.
        /// </summary>
        public static Enums.LoginCapacity ToLoginCapacity(string status)
        {
            Enums.LoginCapacity loginCapacity = Enums.LoginCapacity.Patient;

            switch (status)
            {
                case "User":
                    loginCapacity = Enums.LoginCapacity.Patient;
                    break;
                case "Manager":
                    loginCapacity = Enums.LoginCapacity.Manager;
                    break;
                case "Company Administrator":
                    loginCapacity = Enums.LoginCapacity.CompanyAdmin;
                    break;
                case "Power User":
                    loginCapacity = Enums.LoginCapacity.ManagerReport;
                    break;
            }

            return loginCapacity;
        }

        /// <summary>
        /// Inverse of ToLoginCapacity, so the four defined tiers round-trip exactly. Undefined
        /// values give an empty string, which reads back as Patient.
        /// </summary>
        public static string ToLoginCapacityString(Enums.LoginCapacity status)
        {
            string capacity = string.Empty;

            switch (status)
            {
                case Enums.LoginCapacity.Patient:
                    capacity = "User";
                    break;
                case Enums.LoginCapacity.Manager:
                    capacity = "Manager";
                    break;
                case Enums.LoginCapacity.CompanyAdmin:
                    capacity = "Company Administrator";
                    break;
                case Enums.LoginCapacity.ManagerReport:
                    capacity = "Power User";
                    break;
            }

            return capacity;
        }

        /// <summary>
        /// Matches the display text with case, brackets and spaces exactly as written. Null or
        /// unknown text gives CorporatePro. Disabled and Manager have no text form.
        /// </summary>
        public static SubscriptionStatus ToSubscriptionStatus(string status)
        {
            SubscriptionStatus subStatus = SubscriptionStatus.CorporatePro;

            switch (status)
            {
                case "Corporate":
                    subStatus = SubscriptionStatus.Corporate;
                    break;
                case "Corporate (Pro)":
                    subStatus = SubscriptionStatus.CorporatePro;
                    break;
                case "Retail (Demo)":
                    subStatus = SubscriptionStatus.RetailDemo;
                    break;
                case "Retail":
                    subStatus = SubscriptionStatus.Retail;
                    break;
                case "Retail (Pro)":
                    subStatus = SubscriptionStatus.RetailPro;
                    break;
                case "Retail (Expired)":
                    subStatus = SubscriptionStatus.RetailExpired;
                    break;
            }

            return subStatus;
        }

        /// <summary>
        /// Inverse of ToSubscriptionStatus. Disabled, Manager and undefined values give an empty
        /// string, which reads back as CorporatePro rather than the original status.
        /// </summary>
        public static string ToSubscriptionStatusString(SubscriptionStatus status)
        {
            string subStatus = string.Empty;

            switch (status)
            {
                case SubscriptionStatus.Corporate:
                    subStatus = "Corporate";
                    break;
                case SubscriptionStatus.CorporatePro:
                    subStatus = "Corporate (Pro)";
                    break;
                case SubscriptionStatus.RetailDemo:
                    subStatus = "Retail (Demo)";
                    break;
                case SubscriptionStatus.Retail:
                    subStatus = "Retail";
                    break;
                case SubscriptionStatus.RetailPro:
                    subStatus = "Retail (Pro)";
                    break;
                case SubscriptionStatus.RetailExpired:
                    subStatus = "Retail (Expired)";
                    break;
            }

            return subStatus;
        }

        /// <summary>
        /// Matches the member names with case. Null or unknown text gives WelcomeFirstSession.
        /// </summary>
        public static Enums.ReminderAction ToReminderAction(string name)
        {
            Enums.ReminderAction reminderType = ReminderAction.WelcomeFirstSession;
            switch (name)
            {
                case "SessionPeriodic":
                    reminderType = Enums.ReminderAction.SessionPeriodic;
                    break;
                case "SessionScheduled":
                    reminderType = Enums.ReminderAction.SessionScheduled;
                    break;
                case "SessionKeyLimit":
                    reminderType = Enums.ReminderAction.SessionKeyLimit;
                    break;
                case "SessionMouseLimit":
                    reminderType = Enums.ReminderAction.SessionMouseLimit;
                    break;
                case "SessionKeyOrMouseLimit":
                    reminderType = Enums.ReminderAction.SessionKeyOrMouseLimit;
                    break;
                case "SessionKeyAndMouseLimit":
                    reminderType = Enums.ReminderAction.SessionKeyAndMouseLimit;
                    break;
                case "SessionTimeWithoutBreak":
                    reminderType = Enums.ReminderAction.SessionTimeWithoutBreak;
                    break;
                case "MicroPeriodic":
                    reminderType = Enums.ReminderAction.MicroPeriodic;
                    break;
                case "MicroScheduled":
                    reminderType = Enums.ReminderAction.MicroScheduled;
                    break;
                case "MicroKeyLimit":
                    reminderType = Enums.ReminderAction.MicroKeyLimit;
                    break;
                case "MicroMouseLimit":
                    reminderType = Enums.ReminderAction.MicroMouseLimit;
                    break;
                case "MicroKeyOrMouseLimit":
                    reminderType = Enums.ReminderAction.MicroKeyOrMouseLimit;
                    break;
                case "MicroKeyAndMouseLimit":
                    reminderType = Enums.ReminderAction.MicroKeyAndMouseLimit;
                    break;
                case "MicroTimeWithoutBreak":
                    reminderType = Enums.ReminderAction.MicroTimeWithoutBreak;
                    break;
                case "Message":
                    reminderType = Enums.ReminderAction.Message;
                    break;
                case "SessionManual":
                    reminderType = Enums.ReminderAction.SessionManual;
                    break;
                case "MicroManual":
                    reminderType = Enums.ReminderAction.MicroManual;
                    break;
                case "WelcomePartiallyComplete":
                    reminderType = Enums.ReminderAction.WelcomePartiallyComplete;
                    break;
                case "WelcomeComplete":
                    reminderType = Enums.ReminderAction.WelcomeComplete;
                    break;
                case "WelcomeFirstSession":
                    reminderType = Enums.ReminderAction.WelcomeFirstSession;
                    break;
                case "SessionAbandoned":
                    reminderType = Enums.ReminderAction.SessionAbandoned;
                    break;
                // Callers must send "MicroAbandoned". The member's own spelling,
                // "MicroAbandonded", matches no case and comes back as WelcomeFirstSession.
                case "MicroAbandoned":
                    reminderType = Enums.ReminderAction.MicroAbandonded;
                    break;
            }
            // WelcomeBreak and WelcomeTargetBreak have no case above, so their own names also come
            // back as WelcomeFirstSession.
            return reminderType;
        }
        /// <summary>
        /// Available sounds that can be alerted
        /// </summary>
        [Serializable]
        public enum AlertTone
        {
            /// <summary>
            /// Available sound to be alerted
            /// </summary>
            Chimes = 0,
            /// <summary>
            /// Available sound to be alerted
            /// </summary>
            Ding = 1,
            /// <summary>
            /// Available sound to be alerted
            /// </summary>
            NewAlert = 2,
            /// <summary>
            /// Available sound to be alerted
            /// </summary>
            NewEmail = 3,
            /// <summary>
            /// Available sound to be alerted
            /// </summary>
            Notify = 4
        }
        /// <summary>
        /// Identifies the application that is the source
        /// </summary>
        [Serializable]
        public enum Application_Source
        {
            /// <summary>
            /// Client application
            /// </summary>
            Client = 0,
            /// <summary>
            /// Management application
            /// </summary>
            Management = 1
        }
        /// <summary>
        /// Reports the auditing status of a messages
        /// </summary>
        [Serializable]
        public enum AuditMode
        {
            /// <summary>
            /// Unaudited, default
            /// </summary>
            None = 0,
            /// <summary>
            /// Reports that the message was audited, and required no confirmation
            /// </summary>
            NoConfirm = 1,
            /// <summary>
            /// Reports that the message was audited, but checks if the patient is viewing it for the first time
            /// </summary>
            FirstConfirm = 2,
            /// <summary>
            /// Reports that the message was audited, and requires confirmation every time
            /// </summary>
            EveryConfirm = 3

        }
        /// <summary>
        /// Reports whether a message is auditable (A message is always unaudited in the DB)
        /// </summary>
        [Serializable]
        public enum AuditResult
        {
            /// <summary>
            /// Message unaudited, needs to be confirmed as audited to report as audited
            /// </summary>
            Unaudited = 0,
            /// <summary>
            /// Message audited, is reported as audited
            /// </summary>
            Audited = 1
        }

        /// <summary>
        /// Reports the frequency of AutoReplies
        /// </summary>
        [Serializable]
        public enum AutoChaseFrequency
        {
            /// <summary>
            /// AutoReply every day
            /// </summary>
            Daily = 1,
            /// <summary>
            /// AutoReply every week
            /// </summary>
            Weekly = 2,
            /// <summary>
            /// AutoReply every fornight
            /// </summary>
            Fortnightly = 3,
            /// <summary>
            /// AutoReply monthly
            /// </summary>
            Monthly = 4,
            /// <summary>
            /// AutoReply annually
            /// </summary>
            Yearly = 5
        }
        /// <summary>
        /// Avatars available for users
        /// </summary>
        [Serializable]
        public enum Avatar
        {
            /// <summary>
            /// Male avatar character
            /// </summary>
            Sam = 2,

            /// <summary>
            /// Female avatar character
            /// </summary>
            Sarah = 3
        }
        /// <summary>
        /// Enumeration for various Subscription (Company) statuses
        /// </summary>
        [Serializable]
        public enum CompanySubscriptionStatus
        {
            /// <summary>
            /// Subscription is on a trial
            /// </summary>
            Trial = 1,
            /// <summary>
            /// Subscription is a LiveUpdate subscriber
            /// </summary>
            Paid = 2,
            /// <summary>
            /// Subscription is a LiveUpdate subscriber, and their service is expiring and waiting for payment credit to be added to the bank account
            /// </summary>
            PendingRenewal = 3,
            /// <summary>
            /// Subscription is a LiveUpdate subscriber, and their service is expiring, it will be suspended, or converted to cash on delivery if no credit is added in 3 days
            /// </summary>
            PendingPayment = 4,
            /// <summary>
            /// Subscription service is no longer available
            /// </summary>
            Expired = 5
        }
        /// <summary>
        /// Types of Competition that can be run.
        /// </summary>
        [Serializable]
        public enum CompetitionType
        {
            /// <summary>
            /// Total number of activities completed
            /// </summary>
            ActivitiesCompletedTotal = 0,
            /// <summary>
            /// Total number of sessions completed
            /// </summary>
            SessionsCompletedTotal = 1,
            /// <summary>
            /// Percentage of activities completed
            /// </summary>
            ActivitiesPercentageTotal = 2,
            /// <summary>
            /// Percentage of sessions completed
            /// </summary>
            SessionsPercentageTotal = 3
        }
        /// <summary>
        /// Identifies whether a ContentActive node is valid to run
        /// </summary>
        [Serializable]
        public enum ContentActive
        {
            /// <summary>
            /// This node is inactive
            /// </summary>
            Inactive = 0,
            /// <summary>
            /// This node is active
            /// </summary>
            Active = 1
        }

        /// <summary>
        /// Identifies whether a node is an alternate
        /// </summary>
        [Serializable]
        public enum ContentAlternateType
        {
            /// <summary>
            /// Node is not an alternate
            /// </summary>
            Alternate = 0,
            /// <summary>
            /// Node is a control node for an easier difficulty activity group
            /// </summary>
            Easier = 1,
            /// <summary>
            /// Node is a control node for a harder difficulty activity group
            /// </summary>
            Harder = 2
        }

        /// <summary>
        /// Reports the type of a ContentPointerGroup
        /// </summary>
        [Serializable]
        public enum ContentGroupType
        {
            /// <summary>
            /// Normal structural node, contained no selection logic
            /// </summary>
            Normal = 0,
            /// <summary>
            /// Normal session node with psuedo-random pointers
            /// </summary>
            Session = 1,
            /// <summary>
            /// OneOf node, uses ContentPointerNodes (pointers with weighting) to choose a random node, with the node weightings being employed
            /// </summary>
            OneOf = 2,
            /// <summary>
            /// NOf node, uses ContentPointerNodes (pointers with nofmodifier) to choose a number of node (modifier)
            /// </summary>
            NOf = 3,
            /// <summary>
            /// Progressive node, uses ContentPointerNodes (which go to ContentTreeNodeRoot), to pick a random root from the list of roots for this node
            /// </summary>
            Progressive = 4,
            /// <summary>
            /// Alternate node, toggles the difficulty between easier, normal, and harder
            /// </summary>
            Alternate = 5,
            /// <summary>
            /// Wildcard node, selects a number (modifier) of groups from the picked ContentPointerNodes in a OneOf type manner, weighting ignored
            /// </summary>
            Wildcard = 6,
            /// <summary>
            /// Random node, selects through random selection from child nodes, in a pseudo-random manner
            /// </summary>
            Random = 7,
            /// <summary>
            /// Weighted node, uses ContentPointerNodes (pointers with weighting) to choose a random node in a OneOf type manner, recalculating weights for any node chosen more than once each iteration
            /// </summary>
            Weighted = 8
        }
        /// <summary>
        /// Informs how activate plays
        /// </summary>
        [Serializable]
        public enum ContentPlayMode
        {
            /// <summary>
            /// Activates that play are set up the same for left and right sides of the body
            /// </summary>
            Symmetrical = 0,
            /// <summary>
            /// Activities that play are set up in LRLR mode - left, right, left, right, etcetera
            /// </summary>
            LRLR = 1,
            /// <summary>
            /// Activities that play are set up in LLRR mode - left, left, right, right, etcetera           
            /// </summary>
            LLRR = 2
        }
        /// <summary>
        /// Reports the type of a ContentStretchCategory
        /// </summary>
        [Serializable]
        public enum ContentSort
        {
            /// <summary>
            /// Reports the web content as an activity category
            /// </summary>
            Activities = 1,
            /// <summary>
            /// Reports the web content as an advice category
            /// </summary>
            Advice = 2
        }

        /// <summary>
        /// Contains the Guid's for system files and categories
        /// </summary>
        [Serializable]
        public enum ContentSystemCode
        {
            /// <summary>
            /// Empty placeholder
            /// </summary>
            None = 0,
            /// <summary>
            /// Root node for everything else
            /// </summary>
            Root = 1,
            /// <summary>
            /// Activities for Session Trigger
            /// </summary>
            SessionActivityRoot = 2,
            /// <summary>
            /// Advice for Session Trigger
            /// </summary>
            SessionAdviceRoot = 3,
            /// <summary>
            /// Reward Root
            /// </summary>
            SessionRewardRoot = 4,
            /// <summary>
            /// Activities for Micro Trigger
            /// </summary>
            MicroActivityRoot = 5,
            /// <summary>
            /// Advice for Micro Trigger
            /// </summary>
            MicroAdviceRoot = 6,
            /// <summary>
            /// Reward Root
            /// </summary>
            MicroRewardRoot = 7,
            /// <summary>
            /// Root for command nodes, and development files
            /// </summary>
            BulletRoot = 8
        }
        /// <summary>
        /// Identifies the content tree that a node binds to
        /// </summary>
        [Serializable]
        public enum ContentTreeBindType
        {
            /// <summary>
            /// Advice activity or advice root
            /// </summary>
            Advice = 0,
            /// <summary>
            /// Stretch activity or activity root (sharing guids)
            /// </summary>
            Stretches = 1
        }
        /// <summary>
        /// Indicates the type of tree
        /// </summary>
        [Serializable]
        public enum ContentTreeType
        {
            /// <summary>
            /// Session tree content
            /// </summary>
            Session = 0,
            /// <summary>
            /// Micro break tree content
            /// </summary>
            MicroBreak = 1,
            /// <summary>
            /// Bullet tree content
            /// </summary>
            BulletBreak = 2
        }
        /// <summary>
        /// Reports the content type of ContentStretchCategoryTable
        /// </summary>
        [Serializable]
        public enum ContentType
        {
            /// <summary>
            /// Activity
            /// </summary>
            Stretch = 0,
            /// <summary>
            /// Animation file
            /// </summary>
            Animation = 1,
            /// <summary>
            /// Audio file
            /// </summary>
            Audio = 2,
            /// <summary>
            /// URL to an external webpage
            /// </summary>
            Url = 3,
            /// <summary>
            /// Embedded webpage file
            /// </summary>
            Embedded = 4,
            /// <summary>
            /// Image file
            /// </summary>
            Image = 5,
            /// <summary>
            /// Microsoft Access database file
            /// </summary>
            Form = 6,
            /// <summary>
            ///  Multimedia file
            /// </summary>
            Multi = 7,
            /// <summary>
            ///  Embedded Advice webpage file - This gets exported onto the end user machine via directory copy
            /// </summary>
            EmbeddedAdvice = 8
        }
        /// <summary>
        /// Commonly required currencies
        /// </summary>
        [Serializable]
        public enum Currency
        {
            /// <summary>
            /// Australian Dollars
            /// </summary>
            AUD = 0,
            /// <summary>
            /// United States Dollars
            /// </summary>
            USD = 1,
            /// <summary>
            /// Euro
            /// </summary>
            EU = 2
        }
        /// <summary>
        /// Days of the week
        /// </summary>
        [Serializable]
        public enum DayOfWeek
        {
            /// <summary>
            /// Monday
            /// </summary>
            Monday = 1,
            /// <summary>
            /// Tuesday
            /// </summary>
            Tuesday = 2,
            /// <summary>
            /// Wednesday
            /// </summary>
            Wednesday = 3,
            /// <summary>
            /// Thursday
            /// </summary>
            Thursday = 4,
            /// <summary>
            /// Friday
            /// </summary>
            Friday = 5,
            /// <summary>
            /// Saturday
            /// </summary>
            Saturday = 6,
            /// <summary>
            /// Sunday
            /// </summary>
            Sunday = 7
        }
        /// <summary>
        /// Identifies the type of client application
        /// </summary>
        [Serializable]
        public enum DeviceType
        {
            /// <summary>
            /// Web client
            /// </summary>
            WebClient = 0,
            /// <summary>
            /// Rich client
            /// </summary>
            RichClient = 1,
            /// <summary>
            /// Smart client
            /// </summary>
            SmartClient = 2
        }
        /// <summary>
        /// Identifies the severity of an exception log entry
        /// </summary>
        [Serializable]
        public enum ExceptionSeverity
        {
            /// <summary>
            /// Severy Low level, no brainer
            /// </summary>
            Low = 4,
            /// <summary>
            /// Severy Medium level, annoying but not fatal
            /// </summary>
            Medium = 3,
            /// <summary>
            /// Severy High level, typically a non-nonsense error for the program or a serious user error
            /// </summary>
            High = 2,
            /// <summary>
            /// Severy Critical level, termination error, the client machine cannot run, process aborts - typical runt-time termination with no exception handling.
            /// </summary>
            Critical = 1
        }

        /// <summary>
        /// Tells teh system tray icon whether to flash or not
        /// </summary>
        [Serializable]
        public enum FlashSystemTrayIcon
        {
            /// <summary>
            /// Never flash the icon (manners!)
            /// </summary>
            Never = 0,
            /// <summary>
            /// Flash the icon only occasionally, like fifteen seconds at a time (good manners)
            /// </summary>
            Occasionally = 1,
            /// <summary>
            /// Always flash the icon (don't care about manners)
            /// </summary>
            Always = 2,
            // Name the rich client uses for the member above
            Off = Never
        }

        /// <summary>
        /// Patient/Group gender classifications
        /// </summary>
        [Serializable]
        public enum Gender
        {
            /// <summary>
            /// Gender type not specified
            /// </summary>
            Unspecified = 0,
            /// <summary>
            /// Male gender
            /// </summary>
            Male = 1,
            /// <summary>
            /// Female gender
            /// </summary>
            Female = 2
        }
        /// <summary>
        /// Identifies the type of template the message is sorted by
        /// </summary>
        [Serializable]
        public enum LiveUpdateTemplateType
        {
            /// <summary>
            /// Welcome message (NZ Web and rich)
            /// </summary>
            Welcome = 0,
            #region Retail - Trial
            /// <summary>
            /// User Confirmation - Retail
            /// </summary>
            RetailUserCreated = 1,
            /// <summary>
            /// User Confirmation - Retail Affiliate
            /// </summary>
            AffiliateUserCreated = 2,
            /// <summary>
            /// User Confirmation - Retail System Administrator
            /// </summary>
            SystemUserCreated = 3,
            /// <summary>
            /// Payment failed Retail
            /// </summary>
            RetailPayPalError = 4,
            /// <summary>
            /// Payment failed Retail Administrator
            /// </summary>
            SystemPayPalError = 5,
            /// <summary>
            /// Receipt - Retail
            /// </summary>
            PurchaseRceipt = 6,
            /// <summary>
            /// Payment Confirmation - Retail Affiliate
            /// </summary>
            AffiliateUserUpgraded = 7,
            /// <summary>
            /// Payment Confirmation - Retail System Administrator
            /// </summary>
            SystemUserUpgraded = 8,
            /// <summary>
            /// Payment Confirmation - Retail System Administrator PayPal Error
            /// </summary>
            SystemUpgradeFailed = 9,
            /// <summary>
            /// Retail Demo Reminder 1
            /// </summary>
            DemoReminderOne = 10,
            /// <summary>
            /// Retail Demo Reminder 2
            /// </summary>
            DemoReminderTwo = 11,
            /// <summary>
            /// Retail Demo Expire
            /// </summary>
            DemoExpire = 12,
            /// <summary>
            /// Retail Upsell 1
            /// </summary>
            ProUpsellOne = 13,
            /// <summary>
            /// Retail Upsell 2
            /// </summary>
            ProUpsellTwo = 14,
            /// <summary>
            /// Retail Payment Reminder 1
            /// </summary>
            ProReminderOne = 15,
            /// <summary>
            /// Retail Payment Reminder 2
            /// </summary>
            ProReminderTwo = 16,
            /// <summary>
            /// Retail Expire
            /// </summary>
            ProExpiry = 17,
            #endregion
            #region Retail - Expired
            /// <summary>
            /// Retail Demo Expired - System Administrator
            /// </summary>
            SystemDemoExpired = 18,
            /// <summary>
            /// Retail Pro Expired - System Administrator
            /// </summary>
            SystemProExpired = 19,
            /// <summary>
            /// Retail Demo Expired - Affiliate
            /// </summary>
            AffiliateDemoExpired = 20,
            /// <summary>
            /// Retail Pro Expired - Affiliate
            /// </summary>
            AffiliateProExpired = 21,
            #endregion
            #region Retail - Reminder
            /// <summary>
            /// Retail Demo Expired Reminder 1 - System Administrator
            /// </summary>
            SystemDemoReminderOne = 22,

            /// <summary>
            /// Retail Demo Expired Reminder 2 - System Administrator
            /// </summary>
            SystemDemoReminderTwo = 23,
            #endregion
            #region Corporate - Signup
            /// <summary>
            /// Company Welcome
            /// </summary>
            CompanyWelcome = 24,
            /// <summary>
            /// Welcome to Corporate Trial - System Administrator
            /// </summary>
            CompanySystemUserCreated = 25,
            /// <summary>
            /// Welcome to Corporate Trial - Affiliate
            /// </summary>
            CompanyAffiliateUserCreated = 26,
            #endregion
            #region Corporate - Expired
            /// <summary>
            /// Corporate Demo Expire
            /// </summary>
            CompanyDemoExpire = 27,
            /// <summary>
            /// Retail Demo Expired - System Administrator
            /// </summary>
            CompanySystemDemoExpired = 28,
            /// <summary>
            /// Retail Demo Expired - Affiliate
            /// </summary>
            CompanyAffiliateDemoExpired = 29,
            #endregion
            #region Corporate - Reminder
            /// <summary>
            /// Corporate Demo Expired Reminder 1 - Administrator
            /// </summary>
            CompanyDemoReminderOne = 30,
            /// <summary>
            /// Corporate Demo Expired Reminder 2 - Administrator
            /// </summary>
            CompanyDemoReminderTwo = 31,
            #endregion
            #region Corporate - Payment
            /// <summary>
            /// Welcome - Corporate
            /// </summary>
            CompanyPayment = 32,
            /// <summary>
            /// Welcome Confirmation - Corporate System Administrator
            /// </summary>
            CompanySystemPayment = 33,
            /// <summary>
            /// Welcome Confirmation - Corporate Affiliate
            /// </summary>
            CompanyAffiliatePayment = 34,
            #region Corporate - Payment - New requirements as of 26 July 2011
            /// <summary>
            /// Invoice - Corporate
            /// </summary>
            CompanyInvoice = 35,
            /// <summary>
            /// Invoice - Corporate System Administrator
            /// </summary>
            CompanySystemInvoice = 36,
            /// <summary>
            /// PayPal Failed - Corporate 
            /// </summary>
            CompanyPaypalFailed = 37,
            /// <summary>
            /// Paypal Failed - Corporate System Administrator
            /// </summary>
            CompanySystemPaypalFailed = 38,
            #endregion
            #endregion
            #region Corporate - Payment Reminder
            /// <summary>
            /// Corporate Renewal Reminder 1
            /// </summary>
            CompanyRenewalReminderOne = 39,
            /// <summary>
            /// Corporate Renewal Reminder 2
            /// </summary>
            CompanyRenewalReminderTwo = 40,
            #endregion
            #region Corporate - Payment Expired
            /// <summary>
            /// Corporate Renewal Expired - Corporate
            /// </summary>
            CompanyRenewalExpired = 41,
            /// <summary>
            /// Corporate Renewal Expired - Corporate Administrator
            /// </summary>
            CompanySystemRenewalExpired = 42,
            /// <summary>
            /// Corporate Renewal Expired - Corporate Affiliate
            /// </summary>
            CompanyAffiliateRenewalExpired = 43,
            #endregion
            #region Corporate - Excess Users
            /// <summary>
            /// Corporate - Excess Users
            /// </summary>
            CompanyExcessUsers = 44,
            #endregion
            #region Corporate - Account Changes
            /// <summary>
            /// Corporate - Account Changes
            /// </summary>
            CompanyAccountChanges = 45,
            /// <summary>
            /// Corporate - Account Changes Confirmation
            /// </summary>
            CompanyAccountChangesConfirmation = 46,
            /// <summary>
            /// Corporate - Support Query
            /// </summary>
            CompanySupportQuery = 47,
            /// <summary>
            /// Corporate - Support Query Confirmation
            /// </summary>
            CompanySupportQueryConfirmation = 48,
            #region New signup (22-11-11)
            /// <summary>
            /// Retail user activated - new signup
            /// </summary>
            RetailUserActivated = 49,
            /// <summary>
            /// Retail administrator user activated - new signup
            /// </summary>
            SystemUserActivated = 50,
            /// <summary>
            /// Retail affiliate activated - new signup
            /// </summary>
            AffiliateUserActivated = 51,
            #region Shiny new requirements (14-10-11)
            /// <summary>
            /// Every member has an explicit number, so the order of the source lines does not
            /// change any value. Changing a number does change which member an existing integer
            /// converts to. These three continue from 51 and stop before 55.
            /// </summary>
            CompanyNumberUsersChanged = 52,
            CompanyPendingPaymentExpired = 53,
            CompanySystemPendingPaymentExpired = 54,
            #endregion
            #endregion
            #region Existing user activates
            /// <summary>
            /// Retail existing user user activated
            /// </summary>
            RetailExistingUserActivated = 55,
            /// <summary>
            /// Retail administrator existing user activated
            /// </summary>
            SystemExistingUserActivated = 56,
            /// <summary>
            /// Retail affiliate existing user activated
            /// </summary>
            AffiliateExistingUserActivated = 57,
            /// <summary>
            /// Corporate existing user activated
            /// </summary>
            CompanyExistingActivated = 58,
            /// <summary>
            /// Corporate administrator existing user activated
            /// </summary>
            CompanySystemExistingActivated = 59,
            /// <summary>
            /// Corporate affiliate existing user activated
            /// </summary>
            CompanyAffiliateExistingActivated = 60,
            /// <summary>
            /// Rich corporate signup
            /// </summary>
            CompanySignupRich = 61,
            /// <summary>
            /// Web corporate signup
            /// </summary>
            CompanySignupWeb = 62
            #endregion
            #endregion
        }
        /// <summary>
        /// Identifies the severity of an event log entry
        /// </summary>
        [Serializable]
        public enum LogSeverity
        {

            /// <summary>
            /// Severy Error level, typically something wrong in the system that is not a normal operating procedure
            /// </summary>
            Error = 0,
            /// <summary>
            /// Severy Warning level, no brainer
            /// </summary>
            Warning = 1,
            /// <summary>
            /// Severy Information level, annoying but not fatal
            /// </summary>
            Information = 2
        }

        /// <summary>
        /// Identifies the type of application that the event/exception occurred on
        /// </summary>
        [Serializable]
        public enum LogSource
        {
            /// <summary>
            /// Event/exception occurred in the main server
            /// </summary>
            Server = 0,
            /// <summary>
            /// Event/exception occurred in the client
            /// </summary>
            Client = 1,
            /// <summary>
            /// Event/exception occured in management studio (either sumo or management studio)
            /// </summary>
            Management = 2
        }
        /// <summary>
        /// Enumeration for the possible log events
        /// </summary>
        [Serializable]
        public enum LogType
        {
            /// <summary>
            /// Exception event
            /// </summary>
            Exception = 0,
            /// <summary>
            /// Message event
            /// </summary>
            Message = 1
        }
        /// <summary>
        /// Tier definition enumeration
        /// </summary>
        [Serializable]
        public enum LoginCapacity
        {
            /// <summary>
            /// User tier
            /// </summary>
            Patient = 0,
            /// <summary>
            /// Manager tier
            /// </summary>
            Manager = 1,
            /// <summary>
            /// Manager is required to enter a report password to get into smartclient with this option
            /// </summary>
            ManagerReport = 2,
            /// <summary>
            /// Administrator tier
            /// </summary>
            CompanyAdmin = 3
        }

        /// <summary>
        /// Whether the login proceeded
        /// </summary>
        [Serializable]
        public enum LoginResult
        {
            /// <summary>
            /// Login was not attempted
            /// </summary>
            NotAttempted = 0,
            /// <summary>
            /// Login was successful
            /// </summary>
            Success = 1,
            /// <summary>
            /// Login unsuccessful, could not connect with the database
            /// </summary>
            UnableConnectDatabase = 2,
            /// <summary>
            /// Login unsuccessful, invalid version number for the webrole
            /// </summary>
            InvalidVersion = 3,
            /// <summary>
            /// Login unsuccessful, invalid user name
            /// </summary>
            InvalidUser = 4,
            /// <summary>
            /// Login unsuccessful, invalid password for username
            /// </summary>
            InvalidPassword = 5,
            /// <summary>
            /// Login unsuccessful, provider is pending
            /// </summary>
            ProviderPending = 6,
            /// <summary>
            /// Login unsuccessful, provider is disabled
            /// </summary>
            ProviderDisabled = 7,
            /// <summary>
            /// Login unsuccessful, subscription is disabled
            /// </summary>
            SubscriptionDisabled = 8,
            /// <summary>
            /// Login unsuccessful, subscription is in retail mode and has expired
            /// </summary>
            RetailExpired = 9,
            /// <summary>
            /// Login unsuccessful, subscription is in retail mode and the number of devices has been exceeded
            /// </summary>
            RetailMachineExceeded = 10,
            /// <summary>
            /// Login unsuccessful, the application "add-unicode" patient password upgrade is required
            /// </summary>
            SmartClientPasswordChange = 11,
            /// <summary>
            /// Login unsuccessful, the application "add-license" license acceptance required upgrade is required
            /// </summary>
            LicenseAgreement = 12,
            /// <summary>
            /// The parent group has expired
            /// </summary>
            ParentGroupExpired = 13,
            /// <summary>
            /// An error has occured connecting to the database or otherwise - check ExceptionId
            /// </summary>
            ConnectionError = 14,
            /// <summary>
            /// This user is not assigned to a rich client or smart client but is trying to connect to the software (web only)
            /// </summary>
            WebOnlyAccess = 15,
            /// <summary>
            /// Login was successful and reminders are to run
            /// </summary>
            Reminders = 16,
            // Names the rich client uses for the members above
            LoginSuccess = Success,
            TrialExpired = RetailExpired,
            MustChangePassword = SmartClientPasswordChange,
            WebserviceConnectionIssue = ConnectionError,

        }
        /// <summary>
        /// Indicates the priority of a message category
        /// </summary>
        [Serializable]
        public enum MessagePriority
        {
            /// <summary>
            /// Message is a normal message
            /// </summary>
            Normal = 0,
            /// <summary>
            /// Message is a high priority message (something your eyes are likely to more serious)
            /// </summary>
            High = 1
        }

        /// <summary>
        /// Identifies the type of recipient that the message was sent to
        /// </summary>
        [Serializable]
        public enum MessageRecipientType
        {
            /// <summary>
            /// Message sent to a patient
            /// </summary>
            Patient = 0,
            /// <summary>
            /// Message sent to a patient group
            /// </summary>
            PatientGroup = 1,
            /// <summary>
            /// Message sent to a provider
            /// </summary>
            Provider = 2
        }
        /// <summary>
        /// Whether Monitoring can be disabled when exporting a provider, or whether it isn't an option (Remove from DB)
        /// </summary>
        [Serializable]
        public enum MonitoringAbility
        {
            /// <summary>
            /// Monitoring can be disabled by parent
            /// </summary>
            Allowed = 0,
            /// <summary>
            /// Monitoring is disabled, can be turned on by lower levels, and generally downloaded by them too
            /// </summary>
            DisabledCanDownload = 1,
            /// <summary>
            /// Monitoring is disabled, can't be turned on by anyone, and can't be downloaded by anyone
            /// </summary>
            DisabledCantDownload = 2,
            /// <summary>
            /// Monitoring is disabled, can't be turned on by anyone, but can be downloaded by anyone
            /// </summary>
            DisabledRichNWeb = 3
        }
        /// <summary>
        /// Identifies special tags for notes-field entries, allowing quick refinement of queries targetting this field
        /// </summary>
        [Serializable]
        public enum Notes
        {
            /// <summary>
            /// User Created via Demo
            /// </summary>
            DemoUser = 0,
            /// <summary>
            /// User Created via Wizard
            /// </summary>
            Wizard = 1
        }
        /// <summary>
        /// Reports whether the password change ran
        /// </summary>
        [Serializable]
        public enum PasswordChangeResult
        {
            /// <summary>
            /// Old password newpassword or email verified, patient passed tests
            /// </summary>
            Success = 0,
            /// <summary>
            /// Patient does not exist
            /// </summary>
            UserNotFound = 1,
            /// <summary>
            /// Old password invalid - no match
            /// </summary>
            InvalidOldPassword = 2,
            /// <summary>
            /// New password does not meet client policy
            /// </summary>
            InvalidNewPassword = 3,
            /// <summary>
            /// New password doesnt have at least 2 alphanumeric characters and is less than 10 characters
            /// </summary>
            InvalidNewStrongPassword = 4,
            /// <summary>
            /// New password doesnt have at least 2 alphanumeric characters, at least 10 characters long
            /// </summary>
            InvalidNewStrongLongPassword = 5,
            /// <summary>
            /// New password is shorter than 2 characters
            /// </summary>
            PasswordTooShort = 6,
            /// <summary>
            /// New password is shorter than 8 characters or lacks a variety of characters
            /// </summary>
            HighComplexityRequired = 7,
            /// <summary>
            /// New password is shorter than 6 characters or lacks a variety of characters
            /// </summary>
            MediumComplexityRequired = 8,
            // Name the rich client uses for the member above
            OldPasswordIncorrect = InvalidOldPassword
        }
        /// <summary>
        /// Identifies how to handle password code in ManagementStudio: Currently uses encryption (MD5+AES)
        /// </summary>
        [Serializable]
        public enum PasswordCreateType
        {
            /// <summary>
            /// Create random 6 character(NonStrongPassword), or 12 character (StrongPassword) password
            /// </summary>
            Create = 0,
            /// <summary>
            /// Use email address as password
            /// </summary>
            EmailAddress = 1,
            /// <summary>
            /// Use a specified password
            /// </summary>
            SpecifiedPassword = 2
        }
        /// <summary>
        /// Reports whether the password reset ran
        /// </summary>
        [Serializable]
        public enum PasswordResetResult
        {
            /// <summary>
            /// User supplied surname and email matched not-deleted records, a new password has been generated and emailed to them
            /// </summary>
            Success = 0,
            /// <summary>
            /// Patient did not have surname
            /// </summary>
            SurnameInvalid = 1,
            /// <summary>
            /// if surname is filled out, but the email isn't valid
            /// </summary>
            EmailInvalid = 2,
            /// <summary>
            /// if surname and/or email doesn't exist
            /// </summary>
            UserNotFound = 3,
            /// <summary>
            /// if surname and/or email try to reset password on a SSO-enabled subscription
            /// </summary>
            UserSSO = 4
        }
        /// <summary>
        /// Determines whether the subscription wants to use strong passwords
        /// </summary>
        [Serializable]
        public enum PasswordSecurityLevel
        {
            /// <summary>
            /// Normal, 6 alphanumeric characters
            /// </summary>
            Normal = 0,
            /// <summary>
            /// Strong, at least 10 characters, at least 2 alpha numeric characters
            /// </summary>
            Strong = 1,
            /// <summary>
            /// Strong + Strong, means that in addition to the other security, the password also has to be at least 10 characters
            /// </summary>
            StrongLength = 2,
            /// <summary>
            /// Strong + Strong + StrongLength means that in addition to the other security, the password also has to have expiring
            /// </summary>
            StrongLengthExpiry = 3
        }
        /// <summary>
        /// Identifies the type of entry in the patient status table
        /// </summary>
        [Serializable]
        public enum PatientContentStatusType
        {
            /// <summary>
            /// Selection made by selection method for a group
            /// </summary>
            Selection = 0,
            /// <summary>
            /// Progression pointer assigned to a group
            /// </summary>
            MasterPointer = 1,
            /// <summary>
            /// Progression node assigned to a group
            /// </summary>
            Progressive = 2,
            /// <summary>
            /// Wildcard node assigned to a group
            /// </summary>
            Wildcard = 3,
            /// <summary>
            /// Alternate node assigned to a group
            /// </summary>
            Alternate = 4,
            /// <summary>
            /// NOf node assigned to a group
            /// </summary>
            NOf = 5,
            /// <summary>
            /// Weighting assigned to a group
            /// </summary>
            Weighting = 6,
            /// <summary>
            /// NOf Modifier assigned to a group
            /// </summary>
            NOfModifier = 7
        }

        /// <summary>
        /// Liveupdate Status Types
        /// </summary>
        [Serializable]
        public enum PatientGroupLiveUpdateStatusType
        {
            /// <summary>
            /// Marking a guid as read (marking a guid for removal from list)
            /// </summary>
            ReadStatus = 0,
            /// <summary>
            /// Deleting a guid from the list
            /// </summary>
            DeleteStatus = 1
        }

        /// <summary>
        /// Corporate payment options
        /// </summary>
        [Serializable]
        public enum PaymentMethod
        {
            /// <summary>
            /// PayPal payment
            /// </summary>
            PayPal = 0,
            /// <summary>
            /// ANZ Direct bill payment
            /// </summary>
            Credit = 1
        }
        /// <summary>
        /// Identifies the type of entry in pointer nodes
        /// </summary>
        [Serializable]
        public enum PointerType
        {
            /// <summary>
            /// Standard pointer
            /// </summary>
            Pointer = 0,
            /// <summary>
            /// Selection node for groups
            /// </summary>
            Selection = 1,
            /// <summary>
            /// Weighting node for groups
            /// </summary>
            Weighting = 2,
            /// <summary>
            /// NOf pointer modifier for groups
            /// </summary>
            NOfModifier = 3
        }
        /// <summary>
        /// Position that needs to be assessed with certain activities
        /// </summary>
        [Serializable]
        public enum Position
        {
            /// <summary>
            /// Seated position
            /// </summary>
            Seated = 0,
            /// <summary>
            /// Standing position
            /// </summary>
            Standing = 1
        }
        /// <summary>
        /// The positions of an activity that the patient is allowed to do the exercise from
        /// </summary>
        [Serializable]
        public enum PositionAllowed
        {
            /// <summary>
            /// The patient can only do this exercise on a Seated Position
            /// </summary>
            Seated = 0,
            /// <summary>
            /// The patient can only do this exercise on a Standing Position
            /// </summary>
            Standing = 1,
            /// <summary>
            /// The patient can do this exercise on a Seated or Standing Position
            /// </summary>
            SeatedAndStanding = 2,
            /// <summary>
            /// The position is not required (it counts the same for Seated or Standing)
            /// </summary>
            NotRequired = 3
        }
        /// <summary>
        /// Identifies the type of property in the database
        /// </summary>
        [Serializable]
        public enum PreferencesBreakdownType
        {
            /// <summary>
            /// Session content properties
            /// </summary>
            SessionControl = 0,
            /// <summary>
            /// Session control properties
            /// </summary>
            SessionAlerts = 1,
            /// <summary>
            /// Session alert properties
            /// </summary>
            SessionContent = 2,
            /// <summary>
            /// Micro content properties
            /// </summary>
            MicroControl = 3,
            /// <summary>
            /// Micro control properties
            /// </summary>
            MicroAlerts = 4,
            /// <summary>
            /// Micro alert properties
            /// </summary>
            MicroContent = 5,
            /// <summary>
            /// Bullet control properties
            /// </summary>
            BulletControl = 6,
            /// <summary>
            /// Bullet alert properties
            /// </summary>
            BulletAlerts = 7,
            /// <summary>
            /// Message alert properties
            /// </summary>
            MessageAlerts = 8,
            /// <summary>
            /// Target goal properties
            /// </summary>
            Targets = 9,
            /// <summary>
            /// Statistical thresholds for status
            /// </summary>
            Thresholds = 10,
            /// <summary>
            /// Notification id properties
            /// </summary>
            StretchesExercises = 11,
            /// <summary>
            /// Active reminders
            /// </summary>
            Reminders = 12,
            /// <summary>
            /// Audio alert sound properties
            /// </summary>
            Audio = 13,
            /// <summary>
            /// System tray icon properties
            /// </summary>
            System = 14
        }
        /// <summary>
        /// Identifies the data type of a database entry
        /// </summary>
        [Serializable]
        public enum PreferencesDataType
        {
            /// <summary>
            /// Property value is boolean
            /// </summary>
            Boolean = 0,
            /// <summary>
            /// Property value is numeric
            /// </summary>
            Numeric = 1,
            /// <summary>
            /// Property value is a selection
            /// </summary>
            Selection = 2,
            /// <summary>
            /// Property value is a multivalued string
            /// </summary>
            MultiString = 3,
        }
        /// <summary>
        /// Identifies whether the status of a provider (normal by default though)
        /// </summary>
        [Serializable]
        public enum ProviderStatus
        {
            /// <summary>
            /// Provider is a valid provider, it can have patientss
            /// </summary>
            Valid = 0,
            /// <summary>
            /// Provider is still pending activity, it can have patients
            /// </summary>
            Pending = 1,
            /// <summary>
            /// Provider is disabled, it cant have patients
            /// </summary>
            Disabled = 2,
            /// <summary>
            /// Special case reported via a stored procedure
            /// </summary>
            Manager = 3,
        }


        /// <summary>
        /// Determines what what action generated the screen reminder
        /// </summary>
        [Serializable]
        public enum ReminderAction
        {
            /// <summary>
            /// Timed periodic reminder - every x minutes
            /// </summary>
            SessionPeriodic = 1,
            /// <summary>
            /// Timed scheduled reminder - at stated times during the day
            /// </summary>
            SessionScheduled = 2,
            /// <summary>
            /// Triggered keyboard activity reminder - after x number of key strokes
            /// </summary>
            SessionKeyLimit = 3,
            /// <summary>
            /// Triggered mouse activity reminder - after x number mouse events
            /// </summary>
            SessionMouseLimit = 4,
            /// <summary>
            /// Triggered mouse or keyboard activity reminder - after x number of mouse or keyboard events
            /// </summary>
            SessionKeyOrMouseLimit = 5,
            /// <summary>
            /// Triggered mouse and keyboard activity reminder - after x number of mouse and after x number of key keyboard events
            /// </summary>
            SessionKeyAndMouseLimit = 6,
            /// <summary>
            /// Triggered no-work reminder - work free for x number of minutes
            /// </summary>
            SessionTimeWithoutBreak = 7,

            /// <summary>
            /// Timed periodic reminder - every x minutes
            /// </summary>
            MicroPeriodic = 8,
            /// <summary>
            /// Timed scheduled reminder - at stated times during the day
            /// </summary>
            MicroScheduled = 9,
            /// <summary>
            /// Triggered keyboard activity reminder - after x number of key strokes
            /// </summary>
            MicroKeyLimit = 10,
            /// <summary>
            /// Triggered mouse activity reminder - after x number mouse events
            /// </summary>
            MicroMouseLimit = 11,
            /// <summary>
            /// Triggered mouse or keyboard activity reminder - after x number number of mouse or keyboard events
            /// </summary>
            MicroKeyOrMouseLimit = 12,
            /// <summary>
            /// Triggered mouse and keyboard activity reminder - after x number number of mouse and key keyboard events
            /// </summary>
            MicroKeyAndMouseLimit = 13,
            /// <summary>
            /// Triggered no-work reminder - work free for x number of minutes
            /// </summary>
            MicroTimeWithoutBreak = 14,

            /// <summary>
            /// Session triggers take 1 to 7 and micro triggers take 8 to 14, in the same order.
            /// Each micro value is therefore its session counterpart plus 7: SessionKeyLimit is 3
            /// and MicroKeyLimit is 10. Message follows at 15.
            /// </summary>
            Message = 15,
            /// <summary>
            /// Manual assignment of a session
            /// </summary>
            SessionManual = 16,
            /// <summary>
            /// Manual assignment of a micro break
            /// </summary>
            MicroManual = 17,
            /// <summary>
            /// The text "WelcomePartiallyComplete" reaches this member through ToReminderAction.
            /// </summary>
            WelcomePartiallyComplete = 18,
            WelcomeComplete = 19,
            /// <summary>
            /// This is also what ToReminderAction returns for null or unknown text.
            /// </summary>
            WelcomeFirstSession = 20,
            SessionAbandoned = 21,
            /// <summary>
            /// The text form in ToReminderAction is "MicroAbandoned", not this member name.
            /// </summary>
            MicroAbandonded = 22,
            /// <summary>
            /// This member and WelcomeTargetBreak cannot be produced from text by ToReminderAction.
            /// </summary>
            WelcomeBreak = 23,
            WelcomeTargetBreak = 24,
            /// <summary>
            /// No reminder action yet, or the reminder engine was reset
            /// </summary>
            none = 0,
            /// <summary>
            /// Initial state of the rich client, before any reminder action
            /// </summary>
            MoreInformation = 25,
            /// <summary>
            /// Before a session
            /// </summary>
            Presession = 26,
            /// <summary>
            /// After a session, back to normal
            /// </summary>
            Postsession = 27,
            /// <summary>
            /// Session reminder escalated to its highest urgency
            /// </summary>
            Reminder_Session_Escalation = 28,
            /// <summary>
            /// Reminder ahead of a periodic session
            /// </summary>
            Reminder_Session_PrePeriodic = 29,
            /// <summary>
            /// Reminder ahead of a periodic micro break
            /// </summary>
            Reminder_MicroPause_PrePeriodic = 30,
            // Names the rich client uses for the members above
            ManualSession = SessionManual,
            ManualMicropause = MicroManual,
            Reminder_Session = SessionPeriodic,
            Reminder_Session_TimeOfDay = SessionScheduled,
            Reminder_Session_Keys = SessionKeyLimit,
            Reminder_Session_Mouse = SessionMouseLimit,
            Reminder_Session_KeyOrMouse = SessionKeyOrMouseLimit,
            Reminder_Session_KeyAndMouse = SessionKeyAndMouseLimit,
            Reminder_Session_Continuous = SessionTimeWithoutBreak,
            Reminder_MicroPause_Periodic = MicroPeriodic,
            Reminder_MicroPause_TimeOfDay = MicroScheduled,
            Reminder_MicroPause_Keys = MicroKeyLimit,
            Reminder_MicroPause_Mouse = MicroMouseLimit,
            Reminder_MicroPause_KeyOrMouse = MicroKeyOrMouseLimit,
            Reminder_MicroPause_KeyAndMouse = MicroKeyAndMouseLimit,
            Reminder_MicroPause_Continuous = MicroTimeWithoutBreak
        }

        /// <summary>
        /// Reports the class of event that the reminder shows
        /// </summary>
        [Serializable]
        public enum ReminderClass
        {
            /// <summary>
            /// Normal microbreak screen (colored in magenta and blue)
            /// </summary>
            Normal = 0,
            /// <summary>
            /// Fun microbreak screen - the patient isn't being bullied into doing anything
            /// </summary>
            Fun = 1
        }

        /// <summary>
        /// The status of all response records
        /// </summary>
        [Serializable]
        public enum ResponseStatus
        {
            /// <summary>
            /// not done, unfinished, hasnt been skipped either
            /// </summary>
            Unseen = 0,
            /// <summary>
            /// done, finished - not skipped
            /// </summary>
            Completed = 1,
            /// <summary>
            /// skipped - not done, not finned
            /// </summary>
            Skipped = 2,
            /// <summary>
            /// Patient clicked the links on the messages - they read whatever is on the message, but aren't satisified completing a micro/session in full, but will accept the message in its 'entirity'
            /// </summary>
            ClickThrough = 3
        }

        /// <summary>
        /// Whether this response as forced or not
        /// </summary>
        [Serializable]
        public enum ResponseType
        {
            /// <summary>
            /// This response is assigned automatically by events
            /// </summary>
            Assigned = 0,
            /// <summary>
            /// This response is assigned by a patient manually
            /// </summary>
            Unscheduled = 1,
            /// <summary>
            /// This response is calculated from a message
            /// </summary>
            Message = 2,
            /// <summary>
            /// This response is calculated from a bullet
            /// </summary>
            Bullet = 3
        }

        /// <summary>
        /// Identifies for the statistics tool which period we are looking at
        /// </summary>
        [Serializable]
        public enum StatisticsHistory
        {
            /// <summary>
            /// AllToDate has no matching prior period.
            /// </summary>
            AllToDate = 0,
            /// <summary>
            /// Current periods take 1 to 5 and prior ones take 6 to 10, in the same order. A prior
            /// value is therefore its current one plus 5: CurrentMonth is 2 and PriorMonth is 7.
            /// </summary>
            CurrentWeek = 1,
            CurrentMonth = 2,
            CurrentQuarter = 3,
            CurrentHalfyear = 4,
            CurrentYear = 5,
            /// <summary>
            /// PriorWeek 6 is CurrentWeek 1 plus 5.
            /// </summary>
            PriorWeek = 6,
            PriorMonth = 7,
            PriorQuarter = 8,
            PriorHalfyear = 9,
            PriorYear = 10
        }

        /// <summary>
        /// Identifies for the statistics tool which period type (session, daily, weekly etcetera)
        /// </summary>
        [Serializable]
        public enum StatisticsPeriod
        {
            /// <summary>
            /// Identifies the session period
            /// </summary>
            Session = 0,
            /// <summary>
            /// Identifies the daily period
            /// </summary>
            Daily = 1,
            /// <summary>
            /// Identifies the weekly period
            /// </summary>
            Weekly = 2,
            /// <summary>
            /// Identifies the monthly period
            /// </summary>
            Monthly = 3,
            /// <summary>
            /// Identifies the quaterly period
            /// </summary>
            Quarterly = 4,
            /// <summary>
            /// Identifies the yearly period
            /// </summary>
            Yearly = 5
        }
        /// <summary>
        /// Identifies for the report tool which period type (session, daily, weekly etcetera)
        /// </summary>
        [Serializable]
        public enum StatisticsReportingPeriod
        {
            /// <summary>
            /// Identifies the daily period
            /// </summary>
            Daily = 0,
            /// <summary>
            /// Identifies the weekly period
            /// </summary>
            Weekly = 1,
            /// <summary>
            /// Identifies the monthly period
            /// </summary>
            Monthly = 2,
            /// <summary>
            /// Identifies the yearly period
            /// </summary>
            Yearly = 3
        }

        /// <summary>
        /// Various subscription types for the client
        /// </summary>
        [Serializable]
        public enum SubscriptionStatus
        {
            /// <summary>
            /// Paid corporate subscription
            /// </summary>
            Corporate = 0,
            /// <summary>
            /// A paid corporate subscription that has LiveUpdates 
            /// </summary>
            CorporatePro = 1,
            /// <summary>
            /// Retail demo subscription
            /// </summary>
            RetailDemo = 2,
            /// <summary>
            /// DEPRECATED: Retail subscription
            /// </summary>
            Retail = 3,
            /// <summary>
            /// Paid retail subscription with LiveUpdates
            /// </summary>
            RetailPro = 4,
            /// <summary>
            /// Retail demo or pro subscription has expired
            /// </summary>
            RetailExpired = 5,
            /// <summary>
            /// Disable company
            /// </summary>
            Disabled = 6,
            /// <summary>
            /// Special case reported via stored procedure
            /// </summary>
            Manager = 7
        }

        /// <summary>
        /// Determines whether the exit button on content is allowed
        /// </summary>
        [Serializable]
        public enum SystemExitAllowed
        {
            /// <summary>
            /// Exit button available in activities (everyone)
            /// </summary>
            Normal = 0,

            /// <summary>
            /// Exit button unavailable in activities (corporate patients only)
            /// </summary>
            Forbidden = 1,

            /// <summary>
            /// Exit allowed only from the main window, not from the system tray menu
            /// </summary>
            AllowedOnlyInWindow = 2
        }
        /// <summary>
        /// Identifies how much information will be reported to twitter
        /// </summary>
        [Serializable]
        public enum SystemLogLevel
        {
            /// <summary>
            /// Update twitter with normal information
            /// </summary>
            Normal = 0,
            /// <summary>
            /// Update twitter with verbose information
            /// </summary>
            Verbose = 1,
            /// <summary>
            /// Update twitter with no information (best option)
            /// </summary>
            None = 2,
            // Name the rich client uses for the member above
            Standard = Normal

        }
        /// <summary>
        /// Identifies whether a breakdown will be done per individual action or in a grouped manner
        /// </summary>
        [Serializable]
        public enum TriggerAction
        {
            /// <summary>
            /// Triggered keyboard activity result - after x number of key strokes
            /// </summary>
            KeyLimitReached = 1,
            /// <summary>
            /// Triggered mouse activity result - after x number mouse events
            /// </summary>
            MouseLimitReached = 2,
            /// <summary>
            /// Triggered mouse or keyboard activity result - after x number of mouse or keyboard events
            /// </summary>
            MouseOrKeyLimitReached = 3,
            /// <summary>
            /// Triggered mouse and keyboard activity result - after x number of mouse and keyboard events
            /// </summary>
            MouseAndKeyLimitReached = 4,
            /// <summary>
            /// Triggered no-work activity result - work free for x number of minutes
            /// </summary>
            TimeWithoutBreak = 5,
            /// <summary>
            /// Timed scheduled reminder - timer elapses
            /// </summary>
            Scheduled = 6,
            /// <summary>
            /// Timed periodic reminder - timer elapses
            /// </summary>
            Periodic = 7,
            /// <summary>
            /// Triggered when a manual session occurs
            /// </summary>
            Manual = 8,
            /// <summary>
            /// Triggered when a message is received
            /// </summary>
            MessageReceived = 9,
            /// <summary>
            /// No trigger yet, or the reminder engine was reset
            /// </summary>
            none = 0,
            /// <summary>
            /// Reminder ahead of a periodic break
            /// </summary>
            Session_Prepeat = 10,
            /// <summary>
            /// Session reminder escalated to its highest urgency
            /// </summary>
            Session_Escalation = 11,
            /// <summary>
            /// Triggered mouse scroll activity result
            /// </summary>
            MouseScrollCount = 12,
            /// <summary>
            /// Welcome message (unread live updates) shown
            /// </summary>
            WelcomeMessage = 13,
            /// <summary>
            /// Welcome complete content shown
            /// </summary>
            WelcomeMessageComplete = 14,
            // Names the rich client's reminder engine uses for the members above
            None = none,
            Keys = KeyLimitReached,
            KeyCount = KeyLimitReached,
            KeyboardActivity = KeyLimitReached,
            KeyboardTriggered = KeyLimitReached,
            ActiveKeyboard = KeyLimitReached,
            Mouse = MouseLimitReached,
            MouseCount = MouseLimitReached,
            MouseActivity = MouseLimitReached,
            EventTriggered = MouseLimitReached,
            ActiveMouse = MouseLimitReached,
            KeyOrMouse = MouseOrKeyLimitReached,
            ActiveKeyboardOrMouse = MouseOrKeyLimitReached,
            KeyAndMouse = MouseAndKeyLimitReached,
            ActiveKeyboardAndMouse = MouseAndKeyLimitReached,
            Session_Continuous = TimeWithoutBreak,
            ContinuousActivityLength = TimeWithoutBreak,
            Workingatacomputerforxtimewithoutbreak = TimeWithoutBreak,
            ContinuousActivity = TimeWithoutBreak,
            Session_TimeOfDay = Scheduled,
            TimesSchedule = Scheduled,
            AtAScheduledTime = Scheduled,
            ScheduledTimes = Scheduled,
            Session_Periodic = Periodic,
            TimesSchedulePeriodicInterval = Periodic,
            AtAPeriodicInterval = Periodic,
            PeriodicInterval = Periodic,
            Message = MessageReceived
        }
        /// <summary>
        /// Identifies whether a breakdown will be done per individual action or in a grouped manner
        /// </summary>
        [Serializable]
        public enum TriggerActionGrouped
        {
            /// <summary>
            /// Involving all mouse / keyboard events
            /// </summary>
            ComputerUsage = 1,
            /// <summary>
            /// Involving events relating to a scheduled event - at stated times during the day
            /// </summary>
            Scheduled = 2,
            /// <summary>
            /// Involving events relating to a periodic action - every x minutes
            /// </summary>
            Periodic = 3
        }
        /// <summary>
        /// Identifies whether the break which was created was a micro break or a bullet break
        /// </summary>
        [Serializable]
        public enum TriggerResult
        {
            /// <summary>
            /// Session
            /// </summary>
            Session = 1,
            /// <summary>
            /// MicroBreak
            /// </summary>
            MicroPause = 2,
            /// <summary>
            /// BulletBreakk
            /// </summary>
            BulletBreak = 3
        }
    }
}
