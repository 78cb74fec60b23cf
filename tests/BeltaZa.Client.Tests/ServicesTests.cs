/*
 * Exercises the client's static Services calls (login, profile and message loading, usage saving,
 * password change and reset, account creation) against the local stub server. xUnit builds a new
 * instance for each test, so EnsureStarted runs before each one. Credentials go in through E,
 * encrypted with Key, and results are read back from the static GlobalVariables and DataAccess
 * that Services fills, so all tests share that state. Asynchronous loads are started on UiThread
 * and awaited through the Services completion events, and their handlers are removed in finally
 * blocks.
 */
using System;
using System.Configuration;
using System.Linq;
using BeltaZa.Client.RichClient;
using BeltaZa.Client.RichClient.Reminder;
using BeltaZa.Client.RichClient.RichClientRef;
using BeltaZa.Framework.Universal.Enums;
using Xunit;
using Encryption = BeltaZa.Framework.Universal.Encryption.Encryption;

namespace BeltaZa.Client.Tests
{
    /// <summary>
    /// The client's web service calls (Services) against the stub server and its accounts.json.
    /// These tests change the accounts changer and reset and create new.user@example.com and
    /// directory.user@example.com.
    /// </summary>
    public class ServicesTests
    {
        /// <summary>
        /// Encrypts the test credentials and decrypts what Login stores in GlobalVariables; the
        /// round-trip asserts only hold if the stored values were encrypted under this same key.
        /// </summary>
        private const string Key = "ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// Starts the server on the first test and, every time, points the client's service URL
        /// back at it, which undoes a test that pointed it elsewhere.
        /// </summary>
        public ServicesTests()
        {
            StubServer.EnsureStarted();
        }

        /// <summary>
        /// Tests hand credentials to Services in encrypted form through this helper.
        /// </summary>
        private static string E(string text)
        {
            return Encryption.Encrypt(text, Key);
        }

        [Fact]
        public void Login_GoodCredentials_SucceedsAndKeepsCredentialsAndDisclaimer()
        {
            // Cleared first so that the Contains check below shows this Login filled the
            // disclaimer, not an earlier test.
            DataAccess.Disclaimer = string.Empty;

            // The last argument is false for a password login; DirectoryLogin_OfACreatedAccount
            // passes true.
            Assert.Equal(Enums.LoginResult.LoginSuccess, Services.Login(E("demo"), E("demo123"), false));
            // Login keeps the credentials in encrypted form, so decrypting them must give back the
            // plain text that was sent.
            Assert.Equal("demo", Encryption.Decrypt(GlobalVariables.UserName, Key));
            Assert.Equal("demo123", Encryption.Decrypt(GlobalVariables.Password, Key));
            Assert.Contains("medical advice", DataAccess.Disclaimer);
        }

        [Fact]
        public void Login_WrongPassword_IsRefused()
        {
            Assert.Equal(Enums.LoginResult.InvalidPassword, Services.Login(E("demo"), E("wrong"), false));
        }

        [Fact]
        public void Login_TrialOver_IsTrialExpired()
        {
            Assert.Equal(Enums.LoginResult.TrialExpired, Services.Login(E("expired"), E("expired123"), false));
        }

        [Fact]
        public void Login_ServerDown_IsWebserviceConnectionIssue()
        {
            // The client's generated Settings class is reached by reflection, through its static
            // Default instance, to change the service URL.
            var settings = (ApplicationSettingsBase)typeof(Services).Assembly
                .GetType("BeltaZa.Client.RichClient.Properties.Settings").GetProperty("Default").GetValue(null, null);
            // Port 1 on loopback has no listener here, so the call cannot connect, and Login must
            // report WebserviceConnectionIssue rather than throw.
            settings["BeltaZa_Client_RichClient_RichClientRef_RichClient"] = "http://127.0.0.1:1/RichClient.asmx";
            try
            {
                Assert.Equal(Enums.LoginResult.WebserviceConnectionIssue, Services.Login(E("demo"), E("demo123"), false));
            }
            finally
            {
                // Puts the URL back on the stub server; started is already true, so nothing is
                // started again.
                StubServer.EnsureStarted();
            }
        }

