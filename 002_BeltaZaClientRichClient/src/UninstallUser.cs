using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BeltaZa.Client.RichClient
{
    /// <summary>
    /// Asks to confirm that this user's stored login is removed. Yes closes it with OK, and
    /// Program then clears the login; No, Escape and the close button close it with Cancel.
    /// </summary>
    public class UninstallUser : Form
    {
        private IContainer components;
        private Label lblTitle;
        private Label lblText;
        private PictureBox pbStatusIcon;
        private PictureBox pictureBox1;
        private Panel panelYesNo;
        private SkinButtonGrey skinButtonYes;
        private SkinButtonGrey skinButtonNo;
        private SkinButtonCancel closeButton;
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
            panelYesNo = new System.Windows.Forms.Panel();
            skinButtonYes = new SkinButtonGrey();
            skinButtonNo = new SkinButtonGrey();
            closeButton = new SkinButtonCancel();
            panelYesNo.SuspendLayout();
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
            lblTitle.Text = "Remove User";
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
            pbStatusIcon.Image = global::BeltaZa.Client.RichClient.Properties.Resources.question32;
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
            lblText.ForeColor = System.Drawing.Color.Black;
            lblText.Location = new System.Drawing.Point(55, 68);
            lblText.Name = "lblText";
            lblText.Size = new System.Drawing.Size(310, 110);
            lblText.TabIndex = 1;
            lblText.Text = "Remove the BeltaZa login stored for you on this computer? BeltaZa will ask for it again the next time it starts.";
            // 
            // panelYesNo
            // 
            panelYesNo.BackColor = System.Drawing.Color.Transparent;
            panelYesNo.Controls.Add(skinButtonNo);
            panelYesNo.Controls.Add(skinButtonYes);
            panelYesNo.Location = new System.Drawing.Point(176, 196);
            panelYesNo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            panelYesNo.Name = "panelYesNo";
            panelYesNo.Size = new System.Drawing.Size(200, 36);
            panelYesNo.TabIndex = 2;
            // 
            // skinButtonYes
            // 
            skinButtonYes.BackColor = System.Drawing.Color.Transparent;
            skinButtonYes.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.button_grey;
            skinButtonYes.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            skinButtonYes.DialogResult = System.Windows.Forms.DialogResult.OK;
            skinButtonYes.FlatAppearance.BorderSize = 0;
            skinButtonYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            skinButtonYes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            skinButtonYes.ForeColor = System.Drawing.Color.Black;
            skinButtonYes.Location = new System.Drawing.Point(6, 3);
            skinButtonYes.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            skinButtonYes.Name = "skinButtonYes";
            skinButtonYes.Size = new System.Drawing.Size(86, 26);
            skinButtonYes.TabIndex = 0;
            skinButtonYes.Text = "Yes";
            skinButtonYes.UseVisualStyleBackColor = false;
            // 
            // skinButtonNo
            // 
            skinButtonNo.BackColor = System.Drawing.Color.Transparent;
            skinButtonNo.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.button_grey;
            skinButtonNo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            skinButtonNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            skinButtonNo.FlatAppearance.BorderSize = 0;
            skinButtonNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            skinButtonNo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            skinButtonNo.ForeColor = System.Drawing.Color.Black;
            skinButtonNo.Location = new System.Drawing.Point(107, 3);
            skinButtonNo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            skinButtonNo.Name = "skinButtonNo";
            skinButtonNo.Size = new System.Drawing.Size(86, 26);
            skinButtonNo.TabIndex = 1;
            skinButtonNo.Text = "No";
            skinButtonNo.UseVisualStyleBackColor = false;
            // 
            // closeButton
            // 
            closeButton.BackColor = System.Drawing.Color.Transparent;
            closeButton.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.Frame_Close;
            closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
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
            // UninstallUser
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.DarkRed;
            BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.messagebox_main;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            ClientSize = new System.Drawing.Size(380, 230);
            Controls.Add(closeButton);
            Controls.Add(pbStatusIcon);
            Controls.Add(pictureBox1);
            Controls.Add(lblTitle);
            Controls.Add(lblText);
            Controls.Add(panelYesNo);
            DoubleBuffered = true;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Icon = global::BeltaZa.Client.RichClient.Properties.Resources.Normal;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "UninstallUser";
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "BeltaZa";
            TransparencyKey = System.Drawing.Color.DarkRed;
            KeyDown += new System.Windows.Forms.KeyEventHandler(UninstallUser_KeyDown);
            MouseDown += new System.Windows.Forms.MouseEventHandler(UninstallUser_MouseDown);
            MouseMove += new System.Windows.Forms.MouseEventHandler(UninstallUser_MouseMove);
            MouseUp += new System.Windows.Forms.MouseEventHandler(UninstallUser_MouseUp);
            panelYesNo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pbStatusIcon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        /// <summary>
        /// The Yes, No and close buttons carry their DialogResult, which closes the modal form with
        /// it, so they need no click handlers.
        /// </summary>
        public UninstallUser()
        {
            InitializeComponent();
        }

        #region Events
        private void UninstallUser_MouseDown(object sender, MouseEventArgs e)
        {
            drag = true;
            // The offset keeps the grab point under the cursor while the borderless form is
            // dragged.
            mousex = Cursor.Position.X - this.Left;
            mousey = Cursor.Position.Y - this.Top;
        }

        private void UninstallUser_MouseMove(object sender, MouseEventArgs e)
        {
            if (drag)
            {
                this.Top = Cursor.Position.Y - mousey;
                this.Left = Cursor.Position.X - mousex;
            }
        }

        private void UninstallUser_MouseUp(object sender, MouseEventArgs e)
        {
            drag = false;
        }

        private void UninstallUser_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter answers Yes and Escape No.
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                // These results match the Yes and No buttons, so Program treats the keys like the
                // buttons.
                DialogResult = DialogResult.OK;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                DialogResult = DialogResult.Cancel;
            }
        }
        #endregion
    }
}
