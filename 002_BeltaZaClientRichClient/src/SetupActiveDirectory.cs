/*
 * Sets up a user for directory mode. attemptLogin tries a silent login with the Windows identity
 * values from GlobalVariables. Shown as a dialog, the form collects name, gender and email,
 * fetches the divisions the directory domain allows, lets Setup pick one and creates the account
 * through Services. Success sets DialogResult to OK and closes the form, while Cancel, Escape and
 * the close button set Cancel. Errors appear in the hidden red result label and as ErrorProvider
 * marks beside empty boxes, and the mouse handlers drag the borderless form using a shared flag
 * and cursor offset.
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
    /// Directory mode setup. attemptLogin logs in silently with the Windows identity; shown as a
    /// dialog, it creates the directory account in a division the directory domain allows and
    /// closes with OK, so that the next attemptLogin succeeds. Cancel, Escape and the close button
    /// close it with Cancel.
    /// </summary>
    public class SetupActiveDirectory : Form
    {
        #region Form Variables
        private IContainer components;
        private Label lblDescription;
        private Label lblGivenName;
        private TextBox txtGivenName;
        private Label lblFamilyName;
        private TextBox txtFamilyName;
        private Label lblGender;
        private ComboBox cmbGender;
        private Label lblEmail;
        private TextBox txtEmail;
        private Label lblResult;
        private SkinButton btnOK;
        private SkinButtonGrey btnCancel;
        private SkinButtonCancel closeButton;
        private ErrorProvider errorProvider;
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
            lblGivenName = new Label();
            txtGivenName = new TextBox();
            lblFamilyName = new Label();
            txtFamilyName = new TextBox();
            lblGender = new Label();
            cmbGender = new ComboBox();
            lblEmail = new Label();
            txtEmail = new TextBox();
            lblResult = new Label();
            btnOK = new SkinButton();
            btnCancel = new SkinButtonGrey();
            closeButton = new SkinButtonCancel();
            errorProvider = new ErrorProvider(components);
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
            lblDescription.Text = "New user - please enter your details";
            // 
            // lblGivenName
            // 
            lblGivenName.BackColor = Color.Transparent;
            lblGivenName.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblGivenName.Location = new Point(14, 161);
            lblGivenName.Name = "lblGivenName";
            lblGivenName.Size = new Size(163, 25);
            lblGivenName.TabIndex = 1;
            lblGivenName.Text = "First Name:";
            lblGivenName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtGivenName
            // 
            txtGivenName.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtGivenName.Location = new Point(197, 163);
            txtGivenName.Name = "txtGivenName";
            txtGivenName.Size = new Size(163, 23);
            txtGivenName.TabIndex = 2;
            // 
            // lblFamilyName
            // 
            lblFamilyName.BackColor = Color.Transparent;
            lblFamilyName.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblFamilyName.Location = new Point(14, 193);
            lblFamilyName.Name = "lblFamilyName";
            lblFamilyName.Size = new Size(163, 25);
            lblFamilyName.TabIndex = 3;
            lblFamilyName.Text = "Last Name:";
            lblFamilyName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtFamilyName
            // 
            txtFamilyName.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtFamilyName.Location = new Point(197, 195);
            txtFamilyName.Name = "txtFamilyName";
            txtFamilyName.Size = new Size(163, 23);
            txtFamilyName.TabIndex = 4;
            // 
            // lblGender
            // 
            lblGender.BackColor = Color.Transparent;
            lblGender.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblGender.Location = new Point(14, 225);
            lblGender.Name = "lblGender";
            lblGender.Size = new Size(163, 25);
            lblGender.TabIndex = 5;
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
            cmbGender.Location = new Point(197, 227);
            cmbGender.Name = "cmbGender";
            cmbGender.Size = new Size(163, 23);
            cmbGender.TabIndex = 6;
            // 
            // lblEmail
            // 
            lblEmail.BackColor = Color.Transparent;
            lblEmail.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblEmail.Location = new Point(14, 257);
            lblEmail.Name = "lblEmail";
            lblEmail.Size = new Size(163, 25);
            lblEmail.TabIndex = 7;
            lblEmail.Text = "Email:";
            lblEmail.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtEmail
            // 
            txtEmail.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtEmail.Location = new Point(197, 259);
            txtEmail.Name = "txtEmail";
            txtEmail.Size = new Size(163, 23);
            txtEmail.TabIndex = 8;
            // 
            // lblResult
            // 
            lblResult.BackColor = Color.Transparent;
            lblResult.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            lblResult.ForeColor = Color.Red;
            lblResult.Location = new Point(14, 290);
            lblResult.Name = "lblResult";
            lblResult.Size = new Size(369, 49);
            lblResult.TabIndex = 9;
            lblResult.TextAlign = ContentAlignment.MiddleLeft;
            lblResult.Visible = false;
            // 
            // btnOK
            // 
            btnOK.BackColor = Color.Transparent;
            btnOK.BackgroundImage = Resources.button_orangearrow;
            btnOK.BackgroundImageLayout = ImageLayout.Stretch;
            btnOK.FlatAppearance.BorderSize = 0;
            btnOK.FlatStyle = FlatStyle.Flat;
            btnOK.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            btnOK.ForeColor = Color.White;
            btnOK.Location = new Point(197, 354);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(86, 26);
            btnOK.TabIndex = 10;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = false;
            btnOK.Click += new EventHandler(btnOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.BackColor = Color.Transparent;
            btnCancel.BackgroundImage = Resources.button_greycross;
            btnCancel.BackgroundImageLayout = ImageLayout.Stretch;
            btnCancel.FlatAppearance.BorderSize = 0;
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            btnCancel.Location = new Point(295, 354);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(86, 26);
            btnCancel.TabIndex = 11;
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
            closeButton.TabIndex = 12;
            closeButton.TabStop = false;
            closeButton.Tag = "Control";
            closeButton.UseVisualStyleBackColor = false;
            closeButton.Click += new EventHandler(btnCancel_Click);
            // 
            // errorProvider
            // 
            errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            errorProvider.ContainerControl = this;
            // 
            // SetupActiveDirectory
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.DarkRed;
            BackgroundImage = Resources.setupextended_background;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(401, 405);
            Controls.Add(lblDescription);
            Controls.Add(lblGivenName);
            Controls.Add(txtGivenName);
            Controls.Add(lblFamilyName);
            Controls.Add(txtFamilyName);
            Controls.Add(lblGender);
            Controls.Add(cmbGender);
            Controls.Add(lblEmail);
            Controls.Add(txtEmail);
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
            Name = "SetupActiveDirectory";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "BeltaZa Setup";
            TransparencyKey = System.Drawing.Color.DarkRed;
            KeyDown += new KeyEventHandler(SetupActiveDirectory_KeyDown);
            MouseDown += new MouseEventHandler(SetupActiveDirectory_MouseDown);
            MouseMove += new MouseEventHandler(SetupActiveDirectory_MouseMove);
            MouseUp += new MouseEventHandler(SetupActiveDirectory_MouseUp);
            ((ISupportInitialize)(errorProvider)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion

        /// <summary>
        /// The key the login is encrypted with, as Program uses it.
        /// </summary>
        private const string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";

        public SetupActiveDirectory()
        {
            InitializeComponent();
            // The list is a DropDownList, so without a selection cmbGender.Text would be empty
            // when passed to CreatePatient; index 0 preselects the first designed item.
            cmbGender.SelectedIndex = 0;
        }

        /// <summary>
        /// Logs in with the Windows identity (its SID as the username, the domain's SID as the
        /// password, both encrypted as Program sends a login) and tells whether it succeeded.
        /// </summary>
        public bool attemptLogin()
        {
            Enums.LoginResult loginResult;
            try
            {
                // Both values are encrypted with the same key, and the third argument is passed as
                // true; any exception other than WebException reaches the caller.
                loginResult = Services.Login(Encryption.Encryption.Encrypt(GlobalVariables.UsernameActiveDirectory, EncryptionKey), Encryption.Encryption.Encrypt(GlobalVariables.DomainActiveDirectory, EncryptionKey), true);
            }
            catch (WebException)
            {
                // A proxy refusal is a failed silent attempt; the dialog then reports it.
                return false;
            }
            // Reminders counts as a success alongside LoginSuccess; every other result returns
            // false.
            return loginResult == Enums.LoginResult.Reminders || loginResult == Enums.LoginResult.LoginSuccess;
        }

        private void ShowResult(string text)
        {
            lblResult.Text = text;
            lblResult.Visible = true;
        }

        private bool IsFilled(Control box)
        {
            // Trim makes whitespace-only input count as empty, so a box holding only spaces gets
            // the error mark.
            if (box.Text.Trim() == string.Empty)
            {
                errorProvider.SetError(box, Resources.Generic_StringNotEmpty);
                return false;
            }
            // An empty message clears any mark left from an earlier attempt.
            errorProvider.SetError(box, string.Empty);
            return true;
        }

        /// <summary>
        /// Creates the directory account: a division the directory domain allows, the user's SID
        /// as its directory identity and the domain's SID as its password, which attemptLogin
        /// sends.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The non-short-circuit & runs IsFilled on all three boxes, so each empty box gets its
            // mark at once instead of only the first.
            if (!(IsFilled(txtGivenName) & IsFilled(txtFamilyName) & IsFilled(txtEmail)))
                return;

            try
            {
                var divisions = Services.CreatePatientDivisionsAllowedActiveDirectory(GlobalVariables.DomainActiveDirectory);
                // A null or empty array means the domain permits no division, and the
                // invalid-domain text is shown.
                if (divisions == null || divisions.Length == 0)
                {
                    ShowResult(Resources.NewUser_DomainInvalidActiveDirectory);
                    return;
                }

                var parent = Setup.SelectDivision(divisions);
                // A parent of 0 from SelectDivision ends the attempt without a message, and the
                // dialog stays open.
                if (parent == 0)
                    return;

                // The domain is passed encrypted, as attemptLogin sends it, and the directory
                // username is passed unencrypted.
                var result = Services.CreatePatient(parent, txtGivenName.Text, txtFamilyName.Text, cmbGender.Text, txtEmail.Text, Encryption.Encryption.Encrypt(GlobalVariables.DomainActiveDirectory, EncryptionKey), GlobalVariables.UsernameActiveDirectory);
                // Any result below 1 is a failure; -5 and -6 get directory texts, and any other
                // code, such as 0, goes to Setup.NewUserResultText.
                if (result < 1)
                {
                    // The domain failures have texts of their own in directory mode.
                    if (result == -5)
                        ShowResult(Resources.NewUser_DomainInvalidActiveDirectory);
                    else if (result == -6)
                        ShowResult(Resources.NewUser_EmailDomainInvalidActiveDirectory);
                    else
                        ShowResult(Setup.NewUserResultText(result));
                    return;
                }

                // Setting OK before Close lets the caller of ShowDialog see success; every failure
                // path above leaves the form open.
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (WebException)
            {
                // Only WebException is caught here, and the form stays open so the user can try
                // again.
                ShowResult(Resources.Setup_ServerConnectionErrorNoCode);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #region Skinning
        private bool drag;
        private int mousex;
        private int mousey;

        private void SetupActiveDirectory_MouseDown(object sender, MouseEventArgs e)
        {
            drag = true;
            // Offset of the cursor from the form's top-left corner: with cursor X at 500 and Left
            // at 300, mousex is 200, so moving the cursor to 550 sets Left to 350.
            mousex = Cursor.Position.X - Left;
            mousey = Cursor.Position.Y - Top;
        }

        private void SetupActiveDirectory_MouseMove(object sender, MouseEventArgs e)
        {
            if (drag)
            {
                Top = Cursor.Position.Y - mousey;
                Left = Cursor.Position.X - mousex;
            }
        }

        private void SetupActiveDirectory_MouseUp(object sender, MouseEventArgs e)
        {
            drag = false;
        }

        private void SetupActiveDirectory_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview routes keys to the form before the focused control, and Handled keeps
            // that control from also acting on Enter or Escape.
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
