using System;
using System.Text;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Text.RegularExpressions;
using System.Web;

using BeltaZa.Client.RichClient;
using BeltaZa.Client.RichClient.Reminder;

using BeltaZaAudio;

namespace BeltaZa.Client.RichClient.Reminder
{
	/// <summary>
	/// Provides a notification system which triggers an alert to signal to the User that it is time to take action.
	/// This form in particular represents a hidden form which is shown to the User on redisplaying their desktop
	/// after the minimum active time has been reached (default 5minutes).
	/// </summary>
	public partial class FormHidden : Form
	{

		/// <summary>
		/// Configures the current icon of the system tray
		/// </summary>
		private void SystemTrayStaticIcon()
		{
			// Stop the timer if registered
			if (iconAnimateTimer != null)
				iconAnimateTimer.Stop();

			// The icon has been set, reflecting the current state of the visible icon
			bool LowRes = false;
			// NT versions below 5.1 (Windows 2000 and earlier) get the low-colour icon set.
			if (System.Environment.OSVersion.Version.Major < 5 || (System.Environment.OSVersion.Version.Major == 5 && System.Environment.OSVersion.Version.Minor == 0))
				LowRes = true;
			SystemTrayStaticIconText();
			
			// Configure the icon and text for the System Tray icon
			if (GlobalVariables.ServerConnectionFailed)
			{
				// Priority order is: comms down over message received, then session due over
				// micropause due. Each branch picks a _LowRes variant when needed.
				if (GlobalVariables.SessionDue)
				{
					if (LowRes)
						this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.SessionDueCommsDown_LowRes;
					else
						this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.SessionDueCommsDown;
				}
				else
				{
					if (GlobalVariables.MicroPauseDue)
					{
						if (LowRes)
							this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MicropauseDueNewCommsDown_LowRes;
						else
							this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MicropauseDueNewCommsDown;
					}
					else
					{
						if (LowRes)
							this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.NormalCommsDown_LowRes;
						else
							this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.NormalCommsDown;
					}
				}

			}
			else
			{
				// Check if there is a visual notification that message is waiting
				if (msgReceived)
				{
					if (GlobalVariables.SessionDue)
					{
						if (LowRes)
							this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.SessionDueMsgReceived_LowRes;
						else
							this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.SessionDueMsgReceived;
					}
					else
					{
						if (GlobalVariables.MicroPauseDue)
						{
							if (LowRes)
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MicropauseDueNewMsgReceived_LowRes;
							else
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MicropauseDueNewMsgReceived;
						}
						else
						{
							if (LowRes)
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.NormalMsgReceived_LowRes;
							else
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.NormalMsgReceived;
						}
					}
				}
				else
				{
					if (GlobalVariables.SessionDue)
					{
						if (LowRes)
							this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.SessionDue0_LowRes;
						else
							this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.SessionDue0;
					}
					else
					{
						// The static micropause icon is the same image as frame 3 of the
						// animation.
						if (GlobalVariables.MicroPauseDue)
						{
							if (LowRes)
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MicropauseDueNew3_LowRes;
							else
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MicropauseDueNew3;
						}
						else
						{
							if (LowRes)
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.Normal_LowRes;
							else
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.Normal;
						}
					}
				}
			}
		}

