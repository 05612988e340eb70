/*
 * Builds Aspose.Diagram image save options from generic image convert options. The requested
 * format picks a factory, and unlisted formats fall back to PNG; one resolution and an optional
 * default font are then applied to the resulting options.
 */
using System.Collections.Generic;
using Aspose.Diagram.Saving;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using SaveFileFormat = Aspose.Diagram.SaveFileFormat;

internal sealed class DiagramImageConverter : ImageConverterBase<Aspose.Diagram.Diagram, ImageSaveOptions>
{
    public DiagramImageConverter(LoadOptions loadOptions)
        : base(loadOptions)
    {
    }

    public override ImageSaveOptions CreateOptions(Aspose.Diagram.Diagram _, ConvertOptions opts)
    {
        // The dictionary is rebuilt on each call; Jpeg and Jpg share one factory, as do Tif and
        // Tiff.
        Dictionary<ImageFileType, SaveOptionsFactory> dictionary = new Dictionary<ImageFileType, SaveOptionsFactory>
        {
            { ImageFileType.Bmp, delegate { return new ImageSaveOptions(SaveFileFormat.Bmp); } },
            { ImageFileType.Jpeg, GetJpgOptions },
            { ImageFileType.Jpg, GetJpgOptions },
            { ImageFileType.Tif, GetTifOptions },
            { ImageFileType.Tiff, GetTifOptions },
            { ImageFileType.Gif, delegate { return new ImageSaveOptions(SaveFileFormat.Gif); } }
        };
        Dictionary<ImageFileType, SaveOptionsFactory> dictionary2 = dictionary;
        // opts must be an ImageConvertOptions, or the cast throws InvalidCastException.
        ImageFileType format = ((ImageConvertOptions)opts).Format;

        // Any format not listed, Png included, gets plain PNG options instead of an error.
        ImageSaveOptions result = dictionary2.ContainsKey(format) ? dictionary2[format](opts) : GetPngOptions();

        // The single resolution takes the larger of the two axes, so 300 horizontal and 150
        // vertical give 300.
        result.Resolution = (float)System.Math.Max(((ImageConvertOptions)opts).HorizontalResolution, ((ImageConvertOptions)opts).VerticalResolution);

        // Load options of another type are replaced by a fresh default instance, and the font is
        // copied only when DefaultFont is non-empty.
        DiagramLoadOptions diagramLoadOptions = (LoadOptions is DiagramLoadOptions) ? ((DiagramLoadOptions)LoadOptions) : new DiagramLoadOptions();
        if (!string.IsNullOrEmpty(diagramLoadOptions.DefaultFont))
        {
            result.DefaultFont = diagramLoadOptions.DefaultFont;
        }

        return result;
    }

    private static ImageSaveOptions GetJpgOptions(ConvertOptions options)
    {
        return new ImageSaveOptions(SaveFileFormat.Jpeg)
        {
            JpegQuality = ((ImageConvertOptions)options).JpegOptions.Quality
        };
    }

    private static ImageSaveOptions GetTifOptions(ConvertOptions options)
    {
        ImageSaveOptions imageSaveOptions = new ImageSaveOptions(SaveFileFormat.Tiff);
        TiffCompressionMapper.SetTiffCompression(imageSaveOptions, options);

        return imageSaveOptions;
    }

    private static ImageSaveOptions GetPngOptions()
    {
        return new ImageSaveOptions(SaveFileFormat.Png);
    }

    /// <summary>
    /// GetPngOptions takes no options argument, so it is called directly and is not stored in the
    /// dictionary.
    /// </summary>
    private delegate ImageSaveOptions SaveOptionsFactory(ConvertOptions options);
}
