/*
 * Drives the login dialog shown before the client can run. Four panels sit at the same spot, and
 * SetMode shows one of them while setting the form's size, background and title; the mode field it
 * sets decides what OK does and whether the proxy login is saved. OK on the login or proxy page
 * goes through AttemptLogin to Services.Login, and an accepted login is written to Settings by
 * SaveLogin before the dialog closes with OK. The new user page creates the account and then logs
 * in through the same path. A WebException from any service call ends in ShowConnectionError,
 * which turns a proxy refusal into the proxy page.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using BeltaZa.Client.RichClient.Properties;
using BeltaZa.Framework.Universal.Enums;
using Encryption = BeltaZa.Framework.Universal.Encryption;

namespace BeltaZa.Client.RichClient
{
    /// <summary>
    /// Borderless dialog that logs the user in and stores the login. It closes with OK only after
    /// the server accepts the login and it is saved. From the same dialog the user can create a new
    /// account or have the password reset, and after a proxy or secure channel failure it asks for
    /// the proxy login. Cancel, Escape and the close button close it with Cancel.
    /// </summary>
    public class Setup : Form
    {
        /// <summary>
        /// The page of the dialog that is shown.
        /// </summary>
        private enum SetupMode
        {
            Login,
            NewUser,
            PasswordReset,
            Proxy
        }

        #region Form Variables
        private IContainer components;
        private Label lblDescription;
        private Label lblResult;
        private SkinButton btnOK;
        private SkinButtonGrey btnCancel;
        private SkinButtonCancel closeButton;
        private ErrorProvider errorProvider;
        private Panel panelLogin;
        private Label lblUsername;
        private TextBox txtUsername;
        private Label lblPassword;
        private TextBox txtPassword;
        private LinkLabel lnkNewUser;
        private LinkLabel lnkPasswordReset;
        private Panel panelNewUser;
        private Label lblGivenName;
        private TextBox txtGivenName;
        private Label lblFamilyName;
        private TextBox txtFamilyName;
        private Label lblGender;
        private ComboBox cmbGender;
        private Label lblEmail;
        private TextBox txtEmail;
        private Label lblNewPassword;
        private TextBox txtNewPassword;
        private Panel panelPasswordReset;
        private Label lblPasswordResetDescription;
        private Label lblResetEmail;
        private TextBox txtResetEmail;
        private Label lblSurname;
        private TextBox txtSurname;
        private Panel panelProxy;
        private Label lblProxyDescription;
        private Label lblProxyUsername;
        private TextBox txtProxyUsername;
        private Label lblProxyPassword;
        private TextBox txtProxyPassword;
        private Label lblProxyDomain;
        private TextBox txtProxyDomain;
        #endregion

        #region Initialize Components
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            lblDescription = new Label();
            lblResult = new Label();
            btnOK = new SkinButton();
            btnCancel = new SkinButtonGrey();
            closeButton = new SkinButtonCancel();
            errorProvider = new ErrorProvider(components);
            panelLogin = new Panel();
            lblUsername = new Label();
            txtUsername = new TextBox();
            lblPassword = new Label();
            txtPassword = new TextBox();
            lnkNewUser = new LinkLabel();
            lnkPasswordReset = new LinkLabel();
            panelNewUser = new Panel();
            lblGivenName = new Label();
            txtGivenName = new TextBox();
            lblFamilyName = new Label();
            txtFamilyName = new TextBox();
            lblGender = new Label();
            cmbGender = new ComboBox();
            lblEmail = new Label();
            txtEmail = new TextBox();
            lblNewPassword = new Label();
            txtNewPassword = new TextBox();
            panelPasswordReset = new Panel();
            lblPasswordResetDescription = new Label();
            lblResetEmail = new Label();
            txtResetEmail = new TextBox();
            lblSurname = new Label();
            txtSurname = new TextBox();
            panelProxy = new Panel();
            lblProxyDescription = new Label();
            lblProxyUsername = new Label();
            txtProxyUsername = new TextBox();
            lblProxyPassword = new Label();
            txtProxyPassword = new TextBox();
            lblProxyDomain = new Label();
            txtProxyDomain = new TextBox();
            panelLogin.SuspendLayout();
            panelNewUser.SuspendLayout();
            panelPasswordReset.SuspendLayout();
            panelProxy.SuspendLayout();
            ((ISupportInitialize)(errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            lblDescription.AutoSize = true;
            lblDescription.BackColor = Color.Transparent;
            lblDescription.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblDescription.ForeColor = Color.FromArgb(38, 106, 102);
            lblDescription.Location = new Point(14, 121);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new Size(262, 16);
            lblDescription.TabIndex = 0;
            lblDescription.Text = "Please enter your BeltaZa login";
            // 
            // panelLogin
            // 
            panelLogin.BackColor = Color.Transparent;
            panelLogin.Controls.Add(lblUsername);
            panelLogin.Controls.Add(txtUsername);
            panelLogin.Controls.Add(lblPassword);
            panelLogin.Controls.Add(txtPassword);
            panelLogin.Controls.Add(lnkNewUser);
            panelLogin.Controls.Add(lnkPasswordReset);
            panelLogin.Location = new Point(0, 150);
            panelLogin.Name = "panelLogin";
            panelLogin.Size = new Size(401, 110);
            panelLogin.TabIndex = 1;
            panelLogin.MouseDown += new MouseEventHandler(Setup_MouseDown);
            panelLogin.MouseMove += new MouseEventHandler(Setup_MouseMove);
            panelLogin.MouseUp += new MouseEventHandler(Setup_MouseUp);
            // 
            // lblUsername
            // 
            lblUsername.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblUsername.Location = new Point(14, 11);
            lblUsername.Name = "lblUsername";
            lblUsername.Size = new Size(163, 25);
            lblUsername.TabIndex = 0;
            lblUsername.Text = "Username:";
            lblUsername.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtUsername
            // 
            txtUsername.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtUsername.Location = new Point(197, 13);
            txtUsername.Name = "txtUsername";
            txtUsername.Size = new Size(163, 23);
            txtUsername.TabIndex = 1;
            // 
            // lblPassword
            // 
            lblPassword.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblPassword.Location = new Point(14, 43);
            lblPassword.Name = "lblPassword";
            lblPassword.Size = new Size(163, 25);
            lblPassword.TabIndex = 2;
            lblPassword.Text = "Password:";
            lblPassword.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtPassword
            // 
            txtPassword.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtPassword.Location = new Point(197, 45);
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtPassword.Size = new Size(163, 23);
            txtPassword.TabIndex = 3;
            // 
            // lnkNewUser
            // 
            lnkNewUser.AutoSize = true;
            lnkNewUser.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lnkNewUser.LinkColor = Color.FromArgb(38, 106, 102);
            lnkNewUser.Location = new Point(197, 76);
            lnkNewUser.Name = "lnkNewUser";
            lnkNewUser.Size = new Size(100, 13);
            lnkNewUser.TabIndex = 4;
            lnkNewUser.TabStop = true;
            lnkNewUser.Text = "New user?";
            lnkNewUser.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkNewUser_LinkClicked);
            // 
            // lnkPasswordReset
            // 
            lnkPasswordReset.AutoSize = true;
            lnkPasswordReset.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lnkPasswordReset.LinkColor = Color.FromArgb(38, 106, 102);
            lnkPasswordReset.Location = new Point(197, 93);
            lnkPasswordReset.Name = "lnkPasswordReset";
            lnkPasswordReset.Size = new Size(140, 13);
            lnkPasswordReset.TabIndex = 5;
            lnkPasswordReset.TabStop = true;
            lnkPasswordReset.Text = "Forgotten your password?";
            lnkPasswordReset.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkPasswordReset_LinkClicked);
            // 
            // panelNewUser
            // 
            panelNewUser.BackColor = Color.Transparent;
            panelNewUser.Controls.Add(lblGivenName);
            panelNewUser.Controls.Add(txtGivenName);
            panelNewUser.Controls.Add(lblFamilyName);
            panelNewUser.Controls.Add(txtFamilyName);
            panelNewUser.Controls.Add(lblGender);
            panelNewUser.Controls.Add(cmbGender);
            panelNewUser.Controls.Add(lblEmail);
            panelNewUser.Controls.Add(txtEmail);
            panelNewUser.Controls.Add(lblNewPassword);
            panelNewUser.Controls.Add(txtNewPassword);
            panelNewUser.Location = new Point(0, 150);
            panelNewUser.Name = "panelNewUser";
            panelNewUser.Size = new Size(401, 170);
            panelNewUser.TabIndex = 2;
            panelNewUser.Visible = false;
            panelNewUser.MouseDown += new MouseEventHandler(Setup_MouseDown);
            panelNewUser.MouseMove += new MouseEventHandler(Setup_MouseMove);
            panelNewUser.MouseUp += new MouseEventHandler(Setup_MouseUp);
            // 
            // lblGivenName
            // 
            lblGivenName.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblGivenName.Location = new Point(14, 11);
            lblGivenName.Name = "lblGivenName";
            lblGivenName.Size = new Size(163, 25);
            lblGivenName.TabIndex = 0;
            lblGivenName.Text = "First Name:";
            lblGivenName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtGivenName
            // 
            txtGivenName.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtGivenName.Location = new Point(197, 13);
            txtGivenName.Name = "txtGivenName";
            txtGivenName.Size = new Size(163, 23);
            txtGivenName.TabIndex = 1;
            // 
            // lblFamilyName
            // 
            lblFamilyName.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblFamilyName.Location = new Point(14, 43);
            lblFamilyName.Name = "lblFamilyName";
            lblFamilyName.Size = new Size(163, 25);
            lblFamilyName.TabIndex = 2;
            lblFamilyName.Text = "Last Name:";
            lblFamilyName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtFamilyName
            // 
            txtFamilyName.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtFamilyName.Location = new Point(197, 45);
            txtFamilyName.Name = "txtFamilyName";
            txtFamilyName.Size = new Size(163, 23);
            txtFamilyName.TabIndex = 3;
            // 
            // lblGender
            // 
            lblGender.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblGender.Location = new Point(14, 75);
            lblGender.Name = "lblGender";
            lblGender.Size = new Size(163, 25);
            lblGender.TabIndex = 4;
            lblGender.Text = "Gender:";
            lblGender.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cmbGender
            // 
            cmbGender.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbGender.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            cmbGender.FormattingEnabled = true;
            cmbGender.Items.AddRange(new object[] {
            "Female",
            "Male"});
            cmbGender.Location = new Point(197, 77);
            cmbGender.Name = "cmbGender";
            cmbGender.Size = new Size(163, 23);
            cmbGender.TabIndex = 5;
            // 
            // lblEmail
            // 
            lblEmail.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblEmail.Location = new Point(14, 107);
            lblEmail.Name = "lblEmail";
            lblEmail.Size = new Size(163, 25);
            lblEmail.TabIndex = 6;
            lblEmail.Text = "Email:";
            lblEmail.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtEmail
            // 
            txtEmail.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtEmail.Location = new Point(197, 109);
            txtEmail.Name = "txtEmail";
            txtEmail.Size = new Size(163, 23);
            txtEmail.TabIndex = 7;
            // 
            // lblNewPassword
            // 
            lblNewPassword.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblNewPassword.Location = new Point(14, 139);
            lblNewPassword.Name = "lblNewPassword";
            lblNewPassword.Size = new Size(163, 25);
            lblNewPassword.TabIndex = 8;
            lblNewPassword.Text = "Password:";
            lblNewPassword.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtNewPassword
            // 
            txtNewPassword.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtNewPassword.Location = new Point(197, 141);
            txtNewPassword.Name = "txtNewPassword";
            txtNewPassword.PasswordChar = '*';
            txtNewPassword.Size = new Size(163, 23);
            txtNewPassword.TabIndex = 9;
            // 
            // panelPasswordReset
            // 
            panelPasswordReset.BackColor = Color.Transparent;
            panelPasswordReset.Controls.Add(lblPasswordResetDescription);
            panelPasswordReset.Controls.Add(lblResetEmail);
            panelPasswordReset.Controls.Add(txtResetEmail);
            panelPasswordReset.Controls.Add(lblSurname);
            panelPasswordReset.Controls.Add(txtSurname);
            panelPasswordReset.Location = new Point(0, 150);
            panelPasswordReset.Name = "panelPasswordReset";
            panelPasswordReset.Size = new Size(401, 110);
            panelPasswordReset.TabIndex = 3;
            panelPasswordReset.Visible = false;
            panelPasswordReset.MouseDown += new MouseEventHandler(Setup_MouseDown);
            panelPasswordReset.MouseMove += new MouseEventHandler(Setup_MouseMove);
            panelPasswordReset.MouseUp += new MouseEventHandler(Setup_MouseUp);
            // 
            // lblPasswordResetDescription
            // 
            lblPasswordResetDescription.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            lblPasswordResetDescription.Location = new Point(14, 3);
            lblPasswordResetDescription.Name = "lblPasswordResetDescription";
            lblPasswordResetDescription.Size = new Size(369, 36);
            lblPasswordResetDescription.TabIndex = 0;
            lblPasswordResetDescription.Text = Resources.PasswordReset_Description;
            // 
            // lblResetEmail
            // 
            lblResetEmail.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblResetEmail.Location = new Point(14, 43);
            lblResetEmail.Name = "lblResetEmail";
            lblResetEmail.Size = new Size(163, 25);
            lblResetEmail.TabIndex = 1;
            lblResetEmail.Text = "Email:";
            lblResetEmail.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtResetEmail
            // 
            txtResetEmail.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtResetEmail.Location = new Point(197, 45);
            txtResetEmail.Name = "txtResetEmail";
            txtResetEmail.Size = new Size(163, 23);
            txtResetEmail.TabIndex = 2;
            // 
            // lblSurname
            // 
            lblSurname.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblSurname.Location = new Point(14, 75);
            lblSurname.Name = "lblSurname";
            lblSurname.Size = new Size(163, 25);
            lblSurname.TabIndex = 3;
            lblSurname.Text = "Last Name:";
            lblSurname.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtSurname
            // 
            txtSurname.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtSurname.Location = new Point(197, 77);
            txtSurname.Name = "txtSurname";
            txtSurname.Size = new Size(163, 23);
            txtSurname.TabIndex = 4;
            // 
            // panelProxy
            // 
            panelProxy.BackColor = Color.Transparent;
            panelProxy.Controls.Add(lblProxyDescription);
            panelProxy.Controls.Add(lblProxyUsername);
            panelProxy.Controls.Add(txtProxyUsername);
            panelProxy.Controls.Add(lblProxyPassword);
            panelProxy.Controls.Add(txtProxyPassword);
            panelProxy.Controls.Add(lblProxyDomain);
            panelProxy.Controls.Add(txtProxyDomain);
            panelProxy.Location = new Point(0, 150);
            panelProxy.Name = "panelProxy";
            panelProxy.Size = new Size(401, 140);
            panelProxy.TabIndex = 4;
            panelProxy.Visible = false;
            panelProxy.MouseDown += new MouseEventHandler(Setup_MouseDown);
            panelProxy.MouseMove += new MouseEventHandler(Setup_MouseMove);
            panelProxy.MouseUp += new MouseEventHandler(Setup_MouseUp);
            // 
            // lblProxyDescription
            // 
            lblProxyDescription.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            lblProxyDescription.Location = new Point(14, 3);
            lblProxyDescription.Name = "lblProxyDescription";
            lblProxyDescription.Size = new Size(369, 36);
            lblProxyDescription.TabIndex = 0;
            lblProxyDescription.Text = Resources.Setup_ProxyPassword;
            // 
            // lblProxyUsername
            // 
            lblProxyUsername.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblProxyUsername.Location = new Point(14, 43);
            lblProxyUsername.Name = "lblProxyUsername";
            lblProxyUsername.Size = new Size(163, 25);
            lblProxyUsername.TabIndex = 1;
            lblProxyUsername.Text = "Proxy Username:";
            lblProxyUsername.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtProxyUsername
            // 
            txtProxyUsername.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtProxyUsername.Location = new Point(197, 45);
            txtProxyUsername.Name = "txtProxyUsername";
            txtProxyUsername.Size = new Size(163, 23);
            txtProxyUsername.TabIndex = 2;
            // 
            // lblProxyPassword
            // 
            lblProxyPassword.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblProxyPassword.Location = new Point(14, 75);
            lblProxyPassword.Name = "lblProxyPassword";
            lblProxyPassword.Size = new Size(163, 25);
            lblProxyPassword.TabIndex = 3;
            lblProxyPassword.Text = "Proxy Password:";
            lblProxyPassword.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtProxyPassword
            // 
            txtProxyPassword.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtProxyPassword.Location = new Point(197, 77);
            txtProxyPassword.Name = "txtProxyPassword";
            txtProxyPassword.PasswordChar = '*';
            txtProxyPassword.Size = new Size(163, 23);
            txtProxyPassword.TabIndex = 4;
            // 
            // lblProxyDomain
            // 
            lblProxyDomain.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblProxyDomain.Location = new Point(14, 107);
            lblProxyDomain.Name = "lblProxyDomain";
            lblProxyDomain.Size = new Size(163, 25);
            lblProxyDomain.TabIndex = 5;
            lblProxyDomain.Text = "Proxy Domain:";
            lblProxyDomain.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtProxyDomain
            // 
            txtProxyDomain.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtProxyDomain.Location = new Point(197, 109);
            txtProxyDomain.Name = "txtProxyDomain";
            txtProxyDomain.Size = new Size(163, 23);
            txtProxyDomain.TabIndex = 6;
            // 
            // lblResult
            // 
            lblResult.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            lblResult.BackColor = Color.Transparent;
            lblResult.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            lblResult.ForeColor = Color.Red;
            lblResult.Location = new Point(14, 266);
            lblResult.Name = "lblResult";
            lblResult.Size = new Size(369, 49);
            lblResult.TabIndex = 5;
            lblResult.TextAlign = ContentAlignment.MiddleLeft;
            lblResult.Visible = false;
            // 
            // btnOK
            // 
            btnOK.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnOK.BackColor = Color.Transparent;
            btnOK.BackgroundImage = Resources.button_orangearrow;
            btnOK.BackgroundImageLayout = ImageLayout.Stretch;
            btnOK.FlatAppearance.BorderSize = 0;
            btnOK.FlatStyle = FlatStyle.Flat;
            btnOK.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            btnOK.ForeColor = Color.White;
            btnOK.Location = new Point(197, 324);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(86, 26);
            btnOK.TabIndex = 6;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = false;
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            btnCancel.BackColor = Color.Transparent;
            btnCancel.BackgroundImage = Resources.button_greycross;
            btnCancel.BackgroundImageLayout = ImageLayout.Stretch;
            btnCancel.FlatAppearance.BorderSize = 0;
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            btnCancel.Location = new Point(295, 324);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(86, 26);
            btnCancel.TabIndex = 7;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // closeButton
            // 
            closeButton.BackColor = Color.Transparent;
            closeButton.BackgroundImage = Resources.Frame_Close;
            closeButton.BackgroundImageLayout = ImageLayout.Stretch;
            closeButton.FlatAppearance.BorderSize = 0;
            closeButton.FlatStyle = FlatStyle.Flat;
            closeButton.ForeColor = Color.Transparent;
            closeButton.Location = new Point(354, 14);
            closeButton.Name = "closeButton";
            closeButton.Size = new Size(31, 16);
            closeButton.TabIndex = 8;
            closeButton.TabStop = false;
            closeButton.Tag = "Control";
            closeButton.UseVisualStyleBackColor = false;
            closeButton.Click += new EventHandler(closeButton_Click);
            // 
            // errorProvider
            // 
            errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            errorProvider.ContainerControl = this;
            // 
            // Setup
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.DarkRed;
            BackgroundImage = Resources.setup_background;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(401, 375);
            Controls.Add(panelLogin);
            Controls.Add(panelNewUser);
            Controls.Add(panelPasswordReset);
            Controls.Add(panelProxy);
            Controls.Add(lblDescription);
            Controls.Add(closeButton);
            Controls.Add(lblResult);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            Icon = Resources.Normal;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Setup";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "BeltaZa Setup";
            TransparencyKey = System.Drawing.Color.DarkRed;
            KeyDown += new KeyEventHandler(Setup_KeyDown);
            MouseDown += new MouseEventHandler(Setup_MouseDown);
            MouseMove += new MouseEventHandler(Setup_MouseMove);
            MouseUp += new MouseEventHandler(Setup_MouseUp);
            panelLogin.ResumeLayout(false);
            panelLogin.PerformLayout();
            panelNewUser.ResumeLayout(false);
            panelNewUser.PerformLayout();
            panelPasswordReset.ResumeLayout(false);
            panelPasswordReset.PerformLayout();
            panelProxy.ResumeLayout(false);
            panelProxy.PerformLayout();
            ((ISupportInitialize)(errorProvider)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion

        /// <summary>
        /// The key the login and the stored password are encrypted with, as Program uses it.
        /// </summary>
        private const string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";

        /// <summary>
        /// Starts on the login page. SaveLogin reads this field too, so the proxy login is saved
        /// only while the proxy page is the one shown.
        /// </summary>
        private SetupMode mode = SetupMode.Login;

        public Setup()
        {
            InitializeComponent();
            // With a drop-down list that has an item selected, cmbGender.Text is always one of its
            // two items, so CreatePatient never gets an empty gender.
            cmbGender.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows the reason a login made before the dialog opened has failed.
        /// </summary>
        public void ShowErrorProgram(Enums.LoginResult loginResult)
        {
            // A result with no text gives an empty string, and ShowResult then hides the label
            // instead of showing a blank one.
            ShowResult(LoginResultText(loginResult));
        }

        /// <summary>
        /// Opens the dialog on the proxy login, after the proxy refused the request (407) or the
        /// secure channel failed. OK saves it and logs in again with the stored login.
        /// </summary>
        public void RefreshLogin()
        {
            // SetMode runs first because it clears the error marks and hides lblResult.
            // ShowConnectionError relies on this order and shows its message after this call
            // returns.
            SetMode(SetupMode.Proxy);
            // A login typed before the proxy refused it is kept; otherwise the stored one is used.
            if (txtUsername.Text == string.Empty)
                txtUsername.Text = Settings.Default.Program_Username;
            // Decrypt throws on an empty string, so only stored values are read back.
            if (!string.IsNullOrEmpty(Settings.Default.ProxyUsername))
                txtProxyUsername.Text = Encryption.Encryption.Decrypt(Settings.Default.ProxyUsername, EncryptionKey);
            if (!string.IsNullOrEmpty(Settings.Default.ProxyDomain))
                txtProxyDomain.Text = Encryption.Encryption.Decrypt(Settings.Default.ProxyDomain, EncryptionKey);
        }

        /// <summary>
        /// The Login_ text for each failed result. A result with no text of its own gives an empty
        /// string.
        /// </summary>
        private static string LoginResultText(Enums.LoginResult loginResult)
        {
            switch (loginResult)
            {
                case Enums.LoginResult.NotAttempted:
                    return Resources.Login_NotAttempted;
                case Enums.LoginResult.UnableConnectDatabase:
                    return Resources.Login_InvalidDatabase;
                case Enums.LoginResult.InvalidVersion:
                    return Resources.Login_InvalidVersion;
                case Enums.LoginResult.InvalidUser:
                    return Resources.Login_InvalidUser;
                case Enums.LoginResult.InvalidPassword:
                    return Resources.Login_InvalidPassword;
                case Enums.LoginResult.ProviderPending:
                    return Resources.Login_ProviderPending;
                case Enums.LoginResult.ProviderDisabled:
                    return Resources.Login_ProviderDisabled;
                case Enums.LoginResult.SubscriptionDisabled:
                    return Resources.Login_SubscriptionDisabled;
                case Enums.LoginResult.ParentGroupExpired:
                    return Resources.Login_ParentGroupExpired;
                case Enums.LoginResult.ConnectionError:
                    // Also WebserviceConnectionIssue, which Services.Login answers when the
                    // server could not be reached.
                    return Resources.Login_ConnectionError;
                case Enums.LoginResult.WebOnlyAccess:
                    return Resources.Login_WebAccessOnly;
            }
            // A result no case lists, such as LoginSuccess, Reminders, MustChangePassword or
            // TrialExpired, lands here. AttemptLogin handles those before it would reach
            // ShowErrorProgram.
            return string.Empty;
        }

        /// <summary>
        /// The NewUser_ text for a CreatePatient result below one; a result of one or more is the
        /// new account's id.
        /// </summary>
        internal static string NewUserResultText(int result)
        {
            // CreateNewUser calls this only for a result below one. For example -3 gives
            // NewUser_StrongPasswordFail, while 0 or -7 fall to the default and give
            // NewUser_UnknownError.
            switch (result)
            {
                case -1:
                    return Resources.NewUser_UsernameExists;
                case -2:
                    return Resources.NewUser_BasicPasswordFail;
                case -3:
                    return Resources.NewUser_StrongPasswordFail;
                case -4:
                    return Resources.NewUser_ObrovoPasswordFail;
                case -5:
                    return Resources.NewUser_DomainInvalid;
                case -6:
                    return Resources.NewUser_EmailDomainInvalid;
                default:
                    return Resources.NewUser_UnknownError;
            }
        }

        /// <summary>
        /// The division id of the one division allowed, or the one the user picks when there are
        /// several (entries "id|level|name"). Zero when the user cancels the choice.
        /// </summary>
        internal static int SelectDivision(string[] divisions)
        {
            // A single entry needs no choice. For example "12|2|Sales" splits into "12", "2" and
            // "Sales", and the first part gives 12. CreateNewUser has already turned away an empty
            // array.
            if (divisions.Length == 1)
                return Convert.ToInt32(divisions[0].Split('|')[0]);

            // With several entries the user picks one in a modal SetupDivision, and Selected is
            // read only when that dialog ends with OK.
            var setupDivision = new SetupDivision(divisions);
            if (setupDivision.ShowDialog() == DialogResult.OK)
                return setupDivision.Selected;
            return 0;
        }

        /// <summary>
        /// The four panels share the location (0,150), so only the one for the new mode may stay
        /// visible. Because this call also clears the marks and hides lblResult, any message has to
        /// be shown after it.
        /// </summary>
        private void SetMode(SetupMode newMode)
        {
            mode = newMode;
            panelLogin.Visible = mode == SetupMode.Login;
            panelNewUser.Visible = mode == SetupMode.NewUser;
            panelPasswordReset.Visible = mode == SetupMode.PasswordReset;
            panelProxy.Visible = mode == SetupMode.Proxy;
            errorProvider.Clear();
            lblResult.Visible = false;
            // Each page gets a height that fits its panel: the new user panel is 60 pixels taller
            // than the login panel (170 against 110), so the form grows from 375 to 435, and the
            // proxy panel adds 30, giving 405. lblResult and the buttons are anchored to the
            // bottom, so they move down with the height.
            switch (mode)
            {
                case SetupMode.Login:
                    BackgroundImage = Resources.setup_background;
                    ClientSize = Scaled(401, 375);
                    lblDescription.Text = "Please enter your BeltaZa login";
                    break;
                case SetupMode.NewUser:
                    BackgroundImage = Resources.setupextended_background;
                    ClientSize = Scaled(401, 435);
                    lblDescription.Text = "New user - please enter your details";
                    break;
                case SetupMode.PasswordReset:
                    BackgroundImage = Resources.setupextended2_background;
                    ClientSize = Scaled(401, 375);
                    lblDescription.Text = Resources.PasswordReset_Title;
                    break;
                case SetupMode.Proxy:
                    BackgroundImage = Resources.setupextended2_background;
                    ClientSize = Scaled(401, 405);
                    lblDescription.Text = "Proxy server login";
                    break;
            }
        }

        /// <summary>
        /// A size of the designed layout, scaled as the form's font scaled every control when the
        /// form was built (the designer's font measured 6 x 13).
        /// </summary>
        private Size Scaled(int width, int height)
        {
            // Scales from the designer's 6 x 13 font size to the current one. At 6 x 13 the size
            // comes back unchanged. At 7 x 15, 401 x 375 becomes 467.83 x 432.69, which Size.Round
            // turns into 468 x 433.
            return Size.Round(new SizeF(width * CurrentAutoScaleDimensions.Width / 6F, height * CurrentAutoScaleDimensions.Height / 13F));
        }

        private void ShowResult(string text)
        {
            lblResult.Text = text;
            // An empty text hides the label, so passing an empty string clears any earlier
            // message.
            lblResult.Visible = text != string.Empty;
        }

        /// <summary>
        /// Marks an empty box with Generic_StringNotEmpty, and clears the mark of a filled one.
        /// </summary>
        private bool IsFilled(Control box)
        {
            // Trim makes a box with only spaces count as empty. SetError with an empty string
            // removes the mark that an earlier check left.
            if (box.Text.Trim() == string.Empty)
            {
                errorProvider.SetError(box, Resources.Generic_StringNotEmpty);
                return false;
            }
            errorProvider.SetError(box, string.Empty);
            return true;
        }

        /// <summary>
        /// Shows why a request did not reach the service: the proxy wants a login (the proxy page
        /// opens), the secure channel failed, or the server could not be reached.
        /// </summary>
        private void ShowConnectionError(WebException wex)
        {
            // Response can be null when nothing came back from the server, for example when the
            // name did not resolve. The as cast together with the null check keeps such failures
            // out of the proxy branch.
            var webResponse = wex.Response as HttpWebResponse;
            if (webResponse != null && webResponse.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
            {
                // RefreshLogin switches to the proxy page and fills in the stored proxy login. The
                // message comes after that call because switching the page hides lblResult.
                RefreshLogin();
                ShowResult(Resources.Setup_ProxyPassword);
            }
            else if (wex.Status == WebExceptionStatus.SecureChannelFailure || wex.Status == WebExceptionStatus.TrustFailure)
                ShowResult(Resources.Setup_SSLChannelInvalid);
            else
                ShowResult(Resources.Setup_ServerConnectionErrorNoCode);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // What OK does depends on the page shown. Enter goes through here as well, through
            // Setup_KeyDown.
            switch (mode)
            {
                case SetupMode.Login:
                    // Both boxes are checked, so each empty one gets its marker in one pass.
                    if (IsFilled(txtUsername) & IsFilled(txtPassword))
                        AttemptLogin(txtUsername.Text, Encryption.Encryption.Encrypt(txtPassword.Text, EncryptionKey));
                    break;
                case SetupMode.NewUser:
                    CreateNewUser();
                    break;
                case SetupMode.PasswordReset:
                    ResetPassword();
                    break;
                case SetupMode.Proxy:
                    // The proxy login is used from the next request on; Proxy decrypts the
                    // password it finds here. It is saved with the login once the server accepts it.
                    GlobalVariables.ProxyUsername = txtProxyUsername.Text;
                    GlobalVariables.ProxyPassword = Encryption.Encryption.Encrypt(txtProxyPassword.Text, EncryptionKey);
                    GlobalVariables.ProxyDomain = txtProxyDomain.Text;
                    // A blank password box keeps the stored password.
                    if (IsFilled(txtUsername))
                        AttemptLogin(txtUsername.Text, txtPassword.Text != string.Empty ? Encryption.Encryption.Encrypt(txtPassword.Text, EncryptionKey) : Settings.Default.Program_Password);
                    break;
            }
        }

        /// <summary>
        /// Logs in as Program does: the username encrypted, the password already encrypted. A
        /// successful login is saved and closes the dialog with OK.
        /// </summary>
        private void AttemptLogin(string username, string encryptedPassword)
        {
            // The username goes to the service encrypted but is stored as typed. The password
            // arrives here already encrypted and is passed on and stored as it is.
            Enums.LoginResult loginResult;
            try
            {
                // Only a WebException is caught and shown. Any other exception from Services.Login
                // leaves this method.
                loginResult = Services.Login(Encryption.Encryption.Encrypt(username, EncryptionKey), encryptedPassword, false);
            }
            catch (WebException wex)
            {
                ShowConnectionError(wex);
                return;
            }

            // Reminders counts as a successful login, just like LoginSuccess.
            if (loginResult == Enums.LoginResult.Reminders || loginResult == Enums.LoginResult.LoginSuccess)
            {
                // SaveLogin still reads mode and the proxy boxes, so it runs before Close. The
                // dialog ends with OK only after the login is saved.
                SaveLogin(username, encryptedPassword);
                DialogResult = DialogResult.OK;
                Close();
            }
            else if (loginResult == Enums.LoginResult.MustChangePassword)
            {
                // The login is right but its password has to be changed first; ChangePassword
                // stores the new one.
                SaveLogin(username, encryptedPassword);
                // If the user cancels the password change, Setup stays open, but the login it
                // saved above remains in Settings.
                if (new ChangePassword().ShowDialog() == DialogResult.OK)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
            else if (loginResult == Enums.LoginResult.TrialExpired)
                new RetailExpired(username, encryptedPassword).ShowDialog();
            else
                ShowErrorProgram(loginResult);
        }

        /// <summary>
        /// Stores the username plain and the password encrypted, as Program reads them, and the
        /// proxy login encrypted when it was asked for.
        /// </summary>
        private void SaveLogin(string username, string encryptedPassword)
        {
            // The username is kept as typed, and AttemptLogin encrypts it again each time it sends
            // it.
            Settings.Default.Program_Username = username;
            Settings.Default.Program_Password = encryptedPassword;
            // After CreateNewUser the mode is already Login, so a proxy login typed earlier is
            // used for the requests but is not saved here.
            if (mode == SetupMode.Proxy)
            {
                Settings.Default.ProxyUsername = Encryption.Encryption.Encrypt(txtProxyUsername.Text, EncryptionKey);
                Settings.Default.ProxyPassword = Encryption.Encryption.Encrypt(txtProxyPassword.Text, EncryptionKey);
                Settings.Default.ProxyDomain = Encryption.Encryption.Encrypt(txtProxyDomain.Text, EncryptionKey);
            }
            // Without Save the values would last only for this run of the program.
            Settings.Default.Save();
        }

        /// <summary>
        /// Creates an account in a division the email's domain allows, then logs in with it.
        /// </summary>
        private void CreateNewUser()
        {
            // Any empty box stops the request, and every empty box gets its mark before returning.
            if (!(IsFilled(txtGivenName) & IsFilled(txtFamilyName) & IsFilled(txtEmail) & IsFilled(txtNewPassword)))
                return;

            try
            {
                // A null or empty list means the email's domain allows no division, so no account
                // is attempted.
                var divisions = Services.CreatePatientDivisionsAllowed(txtEmail.Text);
                if (divisions == null || divisions.Length == 0)
                {
                    ShowResult(Resources.NewUser_EmailDomainInvalid);
                    return;
                }

                // Zero means the user cancelled the division choice. The page then stays as it is
                // and shows no message.
                var parent = SelectDivision(divisions);
                if (parent == 0)
                    return;

                // The password is encrypted once, and the same value goes to CreatePatient, to
                // AttemptLogin and, through SaveLogin, into Settings.
                var encryptedPassword = Encryption.Encryption.Encrypt(txtNewPassword.Text, EncryptionKey);
                var result = Services.CreatePatient(parent, txtGivenName.Text, txtFamilyName.Text, cmbGender.Text, txtEmail.Text, encryptedPassword);
                // One or more is the new account's id. Anything lower is an error code for
                // NewUserResultText.
                if (result < 1)
                {
                    ShowResult(NewUserResultText(result));
                    return;
                }

                // The email is the new account's username.
                SetMode(SetupMode.Login);
                // The page is switched before AttemptLogin so that a failed login still shows its
                // message. Filling the boxes leaves the login page ready for a retry.
                txtUsername.Text = txtEmail.Text;
                txtPassword.Text = txtNewPassword.Text;
                AttemptLogin(txtEmail.Text, encryptedPassword);
            }
            catch (WebException wex)
            {
                // This catch covers both service calls and the login attempt made before it,
                // although AttemptLogin catches its own WebException.
                ShowConnectionError(wex);
            }
        }

        /// <summary>
        /// Asks the service to send a new password to the account of that email and surname.
        /// </summary>
        private void ResetPassword()
        {
            if (!(IsFilled(txtResetEmail) & IsFilled(txtSurname)))
                return;

            Enums.PasswordResetResult result;
            try
            {
                // An email and surname that match no account come back as a result, not as an
                // exception.
                result = Services.ResetPassword(txtResetEmail.Text, txtSurname.Text);
            }
            catch (WebException wex)
            {
                ShowConnectionError(wex);
                return;
            }

            // A result this switch does not list shows no new message.
            switch (result)
            {
                case Enums.PasswordResetResult.Success:
                    // SetMode comes first because it hides lblResult. The reverse order would hide
                    // the success message.
                    SetMode(SetupMode.Login);
                    ShowResult("A new password has been sent to your email address.");
                    break;
                case Enums.PasswordResetResult.SurnameInvalid:
                    ShowResult("Please enter the last name of the account.");
                    break;
                case Enums.PasswordResetResult.EmailInvalid:
                    ShowResult("Please enter a valid email address.");
                    break;
                case Enums.PasswordResetResult.UserNotFound:
                    ShowResult("No account has this email address and last name.");
                    break;
                case Enums.PasswordResetResult.UserSSO:
                    ShowResult("This account signs in through your organisation, so its password can't be reset here.");
                    break;
            }
        }

        private void lnkNewUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetMode(SetupMode.NewUser);
        }

        private void lnkPasswordReset_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            SetMode(SetupMode.PasswordReset);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The new user and password reset pages go back to the login page.
            if (mode == SetupMode.NewUser || mode == SetupMode.PasswordReset)
            {
                SetMode(SetupMode.Login);
                return;
            }
            // Only the login and proxy pages reach this point, and they close the dialog with
            // Cancel.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Unlike Cancel, this closes the dialog from any page, including the new user and password
        /// reset pages.
        /// </summary>
        private void closeButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #region Skinning
        /// <summary>
        /// Offset of the cursor from the form's top-left corner at mouse-down. The form and every
        /// panel share these handlers because the panels cover most of the borderless form.
        /// </summary>
        private bool drag;
        private int mousex;
        private int mousey;

        private void Setup_MouseDown(object sender, MouseEventArgs e)
        {
            drag = true;
            // For example, with the cursor at (500,300) and the form at (450,260), the offset is
            // (50,40). If the cursor then moves to (520,310), Setup_MouseMove puts the form at
            // (470,270).
            mousex = Cursor.Position.X - Left;
            mousey = Cursor.Position.Y - Top;
        }

        private void Setup_MouseMove(object sender, MouseEventArgs e)
        {
            if (drag)
            {
                // The form follows the cursor only between a mouse-down and a mouse-up on the form
                // or a panel.
                Top = Cursor.Position.Y - mousey;
                Left = Cursor.Position.X - mousex;
            }
        }

        private void Setup_MouseUp(object sender, MouseEventArgs e)
        {
            drag = false;
        }

        private void Setup_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see keys before the focused box does. Enter acts as OK on
            // every page, and Escape acts as Cancel, so on the new user page Escape goes back to
            // the login page.
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                btnOK_Click(this, new EventArgs());
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                btnCancel_Click(this, new EventArgs());
            }
        }
        #endregion
    }
}