		/// <summary>
		/// Animates the icon in the System Tray, distracting User's attention with motion.
		/// </summary>
		private void IconAnimateTimer_Tick(Object sender, EventArgs e)
		{
			// Configure if using low color icons
			bool LowRes = false;
			if (System.Environment.OSVersion.Version.Major < 5 || (System.Environment.OSVersion.Version.Major == 5 && System.Environment.OSVersion.Version.Minor == 0))
				LowRes = true;

			// The animation system consists of two timers, one is an event system for when something has been schedule.
			// The other timer simply flashes the icon for non-activated messages awaiting.
			alertAnimationIconsPos++;
			// The position is incremented before the switch, so the frames shown run 1, 2, 3, then
			// case 4 shows frame 0 and resets the position to 0. One full cycle takes four ticks.
			// A position outside 1 to 4 leaves the icon unchanged.
			switch (alertAnimationIconsPos)
			{
				case 1:
					
					// The message frames have no low-res variant, so LowRes is ignored on this
					// path.
					if (this.messageAnimating)
					{
						if (GlobalVariables.SessionDue || GlobalVariables.MicroPauseDue)
							this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MailReceivedDue1;
						else
							this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MailReceivedNormal1;
					}
					else
					{
						// Outside message animation, any state that is not session-due uses the
						// micropause frames.
						if (GlobalVariables.SessionDue)
						{
							if (LowRes)
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.SessionDue1_LowRes;
							else
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.SessionDue1;
						}
						else
						{
							if (LowRes)
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MicropauseDueNew1_LowRes;
							else
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MicropauseDueNew1;
						}
					}
					break;
				case 2:
					if (this.messageAnimating)
					{
						if (GlobalVariables.SessionDue || GlobalVariables.MicroPauseDue)
							this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MailReceivedDue2;
						else
							this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MailReceivedNormal2;
					}
					else
					{
						if (GlobalVariables.SessionDue)
						{
							if (LowRes)
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.SessionDue2_LowRes;
							else
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.SessionDue2;
						}
						else
						{
							if (LowRes)
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MicropauseDueNew2_LowRes;
							else
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MicropauseDueNew2;
						}
					}
					break;
				case 3:
					if (this.messageAnimating)
					{
						if (GlobalVariables.SessionDue || GlobalVariables.MicroPauseDue)
							this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MailReceivedDue3;
						else
							this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MailReceivedNormal3;
					}
					else
					{
						if (GlobalVariables.SessionDue)
						{
							if (LowRes)
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.SessionDue3_LowRes;
							else
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.SessionDue3;
						}
						else
						{
							if (LowRes)
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MicropauseDueNew3_LowRes;
							else
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MicropauseDueNew3;
						}
					}
					break;
				case 4:
					alertAnimationIconsRepeat++;
					alertAnimationIconsPos = 0; // Starts at 0, then increments to 1
					if (this.messageAnimating)
					{
						if (GlobalVariables.SessionDue || GlobalVariables.MicroPauseDue)
							this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MailReceivedDue0;
						else
							this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MailReceivedNormal0;
					}
					else
					{
						if (GlobalVariables.SessionDue)
						{
							if (LowRes)
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.SessionDue0_LowRes;
							else
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.SessionDue0;
						}
						else
						{
							if (LowRes)
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MicropauseDueNew0_LowRes;
							else
								this.sysTrayIcon.Icon = BeltaZa.Client.RichClient.Properties.Resources.MicropauseDueNew0;
						}
					}
					break;
			}
			// This is the stop rule. Once the configured number of full cycles has passed,
			// SystemTrayStaticIcon stops this timer and sets the static icon. If the matching
			// FlashSystemTrayIcon setting is Always, the animation never stops. Nothing in this
			// method resets the repeat count.
			if (messageAnimating)
			{
				// For example, with a repeat setting of 3 and both counters starting at 0, the
				// static icon returns on the 12th tick, which completes the third cycle.
				if (this.alertAnimationIconsRepeat >= Properties.Settings.Default.FormHidden_NumAlertAnimationIconRepeats && DataAccess.MessageNotification__FlashSystemTrayIcon != BeltaZa.Framework.Universal.Enums.Enums.FlashSystemTrayIcon.Always)
				{
					SystemTrayStaticIcon();
				}
			}
			else
			{
				if (GlobalVariables.SessionDue)
				{
					if (this.alertAnimationIconsRepeat >= Properties.Settings.Default.FormHidden_NumAlertAnimationIconRepeats && DataAccess.ActivityNotification__FlashSystemTrayIcon != BeltaZa.Framework.Universal.Enums.Enums.FlashSystemTrayIcon.Always)
					{
						SystemTrayStaticIcon();
					}
				}
				else
				{
					if (this.alertAnimationIconsRepeat >= Properties.Settings.Default.FormHidden_NumAlertAnimationIconRepeats && DataAccess.MicroNotification__FlashSystemTrayIcon != BeltaZa.Framework.Universal.Enums.Enums.FlashSystemTrayIcon.Always)
					{
						SystemTrayStaticIcon();
					}
				}
			}
		}

		/// <summary>
		/// Creates a ClientApplication with the default home tab view.
		/// Used when launched with an action argument (ie PLAY), to call SpawnClientApplication(...) 
		/// to determine what actions are taken when starting the Client Application. (Alert, etc...)
		/// </summary>
		public void SpawnClientApplicationBasic()
		{
			// Update the System Tray
			GlobalVariables.MainFormRunning = true;
			GlobalVariables.MainFormStarted = DateTime.Now;
			GlobalVariables.MainForm.Show();
			// Resetting WindowState after Show restores the window if it was minimized.
			GlobalVariables.MainForm.WindowState = FormWindowState.Normal;
			GlobalVariables.MainForm.BringToFront();
			GlobalVariables.MainForm.Activate();
			SuspendMonitoring();
		}

		/// <summary>
		/// Brings the Client Application to the forefront and focuses on the Browser
		/// </summary>
		public void ActivateClientApplication()
		{
			// An empty action only raises the window and starts no tab-switch timer.
			this.ActivateClientApplication(string.Empty);
		}

		/// <summary>
		/// Brings the Client Application to the forefront and focuses on the Browser
		/// </summary>
		/// <param name="actionName">The action that triggered this load (Eg. "Play")</param>
		public void ActivateClientApplication (string actionName)
		{
			// A form that is null or already disposed is left alone.
			if (GlobalVariables.MainForm != null && !GlobalVariables.MainForm.IsDisposed)
			{
				GlobalVariables.MainForm.WindowState = FormWindowState.Normal;
				GlobalVariables.MainForm.BringToFront();
				GlobalVariables.MainForm.Activate();

				// Ensures that this is not called if the content is still loading
				if (actionName == "session" || actionName == "micropause")
				{
					// This is a one-shot 500 ms timer, and each call creates its own. The tick
					// handler disables and disposes it.
					System.Windows.Forms.Timer ActivationTimer = new System.Windows.Forms.Timer();
					ActivationTimer.Interval = 500;
					ActivationTimer.Tick += new EventHandler(this.activationTimer_Tick);
					ActivationTimer.Start();
				}
			}
		}

