/*
 * A close button that shows a selected background image while the pointer is over it and the
 * normal image after the pointer leaves.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;
using BeltaZa.Client.RichClient.Properties;

namespace BeltaZa.Client.RichClient
{
    class SkinButtonCancelMain : Button
    {
        public SkinButtonCancelMain()
        {
        }

        /// <summary>
        /// base.OnMouseEnter is not called, so MouseEnter subscribers on this button are not
        /// raised.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            this.BackgroundImage = BeltaZa.Client.RichClient.Properties.Resources.Frame_Close_Main_Selected;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.BackgroundImage = BeltaZa.Client.RichClient.Properties.Resources.Frame_Close_Main;
        }
    }
}
