/*
 * Shows reminder, micro-pause, message and bullet-break popups from the hidden form, and acts on
 * notifications pushed from the web client. A Windows Forms timer, whose Tag names the kind of
 * content, asks the main form for pipe-delimited content. While that content is empty the timer
 * restarts, up to 200 times. Once content arrives, tone and image URLs are mapped to local
 * resource paths. If every file already exists the popup is shown at once; otherwise a
 * FileDownloader fetches the missing files, and its completion handler re-splits the content
 * carried in its Tag and shows the same popup. Monitoring is suspended for the length of a
 * download and re-enabled at the end of each completion handler. The completion callbacks reset
 * the counters and flags shared with the rest of the partial class.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Media;
using BeltaZa.Client.RichClient;
using BeltaZa.Client.RichClient.Properties;
using Timer = System.Windows.Forms.Timer;

namespace BeltaZa.Client.RichClient.Reminder
{
    public partial class FormHidden : Form
    {
        #region Message Received

        /// <summary>
        /// Polling tick for reminder content. The Tag is one of "session", "reminder",
        /// "micropause", "message", "messagereminderonly" or "welcomecomplete". Content fields 0 to
        /// 4 are text passed to the show methods, and field 5 is an image URL.
        /// </summary>
        private void ExecuteReminderContent_Tick(object sender, EventArgs e)
        {
            // Tags in this list skip the image field entirely. Both tags are also outside the tone
            // switch, so content for them can never start a download.
            List<string> overrides = new List<string>();
            overrides.Add("messagereminderonly");
            overrides.Add("welcomecomplete");

            ((Timer)sender).Stop();
            // The result is pipe-delimited content, an empty string while the content is not ready
            // yet, or the literal "error".
            string strPopup = GlobalVariables.MainForm.ReminderRetrieve();

            List<FileDownload> downloadList = new List<FileDownload>();

            if (strPopup != string.Empty)
            {
                if (strPopup == "error")
                {
                    this.Trace("ExecuteReminderContent - Error");
                    // If the user picks Retry, the handler restarts this same timer. If the dialog
                    // is not shown, the timer stays stopped and polling ends here.
                    this.Handle_ReminderError(sender);
                    return;
                }
                else
                {
                    bool download = false;
                    string strAudio = string.Empty;
                    string strImage = string.Empty;
                    string strAudioPath = string.Empty;

                    // Only these four tags pick a tone, and "session" and "reminder" share the
                    // activity tone. Any other tag leaves strAudio empty, so no audio entry is
                    // queued for it.
                    switch (((Timer)sender).Tag.ToString())
                    {
                        case "session":
                            if (DataAccess.ActivityNotification__Tone == true)
                            {
                                strAudio = DataAccess.ActivityNotification__ToneResource;
                            }
                            break;
                        case "reminder":
                            if (DataAccess.ActivityNotification__Tone == true)
                            {
                                strAudio = DataAccess.ActivityNotification__ToneResource;
                            }
                            break;
                        case "micropause":
                            if (DataAccess.MicroNotification__Tone == true)
                            {
                                strAudio = DataAccess.MicroNotification__ToneResource;
                            }
                            break;
                        case "message":
                            if (DataAccess.MessageNotification__Tone == true)
                            {
                                strAudio = DataAccess.MessageNotification__ToneResource;
                            }
                            break;
                    }

                    // The local path is the resource folder joined with a path derived from the
                    // URL. A missing file queues the URL and target path and marks a download as
                    // needed. An existing file queues only its path, so the completion handler
                    // still sees the tone when an image triggers the download.
                    if (strAudio != string.Empty)
                    {
                        strAudioPath = this.RetrieveResourcePath() + this.RetrieveResourcePathFromUrl(strAudio);
                        if (File.Exists(strAudioPath) == false)
                        {
                            download = true;
                            downloadList.Add(new FileDownload(strAudio, strAudioPath, true, "audio"));
                        }
                        else
                        {
                            downloadList.Add(new FileDownload(strAudioPath, true, "audio"));
                        }
                    }

                    // For example, "A|B|C|D|E|img/pic.png" splits into fields 0 to 5, with field 5
                    // holding the image URL.
                    string[] strSplits = strPopup.Split('|');

                    if (overrides.Contains(((Timer)sender).Tag.ToString()) == false)
                    {
                        if (strSplits.Length == 0)
                        {
                            this.Trace("ExecuteReminderContent - Error (length)");
                            return;
                        }
                        // An empty field 5 means no image. strImage then stays empty and nothing
                        // is queued for it.
                        if (strSplits[5] != string.Empty)
                        {
                            strImage = this.RetrieveResourcePath() + this.RetrieveResourcePathFromUrl(strSplits[5]);
                            if (File.Exists(strImage) == false)
                            {
                                download = true;
                                // An animated image is fetched together with two companions. For
                                // "x/pic_anim.gif" the list gets "x/pic_last.gif" and "x/pic.gif",
                                // with the URL and the local path both rewritten by Replace, which
                                // changes every "_anim" in the string. Existence is checked only
                                // for the animated file.
                                if (strImage.EndsWith("_anim.gif"))
                                {       // Have to download the _last and the non animated as well
                                    downloadList.Add(new FileDownload(strSplits[5], strImage, false, "image"));
                                    downloadList.Add(new FileDownload(strSplits[5].Replace("_anim", "_last"), strImage.Replace("_anim", "_last"), false, "image"));
                                    downloadList.Add(new FileDownload(strSplits[5].Replace("_anim", ""), strImage.Replace("_anim", ""), false, "image"));
                                }
                                else
                                {
                                    downloadList.Add(new FileDownload(strSplits[5], strImage, false, "image"));
                                }
                            }
                            else
                            {
                                // The existing image is queued as already complete, so
                                // ExecuteReminder_FileDownloaderCompleted can pick it up if the
                                // tone alone caused a download.
                                downloadList.Add(new FileDownload(strImage, true, "image"));
                            }
                        }
                    }

                    // With nothing to fetch, the popup is built directly from the local tone path
                    // and image path.
                    if (download == false)
                    {
                        if (strSplits.Length == 0)
                        {
                            this.Trace("ExecuteReminderContent - Error (length)");
                            return;
                        }
                        else
                        {
                            switch (((Timer)sender).Tag.ToString())
                            {
                                case "session":
                                    // The arguments take fields 0, 2, 1, 3, 4 in that order, so
                                    // the second and third content fields trade places. The
                                    // download callback keeps the same order, shifted by one for
                                    // the kind prefix.
                                    this.ExecuteSession_Show(strAudioPath, this.RetrieveFileStream(strImage), strImage, strSplits[0], strSplits[2], strSplits[1], strSplits[3], strSplits[4]);
                                    break;
                                case "reminder":
                                    this.ExecuteSessionReminder_Show(strAudioPath, this.RetrieveFileStream(strImage), strImage, strSplits[0], strSplits[2], strSplits[1], strSplits[3], strSplits[4]);
                                    break;
                                case "micropause":
                                    this.ExecuteMicropause_Show(strAudioPath, this.RetrieveFileStream(strImage), strImage, strSplits[0], strSplits[2], strSplits[1], strSplits[3], strSplits[4]);
                                    break;
                                case "message":
                                    // Message popups take a tone but no image.
                                    this.ExecuteMessageRead_Show(strAudioPath, strSplits[0], strSplits[2], strSplits[1], strSplits[3], strSplits[4]);
                                    break;
                                case "messagereminderonly":
                                    // This tag shows no popup here. Fields 0 and 1 are merged with
                                    // lastAction and lastSessionTriggerAction, then applied to the
                                    // main form as a "message" reminder.
                                    GlobalVariables.MainForm.ReminderApply("message", this.RetrieveReminderMergedText(strSplits[0], lastAction, this.lastSessionTriggerAction), this.RetrieveReminderMergedText(strSplits[1], lastAction, this.lastSessionTriggerAction), strSplits[3], strSplits[4], true);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    else
                    {
                        FileDownloader downloader = new FileDownloader(downloadList);
                        // The Tag holds the kind, a pipe, then the raw content. For example,
                        // "session|A|B|C|D|E|img" puts the kind at index 0 and moves every content
                        // field up by one in the callback.
                        downloader.Tag = ((Timer)sender).Tag + "|" + strPopup;
                        downloader.FileDownloaderCompleted += new FileDownloader.FileDownloaderComplete(ExecuteReminder_FileDownloaderCompleted);
                        // Monitoring is turned back on only at the end of
                        // ExecuteReminder_FileDownloaderCompleted.
                        this.SuspendMonitoring();
                        downloader.DownloadAll();
                    }
                    // Reset after any non-error content, whether the popup was shown or a download
                    // was started.
                    reminderContentRetrievalCount = 0;
                }
            }
            else
            {
                // The counter is a shared field that the code starting the timer resets to zero.
                // With the 100 ms interval used for the "welcomecomplete" timer, 200 attempts come
                // to about 20 seconds.
                reminderContentRetrievalCount++;
                if (reminderContentRetrievalCount < 200)
                {
                    ((Timer)sender).Start();
                }
                else
                {
                    this.Trace("ExecuteSession - Error - Tired of trying");
                }
            }
        }

        /// <summary>
        /// Runs when the downloader finishes. For each type, the last completed file wins. Audio
        /// needs only its path. An image prefers the stream the downloader supplies; otherwise the
        /// file is opened, except for the "_anim" and "_last" companions. With all three gif files
        /// complete and no streams, strImagePath ends as "x/pic.gif" and the stream comes from that
        /// plain file.
        /// </summary>
        private void ExecuteReminder_FileDownloaderCompleted(FileDownloader downloaded)
        {
            string strAudio = string.Empty;
            Stream strmimg = null;
            string strImagePath = "";

            foreach (FileDownload download in downloaded.Files)
            {
                switch (download.Type)
                {
                    case "audio":
                        if (download.Complete == true)
                        {
                            strAudio = download.Path;
                        }
                        break;
                    case "image":
                        if (download.Complete == true)
                        {
                            strImagePath = download.Path;
                            if (download.Stream != null)
                            {
                                strmimg = download.Stream;
                            }
                            else if (download.Path.EndsWith("_anim.gif") == false && download.Path.EndsWith("_last.gif") == false)
                            {
                                strmimg = this.RetrieveFileStream(download.Path);
                            }
                        }
                        break;
                }
            }

            string[] strSplits = downloaded.Tag.Split('|');

            // Only the four kinds below can start a download, because tone selection and image
            // handling are limited to them. The default branch therefore only guards against an
            // unexpected Tag.
            switch (strSplits[0])
            {
                case "session":
                    this.ExecuteSession_Show(strAudio, strmimg, strImagePath, strSplits[1], strSplits[3], strSplits[2], strSplits[4], strSplits[5]);
                    break;
                case "reminder":
                    this.ExecuteSessionReminder_Show(strAudio, strmimg, strImagePath, strSplits[1], strSplits[3], strSplits[2], strSplits[4], strSplits[5]);
                    break;
                case "micropause":
                    this.ExecuteMicropause_Show(strAudio, strmimg, strImagePath, strSplits[1], strSplits[3], strSplits[2], strSplits[4], strSplits[5]);
                    break;
                case "message":
                    this.ExecuteMessageRead_Show(strAudio, strSplits[1], strSplits[3], strSplits[2], strSplits[4], strSplits[5]);
                    break;
                default:
                    break;
            }
            // Pairs with the SuspendMonitoring call made before DownloadAll.
            this.EnableMonitoring();
        }
        #endregion
        #region Bullet Break

        /// <summary>
        /// Starts a bullet break only when the trigger-action process check passes. It prepares the
        /// next bullet on the main form, then polls for its content with a new 100 ms timer.
        /// </summary>
        private void ExecuteBulletbreak()
        {
            if (ExecuteTriggerActionProcessCheck() == true)
            {
                this.Trace("ExecuteBullet");
                // Get the properties of the next activity ready to execute
                bulletContentRetrievalCount = 0;
                GlobalVariables.MainForm.InitializeBullet();

                // Open the Bullet Break timer and go
                System.Windows.Forms.Timer executeBulletTimer = new System.Windows.Forms.Timer();
                executeBulletTimer.Interval = 100;
                executeBulletTimer.Tick += new System.EventHandler(this.ExecuteBulletbreak_Tick);
                executeBulletTimer.Start();
            }
            else
            {
                this.Trace("ExecuteBullet - Process Check");
            }
        }

        private void ExecuteBulletbreak_Tick(object sender, EventArgs e)
        {
            ((Timer)sender).Stop();
            // Unlike reminder content, an "error" result here shows no dialog. It simply ends
            // polling with the timer stopped.
            string strBullet = GlobalVariables.MainForm.RetrieveBullet();
            if (strBullet == "error")
            {
                this.Trace("ExecuteBulletbreak - Error");
                return;
            }

            List<FileDownload> downloadList = new List<FileDownload>();

            if (strBullet != string.Empty)
            {
                bool download = false;
                string strAudio = string.Empty;
                string strImage = string.Empty;

                // Here strAudio is set to the local path, not the URL, so it can go straight to
                // ExecuteBulletbreak_Show. When the tone is disabled it stays empty.
                if (DataAccess.BulletNotification__Tone == true)
                {
                    strAudio = this.RetrieveResourcePath() + this.RetrieveResourcePathFromUrl(DataAccess.BulletNotification__ToneResource);
                    if (File.Exists(strAudio) == false)
                    {
                        download = true;
                        downloadList.Add(new FileDownload(DataAccess.BulletNotification__ToneResource, strAudio, true, "audio"));
                    }
                    else
                    {
                        downloadList.Add(new FileDownload(strAudio, true, "audio"));
                    }
                }

                // Bullet fields read here are 0 (title), 1 (contents), 3 (image URL) and 4
                // (numeric identifier). Field 2 is not read.
                string[] strSplits = strBullet.Split('|');

                // Content with fewer than five fields, or a non-numeric field 4, throws inside
                // this block. The exception is swallowed, so the bullet is dropped with the timer
                // stopped.
                try
                {
                    if (strSplits[3] != string.Empty)
                    {
                        strImage = this.RetrieveResourcePath() + this.RetrieveResourcePathFromUrl(strSplits[3]);
                        if (File.Exists(strImage) == false)
                        {
                            download = true;
                            downloadList.Add(new FileDownload(strSplits[3], strImage, false, "image"));
                        }
                        else
                        {
                            downloadList.Add(new FileDownload(strImage, true, "image"));
                        }
                    }
                    if (download == false)
                    {
                        // Field 4 is parsed as an int, so "42" becomes the identifier 42.
                        this.ExecuteBulletbreak_Show(strSplits[0], strSplits[1], strAudio, this.RetrieveFileStream(strImage), Convert.ToInt32(strSplits[4]));
                    }
                    else
                    {
                        FileDownloader downloader = new FileDownloader(downloadList);
                        // Unlike the reminder path, the Tag is the raw content with no kind
                        // prefix, so the callback reads the same indexes 0, 1 and 4.
                        downloader.Tag = strBullet;
                        downloader.FileDownloaderCompleted += new FileDownloader.FileDownloaderComplete(ExecuteBulletbreak_FileDownloaderCompleted);
                        this.SuspendMonitoring();
                        downloader.DownloadAll();
                    }
                }
                catch { }
            }
            else
            {
                bulletContentRetrievalCount++;
                if (bulletContentRetrievalCount < 200)
                {
                    ((Timer)sender).Start();
                }
                else
                {
                    this.Trace("ExecuteBulletBreak - Error - Tired of trying");
                }
            }
        }

        /// <summary>
        /// Unlike the reminder callback, every completed image without a supplied stream is opened
        /// from disk. Only one image is ever queued for a bullet.
        /// </summary>
        private void ExecuteBulletbreak_FileDownloaderCompleted(FileDownloader downloaded)
        {
            string strAudio = string.Empty;
            Stream strmimg = null;

            foreach (FileDownload download in downloaded.Files)
            {
                switch (download.Type)
                {
                    case "audio":
                        if (download.Complete == true)
                        {
                            strAudio = download.Path;
                        }
                        break;
                    case "image":
                        if (download.Complete == true)
                        {
                            if (download.Stream != null)
                            {
                                strmimg = download.Stream;
                            }
                            else
                            {
                                strmimg = this.RetrieveFileStream(download.Path);
                            }
                        }
                        break;
                }
            }

            string[] strSplits = downloaded.Tag.Split('|');
            // Another Convert.ToInt32 on field 4. This one is not inside a try, so a bad value
            // throws before EnableMonitoring runs.
            this.ExecuteBulletbreak_Show(strSplits[0], strSplits[1], strAudio, strmimg, Convert.ToInt32(strSplits[4]));
            this.EnableMonitoring();
        }

        /// <summary>
        /// Plays the bullet tone only when tones are on, either globally or from the tray, and the
        /// bullet tone is enabled and the file exists. It then shows the slide panel with
        /// tag-stripped contents. Any exception from the panel is swallowed, so
        /// numberBulletsDisplayed counts only bullets whose animation started.
        /// </summary>
        private void ExecuteBulletbreak_Show(string title, string contents, string audio, Stream image, int identifier)
        {
            if (DataAccess.NotificationTones_Enabled == true || SystemTrayTonesEnabled == true)
            {
                if (DataAccess.BulletNotification__Tone == true)
                {
                    if (audio != string.Empty)
                    {
                        if (File.Exists(audio) == true)
                        {
                            this.FunctionAlertTone(new FileInfo(audio));
                        }
                    }
                }
            }

            // The panel is created on first use and reused afterwards. A changed display time
            // replaces it; seconds are multiplied by 1000, so 8 becomes 8000 ms.
            if (slideBullet == null)
            {
                slideBullet = new BulletBreak(DataAccess.BulletNotification__DisplayTime * 1000);
                slideBullet.ParentHidden = this;
            }
            else
            {
                if (slideBullet.DisplayTime != DataAccess.BulletNotification__DisplayTime * 1000)
                {
                    slideBullet = new BulletBreak(DataAccess.BulletNotification__DisplayTime * 1000);
                    slideBullet.ParentHidden = this;
                }
            }

            try
            {
                if (image == null)
                {
                    slideBullet.SlideUpAnimateUpStart(title, FunctionHTMLStripTags(contents), null, identifier);
                }
                else
                {
                    slideBullet.SlideUpAnimateUpStart(title, FunctionHTMLStripTags(contents), this.RetrieveImage(image), identifier);
                    // Closing is possible because RetrieveImage decoded from a memory copy of the
                    // stream.
                    image.Close();
                }
                numberBulletsDisplayed++;
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Handles pending web-client notifications. Each is a name, optionally followed by "=" and
        /// values, such as "passchange=value" or "libraryrequest=activity=17". Any non-null list,
        /// even one holding only unknown names, ends by starting a "welcomecomplete" content fetch.
        /// </summary>
        private void webClientChangesTimer_Tick(object sender, EventArgs e)
        {
            bool newNotification = false;
            List<string> notifications = GlobalVariables.MainForm.RetrieveWebClientNotifications();

            if (notifications != null)
            {
                // "triggerinit" replaces the other three reload notes, so a single tick starts one
                // reload for it rather than up to four. The removal happens before the foreach,
                // because changing a List while enumerating it throws.
                if (notifications.Contains("triggerinit"))
                {
                    notifications.Remove("scheduleinit");
                    notifications.Remove("schedulemicroinit");
                    notifications.Remove("prefinit");
                }

                foreach (string note in notifications)
                {
                    // Set for every entry, including names no case matches.
                    newNotification = true;

                    string[] splits = note.Split('=');

                    switch (splits[0])
                    {
                        case "libraryrequest":
                            this.Trace("WebNotification - LibraryRequest");
                            // For "libraryrequest=activity=17" the session starts as "cs" with
                            // "17"; any other second field gives "ca". A note with fewer than
                            // three parts throws IndexOutOfRangeException.
                            if (note.Split('=')[1] == "activity")
                            {
                                GlobalVariables.MainForm.InitializeSession("cs", note.Split('=')[2]);
                            }
                            else
                            {
                                GlobalVariables.MainForm.InitializeSession("ca", note.Split('=')[2]);
                            }
                            break;

                        case "librarybulletrequest":
                            this.Trace("WebNotification - LibraryBulletRequest");
                            // Just for the bullet break type
                            GlobalVariables.MainForm.InitializeSession("b", note.Split('=')[2]);
                            break;

                        case "sessioncomplete":
                            this.Trace("WebNotification - SessionComplete");
                            this.ExecuteSession_Complete();
                            break;

                        case "sessionstart":
                            GlobalVariables.MainForm.InitializeSession("s", string.Empty);
                            break;

                        case "microstart":
                            GlobalVariables.MainForm.InitializeSession("m", string.Empty);
                            break;

                        case "microcomplete":
                            this.Trace("WebNotification - MicroComplete");
                            this.ExecuteMicropause_Complete();
                            break;

                        case "messagesread":
                            this.Trace("WebNotification - MessagesRead");
                            this.ExecuteMessageRead_Complete();
                            break;

                        case "scheduleinit":
                            // Each reload backs up preferences, records its kind in
                            // webServiceReload and starts an asynchronous load. When several
                            // arrive in one tick, the field ends with the last one.
                            DataAccess.BackupPreferences();
                            webServiceReload = "scheduleinit";
                            Services.LoadAsync();
                            break;

                        case "schedulemicroinit":
                            DataAccess.BackupPreferences();
                            webServiceReload = "schedulemicroinit";
                            Services.LoadAsync();
                            break;

                        case "triggerinit":
                            DataAccess.BackupPreferences();
                            webServiceReload = "triggerinit";
                            Services.LoadAsync();
                            break;

                        case "prefinit":
                            DataAccess.BackupPreferences();
                            webServiceReload = "prefinit";
                            Services.LoadAsync();
                            break;

                        case "microsystemtrue":
                            this.Trace("WebNotification - MicroOn");
                            DataAccess.MicropauseControl_SystemEnabled = true;
                            this.SystemTrayMicroEnabled(true);
                            this.InitializeSystemMenuMicroEnabled();
                            // Re-enabling clears the micro-pause key, mouse and no-break counters,
                            // so the next micro-pause is counted from zero.
                            keyCountMicro = 0;
                            mouseCountMicro = 0;
                            timeWithoutBreakCountMicro = 0;
                            break;

                        case "microsystemfalse":
                            this.Trace("WebNotification - MicroOff");
                            DataAccess.MicropauseControl_SystemEnabled = false;
                            this.SystemTrayMicroEnabled(false);
                            this.InitializeSystemMenuMicroEnabled();
                            break;

                        case "passchange":
                            // The new password is encrypted with the same fixed key as the user
                            // name. It is kept in memory and saved to settings in encrypted form.
                            GlobalVariables.Password = BeltaZa.Framework.Universal.Encryption.Encryption.Encrypt(splits[1], "ENCRYPTION_KEY_PLACEHOLDER");
                            Properties.Settings.Default.Program_Password = BeltaZa.Framework.Universal.Encryption.Encryption.Encrypt(splits[1], "ENCRYPTION_KEY_PLACEHOLDER");
                            Properties.Settings.Default.Save();
                            break;

                        case "userchange":
                            // Names are compared in encrypted form. The in-memory name stays
                            // encrypted, while settings receive the plain value.
                            if (GlobalVariables.UserName != BeltaZa.Framework.Universal.Encryption.Encryption.Encrypt(splits[1], "ENCRYPTION_KEY_PLACEHOLDER"))
                            {
                                GlobalVariables.UserName = BeltaZa.Framework.Universal.Encryption.Encryption.Encrypt(splits[1], "ENCRYPTION_KEY_PLACEHOLDER");
                                Properties.Settings.Default.Program_Username = splits[1];
                                Properties.Settings.Default.Save();
                            }
                            break;
                        case "wizcomplete":
                            Properties.Settings.Default.Program_SetupWizard = false;
                            Properties.Settings.Default.Save();
                            break;

                        case "sessionenabledtrue":
                            this.SystemTraySessionEnabled(true);
                            systemTrayMenuFullSessionsEnabled.Checked = true;
                            break;

                        case "sessionenabledfalse":
                            this.SystemTraySessionEnabled(false);
                            systemTrayMenuFullSessionsEnabled.Checked = false;
                            break;

                        case "microenabledtrue":
                            this.SystemTrayMicroEnabled(true);
                            systemTrayMenuMicropausesEnabled.Checked = true;
                            break;

                        case "microenabledfalse":
                            this.SystemTrayMicroEnabled(false);
                            systemTrayMenuMicropausesEnabled.Checked = false;
                            break;
                        // Unlike the session and micro cases, bullet toggles only update the tray
                        // menu check mark.
                        case "bulletenabledtrue":
                            systemTrayMenuBulletBreaksEnabled.Checked = true;
                            break;

                        case "bulletenabledfalse":
                            systemTrayMenuBulletBreaksEnabled.Checked = false;
                            break;
                        case "closewindow":
                            GlobalVariables.MainForm.CloseWindow();
                            break;

                        case "resetTitle":
                            GlobalVariables.MainForm.TitleBarText = (Properties.Resources.MainForm_Title_Default);
                            break;
                    }
                }

                if (newNotification == true)
                {
                    // The welcome-complete reminder is initialised on the main form, then fetched
                    // through ExecuteReminderContent_Tick. There the "welcomecomplete" tag skips
                    // tone and image handling and matches none of the display cases.
                    int reminderIdentifier = this.RetrieveReminderIdentifier(this.lastAction, BeltaZa.Framework.Universal.Enums.Enums.ReminderAction.WelcomeComplete);
                    GlobalVariables.MainForm.ReminderInitialize(reminderIdentifier);

                    Timer executeContentTimer = new System.Windows.Forms.Timer();
                    executeContentTimer.Tag = "welcomecomplete";
                    executeContentTimer.Interval = 100;
                    executeContentTimer.Tick += new System.EventHandler(this.ExecuteReminderContent_Tick);
                    // Cleared here because ExecuteReminderContent_Tick shares this counter with
                    // every other reminder timer.
                    reminderContentRetrievalCount = 0;
                    executeContentTimer.Start();
                }
            }
        }

        #region Callbacks

        /// <summary>
        /// The title is reset and lastSessionLaunched is stamped on every call. The remaining reset
        /// runs only while a session is due, so a repeat call after completion does nothing more
        /// than re-stamp the time.
        /// </summary>
        public void ExecuteSession_Complete()
        {
            GlobalVariables.MainForm.TitleBarText = (Properties.Resources.MainForm_Title_Default);
            lastSessionLaunched = DateTime.Now;
            if (GlobalVariables.SessionDue == false)
            {
                return;
            }
            GlobalVariables.SessionDue = false;

            keyCountReminder = 0;
            mouseCountReminder = 0;

            keyCount = 0;
            mouseCount = 0;

            keyCountMicro = 0;
            mouseCountMicro = 0;
            lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.None;
            if (sessionReminderTimer.Enabled == true)
            {
                this.StopSessionReminderTimer();
            }
            reminderCount = 0;

            GlobalVariables.UrgencyLevel = 0;
            activeReminder = false;
            reminderLastTitle = string.Empty;

            // Ids are gathered first and rows removed afterwards, because deleting rows while
            // enumerating Rows would break the enumeration. Only rows with Priority 0 are removed;
            // rows with any other priority stay in the history.
            List<int> removeIdentifiers = new List<int>();

            foreach (BeltaZa.Client.RichClient.reminder.dsTrigger.TriggerActionExecutedRow row in triggerHistory.TriggerActionExecuted.Rows)
            {
                if (row.Priority == 0)
                {
                    removeIdentifiers.Add(row.Id);
                }
            }

            if (removeIdentifiers.Count > 0)
            {
                foreach (int identifier in removeIdentifiers)
                {
                    triggerHistory.TriggerActionExecuted.RemoveTriggerActionExecutedRow(triggerHistory.TriggerActionExecuted.FindById(identifier));
                }
            }

            this.SystemTrayStaticIcon();

            // Each schedule timer is restarted only if it has been created.
            if (sessionPeriodicIntervalTimer != null)
            {
                this.StartSessionPeriodicIntervalTimer();
            }
            if (sessionScheduledTimesTimer != null)
            {
                this.StartSessionScheduledTimesTimer();
            }
        }

        /// <summary>
        /// Resets the title on every call. The micro-pause state and counters are cleared only
        /// while a micro-pause is due, and the session reminder counters are cleared with them.
        /// </summary>
        public void ExecuteMicropause_Complete()
        {
            GlobalVariables.MainForm.TitleBarText = (Properties.Resources.MainForm_Title_Default);

            if (GlobalVariables.MicroPauseDue == false)
            {
                return;
            }

            GlobalVariables.MicroPauseDue = false;
            lastTriggerAction = BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.None;
            this.SystemTrayStaticIcon();

            keyCountReminder = 0;
            mouseCountReminder = 0;

            reminderCountMicro = 0;
            mouseCountMicro = 0;
            keyCountMicro = 0;

            reminderLastTitle = string.Empty;
        }

        /// <summary>
        /// The tray tooltip returns to its default only when there is no comms error, so any error
        /// text stays visible.
        /// </summary>
        private void ExecuteMessageRead_Complete()
        {
            msgReceived = false;
            messageAnimating = false;
            if (commsErrorMessage == string.Empty)
            {
                sysTrayIcon.Text = Properties.Resources.FormHidden_SysTrayIconText;
            }
            this.SystemTrayStaticIcon();
            this.SystemTrayMenuText();
        }

        /// <summary>
        /// ErrorBoxDisplayed stops several timers from stacking error dialogs, and ShowDialog
        /// blocks until the user answers. On Retry, the identifier comes from
        /// lastSessionTriggerAction for a session and from lastMinBreakTriggerAction otherwise, and
        /// the sender timer is restarted. Cancel closes the main window. When no dialog is shown,
        /// the sender stays stopped.
        /// </summary>
        private void Handle_ReminderError(object sender)
        {
            if (GlobalVariables.MainFormRunning == true && GlobalVariables.ErrorBoxDisplayed == false)
            {
                GlobalVariables.ErrorBoxDisplayed = true;
                string errorCaption = Properties.Resources.MainForm_Title_Default;
                string errorMessage = Properties.Resources.MainForm_Title_BreakLoadError;
                BeltaZaMessageBox retryMessageBox = new BeltaZaMessageBox(errorCaption, errorMessage, BeltaZaMessageBox.Status.info, System.Windows.Forms.MessageBoxButtons.RetryCancel);
                retryMessageBox.TopMost = true;
                retryMessageBox.ShowDialog();

                if (retryMessageBox.DialogResult == System.Windows.Forms.DialogResult.Retry)
                {
                    int identifier = 0;
                    if (this.lastAction == "session")
                    {
                        identifier = this.RetrieveReminderIdentifier(this.lastAction, this.lastSessionTriggerAction);
                    }
                    else
                    {
                        identifier = this.RetrieveReminderIdentifier(this.lastAction, this.lastMinBreakTriggerAction);
                    }

                    GlobalVariables.MainForm.ReminderInitialize(identifier);
                    // The flag is cleared before the timer restarts, so a later error can show the
                    // dialog again.
                    GlobalVariables.ErrorBoxDisplayed = false;
                    ((Timer)sender).Start();
                }
                else
                {
                    GlobalVariables.MainForm.CloseWindow();
                    GlobalVariables.ErrorBoxDisplayed = false;
                }
            }
        }

        private void DisplayReminderEmulatePause()
        {
            // Thread.Sleep blocks the calling thread for the configured milliseconds. A value of
            // zero or less skips the pause.
            if (Properties.Settings.Default.FormHidden_EmulateSessionDueDelayTimerIntervalMilliSecs > 0)
            {
                Thread.Sleep(Properties.Settings.Default.FormHidden_EmulateSessionDueDelayTimerIntervalMilliSecs);
            }
        }

        /// <summary>
        /// An image made by Image.FromStream reads its stream for as long as it is shown, so it is
        /// made from a copy in memory, and the caller may close the stream it gave.
        /// </summary>
        private Image RetrieveImage(Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            return Image.FromStream(copy);
        }

        /// <summary>
        /// Shows the slide-up popup from content that has already been retrieved. The form is
        /// created on first use. An image is tried from the supplied stream first, then from the
        /// file path, then falls back to the default for the action. Every exception is swallowed,
        /// so a failure simply leaves no popup.
        /// </summary>
        private void DisplayReminderPopup(string actionName, BeltaZa.Framework.Universal.Enums.Enums.TriggerAction action, string title, string body, Stream image, string strImage)
        {
            if (slideUp == null)
            {
                slideUp = new FormSlideUp(new System.EventHandler(this.SlideUpStart_Click), this);
            }

            try
            {
                // Derive Text
                string strTitle = string.Empty;
                if (strTitle == string.Empty)
                {
                    // "session" and "reminder" get the session-due title; every other action name
                    // gets the micro-pause title.
                    if (actionName == "session" || actionName == "reminder")
                    {
                        strTitle = Properties.Resources.FormSlideUp_SessionDue;
                    }
                    else
                    {
                        strTitle = Properties.Resources.FormSlideUp_MicropauseDue;
                    }
                }
                string strText = this.RetrieveReminderMergedText(body, actionName, action);

                Image imgImage = null;
                if (image == null)
                {
                    // A null or empty path, or a file that does not exist, goes straight to the
                    // default image.
                    if (strImage == "" || strImage == null || !File.Exists(strImage))
                    {
                        imgImage = this.DisplayReminderDefaultImage(actionName);
                    }
                    else
                    {
                        try
                        {
                            image = this.RetrieveFileStream(strImage);
                            imgImage = this.RetrieveImage(image);
                        }
                        catch
                        {
                            imgImage = this.DisplayReminderDefaultImage(actionName);
                        }
                        finally
                        {
                            // The stream opened from the path is closed here, after RetrieveImage
                            // has copied it.
                            if (image != null)
                            {
                                image.Close();
                                image.Dispose();
                            }
                        }
                    }
                }
                else
                {
                    try
                    {
                        imgImage = this.RetrieveImage(image);
                    }
                    catch
                    {
                        // If the supplied stream cannot be decoded, the same image is reopened
                        // from strImage before falling back to the default.
                        try
                        {
                            image = this.RetrieveFileStream(strImage);
                            imgImage = this.RetrieveImage(image);
                        }
                        catch
                        {
                            imgImage = this.DisplayReminderDefaultImage(actionName);
                        }
                    }
                    finally
                    {
                        if (image != null)
                        {
                            image.Close();
                            image.Dispose();
                        }
                    }
                }

                // The last argument is empty because this overload has no third text line. A comms
                // error is flagged whenever commsErrorMessage is non-empty.
                slideUp.SlideUpAnimateUpStart(strTitle, strText, imgImage, strImage, msgReceived, (this.commsErrorMessage != string.Empty), actionName, this.DisplayReminderPopupSecondaryMessage(action, actionName), this.DisplayReminderPopupSecondaryImage(action, actionName, msgReceived, (this.commsErrorMessage != string.Empty)), string.Empty);
            }
            catch
            {
                // We don't care
            }
        }

        /// <summary>
        /// Builds the popup without downloaded content. A received message uses live updates, or a
        /// sample while messages are emulated; every other action uses the stored reminder text and
        /// the default image.
        /// </summary>
        private void DisplayReminderPopup(string actionName, BeltaZa.Framework.Universal.Enums.Enums.TriggerAction action)
        {
            if (slideUp == null)
            {
                slideUp = new FormSlideUp(new System.EventHandler(this.SlideUpStart_Click), this);
            }

            try
            {
                // Derive Text
                string strTitle = string.Empty;
                string strText = string.Empty;
                string strTerText = string.Empty;
                Bitmap imgImage = null;
                string strImage = string.Empty;

                // Get reminder content

                if (action == BeltaZa.Framework.Universal.Enums.Enums.TriggerAction.MessageReceived)
                {
                    // imgImage is typed as Bitmap, so the "as" cast yields null when the helper
                    // returns no image.
                    if (messageEmulating == false)
                    {
                        imgImage = this.DisplayReminderPopupMessageText(ref strTitle, ref strText, ref strTerText) as Bitmap;
                    }
                    else
                    {
                        // Emulation shows fixed sample text and sets msgReceived so the popup
                        // treats it as a message. The flag is cleared again after the popup
                        // starts.
                        strText = "Hi, This is a sample message, Regards, Your Health Provider";
                        strTerText = "Sample Message";
                        strTitle = string.Format(Properties.Resources.FormSlideUp_MessageReceivedTitle, DateTime.Now.ToString("hh:mm tt, dd-MMM-yy"));
                        imgImage = Resources.Doc_Reminder_Message;
                        msgReceived = true;
                    }
                }
                else
                {
                    int identifier = this.RetrieveReminderIdentifier(actionName, action);
                    // Zero means no reminder resolves for this action, and the method returns
                    // without showing anything.
                    if (identifier == 0)
                    {
                        return;
                    }

                    BeltaZa.Client.RichClient.RichClientRef.ReminderWrapper reminder = DataAccess.Reminders[identifier];

                    if (strTitle == string.Empty)
                    {
                        if (actionName == "session" || actionName == "reminder")
                        {
                            strTitle = Properties.Resources.FormSlideUp_SessionDue;
                        }
                        else
                        {
                            strTitle = Properties.Resources.FormSlideUp_MicropauseDue;
                        }
                    }
                    strText = this.RetrieveReminderMergedText(reminder.Text, actionName, action);
                    imgImage = this.DisplayReminderDefaultImage(actionName);
                }

                slideUp.SlideUpAnimateUpStart(strTitle, strText, imgImage, strImage, msgReceived, (this.commsErrorMessage != string.Empty), actionName, this.DisplayReminderPopupSecondaryMessage(action, actionName), this.DisplayReminderPopupSecondaryImage(action, actionName, msgReceived, (this.commsErrorMessage != string.Empty)), strTerText);
                if (messageEmulating == true)
                {
                    msgReceived = false;
                }
            }
            catch
            {
                // We don't care
            }
        }


        /// <summary>
        /// "session" and "reminder" share the session image. Every other name, including
        /// "micropause" and "message", gets the micro-pause image.
        /// </summary>
        private Bitmap DisplayReminderDefaultImage(string actionName)
        {
            if (actionName == "session" || actionName == "reminder")
            {
                return Resources.SessionReminder;
            }
            else
            {
                return Resources.MicroReminder;
            }
        }

        /// <summary>
        /// Fills the popup texts through the ref parameters from the latest live updates. With one
        /// message, that message's fields are used. With several, the newest by DateCreated is used
        /// and the title carries the count. A null result clears the title and text but leaves
        /// terText as given, and returns null. An empty array changes nothing.
        /// </summary>
        private Image DisplayReminderPopupMessageText(ref string title, ref string text, ref string terText)
        {
            Image imgImage = null;
            BeltaZa.Client.RichClient.RichClientRef.LiveUpdateWrapper[] lastMessages = DataAccess.RetrieveLiveUpdates();
            if (lastMessages != null)
            {
                if (lastMessages.Length == 1)
                {
                    text = FunctionHTMLStripTags(lastMessages[0].BodyConcise);
                    terText = lastMessages[0].Title;
                    title = string.Format(Properties.Resources.FormSlideUp_MessageReceivedTitle, lastMessages[0].DateCreated.ToString("hh:mm tt, dd-MMM-yy"));
                    imgImage = Resources.Doc_Reminder_Message;
                }
                else if (lastMessages.Length > 1)
                {
                    imgImage = Resources.Doc_Reminder_Message;

                    BeltaZa.Client.RichClient.RichClientRef.LiveUpdateWrapper newestMessage = null;
                    // Starting from MinValue lets any real date win. The strict comparison keeps
                    // the first of two messages with equal dates.
                    DateTime newestDateCreated = DateTime.MinValue;

                    foreach (BeltaZa.Client.RichClient.RichClientRef.LiveUpdateWrapper message in DataAccess.LiveUpdates)
                    {
                        if (message.DateCreated > newestDateCreated)
                        {
                            newestDateCreated = message.DateCreated;
                            newestMessage = message;
                        }
                    }
                    text = FunctionHTMLStripTags(newestMessage.BodyConcise);
                    terText = newestMessage.Title;
                    // The plural title format gets the count first and then the date, for example
                    // "3" and "09:15 AM, 04-Mar-21".
                    title = string.Format(Properties.Resources.FormSlideUp_MessagesReceivedTitle, lastMessages.Length.ToString(), newestMessage.DateCreated.ToString("hh:mm tt, dd-MMM-yy"));
                }
            }
            else
            {
                title = string.Empty;
                text = string.Empty;
            }
            return imgImage;
        }

        /// <summary>
        /// Chooses the key for the secondary image. Sessions and reminders give "message" if one
        /// was received, otherwise "session". A micro-pause gives "message" or "micro". Any other
        /// trigger gives "session" on a comms error, "message" if one was received, and otherwise
        /// keeps the default "session".
        /// </summary>
        private string DisplayReminderPopupSecondaryImage(BeltaZa.Framework.Universal.Enums.Enums.TriggerAction action, string trigger, bool messageReceived, bool commsError)
        {
            string imgSecondary = "session";

            if (trigger == "session" || trigger == "reminder")
            {
                if (messageReceived == true)
                {
                    imgSecondary = "message";
                }
                else
                {
                    imgSecondary = "session";
                }
            }
            else if (trigger == "micropause")
            {
                if (messageReceived == true)
                {
                    imgSecondary = "message";
                }
                else
                {
                    imgSecondary = "micro";
                }
            }
            else
            {
                if (commsError == true)
                {
                    imgSecondary = "session";
                }
                else
                {
                    if (messageReceived == true)
                    {
                        imgSecondary = "message";
                    }
                }
            }

            return imgSecondary;
        }
    }
    #endregion
}
