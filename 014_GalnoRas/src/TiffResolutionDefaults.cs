/*
 * Fills in missing image resolutions before conversion. A zero resolution takes the source TIFF's
 * resolution when the document is a TIFF image, and 96 otherwise.
 */
using System.Threading;
using SelneNo.FileFormats.Tiff;
using GalnoRas.Conversion.Options.Convert;

internal sealed class TiffResolutionDefaults : ConversionStep, IDocumentProcessor
{
    public IDocument ApplyWebOptions(IDocument document, ConvertOptions options, CancellationToken cancellationToken = default(CancellationToken))
    {
        // The cast throws InvalidCastException when the options are not ImageConvertOptions.
        ImageConvertOptions imageOptions = (ImageConvertOptions)options;
        ImageDocumentLoader imageDocument = document as ImageDocumentLoader;
        TiffImage tiffImage = null;
        if (imageDocument != null)
        {
            tiffImage = imageDocument.GetDocument() as TiffImage;
        }
        // Only zero counts as unset, so any resolution the caller set is kept.
        if (imageOptions.HorizontalResolution == 0)
        {
            // The TIFF value is truncated by the int cast, so 300.7 becomes 300.
            imageOptions.HorizontalResolution = tiffImage != null ? (int)tiffImage.HorizontalResolution : 96;
        }
        if (imageOptions.VerticalResolution == 0)
        {
            imageOptions.VerticalResolution = tiffImage != null ? (int)tiffImage.VerticalResolution : 96;
        }
        // The document comes back unchanged, and the only effect is on the options object.
        return document;
    }
}
