/*
 * Captures a Bitmap from the surface and encodes it into a file or stream in the format that
 * ImageSaveOptions selects. The path overloads open the file with FileMode.Create, which replaces
 * any existing file. The overloads without options use a new ImageSaveOptions. Writing goes
 * through a PdfStreamWriter wrapped around the caller's stream. Whatever happens, the finally
 * block calls byno on it and then passes 1 to a LicenseManager member.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class ImageSaver
{
    private readonly IDisplaySurface surface;

    public ImageSaver(IDisplaySurface surface)
    {
        this.surface = surface;
    }

    public void SaveToFile(string path)
    {
        SaveToFile(path, new ImageSaveOptions());
    }

    public void SaveToFile(string path, SaveOptionsBase options)
    {
        // The using block closes the file even when encoding throws, which can leave a partially
        // written file behind.
        using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
        {
            Save(stream, options);
        }
    }

    public void Save(Stream stream)
    {
        Save(stream, new ImageSaveOptions());
    }

    public void Save(Stream stream, SaveOptionsBase options)
    {
        // Reassigning the parameter routes every Save below through the wrapper, and the cast in
        // finally depends on it.
        stream = new PdfStreamWriter(stream, 0L);
        try
        {
            ImageSaveOptions imageOptions = options as ImageSaveOptions;
            Bitmap bitmap = surface.Capture();
            // Null options, or any SaveOptionsBase that is not ImageSaveOptions, produce BMP
            // output.
            if (imageOptions == null)
            {
                bitmap.Save(stream, ImageFormat.Bmp);
                return;
            }
            switch (imageOptions.grrc())
            {
                case DraneZo.Drawing.ImageFormat.Bmp:
                    bitmap.Save(stream, ImageFormat.Bmp);
                    return;
                case DraneZo.Drawing.ImageFormat.Dicom:
                    // SelneNo loads from encoded data. The bitmap is therefore written as
                    // BMP into memory and rewound to position 0 before loading.
                    using (MemoryStream buffer = new MemoryStream())
                    {
                        bitmap.Save(buffer, ImageFormat.Bmp);
                        buffer.Seek(0L, SeekOrigin.Begin);
                        using (SelneNo.Image image = SelneNo.Image.Load(buffer))
                        {
                            TraceReporter.SendSimpleRecord(image);
                            image.Save(stream, new SelneNo.ImageOptions.DicomOptions());
                        }
                    }
                    return;
                case DraneZo.Drawing.ImageFormat.Jpeg:
                    {
                        ImageCodecInfo codec = MathHelper.apec(StringTable5.Lookup(-844738684));
                        EncoderParameters parameters = new EncoderParameters(1);
                        // Quality comes from grrd, cast to long because the Encoder.Quality
                        // parameter is built from a long value.
                        parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)imageOptions.grrd());
                        bitmap.Save(stream, codec, parameters);
                    }
                    return;
                case DraneZo.Drawing.ImageFormat.Gif:
                    bitmap.Save(stream, ImageFormat.Gif);
                    return;
                case DraneZo.Drawing.ImageFormat.Png:
                    bitmap.Save(stream, ImageFormat.Png);
                    return;
                case DraneZo.Drawing.ImageFormat.Emf:
                    {
                        Metafile metafile;
                        // A Graphics on the bitmap lends its device context as the metafile's
                        // reference device; the handle is released before that Graphics is
                        // disposed.
                        using (Graphics reference = Graphics.FromImage(bitmap))
                        {
                            IntPtr hdc = reference.GetHdc();
                            try
                            {
                                metafile = new Metafile(stream, hdc);
                            }
                            finally
                            {
                                reference.ReleaseHdc(hdc);
                            }
                        }
                        using (metafile)
                        using (Graphics graphics = Graphics.FromImage(metafile))
                        {
                            graphics.SmoothingMode = SmoothingMode.HighQuality;
                            // Draws the whole bitmap at its pixel size into the metafile;
                            // disposing this Graphics ends the recording.
                            graphics.DrawImage(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
                        }
                    }
                    return;
                case DraneZo.Drawing.ImageFormat.Tiff:
                // Tiff and any value not listed throw here, and the finally block still runs.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        finally
        {
            (stream as PdfStreamWriter).byno();
            LicenseManager.aupe().__n28e9c26e83a665b1c7309cc9(1L);
        }
    }
}
