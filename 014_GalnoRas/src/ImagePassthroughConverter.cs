/*
 * Decides whether an image document needs processing. Common raster formats are returned
 * untouched. Other documents pass to a SettingsHolder5 built from the stored settings, but only
 * when their load options ask for OCR or vectorization.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System.Threading;

internal sealed class ImagePassthroughConverter : ConversionStep, IDocumentProcessor
{
    private readonly ConverterSettings converterSettings;
    public ImagePassthroughConverter(ConverterSettings converterSettings)
    {
        this.converterSettings = converterSettings;
    }
    public IDocument Convert(IDocument document, ConvertOptions convertOptions, CancellationToken cancellationToken = default(CancellationToken))
    {
        // This check runs first, so a PNG or JPEG comes back unchanged even if its load options
        // enable OCR or vectorization.
        if (document.GetFileType() == ImageFileType.Jpeg ||
            document.GetFileType() == ImageFileType.Jpg ||
            document.GetFileType() == ImageFileType.Png ||
            document.GetFileType() == ImageFileType.Bmp ||
            document.GetFileType() == ImageFileType.Tiff ||
            document.GetFileType() == ImageFileType.Tif ||
            document.GetFileType() == ImageFileType.Gif)
        {
            return document;
        }
        // A document whose load options are not raster-image options, or have neither feature
        // switched on, is also returned as is.
        if (!IsLoadAndConvertPossible(document))
        {
            return document;
        }
        SettingsHolder5 vectorizationFactoryItem = new SettingsHolder5(converterSettings);
        return vectorizationFactoryItem.Convert(document, convertOptions, cancellationToken);
    }
    private static bool IsLoadAndConvertPossible(IDocument document)
    {
        RasterImageLoadOptions imageLoadOptions = document.LoadOptions() as RasterImageLoadOptions;
        // True only when the options are RasterImageLoadOptions and either IsOcrEnabled returns
        // true or VectorizationOptions.EnableVectorization is set. A null cast result yields false
        // in both branches.
        return imageLoadOptions != null && imageLoadOptions.IsOcrEnabled() || (imageLoadOptions != null && imageLoadOptions.VectorizationOptions.EnableVectorization);
    }
}
