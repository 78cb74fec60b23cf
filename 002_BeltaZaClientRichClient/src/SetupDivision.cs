/*
 * A borderless modal dialog that shows divisions as indented names in a drop-down list and, on OK,
 * records the numeric id of the chosen entry. The constructor builds the controls and then parses
 * each "id|level|name" string, keeping a map from list position to id. The OK button and the Enter
 * key read that map into Selected and set DialogResult.OK. Cancel, the close button and Escape set
 * DialogResult.Cancel. Pressing the mouse on the form and moving it drags the window, and hover
 * handlers swap button colours and the close image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BeltaZa.Client.RichClient
{
    /// <summary>
    /// Displays a division hierarchy and allows the user to select the division to join.
    /// </summary>
    public class SetupDivision : Form
    {
        private IContainer components;
        private Label lblTitle;
        private Label lblText;
        private SkinButtonGrey skinButtonCancel;
        private SkinButtonGrey skinButtonOk1;
        private Panel panelOkCancel;
        private PictureBox pictureBox1;
        private ComboBox cmbDivision;
        private SkinButtonCancel closeButton;
        /// <summary>
        /// True only between a mouse-down and mouse-up on the form; mousex and mousey hold the
        /// cursor's offset from the form's top-left corner at mouse-down.
        /// </summary>
        private Boolean drag;
        private int mousex, mousey;
        /// <summary>
        /// Stays 0 until OK is confirmed.
        /// </summary>
        private int selected;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetupDivision));
            lblTitle = new System.Windows.Forms.Label();
            lblText = new System.Windows.Forms.Label();
            panelOkCancel = new System.Windows.Forms.Panel();
            skinButtonCancel = new SkinButtonGrey();
            skinButtonOk1 = new SkinButtonGrey();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            cmbDivision = new System.Windows.Forms.ComboBox();
            closeButton = new SkinButtonCancel();
            panelOkCancel.SuspendLayout();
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
            lblTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblTitle.MaximumSize = new System.Drawing.Size(545, 0);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new System.Drawing.Size(175, 16);
            lblTitle.TabIndex = 0;
            lblTitle.Text = "New User - Select Division";
            // 
            // lblText
            // 
            lblText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            lblText.BackColor = System.Drawing.Color.Transparent;
            lblText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            lblText.ForeColor = System.Drawing.Color.Black;
            lblText.Location = new System.Drawing.Point(11, 65);
            lblText.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            lblText.MaximumSize = new System.Drawing.Size(536, 780);
            lblText.MinimumSize = new System.Drawing.Size(0, 20);
            lblText.Name = "lblText";
            lblText.Size = new System.Drawing.Size(356, 69);
            lblText.TabIndex = 1;
            lblText.Text = "Please select the division of the company that you work for:";
            // 
            // panelOkCancel
            // 
            panelOkCancel.BackColor = System.Drawing.Color.Transparent;
            panelOkCancel.Controls.Add(skinButtonCancel);
            panelOkCancel.Controls.Add(skinButtonOk1);
            panelOkCancel.Location = new System.Drawing.Point(176, 196);
            panelOkCancel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            panelOkCancel.Name = "panelOkCancel";
            panelOkCancel.Size = new System.Drawing.Size(200, 36);
            panelOkCancel.TabIndex = 3;
            // 
            // skinButtonCancel
            // 
            skinButtonCancel.BackColor = System.Drawing.Color.Transparent;
            skinButtonCancel.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.button_grey;
            skinButtonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            skinButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            skinButtonCancel.FlatAppearance.BorderSize = 0;
            skinButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            skinButtonCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            skinButtonCancel.ForeColor = System.Drawing.Color.Black;
            skinButtonCancel.Location = new System.Drawing.Point(107, 3);
            skinButtonCancel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            skinButtonCancel.Name = "skinButtonCancel";
            skinButtonCancel.Size = new System.Drawing.Size(86, 26);
            skinButtonCancel.TabIndex = 11;
            skinButtonCancel.Text = "Cancel";
            skinButtonCancel.UseVisualStyleBackColor = false;
            skinButtonCancel.Click += new System.EventHandler(skinButtonCancel_Click);
            skinButtonCancel.MouseEnter += new System.EventHandler(skinButtonCancel_MouseEnter);
            skinButtonCancel.MouseLeave += new System.EventHandler(skinButtonCancel_MouseLeave);
            // 
            // skinButtonOk1
            // 
            skinButtonOk1.BackColor = System.Drawing.Color.Transparent;
            skinButtonOk1.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.button_grey;
            skinButtonOk1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            skinButtonOk1.DialogResult = System.Windows.Forms.DialogResult.OK;
            skinButtonOk1.FlatAppearance.BorderSize = 0;
            skinButtonOk1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            skinButtonOk1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            skinButtonOk1.ForeColor = System.Drawing.Color.Black;
            skinButtonOk1.Location = new System.Drawing.Point(6, 3);
            skinButtonOk1.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            skinButtonOk1.Name = "skinButtonOk1";
            skinButtonOk1.Size = new System.Drawing.Size(86, 26);
            skinButtonOk1.TabIndex = 0;
            skinButtonOk1.Text = "OK";
            skinButtonOk1.UseVisualStyleBackColor = false;
            skinButtonOk1.Click += new System.EventHandler(skinButtonOk1_Click);
            skinButtonOk1.MouseEnter += new System.EventHandler(skinButtonOk1_MouseEnter);
            skinButtonOk1.MouseLeave += new System.EventHandler(skinButtonOk1_MouseLeave);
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
            // cmbDivision
            // 
            cmbDivision.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmbDivision.FormattingEnabled = true;
            cmbDivision.Location = new System.Drawing.Point(14, 87);
            cmbDivision.Name = "cmbDivision";
            cmbDivision.Size = new System.Drawing.Size(305, 21);
            cmbDivision.TabIndex = 2;
            // 
            // closeButton
            // 
            closeButton.BackColor = System.Drawing.Color.Transparent;
            closeButton.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.Frame_Close;
            closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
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
            closeButton.Click += new System.EventHandler(closeButton_Click);
            closeButton.MouseEnter += new System.EventHandler(closeButton_MouseEnter);
            closeButton.MouseLeave += new System.EventHandler(closeButton_MouseLeave);
            // 
            // SetupDivision
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.DarkRed;
            BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.messagebox_main;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            ClientSize = new System.Drawing.Size(380, 230);
            Controls.Add(closeButton);
            Controls.Add(cmbDivision);
            Controls.Add(pictureBox1);
            Controls.Add(lblTitle);
            Controls.Add(lblText);
            Controls.Add(panelOkCancel);
            DoubleBuffered = true;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            KeyPreview = true;
            Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(210, 131);
            Name = "SetupDivision";
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Setup";
            TransparencyKey = System.Drawing.Color.DarkRed;
            KeyDown += new System.Windows.Forms.KeyEventHandler(SetupDivision_KeyDown);
            MouseDown += new System.Windows.Forms.MouseEventHandler(SetupDivision_MouseDown);
            MouseMove += new System.Windows.Forms.MouseEventHandler(SetupDivision_MouseMove);
            MouseUp += new System.Windows.Forms.MouseEventHandler(SetupDivision_MouseUp);
            panelOkCancel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ResumeLayout(false);
            PerformLayout();

       }
        /// <summary>
        /// The identifier of the division the user selected.
        /// </summary>
        public int Selected
        {
            get { return selected; }
        }

        /// <summary>
        /// Maps a combo item index to its division id, because the displayed text carries only
        /// indentation and name.
        /// </summary>
        private Dictionary<int, int> divisionIds = new Dictionary<int, int>();

        /// <summary>
        /// Creates the dialog for the given divisions.
        /// </summary>
        /// <param name="divisions">Entries of the form "id|level|name".</param>
        public SetupDivision(string[] divisions)
        {
            InitializeComponent();
            // Must follow InitializeComponent, which creates cmbDivision.
            DataBind(divisions);
        }

        private void DataBind(string[] divisions)
        {
            foreach(string division in divisions)
            {
                string[] details = division.Split('|');
                // Level 1 gets no indent and each further level adds two spaces. For example,
                // level 3 gives 4 spaces. Level 0 gives -1, and new string then throws.
                int indent = Convert.ToInt32(details[1]) - 1;
                int index = cmbDivision.Items.Add(new string(' ', indent*2) + details[2]);
                // Items.Add returns the appended position, so "7|2|Sales" as the first entry shows
                // "  Sales" at index 0 and stores divisionIds[0] = 7.
                divisionIds.Add(index, Convert.ToInt32(details[0]));
            }
            // Preselects the first entry so OK has an index to look up; with DropDownList style
            // the user cannot clear it by typing.
            cmbDivision.SelectedIndex = 0;
        }

        #region Events



        #region Button Events
        private void SetupDivision_MouseDown(object sender, MouseEventArgs e)
        {
            drag = true;
            // Storing the offset keeps the form at the same position relative to the cursor while
            // MouseMove repositions it.
            mousex = Cursor.Position.X - this.Left;
            mousey = Cursor.Position.Y - this.Top;
        }

        private void SetupDivision_MouseMove(object sender, MouseEventArgs e)
        {
            if (drag)
            {
                this.Top = Cursor.Position.Y - mousey;
                this.Left = Cursor.Position.X - mousex;
            }
        }

        private void SetupDivision_MouseUp(object sender, MouseEventArgs e)
        {
            drag = false;
        }

        private void skinButtonCancel_MouseEnter(object sender, EventArgs e)
        {
            skinButtonCancel.ForeColor = Constants.SkinButtonGreyOver;
        }

        private void skinButtonCancel_MouseLeave(object sender, EventArgs e)
        {
            skinButtonCancel.ForeColor = Constants.SkinButtonGreyOut;
        }

        private void skinButtonOk1_MouseEnter(object sender, EventArgs e)
        {
            skinButtonOk1.ForeColor = Constants.SkinButtonGreyOver;
        }

        private void skinButtonOk1_MouseLeave(object sender, EventArgs e)
        {
            skinButtonOk1.ForeColor = Constants.SkinButtonGreyOut;
        }

        private void closeButton_MouseEnter(object sender, EventArgs e)
        {
            closeButton.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.Frame_Close_Selected;
        }

        private void closeButton_MouseLeave(object sender, EventArgs e)
        {
            closeButton.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.Frame_Close;
        }

        private void skinButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void skinButtonOk1_Click(object sender, EventArgs e)
        {
            // Reads the id before DialogResult is set, since setting it closes the modal dialog.
            selected = divisionIds[cmbDivision.SelectedIndex];
            DialogResult = DialogResult.OK;
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            // The close button takes the same path as Cancel.
            skinButtonCancel_Click(this, new EventArgs());
        }
        #endregion


        private void SetupDivision_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Marking the key handled stops the focused control from also processing Enter or
                // Escape.
                e.Handled = true;
                skinButtonOk1_Click(this, new EventArgs());
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                skinButtonCancel_Click(this, new EventArgs());
            }
        }

        #endregion
    }
}
