/*
 * Renders a single presentation slide into an image stream for the page-wise conversion path.
 * WritePage picks the slide by its 1-based page number and renders it at a size derived from the
 * presentation's slide dimensions. It saves the image in a format the slide library can write
 * directly, then passes the stream and the convert options to ImageConverter.ConvertImage. Many
 * types in CanSaveTo have no entry in the format map, so their slides are first written as PNG
 * before that second call.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Aspose.Slides;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Represents <see cref="Slide"/> to image files types converter.
/// </summary>
internal sealed class SlideImageConverter : ConverterBase<ProtectedPresentationLoader, ImageConvertOptions>
{
    /// <summary>
    /// Initializes new instance of <see cref="SlideImageConverter"/> class
    /// </summary>
    public SlideImageConverter(ConversionRequest request)
        : base(request)
    {
    }

    /// <summary>
    /// mapping between fileType and <see cref="ImageFormat"/>
    /// </summary>
    private static IDictionary<FileType, ImageFormat> _fileType2ImageFormat = new Dictionary<FileType, ImageFormat>
                                                       {
                                                           { ImageFileType.Bmp, ImageFormat.Bmp },
                                                           { ImageFileType.Tif, ImageFormat.Tiff },
                                                           { ImageFileType.Tiff, ImageFormat.Tiff },
                                                           { ImageFileType.Jpeg, ImageFormat.Jpeg },
                                                           { ImageFileType.Jpg, ImageFormat.Jpeg },
                                                           { ImageFileType.Png, ImageFormat.Png },
                                                           { ImageFileType.Gif, ImageFormat.Gif }
                                                       };
    
    /// <summary>
    /// Which <see cref="Slide"/> files file types can be converted to
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
                                                                                           PresentationFileSet.CanLoad,
                                                                                           new FileType[]
                                                                                           {
                                                                                               ImageFileType.Tiff,
                                                                                               ImageFileType.Tif,
                                                                                               ImageFileType.Jpeg,
                                                                                               ImageFileType.Jpg,
                                                                                               ImageFileType.Png,
                                                                                               ImageFileType.Gif,
                                                                                               ImageFileType.Bmp,
                                                                                               ImageFileType.Ico,
                                                                                               ImageFileType.Psd,
                                                                                               ImageFileType.Webp,
                                                                                               ImageFileType.Jp2,
                                                                                               ImageFileType.Emf,
                                                                                               ImageFileType.Wmf,
                                                                                               ImageFileType.Dcm,
                                                                                               ImageFileType.Dicom,
                                                                                               ImageFileType.Emz,
                                                                                               ImageFileType.Wmz,
                                                                                               ImageFileType.Tga,
                                                                                               ImageFileType.Jfif,
                                                                                               ImageFileType.J2k
                                                                                           });
    
    /// <summary>
    /// Inherited member documentation
    /// </summary>
    protected override void WritePage(ProtectedPresentationLoader source, Stream stream, int pageNumber, CancellationToken cancellationToken = default(CancellationToken))
    {
        var sourceRef = source;
        // pageNumber is 1-based while Slides is indexed from 0, so page 1 maps to Slides[0]; a
        // pageNumber of 0 or one above the slide count falls outside the collection.
        var sld = sourceRef.GetDocument().Slides[pageNumber - 1];
        ImageFormat imageFormat;
        // The size comes from the whole presentation rather than from the chosen slide, so every
        // page is rendered at the same dimensions.
        var size = sourceRef.GetDocument().SlideSize.Size;
        // Each slide dimension goes through UnitConverter.PointsToPixels with 300 as the second
        // argument. The bitmap size therefore depends only on the slide size, not on any value in
        // the convert options.
        var imageSize = new System.Drawing.Size(UnitConverter.PointsToPixels(size.Width, 300), UnitConverter.PointsToPixels(size.Height, 300));
        // The using block disposes the rendered image right after it is saved, so from then on the
        // written stream alone holds the result.
        using (IImage img = sld.GetImage(imageSize))
        {
            // Types in the map are written directly, with Tif and Jpg sharing the Tiff and Jpeg
            // formats. Any other requested type, such as Webp, Emf or Ico, misses the lookup and
            // is written as PNG.
            img.Save(stream, _fileType2ImageFormat.TryGetValue(GetConvertOptions().Format, out imageFormat) ? imageFormat : ImageFormat.Png);
        }
        // This runs only after the using block has ended and the image has been saved, so
        // ConvertImage always receives a stream that already holds the encoded slide together with
        // the same options used for the format lookup.
        ImageConverter.ConvertImage(stream, GetConvertOptions());
    }
}
