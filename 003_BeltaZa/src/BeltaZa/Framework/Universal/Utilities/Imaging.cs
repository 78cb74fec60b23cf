/*
 * Loads an image file and returns a copy scaled to fit inside the requested box, keeping its
 * aspect ratio and drawn on white. It returns null if anything fails.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace BeltaZa.Framework.Universal.Utilities
{
    public class Imaging
    {

        public static Bitmap CreateThumbnail(string pOriginalFilePath, int pThumbnailWidth, int pThumbnailHeight)
        {

            Bitmap thumbnailImage = null;
            Bitmap originalBMP = null;


            try
            {
                originalBMP = new Bitmap(pOriginalFilePath);

                ImageFormat originalFormat = originalBMP.RawFormat;

                decimal resizePercent;
                int thumbnailWidth = 0;
                int thumbnailHeight = 0;

                // An image smaller than the box in both dimensions is returned as loaded, without
                // scaling.
                if (originalBMP.Width < pThumbnailWidth && originalBMP.Height < pThumbnailHeight) return originalBMP;


                // The side that overflows the box more sets the scale. For example, 800x600 into
                // 200x200 gives ratios 4 against 3, so the width is limited: the factor is 0.25
                // and the result is 200x150. Equal ratios take the height branch.
                if ((decimal)originalBMP.Width / pThumbnailWidth > (decimal)originalBMP.Height / pThumbnailHeight)
                {
                    resizePercent = ((decimal)pThumbnailWidth / (decimal)originalBMP.Width);
                    thumbnailWidth = pThumbnailWidth;
                    // The int cast truncates, so a very thin image can end up 0 pixels tall. The
                    // Bitmap constructor then throws, and the catch returns null.
                    thumbnailHeight = (int)((decimal)originalBMP.Height * resizePercent);
                }
                else
                {
                    resizePercent = ((decimal)pThumbnailHeight / (decimal)originalBMP.Height);
                    thumbnailHeight = pThumbnailHeight;
                    thumbnailWidth = (int)((decimal)originalBMP.Width * resizePercent);
                }


                thumbnailImage = new Bitmap(thumbnailWidth, thumbnailHeight);

                using Graphics g = Graphics.FromImage(thumbnailImage);
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                // The white fill shows through any transparent areas of the source.
                g.FillRectangle(Brushes.White, 0, 0, thumbnailWidth, thumbnailHeight);
                g.DrawImage(originalBMP, 0, 0, thumbnailWidth, thumbnailHeight);


                originalBMP.Dispose();



            }
            catch
            {
                // Any failure, including an unreadable file or a zero box size (decimal division
                // by zero), releases the source bitmap and returns null.
                if (originalBMP != null) originalBMP.Dispose();
                return null;
            }



            return thumbnailImage;
        }
    }
}