		/// <summary>
		/// Runs once per timer. It switches to the home tab only when no session or micropause is
		/// in progress, then disposes the timer. The sender must be a System.Windows.Forms.Timer
		/// because of the casts.
		/// </summary>
		private void activationTimer_Tick(object sender, EventArgs e)
		{
			// Attempts to prevent unwanted focus changes
			if (GlobalVariables.MainForm.SessionInProgress == false && GlobalVariables.MainForm.MicroInProgress == false)
				GlobalVariables.MainForm.SetTabHomeDirect();

			((System.Windows.Forms.Timer)sender).Enabled = false;
			((System.Windows.Forms.Timer)sender).Dispose();
		}

		
		/// <summary>
		/// Creates a ClientApplication during System Startup, to determine what (if any) actions are taken when starting the Client Application. (Alert, etc...)
		/// </summary>
		public void SpawnClientApplicationStartup()
		{
			// Create the Location string required to access the website which triggers the startup initialization (such as servercheck, etc)
			StringBuilder LocationStartup = new StringBuilder();
			// ServerPath is used as a prefix with "Login.aspx" appended directly, so it needs its
			// trailing separator.
			LocationStartup.Append(Properties.Settings.Default.ServerPath);
			LocationStartup.Append("Login.aspx?");
			LocationStartup.Append("user=");
			// Values are URL-encoded so that characters such as & or spaces cannot split the query
			// string.
			LocationStartup.Append(HttpUtility.UrlEncode(GlobalVariables.UserName));
			LocationStartup.Append("&");
			LocationStartup.Append("pass=");
			LocationStartup.Append(HttpUtility.UrlEncode(GlobalVariables.Password));
			LocationStartup.Append("&");
			LocationStartup.Append("source=rich");
			LocationStartup.Append("&");
			// Options are single flags concatenated with no separator. "nl" takes two letters, so
			// with all four set the value reads "spnlw".
			LocationStartup.Append("options=");
			if (Properties.Settings.Default.Program_SampleStatistics)
				LocationStartup.Append("s");
			if (Properties.Settings.Default.Program_PresentationMode)
				LocationStartup.Append("p");
			if (this.systemStartupLaunch)
				LocationStartup.Append("nl");
			if (Properties.Settings.Default.Program_SetupWizard)
			{
				LocationStartup.Append("w");
				BeltaZa.Universal.OSUtilities.OperatingSystem AucdOS = BeltaZa.Universal.OSUtilities.DetermineOS();
				// The version parameter is sent only with the setup wizard flag and a known OS.
				// Any known OS other than XP or Vista is reported as win7.
				if (AucdOS != BeltaZa.Universal.OSUtilities.OperatingSystem.Unknown)
				{
					LocationStartup.Append("&version=");
					if (AucdOS == BeltaZa.Universal.OSUtilities.OperatingSystem.XP)
						LocationStartup.Append("winXP");
					else if (AucdOS == BeltaZa.Universal.OSUtilities.OperatingSystem.Vista)
						LocationStartup.Append("winVista");
					else
						LocationStartup.Append("win7");
				}
			}

			// The form is created and stored here but not shown.
			GlobalVariables.MainForm = new Main(LocationStartup.ToString());
			GlobalVariables.MainFormStarted = DateTime.Now;
		}

