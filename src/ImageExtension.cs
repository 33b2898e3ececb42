/*
 * Crops an image to an ellipse: a clamped texture brush over the source region, scaled to the
 * output size, fills an anti-aliased ellipse in a new bitmap that the caller owns.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Elvalia.Forms.Skin
{
    public static class ImageExtension
    {
        public static Image CutEllipse(this Image img)
        {
            return CutEllipse(img, new Rectangle(0, 0, img.Width, img.Height), img.Size);
        }
        public static Image CutEllipse(this Image img, Rectangle rect, Size size)
        {
            var bmp = new Bitmap(size.Width, size.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                using (var imgBrush = new TextureBrush(img, WrapMode.Clamp, rect))
                {
                    // Maps the region onto the bitmap: a 200×100 region drawn into 50×50 scales by
                    // 0.25 and 0.5.
                    imgBrush.ScaleTransform((float)bmp.Width / rect.Width, (float)bmp.Height / rect.Height);
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.FillEllipse(imgBrush, new Rectangle(0, 0, size.Width, size.Height));
                }
            }
            return bmp;
        }
    }
}
