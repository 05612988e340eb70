/*
 * Base class for preview renderers. It chooses PNG, JPEG or BMP image options from the preview
 * format, and leaves the opening of each page's stream to subclasses.
 */
using System;
using System.IO;
using SelneNo;
using SelneNo.ImageOptions;
using GalnoRas.Watermark.Options;

internal abstract class PreviewRenderer2 : PreviewRendererBase
{
    private readonly ImageOptionsBase imageOptions;

    /// <summary>
    /// Subclasses return the stream for the given page number.
    /// </summary>
    protected abstract Stream OpenPreviewStream(int pageNumber);

    protected PreviewRenderer2(PreviewOptions options) : base(options)
    {
        switch (options.PreviewFormat)
        {
            case PreviewOptions.PreviewFormats.PNG:
                imageOptions = new PngOptions();
                break;
            case PreviewOptions.PreviewFormats.JPEG:
                imageOptions = new JpegOptions();
                break;
            case PreviewOptions.PreviewFormats.BMP:
                imageOptions = new BmpOptions();
                break;
            default:
                // Any other PreviewFormat value fails here, at construction.
                throw new ArgumentOutOfRangeException();
        }
        // This is set after the switch, so each of the three formats gets a resolution of 300 by
        // 300.
        imageOptions.ResolutionSettings = new ResolutionSetting(300d, 300d);
    }
}
