/*
 * A borderless, skinned dialog that takes the old password and a new password typed twice, checks
 * the three boxes locally, and then asks the service to change the password. Each box gets its own
 * ErrorProvider message, and the service is called only when all checks pass. On success the new
 * password is encrypted into settings and the dialog closes with OK; otherwise the result label
 * stays visible. The form is dragged with the mouse, and its position is shared through
 * GlobalVariables.ScreenLocation, which Load reads back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BeltaZa.Client.RichClient.Properties;

namespace BeltaZa.Client.RichClient
{
    /// <summary>
    /// The caller can read DialogResult after closing: OK is set only after the service reports
    /// success, and Cancel is set by the Cancel button, the close button and Escape.
    /// </summary>
    public class ChangePassword : Form
    {
        #region Form Variables
        private IContainer components;
        private Label lblOldPassword;
        private Label lblNewPassword;
        private TextBox txtNewPassword;
        private TextBox txtOldPassword;
        private SkinButton btnOK;
        private SkinButtonGrey btnCancel;
        private Label lblResult;
        private SkinButtonCancel closeButton;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label2;
        private Label label3;
        private Label lblDescription;
        private TextBox txtConfirmNewPassword;
        private Label lblConfirmNewPassword;
        private ErrorProvider errorProvider;
        #endregion

        #region Initialize Components
        protected override void Dispose(bool disposing)
        {
            // The ErrorProvider is created with components as its container, so disposing the
            // container releases it too.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangePassword));
            lblOldPassword = new Label();
            lblNewPassword = new Label();
            txtNewPassword = new TextBox();
            txtOldPassword = new TextBox();
            btnOK = new SkinButton();
            btnCancel = new SkinButtonGrey();
            lblResult = new Label();
            closeButton = new SkinButtonCancel();
            tableLayoutPanel2 = new TableLayoutPanel();
            label2 = new Label();
            label3 = new Label();
            lblDescription = new Label();
            txtConfirmNewPassword = new TextBox();
            lblConfirmNewPassword = new Label();
            errorProvider = new ErrorProvider(components);
            tableLayoutPanel2.SuspendLayout();
            ((ISupportInitialize)(errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // lblOldPassword
            // 
            lblOldPassword.BackColor = Color.Transparent;
            lblOldPassword.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblOldPassword.Location = new Point(14, 161);
            lblOldPassword.Name = "lblOldPassword";
            lblOldPassword.Size = new Size(116, 25);
            lblOldPassword.TabIndex = 1;
            lblOldPassword.Text = "Old Password:";
            lblOldPassword.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblNewPassword
            // 
            lblNewPassword.BackColor = Color.Transparent;
            lblNewPassword.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblNewPassword.Location = new Point(14, 193);
            lblNewPassword.Name = "lblNewPassword";
            lblNewPassword.Size = new Size(116, 25);
            lblNewPassword.TabIndex = 3;
            lblNewPassword.Text = "New Password:";
            lblNewPassword.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // txtNewPassword
            // 
            txtNewPassword.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtNewPassword.Location = new Point(197, 195);
            txtNewPassword.Name = "txtNewPassword";
            txtNewPassword.PasswordChar = '*';
            txtNewPassword.Size = new Size(163, 23);
            txtNewPassword.TabIndex = 4;
            // 
            // txtOldPassword
            // 
            txtOldPassword.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtOldPassword.Location = new Point(197, 164);
            txtOldPassword.Name = "txtOldPassword";
            txtOldPassword.PasswordChar = '*';
            txtOldPassword.Size = new Size(163, 23);
            txtOldPassword.TabIndex = 2;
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
            btnOK.Location = new Point(197, 324);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(86, 26);
            btnOK.TabIndex = 8;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = false;
            btnOK.Click += new EventHandler(btnOK_Click);
            btnOK.MouseEnter += new EventHandler(btnOK_MouseEnter);
            btnOK.MouseLeave += new EventHandler(btnOK_MouseLeave);
            // 
            // btnCancel
            // 
            btnCancel.BackColor = Color.Transparent;
            btnCancel.BackgroundImage = Resources.button_greycross;
            btnCancel.BackgroundImageLayout = ImageLayout.Stretch;
            btnCancel.FlatAppearance.BorderSize = 0;
            btnCancel.FlatStyle = FlatStyle.Flat;
            btnCancel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            btnCancel.Location = new Point(295, 324);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(86, 26);
            btnCancel.TabIndex = 9;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            btnCancel.MouseEnter += new EventHandler(btnCancel_MouseEnter);
            btnCancel.MouseLeave += new EventHandler(btnCancel_MouseLeave);
            // 
            // lblResult
            // 
            lblResult.BackColor = Color.Transparent;
            lblResult.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            lblResult.ForeColor = Color.Red;
            lblResult.Location = new Point(14, 252);
            lblResult.Name = "lblResult";
            lblResult.Size = new Size(369, 49);
            lblResult.TabIndex = 7;
            lblResult.Text = "Please verify the new password is 8 characters or longer, and contains a variety of characters.";
            lblResult.TextAlign = ContentAlignment.MiddleLeft;
            lblResult.Visible = false;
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
            closeButton.TabIndex = 10;
            closeButton.TabStop = false;
            closeButton.Tag = "Control";
            closeButton.UseVisualStyleBackColor = false;
            closeButton.Click += new EventHandler(closeButton_Click);
            closeButton.MouseEnter += new EventHandler(closeButton_MouseEnter);
            closeButton.MouseLeave += new EventHandler(closeButton_MouseLeave);
            // 
            // tableLayoutPanel2
            // 
            tableLayoutPanel2.BackColor = Color.Transparent;
            tableLayoutPanel2.ColumnCount = 2;
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 19.77401F));
            tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 80.22599F));
            tableLayoutPanel2.Controls.Add(label2, 0, 0);
            tableLayoutPanel2.Location = new Point(0, 0);
            tableLayoutPanel2.Name = "tableLayoutPanel2";
            tableLayoutPanel2.RowCount = 1;
            tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel2.Size = new Size(200, 100);
            tableLayoutPanel2.TabIndex = 0;
            // 
            // label2
            // 
            label2.Dock = DockStyle.Fill;
            label2.Font = new Font("Arial", 11F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            label2.Location = new Point(3, 0);
            label2.Name = "label2";
            label2.Size = new Size(33, 100);
            label2.TabIndex = 0;
            label2.Text = "Username:";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label3
            // 
            label3.Dock = DockStyle.Fill;
            label3.Font = new Font("Arial", 11F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            label3.Location = new Point(3, 7);
            label3.Name = "label3";
            label3.Size = new Size(63, 25);
            label3.TabIndex = 2;
            label3.Text = "Password:";
            label3.TextAlign = ContentAlignment.MiddleLeft;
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
            lblDescription.Text = "Your BeltaZa password has expired";
            // 
            // txtConfirmNewPassword
            // 
            txtConfirmNewPassword.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            txtConfirmNewPassword.Location = new Point(196, 226);
            txtConfirmNewPassword.Name = "txtConfirmNewPassword";
            txtConfirmNewPassword.PasswordChar = '*';
            txtConfirmNewPassword.Size = new Size(163, 23);
            txtConfirmNewPassword.TabIndex = 6;
            // 
            // lblConfirmNewPassword
            // 
            lblConfirmNewPassword.BackColor = Color.Transparent;
            lblConfirmNewPassword.Font = new Font("Tahoma", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            lblConfirmNewPassword.Location = new Point(13, 224);
            lblConfirmNewPassword.Name = "lblConfirmNewPassword";
            lblConfirmNewPassword.Size = new Size(163, 25);
            lblConfirmNewPassword.TabIndex = 5;
            lblConfirmNewPassword.Text = "Confirm New Password:";
            lblConfirmNewPassword.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // errorProvider
            // 
            errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
            errorProvider.ContainerControl = this;
            // 
            // ChangePassword
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.DarkRed;
            BackgroundImage = Resources.setupextended3_background;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(401, 375);
            Controls.Add(txtConfirmNewPassword);
            Controls.Add(lblConfirmNewPassword);
            Controls.Add(txtNewPassword);
            Controls.Add(lblNewPassword);
            Controls.Add(txtOldPassword);
            Controls.Add(lblOldPassword);
            Controls.Add(lblDescription);
            Controls.Add(closeButton);
            Controls.Add(lblResult);
            Controls.Add(btnCancel);
            Controls.Add(btnOK);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ChangePassword";
            StartPosition = FormStartPosition.Manual;
            Text = "Expired Password";
            TransparencyKey = System.Drawing.Color.DarkRed;
            Load += new EventHandler(ChangePassword_Load);
            KeyDown += new KeyEventHandler(ChangePassword_KeyDown);
            MouseDown += new MouseEventHandler(ChangePassword_MouseDown);
            MouseMove += new MouseEventHandler(ChangePassword_MouseMove);
            MouseUp += new MouseEventHandler(ChangePassword_MouseUp);
            tableLayoutPanel2.ResumeLayout(false);
            ((ISupportInitialize)(errorProvider)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion

        public ChangePassword()
        {
            InitializeComponent();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // DialogResult is set before Close so that a caller waiting on ShowDialog reads Cancel
            // rather than the default value.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void ChangePassword_Load(object sender, EventArgs e)
        {
            // The old-password box gets focus only when a username is stored; otherwise focus
            // stays on the default control.
            if (Settings.Default.Program_Username != String.Empty)
            {
                txtOldPassword.Focus();
                txtOldPassword.SelectAll();
            }
            // StartPosition is Manual, so this assignment is what places the form, at the point
            // the last drag recorded.
            Location = GlobalVariables.ScreenLocation;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Failures are collected in a flag instead of returning early, so one click marks
            // every faulty box at once.
            var save = true;

            if (txtOldPassword.Text == String.Empty)
            {
                errorProvider.SetError(txtOldPassword, "Please enter an old password.");
                save = false;
            }
            else errorProvider.SetError(txtOldPassword, String.Empty);
            if (txtNewPassword.Text == String.Empty)
            {
                errorProvider.SetError(txtNewPassword, "Please enter a new password.");
                save = false;
            }
            else errorProvider.SetError(txtNewPassword, String.Empty);
            // Setting an empty message, as each else branch does, removes an error icon left from
            // an earlier attempt.
            if (txtConfirmNewPassword.Text == String.Empty)
            {
                errorProvider.SetError(txtConfirmNewPassword, "Please confirm new password.");
                save = false;
            }
            else errorProvider.SetError(txtConfirmNewPassword, String.Empty);
            // The match check runs only when both boxes are filled, so it never hides the "Please
            // confirm" message. It may replace that box's cleared state with a mismatch error.
            if (txtNewPassword.Text != String.Empty && txtConfirmNewPassword.Text != String.Empty)
            {
                if (txtNewPassword.Text != txtConfirmNewPassword.Text)
                {
                    errorProvider.SetError(txtConfirmNewPassword, "Please ensure new passwords match.");
                    save = false;
                }
                else errorProvider.SetError(txtConfirmNewPassword, String.Empty);
            }

            var passwordChanged = false;

            if (save)
            {
                // The user name comes from GlobalVariables, not from a box on this form. Both
                // passwords are encrypted with the same key before they are sent.
                var passwordChangeResult = Services.ChangePassword(GlobalVariables.UserName, Framework.Universal.Encryption.Encryption.Encrypt(txtOldPassword.Text, "ENCRYPTION_KEY_PLACEHOLDER"), Framework.Universal.Encryption.Encryption.Encrypt(txtNewPassword.Text, "ENCRYPTION_KEY_PLACEHOLDER"));
                // A result not listed here leaves passwordChanged false. The label then shows whatever text
                // it last held.
                switch (passwordChangeResult)
                {
                    case Framework.Universal.Enums.Enums.PasswordChangeResult.PasswordTooShort:
                        lblResult.Text = "Please verify the new password is 2 characters or longer.";
                        break;
                    case Framework.Universal.Enums.Enums.PasswordChangeResult.HighComplexityRequired:
                        lblResult.Text = "Please verify the new password is 8 characters or longer, and contains a variety of characters.";
                        break;
                    case Framework.Universal.Enums.Enums.PasswordChangeResult.MediumComplexityRequired:
                        lblResult.Text = "Please verify the new password is 6 characters or longer, and contains a variety of characters.";
                        break;
                    case Framework.Universal.Enums.Enums.PasswordChangeResult.OldPasswordIncorrect:
                        lblResult.Text = "The old password isn't correct.";
                        break;
                    case Framework.Universal.Enums.Enums.PasswordChangeResult.Success:
                        lblResult.Visible = false;
                        passwordChanged = true;
                        break;
                }
            }

            // If the local checks failed, no service call is made and the label shows the text it
            // last held, which at first is the 8-character message set in the designer.
            if (passwordChanged)
            {
                // Settings keep the encrypted form, made by the same call used for the service
                // request.
                Settings.Default.Program_Password = Framework.Universal.Encryption.Encryption.Encrypt(txtNewPassword.Text, "ENCRYPTION_KEY_PLACEHOLDER");
                Settings.Default.Save();
                DialogResult = DialogResult.OK;
                Close();
            }
            else lblResult.Visible = true;
        }

        private void closeButton_MouseEnter(object sender, EventArgs e)
        {
            closeButton.BackgroundImage = Resources.Frame_Close_Selected;
        }

        private void closeButton_MouseLeave(object sender, EventArgs e)
        {
            closeButton.BackgroundImage = Resources.Frame_Close;
        }

        private void btnOK_MouseEnter(object sender, EventArgs e)
        {
            btnOK.ForeColor = BeltaZa.Client.RichClient.Constants.SkinButtonOrangeOver;
        }

        private void btnOK_MouseLeave(object sender, EventArgs e)
        {
            btnOK.ForeColor = BeltaZa.Client.RichClient.Constants.SkinButtonOrangeOut;
        }

        private void btnCancel_MouseEnter(object sender, EventArgs e)
        {
            btnCancel.ForeColor = BeltaZa.Client.RichClient.Constants.SkinButtonGreyOver;
        }

        private void btnCancel_MouseLeave(object sender, EventArgs e)
        {
            btnCancel.ForeColor = BeltaZa.Client.RichClient.Constants.SkinButtonGreyOut;
        }

        #region Skinning
        /// <summary>
        /// mousex and mousey hold the cursor's offset from the form's top-left corner at the moment
        /// of the press. For example, with Left at 100 and the cursor at X 150, mousex is 50. A
        /// move to X 170 then sets Left to 120.
        /// </summary>
        private bool drag;
        private int mousex;
        private int mousey;


        private void ChangePassword_MouseDown(object sender, MouseEventArgs e)
        {
            drag = true;
            mousex = Cursor.Position.X - Left;
            mousey = Cursor.Position.Y - Top;
        }

        private void ChangePassword_MouseMove(object sender, MouseEventArgs e)
        {
            if (drag)
            {
                Top = Cursor.Position.Y - mousey;
                Left = Cursor.Position.X - mousex;
                // Each drag step records the new corner, so later Loads reopen the form where it
                // was left.
                GlobalVariables.ScreenLocation = new Point(Left, Top);
            }
        }

        private void ChangePassword_MouseUp(object sender, MouseEventArgs e)
        {
            drag = false;
        }

        private void ChangePassword_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is true, so the form sees keys before the focused text box and Enter
            // submits from any field. Setting Handled keeps the key from reaching the control.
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
