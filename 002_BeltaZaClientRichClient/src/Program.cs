#region Using

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;

using BeltaZa.Client.RichClient.Properties;
using BeltaZa.Framework.Universal.Enums;
using Encryption = BeltaZa.Framework.Universal.Encryption;

#endregion

namespace BeltaZa.Client.RichClient
{
	internal static class Program
    {
        // Number of retries after a failed server connection in the noninteractive mode
		private static int restartCount;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		private static void Main()
		{
			// Ensure that will be only one instance of the process at any time
			Process currentProcess = Process.GetCurrentProcess();
			string processName = currentProcess.ProcessName;
			// The result includes this process, so a count above one means another copy with the
			// same name is running. A retry passes this check because it is the same process.
			Process[] processesNamedIdentical = Process.GetProcessesByName(processName);
			if (processesNamedIdentical.Length > 1)
			{
				Application.ExitThread();
				return;
			}

			// Add the event handler for handling UI thread exceptions to the event.
			if (restartCount == 0)
			{
				// Main is re-entered on a retry, so these handlers are attached only on the first
				// pass. Subscribing again would run each handler twice for one exception.
				Application.ThreadException += ThreadException;

				// Set the unhandled exception mode to force all Windows Forms errors to go through
				// our handler.
				Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

				// Add the event handler for handling non-UI thread exceptions to the event.
				AppDomain.CurrentDomain.UnhandledException += UnhandledException;
			}

			// The updater is started once per process, never again on a retry.
			if (restartCount == 0 && Settings.Default.Program_AutoUpdate)
			{
				// This thread is a foreground thread, so the process stays alive until StartSilent
				// returns, even if the UI has already closed.
				var updaterThread = new Thread(StartSilent);
				updaterThread.Start();
			}


			var administrationModeStartup = false;
			var noLaunchStartup = false;
			var uninstallUserStartup = false;
			var reconfigureStartup = false;
            var adminVersion = false;
			var currentConfiguredUsername = string.Empty;
			var currentConfiguredPassword = string.Empty;

			// Find out whether this is started with a particular command line parameter
			var commandLineArguments = new List<string>(Environment.GetCommandLineArgs());
			// Element 0 is the executable path, so a count of one means no switches were given.
			// The loop also checks element 0, which never matches. Matching is ordinal and so
			// case-sensitive.
			if (commandLineArguments.Count > 1)
			{
				foreach (var arg in commandLineArguments)
				{
					if (arg.Equals("/showBrowser", StringComparison.Ordinal))
					{
						GlobalVariables.ShowBrowserStartup = true;
					}
					else
					{
						if (arg.Equals("/administration", StringComparison.Ordinal))
						{
							administrationModeStartup = true;
						}
						else
						{
							if (arg.Equals("/noLaunch", StringComparison.Ordinal))
							{
								noLaunchStartup = true;
							}
							else
							{
								if (arg.Equals("/uninstallUser", StringComparison.Ordinal))
								{
									uninstallUserStartup = true;
								}
								else
								{

									if (arg.Equals("/reconfigure", StringComparison.Ordinal))
									{
										reconfigureStartup = true;
									}
                                    else
                                    {
                                        if (arg.Equals("/adminVersion", StringComparison.Ordinal))
                                        {
                                            adminVersion = true;
                                        }
                                    }
								}
							}
						}
					}
				}
			}
			else
			{
				// With no switches at all, the browser is shown at startup.
				GlobalVariables.ShowBrowserStartup = true;
			}

			// The below must _only_ be on the first startup, not during a restart
			if (restartCount == 0)
			{
				// The following method applies to the form controls
				try
				{
					// This is skipped on a retry because SetCompatibleTextRenderingDefault throws
					// once any window, such as the splash, has been created.
					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);
				}
				catch
				{
					// Do nothing if it is already initialized
				}
			}

            // Admin version
		    if (adminVersion)
		    {
                MessageBox.Show("You are running: " + Settings.Default.VersionDescription);
                return;
		    }

