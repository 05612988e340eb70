/*
 * Passes raster images through unchanged and hands every other document to the general image
 * converter, built from the same settings.
 */
using System.Threading;

using GalnoRas.Conversion;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Image convert handler.
/// </summary>
internal sealed class RasterImageGuard : ContentSegment, IDocumentProcessor
{
    private readonly ConverterSettings settings;

    public RasterImageGuard(ConverterSettings settings)
    {
        this.settings = settings;
    }

    public IDocument ConvertImage(
        IDocument document,
        ConvertOptions convertOptions,
        CancellationToken token = default(CancellationToken))
    {
        var imageDocument = document as FrameCountingImage;
        // Only a FrameCountingImage that wraps a raster image skips conversion. A null document,
        // or any other document, goes on to the converter.
        if (imageDocument != null && imageDocument.GetDocument() is SelneNo.RasterImage)
        {
            return document;
        }

        var converter = new SettingsHolder5(this.settings);

        // redirect to image converter to process all other image formats
        return converter.ConvertImage(document, convertOptions, token);
    }
}
