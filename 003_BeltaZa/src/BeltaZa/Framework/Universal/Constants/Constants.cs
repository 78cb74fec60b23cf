/*
 * Static lookup tables that map integer codes to names for settings such as alert tone, audit
 * mode, content type and subscription status, plus a list of e-mail domain fragments and a few
 * fixed strings. The static constructor fills the tables once, before any static field or method
 * of the class is first used. The three helper methods work on any of these dictionaries: one
 * finds a code from its name, and two flatten a table into a pipe-delimited string, with or
 * without the codes.
 */
using System;
namespace BeltaZa.Framework.Universal.Constants
{
	/// <summary>
	/// Summary description for Constants.
	/// </summary>
	public static class Constants
	{
		/// <summary>
		/// CreateUserId and UpdateUserId are compile-time constants. Their value 1 is copied into
		/// calling assemblies at build time, and reading them does not run the static constructor.
		/// </summary>
		public  const int CreateUserId = 1;
		public  const int UpdateUserId = 1;
		/// <summary>
		/// The tables are public static fields holding mutable dictionaries. Any caller that adds
		/// or removes entries changes them for the whole application domain.
		/// </summary>
		public  static System.Collections.Generic.Dictionary<int, string> AlertTone = new System.Collections.Generic.Dictionary<int, string>();
		public  static System.Collections.Generic.Dictionary<int, string> Avatar = new System.Collections.Generic.Dictionary<int, string>();
		public  static System.Collections.Generic.Dictionary<int, string> AuditMode = new System.Collections.Generic.Dictionary<int, string>();
		public  static System.Collections.Generic.Dictionary<int, string> CompetitionType = new System.Collections.Generic.Dictionary<int, string>();
		public  static System.Collections.Generic.Dictionary<int, string> ContentSort = new System.Collections.Generic.Dictionary<int, string>();
		public  static System.Collections.Generic.Dictionary<int, string> ContentType = new System.Collections.Generic.Dictionary<int, string>();
		public  static System.Collections.Generic.Dictionary<int, string> ContentTypeUI = new System.Collections.Generic.Dictionary<int, string>();
		public  static System.Collections.Generic.Dictionary<int, string> DaysOfWeek = new System.Collections.Generic.Dictionary<int, string>();
		/// <summary>
		/// Keyed by System.DayOfWeek, where Sunday is 0 and Saturday is 6. DaysOfWeek instead uses
		/// 1 for Monday through 7 for Sunday, so a key from one scheme gives the wrong day in the
		/// other.
		/// </summary>
		public  static System.Collections.Generic.Dictionary<System.DayOfWeek, string> DaysOfWeekShort = new System.Collections.Generic.Dictionary<System.DayOfWeek, string>();
		public  const string TargetGroups = @"Target Breaks";
		public  static System.Collections.Generic.Dictionary<int, string> FlashSystemTrayIcon = new System.Collections.Generic.Dictionary<int, string>();
		public  static System.Collections.Generic.Dictionary<int, string> Gender = new System.Collections.Generic.Dictionary<int, string>();
		public  static System.Collections.Generic.Dictionary<int, string> LiveUpdateTemplateType = new System.Collections.Generic.Dictionary<int, string>();
		public  static System.Collections.Generic.Dictionary<int, string> PasswordSecurityLevel = new System.Collections.Generic.Dictionary<int, string>();
		/// <summary>
		/// The four PatientNotes strings ending in '=' have the shape of key prefixes for key=value
		/// text, while demo and wizard carry no separator.
		/// </summary>
		public  const string PatientNotesDemo = @"demo";
		public  const string PatientNotesWizard = @"wizard";
		public  const string PatientNotesStatus = @"status=";
		public  const string PatientNotesExpiry = @"expiry=";
		public  const string PatientNotesUsers = @"users=";
		public  const string PatientNotesSetup = @"setup=";
		public  static System.Collections.Generic.Dictionary<int, string> ReminderClass = new System.Collections.Generic.Dictionary<int, string>();
		public  static System.Collections.Generic.Dictionary<int, string> StatisticsReportingPeriod = new System.Collections.Generic.Dictionary<int, string>();
		public  static System.Collections.Generic.Dictionary<int, string> SubscriptionStatus = new System.Collections.Generic.Dictionary<int, string>();
		public  static System.Collections.Generic.Dictionary<int, string> SubscriptionStatusCompany = new System.Collections.Generic.Dictionary<int, string>();
		public  static System.Collections.Generic.Dictionary<int, string> SystemLogLevel = new System.Collections.Generic.Dictionary<int, string>();
		public  static System.Collections.Generic.Dictionary<int, string> TriggerAction = new System.Collections.Generic.Dictionary<int, string>();
        /// <summary>
        /// Unlike the dictionaries, this list keeps entries in insertion order and allows
        /// duplicates. Each entry starts with '@'.
        /// </summary>
        public static System.Collections.Generic.List<string> DomainsToBlock = new System.Collections.Generic.List<string>();
		
