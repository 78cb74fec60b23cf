/*
 * Shows a borderless About dialog with the signed-in user's name, decrypted user name, configured
 * server path and assembly version, all filled in by the constructor. The form has no title bar,
 * so its own MouseDown, MouseMove and MouseUp handlers share the drag flag and grab offsets to let
 * the user move it. The close glyph and the OK button both close the form. Hover handlers swap the
 * close image or the OK text colour.
 */
namespace BeltaZa.Client.RichClient
{
    using BeltaZa.Framework.Universal.Encryption;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;

    public class About : Form
    {
        /// <summary>
        /// Set on MouseDown and cleared on MouseUp; while true, MouseMove repositions the form.
        /// </summary>
        private bool drag;
        private int mousex;
        private int mousey;
        private Label lblAccountDetails;
        private Label lblAppDetailsHeader;
        private Label lblUrl;
        private Label lblUsername;
        private Label lblVersion;
        private PictureBox pbStatusIcon;
        private SkinButtonCancel closeButton;
        private SkinButtonGrey skinButtonOk2;
        private Panel panelOk;
        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label lblTitle;
        private PictureBox pictureBox1;

        public About()
        {
            // Must run first, because the label fields are null until InitializeComponent creates
            // them.
            this.InitializeComponent();
            this.lblAccountDetails.Text = Reminder.DataAccess.GivenName + " " + Reminder.DataAccess.FamilyName;
            // The stored user name is kept encrypted and is decrypted only for display here.
            this.lblUsername.Text = Encryption.Decrypt(GlobalVariables.UserName, "ENCRYPTION_KEY_PLACEHOLDER");
            this.lblUrl.Text = BeltaZa.Client.RichClient.Properties.Settings.Default.ServerPath;
            this.lblVersion.Text = this.RetrieveVersionNumber();
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void closeButton_MouseEnter(object sender, EventArgs e)
        {
            this.closeButton.BackgroundImage = Properties.Resources.Frame_Close_Selected;
        }

        private void closeButton_MouseLeave(object sender, EventArgs e)
        {
            this.closeButton.BackgroundImage = Properties.Resources.Frame_Close;
        }

        private void BeltaZaMessageBox_MouseDown(object sender, MouseEventArgs e)
        {
            this.drag = true;
            // Stores the cursor's offset from the form's top-left corner so the grab point stays
            // under the cursor; with the cursor at screen X 500 and Left 300 the offset is 200,
            // and moving the cursor to 520 puts Left at 320.
            this.mousex = Cursor.Position.X - base.Left;
            this.mousey = Cursor.Position.Y - base.Top;
        }

        private void BeltaZaMessageBox_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.drag)
            {
                base.Top = Cursor.Position.Y - this.mousey;
                base.Left = Cursor.Position.X - this.mousex;
            }
        }

