using System;
using System.IO;

namespace DraneZo.Devices;

/// <summary>
/// Renders a PDF page to an uncompressed Windows Bitmap (BMP) image.
/// <code>
/// BmpDevice device = new BmpDevice();
/// device.Process(page, @"c:\pdf_to_bmp_out.bmp");
/// </code>
/// </summary>
public sealed class BmpDevice : ImageDevice
{
    /// <summary>
    /// Renders a PDF page to a BMP stream.
    /// </summary>
    /// <param name="page">Page to render.</param>
    /// <param name="output">Destination stream.</param>
    public override void Process(Page page, Stream output)
    {
        // The context is disposed on leaving the block, after the image has been written and
        // released.
        using (IPageContext2 context = hfis(page))
        {
            ImageSaver saver = new ImageSaver(context.CurrentImage());
            // BMP is written without compression, as the class summary states.
            saver.SaveToStreamWithOptions(output, new ImageFormatSetting(DraneZo.Drawing.ImageFormat.Bmp));
            ((IDisposable)context.CurrentImage()).Dispose();
        }
    }

    /// <summary>
    /// Draws onto a caller's graphics instead of encoding, so the caller owns the graphics object.
    /// </summary>
    internal override void RenderToGraphics(Page page, System.Drawing.Graphics graphics)
    {
        hfis(page, graphics);
    }
}