		/// <summary>
		/// Constants
		/// </summary>
		static Constants()
		{
			//Alert Tone
			AlertTone.Add(0, "Chimes");
			// Dictionary.Add throws ArgumentException on a repeated key. Thrown here, it surfaces
			// as a TypeInitializationException on first use of Constants and leaves the class
			// unusable for the rest of the application domain, so every key within a table must
			// stay unique.
			AlertTone.Add(1, "Ding");
			AlertTone.Add(2, "NewAlert");
			AlertTone.Add(3, "NewEmail");
			AlertTone.Add(4, "Notify");
			
			//Audit Mode
			AuditMode.Add(3, "EveryConfirm");
			// The audit modes are added from 3 down to 0, but the code is the key, not the
			// position: GetEnumerableValue("NoConfirm", AuditMode) gives 1.
			AuditMode.Add(2, "FirstConfirm");
			AuditMode.Add(1, "NoConfirm");
			AuditMode.Add(0, "None");
			
			//Competition Type
			CompetitionType.Add(0, "Content Completed");
			// Keys are added as 0, 2, 1, 3. None of the helpers sort by key, so any numeric
			// ordering a caller needs must be applied separately.
			CompetitionType.Add(2, "Percentage of Required Content Completed");
			CompetitionType.Add(1, "Sessions Completed");
			CompetitionType.Add(3, "Percentage of Required Session Completed");
			
			//Content Sort
			ContentSort.Add(1, "Stretches, then Advice");
			ContentSort.Add(2, "Advice, then Stretches");
			
			//Content Type
			ContentType.Add(1, "Animation");
			ContentType.Add(2, "Audio");
			// Each code from 0 to 8 appears once. ContentTypeUI below reuses the same codes with
			// its own labels.
			ContentType.Add(4, "Embedded");
			ContentType.Add(8, "Advice");
			ContentType.Add(6, "Form");
			ContentType.Add(5, "Image");
			ContentType.Add(7, "Multi");
			ContentType.Add(0, "Stretch");
			ContentType.Add(3, "Url");
			
			//Content Type UI
			ContentTypeUI.Add(1, "Animation");
			ContentTypeUI.Add(2, "Audio");
			// Codes 4 and 8 both map to "Text", so a lookup by name cannot tell them apart.
			// GetEnumerableValue("Text", ContentTypeUI) returns whichever of 4 or 8 the
			// enumeration reaches first, and the flattened list shows "Text" twice.
			ContentTypeUI.Add(4, "Text");
			ContentTypeUI.Add(8, "Text");
			ContentTypeUI.Add(6, "Form");
			ContentTypeUI.Add(5, "Image");
			ContentTypeUI.Add(7, "Multiple");
			ContentTypeUI.Add(0, "Stretch");
			ContentTypeUI.Add(3, "HTML");
			
			//Days of Week
			DaysOfWeek.Add(1, "Monday");
			// Numbering runs from 1 for Monday to 7 for Sunday, with no 0. A cast from
			// System.DayOfWeek matches only Monday to Saturday; Sunday would be 0 and find
			// nothing.
			DaysOfWeek.Add(2, "Tuesday");
			DaysOfWeek.Add(3, "Wednesday");
			DaysOfWeek.Add(4, "Thursday");
			DaysOfWeek.Add(5, "Friday");
			DaysOfWeek.Add(6, "Saturday");
			DaysOfWeek.Add(7, "Sunday");
			
			//Days of Week Short
			DaysOfWeekShort.Add(DayOfWeek.Monday, "Mon");
			DaysOfWeekShort.Add(DayOfWeek.Tuesday, "Tue");
			DaysOfWeekShort.Add(DayOfWeek.Wednesday, "Wed");
			DaysOfWeekShort.Add(DayOfWeek.Thursday, "Thu");
			DaysOfWeekShort.Add(DayOfWeek.Friday, "Fri");
			DaysOfWeekShort.Add(DayOfWeek.Saturday, "Sat");
			DaysOfWeekShort.Add(DayOfWeek.Sunday, "Sun");
			
			//Flash System Tray
			FlashSystemTrayIcon.Add(0, "Never");
			FlashSystemTrayIcon.Add(1, "For 10 Seconds");
			FlashSystemTrayIcon.Add(2, "Continually");
			
			//Gender
			Gender.Add(2, "Female");
			// Unspecified is 0, which is also what GetEnumerableValue returns when no name
			// matches, so an unknown gender name resolves to Unspecified.
			Gender.Add(1, "Male");
			Gender.Add(0, "Unspecified");
			
			//Live Update Template Type
			LiveUpdateTemplateType.Add(0, "New User");
			// Every code from 0 to 62 appears exactly once, but the codes are added out of numeric
			// order (22 and 23 sit beside 10 and 11; 49 to 51 come before 24). Check the whole
			// block before adding a code to avoid a duplicate key.
			LiveUpdateTemplateType.Add(1, "Retail User Created");
			LiveUpdateTemplateType.Add(2, "Affiliate User Created");
			LiveUpdateTemplateType.Add(3, "System User Created");
			LiveUpdateTemplateType.Add(4, "User PayPal Failed");
			LiveUpdateTemplateType.Add(5, "System PayPal Failed");
			LiveUpdateTemplateType.Add(6, "Purchase Receipt");
			LiveUpdateTemplateType.Add(9, "System Retail Upgrade Failed");
			LiveUpdateTemplateType.Add(8, "System User Upgraded");
			LiveUpdateTemplateType.Add(7, "Affiliate User Upgraded");
			LiveUpdateTemplateType.Add(10, "Demo Purchase Reminder, 7 Days");
			LiveUpdateTemplateType.Add(11, "Demo Purchase Reminder, 2 Days");
			LiveUpdateTemplateType.Add(22, "System Demo Purchase Reminder, 7 Days");
			LiveUpdateTemplateType.Add(23, "System Demo Purchase Reminder, 2 Days");
			LiveUpdateTemplateType.Add(12, "Demo Expired");
			LiveUpdateTemplateType.Add(13, "ProHealth Upsell Reminder, 14 Days");
			LiveUpdateTemplateType.Add(14, "ProHealth Upsell Reminder, 60 Days");
			LiveUpdateTemplateType.Add(15, "Personal Re-Subscribe Reminder, 30 Days");
			LiveUpdateTemplateType.Add(16, "Personal Re-Subscribe Reminder, 2 Days");
			LiveUpdateTemplateType.Add(17, "Personal Expiry");
			LiveUpdateTemplateType.Add(18, "System Demo Expired");
			LiveUpdateTemplateType.Add(19, "System ProHealth Expired");
			LiveUpdateTemplateType.Add(20, "Affiliate Demo Expired");
			LiveUpdateTemplateType.Add(21, "Affiliate ProHealth Expired");
			LiveUpdateTemplateType.Add(49, "Retail User Activated");
			LiveUpdateTemplateType.Add(50, "System User Activated");
			LiveUpdateTemplateType.Add(51, "Affiliate User Activated");
			LiveUpdateTemplateType.Add(24, "Company Welcome");
			LiveUpdateTemplateType.Add(25, "Company System User Created");
			LiveUpdateTemplateType.Add(26, "Company Affiliate User Created");
			LiveUpdateTemplateType.Add(37, "Company Paypal Failed");
			LiveUpdateTemplateType.Add(38, "Company System Paypal Failed");
			LiveUpdateTemplateType.Add(32, "Company Payment");
			LiveUpdateTemplateType.Add(33, "Company System Payment");
			LiveUpdateTemplateType.Add(34, "Company Affiliate Payment");
			LiveUpdateTemplateType.Add(35, "Company Invoice");
			LiveUpdateTemplateType.Add(36, "Company System Invoice");
			LiveUpdateTemplateType.Add(45, "Company Account Change");
			LiveUpdateTemplateType.Add(46, "Company Account Change Confirmation");
			LiveUpdateTemplateType.Add(47, "Company Support Query");
			LiveUpdateTemplateType.Add(48, "Company Support Query Confirmation");
			LiveUpdateTemplateType.Add(52, "Company User Number Changes");
			LiveUpdateTemplateType.Add(55, "Retail Existing User Activated");
			LiveUpdateTemplateType.Add(56, "System Existing User Activated");
			LiveUpdateTemplateType.Add(57, "Affiliate Existing User Activated");
			LiveUpdateTemplateType.Add(58, "Company Activated");
			LiveUpdateTemplateType.Add(59, "Company System Activated");
			LiveUpdateTemplateType.Add(60, "Company Affiliate Activated");
			LiveUpdateTemplateType.Add(27, "Company Demo Expired");
			LiveUpdateTemplateType.Add(28, "Company System Demo Expired");
			LiveUpdateTemplateType.Add(29, "Company Affiliate Demo Expired");
			LiveUpdateTemplateType.Add(30, "Company Demo Reminder One");
			LiveUpdateTemplateType.Add(31, "Company Demo Reminder Two");
			LiveUpdateTemplateType.Add(39, "Company Renewal Reminder One");
			LiveUpdateTemplateType.Add(40, "Company Renewal Reminder Two");
			LiveUpdateTemplateType.Add(41, "Company Subscription Expiry");
			LiveUpdateTemplateType.Add(42, "Company System Subscription Expiry");
			LiveUpdateTemplateType.Add(43, "Company Affiliate Subscription Expiry");
			LiveUpdateTemplateType.Add(53, "Company Payment Pending Expired");
			LiveUpdateTemplateType.Add(54, "Company System Payment Pending Expired");
			LiveUpdateTemplateType.Add(44, "Company Excess Users");
			LiveUpdateTemplateType.Add(61, "Company Signup Rich");
			LiveUpdateTemplateType.Add(62, "Company Signup Web");
			
			//Password Security Level
			PasswordSecurityLevel.Add(0, "Normal");
			PasswordSecurityLevel.Add(1, "Strong");
			PasswordSecurityLevel.Add(2, "Strong (Length)");
			PasswordSecurityLevel.Add(3, "String (Expiry)");
			
			//Reminder Class
			ReminderClass.Add(1, "Fun");
			ReminderClass.Add(0, "Normal");
			
			//Statistics Reporting Period
			StatisticsReportingPeriod.Add(0, "Daily");
			StatisticsReportingPeriod.Add(1, "Weekly");
			StatisticsReportingPeriod.Add(2, "Monthly");
			
			//Subscription Status
			SubscriptionStatus.Add(0, "Corporate");
			// Codes 0 to 7 each appear once, and they are added out of order; the key is what
			// identifies the status.
			SubscriptionStatus.Add(1, "Corporate (Pro)");
			SubscriptionStatus.Add(6, "Disabled");
			SubscriptionStatus.Add(7, "Manager");
			SubscriptionStatus.Add(3, "Retail (Personal)");
			SubscriptionStatus.Add(2, "Retail (Demo)");
			SubscriptionStatus.Add(5, "Retail (Expired)");
			SubscriptionStatus.Add(4, "Retail (Pro)");
			
			//Subscription Status
			SubscriptionStatusCompany.Add(1, "Trial");
			// Company status codes start at 1. No entry uses 0, so a 0 from GetEnumerableValue on
			// this table can only mean no name matched.
			SubscriptionStatusCompany.Add(2, "Active");
			SubscriptionStatusCompany.Add(3, "Renewal Pending");
			SubscriptionStatusCompany.Add(4, "Payment Pending");
			SubscriptionStatusCompany.Add(5, "Expired");
			
			//System Log Level
			SystemLogLevel.Add(2, "None");
			// None is 2 rather than 0, and 0 is Normal. A failed name lookup therefore yields
			// Normal.
			SystemLogLevel.Add(0, "Normal");
			SystemLogLevel.Add(1, "Verbose");
			
			//Trigger Action
			TriggerAction.Add(1, "KeyLimit");
			// Codes run from 1 to 5 with no 0, so a 0 returned by GetEnumerableValue here always
			// means the name was not found.
			TriggerAction.Add(4, "MouseAndKeyLimit");
			TriggerAction.Add(2, "MouseLimit");
			TriggerAction.Add(3, "MouseOrKeyLimit");
			TriggerAction.Add(5, "TimeWithoutBreak");
			
			//Signup domains to be blocked
            DomainsToBlock.Add("@aol.com");
            DomainsToBlock.Add("@blitzpost.org");
            DomainsToBlock.Add("@contactoffice.");
            DomainsToBlock.Add("@excite.com");
            DomainsToBlock.Add("@yahoo.");
            DomainsToBlock.Add("@gmail.com");
            DomainsToBlock.Add("@inbox.com");
            DomainsToBlock.Add("@hotmail.com");
            DomainsToBlock.Add("@msn.com");
            DomainsToBlock.Add("@mail.com");
            DomainsToBlock.Add("@email.com");
            DomainsToBlock.Add("@usa.com");
            DomainsToBlock.Add("@consultant.com");
            DomainsToBlock.Add("@myself.com");
            DomainsToBlock.Add("@london.com");
            DomainsToBlock.Add("@europe.com");
            DomainsToBlock.Add("@post.com");
            DomainsToBlock.Add("@dr.com");
            DomainsToBlock.Add("@doctor.com");
            DomainsToBlock.Add("@lawyer.com");
            DomainsToBlock.Add("@engineer.com");
            DomainsToBlock.Add("@techie.com");
            DomainsToBlock.Add("@linuxmail.com");
            DomainsToBlock.Add("@iname.com");
            DomainsToBlock.Add("@cheerful.com");
            DomainsToBlock.Add("@contractor.net");
            DomainsToBlock.Add("@accountant.com");
            DomainsToBlock.Add("@asia.com");
            DomainsToBlock.Add("@writeme.com");
            DomainsToBlock.Add("@uymail.com");
            DomainsToBlock.Add("@lycos.com");
            DomainsToBlock.Add("@mail2world.com");
            DomainsToBlock.Add("@facebook.com");
            DomainsToBlock.Add("@bigpond.com.au");
            DomainsToBlock.Add("@optusnet.com.au");
            DomainsToBlock.Add("@optus-net.com.au");
            DomainsToBlock.Add("@gmx.de");
            DomainsToBlock.Add("@web.de");
            DomainsToBlock.Add("@mail.az");
            DomainsToBlock.Add("@online.ua");
            
        }