		/// <summary>
		/// Creates the ClientApplication main form, and presents it to the User, on last reminder expiration.
		/// </summary>
		public void SpawnClientApplication(string cmdLineArgs)
		{
			// Flags to determine what is performed
			bool ClientInitialized = false;
			bool AutoLaunch = false;
			bool ChangesRegistered = false;
			bool UnscheduledLaunch = false;

			// Split out the arguments passed (recycled)
			string[] arguments = cmdLineArgs.Split(' ');

			// Ensure the icon remains static during all operations
			if (this.iconAnimateTimer.Enabled)
				SystemTrayStaticIcon();

			// Determine if the browser must be initialized (Country Switch)
			if (GlobalVariables.ShowBrowserStartup == true)
			{
				// The startup request is consumed once here, so a later call does not force the
				// browser again.
				ClientInitialized = true;
				GlobalVariables.ShowBrowserStartup = false;
			}

			// Every argument is processed in order, so several switches can combine. Unknown
			// arguments are ignored.
			foreach (var arg in arguments)
			{
				switch (arg)
				{
					// Each occurrence counts one micropause and routes through the micropause
					// frequency check.
					case spawnClientMicropause:
						GlobalVariables.MicroPauseCount++;
						AutoLaunch = true;
						break;
					case spawnClientOptionsBase:
						GlobalVariables.MainForm.SetTabOptions();
						ClientInitialized = true;
						break;
					case spawnClientOptionsBullet:
						GlobalVariables.MainForm.SetTabOptionsBullets();
						ClientInitialized = true;
						break;
					case spawnClientOptionsLibrary:
						UnscheduledLaunch = true;
						ClientInitialized = true;
						break;
					case "/A":
						ClientInitialized = true;
						break;
					// /M forces the form up only when nothing is due. When something is due, the
					// check at the end of argument handling forces it anyway.
					case "/M":
						if (GlobalVariables.SessionDue == false && GlobalVariables.MicroPauseDue == false)
							ClientInitialized = true;
						break;
					case spawnClientOptionsSessionNotification:
						GlobalVariables.MainForm.SetTabOptionsSessions();
						ClientInitialized = true;
						break;
					// This also sets MicroPause and ChangesRegistered, so the later reset at the
					// end of argument handling leaves MicroPause on.
					case spawnClientOptionsMicroNotification:
						GlobalVariables.MainForm.SetTabOptionsMicro();
						GlobalVariables.MicroPause = true;
						ChangesRegistered = true;
						ClientInitialized = true;
						break;
					default:
						break;
				}
			}

			// Anything already due forces the form to be shown, whatever arguments were passed.
			if (GlobalVariables.SessionDue || GlobalVariables.MicroPauseDue)
				ClientInitialized = true;

			// A true ClientInitialized makes the schedule check return true at once, so no prompt
			// or frequency limit applies.
			bool scheduledLaunch = this.SpawnClientApplicationScheduleCheck(AutoLaunch, ClientInitialized);

			// Ensures the correct page is displayed when cycling back, 
			// go to this in both scenarios becomes its not smart enough to check all conditions.
			if (cmdLineArgs.Length == 0 || cmdLineArgs.Contains(spawnClientMicropause) || 
							cmdLineArgs.Contains("/H") || cmdLineArgs.Contains("/M"))
			{
				if (scheduledLaunch)
					GlobalVariables.MainForm.SetTabHome();
			}

			// Ensure the MicroPause is set correctly (these can be differing)
			if (AutoLaunch == false && ChangesRegistered == false && GlobalVariables.MicroPause == true)
				GlobalVariables.MicroPause = false;

			// Update the System Tray
			GlobalVariables.MainForm.ReminderScheduled();

			if (scheduledLaunch)
			{
				GlobalVariables.MainForm.Visible = true;
				GlobalVariables.MainForm.WindowState = FormWindowState.Normal;
				GlobalVariables.MainFormRunning = true;

				// Update the System Tray
				SuspendMonitoring();

				// Play the audio for the alert
				if (UnscheduledLaunch == false)
					GlobalVariables.MainForm.ReminderPlay();

				// Setting TopMost briefly lifts the window above other applications. Clearing it
				// again keeps the window from staying always on top.
				GlobalVariables.MainForm.TopMost = true;
				GlobalVariables.MainForm.Focus();
				GlobalVariables.MainForm.BringToFront();
				GlobalVariables.MainForm.TopMost = false;
			}

		}
		/// <summary>
		/// Decides whether the main form may be shown now, and returns true to show it. A true
		/// autoUnscheduled skips every check. Otherwise the last launch time is compared with the
		/// allowed frequency, and if it is too soon the user may be asked to confirm an early
		/// start.
		/// </summary>
		private bool SpawnClientApplicationScheduleCheck(bool microAttempt, bool autoUnscheduled)
		{
			if (autoUnscheduled == true)
				return true;

			if (microAttempt == false)
			{
				// For example, with a frequency of 30 and a last session launch at 10:00, a
				// session is allowed without a prompt only after 10:30. This branch never updates
				// lastSessionLaunched.
				if (DateTime.Now > lastSessionLaunched.Add(new TimeSpan(0, DataAccess.SessionControl__AllowedSessionFrequency, 0)))
				{
					if (firstClientLaunch)
						firstClientLaunch = false; // Only used during the first launch, this determines if an message prompt is displayed
					return true;
				}
				else
				{
					// Displays the message prompt, asking to try again
					int TotalMinutes;
					// The flag stops a second prompt from opening while one is showing. A
					// reentrant call returns false and shows nothing.
					if (GlobalVariables.ScheduleBoxDisplayed == false)
					{
						GlobalVariables.ScheduleBoxDisplayed = true;
						TotalMinutes = (int)DateTime.Now.Subtract(lastSessionLaunched).TotalMinutes;
						// This keeps the message from saying 0 minutes.
						if (TotalMinutes == 0)
							TotalMinutes = 1;
						BeltaZaMessageBox info = new BeltaZaMessageBox(Properties.Resources.Generic_UnscheduledSessionTitle, string.Format(Properties.Resources.Generic_UnscheduledSessionDesc,TotalMinutes), BeltaZaMessageBox.Status.info, MessageBoxButtons.OKCancel);
						DialogResult infoResult = DialogResult.Cancel;
						// This setting skips the dialog and behaves as if OK were pressed. It
						// applies to sessions only, because the micropause branch always prompts.
						if (Properties.Settings.Default.FormHidden_NoUnscheduledPrompt == true)
							infoResult = DialogResult.OK;
						else
							infoResult = info.ShowDialog();
						info.Dispose();
						// The flag is cleared before either outcome is handled, so both OK and
						// Cancel release it.
						GlobalVariables.ScheduleBoxDisplayed = false;
						if (infoResult == DialogResult.OK)
						{
							if (firstClientLaunch)
								firstClientLaunch = false; // Only used during the first launch, this determines if an message prompt is displayed
							GlobalVariables.MainForm.ReminderUnscheduled();
							return true;
						}
						else
						{
							info.Dispose();
							return false;
						}
					}
					else
					{
						return false;
					}
				}
			}
			else
			{
				// Micropauses use the same AllowedSessionFrequency minutes, measured from
				// lastMicroLaunched, and this branch moves that time forward on success.
				if (DateTime.Now > lastMicroLaunched.Add(new TimeSpan(0, DataAccess.SessionControl__AllowedSessionFrequency, 0)))
				{
					lastMicroLaunched = DateTime.Now;
					return true;
				}
				else
				{
					// Displays the message prompt, asking to try again
					int TotalMinutes;
					if (GlobalVariables.ScheduleBoxDisplayed == false)
					{
						GlobalVariables.ScheduleBoxDisplayed = true;
						TotalMinutes = (int)DateTime.Now.Subtract(lastMicroLaunched).TotalMinutes;
						if (TotalMinutes == 0)
							TotalMinutes = 1;
						BeltaZaMessageBox info = new BeltaZaMessageBox(Properties.Resources.Generic_UnscheduledMicroTitle, string.Format(Properties.Resources.Generic_UnscheduledMicroDesc,TotalMinutes), BeltaZaMessageBox.Status.info, MessageBoxButtons.OKCancel);
						if (info.ShowDialog() == DialogResult.OK)
						{
							GlobalVariables.ScheduleBoxDisplayed = false;
							info.Dispose();
							// On the first launch an accepted micropause does not move
							// lastMicroLaunched, and only the first-launch flag is cleared.
							if (firstClientLaunch)
								firstClientLaunch = false; // Only used during the first launch, this determines if an message prompt is displayed
							else
								lastMicroLaunched = DateTime.Now;
							GlobalVariables.MainForm.ReminderUnscheduled();
							return true;
						}
						else
						{
							GlobalVariables.ScheduleBoxDisplayed = false;
							info.Dispose();
							return false;
						}
					}
					else
					{
						return false;
					}
				}
			}
		}

