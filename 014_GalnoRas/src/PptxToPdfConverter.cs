/*
 * Pptx-to-PDF conversion job. Both constructors fix the source type to Pptx and the target to PDF,
 * one reading from a path and one from a stream, each with an optional callback for configuring
 * load options.
 */
using System;
using System.IO;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.FileTypes;

internal sealed class PptxToPdfConverter : TypedConversionJob<PresentationLoadOptions, PdfConvertOptions>
{
  public PptxToPdfConverter(string path, Action<PresentationLoadOptions> configure = null) : base(PresentationFileType.Pptx, PdfFileType.Pdf, path, configure)
  {
  }
  public PptxToPdfConverter(Stream stream, Action<PresentationLoadOptions> configure = null) : base(PresentationFileType.Pptx, PdfFileType.Pdf, stream, configure, false)
  {
  }
  /// <summary>
  /// Load options always name Pptx as the format, and convert options use PDF defaults.
  /// </summary>
  protected internal override PresentationLoadOptions CreateLoadOptions()
  {
    return new PresentationLoadOptions() { Format = PresentationFileType.Pptx };
  }
  protected internal override PdfConvertOptions CreateConvertOptions()
  {
    return new PdfConvertOptions();
  }
}
