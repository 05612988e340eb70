using System;
using System.IO;

namespace DraneZo.Devices;

/// <summary>
/// Represents a device that converts a PDF page to DICOM (Digital Imaging and Communications in Medicine) image format.
/// <code>
/// DicomDevice device = new DicomDevice();
/// device.Process(page, @"c:\pdf_to_dicom.dcm");
/// </code>
/// </summary>
public sealed class DicomDevice : ImageDevice
{
    /// <summary>
    /// Performs the specified action with the specified PDF page and the output stream.
    /// </summary>
    /// <param name="page">The PDF page which should be converted.</param>
    /// <param name="output">The output stream.</param>
    public override void Process(Page page, Stream output)
    {
        // The context is disposed on leaving the block, after the image has been saved and
        // disposed.
        using (IPageContext2 context = hfis(page))
        {
            ImageSaver saver = new ImageSaver(context.CurrentImage());
            // Same rendering path as the other devices; only the format setting picks DICOM.
            saver.SaveToStreamWithOptions(output, new ImageFormatSetting(DraneZo.Drawing.ImageFormat.Dicom));
            ((IDisposable)context.CurrentImage()).Dispose();
        }
    }
}