		/// <summary>
		/// Attempts to secure all settings of the system, prior to closing.
		/// </summary>
		private void ApplicationClose()
		{
			// Suspend monitoring such that it doesnt cause odd events on shutdown
			SuspendMonitoring();

			// Save any unsaved cache data
			RegisterMouseKeyUsageCache();

			// Stop all running timers
			if (sessionScheduledTimesTimer != null)
				sessionScheduledTimesTimer.Stop();
			// Timers are stopped only after monitoring is suspended and the cache is saved. Each
			// timer is null-checked because any of them may never have been created.
			if (sessionPeriodicIntervalTimer != null)
				sessionPeriodicIntervalTimer.Stop();
			if (sessionReminderTimer != null)
				sessionReminderTimer.Stop();
			if (microPauseScheduledTimesTimer != null)
				microPauseScheduledTimesTimer.Stop();
			if (microPausePeriodicIntervalTimer != null)
				microPausePeriodicIntervalTimer.Stop();
			if (bulletBreakPeriodicIntervalTimer != null)
				bulletBreakPeriodicIntervalTimer.Stop();
			if (mouseCheckTimer != null)
				mouseCheckTimer.Stop();
			if (keyCheckTimer != null)
				keyCheckTimer.Stop();
			if (mouseKeyReset != null)
				mouseKeyReset.Stop();
			if (timeWithoutBreak != null)
				timeWithoutBreak.Stop();
			if (timeWithoutBreakMicro != null)
				timeWithoutBreakMicro.Stop();
			if (continuousActivityTimer != null)
				continuousActivityTimer.Stop();
			if (iconAnimateTimer != null)
				iconAnimateTimer.Stop();
			if (cacheUpdateTimer != null)
				cacheUpdateTimer.Stop();
			if (patientCacheSaveTimer != null)
				patientCacheSaveTimer.Stop();
			if (webClientChangesTimer != null)
				webClientChangesTimer.Stop();

			// Dispose any resources in use.
			if (slideUp != null)
				slideUp.Dispose();
			if (slideBullet != null)
				slideBullet.Dispose();

			// Ensure the debug logger is also closed too.
			CloseDebugging();
		}


		/// <summary>
		/// Enhances the rounding functionality of .NET by working with an uneven denominator,
		/// ie round to nearest .5
		/// </summary>
		/// <param name="value">The value to round</param>
		/// <param name="digits">The number of digits to round to (can be negative)</param>
		/// <returns>The newly rounded value</returns>
		private double FunctionRound(double value, int digits)
		{
			// If not negative there is nothing to do
			if (digits >= 0)
				return Math.Round(value, digits);

			// Adjust this (~ the same a changing -1 to 9 )
			double mod = Math.Pow(10, -digits);

			// Round it normally
			return Math.Round(value / mod, 0) * mod;
		}

		/// <summary>
		/// Plays the particular audio file which signals an event (such as timer reminder alert).
		/// </summary>
		/// <param name="audioFile">The full path to the audio to be played including filename and extension</param>
		private void FunctionAlertTone(System.IO.FileInfo audioFile)
		{
			// Get out if we are not going to play it
			if (!audioFile.Exists)
				return;

			// Make sure we have a fresh open
			this.audioPlayer.Close();
			
			// Open and play the specified file
			audioPlayer.Open(audioFile.FullName);

			// Set the controls to full volume
			audioPlayer.MasterVolume = 1000; //1000 is full
			
			// Begin the playing of the audio file
			audioPlayer.Play(false);

			return;
		}

