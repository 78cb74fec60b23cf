/*
 * Starts the client executable under mono as a separate process for each test, drives its windows
 * through xdotool and checks what it shows and what it saves in user.config. Start records the
 * windows already visible, and Shown then polls for a newly opened window with an exact name.
 * Fill, Press and ClickOn act on the window that Shown returns. StoreLogin and Saved write and
 * read the settings file whose path UserConfig derives from the current app directory, so
 * UseCopyWithService has to run before either of them. Dispose kills every process carrying the
 * test's HOME and then deletes that directory.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;
using BeltaZa.Client.RichClient;
using Xunit;
using Encryption = BeltaZa.Framework.Universal.Encryption.Encryption;

namespace BeltaZa.Client.Tests
{
    /// <summary>
    /// The client started as its users start it: `mono BeltaZa.Client.RichClient.exe [switch]` with
    /// MONO_IOMAP=all on the test run's display, against the stub server. Each test has its own
    /// HOME (so its own user.config), reads what the program saved there and finds what it showed
    /// with xdotool (under Mono every form and control is an X window named by its Text). The
    /// processes a test started, found by that HOME, are killed at its end.
    /// </summary>
    public sealed class ProgramStartTests : IDisposable
    {
        /// <summary>
        /// Used both to encrypt the password StoreLogin writes and to decrypt what the client
        /// saved, so the assertions hold only while the client encrypts with this same key.
        /// </summary>
        private const string Key = "ENCRYPTION_KEY_PLACEHOLDER";
        private const string Exe = "BeltaZa.Client.RichClient.exe";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own fresh directory,
        /// used as HOME.
        /// </summary>
        private readonly string home = Path.Combine(Path.GetTempPath(), "beltaza-start-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Not readonly because UseCopyWithService points it at a copy; UserConfig hashes the exe
        /// path built from it, so the settings location moves with it.
        /// </summary>
        private string app = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Window ids visible just before Start; Shown skips them, so a window left over from
        /// another run never counts as shown.
        /// </summary>
        private HashSet<string> shownBefore;
        private Process client;

        public ProgramStartTests()
        {
            // The stub server is shared by every test and started only once; the directory must
            // exist before Start hands it to the client as HOME.
            StubServer.EnsureStarted();
            Directory.CreateDirectory(home);
        }

        public void Dispose()
        {
            // The client, and the copy /administration starts of itself, run with this HOME.
            foreach (var dir in Directory.GetDirectories("/proc"))
            {
                int pid;
                // Non-numeric /proc entries fail the parse and are skipped; a match needs the
                // exact HOME entry, so processes of other tests with other directories stay
                // untouched.
                if (int.TryParse(Path.GetFileName(dir), out pid) && Environ(pid).Contains("HOME=" + home))
                {
                    // A process may exit between the scan and the kill, and GetProcessById or Kill
                    // then throw; that is ignored so cleanup continues with the rest.
                    try
                    {
                        var process = Process.GetProcessById(pid);
                        process.Kill();
                        process.WaitForExit(10000);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            // Runs after the kills, so no process of this test is still writing under the
            // directory when it is removed.
            Directory.Delete(home, true);
        }

        #region Helpers

        /// <summary>
        /// Reads the NUL-separated environment of a process; when the file can't be read (the
        /// process is gone or not readable), the empty array makes the scan skip it.
        /// </summary>
        private static string[] Environ(int pid)
        {
            try
            {
                using (var reader = new StreamReader("/proc/" + pid + "/environ"))
                    return reader.ReadToEnd().Split('\0');
            }
            catch (Exception)
            {
                return new string[0];
            }
        }

        private static string Resource(string name)
        {
            // The generated Resources class is reached by reflection; both visibility flags find
            // the property whether it is internal or public, so tests look for whatever text the
            // client itself shows.
            return (string)typeof(Services).Assembly.GetType("BeltaZa.Client.RichClient.Properties.Resources")
                .GetProperty(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null, null);
        }

        /// <summary>A copy of the client whose exe.config points at another web service address.</summary>
        private void UseCopyWithService(string url)
        {
            var copy = Path.Combine(home, "app");
            Directory.CreateDirectory(copy);
            // Copies the client's own assemblies, ICSharpCode and System assemblies and
            // libuser32.so; only the last alternative is anchored at the end, the others match by
            // prefix.
            foreach (var file in Directory.GetFiles(app).Where(f => Regex.IsMatch(Path.GetFileName(f), @"^(BeltaZa\.|ICSharpCode\.|System\.|libuser32\.so$)")))
                File.Copy(file, Path.Combine(copy, Path.GetFileName(file)));
            var config = Path.Combine(copy, Exe + ".config");
            // Plain text replacement of the default service address; if the config does not
            // contain that exact string, the copy keeps its old address.
            File.WriteAllText(config, File.ReadAllText(config).Replace("http://localhost:8080/RichClient.asmx", url));
            // From here on Start runs the copy and UserConfig hashes the copy's path, which is why
            // this must come before StoreLogin.
            app = copy;
        }

        /// <summary>
        /// Mono keeps user settings in ~/.local/share/&lt;company&gt;/&lt;exe&gt;_Url_&lt;SHA-1 of the exe's
        /// code base&gt;/user.config.
        /// </summary>
        private string UserConfig()
        {
            var codeBase = new Uri(Path.Combine(app, Exe)).AbsoluteUri;
            // Forty lowercase hex digits, two per SHA-1 byte.
            var hash = string.Concat(SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes(codeBase)).Select(b => b.ToString("x2")));
            return Path.Combine(home, ".local", "share", "BeltaZa.Client.RichClient", Exe + "_Url_" + hash, "user.config");
        }

        /// <summary>A login stored by an earlier run, past the first start's quick start guide.</summary>
        private void StoreLogin(string username, string password)
        {
            // XDocument.Save does not create missing directories, so the settings folder is made
            // first.
            Directory.CreateDirectory(Path.GetDirectoryName(UserConfig()));
            // The configSections declaration lets the configuration system read the userSettings
            // group; Program_Launched set to True is what places this run past the first start.
            new XDocument(new XElement("configuration",
                new XElement("configSections",
                    new XElement("sectionGroup", new XAttribute("name", "userSettings"), new XAttribute("type", "System.Configuration.UserSettingsGroup, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089"),
                        new XElement("section", new XAttribute("name", "BeltaZa.Client.RichClient.Properties.Settings"), new XAttribute("type", "System.Configuration.ClientSettingsSection, System, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089")))),
                new XElement("userSettings",
                    new XElement("BeltaZa.Client.RichClient.Properties.Settings",
                        Setting("Program_Username", username),
                        Setting("Program_Password", Encryption.Encrypt(password, Key)),
                        Setting("Program_Launched", "True"))))).Save(UserConfig());
        }

        private static XElement Setting(string name, string value)
        {
            // Each setting is stored as text inside a value child, the shape Saved reads back.
            return new XElement("setting", new XAttribute("name", name), new XAttribute("serializeAs", "String"), new XElement("value", value));
        }

        /// <summary>A user setting as the program saved it; null when nothing was saved.</summary>
        private string Saved(string name)
        {
            // A missing file means the program never saved anything, reported as null rather than
            // as an empty value.
            if (!File.Exists(UserConfig()))
                return null;
            var setting = XDocument.Load(UserConfig()).Descendants("setting").FirstOrDefault(s => (string)s.Attribute("name") == name);
            // The value text is trimmed because the saved file may surround it with indentation;
            // an existing but empty setting comes back as an empty string.
            return setting == null ? null : setting.Element("value").Value.Trim();
        }

        private void Start(string switches, string proxy = null)
        {
            // An empty name pattern matches every visible window, so this snapshot holds all
            // window ids present before the client starts.
            shownBefore = new HashSet<string>(Xdotool("search --onlyvisible --name \"\"").Split('\n'));
            // The exe path is quoted so that a temp path containing spaces still reaches mono as
            // one argument.
            var info = new ProcessStartInfo("mono", "\"" + Path.Combine(app, Exe) + "\" " + switches)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            // HOME and both XDG directories point into the test directory, so Mono's user settings
            // land where UserConfig looks.
            info.EnvironmentVariables["HOME"] = home;
            info.EnvironmentVariables["XDG_DATA_HOME"] = Path.Combine(home, ".local", "share");
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = Path.Combine(home, ".config");
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            // Proxy variables inherited from the test run are removed, so only the proxy a test
            // passes explicitly applies.
            foreach (var name in new[] { "http_proxy", "HTTP_PROXY", "no_proxy", "NO_PROXY" })
                info.EnvironmentVariables.Remove(name);
            if (proxy != null)
                info.EnvironmentVariables["http_proxy"] = proxy;
            client = Process.Start(info);
            // Both redirected streams are drained asynchronously with discarding handlers, so a
            // full pipe never blocks the client.
            client.OutputDataReceived += (s, e) => { };
            client.ErrorDataReceived += (s, e) => { };
            client.BeginOutputReadLine();
            client.BeginErrorReadLine();
        }

        private static string Xdotool(string arguments)
        {
            using (var process = Process.Start(new ProcessStartInfo("xdotool", arguments) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // All output is read before waiting, so the wait cannot stall on a full pipe; Trim
                // turns "nothing found" into an empty string.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit(10000);
                return output.Trim();
            }
        }

        /// <summary>The window shown since the start with exactly this name, or null once the time is up.</summary>
        private string Shown(string name, int seconds = 30)
        {
            // xdotool treats the name as a regular expression, so metacharacters are escaped and
            // the pattern is anchored for an exact match; "a.b" becomes "^a\.b$".
            var pattern = "^" + Regex.Replace(name, @"[.^$*+?()\[\]{}|]", @"\$0") + "$";
            var end = DateTime.Now.AddSeconds(seconds);
            // A do-while always searches at least once, so Shown(name, 0) is a single check with
            // no waiting, which the tests use to assert that a window is absent.
            do
            {
                var window = Xdotool("search --onlyvisible --name \"" + pattern + "\"").Split('\n')
                    .FirstOrDefault(w => w != string.Empty && !shownBefore.Contains(w));
                if (window != null)
                    return window;
                Thread.Sleep(200);
            }
            while (DateTime.Now < end);
            return null;
        }

        private static void Press(string window, string key)
        {
            // --sync waits until the window really has focus before the key is sent.
            Xdotool("windowfocus --sync " + window + " key " + key);
        }

        /// <summary>Fills the boxes from the focused one on, one after another, and presses Enter.</summary>
        private static void Fill(string window, params string[] boxes)
        {
            // Tabs between the values move focus from box to box; the 30 ms delay is per typed
            // character.
            Xdotool("windowfocus --sync " + window + " type --delay 30 \"" + string.Join("\t", boxes) + "\"");
            // Sent with no window argument, so Return goes to whichever window has focus after
            // typing.
            Xdotool("key Return");
        }

        private void ClickOn(string name)
        {
            // Waits for the named window through Shown, then clicks five pixels inside its
            // top-left corner.
            Xdotool("mousemove --window " + Shown(name) + " 5 5 click 1");
        }

        private void AssertExits()
        {
            Assert.True(client.WaitForExit(30000), "the client is still running");
        }

        /// <summary>A failure anywhere in the tray program ends in UnhandledException's window.</summary>
        private void AssertRunsWithoutError()
        {
            // Three seconds is enough for the error window to appear; the client must also still
            // be running.
            Assert.Null(Shown("BeltaZa Error", 3));
            Assert.False(client.HasExited);
        }

        #endregion

        [Fact]
        public void FirstStart_SetupSavesTheLoginAndTheTrayProgramLoads()
        {
            // No switch and no stored login, so the client opens its setup window.
            Start(string.Empty);

            // Username and password are typed into the first two boxes, then Enter submits them.
            Fill(Shown("BeltaZa Setup"), "demo", "demo123");

            // FormHidden_Load asks about the quick start guide once per user.
            Assert.NotNull(Shown(Resource("FormHidden_QuickStartGuide")));
            // The login is already saved by the time the quick start question appears.
            Assert.Equal("demo", Saved("Program_Username"));
            Assert.Equal("demo123", Encryption.Decrypt(Saved("Program_Password"), Key));
            // Declining the guide lets the tray program finish loading.
            ClickOn("No");
            Assert.NotNull(Shown("FormHidden"));
            AssertRunsWithoutError();
            // Program_Launched is written once the first start completes.
            Assert.Equal("True", Saved("Program_Launched"));
        }

        [Fact]
        public void StartWithStoredLogin_ShowsTheSplashAndLogsInSilently()
        {
            StoreLogin("demo", "demo123");
            Start(string.Empty);

            Assert.NotNull(Shown("Splash"));
            Assert.NotNull(Shown("FormHidden"));
            // Checked once with no waiting; a stored login must not open setup.
            Assert.Null(Shown("BeltaZa Setup", 0));
            AssertRunsWithoutError();
        }

        [Fact]
        public void NoLaunch_LogsInWithoutTheSplash()
        {
            StoreLogin("demo", "demo123");
            Start("/noLaunch");

            Assert.NotNull(Shown("FormHidden"));
            // Given one second, because the splash could appear slightly later than FormHidden.
            Assert.Null(Shown("Splash", 1));
        }

        [Fact]
        public void NoLaunch_WithoutStoredLogin_ExitsQuietly()
        {
            Start("/noLaunch");

            AssertExits();
            // The exit is checked first, so this single check covers the client's whole lifetime.
            Assert.Null(Shown("BeltaZa Setup", 0));
        }

        [Fact]
        public void AdminVersion_ShowsTheVersionAndExits()
        {
            StoreLogin("demo", "demo123");
            Start("/adminVersion");

            // MessageBox.Show(text): a window with no title and an OK button.
            ClickOn("OK");
            AssertExits();
            // Checked once after the exit; the version switch never loads the tray program.
            Assert.Null(Shown("FormHidden", 0));
        }

        [Fact]
        public void UninstallUser_Yes_RemovesTheStoredLogin()
        {
            StoreLogin("demo", "demo123");
            Start("/uninstallUser");

            Assert.NotNull(Shown("Remove User"));
            ClickOn("Yes");
            AssertExits();
            // An empty string means the setting is still present but cleared; null would mean it
            // is missing altogether.
            Assert.Equal(string.Empty, Saved("Program_Username"));
            Assert.Equal(string.Empty, Saved("Program_Password"));
        }

        [Fact]
        public void Administration_ThenStartsItselfAgainIntoSetup()
        {
            Start("/administration");

            // Escape closes the administration window without choosing anything.
            Press(Shown("BeltaZa Administration"), "Escape");
            // Only the first process has to exit; the copy it starts carries the same HOME, so
            // Dispose kills it too.
            AssertExits();
            // The copy it started has no stored login either.
            Assert.NotNull(Shown("BeltaZa Setup"));
        }

        [Fact]
        public void Reconfigure_ClearsTheLoginForSetupAndRestoresItOnCancel()
        {
            StoreLogin("demo", "demo123");
            Start("/reconfigure");

            var setup = Shown("BeltaZa Setup");
            // The login is already cleared while setup is still open.
            Assert.Equal(string.Empty, Saved("Program_Username"));
            Press(setup, "Escape");
            AssertExits();
            // Cancelling restores both the username and the encrypted password.
            Assert.Equal("demo", Saved("Program_Username"));
            Assert.Equal("demo123", Encryption.Decrypt(Saved("Program_Password"), Key));
        }

        [Fact]
        public void MustChangePassword_ChangePasswordSavesTheNewOneAndTheTrayProgramStarts()
        {
            // With this stored login the client opens Expired Password instead of going straight
            // to the tray program.
            StoreLogin("newpass", "newpass123");
            Start(string.Empty);

            // The old password, then the new one twice, fill that window's three boxes.
            Fill(Shown("Expired Password"), "newpass123", "renewed456", "renewed456");
            Assert.NotNull(Shown("FormHidden"));
            Assert.Equal("renewed456", Encryption.Decrypt(Saved("Program_Password"), Key));
        }

        [Fact]
        public void TrialExpired_ShowsRetailExpiredAndNoTrayProgram()
        {
            // This stored login leads to the trial-expired window instead of the tray program.
            StoreLogin("expired", "expired123");
            Start(string.Empty);

            Press(Shown("BeltaZa Trial Expired"), "Escape");
            AssertExits();
            Assert.Null(Shown("FormHidden", 0));
        }

        [Fact]
        public void LoginRefused_OpensSetupWithTheReason()
        {
            // The client reports this login's refusal inside setup rather than in a separate error
            // window.
            StoreLogin("disabled", "disabled123");
            Start(string.Empty);

            Assert.NotNull(Shown("BeltaZa Setup"));
            // The reason is looked up by its resource text, the name the window or control
            // carries.
            Assert.NotNull(Shown(Resource("Login_SubscriptionDisabled")));
        }

        [Fact]
        public void ServerDown_OpensSetupWithTheConnectionError()
        {
            // Must run before StoreLogin because it changes the settings path; the test relies on
            // nothing answering at this address.
            UseCopyWithService("http://127.0.0.1:1/RichClient.asmx");
            StoreLogin("demo", "demo123");
            Start(string.Empty);

            Assert.NotNull(Shown("BeltaZa Setup"));
            Assert.NotNull(Shown(Resource("Login_ConnectionError")));
        }

        [Fact]
        public void ProxyNotFound_ShowsTheConnectionMessageBoxAndExits()
        {
            // Services.Login passes on only errors that name the proxy (here Mono's
            // ProxyNameResolutionFailure); Mono sends loopback addresses past the proxy.
            UseCopyWithService("http://beltaza.invalid/RichClient.asmx");
            // Stored after the copy was made, so the login lands in the copy's settings file.
            StoreLogin("demo", "demo123");
            // Names under .invalid never resolve, so the proxy lookup fails.
            Start(string.Empty, "http://proxy.invalid:3128");

            // Setup does not open in this case; the client shows its connection message box
            // instead and exits after OK.
            Assert.NotNull(Shown(Resource("Setup_ServerConnectionErrorNoCode")));
            Assert.Null(Shown("BeltaZa Setup", 0));
            ClickOn("OK");
            AssertExits();
        }
    }
}
