using System;
using System.Windows.Forms;

namespace BeltaZa.Client.RichClient
{
    /// <summary>
    /// Orange button. In high contrast the hover never changes the fore colour.
    /// </summary>
    internal class SkinButton : Button
    {
        public SkinButton()
        {
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            if (!SystemInformation.HighContrast)
            {
                // Change forecolor on enter
                ForeColor = Constants.SkinButtonOrangeOver;
            }
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            if (!SystemInformation.HighContrast)
            {
                // Change forecolor on leave
                ForeColor = Constants.SkinButtonOrangeOut;
            }
            base.OnMouseLeave(e);
        }
    }
}
