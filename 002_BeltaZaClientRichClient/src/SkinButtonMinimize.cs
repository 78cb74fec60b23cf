using System;
using System.Windows.Forms;

namespace BeltaZa.Client.RichClient
{
    /// <summary>
    /// Minimize button for the main frame. Hovering shows the selected image, and leaving restores the
    /// plain one.
    /// </summary>
    class SkinButtonMinimize : Button
    {
        public SkinButtonMinimize()
        {
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            this.BackgroundImage = BeltaZa.Client.RichClient.Properties.Resources.Frame_Minimize_Selected;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.BackgroundImage = BeltaZa.Client.RichClient.Properties.Resources.Frame_Minimize;
            base.OnMouseLeave(e);
        }
    }
}
