using System.Drawing;

namespace BeltaZa.Client.RichClient
{
    /// <summary>
    /// Colours of the skinned buttons: the fore colour while the mouse is over a button, and the one it
    /// returns to when the mouse leaves.
    /// </summary>
    internal static class Constants
    {
        public static readonly Color SkinButtonGreyOver = Color.DimGray;
        public static readonly Color SkinButtonGreyOut = Color.Black;
        public static readonly Color SkinButtonOrangeOver = Color.FromArgb(255, 255, 192);
        public static readonly Color SkinButtonOrangeOut = Color.White;
    }
}
