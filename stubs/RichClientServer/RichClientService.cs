// Stand-in for the BeltaZa web service: the operations RichClientRef.RichClient calls, worked out
// from the client's calls (Services.cs, Program.cs, ChangePassword.cs, DataAccess.cs) over the
// accounts of accounts.json. Parameter names are the proxy's: SoapCore binds by name.
//
// The client sends the username and the passwords encrypted with the shared key; e-mail, names
// and surname plainly. CreatePatient and CreatePatientActiveDirectory answer the new account's id,
// or one of: 0 unknown error (NewUser_UnknownError), -1 account exists (NewUser_UsernameExists),
// -2/-3/-4 password fails the division's Basic/Medium/High rules (NewUser_BasicPasswordFail/
// StrongPasswordFail/ObrovoPasswordFail), -5 no such division (NewUser_DomainInvalid[ActiveDirectory]),
// -6 e-mail not of the division's domain (NewUser_EmailDomainInvalid[ActiveDirectory]).

using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Microsoft.AspNetCore.Http;
using Ref = BeltaZa.Client.RichClient.RichClientRef;
using Enums = BeltaZa.Framework.Universal.Enums.Enums;
using Encryption = BeltaZa.Framework.Universal.Encryption.Encryption;

namespace BeltaZa.Stubs.RichClientServer
{
    [ServiceContract(Namespace = "http://webservices.beltaza.com/")]
    public class RichClientService
    {
        private const string Key = "ENCRYPTION_KEY_PLACEHOLDER";

        private readonly Store store;
        private readonly IHttpContextAccessor http;
        private readonly object sync = new object();
        private readonly Random random = new Random();

        public RichClientService(Store store, IHttpContextAccessor http)
        {
            this.store = store;
            this.http = http;
        }

        #region .-- Login and password --.

        [OperationContract]
        public Ref.LoginResultWrapper LoginWithVersion(string username, string password, string version, bool isActiveDirectory)
        {
            lock (sync)
            {
                var result = new Ref.LoginResultWrapper { Result = (int)Login(username, password, version, isActiveDirectory) };
                if (result.Result != (int)Enums.LoginResult.InvalidUser && result.Result != (int)Enums.LoginResult.InvalidPassword)
                    result.Disclaimer = store.Disclaimer;
                return result;
            }
        }

        private Enums.LoginResult Login(string username, string password, string version, bool isActiveDirectory)
        {
            if (store.MinimumClientVersion != null && (!Version.TryParse(version, out var given) || given < Version.Parse(store.MinimumClientVersion)))
                return Enums.LoginResult.InvalidVersion;

            // A directory login names the account by the directory user and SSID it was created with.
            var name = Decrypt(username);
            var account = isActiveDirectory
                ? store.Accounts.FirstOrDefault(a => a.UserSSID != null && a.UserSSID == name)
                : FindByUsername(name);
            if (account == null)
                return Enums.LoginResult.InvalidUser;
            if (account.Password != Decrypt(password))
                return Enums.LoginResult.InvalidPassword;
            if (account.SubscriptionStatus == nameof(Enums.SubscriptionStatus.Disabled))
                return Enums.LoginResult.SubscriptionDisabled;
            if (TrialExpired(account))
                return Enums.LoginResult.TrialExpired;
            if (account.MustChangePassword)
                return Enums.LoginResult.MustChangePassword;
            return Enums.LoginResult.LoginSuccess;
        }

        [OperationContract]
        public int ChangePassword(string username, string password, string newPassword)
        {
            lock (sync)
            {
                var account = FindByUsername(Decrypt(username));
                if (account == null)
                    return (int)Enums.PasswordChangeResult.UserNotFound;
                if (account.Password != Decrypt(password))
                    return (int)Enums.PasswordChangeResult.OldPasswordIncorrect;

                var plain = Decrypt(newPassword);
                switch (PasswordLevel(store.FindDivision(account.Division)))
                {
                    case "High":
                        if (!PasswordMeets(plain, 8, true))
                            return (int)Enums.PasswordChangeResult.HighComplexityRequired;
                        break;
                    case "Medium":
                        if (!PasswordMeets(plain, 6, true))
                            return (int)Enums.PasswordChangeResult.MediumComplexityRequired;
                        break;
                    default:
                        if (!PasswordMeets(plain, 2, false))
                            return (int)Enums.PasswordChangeResult.PasswordTooShort;
                        break;
                }

                account.Password = plain;
                account.MustChangePassword = false;
                return (int)Enums.PasswordChangeResult.Success;
            }
        }

