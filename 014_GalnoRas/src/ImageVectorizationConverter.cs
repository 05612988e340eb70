/*
 * Turns a raster image into SVG when its load options ask for vectorization, and returns an SVG
 * converter in place of the image. Any other document, or an image without vectorization enabled,
 * passes through unchanged. For an accepted raster type, ConvertDocument builds a tracer
 * configuration from the VectorizationOptions and vectorizes the source stream. It then saves the
 * SVG into a resource collector and loads the first saved stream through SvgLoader.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Aspose.Svg;
using Aspose.Svg.ImageVectorization;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using FileTypes = GalnoRas.Conversion.FileTypes;

internal sealed partial class ImageVectorizationConverter : ConversionStep, IDocumentProcessor
{
    private readonly ConverterSettings settings;
    /// <summary>
    /// Jpeg and Jpg, and Tiff and Tif, are separate file types, so both spellings are listed for
    /// the Contains check.
    /// </summary>
    private readonly ImageFileType[] supportedTypes = new ImageFileType[]
    {
        FileTypes.ImageFileType.Bmp,
        FileTypes.ImageFileType.Gif,
        FileTypes.ImageFileType.Jpeg,
        FileTypes.ImageFileType.Jpg,
        FileTypes.ImageFileType.Png,
        FileTypes.ImageFileType.Tiff,
        FileTypes.ImageFileType.Tif
    };

    public ImageVectorizationConverter(ConverterSettings a)
    {
        settings = a;
    }

    public IDocument ConvertDocument(IDocument source, ConvertOptions conversionOptions, CancellationToken token = default(CancellationToken))
    {
        if (!(source is ImageDocumentLoader))
        {
            return source;
        }

        RasterImageLoadOptions b = source.GetLoadOptions() as RasterImageLoadOptions;
        if (b == null || !b.VectorizationOptions.EnableVectorization)
        {
            return source;
        }

        ImageFileType fileType = (ImageFileType)source.GetFileType();
        // Vectorization was requested but this format can't be traced, so the method throws
        // instead of passing the image through; the message lists the accepted formats.
        if (!fileType.IsRaster || !supportedTypes.Contains(fileType))
        {
            throw new NotSupportedException(ResourceStrings.GetString(1061120023) + string.Join(ResourceStrings.GetString(1061109997), supportedTypes.Select(type => GetFormatName(type))));
        }

        VectorizationOptions c = b.VectorizationOptions;
        ImageVectorizerConfiguration d = new ImageVectorizerConfiguration()
        {
            PathBuilder = new BezierPathBuilder()
            {
                TraceSmoother = new ImageTraceSmoother(c.Severity)
            },

            ColorsLimit = c.ColorsLimit,

            LineWidth = c.LineWidth
        };
        Color e = c.BackgroundColor;
        // Copies the color channel by channel, alpha included, into the SVG library's color type.
        d.BackgroundColor = Aspose.Svg.Drawing.Color.FromRgba(e.R, e.G, e.B, e.A);
        d.ImageSizeLimit = c.ImageSizeLimit;
        ImageVectorizerConfiguration f = d;
        ImageVectorizer g = DocumentLoader2.CreateSvgVectorizer();
        g.Configuration = f;
        using (SVGDocument h = g.Vectorize(source.GetSourceStream()))
        using (ResourceCollector2 i = new ResourceCollector2())
        {
            h.Save(i);
            Stream j = i.ResourceStreams[0].Item1;
            // Rewinds the saved SVG stream so that the new request reads it from the start.
            j.Position = 0L;
            PageDescriptionLanguageLoadOptions k = new PageDescriptionLanguageLoadOptions()
            {
                Format = FileTypes.PageDescriptionLanguageFileType.Svg
            };
            ConvertRequestBuilder l = ConvertRequestBuilder.FromStream(j, request => k);
            return SvgLoader.Create(settings).CreateConverter(l);
        }
    }
}
