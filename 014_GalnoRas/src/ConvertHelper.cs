/*
 * Two helpers for chained conversions. ConvertDocument converts a loaded document into memory and
 * reloads the result as a new document in the target format, keeping the offset and length of the
 * source request so the new document covers the same range. CloneOptions builds a fresh options
 * object of type T and copies over each group of settings that both objects support. It relies on
 * T having a public parameterless constructor, as Activator.CreateInstance<T> requires.
 */
using System;
using System.IO;
using System.Threading;
using GalnoRas.Conversion;
using GalnoRas.Conversion.Options.Convert;

internal static class ConvertHelper{
  public static IDocument ConvertDocument(IDocument document,ConvertOptions options, ConverterSettings conversionSettings, CancellationToken cancellationToken)
  {
    using var stream= new MemoryStream();
    ((IDisposableDocument)document).ConvertDocument(_ => stream, convertedContext=>{stream.CopyTo(convertedContext.Result);},options,cancellationToken);
    var converter=new ConverterRegistry2(conversionSettings);
    // The loader is picked by the target format in options, not by the source document's format.
    var newLoader=converter.GetLoader(options.Format);
    var context=ConvertRequestBuilder.Create().WithFileType(options.Format).WithStream(stream).WithOffset(document.GetRequest().Offset()).WithLength(document.GetRequest().Length());
    var newSource=newLoader.CreateConverter(context);
    newSource.Load();
    return newSource;
  }

public static T CloneOptions<T>(ConvertOptions options) where T : ConvertOptions
  {
    var result = Activator.CreateInstance<T>();
    if (options is IWatermarkedConvertOptions watermarkedOptions && watermarkedOptions.Watermark != null
        && result is IWatermarkedConvertOptions copyWatermarkedOptions)
      copyWatermarkedOptions.Watermark = (WatermarkOptions)watermarkedOptions.Watermark.Clone();
    if (options is IPagedConvertOptions pagedOptions)
    {
      ((IPagedConvertOptions)result).PageNumber = pagedOptions.PageNumber;
      ((IPagedConvertOptions)result).PagesCount = pagedOptions.PagesCount;
    }

    if (options is IPageRangedConvertOptions pageRange)
      ((IPageRangedConvertOptions)result).Pages.AddRange(pageRange.Pages);
    if (options is IPageMarginConvertOptions marginOptions
        && result is IPageMarginConvertOptions copyMarginOptions)
    {
      copyMarginOptions.MarginTop = marginOptions.MarginTop;
      copyMarginOptions.MarginBottom = marginOptions.MarginBottom;
      copyMarginOptions.MarginLeft = marginOptions.MarginLeft;
      copyMarginOptions.MarginRight = marginOptions.MarginRight;
    }

    if (options is IPageSizeConvertOptions sizeOptions
        && result is IPageSizeConvertOptions copySizeOptions)
    {
      copySizeOptions.PageSize = sizeOptions.PageSize;
      // Width and height only matter for a custom size, so they are copied only in that case.
      if (sizeOptions.PageSize == PageSize.Custom)
      {
        copySizeOptions.PageWidth = sizeOptions.PageWidth;
        copySizeOptions.PageHeight = sizeOptions.PageHeight;
      }
    }

    if (options is IDocumentLayoutOptions layoutOptions
        && result is IDocumentLayoutOptions copyLayoutOptions)
      copyLayoutOptions.SetLayout(layoutOptions.GetLayout());
    if (options is IPageOrientationConvertOptions orientationOptions
        && result is IPageOrientationConvertOptions copyOrientationOptions)
    {
      copyOrientationOptions.PageOrientation = orientationOptions.PageOrientation;
    }

    if (options is IPdfRecognitionModeOptions pdfRecognitionModeOptions
        && result is IPdfRecognitionModeOptions pdfRecognitionModeOptionsCopy)
    {
      pdfRecognitionModeOptionsCopy.PdfRecognitionMode = pdfRecognitionModeOptions.PdfRecognitionMode;
    }

    return result;
  }
}