        [OperationContract]
        public int ResetPassword(string email, string surname)
        {
            lock (sync)
            {
                if (string.IsNullOrWhiteSpace(surname))
                    return (int)Enums.PasswordResetResult.SurnameInvalid;
                if (string.IsNullOrWhiteSpace(email) || EmailDomain(email) == null)
                    return (int)Enums.PasswordResetResult.EmailInvalid;

                var account = store.Accounts.FirstOrDefault(a =>
                    string.Equals(a.Email, email.Trim(), StringComparison.OrdinalIgnoreCase) &&
                    string.Equals(a.FamilyName, surname.Trim(), StringComparison.OrdinalIgnoreCase));
                if (account == null)
                    return (int)Enums.PasswordResetResult.UserNotFound;
                if (account.UserSSID != null)
                    return (int)Enums.PasswordResetResult.UserSSO;

                // The real service e-mails the new password; the stand-in writes it to its console.
                const string chars = "abcdefghjkmnpqrstuvwxyz23456789";
                account.Password = new string(Enumerable.Range(0, 10).Select(i => chars[random.Next(chars.Length)]).ToArray());
                Console.WriteLine("ResetPassword: new password for " + account.Email + ": " + account.Password);
                return (int)Enums.PasswordResetResult.Success;
            }
        }

        #endregion .-- Login and password --.

        #region .-- New accounts --.

        [OperationContract]
        public string[] CreatePatientDivisionsAllowedExtended(string email, bool extended)
        {
            lock (sync)
            {
                var domain = EmailDomain(email);
                return DivisionList(store.Divisions.Where(d => domain != null && string.Equals(d.EmailDomain, domain, StringComparison.OrdinalIgnoreCase)), extended);
            }
        }

        [OperationContract]
        public string[] CreatePatientDivisionsAllowedActiveDirectory(string directoryDomain)
        {
            lock (sync)
            {
                return DivisionList(store.Divisions.Where(d => !string.IsNullOrEmpty(directoryDomain) && string.Equals(d.DirectoryDomain, directoryDomain, StringComparison.OrdinalIgnoreCase)), true);
            }
        }

        [OperationContract]
        public int CreatePatient(int parent, string givenName, string familyName, string gender, string email, string password)
        {
            lock (sync)
            {
                return Create(parent, givenName, familyName, gender, email, password, null);
            }
        }

        [OperationContract]
        public int CreatePatientActiveDirectory(int parent, string givenName, string familyName, string gender, string email, string password, string userSSID)
        {
            lock (sync)
            {
                if (string.IsNullOrEmpty(userSSID))
                    return 0;
                return Create(parent, givenName, familyName, gender, email, password, userSSID);
            }
        }

        private int Create(int parent, string givenName, string familyName, string gender, string email, string password, string userSSID)
        {
            if (string.IsNullOrWhiteSpace(givenName) || string.IsNullOrWhiteSpace(familyName) || string.IsNullOrWhiteSpace(email))
                return 0;

            var division = store.FindDivision(parent);
            if (division == null)
                return -5;
            if (!string.Equals(store.Inherited(division, d => d.EmailDomain), EmailDomain(email), StringComparison.OrdinalIgnoreCase))
                return -6;
            if (FindByUsername(email.Trim()) != null || store.Accounts.Any(a => string.Equals(a.Email, email.Trim(), StringComparison.OrdinalIgnoreCase))
                || (userSSID != null && store.Accounts.Any(a => a.UserSSID == userSSID)))
                return -1;

            var plain = Decrypt(password);
            if (plain == null)
                return 0;
            switch (PasswordLevel(division))
            {
                case "High":
                    if (!PasswordMeets(plain, 8, true))
                        return -4;
                    break;
                case "Medium":
                    if (!PasswordMeets(plain, 6, true))
                        return -3;
                    break;
                default:
                    if (!PasswordMeets(plain, 2, false))
                        return -2;
                    break;
            }

            var account = new Account
            {
                Id = store.Accounts.Max(a => a.Id) + 1,
                Username = email.Trim(),
                Password = plain,
                Email = email.Trim(),
                GivenName = givenName.Trim(),
                FamilyName = familyName.Trim(),
                Gender = gender,
                Division = division.Id,
                SubscriptionStatus = nameof(Enums.SubscriptionStatus.Corporate),
                UserSSID = userSSID,
                Profile = store.Profiles.Keys.First()
            };
            store.Accounts.Add(account);
            return account.Id;
        }