			if (uninstallUserStartup)
			{
				var uninstallUserForm = new UninstallUser();
				if (uninstallUserForm.ShowDialog() == DialogResult.OK)
				{
					// Clear user login credentials and then exit
					Settings.Default.Program_Username = string.Empty;
					Settings.Default.Program_Password = string.Empty;
					Settings.Default.Save();
					return;
				}
				return;
			}
				// Noninteractive modes only continue if the login credentails are sett
			else
			{
				if (noLaunchStartup)
				{
					// Without both saved values, noLaunch exits quietly instead of opening a setup
					// dialog.
					if (string.IsNullOrEmpty(Settings.Default.Program_Username) || string.IsNullOrEmpty(Settings.Default.Program_Password))
					{
						Application.Exit();
						return;
					}
				}
			}

			if (administrationModeStartup)
			{
				// Show the administrator configuration panel if in the admin mode
				var administration = new Administration();
				administration.ShowDialog();

				// Restart the application to ensure the login dialog is shown
				Process.Start(Application.ExecutablePath);
				return;
			}

			if (reconfigureStartup)
			{
				if (!string.IsNullOrEmpty(Settings.Default.Program_Username) && !string.IsNullOrEmpty(Settings.Default.Program_Password))
				{
					// Store the username and password, and remove it from main configuration
					// so that it is possible to re-configure whilst still having the settings
					currentConfiguredUsername = Settings.Default.Program_Username;
					currentConfiguredPassword = Settings.Default.Program_Password;
					// Blanking the credentials sends startup into the setup branch below. They are
					// restored there if setup is not confirmed. If only one value was stored,
					// nothing is cleared and the normal login runs.
					Settings.Default.Program_Username = string.Empty;
					Settings.Default.Program_Password = string.Empty;
					Settings.Default.Save();
				}
			}
			else
			{
				if (!Settings.Default.Program_Launched)
				{
					// First time running, attempt to retrieve a previous version's connection info to avoid
					// asking for the same information twice - only works with NON-ActiveDirectory (username/password configuration)
					var previousUsername = string.Empty;
					var previousPassword = string.Empty;
					RetrievePriorVersionConfiguration(ref previousUsername, ref previousPassword);
					// Both values must be present. A prior username alone is not carried over.
					if (previousUsername != string.Empty && previousPassword != string.Empty)
					{
						Settings.Default.Program_Username = previousUsername;
						Settings.Default.Program_Password = previousPassword;
						Settings.Default.Save();
					}
				}
			}

