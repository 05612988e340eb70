using System;
using System.IO;

namespace DraneZo.Devices;

/// <summary>
/// Represents a device that converts a PDF page to Enhanced metafile (EMF) image format.
/// <code>
/// EmfDevice device = new EmfDevice();
/// device.Process(page, @"c:\pdf_to_emf.emf");
/// </code>
/// </summary>
public sealed class EmfDevice : ImageDevice
{
    /// <summary>
    /// Renders a PDF page to a EMF stream.
    /// </summary>
    /// <param name="page">Page to render.</param>
    /// <param name="output">Destination stream.</param>
    public override void Process(Page page, Stream output)
    {
        // The context is disposed after the image has been written and released.
        using (IPageContext2 context = hfis(page))
        {
            ImageSaver saver = new ImageSaver(context.CurrentImage());
            // Only the format setting differs from the BMP and DICOM devices.
            saver.SaveToStreamWithOptions(output, new ImageFormatSetting(DraneZo.Drawing.ImageFormat.Emf));
            ((IDisposable)context.CurrentImage()).Dispose();
        }
    }
}