        private string[] DivisionList(IEnumerable<Division> matched, bool extended)
        {
            var list = new List<Division>();
            foreach (var division in matched)
            {
                list.Add(division);
                if (extended)
                    list.AddRange(store.Descendants(division));
            }
            return list.Distinct().Select(d => d.Id + "|" + store.Level(d) + "|" + d.Name).ToArray();
        }

        #endregion .-- New accounts --.

        #region .-- Profile, messages, usage --.

        [OperationContract]
        public Ref.ProfileClientWrapper Load(string username, string password, string url)
        {
            lock (sync)
            {
                var account = Authenticate(username, password);
                var profile = store.Profiles[account.Profile];

                return new Ref.ProfileClientWrapper
                {
                    PatientId = account.Id,
                    GivenName = account.GivenName,
                    FamilyName = account.FamilyName,
                    Gender = account.Gender,
                    Email = account.Email,
                    DateOfBirth = account.DateOfBirth,
                    UserName = account.Username,
                    SubscriptionStatus = (Ref.SubscriptionStatus)Enum.Parse(typeof(Ref.SubscriptionStatus), account.SubscriptionStatus),
                    SubscriptionStatusExpiryDate = TrialExpiry(account) ?? DateTime.Today.AddYears(1),
                    LoginCapacity = Ref.LoginCapacity.Patient,
                    LoggedInRichClient = true,
                    Triggers = profile.Triggers.ToArray(),
                    Schedule = Schedule(profile.Schedule),
                    ScheduleMiniBreak = Schedule(profile.ScheduleMiniBreak),
                    // DataAccess looks the names up in lower case.
                    Preferences = profile.Preferences.Keys.Select(k => k.ToLowerInvariant()).ToArray(),
                    PreferencesValues = profile.Preferences.Values.Select(Absolute).ToArray(),
                    Permissions = profile.Permissions.Keys.Select(k => k.ToLowerInvariant()).ToArray(),
                    PermissionsValues = profile.Permissions.Values.ToArray(),
                    Reminders = profile.Reminders.Select(r => new Ref.ReminderWrapper
                    {
                        Id = r.Id,
                        Fun = r.Fun,
                        ReminderType = (int)Enum.Parse(typeof(Enums.ReminderAction), r.ReminderType),
                        UrgencyLevel = r.UrgencyLevel,
                        Text = r.Text
                    }).ToArray(),
                    LiveUpdates = Messages(account, null),
                    ComputerUsage = account.ComputerUsage.ToArray()
                };
            }
        }

        [OperationContract]
        public Ref.ProfileClientWrapper LoadNewMessages(string username, string password, Ref.LiveUpdateWrapper[] messages)
        {
            lock (sync)
            {
                var account = Authenticate(username, password);
                return new Ref.ProfileClientWrapper { PatientId = account.Id, LiveUpdates = Messages(account, messages) };
            }
        }

        [OperationContract]
        public int SaveComputerUsage(string username, string password, Ref.ComputerUsageWrapper usage)
        {
            lock (sync)
            {
                var name = Decrypt(username);
                var account = name == null ? null : FindByUsername(name);
                if (account == null || account.Password != Decrypt(password) || usage == null)
                    return 0;

                // A record the client already holds an id for is replaced; any other one is new.
                var index = account.ComputerUsage.FindIndex(u => usage.Id > 0 && u.Id == usage.Id);
                if (index < 0)
                    usage.Id = store.Accounts.SelectMany(a => a.ComputerUsage).Select(u => u.Id).DefaultIfEmpty(0).Max() + 1;
                usage.PatientId = account.Id;
                usage.IsNew = false;
                usage.IsUpdate = false;
                if (index < 0)
                    account.ComputerUsage.Add(usage);
                else
                    account.ComputerUsage[index] = usage;
                return usage.Id;
            }
        }

