/*
 * Shows a borderless, skinned message dialog whose title, text, status icon and button set are
 * chosen by the caller, and turns button clicks, the close glyph and the Enter and Escape keys
 * into a DialogResult. Each constructor runs InitializeComponent first, because every property
 * writes into controls it creates. It then applies the button set with setButtons and the icon and
 * text colour with setStatusImage. All four button panels sit at the same spot, so for the four
 * supported layouts setButtons leaves exactly one visible. The close and key handlers read which
 * panel is visible to pick their result. The window is moved by dragging its surface, tracked in
 * the drag, mousex and mousey fields.
 */
using System;
using System.Windows.Forms;

namespace BeltaZa.Client.RichClient
{
    public partial class BeltaZaMessageBox : System.Windows.Forms.Form
    {
        /// <summary>
        /// Selects the icon and text colour that setStatusImage applies; custom shows StatusImage
        /// when one is set and otherwise shows no icon.
        /// </summary>
        public enum Status
        {
            error,
            info,
            warning,
            none,
            custom
        }

        /// <summary>
        /// Starts as none, so there is no icon until a constructor or StatusMode sets another mode.
        /// </summary>
        private Status statusMode = Status.none;
        private System.Drawing.Image statusImage;
        /// <summary>
        /// Backing field for Buttons. The first constructor never assigns it, so its default value,
        /// MessageBoxButtons.OK, selects the single OK panel.
        /// </summary>
        private System.Windows.Forms.MessageBoxButtons buttons;
        /// <summary>
        /// Orange text colour used only for the error status; every other built-in status resets
        /// the text to TextColorNone.
        /// </summary>
        private System.Drawing.Color TextColorError = System.Drawing.Color.FromArgb(255, 128, 0);
        private System.Drawing.Color TextColorNone = System.Drawing.Color.Black;

        /// <summary>
        /// Drag state. drag is true between MouseDown and MouseUp on the form surface, and mousex
        /// and mousey hold the cursor's offset from the form's top-left corner in screen
        /// coordinates.
        /// </summary>
        private bool drag = false;
        private int mousex;
        private int mousey;

        /// <summary>
        /// BeltaZaMessageBox
        /// </summary>
        public BeltaZaMessageBox(string MessageBoxTitle, string MessageBoxText, Status MessageBoxStatus)
        {
            // Must come before the property writes below, which go straight into lblText and
            // lblTitle.
            InitializeComponent();

            MsgText = MessageBoxText;
            Title = MessageBoxTitle;
            statusMode = MessageBoxStatus;
            lblText.Visible = true;
            lblTitle.Visible = true;

            // Buttons is not assigned in this overload, so setButtons sees the default OK layout.
            setButtons();
            setStatusImage();
            SetHighContrast();
        }

        /// <summary>
        /// BeltaZaMessageBox
        /// </summary>
        public BeltaZaMessageBox(string title, string text, Status messageBoxStatus, System.Windows.Forms.MessageBoxButtons msgBoxButtons)
        {
            InitializeComponent();
            // The setter already calls setButtons, which throws for AbortRetryIgnore and
            // YesNoCancel, so an unsupported layout makes the constructor fail here.
            Buttons = msgBoxButtons;
            MsgText = text;
            Title = title;
            statusMode = messageBoxStatus;
            setButtons();
            setStatusImage();
            SetHighContrast();
        }

        /// <summary>
        /// BeltaZaMessageBox
        /// </summary>
        public BeltaZaMessageBox(string title, string text, Status messageBoxStatus, System.Windows.Forms.MessageBoxButtons msgBoxButtons, string formTitle)
        {
            InitializeComponent();
            Buttons = msgBoxButtons;
            MsgText = text;
            Title = title;
            statusMode = messageBoxStatus;
            // The caption is replaced only by non-blank text; null, empty or whitespace keeps the
            // designer caption.
            if (formTitle != null && formTitle.Trim() != "")
            {
                this.Text = formTitle;
            }

            setButtons();
            setStatusImage();
            SetHighContrast();
        }