        [Fact]
        public void RequestProxy_ForAnAddressTheProxyBypasses_IsTheDefault()
        {
            // The proxy globals are static and shared, so they are saved here and restored in
            // finally.
            string user = GlobalVariables.ProxyUsername, password = GlobalVariables.ProxyPassword;
            GlobalVariables.ProxyUsername = "proxyuser";
            GlobalVariables.ProxyPassword = E("proxy123");
            try
            {
                // No proxy is set here, so every address bypasses it, whatever its spelling.
                Assert.Same(System.Net.WebRequest.DefaultWebProxy, Proxy.RetrieveRequestProxy("http://LOCALHOST:8080"));
            }
            finally
            {
                GlobalVariables.ProxyUsername = user;
                GlobalVariables.ProxyPassword = password;
            }
        }

        [Fact]
        public void LoadAsync_FillsDataAccessWithTheProfile()
        {
            // Logs demo in before the load, the same order the client uses.
            Services.Login(E("demo"), E("demo123"), false);
            var loaded = false;
            // Kept in a variable so the same delegate can be taken off the static event in
            // finally.
            Services.LoadComplete handler = () => loaded = true;
            Services.LoadCompleteEvent += handler;
            try
            {
                // The load is started on the UI thread, and the completion event sets the flag
                // there. WaitFor's result is asserted, so a load that never completes fails the
                // test.
                UiThread.Run(() => Services.LoadAsync());
                Assert.True(UiThread.WaitFor(() => loaded));
            }
            finally
            {
                Services.LoadCompleteEvent -= handler;
            }

            // Each value comes from demo's profile in accounts.json: given name, a keyboard
            // threshold of 20, a KeyLimitReached trigger leading to a session, 14 schedule
            // entries, and one typing reminder for the session keys action.
            Assert.Equal("Dana", DataAccess.GivenName);
            Assert.Equal(20, DataAccess.KeyboardPresses__Threshold);
            Assert.Contains(DataAccess.Triggers, t => t.TriggerAction == TriggerAction.KeyLimitReached && t.TriggerResult == TriggerResult.Session);
            Assert.Equal(14, DataAccess.Schedule.Length);
            Assert.Contains("typing", DataAccess.RetrieveReminders(Enums.ReminderAction.Reminder_Session_Keys, 0).Single().Text);
            Assert.Equal(StubServer.Url.Replace("RichClient.asmx", "resources/audio/alert.wav"), DataAccess.ActivityNotification__ToneResource);
        }

        [Fact]
        public void LoadNewMessagesAsync_BringsOnlyMessagesNotHeld()
        {
            Services.Login(E("demo"), E("demo123"), false);
            ProfileClientWrapper received = null;
            Services.LoadNewMessagesComplete handler = w => received = w;
            Services.LoadNewMessagesCompleteEvent += handler;
            try
            {
                // An empty held list means the client holds nothing, so the server's messages come
                // back, message 101 among them.
                UiThread.Run(() => Services.LoadNewMessagesAsync(new LiveUpdateWrapper[0]));
                Assert.True(UiThread.WaitFor(() => received != null));
                var held = received.LiveUpdates;
                Assert.Contains(held, m => m.ID == 101);

                received = null;
                // Sending back exactly what arrived the first time leaves nothing new, so the
                // second answer must be empty.
                UiThread.Run(() => Services.LoadNewMessagesAsync(held));
                Assert.True(UiThread.WaitFor(() => received != null));
                Assert.Empty(received.LiveUpdates);
            }
            finally
            {
                Services.LoadNewMessagesCompleteEvent -= handler;
            }
        }

        [Fact]
        public void SaveComputerUsage_StoresTheRecordAndTakesItsId()
        {
            Services.Login(E("demo"), E("demo123"), false);
            var usage = new ComputerUsageWrapper { IsNew = true, KeyUsage = 120, MouseUsage = 3000, StartDate = DateTime.Today, EndDate = DateTime.Now, ComputerUsage = DateTime.Now };

            // Besides returning the stored id, the call writes that id into the wrapper and clears
            // IsNew, as the asserts check.
            var id = Services.SaveComputerUsage(usage);

            Assert.True(id > 0);
            Assert.Equal(id, usage.Id);
            Assert.False(usage.IsNew);
        }

