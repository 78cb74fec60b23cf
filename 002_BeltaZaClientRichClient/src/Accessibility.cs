/*
 * Switches a form to system colours when Windows high contrast mode is on. It also provides a grey
 * button that changes its text colour as the mouse enters and leaves, except in that mode, so
 * hover styling never overrides the system colours.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BeltaZa.Client.RichClient
{
    public class Accessibility
    {
        public static void SetHighContrast(Form frm)
        {
            if (SystemInformation.HighContrast)
            {
                // Set the High Colorfor the Form object
                frm.BackColor = SystemColors.Control;
                frm.BackgroundImage = null;
                frm.FormBorderStyle = FormBorderStyle.FixedSingle;
                frm.ControlBox = true;

                // Only two levels are recoloured: the form's direct controls and their direct
                // children. Controls nested deeper keep their own colours.
                foreach (Control oControl in frm.Controls)
                {
                    // Change the Control color
                    foreach (Control oInnerControl in oControl.Controls)
                    {
                        oInnerControl.ForeColor = SystemColors.ControlText;
                        oInnerControl.BackColor = SystemColors.Control;
                    }
                    oControl.ForeColor = SystemColors.ControlText;
                    oControl.BackColor = SystemColors.Control;
                }
            }
        }
    }

    internal class SkinButtonGrey : System.Windows.Forms.Button
    {
        public SkinButtonGrey() 
        {
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // In high contrast the colour is left as it is, so the system text colour set by
            // SetHighContrast survives hovering.
            if (!SystemInformation.HighContrast) 
            {
                // Change forecolor on enter
                ForeColor = Constants.SkinButtonGreyOver;
            }
            // The base call runs in every case, so MouseEnter handlers still fire.
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (!SystemInformation.HighContrast) 
            {
                // Change forecolor on leave
                ForeColor = Constants.SkinButtonGreyOut;
            }
            base.OnMouseLeave(e);
        }
    }
}
