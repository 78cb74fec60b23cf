using System;
using System.Drawing;
using System.Windows.Forms;
using BeltaZa.Client.RichClient.Properties;

namespace BeltaZa.Client.RichClient.Reminder
{
    /// <summary>
    /// Popup that fades in to show a bullet break (an advice tip) and fades out again once its
    /// display time is over. Clicking the tip opens it in the main client's library.
    /// </summary>
    public partial class BulletBreak : Form
    {
        private FormHidden parentHidden;
        private int displayTime;
        private int identifier;
        private float resolution = 96;

        /// <summary>
        /// displayTimeMs is how long the tip stays up once it has faded in, in milliseconds.
        /// </summary>
        public BulletBreak(int displayTimeMs)
        {
            // Kept hidden until SlideUpAnimateUpStart has placed the popup and set its opacity to
            // 0.
            Visible = false;
            InitializeComponent();

            // Any resolution other than 96 dpi (large fonts) takes the "_big" image.
            using (Bitmap bmp = new Bitmap(2, 2))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                resolution = g.DpiX;
            }
            ShowInTaskbar = false;

            displayTime = displayTimeMs;
            this.slideUpDisplayTimer.Tick += new EventHandler(this.SlideUpDisplayTimer_Tick);
            this.slideUpDisplayTimer.Interval = displayTime;

            this.slideUpAnimateUpTimer.Tick += new EventHandler(this.SlideUpAnimateUpTimer_Tick);
            this.slideUpAnimateUpTimer.Interval = Settings.Default.FormSlideUp_AnimationIntervalMilliSecs;

            this.slideUpAnimateDownTimer.Tick += new EventHandler(this.SlideUpAnimateDownTimer_Tick);
            this.slideUpAnimateDownTimer.Interval = Settings.Default.FormSlideUp_AnimationIntervalMilliSecs;

            // Apply high contrast settings if the system uses them
            Accessibility.SetHighContrast(this);
        }

        #region Public Methods

        public FormHidden ParentHidden
        {
            get { return parentHidden; }
            set { parentHidden = value; }
        }

        /// <summary>
        /// The display time in milliseconds given to the constructor.
        /// </summary>
        public int DisplayTime
        {
            get { return displayTime; }
        }

        /// <summary>
        /// Shows the tip and starts the fade in. A tip already showing is replaced and shown for
        /// a full display time again. A null image shows the bullet image.
        /// </summary>
        public void SlideUpAnimateUpStart(string title, string contents, Image image, int identifier)
        {
            this.identifier = identifier;

            slideUpAnimateDownTimer.Stop();
            slideUpDisplayTimer.Stop();

            mainTitle.Text = title;
            mainLabel.Text = contents;
            if (image != null)
            {
                picMain.Image = image;
            }
            else if (resolution == 96)
            {
                picMain.Image = Resources.bullet_main;
            }
            else
            {
                picMain.Image = Resources.bullet_main_big;
            }

            if (!this.Visible)
            {
                // Same place as the reminder popup: bottom right, or at the top when so set.
                int slideUpX = Screen.GetWorkingArea(this).Width - this.Width - Settings.Default.FormSlideUp_RightMargin;
                int slideUpY;
                if (Settings.Default.FormSlideUp_VerticalMarginFromTop)
                {
                    slideUpY = Settings.Default.FormSlideUp_VerticalMargin;
                }
                else
                {
                    slideUpY = Screen.GetWorkingArea(this).Height - Settings.Default.FormSlideUp_VerticalMargin - this.Height;
                }
                Location = new Point(slideUpX, slideUpY);

                Opacity = 0;
                Visible = true;
            }

            slideUpAnimateUpTimer.Start();
        }

        /// <summary>
        /// Hide slide up window.
        /// </summary>
        public void HideSlideUp()
        {
            slideUpAnimateDownTimer.Stop();
            slideUpAnimateUpTimer.Stop();
            slideUpDisplayTimer.Stop();

            Visible = false;
        }

        #endregion

        #region Animation Timer

        /// <summary>
        /// Fades the popup in by one percent of opacity at a time, then starts the display time.
        /// </summary>
        void SlideUpAnimateUpTimer_Tick(object sender, EventArgs e)
        {
            Opacity = Opacity + 0.01;

            if (Opacity >= 0.99)
            {
                slideUpAnimateUpTimer.Stop();
                slideUpDisplayTimer.Start();
            }
        }

        /// <summary>
        /// The display time is over: the fade out begins.
        /// </summary>
        void SlideUpDisplayTimer_Tick(object sender, EventArgs e)
        {
            slideUpDisplayTimer.Stop();
            slideUpAnimateDownTimer.Start();
        }

        /// <summary>
        /// Fades the popup out by one percent of opacity at a time, then hides it.
        /// </summary>
        void SlideUpAnimateDownTimer_Tick(object sender, EventArgs e)
        {
            Opacity = Opacity - 0.01;
            if (Opacity <= 0)
            {
                this.HideSlideUp();
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Opens the main client on its library and expands this tip there.
        /// </summary>
        private void BulletBreak_Click(object sender, EventArgs e)
        {
            this.HideSlideUp();

            parentHidden.SpawnClientApplication(FormHidden.spawnClientOptionsLibrary);
            GlobalVariables.MainForm.ExpandBullet(identifier);
        }

        /// <summary>
        /// Opens the bullet break options.
        /// </summary>
        private void lblSettings_Click(object sender, EventArgs e)
        {
            this.HideSlideUp();

            parentHidden.MenuOptionsBullet_Click(this, new EventArgs());
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.HideSlideUp();
        }

        #endregion

        #region WS_EX_NOACTIVATE add in to allow the show/hide mouse events to work over full screen and games
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // With this style, showing or clicking the popup does not take focus from the
                // foreground window.
                cp.ExStyle |= 0x08000000; // WS_EX_NOACTIVATE
                return cp;
            }
        }
        #endregion
    }
}
