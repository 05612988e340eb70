/*
 * Sets up a PDF-to-PDF conversion job from either a file path or a stream, with an optional
 * callback to adjust the load options. Source and target types are both Pdf. Default load options
 * are a plain PdfLoadOptions, and the convert options request PDF/A-1a output.
 */
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System;
using System.IO;

internal sealed class PdfToPdfConverter : TypedConversionJob<PdfLoadOptions, PdfConvertOptions>
{
    public PdfToPdfConverter(string filePath, Action<PdfLoadOptions> configureLoadOptions = null)
      : base((FileType)GalnoRas.Conversion.FileTypes.PdfFileType.Pdf, (FileType)GalnoRas.Conversion.FileTypes.PdfFileType.Pdf, filePath, configureLoadOptions) { }

    public PdfToPdfConverter(Stream stream, Action<PdfLoadOptions> configureLoadOptions = null)
      : base((FileType)GalnoRas.Conversion.FileTypes.PdfFileType.Pdf, (FileType)GalnoRas.Conversion.FileTypes.PdfFileType.Pdf, stream, configureLoadOptions, false) { }

    protected internal override PdfLoadOptions CreateDefaultLoadOptions()
    {
        return new PdfLoadOptions();
    }

    protected internal override PdfConvertOptions CreateConvertOptions()
    {
        // Each call returns new options, so changing one job's PdfFormat does not affect another
        // job.
        return new PdfConvertOptions()
        {
            PdfOptions =
            {
                PdfFormat = GalnoRas.Conversion.Options.Convert.PdfFormats.PdfA_1A
            }
        };
    }
}