		/// <summary>
		/// Converts a TimeSpan Structure into a friendly textual description.
		/// </summary>
		/// <param name="difference">The timespan object to convert</param>
		/// <returns>A string holding the textual description</returns>
		private string FunctionConvertTimespanToText(System.TimeSpan difference)
		{
			bool HasDays = false;
			bool HasHours = false;
			System.Text.StringBuilder Converted = new System.Text.StringBuilder();

			// Configure the absolute minimum
			if (difference.Days > 0)
			{
				if (difference.Days == 1)
					Converted.Append("1 day");
				else
				{ 
					Converted.Append(difference.Days);
					Converted.Append(" days");
				}
				Converted.Append(", ");
				HasDays = true;
			}
			if (difference.Hours > 0)
			{
				if (difference.Hours == 1)
					Converted.Append("1 hr");
				else
				{
					Converted.Append(difference.Hours);
					Converted.Append(" hrs");
				}
				Converted.Append(", ");
				HasHours = true;
			}
			// When both days and hours are present, the trailing ", " is dropped and minutes are
			// omitted. For example, 1 d 2 h 5 m gives "1 day, 2 hrs".
			if (HasDays == true && HasHours == true)
			{
				Converted.Remove(Converted.Length - 2, 2);
			}
			else
			{
				// Otherwise minutes are appended. For example, 2 h 5 m gives "2 hrs, 5 mins", and
				// 3 d 0 h 5 m gives "3 days, 5 mins".
				if (difference.Minutes > 0)
				{
					if (difference.Minutes == 1)
						Converted.Append("1 min");
					else
					{
						Converted.Append(difference.Minutes);
						Converted.Append(" mins");
					}
				}
				else
				{
					// With no minutes, only the trailing separator is removed, so exactly 2 days
					// gives "2 days".
					if ((Converted.Length - 2) >= 0)
						Converted.Remove(Converted.Length - 2, 2);
				}
			}
			// Spans under one minute and negative spans (all components are at most 0) both give
			// "<1 minute". Seconds are dropped, not rounded.
			if (Converted.ToString() == string.Empty)
				Converted.Append("<1 minute");
			// Return the complete string
			return Converted.ToString();
		}

		/// <summary>
		///  Returns the current date as a friendly description (showing it with dates and hours/minutes).
		/// </summary>
		/// <param name="currentDate">The date to convert</param>
		/// <returns>A string holding the textual description</returns>
		public static string FunctionConvertDateToText(DateTime currentDate)
		{
			// Only the 12-hour time is returned, for example 14:05 becomes "2:05 PM". The AM/PM
			// designator follows the current culture.
			return currentDate.ToString("h:mm tt");
		}

		/// <summary>
		/// Returns the difference between the previous date and current date as a particular friendly
		/// textual description.
		/// </summary>
		/// <param name="previous">The date to compare from</param>
		/// <returns>A string holding the textual description</returns>
		private string FunctionConvertTimespanToText(DateTime previous)
		{
			// A previous date in the future gives a negative span, which the overload reports as
			// "<1 minute".
			TimeSpan difference = DateTime.Now.Subtract(previous);
			return this.FunctionConvertTimespanToText(difference);
		}

		/// <summary>
		/// Strips any BeltaZa supported html tags from the provided string.
		/// </summary>
		/// <param name="html">The string to pass</param>
		/// <returns>A string minus all BeltaZa supported html tags</returns>
		public static string FunctionHTMLStripTags(string html)
		{
			// First decode the input
			string HTMLStripped = HttpUtility.HtmlDecode(html);

			// Parse out
			HTMLStripped = HTMLStripped.Replace("<br>", Environment.NewLine);
			// Decoding happens first, so entity-encoded tags become real tags and are turned into
			// newlines here. The named replacements must run before the generic regex, which would
			// otherwise delete these tags without leaving line breaks.
			HTMLStripped = HTMLStripped.Replace("<BR>", Environment.NewLine);
			HTMLStripped = HTMLStripped.Replace("<Br>", Environment.NewLine);
			HTMLStripped = HTMLStripped.Replace("<p>", string.Empty);
			HTMLStripped = HTMLStripped.Replace("<P>", string.Empty);
			HTMLStripped = HTMLStripped.Replace("</p>", Environment.NewLine + Environment.NewLine);
			HTMLStripped = HTMLStripped.Replace("</P>", Environment.NewLine + Environment.NewLine);
			HTMLStripped = HTMLStripped.Replace("<h4>", string.Empty);
			HTMLStripped = HTMLStripped.Replace("<h4>", string.Empty);
			HTMLStripped = HTMLStripped.Replace("</h4>", Environment.NewLine + Environment.NewLine);
			HTMLStripped = HTMLStripped.Replace("</h4>", Environment.NewLine + Environment.NewLine);
			HTMLStripped = HTMLStripped.Replace("<b>", string.Empty);
			HTMLStripped = HTMLStripped.Replace("</b>", string.Empty);
			HTMLStripped = HTMLStripped.Replace("<i>", string.Empty);
			HTMLStripped = HTMLStripped.Replace("</i>", string.Empty);
			HTMLStripped = HTMLStripped.Replace("<ul>", Environment.NewLine + Environment.NewLine);
			HTMLStripped = HTMLStripped.Replace("</ul>", string.Empty);
			HTMLStripped = HTMLStripped.Replace("<li>", " - ");
			HTMLStripped = HTMLStripped.Replace("</li>", Environment.NewLine);
			// In case of bad input, parse these too
			HTMLStripped = HTMLStripped.Replace("{br}", Environment.NewLine);
			HTMLStripped = HTMLStripped.Replace("{BR}", Environment.NewLine);
			HTMLStripped = HTMLStripped.Replace("{Br}", Environment.NewLine);
			HTMLStripped = HTMLStripped.Replace("{p}", string.Empty);
			HTMLStripped = HTMLStripped.Replace("{P}", string.Empty);
			HTMLStripped = HTMLStripped.Replace("{/p}", Environment.NewLine + Environment.NewLine);
			HTMLStripped = HTMLStripped.Replace("{/P}", Environment.NewLine + Environment.NewLine);
			HTMLStripped = HTMLStripped.Replace("{b}", string.Empty);
			HTMLStripped = HTMLStripped.Replace("{/b}", string.Empty);
			HTMLStripped = HTMLStripped.Replace("{i}", string.Empty);
			HTMLStripped = HTMLStripped.Replace("{/i}", string.Empty);
			HTMLStripped = HTMLStripped.Replace("{ul}", Environment.NewLine + Environment.NewLine);
			HTMLStripped = HTMLStripped.Replace("{/ul}", string.Empty);
			HTMLStripped = HTMLStripped.Replace("{li}", " - ");
			HTMLStripped = HTMLStripped.Replace("{/li}", Environment.NewLine);
			HTMLStripped = HTMLStripped.Replace("{h4}", string.Empty);
			HTMLStripped = HTMLStripped.Replace("{h4}", string.Empty);
			HTMLStripped = HTMLStripped.Replace("{/h4}", Environment.NewLine + Environment.NewLine);
			HTMLStripped = HTMLStripped.Replace("{/h4}", Environment.NewLine + Environment.NewLine);

			// Match ANY html
			Regex HTMLRegex = new Regex("<[^>]*>");
			// Any tag still present is removed, including case variants not listed above, such as
			// "<bR>", which then leave no newline.
			HTMLStripped = HTMLRegex.Replace(HTMLStripped, "");

			// Clean it up now
			HTMLRegex = new Regex("(\\r\\n)+\\s*(\\r\\n)+");
			// A run of two or more CRLFs, with optional whitespace between them, collapses to one
			// newline. So the paragraph breaks added above end up as single line breaks.
			HTMLStripped = HTMLRegex.Replace(HTMLStripped, Environment.NewLine);

			// Chance it starts with a newline
			if (HTMLStripped.StartsWith(Environment.NewLine))
				HTMLStripped = HTMLStripped.Substring(2);

			// Return the processed string
			return HTMLStripped;
		}

