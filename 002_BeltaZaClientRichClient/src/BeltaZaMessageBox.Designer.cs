using System;
using System.Windows.Forms;
using System.Drawing;

namespace BeltaZa.Client.RichClient
{
    partial class BeltaZaMessageBox : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblText;
        private System.Windows.Forms.PictureBox pbStatusIcon;
        private SkinButtonGrey skinButtonCancel;
        private SkinButtonGrey skinButtonOk1;
        private System.Windows.Forms.Panel panelOkCancel;
        private System.Windows.Forms.Panel panelOk;
        private SkinButtonGrey skinButtonOk2;
        private System.Windows.Forms.Panel panelYesNo;
        private SkinButtonGrey skinButtonNo;
        private SkinButtonGrey skinButtonYes;
        private SkinButtonCancel closeButton;
        private System.Windows.Forms.Panel panelClose;
        private SkinButtonGrey skinButtonClose;
        private SkinButtonGrey btnRetry;

        /// <summary>
        /// Cleanup resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initializes the components
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BeltaZaMessageBox));
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblText = new System.Windows.Forms.Label();
            this.pbStatusIcon = new System.Windows.Forms.PictureBox();
            this.panelOkCancel = new System.Windows.Forms.Panel();
            this.panelOk = new System.Windows.Forms.Panel();
            this.panelYesNo = new System.Windows.Forms.Panel();
            this.panelClose = new System.Windows.Forms.Panel();
            this.closeButton = new SkinButtonCancel();
            this.btnRetry = new SkinButtonGrey();
            this.skinButtonClose = new SkinButtonGrey();
            this.skinButtonNo = new SkinButtonGrey();
            this.skinButtonYes = new SkinButtonGrey();
            this.skinButtonOk2 = new SkinButtonGrey();
            this.skinButtonOk1 = new SkinButtonGrey();
            this.skinButtonCancel = new SkinButtonGrey();
            ((System.ComponentModel.ISupportInitialize)(this.pbStatusIcon)).BeginInit();
            this.panelOkCancel.SuspendLayout();
            this.panelOk.SuspendLayout();
            this.panelYesNo.SuspendLayout();
            this.panelClose.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(6, 9);
            this.lblTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblTitle.MaximumSize = new System.Drawing.Size(545, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(230, 14);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Communicating with the BeltaZa";
            // 
            // lblText
            // 
            this.lblText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblText.BackColor = System.Drawing.Color.Transparent;
            this.lblText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblText.ForeColor = System.Drawing.Color.Black;
            this.lblText.Location = new System.Drawing.Point(6, 33);
            this.lblText.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblText.MaximumSize = new System.Drawing.Size(536, 780);
            this.lblText.MinimumSize = new System.Drawing.Size(0, 20);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(311, 148);
            this.lblText.TabIndex = 1;
            this.lblText.Text = "Description";
            // 
            // pbStatusIcon
            // 
            this.pbStatusIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbStatusIcon.BackColor = System.Drawing.Color.Transparent;
            this.pbStatusIcon.Location = new System.Drawing.Point(338, 33);
            this.pbStatusIcon.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.pbStatusIcon.Name = "pbStatusIcon";
            this.pbStatusIcon.Size = new System.Drawing.Size(32, 32);
            this.pbStatusIcon.TabIndex = 8;
            this.pbStatusIcon.TabStop = false;
            // 
            // panelOkCancel
            // 
            this.panelOkCancel.BackColor = System.Drawing.Color.Transparent;
            this.panelOkCancel.Controls.Add(this.skinButtonOk1);
            this.panelOkCancel.Controls.Add(this.skinButtonCancel);
            this.panelOkCancel.Location = new System.Drawing.Point(176, 196);
            this.panelOkCancel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelOkCancel.Name = "panelOkCancel";
            this.panelOkCancel.Size = new System.Drawing.Size(196, 36);
            this.panelOkCancel.TabIndex = 12;
            // 
            // panelOk
            // 
            this.panelOk.BackColor = System.Drawing.Color.Transparent;
            this.panelOk.Controls.Add(this.skinButtonOk2);
            this.panelOk.Location = new System.Drawing.Point(176, 196);
            this.panelOk.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelOk.Name = "panelOk";
            this.panelOk.Size = new System.Drawing.Size(200, 36);
            this.panelOk.TabIndex = 13;
            // 
            // panelYesNo
            // 
            this.panelYesNo.BackColor = System.Drawing.Color.Transparent;
            this.panelYesNo.Controls.Add(this.skinButtonNo);
            this.panelYesNo.Controls.Add(this.skinButtonYes);
            this.panelYesNo.Location = new System.Drawing.Point(176, 196);
            this.panelYesNo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelYesNo.Name = "panelYesNo";
            this.panelYesNo.Size = new System.Drawing.Size(200, 36);
            this.panelYesNo.TabIndex = 13;
            // 
            // panelClose
            // 
            this.panelClose.BackColor = System.Drawing.Color.Transparent;
            this.panelClose.Controls.Add(this.btnRetry);
            this.panelClose.Controls.Add(this.skinButtonClose);
            this.panelClose.Location = new System.Drawing.Point(176, 196);
            this.panelClose.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.panelClose.Name = "panelClose";
            this.panelClose.Size = new System.Drawing.Size(200, 36);
            this.panelClose.TabIndex = 14;
            // 
            // closeButton
            // 
            this.closeButton.BackColor = System.Drawing.Color.Transparent;
            this.closeButton.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.Frame_Close;
            this.closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closeButton.ForeColor = System.Drawing.Color.Transparent;
            this.closeButton.Location = new System.Drawing.Point(337, 0);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(31, 16);
            this.closeButton.TabIndex = 16;
            this.closeButton.TabStop = false;
            this.closeButton.Tag = "Control";
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            this.closeButton.MouseEnter += new System.EventHandler(this.closeButton_MouseEnter);
            this.closeButton.MouseLeave += new System.EventHandler(this.closeButton_MouseLeave);
            // 
            // btnRetry
            // 
            this.btnRetry.BackColor = System.Drawing.Color.Transparent;
            this.btnRetry.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.button_grey;
            this.btnRetry.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.btnRetry.FlatAppearance.BorderSize = 0;
            this.btnRetry.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRetry.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.btnRetry.ForeColor = System.Drawing.Color.Black;
            this.btnRetry.Location = new System.Drawing.Point(7, 3);
            this.btnRetry.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnRetry.Name = "btnRetry";
            this.btnRetry.Size = new System.Drawing.Size(86, 26);
            this.btnRetry.TabIndex = 12;
            this.btnRetry.Text = "Retry";
            this.btnRetry.UseVisualStyleBackColor = false;
            // 
            // skinButtonClose
            // 
            this.skinButtonClose.BackColor = System.Drawing.Color.Transparent;
            this.skinButtonClose.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.button_grey;
            this.skinButtonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.skinButtonClose.FlatAppearance.BorderSize = 0;
            this.skinButtonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.skinButtonClose.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.skinButtonClose.ForeColor = System.Drawing.Color.Black;
            this.skinButtonClose.Location = new System.Drawing.Point(105, 3);
            this.skinButtonClose.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.skinButtonClose.Name = "skinButtonClose";
            this.skinButtonClose.Size = new System.Drawing.Size(86, 26);
            this.skinButtonClose.TabIndex = 11;
            this.skinButtonClose.Text = "Try Later";
            this.skinButtonClose.UseVisualStyleBackColor = false;
            // 
            // skinButtonNo
            // 
            this.skinButtonNo.BackColor = System.Drawing.Color.Transparent;
            this.skinButtonNo.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.button_grey;
            this.skinButtonNo.DialogResult = System.Windows.Forms.DialogResult.No;
            this.skinButtonNo.FlatAppearance.BorderSize = 0;
            this.skinButtonNo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.skinButtonNo.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.skinButtonNo.ForeColor = System.Drawing.Color.Black;
            this.skinButtonNo.Location = new System.Drawing.Point(105, 3);
            this.skinButtonNo.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.skinButtonNo.Name = "skinButtonNo";
            this.skinButtonNo.Size = new System.Drawing.Size(86, 26);
            this.skinButtonNo.TabIndex = 11;
            this.skinButtonNo.Text = "No";
            this.skinButtonNo.UseVisualStyleBackColor = false;
            // 
            // skinButtonYes
            // 
            this.skinButtonYes.BackColor = System.Drawing.Color.Transparent;
            this.skinButtonYes.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.button_grey;
            this.skinButtonYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.skinButtonYes.FlatAppearance.BorderSize = 0;
            this.skinButtonYes.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.skinButtonYes.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.skinButtonYes.ForeColor = System.Drawing.Color.Black;
            this.skinButtonYes.Location = new System.Drawing.Point(6, 3);
            this.skinButtonYes.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.skinButtonYes.Name = "skinButtonYes";
            this.skinButtonYes.Size = new System.Drawing.Size(86, 26);
            this.skinButtonYes.TabIndex = 10;
            this.skinButtonYes.Text = "Yes";
            this.skinButtonYes.UseVisualStyleBackColor = false;
            // 
            // skinButtonOk2
            // 
            this.skinButtonOk2.BackColor = System.Drawing.Color.Transparent;
            this.skinButtonOk2.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.button_grey;
            this.skinButtonOk2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.skinButtonOk2.FlatAppearance.BorderSize = 0;
            this.skinButtonOk2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.skinButtonOk2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.skinButtonOk2.ForeColor = System.Drawing.Color.Black;
            this.skinButtonOk2.Location = new System.Drawing.Point(105, 3);
            this.skinButtonOk2.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.skinButtonOk2.Name = "skinButtonOk2";
            this.skinButtonOk2.Size = new System.Drawing.Size(86, 26);
            this.skinButtonOk2.TabIndex = 11;
            this.skinButtonOk2.Text = "OK";
            this.skinButtonOk2.UseVisualStyleBackColor = false;
            this.skinButtonOk2.MouseEnter += new System.EventHandler(this.skinButtonOk2_MouseEnter);
            this.skinButtonOk2.MouseLeave += new System.EventHandler(this.skinButtonOk2_MouseLeave);
            // 
            // skinButtonOk1
            // 
            this.skinButtonOk1.BackColor = System.Drawing.Color.Transparent;
            this.skinButtonOk1.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.button_grey;
            this.skinButtonOk1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.skinButtonOk1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.skinButtonOk1.FlatAppearance.BorderSize = 0;
            this.skinButtonOk1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.skinButtonOk1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.skinButtonOk1.ForeColor = System.Drawing.Color.Black;
            this.skinButtonOk1.Location = new System.Drawing.Point(6, 3);
            this.skinButtonOk1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.skinButtonOk1.Name = "skinButtonOk1";
            this.skinButtonOk1.Size = new System.Drawing.Size(86, 26);
            this.skinButtonOk1.TabIndex = 10;
            this.skinButtonOk1.Text = "OK";
            this.skinButtonOk1.UseVisualStyleBackColor = false;
            this.skinButtonOk1.MouseEnter += new System.EventHandler(this.skinButtonOk1_MouseEnter);
            this.skinButtonOk1.MouseLeave += new System.EventHandler(this.skinButtonOk1_MouseLeave);
            // 
            // skinButtonCancel
            // 
            this.skinButtonCancel.BackColor = System.Drawing.Color.Transparent;
            this.skinButtonCancel.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.button_grey;
            this.skinButtonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.skinButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.skinButtonCancel.FlatAppearance.BorderSize = 0;
            this.skinButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.skinButtonCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.skinButtonCancel.ForeColor = System.Drawing.Color.Black;
            this.skinButtonCancel.Location = new System.Drawing.Point(105, 3);
            this.skinButtonCancel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.skinButtonCancel.Name = "skinButtonCancel";
            this.skinButtonCancel.Size = new System.Drawing.Size(86, 26);
            this.skinButtonCancel.TabIndex = 11;
            this.skinButtonCancel.Text = "Cancel";
            this.skinButtonCancel.UseVisualStyleBackColor = false;
            this.skinButtonCancel.MouseEnter += new System.EventHandler(this.skinButtonCancel_MouseEnter);
            this.skinButtonCancel.MouseLeave += new System.EventHandler(this.skinButtonCancel_MouseLeave);
            // 
            // BeltaZaMessageBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DarkRed;
            this.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.messagebox_main;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(380, 230);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.pbStatusIcon);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.panelClose);
            this.Controls.Add(this.panelYesNo);
            this.Controls.Add(this.panelOk);
            this.Controls.Add(this.panelOkCancel);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(210, 131);
            this.Name = "BeltaZaMessageBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BeltaZa";
            this.TransparencyKey = System.Drawing.Color.DarkRed;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BeltaZaMessageBox_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BeltaZaMessageBox_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.BeltaZaMessageBox_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BeltaZaMessageBox_MouseUp);
            ((System.ComponentModel.ISupportInitialize)(this.pbStatusIcon)).EndInit();
            this.panelOkCancel.ResumeLayout(false);
            this.panelOk.ResumeLayout(false);
            this.panelYesNo.ResumeLayout(false);
            this.panelClose.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
