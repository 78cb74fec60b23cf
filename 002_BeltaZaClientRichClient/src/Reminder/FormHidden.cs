/*
 * Declares the state of a hidden Windows Forms window that owns a system tray icon and its context
 * menu, with menu items for sessions, micropauses, delays, enabling and disabling, demonstrations,
 * help and exit. The fields fall into parallel groups for sessions, micropauses and bullet breaks,
 * each with scheduled time strings, a periodic interval and Windows Forms timers. Unsigned
 * counters for keyboard, mouse and error events come in separate sets for sessions, micropauses, a
 * cache and the reminder, next to thresholds and last seen values that are compared against them.
 * Win32 imports read and write window styles and query the foreground window. Dispose releases the
 * component container before the base form cleans up.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;

using BeltaZa.SystemHooks;

namespace BeltaZa.Client.RichClient.Reminder
{
    public partial class FormHidden : Form
    {
        /// <summary>
        /// Command line style switch strings, each starting with a slash; the private ones can only
        /// be used inside this class.
        /// </summary>
        private const string spawnClientMicropause = "/MicroPause";
        /// <summary>
        /// Public const strings are copied into every assembly that references them at compile
        /// time, so changing this value needs those callers rebuilt too.
        /// </summary>
        public const string spawnClientOptionsBullet = "/Ob";
        private const string spawnClientOptionsBase = "/O";
        private const string spawnClientOptionsSessionNotification = "/Os";
        private const string spawnClientOptionsMicroNotification = "/Om";
        /// <summary>
        /// Public const like the bullet switch above, so the same rebuild rule applies to callers
        /// outside this class.
        /// </summary>
        public const string spawnClientOptionsLibrary = "/L";

        /// <summary>
        /// Container that Dispose releases; anything registered in it is freed together with the
        /// form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip systemTrayMenu;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuStartSession;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuStartMicropause;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuRemindAgain;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuDelay1;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuDelay2;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuDelay3;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuDelay4;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuDelay5;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuDelay6;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuDelay7;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuDelay8;
        private System.Windows.Forms.ToolStripSeparator systemTrayMenuSep1;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuPlayAlertSound;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuSessionsEnabled;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuFullSessionsEnabled;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuMicropausesEnabled;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuBulletBreaksEnabled;
        private System.Windows.Forms.ToolStripSeparator systemTrayMenuSep4;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuEnableAll;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuDisableAll;
        private System.Windows.Forms.ToolStripSeparator systemTrayMenuSep2;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuReadMessage;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuCheck;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuOptions;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuHelp;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuExit;
        private System.Windows.Forms.ToolStripSeparator systemTrayMenuSep3;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuDemonstration;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuDemonstrationMessage;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuDemonstrationSession;
        private System.Windows.Forms.ToolStripMenuItem periodicToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem scheduledToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem keyboardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mouseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem keyboardOrMouseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem keyboardAndMouseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem continuousActivityToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuDemonstrationMicropause;
        private System.Windows.Forms.ToolStripMenuItem periodicToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem keyboardToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mouseToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem keyboardOrMouseToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem keyboardAndMouseToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem continuousActivityToolStripMenuItem1;
        /// <summary>
        /// Public, so code outside the form can show, hide or change the tray icon; a NotifyIcon
        /// that is not disposed or hidden can stay in the tray until the mouse passes over it.
        /// </summary>
        public System.Windows.Forms.NotifyIcon sysTrayIcon;

        private bool systemStartupLaunch;

        /// <summary>
        /// Times are kept as strings, so any comparison with the clock depends on the text format
        /// they are stored in.
        /// </summary>
        List<string> sessionScheduledTimes;
        int sessionPeriodicInterval;
        /// <summary>
        /// Windows Forms timers raise Tick on the UI thread, so their handlers can change menu
        /// items and labels without Invoke.
        /// </summary>
        System.Windows.Forms.Timer sessionScheduledTimesTimer;
        System.Windows.Forms.Timer sessionPeriodicIntervalTimer;

        private bool activeReminder;

        List<string> microPauseScheduledTimes;
        int microPausePeriodicInterval;
        System.Windows.Forms.Timer microPauseScheduledTimesTimer;
        System.Windows.Forms.Timer microPausePeriodicIntervalTimer;

        List<string> bulletBreakScheduledTimes;
        int bulletBreakPeriodicInterval;
        System.Windows.Forms.Timer bulletBreakPeriodicIntervalTimer;
        int numberBulletsDisplayed;
        int bulletContentRetrievalCount;

        private bool mouseKeyEitherLimit;
        private bool mouseKeyStandalone;
        
        private bool mouseKeyEitherLimitMicro;
        private bool mouseKeyStandaloneMicro;

        private bool resetKeyAfterCacheUpdate;
        private bool resetMouseAfterCacheUpdate;

        /// <summary>
        /// Unsigned 64-bit counters never go negative; in an unchecked context subtracting a larger
        /// value wraps around, so 5 minus 7 gives 18446744073709551614 instead of minus 2.
        /// </summary>
        ulong keyCount;
        ulong mouseCount;
        ulong errorCount;

        ulong keyCountMicro;
        ulong mouseCountMicro;
        ulong errorCountMicro;

        ulong keyCountMicroBreak;
        ulong mouseCountMicroBreak;

        /// <summary>
        /// Cache copies of the counters, held separately from the live session and micropause
        /// counts.
        /// </summary>
        ulong keyCountCache;
        ulong mouseCountCache;
        ulong errorCountCache;
        ulong mouseEventCache;

        ulong keyCountReminder;
        ulong mouseCountReminder;

        UserActivityHook systemHooks;
        UserActivityHook sessionHook;
        
        System.Windows.Forms.Timer mouseCheckTimer;
        System.Windows.Forms.Timer keyCheckTimer;

        /// <summary>
        /// Session thresholds, kept apart from the micropause thresholds below so the two kinds of
        /// break can trigger at different activity levels.
        /// </summary>
        ulong currentKeyThreshold;
        ulong currentMouseThreshold;
        
        ulong currentKeyThresholdMicro;
        ulong currentMouseThresholdMicro;

        System.Windows.Forms.Timer mouseKeyReset;

        /// <summary>
        /// Snapshot values; a difference taken as current minus last is only meaningful while last
        /// is not greater than current, because of the unsigned wraparound described above.
        /// </summary>
        ulong lastMouseValueForReset;
        ulong lastKeyValueForReset;

        System.Windows.Forms.Timer timeWithoutBreak;

        ulong lastMouseValueForBreak;
        ulong lastKeyValueForBreak;

        System.Windows.Forms.Timer timeWithoutBreakMicro;

        ulong lastMouseValueForBreakMicro;
        ulong lastKeyValueForBreakMicro;

        /// <summary>
        /// A short holds at most 32767, far below the ulong it sits next to, so mixing the two in
        /// arithmetic widens the short first.
        /// </summary>
        short timeWithoutBreakCount;
        ulong timeWithoutBreakCountReminder;

        short timeWithoutBreakCountMicro;
        ulong timeWithoutBreakCountReminderMicro;

        int timeWithoutBreakMins;
        int timeWithoutBreakMinsMicro;

        System.Windows.Forms.Timer continuousActivityTimer;
        /// <summary>
        /// Signed 64-bit, unlike the unsigned activity counters, so it can hold negative values.
        /// </summary>
        long continuousActivityCount;

        ulong lastMouseValueForContinuousActivity;
        ulong lastKeyValueForContinuousActivity;

        /// <summary>
        /// Returns and takes the 32-bit style value; with GWL_EXSTYLE it reads or replaces the
        /// whole extended style, so a change normally reads first, ORs or masks the flag bits and
        /// writes the result back.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr window, int index, int value);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr window, int index);

        /// <summary>
        /// Copies at most count characters including the terminating null into the StringBuilder,
        /// so its capacity should be at least count.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder text, int count);
        /// <summary>
        /// Returns IntPtr.Zero when no window is in the foreground, for example while focus is
        /// changing.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        /// <summary>
        /// The return value is the thread id of the window's creator; the process id comes back
        /// through the out parameter.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern int GetWindowThreadProcessId(IntPtr hWnd, out uint lpdwProcessId);

        /// <summary>
        /// Index that makes GetWindowLong and SetWindowLong work on the extended window style
        /// instead of the normal style.
        /// </summary>
        private const int GWL_EXSTYLE = -20;
        /// <summary>
        /// Bit flags combined with bitwise OR and removed with AND NOT; WS_EX_TOOLWINDOW keeps a
        /// window off the taskbar and Alt+Tab, WS_EX_APPWINDOW puts a taskbar button back, and
        /// WS_EX_NOACTIVATE stops a click from activating the window.
        /// </summary>
        private const int WS_EX_APPWINDOW = 0x00040000, WS_MINIMIZEBOX = 0x00020000, WS_EX_NOACTIVATE = 0x08000000, WS_EX_TOOLWINDOW = 0x00000080, WS_EX_TOPMOST = 0x00000008;

        /// <summary>
        /// Modifier key state flags, one per modifier, so that key combinations can be recognised
        /// across separate key events.
        /// </summary>
        bool keyIsCtrlDown;
        bool keyIsShiftDown;
        bool keyIsAltDown;
        bool keyIsWinDown;

        private System.Windows.Forms.ToolStripLabel systemTrayMenuKeyLabel;
        private System.Windows.Forms.ToolStripProgressBar systemTrayMenuKeyProgress;
        private System.Windows.Forms.ToolStripLabel systemTrayMenuMouseLabel;
        private System.Windows.Forms.ToolStripProgressBar systemTrayMenuMouseProgress;
        private System.Windows.Forms.ToolStripLabel systemTrayMenuComputerLabel;
        private System.Windows.Forms.ToolStripProgressBar systemTrayMenuComputerProgress;
        private System.Windows.Forms.ToolStripLabel systemTrayMenuPeriodicLabel;
        private System.Windows.Forms.ToolStripLabel systemTrayMenuScheduledLabel;

        private System.Windows.Forms.ToolStripLabel systemTrayMenuKeyLabelMicro;
        private System.Windows.Forms.ToolStripProgressBar systemTrayMenuKeyProgressMicro;
        private System.Windows.Forms.ToolStripLabel systemTrayMenuMouseLabelMicro;
        private System.Windows.Forms.ToolStripProgressBar systemTrayMenuMouseProgressMicro;
        private System.Windows.Forms.ToolStripLabel systemTrayMenuComputerLabelMicro;
        private System.Windows.Forms.ToolStripProgressBar systemTrayMenuComputerProgressMicro;
        private System.Windows.Forms.ToolStripLabel systemTrayMenuPeriodicLabelMicro;
        private System.Windows.Forms.ToolStripLabel systemTrayMenuScheduledLabelMicro;

        /// <summary>
        /// Position and repeat count for an alert animation over a sequence of icons.
        /// </summary>
        private int alertAnimationIconsPos;
        private int alertAnimationIconsRepeat;
        private FormSlideUp slideUp;
        private BulletBreak slideBullet;

        private bool msgReceived;
        private bool messageAnimating;
        private bool messageEmulating;
        private bool messageNoCollision;

        /// <summary>
        /// Times kept as strings, like the schedule lists above.
        /// </summary>
        List<string> patientCacheVerboseLoggingTimes;

        private bool spawnedClientAtStartup;
        private bool closeProcessed;
        private bool monitoringDisabled;

        /// <summary>
        /// Separate reminder counts for sessions and micropauses share one reminderLimit.
        /// </summary>
        int reminderCountMicro;
        int reminderCount;
        int reminderLimit;

        int reminderContentRetrievalCount;
        private bool emulating;

        private System.Windows.Forms.ToolStripMenuItem emulateSessionReminderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem systemTrayMenuDemonstrationBulletBreak;
        private System.Windows.Forms.ToolStripMenuItem backToNormalToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem emulateAwakeToolStripMenuItem;

        Splash splashScreen;

        private System.Windows.Forms.ToolStripMenuItem mnuHelpViewHelp;
        private System.Windows.Forms.ToolStripMenuItem mnuHelpAbout;

        bool loadedData;
        bool mouseOrKeyKeyMode;
        bool mouseOrKeyMouseMode;

        bool downloadMode;

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components stays null when the form has no designer components; the check avoids a
            // NullReferenceException, and managed objects are released only when disposing is
            // true, never from the finalizer path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always runs, even without components, so the form's window handle and child controls
            // are released.
            base.Dispose(disposing);
        }
        #endregion
    }
}
