using System;
using System.Drawing;
using System.Windows.Forms;
using BeltaZa.Client.RichClient.Properties;

namespace BeltaZa.Client.RichClient.Reminder
{
	partial class FormSlideUp
    {
        private System.Windows.Forms.Timer slideUpAnimateUpTimer = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer slideUpAnimateDownTimer = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer slideUpPauseTimer = new System.Windows.Forms.Timer();

        // Required designer variable.
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.NotifyIcon sysTrayIcon;
		private System.Windows.Forms.Label mainTitle;
		private System.Windows.Forms.ImageList imageList1;
		private SkinButton startButton;
        private SkinButtonCancel closeButton;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Label mainLabel;
        private ComboBox cmbRemindAgainIn;
        private PictureBox picMain;
        private Label lblSecondary;
        private float resolution=96;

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
			this.components = new System.ComponentModel.Container();
            this.sysTrayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.mainTitle = new System.Windows.Forms.Label();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mainLabel = new System.Windows.Forms.Label();
            this.cmbRemindAgainIn = new System.Windows.Forms.ComboBox();
            this.picMain = new System.Windows.Forms.PictureBox();
            this.lblSecondary = new System.Windows.Forms.Label();
            this.lblSettings = new System.Windows.Forms.Label();
            this.mainLabelTitle = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.closeButton = new BeltaZa.Client.RichClient.SkinButtonCancel();
            this.startButton = new BeltaZa.Client.RichClient.SkinButton();
            ((System.ComponentModel.ISupportInitialize)(this.picMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // sysTrayIcon
            // 
            this.sysTrayIcon.Text = "BeltaZa";
            this.sysTrayIcon.Visible = true;
            // 
            // mainTitle
            // 
            this.mainTitle.BackColor = System.Drawing.Color.Transparent;
            this.mainTitle.Font = new System.Drawing.Font("Tahoma", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.mainTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(106)))), ((int)(((byte)(102)))));
            this.mainTitle.Location = new System.Drawing.Point(13, 50);
            this.mainTitle.Name = "mainTitle";
            this.mainTitle.Size = new System.Drawing.Size(360, 16);
            this.mainTitle.TabIndex = 0;
            this.mainTitle.Text = "BeltaZa Break Due";
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // mainLabel
            // 
            this.mainLabel.AutoEllipsis = true;
            this.mainLabel.BackColor = System.Drawing.Color.Transparent;
            this.mainLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.mainLabel.ForeColor = System.Drawing.Color.Black;
            this.mainLabel.Location = new System.Drawing.Point(13, 105);
            this.mainLabel.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.mainLabel.Name = "mainLabel";
            this.mainLabel.Size = new System.Drawing.Size(235, 75);
            this.mainLabel.TabIndex = 3;
            this.mainLabel.Text = "Test message.";
            this.mainLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mainLabel.UseCompatibleTextRendering = true;
            // 
            // cmbRemindAgainIn
            // 
            this.cmbRemindAgainIn.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.cmbRemindAgainIn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRemindAgainIn.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.cmbRemindAgainIn.ForeColor = System.Drawing.Color.Black;
            this.cmbRemindAgainIn.FormattingEnabled = true;
            this.cmbRemindAgainIn.Location = new System.Drawing.Point(63, 202);
            this.cmbRemindAgainIn.Name = "cmbRemindAgainIn";
            this.cmbRemindAgainIn.Size = new System.Drawing.Size(130, 21);
            this.cmbRemindAgainIn.TabIndex = 4;
            // 
            // picMain
            // 
            this.picMain.BackColor = System.Drawing.Color.Transparent;
            this.picMain.Location = new System.Drawing.Point(260, 85);
            this.picMain.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.picMain.Name = "picMain";
            this.picMain.Size = new System.Drawing.Size(110, 107);
            this.picMain.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picMain.TabIndex = 22;
            this.picMain.TabStop = false;
            this.picMain.Click += new System.EventHandler(this.picMain_Click);
            // 
            // lblSecondary
            // 
            this.lblSecondary.BackColor = System.Drawing.Color.Transparent;
            this.lblSecondary.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSecondary.ForeColor = System.Drawing.Color.Black;
            this.lblSecondary.Location = new System.Drawing.Point(12, 70);
            this.lblSecondary.Name = "lblSecondary";
            this.lblSecondary.Size = new System.Drawing.Size(355, 15);
            this.lblSecondary.TabIndex = 2;
            this.lblSecondary.Text = "23,700 keys since last break";
            this.lblSecondary.Visible = false;
            // 
            // lblSettings
            // 
            this.lblSettings.AutoSize = true;
            this.lblSettings.BackColor = System.Drawing.Color.Transparent;
            this.lblSettings.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSettings.ForeColor = System.Drawing.Color.OrangeRed;
            this.lblSettings.Location = new System.Drawing.Point(8, 203);
            this.lblSettings.Name = "lblSettings";
            this.lblSettings.Size = new System.Drawing.Size(49, 15);
            this.lblSettings.TabIndex = 5;
            this.lblSettings.Text = "Options";
            this.lblSettings.Click += new System.EventHandler(this.lblSettings_Click);
            this.lblSettings.MouseEnter += new System.EventHandler(this.lblSettings_MouseEnter);
            this.lblSettings.MouseLeave += new System.EventHandler(this.lblSettings_MouseLeave);
            // 
            // mainLabelTitle
            // 
            this.mainLabelTitle.AutoEllipsis = true;
            this.mainLabelTitle.BackColor = System.Drawing.Color.Transparent;
            this.mainLabelTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.mainLabelTitle.ForeColor = System.Drawing.Color.Black;
            this.mainLabelTitle.Location = new System.Drawing.Point(13, 80);
            this.mainLabelTitle.Name = "mainLabelTitle";
            this.mainLabelTitle.Size = new System.Drawing.Size(235, 20);
            this.mainLabelTitle.TabIndex = 1;
            this.mainLabelTitle.Text = "Test message title.";
            this.mainLabelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.mainLabelTitle.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Image = global::BeltaZa.Client.RichClient.Properties.Resources.separator;
            this.pictureBox1.Location = new System.Drawing.Point(13, 66);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(354, 2);
            this.pictureBox1.TabIndex = 28;
            this.pictureBox1.TabStop = false;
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
            this.closeButton.TabIndex = 7;
            this.closeButton.TabStop = false;
            this.closeButton.Tag = "Control";
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            this.closeButton.MouseEnter += new System.EventHandler(this.closeButton_MouseEnter);
            this.closeButton.MouseLeave += new System.EventHandler(this.closeButton_MouseLeave);
            // 
            // startButton
            // 
            this.startButton.BackColor = System.Drawing.Color.Transparent;
            this.startButton.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.button_orange;
            this.startButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.startButton.FlatAppearance.BorderSize = 0;
            this.startButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.startButton.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.startButton.ForeColor = System.Drawing.Color.White;
            this.startButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.startButton.Location = new System.Drawing.Point(285, 199);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(86, 26);
            this.startButton.TabIndex = 6;
            this.startButton.TabStop = false;
            this.startButton.Tag = "Normal";
            this.startButton.Text = "Start";
            this.startButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.startButton.UseVisualStyleBackColor = false;
            this.startButton.Click += new System.EventHandler(this.StartButton_Click);
            this.startButton.MouseEnter += new System.EventHandler(this.startButton_MouseEnter);
            this.startButton.MouseLeave += new System.EventHandler(this.startButton_MouseLeave);
            // 
            // FormSlideUp
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.BackColor = System.Drawing.Color.DarkRed;
            this.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.popup_break;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(381, 231);
            this.ControlBox = false;
            this.Controls.Add(this.picMain);
            this.Controls.Add(this.lblSecondary);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.mainLabel);
            this.Controls.Add(this.lblSettings);
            this.Controls.Add(this.cmbRemindAgainIn);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.mainTitle);
            this.Controls.Add(this.mainLabelTitle);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSlideUp";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Reminder";
            this.TopMost = true;
            this.TransparencyKey = System.Drawing.Color.DarkRed;
            this.MouseEnter += new System.EventHandler(this.FormSlideUp_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.FormSlideUp_MouseLeave);
            ((System.ComponentModel.ISupportInitialize)(this.picMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