        [Fact]
        public void ChangePassword_StoresTheNewPasswordAndUsesItFromThenOn()
        {
            // Uses the changer account, because the change is written to accounts.json; demo has
            // to keep demo123 for the other tests.
            Services.Login(E("changer"), E("changer123"), false);

            // The user name passed is the encrypted one that Login stored; the old and new
            // passwords also go in encrypted.
            Assert.Equal(Enums.PasswordChangeResult.Success, Services.ChangePassword(GlobalVariables.UserName, E("changer123"), E("changed99")));
            Assert.Equal("changed99", Encryption.Decrypt(GlobalVariables.Password, Key));
            // A fresh login with the new password shows that the server stored it, not only
            // GlobalVariables.
            Assert.Equal(Enums.LoginResult.LoginSuccess, Services.Login(E("changer"), E("changed99"), false));
        }

        [Fact]
        public void ChangePassword_Refused_KeepsThePasswordInUse()
        {
            Services.Login(E("demo"), E("demo123"), false);

            // demo's division asks only for 2 characters; a wrong old password is refused first.
            Assert.Equal(Enums.PasswordChangeResult.OldPasswordIncorrect, Services.ChangePassword(GlobalVariables.UserName, E("nope"), E("whatever1")));
            Assert.Equal(Enums.PasswordChangeResult.PasswordTooShort, Services.ChangePassword(GlobalVariables.UserName, E("demo123"), E("x")));
            // Neither refusal may change the password that Login stored in GlobalVariables.
            Assert.Equal("demo123", Encryption.Decrypt(GlobalVariables.Password, Key));
        }

        [Fact]
        public void ResetPassword_MatchesEmailAndSurname()
        {
            // A matching email alone is not enough: with the wrong surname the result is
            // UserNotFound.
            Assert.Equal(Enums.PasswordResetResult.UserNotFound, Services.ResetPassword("reset@example.com", "Someone"));
            Assert.Equal(Enums.PasswordResetResult.Success, Services.ResetPassword("reset@example.com", "Resetter"));
            // After the reset the old password is refused; the new one is written to the server's
            // console, which StubServer.Output collects.
            Assert.Equal(Enums.LoginResult.InvalidPassword, Services.Login(E("reset"), E("reset123"), false));
        }

        [Fact]
        public void CreatePatient_InAnAllowedDivision_GivesAnAccountThatLogsIn()
        {
            // Which divisions are offered depends on the email; this one must include Demo Company
            // Sales.
            var divisions = Services.CreatePatientDivisionsAllowed("new.user@example.com");
            Assert.Contains("2|2|Demo Company Sales", divisions);

            // The new account's user name is its email address, as the login below shows.
            var id = Services.CreatePatient(1, "Nora", "User", "F", "new.user@example.com", E("pw4321"));

            Assert.True(id > 0);
            Assert.Equal(Enums.LoginResult.LoginSuccess, Services.Login(E("new.user@example.com"), E("pw4321"), false));
            // A second account with the same email is refused, and -1 comes back instead of an id.
            Assert.Equal(-1, Services.CreatePatient(1, "Nora", "User", "F", "new.user@example.com", E("pw4321")));
        }

        [Fact]
        public void DirectoryLogin_OfACreatedAccount_CarriesTheLaterCalls()
        {
            // What SetupActiveDirectory sends: the domain SID as the password, the user SID as the login.
            const string domain = "S-1-5-21-1004336348-1177238915-682003330";
            // The user SID is formed by appending a suffix to the domain SID.
            const string user = domain + "-1107";
            Assert.Contains("1|1|BeltaZa Demo Company", Services.CreatePatientDivisionsAllowedActiveDirectory(domain));
            // The account is created with the encrypted domain SID as its password and the user
            // SID as the extra login argument.
            Assert.True(Services.CreatePatient(1, "Dirk", "Directory", "Male", "directory.user@example.com", E(domain), user) > 0);

            // true marks a directory login. The usage save that follows has to succeed with the
            // credentials this login kept.
            Assert.Equal(Enums.LoginResult.LoginSuccess, Services.Login(E(user), E(domain), true));
            Assert.True(Services.SaveComputerUsage(new ComputerUsageWrapper { IsNew = true, StartDate = DateTime.Today, EndDate = DateTime.Now, ComputerUsage = DateTime.Now }) > 0);
        }
    }
}
