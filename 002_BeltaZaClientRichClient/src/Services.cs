/*
 * Wraps calls to the RichClient web service for the desktop client. Each public method builds a
 * fresh service object through RetrieveWebService, applies proxy settings with Proxy.AssignProxy,
 * and then makes one call. Login and ChangePassword store credentials in GlobalVariables, and
 * LoadAsync, LoadNewMessagesAsync and SaveComputerUsage send those stored values, so Login has to
 * run before them. The two asynchronous loads report back through static events: their completion
 * handlers pass results to subscribers, and a failed request raises nothing. Integer results from
 * the service are cast to the shared enums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace BeltaZa.Client.RichClient
{
    public class Services
    {
        public delegate void LoadComplete();

        // ReSharper disable once InconsistentNaming
        private static LoadComplete _LoadComplete;

        /// <summary>
        /// The accessors combine handlers into the static field so that LoadAsync_Complete can test
        /// it for null and invoke it directly.
        /// </summary>
        public static event LoadComplete LoadCompleteEvent
        {
            add => _LoadComplete = (LoadComplete)Delegate.Combine(_LoadComplete, value);
            remove => _LoadComplete = (LoadComplete)Delegate.Remove(_LoadComplete, value);
        }

        /// <param name="wrapper"></param>
        public delegate void LoadNewMessagesComplete(RichClientRef.ProfileClientWrapper wrapper);

        // ReSharper disable once InconsistentNaming
        private static LoadNewMessagesComplete _LoadNewMessagesComplete;

        public static event LoadNewMessagesComplete LoadNewMessagesCompleteEvent
        {
            add => _LoadNewMessagesComplete = (LoadNewMessagesComplete)Delegate.Combine(_LoadNewMessagesComplete, value);
            remove => _LoadNewMessagesComplete = (LoadNewMessagesComplete)Delegate.Remove(_LoadNewMessagesComplete, value);
        }

        private static RichClientRef.RichClient RetrieveWebService()
        {
            // A new service object is built on each call, so event subscriptions made on it belong
            // to that one request only.
            var ws = new RichClientRef.RichClient { Url = Properties.Settings.Default.BeltaZa_Client_RichClient_RichClientRef_RichClient };

            // This setting is process-wide and stops the Expect: 100-continue handshake, so
            // request bodies are sent at once.
            System.Net.ServicePointManager.Expect100Continue = false;

            return ws;
        }

        /// <summary>
        /// Reset patient's password
        /// </summary>
        public static Framework.Universal.Enums.Enums.PasswordResetResult ResetPassword(string email, string surname)
        {
            var ws = RetrieveWebService();

            Proxy.AssignProxy(ws);

            var result = ws.ResetPassword(email, surname);

            // The integer is cast without a range check, so a code unknown to the enum passes
            // through as a bare number.
            return (Framework.Universal.Enums.Enums.PasswordResetResult)result;
        }

        /// <summary>
        /// Gets the list of divisions a user is allowed to create patients for.
        /// </summary>
        public static string[] CreatePatientDivisionsAllowed(string email)
        {
            var ws = RetrieveWebService();

            Proxy.AssignProxy(ws);

            return ws.CreatePatientDivisionsAllowedExtended(email, true);
        }

        /// <summary>
        /// Gets the list of divisions allowed for a directory domain
        /// </summary>
        public static string[] CreatePatientDivisionsAllowedActiveDirectory(string directoryDomain)
        {
            var ws = RetrieveWebService();

            Proxy.AssignProxy(ws);

            return ws.CreatePatientDivisionsAllowedActiveDirectory(directoryDomain);
        }

        /// <summary>
        /// Create a patient via directory
        /// </summary>
        /// <param name="parent">Division id</param>
        /// <param name="givenName">First Name</param>
        /// <param name="familyName">Last Name</param>
        /// <param name="gender">Gender</param>
        /// <param name="email">Email</param>
        /// <param name="password">Assigned password</param>
        /// <param name="userSSID">Directory username + SSID</param>
        public static int CreatePatient(int parent, string givenName, string familyName, string gender, string email, string password, string userSSID)
        {
            var ws = RetrieveWebService();

            Proxy.AssignProxy(ws);

            return ws.CreatePatientActiveDirectory(parent, givenName, familyName, gender, email, password, userSSID);
        }

        /// <summary>
        /// Create a patient via form
        /// </summary>
        /// <param name="parent">Division id</param>
        /// <param name="givenName">First Name</param>
        /// <param name="familyName">Last Name</param>
        /// <param name="gender">Gender</param>
        /// <param name="email">Email</param>
        /// <param name="password">Assigned password</param>
        public static int CreatePatient(int parent, string givenName, string familyName, string gender, string email, string password)
        {
            var ws = RetrieveWebService();

            Proxy.AssignProxy(ws);

            return ws.CreatePatient(parent, givenName, familyName, gender, email, password);
        }

        public static Framework.Universal.Enums.Enums.PasswordChangeResult ChangePassword(string username, string password, string newPassword)
        {
            var ws = RetrieveWebService();

            Proxy.AssignProxy(ws);

            var result = ws.ChangePassword(username, password, newPassword);

            // The stored password changes only on Success, so later calls use the new one. On any
            // other result the old password stays.
            if (result == (int)Framework.Universal.Enums.Enums.PasswordChangeResult.Success)
                GlobalVariables.Password = newPassword;

            return (Framework.Universal.Enums.Enums.PasswordChangeResult)result;
        }

        public static Framework.Universal.Enums.Enums.LoginResult Login(string username, string password, bool isActiveDirectory)
        {
            var ws = RetrieveWebService();

            Proxy.AssignProxy(ws);

            try
            {
                var version = Assembly.GetExecutingAssembly().GetName().Version;

                var resultWrapper = ws.LoginWithVersion(username, password, version.Major + "." + version.Minor + "." + version.Build, isActiveDirectory);

                var result = resultWrapper.Result;

                // The credentials are stored for any result the service returns, including
                // failures, because the result is not checked first.
                GlobalVariables.UserName = username;
                GlobalVariables.Password = password;

                Reminder.DataAccess.Disclaimer = resultWrapper.Disclaimer;

                return (Framework.Universal.Enums.Enums.LoginResult)result;
            }
            catch (Exception ex)
            {
                // Any exception whose message contains "proxy", in any letter case, goes back to
                // the caller. Every other exception becomes WebserviceConnectionIssue.
                if (ex.Message.ToLower().Contains("proxy"))
                    // If Proxy error we let the caller handle it
                    throw ex;

                return Framework.Universal.Enums.Enums.LoginResult.WebserviceConnectionIssue;
            }
        }

        /// <summary>
        /// load new message async
        /// </summary>
        public static void LoadNewMessagesAsync(RichClientRef.LiveUpdateWrapper[] messages)
        {
            var ws = RetrieveWebService();

            Proxy.AssignProxy(ws);
            // The handler is attached to this request's own service object, so each completion is
            // handled once.
            ws.LoadNewMessagesCompleted += new RichClientRef.LoadNewMessagesCompletedEventHandler(LoadNewMessagesAsync_Complete);
            ws.LoadNewMessagesAsync(GlobalVariables.UserName, GlobalVariables.Password, messages);
        }

        public static void LoadNewMessagesAsync_Complete(object sender, RichClientRef.LoadNewMessagesCompletedEventArgs e)
        {
            // On an error, or when no one has subscribed, the result is discarded without notice.
            if ((e.Error == null) && (_LoadNewMessagesComplete != null))
                _LoadNewMessagesComplete(e.Result);
        }

        public static void LoadAsync()
        {
            var ws = RetrieveWebService();

            Proxy.AssignProxy(ws);

            ws.LoadCompleted += new RichClientRef.LoadCompletedEventHandler(LoadAsync_Complete);
            // The page address is plain concatenation, so ServerPath must end with a slash for
            // Portal.aspx to fall under it.
            ws.LoadAsync(GlobalVariables.UserName, GlobalVariables.Password, Properties.Settings.Default.ServerPath + "Portal.aspx");
        }

        public static void LoadAsync_Complete(object sender, RichClientRef.LoadCompletedEventArgs e)
        {
            // A failed request is dropped here, as for new messages, and the data loaded before
            // stays.
            if (e.Error != null)
                return;

            // The data is initialized before subscribers are told, so handlers of
            // LoadCompleteEvent already see the new data.
            Reminder.DataAccess.Initialize(e.Result);

            if (_LoadComplete != null)
                _LoadComplete();
        }

        public static int SaveComputerUsage(RichClientRef.ComputerUsageWrapper usage)
        {
            var ws = RetrieveWebService();

            Proxy.AssignProxy(ws);

            // A positive return is taken as the record id. Zero or a negative value leaves the
            // wrapper unchanged, and that value is returned.
            var result = ws.SaveComputerUsage(GlobalVariables.UserName, GlobalVariables.Password, usage);

            if (result > 0)
            {
                // The wrapper is marked as saved so that its flags no longer report a pending
                // insert or update.
                usage.Id = result;
                usage.IsNew = false;
                usage.IsUpdate = false;
            }

            return result;
        }
    }
}
