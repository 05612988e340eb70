/*
 * Renders one frame of a TIFF image for a Psb target. The frame chosen by a one-based page number
 * is saved into a memory stream as LZW RGBA TIFF. That stream, the output, and the frame's width
 * and height are then passed to ewt.
 */
using System.Collections.Generic;
using System.Linq;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
internal sealed partial class TiffFrameConverter : ConverterBase<FrameCountingImage, GalnoRas.Conversion.Options.Convert.ImageConvertOptions>
{
    public TiffFrameConverter(ConversionRequest request) : base(request)
    {
    }
    /// <summary>
    /// The sources are the CanLoad lists of four loaders concatenated together; the only target is
    /// Psb.
    /// </summary>
    public static readonly System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<GalnoRas.Conversion.FileTypes.FileType, GalnoRas.Conversion.FileTypes.FileType>> CanSaveTo = ConverterBase<FrameCountingImage, GalnoRas.Conversion.Options.Convert.ImageConvertOptions>.CreateSourceTargetPairs(System.Linq.Enumerable.Concat(System.Linq.Enumerable.Concat(System.Linq.Enumerable.Concat(FontAwareImageConverter.CanLoad, EpsLoaderFactory.CanLoad), HeicImageLoader.CanLoad), IcoLoadHandler.CanLoad), new GalnoRas.Conversion.FileTypes.FileType[]
    {
        GalnoRas.Conversion.FileTypes.ImageFileType.Psb
    });
    protected override void WritePage(FrameCountingImage image, System.IO.Stream output, int pageNumber, System.Threading.CancellationToken cancellationToken = default)
    {
        // Only Tiff and Tif sources are handled here; any other file type throws
        // NotSupportedException.
        if (image.GetFileType() != GalnoRas.Conversion.FileTypes.ImageFileType.Tiff && image.GetFileType() != GalnoRas.Conversion.FileTypes.ImageFileType.Tif)
        {
            throw new System.NotSupportedException(un.dgc(1061102998));
        }
        // pageNumber is one-based, so page 1 reads Frames[0]. A page of 0, or one past the frame
        // count, fails on the index.
        SelneNo.FileFormats.Tiff.TiffFrame frame = ((SelneNo.FileFormats.Tiff.TiffImage)image.GetDocument()).Frames[pageNumber - 1];
        System.IO.Stream frameStream = new System.IO.MemoryStream();
        try
        {
            frame.Save(frameStream, new SelneNo.ImageOptions.TiffOptions(SelneNo.FileFormats.Tiff.Enums.TiffExpectedFormat.TiffLzwRgba));
            ewt(frameStream, output, frame.Width, frame.Height);
        }
        finally
        {
            // The temporary frame stream is disposed after ewt returns or throws.
            frameStream.Dispose();
        }
    }
}
