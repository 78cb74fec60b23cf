/*
 * Shows a fixed-size, borderless splash window with a background image, centred on screen; its
 * text label stays hidden unless Windows high-contrast mode is on.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BeltaZa.Client.RichClient
{
	public class Splash : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.ComponentModel.IContainer components;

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
			this.label1 = new Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.SystemColors.Control;
			this.label1.Font = new Font("Microsoft Sans Serif", 18F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new Point(187, 167);
			this.label1.Name = "label1";
			this.label1.Size = new Size(225, 29);
			this.label1.TabIndex = 0;
			this.label1.Text = "Loading BeltaZa";
			this.label1.Visible = false;
			// 
			// Splash
			// 
			this.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.BackgroundImage = global::BeltaZa.Client.RichClient.Properties.Resources.splash_main;
			this.CausesValidation = false;
			this.ClientSize = new Size(600, 380);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Font = new Font("Microsoft Sans Serif", 11F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Splash";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Splash";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public Splash()
		{
			//
			// Required for Windows Form Designer support
			//
			this.InitializeComponent();

			// Read once at construction; switching contrast mode later does not change the label.
			if (SystemInformation.HighContrast) this.label1.Visible = true;
		}
	}
}
