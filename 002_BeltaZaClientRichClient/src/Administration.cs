/*
 * Loads three settings from Settings.Default into two text boxes and a check box, and on OK writes
 * the edited values into the program's own configuration file before reloading Settings.Default.
 * SaveSettings creates the applicationSettings group, the section and any missing setting element
 * as needed, with SetValue putting each value into its setting's XML. Cancel, the close button and
 * Escape set DialogResult to Cancel without writing anything, and Enter acts as OK. The borderless
 * form moves by dragging its background, which the mouse handlers share through drag, mousex and
 * mousey.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using BeltaZa.Client.RichClient.Properties;

namespace BeltaZa.Client.RichClient
{
    /// <summary>
    /// The administrator's panel for the settings that decide how the program starts and connects:
    /// the web service address, the server path and directory mode. They are application settings,
    /// so OK writes them into the program's configuration file, where the installer sets them too;
    /// Program starts the program again afterwards so that they take effect.
    /// </summary>
    public class Administration : Form
    {
        private IContainer components;
        private Label lblTitle;
        private PictureBox pictureBox1;
        private Label lblWebService;
        private TextBox txtWebService;
        private Label lblServerPath;
        private TextBox txtServerPath;
        private CheckBox chkActiveDirectoryMode;
        private Panel panelOkCancel;
        private SkinButtonGrey skinButtonOk1;
        private SkinButtonGrey skinButtonCancel;
        private SkinButtonCancel closeButton;
        /// <summary>
        /// True only between a mouse down and the next mouse up on the form; MouseMove moves the
        /// form only while it is set.
        /// </summary>
        private Boolean drag;
        /// <summary>
        /// Offset of the cursor from the form's top-left corner, taken at mouse down, so the form
        /// keeps that offset while it is dragged.
        /// </summary>
        private int mousex, mousey;

        /// <summary>
        /// The section of the configuration file that holds the application settings.
        /// </summary>
        private const string SettingsSection = "applicationSettings/BeltaZa.Client.RichClient.Properties.Settings";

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
            pictureBox1 = new System.Windows.Forms.PictureBox();
            lblWebService = new System.Windows.Forms.Label();
            txtWebService = new System.Windows.Forms.TextBox();
            lblServerPath = new System.Windows.Forms.Label();
            txtServerPath = new System.Windows.Forms.TextBox();
            chkActiveDirectoryMode = new System.Windows.Forms.CheckBox();
            panelOkCancel = new System.Windows.Forms.Panel();
            skinButtonOk1 = new SkinButtonGrey();
            skinButtonCancel = new SkinButtonGrey();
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
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new System.Drawing.Size(175, 16);
            lblTitle.TabIndex = 0;
            lblTitle.Text = "BeltaZa Administration";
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
            // lblWebService
            // 
            lblWebService.BackColor = System.Drawing.Color.Transparent;
            lblWebService.Location = new System.Drawing.Point(11, 68);
            lblWebService.Name = "lblWebService";
            lblWebService.Size = new System.Drawing.Size(100, 20);
            lblWebService.TabIndex = 1;
            lblWebService.Text = "Web service:";
            lblWebService.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtWebService
            // 
            txtWebService.Location = new System.Drawing.Point(115, 68);
            txtWebService.Name = "txtWebService";
            txtWebService.Size = new System.Drawing.Size(250, 20);
            txtWebService.TabIndex = 2;
            // 
            // lblServerPath
            // 
            lblServerPath.BackColor = System.Drawing.Color.Transparent;
            lblServerPath.Location = new System.Drawing.Point(11, 98);
            lblServerPath.Name = "lblServerPath";
            lblServerPath.Size = new System.Drawing.Size(100, 20);
            lblServerPath.TabIndex = 3;
            lblServerPath.Text = "Server path:";
            lblServerPath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtServerPath
            // 
            txtServerPath.Location = new System.Drawing.Point(115, 98);
            txtServerPath.Name = "txtServerPath";
            txtServerPath.Size = new System.Drawing.Size(250, 20);
            txtServerPath.TabIndex = 4;
            // 
            // chkActiveDirectoryMode
            // 
            chkActiveDirectoryMode.BackColor = System.Drawing.Color.Transparent;
            chkActiveDirectoryMode.Location = new System.Drawing.Point(115, 128);
            chkActiveDirectoryMode.Name = "chkActiveDirectoryMode";
            chkActiveDirectoryMode.Size = new System.Drawing.Size(250, 20);
            chkActiveDirectoryMode.TabIndex = 5;
            chkActiveDirectoryMode.Text = "Log in with the Windows account";
            chkActiveDirectoryMode.UseVisualStyleBackColor = false;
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
            panelOkCancel.TabIndex = 6;
            // 
            // skinButtonOk1
            // 
            skinButtonOk1.BackColor = System.Drawing.Color.Transparent;
            skinButtonOk1.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.button_grey;
            skinButtonOk1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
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
            // 
            // skinButtonCancel
            // 
            skinButtonCancel.BackColor = System.Drawing.Color.Transparent;
            skinButtonCancel.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.button_grey;
            skinButtonCancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            skinButtonCancel.FlatAppearance.BorderSize = 0;
            skinButtonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            skinButtonCancel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            skinButtonCancel.ForeColor = System.Drawing.Color.Black;
            skinButtonCancel.Location = new System.Drawing.Point(107, 3);
            skinButtonCancel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            skinButtonCancel.Name = "skinButtonCancel";
            skinButtonCancel.Size = new System.Drawing.Size(86, 26);
            skinButtonCancel.TabIndex = 1;
            skinButtonCancel.Text = "Cancel";
            skinButtonCancel.UseVisualStyleBackColor = false;
            skinButtonCancel.Click += new System.EventHandler(skinButtonCancel_Click);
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
            closeButton.Click += new System.EventHandler(skinButtonCancel_Click);
            // 
            // Administration
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.DarkRed;
            BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.messagebox_main;
            BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            ClientSize = new System.Drawing.Size(380, 230);
            Controls.Add(closeButton);
            Controls.Add(pictureBox1);
            Controls.Add(lblTitle);
            Controls.Add(lblWebService);
            Controls.Add(txtWebService);
            Controls.Add(lblServerPath);
            Controls.Add(txtServerPath);
            Controls.Add(chkActiveDirectoryMode);
            Controls.Add(panelOkCancel);
            DoubleBuffered = true;
            Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Icon = global::BeltaZa.Client.RichClient.Properties.Resources.Normal;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Administration";
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "BeltaZa Administration";
            TransparencyKey = System.Drawing.Color.DarkRed;
            Load += new System.EventHandler(Administration_Load);
            KeyDown += new System.Windows.Forms.KeyEventHandler(Administration_KeyDown);
            MouseDown += new System.Windows.Forms.MouseEventHandler(Administration_MouseDown);
            MouseMove += new System.Windows.Forms.MouseEventHandler(Administration_MouseMove);
            MouseUp += new System.Windows.Forms.MouseEventHandler(Administration_MouseUp);
            panelOkCancel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        public Administration()
        {
            InitializeComponent();
        }

        private void Administration_Load(object sender, EventArgs e)
        {
            // Shows whatever Settings.Default last loaded or reloaded, not necessarily what is in
            // the file now.
            txtWebService.Text = Settings.Default.BeltaZa_Client_RichClient_RichClientRef_RichClient;
            txtServerPath.Text = Settings.Default.ServerPath;
            chkActiveDirectoryMode.Checked = Settings.Default.Program_ActiveDirectoryMode;
        }

        /// <summary>
        /// Writes the three settings into the configuration file and reloads them.
        /// </summary>
        private void SaveSettings()
        {
            // ConfigurationUserLevel.None opens the executable's own config file rather than a
            // per-user file, which is where application-scoped settings live.
            var configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var section = (ClientSettingsSection)configuration.GetSection(SettingsSection);
            // A configuration file without application settings gets the section.
            if (section == null)
            {
                // The group can be missing as well as the section; adding it first lets the lookup
                // on the next lines find it.
                if (configuration.SectionGroups["applicationSettings"] == null)
                    configuration.SectionGroups.Add("applicationSettings", new ApplicationSettingsGroup());
                section = new ClientSettingsSection();
                configuration.SectionGroups["applicationSettings"].Sections.Add("BeltaZa.Client.RichClient.Properties.Settings", section);
            }

            // Text is trimmed, so an empty or blank box is stored as an empty string; the check
            // box is stored as "True" or "False" from bool.ToString.
            SetValue(section, "BeltaZa_Client_RichClient_RichClientRef_RichClient", txtWebService.Text.Trim());
            SetValue(section, "ServerPath", txtServerPath.Text.Trim());
            SetValue(section, "Program_ActiveDirectoryMode", chkActiveDirectoryMode.Checked.ToString());

            // Edited values do not mark the section as changed, so it is saved in full.
            section.SectionInformation.ForceSave = true;
            configuration.Save(ConfigurationSaveMode.Modified);
            // RefreshSection drops the cached copy of the section so that the Reload that follows
            // reads the values just saved; without both, Settings.Default would keep returning the
            // old values.
            ConfigurationManager.RefreshSection(SettingsSection);
            Settings.Default.Reload();
        }

        private static void SetValue(ClientSettingsSection section, string name, string value)
        {
            var setting = section.Settings.Get(name);
            // A setting missing from the file is added with its new value.
            if (setting == null)
            {
                setting = new SettingElement(name, SettingsSerializeAs.String);
                // Gives the new setting a value element, so the InnerText assignment below has a
                // node to write into.
                setting.Value.ValueXml = new XmlDocument().CreateElement("value");
                section.Settings.Add(setting);
            }
            setting.Value.ValueXml.InnerText = value;
        }

        #region Events
        private void Administration_MouseDown(object sender, MouseEventArgs e)
        {
            drag = true;
            // Example: cursor at (500, 300) and form at (450, 280) give an offset of (50, 20);
            // moving the cursor to (600, 400) then puts the form at (550, 380).
            mousex = Cursor.Position.X - this.Left;
            mousey = Cursor.Position.Y - this.Top;
        }

        private void Administration_MouseMove(object sender, MouseEventArgs e)
        {
            if (drag)
            {
                this.Top = Cursor.Position.Y - mousey;
                this.Left = Cursor.Position.X - mousex;
            }
        }

        private void Administration_MouseUp(object sender, MouseEventArgs e)
        {
            drag = false;
        }

        private void skinButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void skinButtonOk1_Click(object sender, EventArgs e)
        {
            SaveSettings();
            // An exception from SaveSettings leaves DialogResult unset.
            DialogResult = DialogResult.OK;
        }

        private void Administration_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set, so the form sees Enter and Escape before the focused text box
            // does.
            if (e.KeyCode == Keys.Enter)
            {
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
