/*
 * Renders one page into a white bitmap whose pixel size is the page extent times the resolution,
 * rounded up, plus one. It reports that size through size[0] and size[1] and then disposes the
 * graphics and bitmap.
 */
using System;
using System.Drawing;
using System.IO;
using Aspose.Cells.Rendering;

internal sealed class PageRenderer
{
    public PageRenderer()
    {
    }

    internal static void RenderPage(ListHelper page, Stream output, feh renderer, ImageOrPrintOptions options, int[] size)
    {
        // For example, an extent of 8.5 at resolution 96 gives ceil(816) + 1 = 817 pixels.
        Bitmap bitmap = ImageFormatHelper.CreateValidatedBitmap((int)Math.Ceiling(page.abui * options.HorizontalResolution) + 1, (int)Math.Ceiling(page.abuj * options.VerticalResolution) + 1, options.PixelFormat);
        size[0] = bitmap.Size.Width;
        size[1] = bitmap.Size.Height;
        Graphics graphics = Graphics.FromImage(bitmap);
        graphics.PageUnit = GraphicsUnit.Pixel;
        graphics.Clear(Color.White);
        renderer.awej(page, graphics);
        page.abuq.axvi = page.abvq;
        renderer.awel();
        graphics.Dispose();
        bitmap.Dispose();
    }
}
