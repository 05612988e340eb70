/*
 * Redraws a texture brush's image into a new same-sized 24-bit RGB bitmap, then disposes the
 * brush's image.
 */
using System.Drawing;
using System.Drawing.Imaging;

internal static class TextureBrushExtensions
{
    public static Bitmap ToBitmap(this TextureBrush brush)
    {
        Image image = brush.Image;
        // This format has no alpha channel, so source transparency is not kept.
        Bitmap result = new Bitmap(image.Width, image.Height, PixelFormat.Format24bppRgb);
        using (Graphics graphics = Graphics.FromImage(result))
        {
            graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
        }
        image.Dispose();
        return result;
    }
}
