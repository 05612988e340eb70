/*
 * Loads an EPS image from the request's source stream and keeps it as the document. Images smaller
 * than 1920×1200 in both dimensions are resized up to exactly that size. DocumentInfo wraps the
 * loaded image with its page count.
 */
using SelneNo.FileFormats.Eps;
using GalnoRas.Conversion.Contracts;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

internal sealed class EpsDocument : FrameCountingImage
{
    internal EpsDocument(ConvertRequestBuilder builder) : base(builder, new ConverterRegistry())
    {
    }

    internal EpsDocument(ConvertRequestBuilder builder, LoadSettings settings) : base(builder, settings)
    {
    }

    public override void Load()
    {
        var image = (EpsImage)DocumentLoader2.LoadImage(GetSourceStream());
        // Both sides must be under the limit. An 800×600 image becomes 1920×1200, but a 2000×500
        // image is kept as it is because its width already reaches the limit.
        if ((image.Width < 1920) && (image.Height < 1200))
        {
            image.Resize(1920, 1200);
        }

        document = image;
    }

    /// <summary>
    /// Gets the document info.
    /// </summary>
    /// <value>The document nfo.</value>
    public override IDocumentInfo DocumentInfo
    {
        get
        {
            // The same page count is passed for both count arguments.
            return new EpsDocumentInfo(GetDocument(), this.GetPageCount2(), this.GetPageCount2());
        }
    }
}