        private void BeltaZaMessageBox_MouseUp(object sender, MouseEventArgs e)
        {
            this.drag = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BackColor equals TransparencyKey, so any form area not covered by the background image
        /// or controls is see-through.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(About));
            this.lblTitle = new Label();
            this.pbStatusIcon = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.closeButton = new SkinButtonCancel();
            this.skinButtonOk2 = new SkinButtonGrey();
            this.panelOk = new Panel();
            this.label1 = new Label();
            this.label2 = new Label();
            this.label3 = new Label();
            this.lblAppDetailsHeader = new Label();
            this.label5 = new Label();
            this.lblAccountDetails = new Label();
            this.lblUsername = new Label();
            this.lblUrl = new Label();
            this.label4 = new Label();
            this.lblVersion = new Label();
            ((ISupportInitialize)this.pbStatusIcon).BeginInit();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            this.panelOk.SuspendLayout();
            base.SuspendLayout();
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = Color.Transparent;
            this.lblTitle.Font = new Font("Tahoma", 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = Color.FromArgb(0x26, 0x6a, 0x66);
            this.lblTitle.Location = new Point(9, 0x20);
            this.lblTitle.Margin = new Padding(2, 0, 2, 0);
            this.lblTitle.MaximumSize = new Size(0x221, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new Size(0x75, 14);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "About BeltaZa";
            this.pbStatusIcon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.pbStatusIcon.BackColor = Color.Transparent;
            this.pbStatusIcon.Image = Properties.Resources.logo;
            this.pbStatusIcon.Location = new Point(0x116, 0x20);
            this.pbStatusIcon.Margin = new Padding(2, 3, 2, 3);
            this.pbStatusIcon.Name = "pbStatusIcon";
            this.pbStatusIcon.Size = new Size(150, 0x2a);
            this.pbStatusIcon.TabIndex = 8;
            this.pbStatusIcon.TabStop = false;
            this.pictureBox1.BackColor = Color.White;
            this.pictureBox1.Image = Properties.Resources.separator;
            this.pictureBox1.Location = new Point(13, 0x34);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(0xfa, 2);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 15;
            this.pictureBox1.TabStop = false;
            this.closeButton.BackColor = Color.Transparent;
            this.closeButton.BackgroundImage = Properties.Resources.Frame_Close;
            this.closeButton.BackgroundImageLayout = ImageLayout.Stretch;
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.FlatStyle = FlatStyle.Flat;
            this.closeButton.ForeColor = Color.Transparent;
            this.closeButton.Location = new Point(0x18d, 0);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(0x1f, 0x10);
            this.closeButton.TabIndex = 0x10;
            this.closeButton.TabStop = false;
            this.closeButton.Tag = "Control";
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            this.closeButton.MouseEnter += new EventHandler(this.closeButton_MouseEnter);
            this.closeButton.MouseLeave += new EventHandler(this.closeButton_MouseLeave);
            this.skinButtonOk2.BackColor = Color.Transparent;
            this.skinButtonOk2.BackgroundImage = Properties.Resources.button_grey;
            this.skinButtonOk2.DialogResult = DialogResult.OK;
            this.skinButtonOk2.FlatAppearance.BorderSize = 0;
            this.skinButtonOk2.FlatStyle = FlatStyle.Flat;
            this.skinButtonOk2.Font = new Font("Tahoma", 8.25f, FontStyle.Bold);
            this.skinButtonOk2.ForeColor = Color.Black;
            this.skinButtonOk2.Location = new Point(0x6a, 3);
            this.skinButtonOk2.Margin = new Padding(2, 3, 2, 3);
            this.skinButtonOk2.Name = "skinButtonOk2";
            this.skinButtonOk2.Size = new Size(0x56, 0x1a);
            this.skinButtonOk2.TabIndex = 11;
            this.skinButtonOk2.Text = "OK";
            this.skinButtonOk2.UseVisualStyleBackColor = false;
            this.skinButtonOk2.Click += new EventHandler(this.skinButtonOk2_Click);
            this.skinButtonOk2.MouseEnter += new EventHandler(this.skinButtonOk2_MouseEnter);
            this.skinButtonOk2.MouseLeave += new EventHandler(this.skinButtonOk2_MouseLeave);
            this.panelOk.BackColor = Color.Transparent;
            this.panelOk.Controls.Add(this.skinButtonOk2);
            this.panelOk.Location = new Point(0xec, 0xd8);
            this.panelOk.Margin = new Padding(2, 3, 2, 3);
            this.panelOk.Name = "panelOk";
            this.panelOk.Size = new Size(200, 0x24);
            this.panelOk.TabIndex = 13;
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Tahoma", 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.label1.ForeColor = Color.Black;
            this.label1.Location = new Point(9, 0x42);
            this.label1.Margin = new Padding(2, 0, 2, 0);
            this.label1.MaximumSize = new Size(0x221, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x67, 14);
            this.label1.TabIndex = 0x11;
            this.label1.Text = "Account Details";
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label2.ForeColor = Color.Black;
            this.label2.Location = new Point(9, 0x5b);
            this.label2.Margin = new Padding(2, 0, 2, 0);
            this.label2.MaximumSize = new Size(0x221, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x4d, 14);
            this.label2.TabIndex = 0x12;
            this.label2.Text = "Licensed To:";
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label3.ForeColor = Color.Black;
            this.label3.Location = new Point(9, 0x70);
            this.label3.Margin = new Padding(2, 0, 2, 0);
            this.label3.MaximumSize = new Size(0x221, 0);
            this.label3.Name = "label3";
            this.label3.Size = new Size(70, 14);
            this.label3.TabIndex = 0x13;
            this.label3.Text = "User Name:";
            this.lblAppDetailsHeader.AutoSize = true;
            this.lblAppDetailsHeader.BackColor = Color.Transparent;
            this.lblAppDetailsHeader.Font = new Font("Tahoma", 12f, FontStyle.Bold, GraphicsUnit.Pixel);
            this.lblAppDetailsHeader.ForeColor = Color.Black;
            this.lblAppDetailsHeader.Location = new Point(9, 136);
            this.lblAppDetailsHeader.Margin = new Padding(2, 0, 2, 0);
            this.lblAppDetailsHeader.MaximumSize = new Size(0x221, 0);
            this.lblAppDetailsHeader.Name = "lblAppDetailsHeader";
            this.lblAppDetailsHeader.Size = new Size(0x79, 14);
            this.lblAppDetailsHeader.TabIndex = 20;
            this.lblAppDetailsHeader.Text = "Application Details";
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label5.ForeColor = Color.Black;
            this.label5.Location = new Point(9, 160);
            this.label5.Margin = new Padding(2, 0, 2, 0);
            this.label5.MaximumSize = new Size(0x221, 0);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x36, 14);
            this.label5.TabIndex = 0x15;
            this.label5.Text = "Address:";
            this.lblAccountDetails.AutoSize = true;
            this.lblAccountDetails.BackColor = Color.Transparent;
            this.lblAccountDetails.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblAccountDetails.ForeColor = Color.Black;
            this.lblAccountDetails.Location = new Point(0x73, 0x5b);
            this.lblAccountDetails.Margin = new Padding(2, 0, 2, 0);
            this.lblAccountDetails.MaximumSize = new Size(0x221, 0);
            this.lblAccountDetails.Name = "lblAccountDetails";
            this.lblAccountDetails.Size = new Size(11, 14);
            this.lblAccountDetails.TabIndex = 0x16;
            this.lblAccountDetails.Text = " ";
            this.lblUsername.AutoSize = true;
            this.lblUsername.BackColor = Color.Transparent;
            this.lblUsername.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblUsername.ForeColor = Color.Black;
            this.lblUsername.Location = new Point(0x73, 0x70);
            this.lblUsername.Margin = new Padding(2, 0, 2, 0);
            this.lblUsername.MaximumSize = new Size(0x221, 0);
            this.lblUsername.Name = "lblUsername";
            this.lblUsername.Size = new Size(11, 14);
            this.lblUsername.TabIndex = 0x17;
            this.lblUsername.Text = " ";
            this.lblUrl.AutoSize = true;
            this.lblUrl.BackColor = Color.Transparent;
            this.lblUrl.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblUrl.ForeColor = Color.Black;
            this.lblUrl.Location = new Point(0x73, 160);
            this.lblUrl.Margin = new Padding(2, 0, 2, 0);
            this.lblUrl.MaximumSize = new Size(0x221, 0);
            this.lblUrl.Name = "lblUrl";
            this.lblUrl.Size = new Size(11, 14);
            this.lblUrl.TabIndex = 0x18;
            this.lblUrl.Text = " ";
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label4.ForeColor = Color.Black;
            this.label4.Location = new Point(9, 0xb5);
            this.label4.Margin = new Padding(2, 0, 2, 0);
            this.label4.MaximumSize = new Size(0x221, 0);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0x33, 14);
            this.label4.TabIndex = 0x19;
            this.label4.Text = "Version:";
            this.lblVersion.AutoSize = true;
            this.lblVersion.BackColor = Color.Transparent;
            this.lblVersion.Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblVersion.ForeColor = Color.Black;
            this.lblVersion.Location = new Point(0x73, 0xb5);
            this.lblVersion.Margin = new Padding(2, 0, 2, 0);
            this.lblVersion.MaximumSize = new Size(0x221, 0);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(11, 14);
            this.lblVersion.TabIndex = 0x1a;
            this.lblVersion.Text = " ";
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.DarkRed;
            this.BackgroundImage = Properties.Resources.about_main;
            this.BackgroundImageLayout = ImageLayout.Center;
            base.ClientSize = new Size(440, 250);
            base.Controls.Add(this.lblVersion);
            base.Controls.Add(this.label4);
            base.Controls.Add(this.lblUrl);
            base.Controls.Add(this.lblUsername);
            base.Controls.Add(this.lblAccountDetails);
            base.Controls.Add(this.label5);
            base.Controls.Add(this.lblAppDetailsHeader);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.closeButton);
            base.Controls.Add(this.pictureBox1);
            base.Controls.Add(this.pbStatusIcon);
            base.Controls.Add(this.lblTitle);
            base.Controls.Add(this.panelOk);
            this.DoubleBuffered = true;
            this.Font = new Font("Microsoft Sans Serif", 11f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Icon = (Icon) resources.GetObject("$this.Icon");
            base.KeyPreview = true;
            base.Margin = new Padding(2, 3, 2, 3);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            this.MinimumSize = new Size(210, 0x83);
            base.Name = "About";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.SizeGripStyle = SizeGripStyle.Hide;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "BeltaZa";
            this.TransparencyKey = Color.DarkRed;
            this.MouseDown += new MouseEventHandler(this.BeltaZaMessageBox_MouseDown);
            this.MouseMove += new MouseEventHandler(this.BeltaZaMessageBox_MouseMove);
            this.MouseUp += new MouseEventHandler(this.BeltaZaMessageBox_MouseUp);
            ((ISupportInitialize)this.pbStatusIcon).EndInit();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            this.panelOk.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void SetHighContrast()
        {
            Accessibility.SetHighContrast(this);
        }

        private void skinButtonOk2_Click(object sender, EventArgs e)
        {
            // The designer also sets DialogResult.OK on this button, so a ShowDialog caller
            // receives OK.
            base.Close();
        }

        private void skinButtonOk2_MouseEnter(object sender, EventArgs e)
        {
            this.skinButtonOk2.ForeColor = Constants.SkinButtonGreyOver;
        }

        private void skinButtonOk2_MouseLeave(object sender, EventArgs e)
        {
            this.skinButtonOk2.ForeColor = Constants.SkinButtonGreyOut;
        }

        public string RetrieveVersionNumber()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            StringBuilder builder = new StringBuilder();
            builder.Append(version.Major);
            builder.Append(".");
            builder.Append(version.Minor);
            builder.Append(".");
            builder.Append(version.Build);
            return builder.ToString();
        }
    }
}