        private Ref.LiveUpdateWrapper[] Messages(Account account, Ref.LiveUpdateWrapper[] held)
        {
            var heldIds = new HashSet<int>((held ?? new Ref.LiveUpdateWrapper[0]).Select(m => m.ID));
            return store.Profiles[account.Profile].Messages
                .Where(m => store.Started.AddMinutes(m.MinutesAfterStart) <= DateTime.Now && !heldIds.Contains(m.Id))
                .Select(m => new Ref.LiveUpdateWrapper
                {
                    ID = m.Id,
                    IsNew = true,
                    IsUnread = true,
                    Received = true,
                    ToID = account.Id,
                    ToName = account.GivenName + " " + account.FamilyName,
                    ToIDType = Ref.MessageRecipientType.Patient,
                    FromName = m.FromName,
                    FromIDType = Ref.MessageRecipientType.Provider,
                    Title = m.Title,
                    Body = m.Body,
                    BodyConcise = m.BodyConcise,
                    Priority = m.Priority,
                    AuditMode = Ref.AuditMode.None,
                    DateCreated = store.Started.AddMinutes(m.MinutesAfterStart),
                    DateCreatedUI = store.Started.AddMinutes(m.MinutesAfterStart).ToString("dd MMM yyyy HH:mm"),
                    Attachments = new Ref.LiveUpdateAttachmentWrapper[0]
                }).ToArray();
        }

        private Ref.ScheduleWrapper[] Schedule(List<ScheduleEntry> entries)
        {
            var list = new List<Ref.ScheduleWrapper>();
            foreach (var entry in entries)
            {
                var time = entry.Time.StartsWith("+")
                    ? store.Started.AddMinutes(int.Parse(entry.Time.Substring(1)))
                    : DateTime.ParseExact(entry.Time, "HH:mm", null);
                var days = entry.Day == "Every"
                    ? (Ref.DayOfWeek[])Enum.GetValues(typeof(Ref.DayOfWeek))
                    : new[] { (Ref.DayOfWeek)Enum.Parse(typeof(Ref.DayOfWeek), entry.Day) };
                foreach (var day in days)
                    list.Add(new Ref.ScheduleWrapper { RandomId = list.Count + 1, Day = day, Time = new DateTime(2000, 1, 1, time.Hour, time.Minute, 0) });
            }
            return list.ToArray();
        }

        #endregion .-- Profile, messages, usage --.

        #region .-- Helpers --.

        /// <summary>The account the credentials name; anything else is a fault the client sees as a SoapException.</summary>
        private Account Authenticate(string username, string password)
        {
            var name = Decrypt(username);
            var account = name == null ? null : FindByUsername(name);
            if (account == null || account.Password != Decrypt(password))
                throw new FaultException("Invalid username or password");
            return account;
        }

        /// <summary>The account with this username, or with this directory identity (UserSSID) for a directory login.</summary>
        private Account FindByUsername(string name)
        {
            return name == null ? null : store.Accounts.FirstOrDefault(a => string.Equals(a.Username, name, StringComparison.OrdinalIgnoreCase) || a.UserSSID == name);
        }

        /// <summary>Null for text that is not a value encrypted with the shared key.</summary>
        private static string Decrypt(string cipherText)
        {
            if (string.IsNullOrEmpty(cipherText))
                return null;
            try
            {
                return Encryption.Decrypt(cipherText, Key);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private DateTime? TrialExpiry(Account account)
        {
            if (account.SubscriptionStatus != nameof(Enums.SubscriptionStatus.RetailDemo))
                return null;
            return (account.SubscriptionStart ?? DateTime.Today).Date.AddDays(store.TrialDays);
        }

        private bool TrialExpired(Account account)
        {
            return account.SubscriptionStatus == nameof(Enums.SubscriptionStatus.RetailExpired)
                || (TrialExpiry(account) is DateTime expiry && DateTime.Today > expiry);
        }

        private string PasswordLevel(Division division)
        {
            return division == null ? null : store.Inherited(division, d => d.PasswordLevel);
        }

        /// <summary>Long enough, and where variety is asked, at least two kinds of character (letters, digits, others).</summary>
        private static bool PasswordMeets(string password, int length, bool variety)
        {
            if (password == null || password.Length < length)
                return false;
            var kinds = (password.Any(char.IsLetter) ? 1 : 0) + (password.Any(char.IsDigit) ? 1 : 0) + (password.Any(c => !char.IsLetterOrDigit(c)) ? 1 : 0);
            return !variety || kinds >= 2;
        }

        private static string EmailDomain(string email)
        {
            var at = email == null ? -1 : email.Trim().LastIndexOf('@');
            return at > 0 && at < email.Trim().Length - 1 ? email.Trim().Substring(at + 1) : null;
        }

        /// <summary>"~/..." becomes an address on this server.</summary>
        private string Absolute(string value)
        {
            if (value == null || !value.StartsWith("~/"))
                return value;
            var request = http.HttpContext.Request;
            return request.Scheme + "://" + request.Host + request.PathBase + value.Substring(1);
        }

        #endregion .-- Helpers --.
    }
}
