/*
 * Shows a borderless, skinned dialog whose DarkRed backdrop matches TransparencyKey, so only the
 * background image and the controls are visible; since there is no title bar, the user drags it
 * from anywhere. Purchase asks Framework.Universal.Retail.Gateway for a portal address built from
 * the stored credentials and starts it. The dialog ends with OK only if that start succeeds, while
 * Close, the small frame button and Escape end it with Cancel, and Enter acts as Purchase.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using BeltaZa.Client.RichClient.Properties;

namespace BeltaZa.Client.RichClient
{
    /// <summary>
    /// Tells the user that the trial has expired and offers to purchase a licence on the retail
    /// portal, which opens in the default browser. It grants nothing: the next login is checked by
    /// the server as before.
    /// </summary>
    public class RetailExpired : Form
    {
        #region Form Variables
        private IContainer components;
        private Label lblDescription;
        private Label lblText;
        private SkinButton btnPurchase;
        private SkinButtonGrey btnClose;
        /// <summary>
        /// Shares btnClose_Click with btnClose, so both end the dialog with Cancel.
        /// </summary>
        private SkinButtonCancel closeButton;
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
            lblDescription = new Label();
            lblText = new Label();
            btnPurchase = new SkinButton();
            btnClose = new SkinButtonGrey();
            closeButton = new SkinButtonCancel();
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
            lblDescription.Text = "Your BeltaZa trial has expired";
            // 
            // lblText
            // 
            lblText.BackColor = Color.Transparent;
            lblText.Font = new Font("Tahoma", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            lblText.Location = new Point(14, 161);
            lblText.Name = "lblText";
            lblText.Size = new Size(369, 120);
            lblText.TabIndex = 1;
            lblText.Text = "Thank you for trying BeltaZa. To keep using it, please purchase a licence: Purchase opens the BeltaZa shop in your web browser. Once the purchase is complete, start BeltaZa again.";
            // 
            // btnPurchase
            // 
            btnPurchase.BackColor = Color.Transparent;
            btnPurchase.BackgroundImage = Resources.button_orangearrow;
            btnPurchase.BackgroundImageLayout = ImageLayout.Stretch;
            btnPurchase.FlatAppearance.BorderSize = 0;
            btnPurchase.FlatStyle = FlatStyle.Flat;
            btnPurchase.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            btnPurchase.ForeColor = Color.White;
            btnPurchase.Location = new Point(197, 324);
            btnPurchase.Name = "btnPurchase";
            btnPurchase.Size = new Size(86, 26);
            btnPurchase.TabIndex = 2;
            btnPurchase.Text = "Purchase";
            btnPurchase.UseVisualStyleBackColor = false;
            btnPurchase.Click += new EventHandler(btnPurchase_Click);
            // 
            // btnClose
            // 
            btnClose.BackColor = Color.Transparent;
            btnClose.BackgroundImage = Resources.button_greycross;
            btnClose.BackgroundImageLayout = ImageLayout.Stretch;
            btnClose.FlatAppearance.BorderSize = 0;
            btnClose.FlatStyle = FlatStyle.Flat;
            btnClose.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            btnClose.Location = new Point(295, 324);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(86, 26);
            btnClose.TabIndex = 3;
            btnClose.Text = "Close";
            btnClose.UseVisualStyleBackColor = false;
            btnClose.Click += new EventHandler(btnClose_Click);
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
            closeButton.TabIndex = 4;
            closeButton.TabStop = false;
            closeButton.Tag = "Control";
            closeButton.UseVisualStyleBackColor = false;
            closeButton.Click += new EventHandler(btnClose_Click);
            // 
            // RetailExpired
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.DarkRed;
            BackgroundImage = Resources.license_background;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(401, 375);
            Controls.Add(lblDescription);
            Controls.Add(lblText);
            Controls.Add(closeButton);
            Controls.Add(btnClose);
            Controls.Add(btnPurchase);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            Icon = Resources.Normal;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RetailExpired";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "BeltaZa Trial Expired";
            TransparencyKey = System.Drawing.Color.DarkRed;
            KeyDown += new KeyEventHandler(RetailExpired_KeyDown);
            MouseDown += new MouseEventHandler(RetailExpired_MouseDown);
            MouseMove += new MouseEventHandler(RetailExpired_MouseMove);
            MouseUp += new MouseEventHandler(RetailExpired_MouseUp);
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion

        /// <summary>
        /// Used only to build the purchase portal address in btnPurchase_Click.
        /// </summary>
        private readonly string username;
        private readonly string password;

        /// <param name="username">The stored username, plain</param>
        /// <param name="password">The stored password, encrypted</param>
        public RetailExpired(string username, string password)
        {
            InitializeComponent();
            this.username = username;
            this.password = password;
        }

        /// <summary>
        /// Opens the retail portal for this user in the default browser and closes with OK.
        /// </summary>
        private void btnPurchase_Click(object sender, EventArgs e)
        {
            try
            {
                // Process.Start opens the returned address with the system's default handler. Any
                // exception from building or opening the address lands in the catch below.
                Process.Start(Framework.Universal.Retail.Gateway.GetRetailPurchasePortal(username, password));
            }
            catch (Exception)
            {
                var box = new BeltaZaMessageBox("BeltaZa", Resources.FormHidden_Exception_DefaultBrowserNotFoundMessage, BeltaZaMessageBox.Status.error, MessageBoxButtons.OK);
                box.ShowDialog();
                box.Dispose();
                // Returning before DialogResult is set keeps the dialog open after the error box,
                // so the user can try again or close it.
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        #region Skinning
        private bool drag;
        private int mousex;
        private int mousey;

        private void RetailExpired_MouseDown(object sender, MouseEventArgs e)
        {
            drag = true;
            // Stores the cursor's offset from the form's corner. For example, form Left 100 and
            // cursor X 130 give mousex 30, and a later cursor X of 180 moves Left to 150.
            mousex = Cursor.Position.X - Left;
            mousey = Cursor.Position.Y - Top;
        }

        private void RetailExpired_MouseMove(object sender, MouseEventArgs e)
        {
            if (drag)
            {
                Top = Cursor.Position.Y - mousey;
                Left = Cursor.Position.X - mousex;
            }
        }

        private void RetailExpired_MouseUp(object sender, MouseEventArgs e)
        {
            drag = false;
        }

        private void RetailExpired_KeyDown(object sender, KeyEventArgs e)
        {
            // The form sees these keys before the focused button because KeyPreview is set in
            // InitializeComponent.
            if (e.KeyCode == Keys.Enter)
            {
                e.Handled = true;
                btnPurchase_Click(this, new EventArgs());
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                btnClose_Click(this, new EventArgs());
            }
        }
        #endregion
    }
}
