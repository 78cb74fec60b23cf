/*
 * Shows a borderless, topmost popup near a corner of the working area that fades in, waits, then
 * fades out. It reports breaks, micropauses, reminders and messages. SlideUpAnimateUpStart fills
 * the controls and starts the fade-in timer. Once fully opaque, that timer may start a one-shot
 * GIF animation and then the pause timer. The pause timer hands off to the fade-out timer, which
 * hides the form. Hovering stops all three timers and holds the popup open, and leaving starts the
 * fade-out. The `open` flag keeps these paths from double-starting. Clicks forward to the owning
 * FormHidden or to the handler given at construction.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using BeltaZa.Framework;
using BeltaZa.Client.RichClient.Properties;

namespace BeltaZa.Client.RichClient.Reminder
{
	/// <summary>
	/// Popup that fades in to notify the user about breaks and messages.
	/// </summary>
	public partial class FormSlideUp : Form
    {
        private FormHidden parent;
        private EventHandler startHandler;
        /// <summary>
        /// True from the end of the fade-in until a fade-out begins; SlideUpAnimateDownStart and
        /// the pause tick act only while it is set.
        /// </summary>
        private bool open = false;
        private int slideUpX;
        private int slideUpY;
        private Label lblSettings;
        /// <summary>
        /// Set around programmatic selection changes so cmbRemindAgainIn_SelectedIndexChanged
        /// returns without snoozing or hiding.
        /// </summary>
        private bool noRemindUpdate = false;
        /// <summary>
        /// Frame counts of the current GIF; GifThread waits until gifCurrentFrame reaches
        /// gifTotalFrames - 1, and a zero gifCurrentFrame means the animation has not yet run for
        /// this popup.
        /// </summary>
        private int gifTotalFrames;
        private int gifCurrentFrame;
        private Label mainLabelTitle;
        /// <summary>
        /// Gates UpdateFrame so frames are counted only while a GifThread is waiting on them.
        /// </summary>
        private bool animating;
        /// <summary>
        /// Tracks whether UpdateFrame is registered with ImageAnimator, so Animate is not called
        /// twice before a StopAnimate.
        /// </summary>
        private bool animationStarted = false;
        private PictureBox pictureBox1;
        private bool messageReceivedNotify = false;
        /// <summary>
        /// Trigger action of the previous call, compared against the new one to decide which
        /// relative layout shift to apply; it starts as null, which counts as a non-message popup.
        /// </summary>
        private string lastTriggerAction;
        /// <summary>
        /// Trigger action of the popup being shown; an empty value marks a plain message, which
        /// falls back to built-in animation images when no files exist.
        /// </summary>
        private string triggerActionStore = string.Empty;
        /// <summary>
        /// Starts as the image path passed in; after an animation begins it holds the "_anim.gif"
        /// path, which GifThread and picMain_Click rely on.
        /// </summary>
        private string imgLocation = string.Empty;

        /// <summary>
        /// Reads the screen DPI from a throwaway 2x2 bitmap, widens the layout when it is not 96,
        /// and wires the three timers to intervals from settings. It also stores the start handler
        /// and parent, and fills the snooze list.
        /// </summary>
        public FormSlideUp(EventHandler _startHandler, FormHidden frmParent)
		{
            Visible = false;
			InitializeComponent();

            // Get the resolution of the screen where app is executing
            Bitmap bmp = new Bitmap(2, 2);
            Graphics g = Graphics.FromImage(bmp);
            resolution = g.DpiX;
            bmp.Dispose();
            g.Dispose();

            // If not 96 large fonts are being used in OS
            if (resolution != 96)
            {
                resizeToBigRes();
            }
            ShowInTaskbar = false;

            // Screen slide timers
            this.slideUpAnimateUpTimer.Tick += new EventHandler(this.SlideUpAnimateUpTimer_Tick);
            // Fade in and fade out share one interval. With opacity moving 0.01 per tick, a 10 ms
            // interval gives roughly one second each way.
            this.slideUpAnimateUpTimer.Interval = Settings.Default.FormSlideUp_AnimationIntervalMilliSecs;

            this.slideUpAnimateDownTimer.Tick += new EventHandler(this.SlideUpAnimateDownTimer_Tick);
            this.slideUpAnimateDownTimer.Interval = Settings.Default.FormSlideUp_AnimationIntervalMilliSecs;

            this.slideUpPauseTimer.Tick += new EventHandler(this.SlideUpPauseTimer_Tick);
            this.slideUpPauseTimer.Interval = Settings.Default.FormSlideUp_PauseIntervalMilliSecs;

            // Other settings
            startHandler = _startHandler;
            parent = frmParent;

            // Index 0 is a placeholder. Indexes 1 to 8 must stay in the same order as the cases in
            // cmbRemindAgainIn_SelectedIndexChanged.
            cmbRemindAgainIn.Items.Add(Resources.FormSlideUp_DotDot);
            cmbRemindAgainIn.Items.Add(Resources.FormHidden_SnoozePeriod1);
            cmbRemindAgainIn.Items.Add(Resources.FormHidden_SnoozePeriod2);
            cmbRemindAgainIn.Items.Add(Resources.FormHidden_SnoozePeriod3);
            cmbRemindAgainIn.Items.Add(Resources.FormHidden_SnoozePeriod4);
            cmbRemindAgainIn.Items.Add(Resources.FormHidden_SnoozePeriod5);
            cmbRemindAgainIn.Items.Add(Resources.FormHidden_SnoozePeriod6);
            cmbRemindAgainIn.Items.Add(Resources.FormHidden_SnoozePeriod7);
            cmbRemindAgainIn.Items.Add(Resources.FormHidden_SnoozePeriod8);
            // The selection is set before the handler is attached, so this initial choice does not
            // trigger a snooze.
            cmbRemindAgainIn.SelectedIndex = 0;
            cmbRemindAgainIn.SelectedIndexChanged += new EventHandler(this.cmbRemindAgainIn_SelectedIndexChanged);

            // Apply high contrast settings if the system uses them
            Accessibility.SetHighContrast(this);
        }

        /// <summary>
        /// Scales the form by 20% and mainLabel by 30% for non-96 DPI. With the designer sizes, the
        /// form grows 381→457 and mainLabel 235→305; picMain X goes 260→312 and closeButton
        /// 339→406. startButton becomes 285+57-3=339, and the separator grows 354→424.
        /// </summary>
        private void resizeToBigRes()
        {
            // Resize form by 20%
            this.Width += (int)((this.Width) * 0.20);
            // Resize label by 30%
            mainLabel.Width = mainLabel.Width + (int)((mainLabel.Width) * 0.30);

            // Modify positions
            // Adjust picture box positon
            Point p = picMain.Location;
            p.X = p.X + (int)(p.X * 0.20);
            picMain.Location = p;

            p = closeButton.Location;
            p.X = p.X + (int)(p.X * 0.20);
            closeButton.Location = p;

            p = startButton.Location;
            p.X = p.X + (int)(p.X * 0.20) - 3;
            startButton.Location = p;

            // Change separator
            pictureBox1.Image = Resources.separator_big;
            pictureBox1.Width = pictureBox1.Width + (int)((pictureBox1.Width) * 0.20);
        }

        /// <summary>
        /// Applies the message layout only when the previous popup was not a message; both this and
        /// normalLayout shift relative to the current position, so applying either twice in a row
        /// would drift the controls.
        /// </summary>
        private void messageLayout()
        {
            if (lastTriggerAction != "")
            {
                // picMain shrinks from 107 to 80 and moves down 27, so its bottom edge stays at
                // the same height; the title widens by 110 into the freed space.
                picMain.Height = 80;
                Point p = picMain.Location;
                p.X = p.X;
                p.Y = p.Y + 27;
                picMain.Location = p;

                mainLabelTitle.Width = mainLabelTitle.Width + 110;
                p = mainLabelTitle.Location;
                p.Y = p.Y + 3;
                mainLabelTitle.Location = p;
            }
        }

        /// <summary>
        /// Undoes messageLayout exactly (Y -27, height 107, title -110 wide, Y -3), but only when
        /// the previous popup was a message.
        /// </summary>
        private void normalLayout()
        {
            if (lastTriggerAction == "")
            {
                picMain.Height = 107;
                Point p = picMain.Location;
                p.X = p.X;
                p.Y = p.Y - 27;
                picMain.Location = p;

                mainLabelTitle.Width = mainLabelTitle.Width - 110;
                p = mainLabelTitle.Location;
                p.Y = p.Y - 3;
                mainLabelTitle.Location = p;
            }
        }

        #region Public Methods

        /// <summary>
        /// This methods needed to setup the slide up visualization and call the internal timers to 
        /// trigger the popup animation (up and down).
        /// </summary>
        public void SlideUpAnimateUpStart(string title, string message, Image img, string strImgLocation, bool messageReceived, bool connError, string triggerAction, string secondaryText, string secondaryImg, string tertiaryText)
        {
            // The layout switch and the two flags below are updated even when the popup is already
            // visible and the rest of this call is skipped.
            imgLocation = strImgLocation;

            if (triggerAction != "")
            {
                normalLayout();
            }
            else
            {
                messageLayout();
            }

            // The notify flag is set only for a plain message (empty trigger action) that was
            // marked as received.
            if (triggerAction == String.Empty && messageReceived != false)
            {
                this.messageReceivedNotify = true;
            }
            else
            {
                this.messageReceivedNotify = false;
            }

            this.lastTriggerAction = triggerAction;

            // Default start button behaviour
            startButton.Text = "Start";

            // A call arriving while the popup is visible does not replace its text or image.
            if (!this.Visible)
            {
                cmbRemindAgainIn.Visible = false;
                // Right-aligns the popup inside the working area. For example, a 1920-wide area, a
                // 381-wide form and a margin of 10 give X = 1529.
                slideUpX = Screen.GetWorkingArea(this).Width - this.Width - Settings.Default.FormSlideUp_RightMargin;

                if (Settings.Default.FormSlideUp_VerticalMarginFromTop)
                {
                    slideUpY = Settings.Default.FormSlideUp_VerticalMargin;
                }
                else
                {
                    // Bottom placement subtracts the margin and the form height so the whole popup
                    // sits above the bottom of the working area.
                    slideUpY = Screen.GetWorkingArea(this).Height - Settings.Default.FormSlideUp_VerticalMargin - this.Height;
                }

                Location = new Point(slideUpX, slideUpY);

                mainTitle.Text = title;
                mainLabel.Text = message;
                 
                // Add Image if present
                try
                {
                    // If message contais a gif ends with _anim then use preview statically
                    if (imgLocation.Contains("_anim"))
                    {
                        // For a path containing "_anim", the same path with "_anim" removed is
                        // loaded as a still preview. The bytes are read through a MemoryStream so
                        // the file is not kept open, and the passed image is disposed because it
                        // is not shown.
                        picMain.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(imgLocation.Replace("_anim", ""))));
                        imgLocation = imgLocation.Replace("_anim", "");

                        // Ensure that anim is on memory else it may create a GDI+ error during gif messages
                        img.Dispose();
                    }
                    else
                    {
                        picMain.Image = img;
                    }
                }
                catch
                {
                    // Any exception while loading the image is swallowed, and picMain is left
                    // empty rather than keeping the previous popup's image.
                    picMain.Image = null;
                }

                // Ensure we start the gif images from the start 
                gifCurrentFrame = 0;

                // Update secondary text if necessary
                if (secondaryText != String.Empty)
                {
                    // Secondary text takes the line under the title, so the title is kept to one
                    // line of 16 pixels; without it the title gets 34 pixels, room for a second
                    // line.
                    lblSecondary.Text = secondaryText;
                    lblSecondary.Visible = true;
                    lblSecondary.BringToFront();
                    mainLabelTitle.Visible = false;
                    this.mainTitle.Size = new System.Drawing.Size(360, 16);
                }
                else
                {
                    lblSecondary.Visible = false;
                    this.mainTitle.Size = new System.Drawing.Size(360, 34);
                }
                // Clears tooltips from the previous popup; only session, reminder and micropause
                // popups add one back below.
                toolTip.RemoveAll();

                // Update tertirary text
                if (tertiaryText != String.Empty)
                {
                    // Runs after the secondary-text block, so a tertiary title is shown even
                    // though that block hid mainLabelTitle.
                    mainLabelTitle.Visible = true;
                    mainLabelTitle.BringToFront();
                    // 305 is the 96-DPI width 235 after resizeToBigRes adds 30%.
                    if(resolution == 96)
                        this.mainLabel.Size = new System.Drawing.Size(235, 75);
                    else
                        this.mainLabel.Size = new System.Drawing.Size(305, 75);

                    this.mainLabel.Location = new System.Drawing.Point(13, 105);
                    mainLabelTitle.Text = tertiaryText;
                }
                else
                {
                    mainLabelTitle.Visible = false;
                    if (resolution == 96)
                        this.mainLabel.Size = new System.Drawing.Size(235, 104);
                    else
                        this.mainLabel.Size = new System.Drawing.Size(305, 104);

                    // Without a tertiary title the message moves up from Y 105 to 80 and grows
                    // from 75 to 104 pixels tall, so it takes over the title's space.
                    this.mainLabel.Location = new System.Drawing.Point(13, 80);
                    mainLabelTitle.Text = String.Empty;
                }
                
                // The background is chosen from secondaryImg: "session" and "micro" have their own
                // images, and any other value gets the message background. Each has a larger
                // variant for non-96 DPI.
                if (secondaryImg == "session")
                {
                    if (resolution == 96)
                        this.BackgroundImage = Resources.popup_break;
                    else
                        this.BackgroundImage = Resources.popup_break_big;
                }
                else if (secondaryImg == "micro")
                {
                    if(resolution == 96)
                        this.BackgroundImage = Resources.popup_targetbreak;
                    else
                        this.BackgroundImage = Resources.popup_targetbreak_big;
                }
                else
                {
                    if(resolution == 96)
                        this.BackgroundImage = Resources.popup_message;
                    else
                        this.BackgroundImage = Resources.popup_message_big;
                }

                triggerActionStore = triggerAction;
                // Only session and reminder popups show the snooze list; it was hidden above, so
                // micropause and message popups keep it hidden. Message popups hide the Options
                // link and relabel the button "Read" or "Close".
                if (triggerAction == "session" || triggerAction == "reminder")
                {
                    cmbRemindAgainIn.Visible = true;
                    toolTip.SetToolTip(picMain, Resources.FormSlideUp_SessionDescription);
                    lblSettings.Visible = true;
                }
                else if (triggerAction == "micropause")
                {
                    toolTip.SetToolTip(picMain, Resources.FormSlideUp_MicroPauseDescription);
                    lblSettings.Visible = true;
                }
                else
                {
                    lblSettings.Visible = false;
                    if (messageReceived == true)
                    {
                        startButton.Text = "Read";
                    }
                    else
                    {
                        startButton.Text = "Close";
                    }
                }


                // Opacity is zeroed before the form is shown so it does not flash fully drawn
                // before the fade-in.
                Opacity = 0;
                Visible = true;

                slideUpAnimateUpTimer.Start();
            }
        }

        /// <summary>
        /// Hide slide up window.
        /// </summary>
        public void HideSlideUp()
        {
            // Stopping all three timers here keeps a pending tick from reopening or refading a
            // hidden popup.
            slideUpAnimateDownTimer.Stop();
            slideUpAnimateUpTimer.Stop();
            slideUpPauseTimer.Stop();

            Visible = false;
        }

        /// <summary>
        /// Sets the reminder period of snooze to the selected value on Session Notification form
        /// </summary>
        public void SetReminderPeriod(int value)
        {
            noRemindUpdate = true;
            cmbRemindAgainIn.SelectedIndex = value;
            noRemindUpdate = false;
        }
        #endregion
        
        #region Animation Timer

        /// <summary>
        /// This timer fades the popup in by one percent of opacity at a time.
        /// </summary>
        void SlideUpAnimateUpTimer_Tick(object sender, EventArgs e)
        {
            // At 0.01 per tick, reaching 0.99 takes about 99 ticks.
            Opacity = Opacity + 0.01;

            if (Opacity >= 0.99)
            {
                // Once fully opaque, the popup is marked open so the pause timer and mouse leave
                // may start the fade-out.
                open = true;
                slideUpAnimateUpTimer.Stop();

                // Start the gif animation only after the popup goes up
                // Requires messages else it will try to find a gif named as "" the current next() string
                if ((imgLocation != null && imgLocation != string.Empty) || (triggerActionStore == ""))
                {
                    if (gifCurrentFrame == 0)
                    {
                        // Derives the animation path by replacing the extension. For example,
                        // "pic.png" becomes "pic_anim.gif", and a name without a dot just gets
                        // "_anim.gif" appended.
                        string animFileName = imgLocation ?? string.Empty;
                        if (animFileName.LastIndexOf(".") >= 0)
                        {
                            animFileName = animFileName.Substring(0, animFileName.LastIndexOf("."));
                        }
                        animFileName += "_anim.gif";

                        try
                        {
                            if (File.Exists(animFileName) || (triggerActionStore == ""))
                            {
                                Image animatedImage = null;

                                if (File.Exists(animFileName))
                                {
                                    // The Image is made from a memory copy, which it keeps for
                                    // its whole lifetime, so the file is not held open.
                                    animatedImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(animFileName)));
                                }
                                else
                                {
                                    // A plain message without its own animation file uses the
                                    // built-in animation resource.
                                    animatedImage = Resources.Doc_Reminder_Message_anim;
                                }

                                // From here imgLocation names the animation file; GifThread strips
                                // it back at the last "_" to find the "_last.gif" image.
                                imgLocation = animFileName;

                                if (ImageAnimator.CanAnimate(animatedImage))
                                {
                                    // The frame count comes from the first frame dimension.
                                    // GifThread stops the animation when the counter reaches one
                                    // less than this.
                                    gifTotalFrames = animatedImage.GetFrameCount(new FrameDimension(animatedImage.FrameDimensionsList[0]));

                                    picMain.Image = animatedImage;

                                    // animationStarted is cleared wherever the animation is
                                    // stopped, so each animated image is registered once.
                                    if (!animationStarted)
                                    {
                                        ImageAnimator.Animate(picMain.Image, new EventHandler(this.UpdateFrame));
                                        animationStarted = true;
                                    }

                                    gifCurrentFrame = 0;

                                    // The waiting happens on a separate thread so this UI timer
                                    // tick returns at once and ImageAnimator keeps raising
                                    // UpdateFrame.
                                    Thread gifThread = new Thread(new ThreadStart(this.GifThread));
                                    gifThread.Start();

                                    animating = true;
                                }
                            }
                        }
                        catch
                        {
                            // Image errors are ignored
                        }
                    }
                }
                // The pause timer starts whether or not an animation could be set up; its interval
                // is how long the popup stays fully shown.
                slideUpPauseTimer.Start();
            }
        }

        /// <summary>
        /// This timer fades the popup out by one percent of opacity at a time.
        /// </summary>
        void SlideUpAnimateDownTimer_Tick(object sender, EventArgs e)
        {
            // Fades out at the same 0.01 step per tick as the fade-in.
            Opacity = Opacity - 0.01;
            if (Opacity <= 0)
            {
                try
                {
                    // Unregisters the frame callback before hiding and clears animationStarted so
                    // the next image can register. The try covers an image that was never animated
                    // or is null.
                    ImageAnimator.StopAnimate(picMain.Image, new EventHandler(this.UpdateFrame));
                    animationStarted = false;
                }
                catch
                {
                }

                slideUpAnimateDownTimer.Stop();

                // HideSlideUp also stops the other two timers, so a pause tick cannot restart the
                // fade-out.
                this.HideSlideUp();
            }
        }

        /// <summary>
        /// This methods needed to activate the Down Timer and stop all other timer.
        /// </summary>
        void SlideUpAnimateDownStart()
        {
            // Clearing `open` first makes a second call, from mouse leave after the pause tick or
            // the reverse, do nothing.
            if (open)
            {
                open = false;
                slideUpAnimateDownTimer.Start();

                slideUpPauseTimer.Stop();
            }
        }

        /// <summary>
        /// This timer needed to call the SlideUpAnimateDownStart method after the pause. The pause is to allow 
        /// the user to move the mouse on the popup on time to stop the progress and get more information.
        /// </summary>
        void SlideUpPauseTimer_Tick(object sender, EventArgs e)
        {
            // After a hover the form may already be fading or closed; the open check avoids
            // restarting the fade-out.
            if(open)
            {
                SlideUpAnimateDownStart();
            }
        }

        #endregion
        #region Events

        /// <summary>
        /// Acts as a click on the start button.
        /// </summary>
        private void logoBox_MouseClick(object sender, MouseEventArgs e)
        {
            StartButton_Click(sender, e);
        }

        /// <summary>
        /// Needed to close the form and invoke the start process method.
        /// </summary>
        private void StartButton_Click(object sender, EventArgs e)
        {
            // The popup is hidden before the handler runs, so any new popup the handler requests
            // finds it not visible and is shown.
            this.HideSlideUp();

            startHandler(sender, e);
        }

        /// <summary>
        /// Canels the slide up windows.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            // Hides immediately without the fade-out and without calling the start handler.
            HideSlideUp();
        }

        /// <summary>
        /// Keeps the popup open and replays the animation while the mouse is on it.
        /// </summary>
        private void FormSlideUp_MouseEnter(object sender, EventArgs e)
        {
            // Stop progress and open the form
            slideUpAnimateDownTimer.Stop();
            // All three timers are stopped, so the popup stays fully shown until the mouse leaves.
            slideUpAnimateUpTimer.Stop();
            slideUpPauseTimer.Stop();

            // Setting `open` lets the following mouse leave start a fade-out even if the fade-in
            // had not finished.
            open = true;
            Opacity = 1;
            Visible = true;

            // Mouse over activity updated to replay gif

            // Start the gif animation only after the popup goes up
            if ((imgLocation != null && imgLocation != string.Empty) || (triggerActionStore == ""))
            {
                // This block matches the one in the fade-in tick. Because the timers are stopped
                // above, this is what starts the animation when the mouse arrives before the
                // fade-in completes. After an animation has played, the counter is no longer zero
                // and nothing is replayed here.
                if (gifCurrentFrame == 0)
                {
                    string animFileName = imgLocation ?? string.Empty;
                    if (animFileName.LastIndexOf(".") >= 0)
                    {
                        animFileName = animFileName.Substring(0, animFileName.LastIndexOf("."));
                    }
                    animFileName += "_anim.gif";

                    try
                    {
                        if (File.Exists(animFileName) || (triggerActionStore == ""))
                        {
                            Image animatedImage = null;

                            if (File.Exists(animFileName))
                            {
                                animatedImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(animFileName)));
                            }
                            else
                            {
                                animatedImage = Resources.Doc_Reminder_Message_anim;
                            }

                            imgLocation = animFileName;

                            if (ImageAnimator.CanAnimate(animatedImage))
                            {
                                gifTotalFrames = animatedImage.GetFrameCount(new FrameDimension(animatedImage.FrameDimensionsList[0]));

                                picMain.Image = animatedImage;

                                if (!animationStarted)
                                {
                                    ImageAnimator.Animate(picMain.Image, new EventHandler(this.UpdateFrame));
                                    animationStarted = true;
                                }

                                // Reset to ensure animation is done starting on the first frame
                                Thread gifThread = new Thread(new ThreadStart(this.GifThread));
                                gifThread.Start();

                                gifCurrentFrame = 0;
                                animating = true;
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Starts fading the popup out when the mouse leaves it.
        /// </summary>
        private void FormSlideUp_MouseLeave(object sender, EventArgs e)
        {
            // MouseLeave also fires when the pointer moves onto a child control; comparing the
            // form's screen bounds with the screen mouse position ignores those cases.
            if (!Bounds.Contains(MousePosition))
            {
                this. SlideUpAnimateDownStart();
            }
        }
        #endregion
        #region WS_EX_NOACTIVATE add in to allow the show/hide mouse events to work over full screen and games
        /// <summary>
        /// Adds WS_EX_NOACTIVATE so that showing the popup does not take activation from the window
        /// the user is working in.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x08000000; // WS_EX_NOACTIVATE
                return cp;
            }
        }
        #endregion

        /// <summary>
        /// Hides the popup and opens the parent's notification options. Micropause popups go to the
        /// micropause page, and every other trigger goes to the session page.
        /// </summary>
        private void lblSettings_Click(object sender, EventArgs e)
        {
            HideSlideUp();

            if (triggerActionStore == "micropause")
            {
                parent.MenuOptionsMicropauseNotification_Click(this, new EventArgs());
            }
            else
            {
                // triggerActionStore is Session or Reminder
                parent.MenuOptionsSessionNotification_Click(this, new EventArgs());
            }
            
        }

        /// <summary>
        /// Any index from 1 to 8 stops the session reminder and restarts it with the matching
        /// snooze period from settings, then hides the popup. Index 0 leaves the reminder and the
        /// popup alone.
        /// </summary>
        private void cmbRemindAgainIn_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool keepFormOpen = false;

            if (noRemindUpdate)
            {
                return;
            }

            // The reminder timer stops for every snooze choice; the placeholder leaves it running.
            if (cmbRemindAgainIn.SelectedIndex != 0)
                parent.StopSessionReminderTimerNoUI();

            // Start again on selected choice
            switch (cmbRemindAgainIn.SelectedIndex)
            {
                // Only a snooze choice hides the popup.
                case 0: 
                    keepFormOpen = true;
                    // No snooze period selected so keep the form open
                    break;

                case 1:
                    // Convert.ToInt32 rounds the millisecond total and throws an OverflowException
                    // for periods above int.MaxValue, about 24.8 days.
                    parent.StartSessionReminderTimer(Convert.ToInt32(Settings.Default.FormHidden_SnoozePeriod1.TotalMilliseconds));
                    break;

                case 2:
                    parent.StartSessionReminderTimer(Convert.ToInt32(Settings.Default.FormHidden_SnoozePeriod2.TotalMilliseconds));
                    break;

                case 3:
                    parent.StartSessionReminderTimer(Convert.ToInt32(Settings.Default.FormHidden_SnoozePeriod3.TotalMilliseconds));
                    break;

                case 4:
                    parent.StartSessionReminderTimer(Convert.ToInt32(Settings.Default.FormHidden_SnoozePeriod4.TotalMilliseconds));
                    break;

                case 5:
                    parent.StartSessionReminderTimer(Convert.ToInt32(Settings.Default.FormHidden_SnoozePeriod5.TotalMilliseconds));
                    break;

                case 6:
                    parent.StartSessionReminderTimer(Convert.ToInt32(Settings.Default.FormHidden_SnoozePeriod6.TotalMilliseconds));
                    break;

                case 7:
                    parent.StartSessionReminderTimer(Convert.ToInt32(Settings.Default.FormHidden_SnoozePeriod7.TotalMilliseconds));
                    break;

                case 8:
                    parent.StartSessionReminderTimer(Convert.ToInt32(Settings.Default.FormHidden_SnoozePeriod8.TotalMilliseconds));
                    break;
            }

            if (keepFormOpen == false)
            {
                HideSlideUp();
            }

        }

        /// <summary>
        /// Registered with ImageAnimator as the frame-changed callback; it counts frames only while
        /// an animation is being waited on.
        /// </summary>
        public void UpdateFrame(object sender, EventArgs e)
        {
            if (animating)
                gifCurrentFrame++;
        }

        /// <summary>
        /// Waits until the animation reaches its last frame, stops it, and swaps in a still
        /// "_last.gif" image. It runs on its own thread, started from the fade-in tick, the hover
        /// handler or picMain_Click.
        /// </summary>
        public void GifThread()
        {
            try
            {
                // Spins until the counter reaches the last frame index; for a 10-frame GIF it
                // exits when UpdateFrame has counted 9 changes, and with one frame or none it
                // exits at once.
                while (gifCurrentFrame < gifTotalFrames - 1) { }

                ImageAnimator.StopAnimate(picMain.Image, new EventHandler(this.UpdateFrame));
                animationStarted = false;
                animating = false;
                string fileName = imgLocation;

                // _anim.gif is the file that should contain the animation - as used during the animation
                // is the reason why this file name is the original
                fileName = fileName.Substring(0, fileName.LastIndexOf("_"));

                // _last need to be a gif with a single frame with only one layer/frame
                fileName += "_last.gif";

                // Update image
                if (File.Exists(fileName) || (triggerActionStore == ""))
                {
                    Image lastFrameImage = null;

                    // Must be a gif single frame image
                    if (File.Exists(fileName))
                    {
                        lastFrameImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName)));
                    }
                    else
                    {
                        // Plain messages without their own last-frame file use the built-in final
                        // image.
                        lastFrameImage = Resources.Doc_Reminder_Message_last;
                    }

                    // The image is set through BeginInvoke because this runs on a worker thread
                    // and picMain belongs to the UI thread.
                    this.BeginInvoke((MethodInvoker)delegate { picMain.Image = lastFrameImage; });
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Replays the animation on click, but only after one has been set up for this form (a
        /// nonzero frame count). It reloads imgLocation, by then the "_anim.gif" path, or the
        /// built-in animation if that file is missing.
        /// </summary>
        private void picMain_Click(object sender, EventArgs e)
        {
            try
            {
                if (gifTotalFrames > 0)
                {
                    // The counter is reset before the new GifThread starts, so the thread waits
                    // through the whole animation again.
                    gifCurrentFrame = 0;
                    string fileName = imgLocation;

                    Image animatedImage = null;

                    if (File.Exists(fileName))
                    {
                        animatedImage = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileName)));
                    }
                    else
                    {
                        animatedImage = Resources.Doc_Reminder_Message_anim;
                    }

                    if (ImageAnimator.CanAnimate(animatedImage))
                    {
                        picMain.Image = animatedImage;

                        if (!animationStarted)
                        {
                            ImageAnimator.Animate(picMain.Image, new EventHandler(this.UpdateFrame));
                            animationStarted = true;
                        }

                        Thread gifThread = new Thread(new ThreadStart(this.GifThread));
                        gifThread.Start();

                        animating = true;
                    }
                }
            }
            catch
            {
                // Ignoring the error
            }
        }

        private void closeButton_MouseEnter(object sender, EventArgs e)
        {
            closeButton.BackgroundImage = Resources.Frame_Close_Selected;
        }

        private void closeButton_MouseLeave(object sender, EventArgs e)
        {
            closeButton.BackgroundImage = Resources.Frame_Close;
        }

        private void lblSettings_MouseEnter(object sender, EventArgs e)
        {
            lblSettings.ForeColor = Color.Red;
        }

        private void lblSettings_MouseLeave(object sender, EventArgs e)
        {
            lblSettings.ForeColor = Color.OrangeRed;
        }

        private void startButton_MouseEnter(object sender, EventArgs e)
        {
            startButton.ForeColor = Constants.SkinButtonOrangeOver;
        }

        private void startButton_MouseLeave(object sender, EventArgs e)
        {
            startButton.ForeColor = Constants.SkinButtonOrangeOut;
        }

        /// <summary>
        /// True when the last popup requested was a plain message flagged as received.
        /// </summary>
        public bool MessageReceivedNotify
        {
            get { return messageReceivedNotify; }
        }

        /// <summary>
        /// Trigger action of the last SlideUpAnimateUpStart call, including calls skipped because
        /// the popup was already visible.
        /// </summary>
        public string LastTriggerAction 
        { 
            get { return lastTriggerAction; }
        }
    }
}