		/// <summary>
		/// Converts a numbering figure (1,2,..) into its positional numeric(1st,2nd,..)
		/// </summary>
		/// <param name="position">The integer to convert</param>
		/// <returns>The positional numeric</returns>
		private string FunctionRetrievePositionalNumeric(int position)
		{
			string pos = position.ToString();

			// The teens are checked first, so 11, 12, 13 and 112 get "th", while 21 gives "21st".
			// A value of 0 gives "0th", and -2 gives "-2nd".
			if (pos.EndsWith("11") || pos.EndsWith("12") || pos.EndsWith("13"))
				pos = pos + "th";
			else if (pos.Substring(pos.Length - 1, 1) == "1")
				pos = pos + "st";
			else if (pos.Substring(pos.Length - 1, 1) == "2")
				pos = pos + "nd";
			else if (pos.Substring(pos.Length - 1, 1) == "3")
				pos = pos + "rd";
			else
				pos = pos + "th";

			return pos;
		}

		/// <summary>
		/// Rounds a particular date to the nearest half hour (either on, or half past)
		/// </summary>
		/// <param name="dat">The DateTime to convert</param>
		/// <returns>The compensated DateTime</returns>
		private DateTime FunctionRoundDateToHalfHour(DateTime dat)
		{
			// Minutes 0 to 29 map to :00 and 30 to 59 map to :30. For example, 10:30 gives 10:30
			// and 10:20 gives 10:00. Seconds are dropped, and the result's Kind is Unspecified.
			DateTime returnValue = DateTime.MinValue;

			// Compensate the date (such that it only checks to half hour precisions)
			if (dat.Minute >= 30)
				returnValue = new System.DateTime(dat.Year, dat.Month, dat.Day, dat.Hour, 30, 0);
			else
				returnValue = new System.DateTime(dat.Year, dat.Month, dat.Day, dat.Hour, 00, 0);

			return returnValue;
		}

		private void MenuHelp_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Starts a new Session
		/// </summary>
		private void MenuStartSession_Click(object sender, EventArgs e)
		{
			// Detect why a forced session was launched
			if (GlobalVariables.MicroPauseDue)
			{
				// When a micropause is due, the session menu item runs the micropause instead.
				ExecuteTriggerActionManual("micropause");
				return;
			}
			else if(GlobalVariables.SessionDue == false && GlobalVariables.MainFormRunning == false)
			{
				// A manual session is recorded, and urgency reset, only when nothing is due and
				// the main form is not running.
				GlobalVariables.LastReminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.ManualSession;
				GlobalVariables.UrgencyLevel = 0;
			}
			if (GlobalVariables.MainForm.TabMicroActivated() == false)
				GlobalVariables.MainForm.ReminderAdjustAction("session");

			// Unscheduled setup runs only when no session is due and the session tab is not
			// already active. The timer's Tag carries the action, and the retrieval count restarts
			// at 0 for each new timer.
			if (GlobalVariables.SessionDue == false && GlobalVariables.MainForm.TabSessionActivated() == false)
			{
				// Forces an unscheduled session to start. (this will ensure that the client form is created prior to performing the actions)
				lastAction = "session";
				lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Manual;
				int ReminderIdentifier = this.RetrieveReminderIdentifier(lastAction, lastTriggerAction);
				GlobalVariables.MainForm.ReminderInitialize(ReminderIdentifier);

				System.Windows.Forms.Timer RetrieveContentTimer = new System.Windows.Forms.Timer();
				RetrieveContentTimer.Tag = "session";
				RetrieveContentTimer.Interval = 100;
				RetrieveContentTimer.Tick += new EventHandler(this.ExecuteUnscheduledContent_Tick);
				this.reminderContentRetrievalCount = 0;
				RetrieveContentTimer.Start();
			}
			
			// If the micropause tab is already active, the micropause continues instead of
			// starting a session.
			if (!GlobalVariables.MainForm.TabMicroActivated())
				ExecuteTriggerActionManual("session");
			else
				ExecuteTriggerActionManual("micropause");
		}