			// Configure dialogs when in normal - direct username/password mode
			if (!string.IsNullOrEmpty(Settings.Default.Program_Username) && !string.IsNullOrEmpty(Settings.Default.Program_Password))
			{
				Splash splash = new Splash();

				// Only show the splash screen if the noLaunch is NOT set
				if (!noLaunchStartup)
				{
					splash.Show();
				}

				// No message loop runs yet, so this lets the splash paint before the blocking
				// login call.
				Application.DoEvents();

				// Attempt to automatically login
				if (!string.IsNullOrEmpty(Settings.Default.ProxyUsername))
				{
					// Proxy credentials are placed in the globals before the login request, and
					// only when a proxy username is saved. The password stays encrypted: Proxy
					// decrypts it where it is used.
					GlobalVariables.ProxyUsername = Encryption.Encryption.Decrypt(Settings.Default.ProxyUsername, "ENCRYPTION_KEY_PLACEHOLDER");
					GlobalVariables.ProxyPassword = Settings.Default.ProxyPassword;
					GlobalVariables.ProxyDomain = Encryption.Encryption.Decrypt(Settings.Default.ProxyDomain, "ENCRYPTION_KEY_PLACEHOLDER");
				}

				try
				{
					Enums.LoginResult loginResult = Services.Login(Encryption.Encryption.Encrypt(Settings.Default.Program_Username, "ENCRYPTION_KEY_PLACEHOLDER"), Settings.Default.Program_Password, false);

					// Check for expired accounts, and for when the user has to change their password
					bool isLoginSuccess = false;
					bool showPasswordChange = false;
					// Reminders and LoginSuccess are both treated as success. TrialExpired and any
					// other result take the failure branch.
					switch (loginResult)
					{
						case Enums.LoginResult.Reminders:
							isLoginSuccess = true;
							break;
						case Enums.LoginResult.LoginSuccess:
							isLoginSuccess = true;
							break;
						case Enums.LoginResult.MustChangePassword:
							showPasswordChange = true;
							break;
					}

					// If a valid login is recieved, perform the initial check
					if (isLoginSuccess)
					{
						var formHidden = new Reminder.FormHidden(noLaunchStartup, splash);
						Application.Run(formHidden);
					}
					else
					{
						// Close the splash screen
						splash.Hide();

						// Warn the user if the trial period has expired, and now must purchase a licence
						if (loginResult == Enums.LoginResult.TrialExpired)
						{
							var retailExpired = new RetailExpired(Settings.Default.Program_Username, Settings.Default.Program_Password);
							retailExpired.ShowDialog();
						}
						else
						{
							// Ask the user to change their password, and try again
							if (showPasswordChange)
							{
								var changePassword = new ChangePassword();
								if (changePassword.ShowDialog() == DialogResult.OK)
								{
									var formHidden = new Reminder.FormHidden(noLaunchStartup, splash);
									Application.Run(formHidden);
								}
							}
							else
							{
								var setup = new Setup();
								setup.ShowErrorProgram(loginResult);
								if (setup.ShowDialog() == DialogResult.OK)
								{
									var formHidden = new Reminder.FormHidden(noLaunchStartup, splash);
									Application.Run(formHidden);
								}
							}
						}
					}
				}
				catch (WebException wex)
				{
					// Response is null when no HTTP response arrived, for example on a connection
					// failure, hence the null check.
					var webResponse = (HttpWebResponse)wex.Response;
					// 407 means the proxy rejected the credentials, so setup reopens to collect
					// them.
					if (webResponse != null && webResponse.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
					{
						var setup = new Setup();
						setup.RefreshLogin();
						if (setup.ShowDialog() == DialogResult.OK)
						{
							var formHidden = new Reminder.FormHidden(noLaunchStartup, splash);
							Application.Run(formHidden);
						}
					}
					else

						// On secure channel or trust failures, let the user reconfigure the server connection
						if (wex.Status == WebExceptionStatus.SecureChannelFailure || wex.Status == WebExceptionStatus.TrustFailure)
						{
							var setup = new Setup();
							setup.RefreshLogin();
							if (setup.ShowDialog() == DialogResult.OK)
							{
								var formHidden = new Reminder.FormHidden(noLaunchStartup, splash);
								Application.Run(formHidden);
							}
						}
						else
						{
							// It is not possible to correct the issue, so retry after one minute - incase the
							// network or server was temporarily offline
							if (noLaunchStartup)
							{
								// Reconfigure should only be permitted to retry a few times, and then exit
								if (restartCount > 5)
								{
									new BeltaZaMessageBox(string.Empty, Resources.Setup_ServerConnectionErrorNoCode, BeltaZaMessageBox.Status.error, MessageBoxButtons.OK).ShowDialog();
								}
								else
								{
									restartCount++;
									Thread.Sleep(new TimeSpan(0, 1, 0));
									// Re-entering Main retries the whole startup with the same
									// restartCount. The count is raised before each retry, so it
									// tries again while the count is 0 to 5. That gives six
									// retries one minute apart, and the error is shown once the
									// count reaches 6.
									Main();
								}
							}
							else
							{
								// This will prevent an infinite recursive loop - in that if it
								// fails to connect, it will retry!
								new BeltaZaMessageBox(string.Empty, Resources.Setup_ServerConnectionErrorNoCode, BeltaZaMessageBox.Status.error, MessageBoxButtons.OK).ShowDialog();
							}
						}
				}
			}
				// Configure the application when no credentials are stored
			else
			{
				if (!Settings.Default.Program_ActiveDirectoryMode)
				{
					var setup = new Setup();
					if (setup.ShowDialog() == DialogResult.OK)
					{
						// Login sucessful, so store the admin configuration
						var formHidden = new Reminder.FormHidden(noLaunchStartup, null);
						Application.Run(formHidden);
						return;
					}

					// Unsuccesseful, so restore the previous configuration
					if (currentConfiguredUsername != string.Empty)
					{
						Settings.Default.Program_Username = currentConfiguredUsername;
						Settings.Default.Program_Password = currentConfiguredPassword;
						Settings.Default.Save();
					}
				}
				else
				{
					// Run the silent login
					var setupActiveDirectory = new SetupActiveDirectory();
					// A silent attempt comes first. The dialog appears only if it fails.
					if (setupActiveDirectory.attemptLogin())
					{
						// Login sucessful, so store the admin configuration
						var formHidden = new Reminder.FormHidden(noLaunchStartup, null);
						Application.Run(formHidden);
						return;
					}

					// Ask user for username and password
					if (setupActiveDirectory.ShowDialog() == DialogResult.OK)
					{
						setupActiveDirectory.attemptLogin();

						// Login sucessful, so store the admin configuration on success
						var formHidden = new Reminder.FormHidden(noLaunchStartup, null);
						Application.Run(formHidden);
					}
				}
			}
		}

