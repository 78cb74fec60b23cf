using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceModel;
using System.Resources;
using System.Web.Services.Protocols;
using BeltaZa.SystemHooks;

namespace BeltaZa.Client.RichClient.Reminder
{
    partial class FormHidden
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.systemTrayMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.systemTrayMenuStartSession = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuStartMicropause = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuRemindAgain = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuDelay1 = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuDelay2 = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuDelay3 = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuDelay4 = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuDelay5 = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuDelay6 = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuDelay7 = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuDelay8 = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuSep1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.systemTrayMenuPlayAlertSound = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuSessionsEnabled = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuFullSessionsEnabled = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuMicropausesEnabled = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuBulletBreaksEnabled = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.systemTrayMenuEnableAll = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuDisableAll = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.systemTrayMenuReadMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpViewHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.systemTrayMenuDemonstration = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuDemonstrationMessage = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuDemonstrationSession = new System.Windows.Forms.ToolStripMenuItem();
            this.periodicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scheduledToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.keyboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mouseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.keyboardOrMouseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.keyboardAndMouseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.continuousActivityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuDemonstrationMicropause = new System.Windows.Forms.ToolStripMenuItem();
            this.periodicToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.keyboardToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mouseToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.keyboardOrMouseToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.keyboardAndMouseToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.continuousActivityToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.emulateSessionReminderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.systemTrayMenuDemonstrationBulletBreak = new System.Windows.Forms.ToolStripMenuItem();
            this.backToNormalToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emulateAwakeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sysTrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.systemTrayMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // systemTrayMenu
            // 
            this.systemTrayMenu.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.systemTrayMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.systemTrayMenuStartSession,
            this.systemTrayMenuStartMicropause,
            this.systemTrayMenuRemindAgain,
            this.systemTrayMenuSep1,
            this.toolStripSeparator4,
            this.systemTrayMenuPlayAlertSound,
            this.systemTrayMenuSessionsEnabled,
            this.systemTrayMenuSep2,
            this.systemTrayMenuReadMessage,
            this.systemTrayMenuCheck,
            this.systemTrayMenuOptions,
            this.systemTrayMenuHelp,
            this.systemTrayMenuExit,
            this.systemTrayMenuSep3,
            this.systemTrayMenuDemonstration});
            this.systemTrayMenu.Name = "systemTrayMenu";
            this.systemTrayMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.systemTrayMenu.Size = new System.Drawing.Size(215, 292);
            // 
            // systemTrayMenuStartSession
            // 
            this.systemTrayMenuStartSession.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.systemTrayMenuStartSession.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.systemTrayMenuStartSession.Name = "systemTrayMenuStartSession";
            this.systemTrayMenuStartSession.Size = new System.Drawing.Size(214, 22);
            this.systemTrayMenuStartSession.Text = "Start &Break";
            this.systemTrayMenuStartSession.Click += new System.EventHandler(this.MenuStartSession_Click);
            // 
            // systemTrayMenuStartMicropause
            // 
            this.systemTrayMenuStartMicropause.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.systemTrayMenuStartMicropause.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.systemTrayMenuStartMicropause.Name = "systemTrayMenuStartMicropause";
            this.systemTrayMenuStartMicropause.Size = new System.Drawing.Size(214, 22);
            this.systemTrayMenuStartMicropause.Text = "Start &Target-Break";
            this.systemTrayMenuStartMicropause.Click += new System.EventHandler(this.systemTrayMenuStartMicropause_Click);
            // 
            // systemTrayMenuRemindAgain
            // 
            this.systemTrayMenuRemindAgain.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.systemTrayMenuDelay1,
            this.systemTrayMenuDelay2,
            this.systemTrayMenuDelay3,
            this.systemTrayMenuDelay4,
            this.systemTrayMenuDelay5,
            this.systemTrayMenuDelay6,
            this.systemTrayMenuDelay7,
            this.systemTrayMenuDelay8});
            this.systemTrayMenuRemindAgain.Enabled = false;
            this.systemTrayMenuRemindAgain.Name = "systemTrayMenuRemindAgain";
            this.systemTrayMenuRemindAgain.Size = new System.Drawing.Size(214, 22);
            this.systemTrayMenuRemindAgain.Text = "&Remind Again In:";
            // 
            // systemTrayMenuDelay1
            // 
            this.systemTrayMenuDelay1.Name = "systemTrayMenuDelay1";
            this.systemTrayMenuDelay1.Size = new System.Drawing.Size(126, 22);
            this.systemTrayMenuDelay1.Text = "&5 minutes";
            this.systemTrayMenuDelay1.Click += new System.EventHandler(this.systemTrayMenuDelay1_Click);
            // 
            // systemTrayMenuDelay2
            // 
            this.systemTrayMenuDelay2.Name = "systemTrayMenuDelay2";
            this.systemTrayMenuDelay2.Size = new System.Drawing.Size(126, 22);
            this.systemTrayMenuDelay2.Text = "10 minutes";
            this.systemTrayMenuDelay2.Click += new System.EventHandler(this.systemTrayMenuDelay2_Click);
            // 
            // systemTrayMenuDelay3
            // 
            this.systemTrayMenuDelay3.Name = "systemTrayMenuDelay3";
            this.systemTrayMenuDelay3.Size = new System.Drawing.Size(126, 22);
            this.systemTrayMenuDelay3.Text = "&15 minutes";
            this.systemTrayMenuDelay3.Click += new System.EventHandler(this.systemTrayMenuDelay3_Click);
            // 
            // systemTrayMenuDelay4
            // 
            this.systemTrayMenuDelay4.Name = "systemTrayMenuDelay4";
            this.systemTrayMenuDelay4.Size = new System.Drawing.Size(126, 22);
            this.systemTrayMenuDelay4.Text = "&30 minutes";
            this.systemTrayMenuDelay4.Click += new System.EventHandler(this.systemTrayMenuDelay4_Click);
            // 
            // systemTrayMenuDelay5
            // 
            this.systemTrayMenuDelay5.Name = "systemTrayMenuDelay5";
            this.systemTrayMenuDelay5.Size = new System.Drawing.Size(126, 22);
            this.systemTrayMenuDelay5.Text = "1 hour";
            this.systemTrayMenuDelay5.Click += new System.EventHandler(this.systemTrayMenuDelay5_Click);
            // 
            // systemTrayMenuDelay6
            // 
            this.systemTrayMenuDelay6.Name = "systemTrayMenuDelay6";
            this.systemTrayMenuDelay6.Size = new System.Drawing.Size(126, 22);
            this.systemTrayMenuDelay6.Text = "&2 hours";
            this.systemTrayMenuDelay6.Click += new System.EventHandler(this.systemTrayMenuDelay6_Click);
            // 
            // systemTrayMenuDelay7
            // 
            this.systemTrayMenuDelay7.Name = "systemTrayMenuDelay7";
            this.systemTrayMenuDelay7.Size = new System.Drawing.Size(126, 22);
            this.systemTrayMenuDelay7.Text = "&4 hours";
            this.systemTrayMenuDelay7.Click += new System.EventHandler(this.systemTrayMenuDelay7_Click);
            // 
            // systemTrayMenuDelay8
            // 
            this.systemTrayMenuDelay8.Name = "systemTrayMenuDelay8";
            this.systemTrayMenuDelay8.Size = new System.Drawing.Size(126, 22);
            this.systemTrayMenuDelay8.Text = "&8 hours";
            this.systemTrayMenuDelay8.Click += new System.EventHandler(this.systemTrayMenuDelay8_Click);
            // 
            // systemTrayMenuSep1
            // 
            this.systemTrayMenuSep1.Name = "systemTrayMenuSep1";
            this.systemTrayMenuSep1.Size = new System.Drawing.Size(211, 6);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(211, 6);
            // 
            // systemTrayMenuPlayAlertSound
            // 
            this.systemTrayMenuPlayAlertSound.Checked = true;
            this.systemTrayMenuPlayAlertSound.CheckOnClick = true;
            this.systemTrayMenuPlayAlertSound.CheckState = System.Windows.Forms.CheckState.Checked;
            this.systemTrayMenuPlayAlertSound.Name = "systemTrayMenuPlayAlertSound";
            this.systemTrayMenuPlayAlertSound.Size = new System.Drawing.Size(214, 22);
            this.systemTrayMenuPlayAlertSound.Text = "Enable &Alert Tones";
            this.systemTrayMenuPlayAlertSound.Click += new System.EventHandler(this.systemTrayMenuPlayAlertSound_CheckedChanged);
            // 
            // systemTrayMenuSessionsEnabled
            // 
            this.systemTrayMenuSessionsEnabled.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.systemTrayMenuFullSessionsEnabled,
            this.systemTrayMenuMicropausesEnabled,
            this.systemTrayMenuBulletBreaksEnabled,
            this.systemTrayMenuSep4,
            this.systemTrayMenuEnableAll,
            this.systemTrayMenuDisableAll});
            this.systemTrayMenuSessionsEnabled.Name = "systemTrayMenuSessionsEnabled";
            this.systemTrayMenuSessionsEnabled.Size = new System.Drawing.Size(214, 22);
            this.systemTrayMenuSessionsEnabled.Text = "Enable &Session Types:";
            // 
            // systemTrayMenuFullSessionsEnabled
            // 
            this.systemTrayMenuFullSessionsEnabled.Checked = true;
            this.systemTrayMenuFullSessionsEnabled.CheckOnClick = true;
            this.systemTrayMenuFullSessionsEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.systemTrayMenuFullSessionsEnabled.Name = "systemTrayMenuFullSessionsEnabled";
            this.systemTrayMenuFullSessionsEnabled.Size = new System.Drawing.Size(141, 22);
            this.systemTrayMenuFullSessionsEnabled.Text = "&Breaks";
            this.systemTrayMenuFullSessionsEnabled.Click += new System.EventHandler(this.systemTrayMenuFullSessionsEnabled_CheckedChanged);
            // 
            // systemTrayMenuMicropausesEnabled
            // 
            this.systemTrayMenuMicropausesEnabled.Checked = true;
            this.systemTrayMenuMicropausesEnabled.CheckOnClick = true;
            this.systemTrayMenuMicropausesEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.systemTrayMenuMicropausesEnabled.Name = "systemTrayMenuMicropausesEnabled";
            this.systemTrayMenuMicropausesEnabled.Size = new System.Drawing.Size(141, 22);
            this.systemTrayMenuMicropausesEnabled.Text = "&Target Breaks";
            this.systemTrayMenuMicropausesEnabled.Click += new System.EventHandler(this.systemTrayMenuMicropausesEnabled_CheckedChanged);
            // 
            // systemTrayMenuBulletBreaksEnabled
            // 
            this.systemTrayMenuBulletBreaksEnabled.Checked = true;
            this.systemTrayMenuBulletBreaksEnabled.CheckOnClick = true;
            this.systemTrayMenuBulletBreaksEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.systemTrayMenuBulletBreaksEnabled.Name = "systemTrayMenuBulletBreaksEnabled";
            this.systemTrayMenuBulletBreaksEnabled.Size = new System.Drawing.Size(141, 22);
            this.systemTrayMenuBulletBreaksEnabled.Text = "&Advice Tips";
            this.systemTrayMenuBulletBreaksEnabled.Click += new System.EventHandler(this.systemTrayMenuBulletBreaksEnabled_CheckedChanged);
            // 
            // systemTrayMenuSep4
            // 
            this.systemTrayMenuSep4.Name = "systemTrayMenuSep4";
            this.systemTrayMenuSep4.Size = new System.Drawing.Size(138, 6);
            // 
            // systemTrayMenuEnableAll
            // 
            this.systemTrayMenuEnableAll.Name = "systemTrayMenuEnableAll";
            this.systemTrayMenuEnableAll.Size = new System.Drawing.Size(141, 22);
            this.systemTrayMenuEnableAll.Text = "&Enable All";
            this.systemTrayMenuEnableAll.Click += new System.EventHandler(this.systemTrayMenuEnableAll_Click);
            // 
            // systemTrayMenuDisableAll
            // 
            this.systemTrayMenuDisableAll.Name = "systemTrayMenuDisableAll";
            this.systemTrayMenuDisableAll.Size = new System.Drawing.Size(141, 22);
            this.systemTrayMenuDisableAll.Text = "&Disable All";
            this.systemTrayMenuDisableAll.Click += new System.EventHandler(this.systemTrayMenuDisableAll_Click);
            // 
            // systemTrayMenuSep2
            // 
            this.systemTrayMenuSep2.Name = "systemTrayMenuSep2";
            this.systemTrayMenuSep2.Size = new System.Drawing.Size(211, 6);
            // 
            // systemTrayMenuReadMessage
            // 
            this.systemTrayMenuReadMessage.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.systemTrayMenuReadMessage.Name = "systemTrayMenuReadMessage";
            this.systemTrayMenuReadMessage.Size = new System.Drawing.Size(214, 22);
            this.systemTrayMenuReadMessage.Text = "Read &Message";
            this.systemTrayMenuReadMessage.Visible = false;
            this.systemTrayMenuReadMessage.Click += new System.EventHandler(this.systemTrayMenuReadMessage_Click);
            // 
            // systemTrayMenuCheck
            // 
            this.systemTrayMenuCheck.Name = "systemTrayMenuCheck";
            this.systemTrayMenuCheck.Size = new System.Drawing.Size(214, 22);
            this.systemTrayMenuCheck.Text = "Check for Messages/Updates";
            this.systemTrayMenuCheck.Click += new System.EventHandler(this.MenuCheckForMessages_Click);
            // 
            // systemTrayMenuOptions
            // 
            this.systemTrayMenuOptions.Name = "systemTrayMenuOptions";
            this.systemTrayMenuOptions.Size = new System.Drawing.Size(214, 22);
            this.systemTrayMenuOptions.Text = "&Settings";
            this.systemTrayMenuOptions.Click += new System.EventHandler(this.MenuOptions_Click);
            // 
            // systemTrayMenuHelp
            // 
            this.systemTrayMenuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHelpViewHelp,
            this.mnuHelpAbout});
            this.systemTrayMenuHelp.Name = "systemTrayMenuHelp";
            this.systemTrayMenuHelp.Size = new System.Drawing.Size(214, 22);
            this.systemTrayMenuHelp.Text = "&Help";
            this.systemTrayMenuHelp.Click += new System.EventHandler(this.MenuHelp_Click);
            // 
            // mnuHelpViewHelp
            // 
            this.mnuHelpViewHelp.Name = "mnuHelpViewHelp";
            this.mnuHelpViewHelp.Size = new System.Drawing.Size(120, 22);
            this.mnuHelpViewHelp.Text = "&View Help";
            this.mnuHelpViewHelp.Click += new System.EventHandler(this.mnuHelpViewHelp_Click);
            // 
            // mnuHelpAbout
            // 
            this.mnuHelpAbout.Name = "mnuHelpAbout";
            this.mnuHelpAbout.Size = new System.Drawing.Size(120, 22);
            this.mnuHelpAbout.Text = "&About";
            this.mnuHelpAbout.Click += new System.EventHandler(this.mnuHelpAbout_Click);
            // 
            // systemTrayMenuExit
            // 
            this.systemTrayMenuExit.Name = "systemTrayMenuExit";
            this.systemTrayMenuExit.Size = new System.Drawing.Size(214, 22);
            this.systemTrayMenuExit.Text = "E&xit";
            this.systemTrayMenuExit.Click += new System.EventHandler(this.MenuExit_Click);
            // 
            // systemTrayMenuSep3
            // 
            this.systemTrayMenuSep3.Name = "systemTrayMenuSep3";
            this.systemTrayMenuSep3.Size = new System.Drawing.Size(211, 6);
            this.systemTrayMenuSep3.Visible = false;
            // 
            // systemTrayMenuDemonstration
            // 
            this.systemTrayMenuDemonstration.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.systemTrayMenuDemonstrationMessage,
            this.systemTrayMenuDemonstrationSession,
            this.systemTrayMenuDemonstrationMicropause,
            this.emulateSessionReminderToolStripMenuItem,
            this.systemTrayMenuDemonstrationBulletBreak,
            this.backToNormalToolStripMenuItem,
            this.emulateAwakeToolStripMenuItem});
            this.systemTrayMenuDemonstration.Name = "systemTrayMenuDemonstration";
            this.systemTrayMenuDemonstration.Size = new System.Drawing.Size(214, 22);
            this.systemTrayMenuDemonstration.Text = "Demonstration Options";
            this.systemTrayMenuDemonstration.Visible = false;
            // 
            // systemTrayMenuDemonstrationMessage
            // 
            this.systemTrayMenuDemonstrationMessage.Name = "systemTrayMenuDemonstrationMessage";
            this.systemTrayMenuDemonstrationMessage.Size = new System.Drawing.Size(204, 22);
            this.systemTrayMenuDemonstrationMessage.Text = "Emulate Message Received";
            this.systemTrayMenuDemonstrationMessage.Click += new System.EventHandler(this.systemTrayMenuDemonstrationMessage_Click);
            // 
            // systemTrayMenuDemonstrationSession
            // 
            this.systemTrayMenuDemonstrationSession.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.periodicToolStripMenuItem,
            this.scheduledToolStripMenuItem,
            this.keyboardToolStripMenuItem,
            this.mouseToolStripMenuItem,
            this.keyboardOrMouseToolStripMenuItem,
            this.keyboardAndMouseToolStripMenuItem,
            this.continuousActivityToolStripMenuItem});
            this.systemTrayMenuDemonstrationSession.Name = "systemTrayMenuDemonstrationSession";
            this.systemTrayMenuDemonstrationSession.Size = new System.Drawing.Size(204, 22);
            this.systemTrayMenuDemonstrationSession.Text = "Emulate Break Due";
            // 
            // periodicToolStripMenuItem
            // 
            this.periodicToolStripMenuItem.Name = "periodicToolStripMenuItem";
            this.periodicToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.periodicToolStripMenuItem.Text = "Periodic";
            this.periodicToolStripMenuItem.Click += new System.EventHandler(this.MenuPeriodicToolStripMenuItem_Click);
            // 
            // scheduledToolStripMenuItem
            // 
            this.scheduledToolStripMenuItem.Name = "scheduledToolStripMenuItem";
            this.scheduledToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.scheduledToolStripMenuItem.Text = "Scheduled (Calendar)";
            this.scheduledToolStripMenuItem.Click += new System.EventHandler(this.MenuScheduledToolStripMenuItem_Click);
            // 
            // keyboardToolStripMenuItem
            // 
            this.keyboardToolStripMenuItem.Name = "keyboardToolStripMenuItem";
            this.keyboardToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.keyboardToolStripMenuItem.Text = "Keyboard";
            this.keyboardToolStripMenuItem.Click += new System.EventHandler(this.MenuKeyboardToolStripMenuItem_Click);
            // 
            // mouseToolStripMenuItem
            // 
            this.mouseToolStripMenuItem.Name = "mouseToolStripMenuItem";
            this.mouseToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.mouseToolStripMenuItem.Text = "Mouse";
            this.mouseToolStripMenuItem.Click += new System.EventHandler(this.MenuMouseToolStripMenuItem_Click);
            // 
            // keyboardOrMouseToolStripMenuItem
            // 
            this.keyboardOrMouseToolStripMenuItem.Name = "keyboardOrMouseToolStripMenuItem";
            this.keyboardOrMouseToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.keyboardOrMouseToolStripMenuItem.Text = "Keyboard or Mouse";
            this.keyboardOrMouseToolStripMenuItem.Click += new System.EventHandler(this.MenuKeyboardOrMouseToolStripMenuItem_Click);
            // 
            // keyboardAndMouseToolStripMenuItem
            // 
            this.keyboardAndMouseToolStripMenuItem.Name = "keyboardAndMouseToolStripMenuItem";
            this.keyboardAndMouseToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.keyboardAndMouseToolStripMenuItem.Text = "Keyboard and Mouse";
            this.keyboardAndMouseToolStripMenuItem.Click += new System.EventHandler(this.MenuKeyboardAndMouseToolStripMenuItem_Click);
            // 
            // continuousActivityToolStripMenuItem
            // 
            this.continuousActivityToolStripMenuItem.Name = "continuousActivityToolStripMenuItem";
            this.continuousActivityToolStripMenuItem.Size = new System.Drawing.Size(177, 22);
            this.continuousActivityToolStripMenuItem.Text = "Continuous Activity";
            this.continuousActivityToolStripMenuItem.Click += new System.EventHandler(this.MenuContinuousActivityToolStripMenuItem1_Click);
            // 
            // systemTrayMenuDemonstrationMicropause
            // 
            this.systemTrayMenuDemonstrationMicropause.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.periodicToolStripMenuItem1,
            this.keyboardToolStripMenuItem1,
            this.mouseToolStripMenuItem1,
            this.keyboardOrMouseToolStripMenuItem1,
            this.keyboardAndMouseToolStripMenuItem1,
            this.continuousActivityToolStripMenuItem1});
            this.systemTrayMenuDemonstrationMicropause.Name = "systemTrayMenuDemonstrationMicropause";
            this.systemTrayMenuDemonstrationMicropause.Size = new System.Drawing.Size(204, 22);
            this.systemTrayMenuDemonstrationMicropause.Text = "Emulate Target Break Due";
            // 
            // periodicToolStripMenuItem1
            // 
            this.periodicToolStripMenuItem1.Name = "periodicToolStripMenuItem1";
            this.periodicToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
            this.periodicToolStripMenuItem1.Text = "Periodic";
            this.periodicToolStripMenuItem1.Click += new System.EventHandler(this.MenuPeriodicToolStripMenuItem1_Click);
            // 
            // keyboardToolStripMenuItem1
            // 
            this.keyboardToolStripMenuItem1.Name = "keyboardToolStripMenuItem1";
            this.keyboardToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
            this.keyboardToolStripMenuItem1.Text = "Keyboard";
            this.keyboardToolStripMenuItem1.Click += new System.EventHandler(this.MenuKeyboardToolStripMenuItem1_Click);
            // 
            // mouseToolStripMenuItem1
            // 
            this.mouseToolStripMenuItem1.Name = "mouseToolStripMenuItem1";
            this.mouseToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
            this.mouseToolStripMenuItem1.Text = "Mouse";
            this.mouseToolStripMenuItem1.Click += new System.EventHandler(this.MenuMouseToolStripMenuItem1_Click);
            // 
            // keyboardOrMouseToolStripMenuItem1
            // 
            this.keyboardOrMouseToolStripMenuItem1.Name = "keyboardOrMouseToolStripMenuItem1";
            this.keyboardOrMouseToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
            this.keyboardOrMouseToolStripMenuItem1.Text = "Keyboard or Mouse";
            this.keyboardOrMouseToolStripMenuItem1.Click += new System.EventHandler(this.MenuKeyboardOrMouseToolStripMenuItem1_Click);
            // 
            // keyboardAndMouseToolStripMenuItem1
            // 
            this.keyboardAndMouseToolStripMenuItem1.Name = "keyboardAndMouseToolStripMenuItem1";
            this.keyboardAndMouseToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
            this.keyboardAndMouseToolStripMenuItem1.Text = "Keyboard and Mouse";
            this.keyboardAndMouseToolStripMenuItem1.Click += new System.EventHandler(this.MenuKeyboardAndMouseToolStripMenuItem1_Click);
            // 
            // continuousActivityToolStripMenuItem1
            // 
            this.continuousActivityToolStripMenuItem1.Name = "continuousActivityToolStripMenuItem1";
            this.continuousActivityToolStripMenuItem1.Size = new System.Drawing.Size(175, 22);
            this.continuousActivityToolStripMenuItem1.Text = "Continuous Activity";
            this.continuousActivityToolStripMenuItem1.Click += new System.EventHandler(this.MenuContinuousActivityToolStripMenuItem_Click);
            // 
            // emulateSessionReminderToolStripMenuItem
            // 
            this.emulateSessionReminderToolStripMenuItem.Name = "emulateSessionReminderToolStripMenuItem";
            this.emulateSessionReminderToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.emulateSessionReminderToolStripMenuItem.Text = "Emulate Break Reminder";
            this.emulateSessionReminderToolStripMenuItem.Click += new System.EventHandler(this.MenuEmulateSessionReminderToolStripMenuItem_Click);
            // 
            // systemTrayMenuDemonstrationBulletBreak
            // 
            this.systemTrayMenuDemonstrationBulletBreak.Name = "systemTrayMenuDemonstrationBulletBreak";
            this.systemTrayMenuDemonstrationBulletBreak.Size = new System.Drawing.Size(204, 22);
            this.systemTrayMenuDemonstrationBulletBreak.Text = "Emulate Advice Tip Due";
            this.systemTrayMenuDemonstrationBulletBreak.Click += new System.EventHandler(this.systemTrayMenuDemonstrationBulletBreak_Click);
            // 
            // backToNormalToolStripMenuItem
            // 
            this.backToNormalToolStripMenuItem.Name = "backToNormalToolStripMenuItem";
            this.backToNormalToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.backToNormalToolStripMenuItem.Text = "Back To Normal";
            this.backToNormalToolStripMenuItem.Click += new System.EventHandler(this.backToNormalToolStripMenuItem_Click);
            // 
            // emulateAwakeToolStripMenuItem
            // 
            this.emulateAwakeToolStripMenuItem.Name = "emulateAwakeToolStripMenuItem";
            this.emulateAwakeToolStripMenuItem.Size = new System.Drawing.Size(204, 22);
            this.emulateAwakeToolStripMenuItem.Text = "Emulate Awake";
            this.emulateAwakeToolStripMenuItem.Click += new System.EventHandler(this.emulateAwakeToolStripMenuItem_Click);
            // 
            // sysTrayIcon
            // 
            this.sysTrayIcon.Text = "BeltaZa Reminder";
            this.sysTrayIcon.Visible = true;
            // 
            // FormHidden
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(396, 174);
            this.Name = "FormHidden";
            this.Text = "FormHidden";
            this.Load += new System.EventHandler(this.FormHidden_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormHidden_FormClosed);
            this.Shown += new System.EventHandler(this.FormHidden_Shown);
            this.Resize += new System.EventHandler(this.FormHidden_Resize);
            this.systemTrayMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= WS_EX_TOOLWINDOW;
                return createParams;
            }
        }

        #region Properties
        public bool LoadedData
        {
            get
            {
                return this.loadedData;
            }
            set
            {
                this.loadedData = value;
            }
        }
        public UserActivityHook SystemHooks
        {
            get
            {
                return this.systemHooks;
            }
            set
            {
                this.systemHooks = value;
            }
        }
        public bool SystemTrayTonesEnabled
        {
            get
            {
                return this.systemTrayMenuPlayAlertSound.Checked;
            }
        }
        public bool SystemTrayMenuSessionEnabled
        {
            get
            {
                return this.systemTrayMenuFullSessionsEnabled.Checked;
            }
        }
        public bool SystemTrayMenuMicroEnabled
        {
            get
            {
                return this.systemTrayMenuMicropausesEnabled.Checked;
            }
        }
        public bool SystemTrayMenuBulletEnabled
        {
            get
            {
                return this.systemTrayMenuBulletBreaksEnabled.Checked;
            }
        }
        public bool MouseOrKeyKeyMode
        {
            get
            {
                return this.mouseOrKeyKeyMode;
            }
        }
        public bool MouseOrKeyMouseMode
        {
            get
            {
                return this.mouseOrKeyMouseMode;
            }
        }
        public bool DownloadingContent
        {
            get
            {
                return this.downloadMode;
            }
            set
            {
                this.downloadMode = value;
            }
        }
        #endregion
    }
}