		/// <summary>
		/// Starts a new Micro pause
		/// </summary>
		private void systemTrayMenuStartMicropause_Click(object sender, EventArgs e)
		{
			// Detect why a forced session was launched
			if (GlobalVariables.SessionDue)
			{
				// When a session is due, the micropause menu item runs the session instead.
				ExecuteTriggerActionManual("session");
				return;
			}
			else if (GlobalVariables.MicroPauseDue == false && GlobalVariables.MainFormRunning == false)
			{
				GlobalVariables.LastReminderAction = BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.ManualMicropause;
				GlobalVariables.UrgencyLevel = 0;
			}

			if (GlobalVariables.MainForm.TabSessionActivated() == false)
				GlobalVariables.MainForm.ReminderAdjustAction("micropause");

			// This mirrors the session case. Setup happens only when no micropause is due and its
			// tab is not active.
			if (GlobalVariables.MicroPauseDue == false && GlobalVariables.MainForm.TabMicroActivated() == false)
			{
				// Forces an unscheduled micropause to start
				lastAction = "micropause";
				lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.Manual;
				int ReminderIdentifier = this.RetrieveReminderIdentifier(lastAction, lastTriggerAction);
				GlobalVariables.MainForm.ReminderInitialize(ReminderIdentifier);

				System.Windows.Forms.Timer RetrieveContentTimer = new System.Windows.Forms.Timer();
				RetrieveContentTimer.Tag = "micropause";
				RetrieveContentTimer.Interval = 100;
				RetrieveContentTimer.Tick += new EventHandler(this.ExecuteUnscheduledContent_Tick);
				this.reminderContentRetrievalCount = 0;
				RetrieveContentTimer.Start();
			}
			// If the session tab is already active, the session continues instead of the
			// micropause.
			if (!GlobalVariables.MainForm.TabSessionActivated())
				ExecuteTriggerActionManual("micropause");
			else
				ExecuteTriggerActionManual("session");
		}

		/// <summary>
		/// Initiates a check for waiting messages from providers
		/// </summary>
		private void MenuCheckForMessages_Click(object sender, EventArgs e)
		{
			// Force the session data to be pushed immediately
			GlobalVariables.MainForm.AbandonSession();
			// The session is abandoned before the reload, so its data is pushed first.
			GlobalVariables.MainForm.reloadBrowser();
		}

		/// <summary>
		/// Opens the Options content
		/// </summary>
		private void MenuOptions_Click(object sender, EventArgs e)
		{
			// Compensate for starting the app from basic mode (due to some initialization changes)
			if (this.DownloadingContent == true || Properties.Settings.Default.Program_SetupWizard == true)
				SpawnClientApplicationBasic();
			else
				SpawnClientApplication(spawnClientOptionsBase);
		}

		/// <summary>
		/// Opens the Bullet options content
		/// </summary>
		public void MenuOptionsBullet_Click(object sender, EventArgs e)
		{
			SpawnClientApplication(spawnClientOptionsBullet);
		}

		public void MenuOptionsSessionNotification_Click(object sender, EventArgs e)
		{
			SpawnClientApplication(spawnClientOptionsSessionNotification);
		}

		public void MenuOptionsMicropauseNotification_Click(object sender, EventArgs e)
		{
			SpawnClientApplication(spawnClientOptionsMicroNotification);
		}

		/// <summary>
		/// Exits the Client Application
		/// </summary>
		private void MenuExit_Click(object sender, EventArgs e)
		{
			// Confirm we want to exit
			BeltaZaMessageBox exitBox = new BeltaZaMessageBox(Properties.Resources.FormHidden_ExitCaption, Properties.Resources.FormHidden_ExitText, BeltaZaMessageBox.Status.custom, MessageBoxButtons.OKCancel);
			exitBox.StatusImage = Properties.Resources.question32;
			DialogResult exitBoxResult = exitBox.ShowDialog();
			// The result is read before the dialog is disposed.
			exitBox.Dispose();
			
			if (exitBoxResult == DialogResult.OK)
			{
				// Cleanup runs before exit. Application.Exit raises FormClosing on open forms, so
				// closeProcessed must already be set when it runs.
				ApplicationClose();
				closeProcessed = true;

				Application.Exit();
			}
		}

		/// <summary>
		/// Updates the preferences
		/// </summary>
		private void systemTrayMenuPlayAlertSound_CheckedChanged(object sender, EventArgs e)
		{
			// Every check change is pushed straight to the main form, which must exist at that
			// point.
			GlobalVariables.MainForm.SetPreferencesTonesEnabled(systemTrayMenuPlayAlertSound.Checked);
		}
	}

	
}
