using System;
using System.Drawing;
using System.Windows.Forms;

namespace BeltaZa.Client.RichClient.Reminder
{
    partial class BulletBreak
    {
        private System.Windows.Forms.Timer slideUpAnimateUpTimer = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer slideUpAnimateDownTimer = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer slideUpDisplayTimer = new System.Windows.Forms.Timer();

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label mainTitle;
        private System.Windows.Forms.Label mainLabel;
        private System.Windows.Forms.PictureBox picMain;
        private System.Windows.Forms.Label lblSettings;
        private SkinButtonCancel closeButton;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainTitle = new System.Windows.Forms.Label();
            this.mainLabel = new System.Windows.Forms.Label();
            this.picMain = new System.Windows.Forms.PictureBox();
            this.lblSettings = new System.Windows.Forms.Label();
            this.closeButton = new SkinButtonCancel();
            ((System.ComponentModel.ISupportInitialize)(this.picMain)).BeginInit();
            this.SuspendLayout();
            // 
            // mainTitle
            // 
            this.mainTitle.BackColor = System.Drawing.Color.Transparent;
            this.mainTitle.Cursor = System.Windows.Forms.Cursors.Hand;
            this.mainTitle.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.mainTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(106)))), ((int)(((byte)(102)))));
            this.mainTitle.Location = new System.Drawing.Point(13, 20);
            this.mainTitle.Name = "mainTitle";
            this.mainTitle.Size = new System.Drawing.Size(270, 34);
            this.mainTitle.TabIndex = 0;
            this.mainTitle.Click += new System.EventHandler(this.BulletBreak_Click);
            // 
            // mainLabel
            // 
            this.mainLabel.AutoEllipsis = true;
            this.mainLabel.BackColor = System.Drawing.Color.Transparent;
            this.mainLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.mainLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.mainLabel.ForeColor = System.Drawing.Color.Black;
            this.mainLabel.Location = new System.Drawing.Point(13, 56);
            this.mainLabel.Name = "mainLabel";
            this.mainLabel.Size = new System.Drawing.Size(270, 60);
            this.mainLabel.TabIndex = 1;
            this.mainLabel.UseCompatibleTextRendering = true;
            this.mainLabel.Click += new System.EventHandler(this.BulletBreak_Click);
            // 
            // picMain
            // 
            this.picMain.BackColor = System.Drawing.Color.Transparent;
            this.picMain.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picMain.Location = new System.Drawing.Point(290, 30);
            this.picMain.Name = "picMain";
            this.picMain.Size = new System.Drawing.Size(80, 80);
            this.picMain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picMain.TabIndex = 2;
            this.picMain.TabStop = false;
            this.picMain.Click += new System.EventHandler(this.BulletBreak_Click);
            // 
            // lblSettings
            // 
            this.lblSettings.AutoSize = true;
            this.lblSettings.BackColor = System.Drawing.Color.Transparent;
            this.lblSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSettings.ForeColor = System.Drawing.Color.OrangeRed;
            this.lblSettings.Location = new System.Drawing.Point(8, 120);
            this.lblSettings.Name = "lblSettings";
            this.lblSettings.Size = new System.Drawing.Size(49, 15);
            this.lblSettings.TabIndex = 3;
            this.lblSettings.Text = "Options";
            this.lblSettings.Click += new System.EventHandler(this.lblSettings_Click);
            // 
            // closeButton
            // 
            this.closeButton.BackColor = System.Drawing.Color.Transparent;
            this.closeButton.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.Frame_Close;
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closeButton.ForeColor = System.Drawing.Color.Transparent;
            this.closeButton.Location = new System.Drawing.Point(339, 0);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(31, 16);
            this.closeButton.TabIndex = 4;
            this.closeButton.TabStop = false;
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // BulletBreak
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.DarkRed;
            this.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.notification_bg;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(381, 145);
            this.ControlBox = false;
            this.Controls.Add(this.picMain);
            this.Controls.Add(this.mainLabel);
            this.Controls.Add(this.lblSettings);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.mainTitle);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BulletBreak";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Advice Tip";
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.DarkRed;
            ((System.ComponentModel.ISupportInitialize)(this.picMain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
