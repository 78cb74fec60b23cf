/*
 * Shows a topmost, borderless error message built from an exception, whose ToString text fills a
 * read-only details box. The details button toggles that box and resizes the form to reveal it,
 * using Scaled to keep the designed sizes in step with the font scaling. OK, the close button,
 * Enter and Escape all end the dialog with OK, and the mouse handlers drag the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BeltaZa.Client.RichClient.Properties;

namespace BeltaZa.Client.RichClient
{
    /// <summary>
    /// Tells the user that an error has occurred, before Program closes. The details button shows
    /// and hides the exception's text below the message. OK, Enter, Escape and the close button
    /// close it.
    /// </summary>
    public class UnhandledException : Form
    {
        private IContainer components;
        private Label lblTitle;
        private Label lblText;
        private PictureBox pbStatusIcon;
        private PictureBox pictureBox1;
        private SkinButtonGrey skinButtonDetails;
        private SkinButtonGrey skinButtonOk;
        private SkinButtonCancel closeButton;
        private TextBox txtDetails;
        private Boolean drag;
        private int mousex, mousey;

        /// <summary>
        /// Releases the resources used by the form.
        /// </summary>
        /// <param name="disposing">true to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            lblTitle = new System.Windows.Forms.Label();
            lblText = new System.Windows.Forms.Label();
            pbStatusIcon = new System.Windows.Forms.PictureBox();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            skinButtonDetails = new SkinButtonGrey();
            skinButtonOk = new SkinButtonGrey();
            closeButton = new SkinButtonCancel();
            txtDetails = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(pbStatusIcon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            SuspendLayout();
            // 
            // lblTitle
            // 
            lblTitle.AutoSize = true;
            lblTitle.BackColor = System.Drawing.Color.Transparent;
            lblTitle.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            lblTitle.ForeColor = System.Drawing.Color.FromArgb(38, 106, 102);
            lblTitle.Location = new System.Drawing.Point(9, 32);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new System.Drawing.Size(175, 16);
            lblTitle.TabIndex = 0;
            lblTitle.Text = "BeltaZa Error";
            // 
            // pictureBox1
            // 
            pictureBox1.BackColor = System.Drawing.Color.White;
            pictureBox1.Image = global::BeltaZa.Client.RichClient.Properties.Resources.separator;
            pictureBox1.Location = new System.Drawing.Point(13, 52);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new System.Drawing.Size(300, 2);
            pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            pictureBox1.TabIndex = 15;
            pictureBox1.TabStop = false;
            // 
            // pbStatusIcon
            // 
            pbStatusIcon.BackColor = System.Drawing.Color.Transparent;
            pbStatusIcon.Image = global::BeltaZa.Client.RichClient.Properties.Resources.error32;
            pbStatusIcon.Location = new System.Drawing.Point(13, 68);
            pbStatusIcon.Name = "pbStatusIcon";
            pbStatusIcon.Size = new System.Drawing.Size(32, 32);
            pbStatusIcon.TabIndex = 8;
            pbStatusIcon.TabStop = false;
            // 
            // lblText
            // 
            lblText.BackColor = System.Drawing.Color.Transparent;
            lblText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            lblText.ForeColor = System.Drawing.Color.FromArgb(255, 128, 0);
            lblText.Location = new System.Drawing.Point(55, 68);
            lblText.Name = "lblText";
            lblText.Size = new System.Drawing.Size(310, 110);
            lblText.TabIndex = 1;
            lblText.Text = "Sorry, an unexpected error has occurred and BeltaZa has to close. Please start BeltaZa again.";
            // 
            // skinButtonDetails
            // 
            skinButtonDetails.BackColor = System.Drawing.Color.Transparent;
            skinButtonDetails.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.button_grey_long;
            skinButtonDetails.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            skinButtonDetails.FlatAppearance.BorderSize = 0;
            skinButtonDetails.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            skinButtonDetails.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            skinButtonDetails.ForeColor = System.Drawing.Color.Black;
            skinButtonDetails.Location = new System.Drawing.Point(13, 199);
            skinButtonDetails.Name = "skinButtonDetails";
            skinButtonDetails.Size = new System.Drawing.Size(130, 26);
            skinButtonDetails.TabIndex = 3;
            skinButtonDetails.Text = Resources.UnhandledException_ShowDetails_Hidden;
            skinButtonDetails.UseVisualStyleBackColor = false;
            skinButtonDetails.Click += new System.EventHandler(skinButtonDetails_Click);
            // 
            // skinButtonOk
            // 
            skinButtonOk.BackColor = System.Drawing.Color.Transparent;
            skinButtonOk.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.button_grey;
            skinButtonOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            skinButtonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            skinButtonOk.FlatAppearance.BorderSize = 0;
            skinButtonOk.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            skinButtonOk.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            skinButtonOk.ForeColor = System.Drawing.Color.Black;
            skinButtonOk.Location = new System.Drawing.Point(281, 199);
            skinButtonOk.Name = "skinButtonOk";
            skinButtonOk.Size = new System.Drawing.Size(86, 26);
            skinButtonOk.TabIndex = 2;
            skinButtonOk.Text = "OK";
            skinButtonOk.UseVisualStyleBackColor = false;
            // 
            // txtDetails
            // 
            txtDetails.Location = new System.Drawing.Point(13, 236);
            txtDetails.Multiline = true;
            txtDetails.Name = "txtDetails";
            txtDetails.ReadOnly = true;
            txtDetails.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            txtDetails.Size = new System.Drawing.Size(354, 150);
            txtDetails.TabIndex = 4;
            txtDetails.Visible = false;
            txtDetails.WordWrap = false;
            // 
            // closeButton
            // 
            closeButton.BackColor = System.Drawing.Color.Transparent;
            closeButton.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.Frame_Close;
            closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            closeButton.FlatAppearance.BorderSize = 0;
            closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            closeButton.ForeColor = System.Drawing.Color.Transparent;
            closeButton.Location = new System.Drawing.Point(337, 0);
            closeButton.Name = "closeButton";
            closeButton.Size = new System.Drawing.Size(31, 16);
            closeButton.TabIndex = 17;
            closeButton.TabStop = false;
            closeButton.Tag = "Control";
            closeButton.UseVisualStyleBackColor = false;
            // 
            // UnhandledException
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.DarkRed;
            BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.messagebox_main;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            ClientSize = new System.Drawing.Size(380, 230);
            Controls.Add(closeButton);
            Controls.Add(pbStatusIcon);
            Controls.Add(pictureBox1);
            Controls.Add(lblTitle);
            Controls.Add(lblText);
            Controls.Add(skinButtonDetails);
            Controls.Add(skinButtonOk);
            Controls.Add(txtDetails);
            DoubleBuffered = true;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Icon = global::BeltaZa.Client.RichClient.Properties.Resources.Normal;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UnhandledException";
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "BeltaZa";
            TopMost = true;
            TransparencyKey = System.Drawing.Color.DarkRed;
            KeyDown += new System.Windows.Forms.KeyEventHandler(UnhandledException_KeyDown);
            MouseDown += new System.Windows.Forms.MouseEventHandler(UnhandledException_MouseDown);
            MouseMove += new System.Windows.Forms.MouseEventHandler(UnhandledException_MouseMove);
            MouseUp += new System.Windows.Forms.MouseEventHandler(UnhandledException_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(pbStatusIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        public UnhandledException(Exception exception)
        {
            InitializeComponent();
            // ToString carries the exception type, message and stack trace into the details box.
            txtDetails.Text = exception.ToString();
        }

        /// <summary>
        /// A size of the designed layout, scaled as the form's font scaled every control when the
        /// form was built (the designer's font measured 6 x 13).
        /// </summary>
        private System.Drawing.Size Scaled(int width, int height)
        {
            // Sizes set at runtime are not auto-scaled, so the designed size is multiplied by the
            // current font measure over 6 x 13; with 7.5 x 16.25, Scaled(380, 400) gives 475 x
            // 500.
            return System.Drawing.Size.Round(new System.Drawing.SizeF(width * CurrentAutoScaleDimensions.Width / 6F, height * CurrentAutoScaleDimensions.Height / 13F));
        }

        #region Events
        /// <summary>
        /// Shows the details below the message and grows the form to hold them, or hides them
        /// again.
        /// </summary>
        private void skinButtonDetails_Click(object sender, EventArgs e)
        {
            txtDetails.Visible = !txtDetails.Visible;
            if (txtDetails.Visible)
            {
                skinButtonDetails.Text = Resources.UnhandledException_ShowDetails_Shown;
                // txtDetails sits at y 236 with height 150, below the designed height of 230, so
                // the form must grow to 400 for the box to show.
                ClientSize = Scaled(380, 400);
            }
            else
            {
                skinButtonDetails.Text = Resources.UnhandledException_ShowDetails_Hidden;
                ClientSize = Scaled(380, 230);
            }
        }

        private void UnhandledException_MouseDown(object sender, MouseEventArgs e)
        {
            drag = true;
            // Cursor offset from the form's corner, kept while dragging so the form moves with the
            // cursor.
            mousex = Cursor.Position.X - this.Left;
            mousey = Cursor.Position.Y - this.Top;
        }

        private void UnhandledException_MouseMove(object sender, MouseEventArgs e)
        {
            if (drag)
            {
                this.Top = Cursor.Position.Y - mousey;
                this.Left = Cursor.Position.X - mousex;
            }
        }

        private void UnhandledException_MouseUp(object sender, MouseEventArgs e)
        {
            drag = false;
        }

        private void UnhandledException_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                // Setting DialogResult closes the form when it was shown with ShowDialog, as the
                // OK and close buttons do through their own DialogResult.
                DialogResult = DialogResult.OK;
            }
        }
        #endregion
    }
}