        #region Properties

        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Browsable(true), System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible), System.ComponentModel.Description("")]
        public string Title
        {
            get
            {
                return this.lblTitle.Text;
            }
            set
            {
                this.lblTitle.Text = value;
            }
        }

        [System.ComponentModel.Category("Appearance"), System.ComponentModel.DefaultValue(""), System.ComponentModel.Description(""), System.ComponentModel.Browsable(true), System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public string MsgText
        {
            get
            {
                // Returns an empty string, and ignores writes, while the label does not exist yet,
                // that is before InitializeComponent has run.
                if (this.lblText != null)
                {
                    return this.lblText.Text;
                }

                return string.Empty;
            }
            set
            {
                if (this.lblText != null)
                {
                    this.lblText.Text = value;
                    this.lblText.Invalidate();
                }
            }
        }

        [System.ComponentModel.Category("Appearance"), System.ComponentModel.Description(""), System.ComponentModel.Browsable(true), System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public System.Drawing.Image StatusImage
        {
            get
            {
                return statusImage;
            }
            set
            {
                statusImage = value;
                // The image is shown only when StatusMode is custom; in the other modes the
                // built-in icon still wins.
                setStatusImage();
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible), System.ComponentModel.Browsable(true), System.ComponentModel.Category("Appearance"), System.ComponentModel.Description("")]
        public Status StatusMode
        {
            get { return statusMode; }
            set
            {
                statusMode = value;
                // Reapplies the icon and text colour at once, so the change is visible
                // immediately.
                setStatusImage();
            }
        }

        [System.ComponentModel.Category("Appearance"), System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible), System.ComponentModel.Description(""), System.ComponentModel.Browsable(true)]
        public System.Windows.Forms.MessageBoxButtons Buttons
        {
            get { return buttons; }
            set
            {
                buttons = value;
                setButtons();
            }
        }

        #endregion

        /// <summary>
        /// Shows the one panel that matches buttons and hides the other three, since all four share
        /// a location and would otherwise stack. AbortRetryIgnore and YesNoCancel have no panel and
        /// throw, and any other value leaves visibility untouched.
        /// </summary>
        private void setButtons()
        {
            switch (this.buttons)
            {
                case System.Windows.Forms.MessageBoxButtons.OK:
                    this.panelOk.Visible = true;
                    this.panelOkCancel.Visible = false;
                    this.panelYesNo.Visible = false;
                    this.panelClose.Visible = false;
                    break;
                case System.Windows.Forms.MessageBoxButtons.OKCancel:
                    this.panelOk.Visible = false;
                    this.panelOkCancel.Visible = true;
                    this.panelYesNo.Visible = false;
                    this.panelClose.Visible = false;
                    break;
                // RetryCancel uses panelClose, whose buttons read Retry and Try Later and return
                // Retry and Cancel.
                case System.Windows.Forms.MessageBoxButtons.RetryCancel:
                    this.panelOk.Visible = false;
                    this.panelOkCancel.Visible = false;
                    this.panelYesNo.Visible = false;
                    this.panelClose.Visible = true;
                    break;
                case System.Windows.Forms.MessageBoxButtons.YesNo:
                    this.panelOk.Visible = false;
                    this.panelOkCancel.Visible = false;
                    this.panelYesNo.Visible = true;
                    this.panelClose.Visible = false;
                    break;
                case System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore:
                case System.Windows.Forms.MessageBoxButtons.YesNoCancel:
                    throw new Exception("button status unsupported: " + buttons);
                default:
                    break;
            }
        }

        private void setStatusImage()
        {
            // A custom image leaves lblText.ForeColor as it was. Custom without an image falls
            // through to the switch, which clears the icon.
            if (statusMode == Status.custom && statusImage != null)
            {
                this.pbStatusIcon.Image = this.statusImage;
            }
            else
            {
                switch (this.statusMode)
                {
                    case Status.error:
                        this.pbStatusIcon.Image = BeltaZa.Client.RichClient.Properties.Resources.error32;
                        lblText.ForeColor = TextColorError;
                        break;

                    case Status.info:
                        this.pbStatusIcon.Image = BeltaZa.Client.RichClient.Properties.Resources.information32;
                        lblText.ForeColor = TextColorNone;
                        break;

                    case Status.warning:
                        this.pbStatusIcon.Image = BeltaZa.Client.RichClient.Properties.Resources.warning32;
                        lblText.ForeColor = TextColorNone;
                        break;

                    case Status.custom:
                        this.pbStatusIcon.Image = null;
                        this.lblText.ForeColor = TextColorNone;
                        break;

                    case Status.none:
                        this.pbStatusIcon.Image = null;
                        this.lblText.ForeColor = TextColorNone;
                        break;
                }                
            }
        }

        /// <summary>
        /// Picks the result from the visible panel, checked in this order: Yes/No gives No,
        /// OK/Cancel gives Cancel, and OK gives OK. With panelClose visible, DialogResult is left
        /// as it is before Close.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            if (panelYesNo.Visible)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.No;
            }
            else if (panelOkCancel.Visible)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            else if (!panelClose.Visible)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            this.Close();
        }

        private void BeltaZaMessageBox_MouseDown(object sender, MouseEventArgs e)
        {
            drag = true;
            // Example: with the form's Left at 100 and the cursor at X 130, mousex stores 30. When
            // the cursor moves to X 200, MouseMove sets Left to 170, so the grab point stays under
            // the cursor.
            mousex = System.Windows.Forms.Cursor.Position.X - this.Left;
            mousey = System.Windows.Forms.Cursor.Position.Y - this.Top;
        }

        private void BeltaZaMessageBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (drag)
            {
                this.Top = System.Windows.Forms.Cursor.Position.Y - mousey;
                this.Left = System.Windows.Forms.Cursor.Position.X - mousex;
            }
        }

        private void BeltaZaMessageBox_MouseUp(object sender, MouseEventArgs e)
        {
            // Ends the drag; after this, MouseMove no longer moves the form.
            this.drag = false;
        }

        private void SetHighContrast()
        {
            // Runs after the status colours are set, so whatever Accessibility.SetHighContrast
            // changes is applied last.
            Accessibility.SetHighContrast(this);
        }

        private void skinButtonOk2_MouseEnter(object sender, EventArgs e)
        {
            // Hover swaps the text colour between the Constants over and out values.
            // skinButtonCancel and skinButtonOk1 follow the same pattern.
            this.skinButtonOk2.ForeColor = Constants.SkinButtonGreyOver;
        }

        private void skinButtonOk2_MouseLeave(object sender, EventArgs e)
        {
            this.skinButtonOk2.ForeColor = Constants.SkinButtonGreyOut;
        }

        private void skinButtonCancel_MouseEnter(object sender, EventArgs e)
        {
            this.skinButtonCancel.ForeColor = Constants.SkinButtonGreyOver;
        }

        private void skinButtonCancel_MouseLeave(object sender, EventArgs e)
        {
            this.skinButtonCancel.ForeColor = Constants.SkinButtonGreyOut;
        }

        private void skinButtonOk1_MouseEnter(object sender, EventArgs e)
        {
            this.skinButtonOk1.ForeColor = Constants.SkinButtonGreyOver;
        }

        private void skinButtonOk1_MouseLeave(object sender, EventArgs e)
        {
            this.skinButtonOk1.ForeColor = Constants.SkinButtonGreyOut;
        }

        private void closeButton_MouseEnter(object sender, EventArgs e)
        {
            // Swaps in the selected close glyph while the pointer is over it; MouseLeave puts the
            // normal image back.
            this.closeButton.BackgroundImage = BeltaZa.Client.RichClient.Properties.Resources.Frame_Close_Selected;
        }

        private void closeButton_MouseLeave(object sender, EventArgs e)
        {
            this.closeButton.BackgroundImage = BeltaZa.Client.RichClient.Properties.Resources.Frame_Close;
        }

        /// <summary>
        /// KeyPreview is set on the form, so these keys reach it before the focused button. Setting
        /// e.Handled stops the focused control from also acting on the key.
        /// </summary>
        private void BeltaZaMessageBox_KeyDown(object sender, KeyEventArgs e)
        {
            // OK/Cancel is tested before OK. The last branch serves Retry/Cancel, with Enter giving
            // Retry and Escape giving Cancel, and every other layout, including Yes/No, with Enter
            // giving Yes and Escape giving No.
            if (panelOkCancel.Visible)
            {
                if (e.KeyCode == Keys.Return)
                {
                    e.Handled = true;
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    e.Handled = true;
                    DialogResult = DialogResult.Cancel;
                    this.Close();
                }
            }
            else if (panelOk.Visible)
            {
                if (e.KeyCode == Keys.Return)
                {
                    e.Handled = true;
                    DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
            else
            {
                if (e.KeyCode == Keys.Return)
                {
                    e.Handled = true;
                    // panelClose is the Retry/Cancel panel, so its visibility decides between its
                    // pair of results and the Yes/No pair.
                    DialogResult = panelClose.Visible ? DialogResult.Retry : DialogResult.Yes;
                    this.Close();
                }
                else if (e.KeyCode == Keys.Escape)
                {
                    e.Handled = true;
                    DialogResult = panelClose.Visible ? DialogResult.Cancel : DialogResult.No;
                    this.Close();
                }
            }
        }
    }
}
