using System;
using System.Windows.Forms;

namespace BeltaZa.Client.RichClient
{
    /// <summary>
    /// Close button of the dialog frames. Hovering shows the selected image, and leaving restores the
    /// plain one.
    /// </summary>
    class SkinButtonCancel : Button
    {
        public SkinButtonCancel()
        {
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            this.BackgroundImage = BeltaZa.Client.RichClient.Properties.Resources.Frame_Close_Selected;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.BackgroundImage = BeltaZa.Client.RichClient.Properties.Resources.Frame_Close;
            base.OnMouseLeave(e);
        }
    }
}
