/*
 * Drives the client's dialogs on the UI thread through UiThread.Run: it fills text boxes found by
 * name, clicks buttons with PerformClick or calls link handlers through reflection, then checks
 * DialogResult, the result label against resource strings, and the saved user settings. The
 * settings and resource strings are reached by reflection into the client assembly's Properties
 * types, so the tests see the same values the dialogs read and write. Where OK opens a modal
 * child, the click is posted with BeginInvoke. The test then polls Application.OpenForms from its
 * own thread and works the child in a further UiThread.Run. Saved passwords are checked by
 * decrypting them with Key.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BeltaZa.Client.RichClient;
using Xunit;
using Encryption = BeltaZa.Framework.Universal.Encryption.Encryption;

namespace BeltaZa.Client.Tests
{
    /// <summary>
    /// The dialogs Program starts, each doing its job through its own buttons on the UI thread,
    /// against the stub server and its accounts.json. These tests save logins in the client's
    /// user settings and create accounts named dialog…@secure.example.org.
    /// </summary>
    public class DialogTests
    {
        /// <summary>
        /// Assertions decrypt saved settings with this key, and a test that seeds settings encrypts
        /// with it, so those checks pass only if the client encrypts with the same value.
        /// </summary>
        private const string Key = "ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// Looks up the settings type by its full name and reads its static Default property. If
        /// the type is renamed, GetType returns null and the first use of DialogTests fails in the
        /// type initializer.
        /// </summary>
        private static readonly ApplicationSettingsBase Settings = (ApplicationSettingsBase)typeof(Services).Assembly
            .GetType("BeltaZa.Client.RichClient.Properties.Settings").GetProperty("Default").GetValue(null, null);

        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one. Tests that
        /// expect an empty Program_Username rely on the blanking done here, not on what an earlier
        /// test left behind.
        /// </summary>
        public DialogTests()
        {
            StubServer.EnsureStarted();
            Settings["Program_Username"] = string.Empty;
            Settings["Program_Password"] = string.Empty;
        }

        /// <summary>
        /// Reads a resource property by name, public or not, so expected texts follow the resource
        /// file rather than copies of it. An unknown name makes GetProperty return null and the
        /// call throw.
        /// </summary>
        private static string Resource(string name)
        {
            return (string)typeof(Services).Assembly.GetType("BeltaZa.Client.RichClient.Properties.Resources")
                .GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null, null);
        }

        /// <summary>
        /// Searches every nested child, not just the form's direct controls, and takes the first
        /// match. No match throws IndexOutOfRangeException, and a control of another type throws
        /// InvalidCastException.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        private static void Click(Form form, string name)
        {
            Find<Button>(form, name).PerformClick();
        }

        /// <summary>The links of Setup, as a click on them runs.</summary>
        private static void ClickLink(Form form, string name)
        {
            // Calls the form's private handler named after the link plus "_LinkClicked", passing
            // the LinkLabel as sender and null as the event arguments. The handler must therefore
            // not read its arguments.
            form.GetType().GetMethod(name + "_LinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { Find<LinkLabel>(form, name), null });
        }

        /// <summary>
        /// Every visible control, the error marks included, lies inside the form's client area,
        /// and no two visible controls of one parent overlap.
        /// </summary>
        private static void AssertShownWhole(Form form, Control parent = null)
        {
            // Visible is false for controls whose form has not been shown, so callers must Show
            // the form first or the check passes on an empty list.
            var shown = (parent ?? form).Controls.Cast<Control>().Where(c => c.Visible).ToList();
            foreach (var control in shown)
            {
                // Maps the control's client area to screen coordinates and back into the form's
                // client coordinates, so any depth of nesting is measured in one frame. For
                // example, a control at 10,10 in a panel at 100,50 lands at about 110,60, borders
                // aside.
                var bounds = form.RectangleToClient(control.RectangleToScreen(control.ClientRectangle));
                Assert.True(form.ClientRectangle.Contains(bounds), control.Name + " " + bounds + " lies outside " + form.ClientRectangle);
                // Bounds are in parent coordinates, so only siblings from the same list are
                // compared. Rectangles that merely share an edge, one ending at x 100 and the next
                // starting at 100, do not count as intersecting.
                Assert.DoesNotContain(shown, other => other != control && other.Bounds.IntersectsWith(control.Bounds));
                AssertShownWhole(form, control);
            }
        }

        [Fact]
        public void Setup_EachPage_ShowsWhole()
        {
            // The layout is checked on each page the form can show: the login page, the new-user
            // page before and after a rejected OK, the password-reset page, and the page after
            // RefreshLogin.
            UiThread.Run(() =>
            {
                var setup = new Setup();
                setup.Show();
                AssertShownWhole(setup);

                ClickLink(setup, "lnkNewUser");
                Find<TextBox>(setup, "txtGivenName").Text = "Dia";
                Find<TextBox>(setup, "txtEmail").Text = "dialog@nowhere.example.net";
                Find<TextBox>(setup, "txtNewPassword").Text = "Secure123";
                // OK is pressed while the family name is still empty, so the next layout check
                // covers whatever the form shows for the missing field.
                Click(setup, "btnOK");
                AssertShownWhole(setup);
                Find<TextBox>(setup, "txtFamilyName").Text = "Log";
                Click(setup, "btnOK");
                // With every field filled, the domain of this address is expected to be refused
                // with the domain text, unlike the domain the account-creating test uses.
                Assert.Equal(Resource("NewUser_EmailDomainInvalid"), Find<Label>(setup, "lblResult").Text);
                AssertShownWhole(setup);

                Click(setup, "btnCancel");
                ClickLink(setup, "lnkPasswordReset");
                AssertShownWhole(setup);
                setup.RefreshLogin();
                AssertShownWhole(setup);
                setup.Close();
            });
        }

        [Fact]
        public void Setup_Login_SavesLoginAndClosesWithOK()
        {
            UiThread.Run(() =>
            {
                var setup = new Setup();
                setup.Show();
                Find<TextBox>(setup, "txtUsername").Text = "demo";
                Find<TextBox>(setup, "txtPassword").Text = "demo123";
                Click(setup, "btnOK");

                // DialogResult is set even though the form was shown modelessly, and the test
                // reads it straight after the click.
                Assert.Equal(DialogResult.OK, setup.DialogResult);
                Assert.Equal("demo", Settings["Program_Username"]);
                // The password is saved encrypted, so it is compared only after decryption with
                // Key.
                Assert.Equal("demo123", Encryption.Decrypt((string)Settings["Program_Password"], Key));
            });
        }

        [Fact]
        public void Setup_WrongPassword_ShowsLoginTextAndSavesNothing()
        {
            UiThread.Run(() =>
            {
                var setup = new Setup();
                setup.Show();
                Find<TextBox>(setup, "txtUsername").Text = "demo";
                Find<TextBox>(setup, "txtPassword").Text = "wrong";
                Click(setup, "btnOK");

                Assert.True(setup.Visible);
                Assert.Equal(Resource("Login_InvalidPassword"), Find<Label>(setup, "lblResult").Text);
                // The empty name is the value the constructor set, which shows that the failed
                // login wrote nothing.
                Assert.Equal(string.Empty, Settings["Program_Username"]);
                setup.Close();
            });
        }

        [Fact]
        public void Setup_TrialExpired_OffersPurchaseAndSavesNothing()
        {
            // The form is returned out of the UI thread so later steps can work on it after the
            // modal dialog has been handled.
            var setup = UiThread.Run(() =>
            {
                var form = new Setup();
                form.Show();
                Find<TextBox>(form, "txtUsername").Text = "expired";
                Find<TextBox>(form, "txtPassword").Text = "expired123";
                // RetailExpired is modal, so the click is posted rather than waited for.
                form.BeginInvoke(new Action(() => Click(form, "btnOK")));
                return form;
            });

            Form retailExpired = null;
            // WaitFor polls from the test thread, and Application.OpenForms is indexed by the
            // form's Name. The assignment inside the lambda keeps the form that was found.
            Assert.True(UiThread.WaitFor(() => (retailExpired = Application.OpenForms["RetailExpired"]) != null));
            UiThread.Run(() => Click(retailExpired, "btnClose"));

            // Waiting until the modal form is gone lets the posted OK handler finish before
            // Setup's state is checked.
            Assert.True(UiThread.WaitFor(() => Application.OpenForms["RetailExpired"] == null));
            UiThread.Run(() =>
            {
                Assert.True(setup.Visible);
                Assert.Equal(string.Empty, Settings["Program_Username"]);
                setup.Close();
            });
        }

        [Fact]
        public void Setup_NewUser_CreatesAccountAndLogsIn()
        {
            // Ticks makes the address new on every run, so account creation is never refused as a
            // duplicate of an earlier run's account.
            var email = "dialog" + DateTime.Now.Ticks + "@secure.example.org";
            UiThread.Run(() =>
            {
                var setup = new Setup();
                setup.Show();
                ClickLink(setup, "lnkNewUser");
                Find<TextBox>(setup, "txtGivenName").Text = "Dia";
                Find<TextBox>(setup, "txtFamilyName").Text = "Log";
                Find<TextBox>(setup, "txtEmail").Text = email;
                Find<TextBox>(setup, "txtNewPassword").Text = "Secure123";
                Click(setup, "btnOK");

                Assert.Equal(DialogResult.OK, setup.DialogResult);
                Assert.Equal(email, Settings["Program_Username"]);
                Assert.Equal("Secure123", Encryption.Decrypt((string)Settings["Program_Password"], Key));
            });
        }

        [Fact]
        public void Setup_NewUserWithSeveralDivisions_AsksForTheDivision()
        {
            // This domain is expected to offer several divisions, which makes Setup ask for one in
            // SetupDivision.
            var email = "dialog" + DateTime.Now.Ticks + "@example.com";
            var setup = UiThread.Run(() =>
            {
                var form = new Setup();
                form.Show();
                ClickLink(form, "lnkNewUser");
                Find<TextBox>(form, "txtGivenName").Text = "Dia";
                Find<TextBox>(form, "txtFamilyName").Text = "Log";
                Find<TextBox>(form, "txtEmail").Text = email;
                Find<TextBox>(form, "txtNewPassword").Text = "pw";
                // The division dialog is modal, so the click is posted rather than waited for.
                form.BeginInvoke(new Action(() => Click(form, "btnOK")));
                return form;
            });

            Form division = null;
            Assert.True(UiThread.WaitFor(() => (division = Application.OpenForms["SetupDivision"]) != null));
            UiThread.Run(() =>
            {
                var list = Find<ComboBox>(division, "cmbDivision");
                // Three divisions are expected; index 2 picks the last of them.
                Assert.Equal(3, list.Items.Count);
                list.SelectedIndex = 2;
                Click(division, "skinButtonOk1");
            });

            // OK completes only after the division dialog closes and the posted click returns, so
            // the result is polled rather than read at once.
            Assert.True(UiThread.WaitFor(() => setup.DialogResult == DialogResult.OK));
            Assert.Equal(email, Settings["Program_Username"]);
        }

        [Fact]
        public void Setup_NewUserPasswordTooWeak_ShowsNewUserText()
        {
            UiThread.Run(() =>
            {
                var setup = new Setup();
                setup.Show();
                ClickLink(setup, "lnkNewUser");
                Find<TextBox>(setup, "txtGivenName").Text = "Dia";
                Find<TextBox>(setup, "txtFamilyName").Text = "Log";
                Find<TextBox>(setup, "txtEmail").Text = "weak" + DateTime.Now.Ticks + "@secure.example.org";
                // The three-letter password is expected to be refused, and the refusal is shown
                // through the new-user password text.
                Find<TextBox>(setup, "txtNewPassword").Text = "abc";
                Click(setup, "btnOK");

                Assert.True(setup.Visible);
                Assert.Equal(Resource("NewUser_ObrovoPasswordFail"), Find<Label>(setup, "lblResult").Text);
                setup.Close();
            });
        }

        [Fact]
        public void Setup_PasswordReset_ReturnsToLoginThatTakesTheNewPassword()
        {
            // The server prints this prefix followed by the new password. Counting the lines
            // beforehand keeps an earlier run's reset line from satisfying the wait.
            const string line = "ResetPassword: new password for reset@example.com: ";
            var resetsBefore = StubServer.Output.Count(l => l.StartsWith(line));
            var setup = UiThread.Run(() =>
            {
                var form = new Setup();
                form.Show();
                ClickLink(form, "lnkPasswordReset");
                Find<TextBox>(form, "txtResetEmail").Text = "reset@example.com";
                Find<TextBox>(form, "txtSurname").Text = "Resetter";
                Click(form, "btnOK");

                // After the reset, the form is back on the login page with an empty user name and
                // a visible result message.
                Assert.True(Find<Panel>(form, "panelLogin").Visible);
                Assert.Equal(string.Empty, Find<TextBox>(form, "txtUsername").Text);
                Assert.True(Find<Label>(form, "lblResult").Visible);
                return form;
            });

            // The server writes the new password to its console, as the real one e-mails it.
            Assert.True(UiThread.WaitFor(() => StubServer.Output.Count(l => l.StartsWith(line)) > resetsBefore));
            UiThread.Run(() =>
            {
                Find<TextBox>(setup, "txtUsername").Text = "reset";
                // The newest matching line holds the password for this reset, and the part after
                // the prefix is the password itself.
                Find<TextBox>(setup, "txtPassword").Text = StubServer.Output.Last(l => l.StartsWith(line)).Substring(line.Length);
                Click(setup, "btnOK");
                Assert.Equal(DialogResult.OK, setup.DialogResult);
            });
        }

        [Fact]
        public void Setup_RefreshLogin_LogsInWithStoredLoginAndSavesProxyEncrypted()
        {
            // A saved login is seeded, encrypted with Key, because RefreshLogin logs in with the
            // stored name and password rather than typed ones.
            Settings["Program_Username"] = "demo";
            Settings["Program_Password"] = Encryption.Encrypt("demo123", Key);
            try
            {
                UiThread.Run(() =>
                {
                    var setup = new Setup();
                    setup.RefreshLogin();
                    setup.Show();
                    Find<TextBox>(setup, "txtProxyUsername").Text = "proxyuser";
                    Find<TextBox>(setup, "txtProxyPassword").Text = "proxypass";
                    Find<TextBox>(setup, "txtProxyDomain").Text = "CORP";
                    Click(setup, "btnOK");

                    Assert.Equal(DialogResult.OK, setup.DialogResult);
                    // Each proxy field is saved encrypted in its own setting, and the user name is
                    // also copied into GlobalVariables.
                    Assert.Equal("proxyuser", Encryption.Decrypt((string)Settings["ProxyUsername"], Key));
                    Assert.Equal("proxypass", Encryption.Decrypt((string)Settings["ProxyPassword"], Key));
                    Assert.Equal("CORP", Encryption.Decrypt((string)Settings["ProxyDomain"], Key));
                    Assert.Equal("proxyuser", GlobalVariables.ProxyUsername);
                });
            }
            finally
            {
                // Both the global copies and the settings are cleared, and Save writes the cleared
                // values. Without this, later tests would run with the proxy entries this test
                // made.
                GlobalVariables.ProxyUsername = GlobalVariables.ProxyPassword = GlobalVariables.ProxyDomain = string.Empty;
                Settings["ProxyUsername"] = Settings["ProxyPassword"] = Settings["ProxyDomain"] = string.Empty;
                Settings.Save();
            }
        }

        [Fact]
        public void Administration_OK_WritesTheSettingsIntoTheConfigurationFile()
        {
            const string section = "applicationSettings/BeltaZa.Client.RichClient.Properties.Settings";
            var file = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
            // Null records that the file did not exist, so cleanup deletes it instead of writing
            // text back.
            var original = File.Exists(file) ? File.ReadAllText(file) : null;
            try
            {
                UiThread.Run(() =>
                {
                    var administration = new Administration();
                    administration.Show();
                    Find<TextBox>(administration, "txtServerPath").Text = "http://127.0.0.1:8080/admin/";
                    Find<CheckBox>(administration, "chkActiveDirectoryMode").Checked = true;
                    Click(administration, "skinButtonOk1");
                    Assert.Equal(DialogResult.OK, administration.DialogResult);
                    administration.Close();
                });

                // Read back as the restarted program and the installer read the file.
                var saved = (ClientSettingsSection)ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).GetSection(section);
                // Application settings are stored as serialized XML, so a checked box reads back
                // as the text "True".
                Assert.Equal("http://127.0.0.1:8080/admin/", saved.Settings.Get("ServerPath").Value.ValueXml.InnerText);
                Assert.Equal("True", saved.Settings.Get("Program_ActiveDirectoryMode").Value.ValueXml.InnerText);
                // The dialog is expected to leave the service address at the server the tests run
                // against.
                Assert.Equal(StubServer.Url, saved.Settings.Get("BeltaZa_Client_RichClient_RichClientRef_RichClient").Value.ValueXml.InnerText);
            }
            finally
            {
                if (original != null)
                    File.WriteAllText(file, original);
                else
                    File.Delete(file);
                // RefreshSection drops the cached section and Reload rereads the settings, so
                // later tests read the restored file rather than stale values. EnsureStarted then
                // makes sure the server is running for them.
                ConfigurationManager.RefreshSection(section);
                Settings.Reload();
                StubServer.EnsureStarted();
            }
        }

        [Fact]
        public void UninstallUser_YesIsOKAndNoIsCancel()
        {
            UiThread.Run(() =>
            {
                // Each button is tried on a fresh instance, so the second result cannot be left
                // over from the first click.
                var yes = new UninstallUser();
                yes.Show();
                Click(yes, "skinButtonYes");
                Assert.Equal(DialogResult.OK, yes.DialogResult);

                var no = new UninstallUser();
                no.Show();
                Click(no, "skinButtonNo");
                Assert.Equal(DialogResult.Cancel, no.DialogResult);
            });
        }

        [Fact]
        public void RetryBox_EnterIsRetryEscapeIsCancel_ItsButtonsTellHover()
        {
            // The box Main and FormHidden show when a break page fails to load.
            Func<Keys, DialogResult> press = key => UiThread.Run(() =>
            {
                // The box is built with Retry and Cancel buttons, as shown when a break page fails
                // to load.
                var box = new BeltaZaMessageBox("Break", "The break could not be loaded.", BeltaZaMessageBox.Status.info, MessageBoxButtons.RetryCancel);
                box.Show();
                // The private KeyDown handler is called directly with the box as sender. Return is
                // expected to give Retry and Escape to give Cancel.
                box.GetType().GetMethod("BeltaZaMessageBox_KeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { box, new KeyEventArgs(key) });
                return box.DialogResult;
            });
            Assert.Equal(DialogResult.Retry, press(Keys.Return));
            Assert.Equal(DialogResult.Cancel, press(Keys.Escape));

            UiThread.Run(() =>
            {
                var box = new BeltaZaMessageBox("Break", "The break could not be loaded.", BeltaZaMessageBox.Status.info, MessageBoxButtons.RetryCancel);
                box.Show();
                var retry = Find<Button>(box, "btnRetry");
                var seen = string.Empty;
                retry.MouseEnter += (s, e) => seen += "enter ";
                retry.MouseLeave += (s, e) => seen += "leave";
                // The protected OnMouseEnter and OnMouseLeave are called on the button through
                // reflection, which raises its events as the pointer would. seen records both the
                // events and their order.
                foreach (var name in new[] { "OnMouseEnter", "OnMouseLeave" })
                    typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(retry, new object[] { EventArgs.Empty });
                Assert.Equal("enter leave", seen);
                box.Close();
            });
        }

        [Fact]
        public void UnhandledException_DetailsButtonShowsAndHidesTheException()
        {
            UiThread.Run(() =>
            {
                // The exception's message is expected to appear in the details box once that box
                // is shown.
                var form = new UnhandledException(new InvalidOperationException("details of the failure"));
                form.Show();
                var details = Find<TextBox>(form, "txtDetails");
                var button = Find<Button>(form, "skinButtonDetails");
                // The details start hidden. Each click toggles them and swaps the button text
                // between the two resource strings, and the layout is rechecked in both states.
                Assert.False(details.Visible);

                button.PerformClick();
                Assert.True(details.Visible);
                Assert.Contains("details of the failure", details.Text);
                Assert.Equal(Resource("UnhandledException_ShowDetails_Shown"), button.Text);
                AssertShownWhole(form);

                button.PerformClick();
                Assert.False(details.Visible);
                Assert.Equal(Resource("UnhandledException_ShowDetails_Hidden"), button.Text);
                AssertShownWhole(form);
                form.Close();
            });
        }
    }
}