		/// <summary>
		/// Spawn a downloader/updater process in silent mode
		/// </summary>
		private static void StartSilent()
		{
			// 10 * 1000 ms is a 10 second wait before looking for the updater.
			Thread.Sleep(10 * 1000);

			string path = "";
			ProcessModule mainModule = Process.GetCurrentProcess().MainModule;
			// The directory of this executable is used. Without a backslash the path stays empty,
			// and updater.exe is looked up at the root of the current drive.
			int idx = mainModule.FileName.LastIndexOf('\\');
			if (idx > 0)
			{
				path = mainModule.FileName.Substring(0, idx);
			}
			path += "\\updater.exe";
			// A missing updater is ignored without notice.
			if (!File.Exists(path)) { return; }
			Process updater = Process.Start(path, "/silent");
			// Close releases only this handle. The updater keeps running.
			updater.Close();
		}

		private static void LogException(Exception ex)
		{
			StreamWriter swLog = null;
			if (Settings.Default.Program_UseLocalProfile)
			{
				// AppendText throws if the BeltaZa folder does not exist. Both callers catch and
				// ignore that.
				swLog = File.AppendText(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\BeltaZa\\ErrorLog.txt");
			}
			else
			{
				swLog = File.AppendText(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\BeltaZa\\ErrorLog.txt");
			}
			swLog.WriteLine(DateTime.Now + ": " + ex);
			swLog.Flush();

			swLog.Close();
			swLog.Dispose();
			swLog = null;
		}

		/// <summary>
		/// Event handler for UI thread exceptions
		/// </summary>
		private static void ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			try
			{
				// Logging failures are swallowed so the error dialog is still shown.
				LogException(e.Exception);
			}
			catch
			{
			}

			var unhandledException = new UnhandledException(e.Exception);
			unhandledException.ShowDialog();

			Application.Exit();
			// Environment.Exit ends the process even when other foreground threads, such as the
			// updater thread, are still running.
			Environment.Exit(0);
		}

		/// <summary>
		/// Event handler for non-UI thread exceptions.
		/// </summary>
		private static void UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			try
			{
				LogException((Exception)e.ExceptionObject);
			}
			catch
			{
			}

			var unhandledException = new UnhandledException((Exception)e.ExceptionObject);
			unhandledException.ShowDialog();

			Application.Exit();
			Environment.Exit(0);
		}

		private static void RetrievePriorVersionConfiguration(ref string username, ref string password)
		{
			try
			{
				// GetPreviousVersion returns null when there is no earlier version. ToString then
				// throws, and that is caught here as "no value".
				username = Settings.Default.GetPreviousVersion("Program_Username").ToString();
			}
			catch
			{
				username = string.Empty;
			}
			try
			{
				password = Settings.Default.GetPreviousVersion("Program_Password").ToString();
			}
			catch
			{
				password = string.Empty;
			}
		}
	}
}
