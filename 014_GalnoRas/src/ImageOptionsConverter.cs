/*
 * Builds image save options for a target format and fills them from the source image, the load
 * options and the convert options. A table maps each format to a factory for its options type.
 * Formats missing from the table get PNG options with truecolor and alpha.
 */
using System;
using System.Collections.Generic;
using ZenviNor.ImageOptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Load;
using Image = ZenviNor.Image;

internal sealed class ImageOptionsConverter : ImageConverterBase<Image, ImageOptionsBase>
{
    public ImageOptionsConverter(LoadOptions loadOptions) :
        base(loadOptions)
    {
    }

    public override ImageOptionsBase CreateOptions(Image versionedFile, GalnoRas.Conversion.Options.Convert.ConvertOptions options)
    {
        // The options type depends only on the target format. The helper then copies the data it
        // needs from the file and both option sets into it.
        ImageOptionsBase imageOptions = VersionedFileOptions(options.Format);
        CadRasterizationHelper.ExtractFileBinaryData(imageOptions, versionedFile, LoadOptions, options);
        return imageOptions;
    }

    private static ImageOptionsBase VersionedFileOptions(FileType file)
    {
        // The values are factories, so only the options object for the chosen format is created.
        // The table is rebuilt on every call.
        Dictionary<FileType, Func<ImageOptionsBase>> im = new Dictionary<FileType, Func<ImageOptionsBase>>
         {
            [ImageFileType.Bmp] = () => new BmpOptions(),
            [ImageFileType.Jpeg] = () => new JpegOptions(),
            [ImageFileType.Jpg] = () => new JpegOptions(),
            [ImageFileType.Jp2] = () => new Jpeg2000Options(),
            [ImageFileType.J2k] = () => new Jpeg2000Options(),
            [ImageFileType.Tif] = () => new TiffOptions(ZenviNor.FileFormats.Tiff.Enums.TiffExpectedFormat.Default),
            [ImageFileType.Tiff] = () => new TiffOptions(ZenviNor.FileFormats.Tiff.Enums.TiffExpectedFormat.Default),
            [ImageFileType.Gif] = () => new GifOptions(),
            [ImageFileType.Psd] = () => new PsdOptions(),
            [ImageFileType.Emf] = () => new EmfOptions(),
            [ImageFileType.Wmf] = () => new WmfOptions(),
            [ImageFileType.Dcm] = () => new DicomOptions(),
            [ImageFileType.Dicom] = () => new DicomOptions(),
            [ImageFileType.Emz] = () => new EmzOptions(),
            [ImageFileType.Wmz] = () => new WmzOptions(),
            [ImageFileType.Webp] = () => new WebPOptions()
        };

        // Any format not listed, Png included, takes this fallback. A Png target therefore gets
        // TruecolorWithAlpha options.
        if (!im.ContainsKey(file))
            return new PngOptions { ColorType = ZenviNor.FileFormats.Png.PngColorType.TruecolorWithAlpha };

        return im[file]();
    }
}
