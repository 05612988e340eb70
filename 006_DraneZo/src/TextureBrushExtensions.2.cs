/*
 * Copies a texture brush's image into a new 24-bit RGB bitmap of the same size, so any alpha
 * channel is dropped.
 */
using System.Drawing;

internal static class TextureBrushExtensions
{
    public static Bitmap ToBitmap24(this TextureBrush brush)
    {
        Image image = brush.Image;
        var bitmap = new Bitmap(image.Width, image.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);

        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            graphics.DrawImage(image, new Rectangle(0, 0, image.Width, image.Height));
        }

        // The image obtained from the brush is disposed once it has been drawn, and the caller
        // owns the returned bitmap.
        image.Dispose();

        return bitmap;
    }
}