		#region GetEnumerableValue
		/// <summary>
		/// GetEnumerableValue
		/// </summary>
		public static int GetEnumerableValue(string value, System.Collections.Generic.Dictionary<int, string> collection)
		{
			// Starts at 0, which is also the result when no entry matches. A miss therefore looks
			// the same as a name whose key is 0, such as "None" in AuditMode.
			int returnValue = 0;
			// Search by value for the key.
			foreach (int index in collection.Keys)
			{
				// String == is an ordinal, case-sensitive comparison, so "noconfirm" does not find
				// "NoConfirm". The scan is linear over all keys and stops at the first match.
				if (collection[index] == value)
				{
					returnValue = index;
					break;
				}
			}
			return returnValue;
		}
		#endregion
		#region GetDelimitedEnumerable
		/// <summary>
		/// GetDelimitedEnumerable
		/// </summary>
		public static string GetDelimitedEnumerable(System.Collections.Generic.Dictionary<int, string> collection)
		{
			// Joins only the names, separated by '|', in the dictionary's enumeration order rather
			// than sorted by key; an empty table gives an empty string. For
			// StatisticsReportingPeriod the result is Daily, Weekly and Monthly joined by two
			// pipes.
			System.Text.StringBuilder delimitedValues = new System.Text.StringBuilder();
			foreach (string value in collection.Values)
			{
				// The first value is appended bare, and each later one gets a leading '|'. A name
				// that itself contains '|' cannot be split back out of the result.
				if (delimitedValues.Length == 0)
				{
					delimitedValues.Append(value);
				}
				else
				{
					delimitedValues.Append("|");
					delimitedValues.Append(value);
				}
			}
			return delimitedValues.ToString();
		}
		#endregion
		#region GetDelimitedEnumerableWithValue
		/// <summary>
		/// GetDelimitedEnumerableWithValue
		/// </summary>
		public static string GetDelimitedEnumerableWithValue(System.Collections.Generic.Dictionary<int, string> collection)
		{
			// Writes key#name pairs separated by '|'. For example, Gender code 1 becomes "1#Male".
			// An empty table gives an empty string.
			System.Text.StringBuilder delimitedValues = new System.Text.StringBuilder();
			foreach (int key in collection.Keys)
			{
				// A separator goes before every pair except the first. Each pair begins with its
				// key's digits, so after the first pass the builder is never empty.
				if (delimitedValues.Length > 0)
				{
					delimitedValues.Append("|");
				}
				delimitedValues.Append(key);
				delimitedValues.Append("#");
				delimitedValues.Append(collection[key]);
			}
			return delimitedValues.ToString();
		}
		#endregion
	}
}
