/*
 * Builds Aspose.PSD image save options for a target format. The format chooses a fresh options
 * object, with PNG as the fallback. When the convert options are ImageConvertOptions, the image's
 * own resolution and the TIFF or JPEG settings are then applied. Resolution is applied before the
 * JPEG settings because JFIF density values are read from it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Drawing;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;

internal class ImageSaveOptionsBuilder : ImageConverterBase<Aspose.PSD.Image, Aspose.PSD.ImageOptionsBase>
{
    public ImageSaveOptionsBuilder(LoadOptions loadOptions)
        : base(loadOptions)
    {
    }

    /// <summary>
    /// The options are created first and then filled in by ApplyConvertOptions. Without image
    /// convert options, the defaults from GetOptionsForFileType are returned unchanged.
    /// </summary>
    public override Aspose.PSD.ImageOptionsBase CreateImageOptions(Aspose.PSD.Image loadedDocument, ConvertOptions convertOptions)
    {
        var saveOptions = GetOptionsForFileType(convertOptions.Format);
        ApplyConvertOptions(saveOptions, loadedDocument, convertOptions);
        return saveOptions;
    }

    /// <summary>
    /// Each entry is a factory, so every call returns a new options object. JPEG, JPG and JFIF all
    /// map to JpegOptions, and JFIF is told apart later by the requested format.
    /// </summary>
    protected static Aspose.PSD.ImageOptionsBase GetOptionsForFileType(FileType fileType)
    {
        var saveOptionsTypeMap = new Dictionary<FileType, Func<Aspose.PSD.ImageOptionsBase>>
        {
            { ImageFileType.Bmp, () => new Aspose.PSD.ImageOptions.BmpOptions() },
            { ImageFileType.Jpeg, () => new Aspose.PSD.ImageOptions.JpegOptions() },
            { ImageFileType.Jpg, () => new Aspose.PSD.ImageOptions.JpegOptions() },
            { ImageFileType.Jfif, () => new Aspose.PSD.ImageOptions.JpegOptions() },
            { ImageFileType.Jp2, () => new Aspose.PSD.ImageOptions.Jpeg2000Options() },
            { ImageFileType.J2k, () => new Aspose.PSD.ImageOptions.Jpeg2000Options() },
            { ImageFileType.Tif, () => new Aspose.PSD.ImageOptions.TiffOptions(Aspose.PSD.FileFormats.Tiff.Enums.TiffExpectedFormat.TiffJpegRgb) },
            { ImageFileType.Tiff, () => new Aspose.PSD.ImageOptions.TiffOptions(Aspose.PSD.FileFormats.Tiff.Enums.TiffExpectedFormat.TiffJpegRgb) },
            { ImageFileType.Gif, () => new Aspose.PSD.ImageOptions.GifOptions() },
            { ImageFileType.Psd, () => new Aspose.PSD.ImageOptions.PsdOptions() },
            { ImageFileType.Psb, () => new Aspose.PSD.ImageOptions.PsbOptions() },
            { PdfFileType.Pdf, () => new Aspose.PSD.ImageOptions.PdfOptions() }
        };
        // A format absent from the map, PNG included, falls back to truecolor-with-alpha PNG
        // options.
        return !saveOptionsTypeMap.ContainsKey(fileType)
            ? new Aspose.PSD.ImageOptions.PngOptions { ColorType = Aspose.PSD.FileFormats.Png.PngColorType.TruecolorWithAlpha }
            : saveOptionsTypeMap[fileType].Invoke();
    }

    protected static void ApplyConvertOptions(Aspose.PSD.ImageOptionsBase saveOptions, Aspose.PSD.Image loadedDocument, ConvertOptions convertOptions)
    {
        // `is var` always matches, so this returns only when convertOptions is null or not
        // ImageConvertOptions.
        if (!(convertOptions as ImageConvertOptions is var ioo) || ioo == null) return;
        double hRes = 0, vRes = 0;
        // Only raster images supply a resolution. For other images both values stay 0 and the
        // resolution is not set.
        if (loadedDocument is Aspose.PSD.RasterImage rasterImage)
        {
            hRes = rasterImage.HorizontalResolution;
            vRes = rasterImage.VerticalResolution;
        }

        if (saveOptions is Aspose.PSD.ImageOptions.TiffOptions tiffOptions)
            SetTiffOptions(saveOptions, ioo);
        // Both values must be positive. An image reporting 300 by 0, for example, keeps the
        // options' default resolution.
        if (hRes > 0 && vRes > 0) saveOptions.ResolutionSettings = new Aspose.PSD.ResolutionSetting(hRes, vRes);
        // This runs after the resolution step because SetJpegOptions copies ResolutionSettings
        // into the JFIF density fields.
        if (saveOptions is Aspose.PSD.ImageOptions.JpegOptions jpegOptions)
            SetJpegOptions(jpegOptions, ioo);
    }

    private static void SetJpegOptions(Aspose.PSD.ImageOptions.JpegOptions saveOptions, ImageConvertOptions options)
    {
        var mapColorMode = new Dictionary<JpgColorModes, Aspose.PSD.FileFormats.Jpeg.JpegCompressionColorMode>
        {
            { JpgColorModes.Cmyk, Aspose.PSD.FileFormats.Jpeg.JpegCompressionColorMode.Cmyk },
            { JpgColorModes.Grayscale, Aspose.PSD.FileFormats.Jpeg.JpegCompressionColorMode.Grayscale },
            { JpgColorModes.Rgb, Aspose.PSD.FileFormats.Jpeg.JpegCompressionColorMode.Rgb },
            { JpgColorModes.Ycck, Aspose.PSD.FileFormats.Jpeg.JpegCompressionColorMode.Ycck },
            { JpgColorModes.YCbCr, Aspose.PSD.FileFormats.Jpeg.JpegCompressionColorMode.YCbCr }
        };
        var mapCompressionMode = new Dictionary<JpgCompressionMethods, Aspose.PSD.FileFormats.Jpeg.JpegCompressionMode>
        {
            { JpgCompressionMethods.Baseline, Aspose.PSD.FileFormats.Jpeg.JpegCompressionMode.Baseline },
            { JpgCompressionMethods.JpegLs, Aspose.PSD.FileFormats.Jpeg.JpegCompressionMode.JpegLs },
            { JpgCompressionMethods.Progressive, Aspose.PSD.FileFormats.Jpeg.JpegCompressionMode.Progressive },
            { JpgCompressionMethods.Lossless, Aspose.PSD.FileFormats.Jpeg.JpegCompressionMode.Lossless }
        };
        // The requested format, not the options type, decides JFIF, since JPEG, JPG and JFIF share
        // JpegOptions.
        if (options.Format == ImageFileType.Jfif)
        {
            saveOptions.Jfif = new Aspose.PSD.FileFormats.Jpeg.JFIFData();
            saveOptions.Jfif.DensityUnits = Aspose.PSD.FileFormats.Jpeg.JfifDensityUnits.PixelsPerInch;
            // The cast truncates fractional resolutions, so 299.7 dpi becomes a density of 299.
            saveOptions.Jfif.XDensity = (short)saveOptions.ResolutionSettings.HorizontalResolution;
            saveOptions.Jfif.YDensity = (short)saveOptions.ResolutionSettings.VerticalResolution;
        }
        saveOptions.Quality = options.JpegOptions.Quality;
        // A color mode not in the map falls back to YCbCr, and on the next line an unmapped
        // compression falls back to Baseline.
        saveOptions.ColorType = mapColorMode.ContainsKey(options.JpegOptions.ColorMode) ? mapColorMode[options.JpegOptions.ColorMode] : Aspose.PSD.FileFormats.Jpeg.JpegCompressionColorMode.YCbCr;
        saveOptions.CompressionType = mapCompressionMode.ContainsKey(options.JpegOptions.Compression) ? mapCompressionMode[options.JpegOptions.Compression] : Aspose.PSD.FileFormats.Jpeg.JpegCompressionMode.Baseline;
    }

    private static void SetTiffOptions(Aspose.PSD.ImageOptionsBase saveOptions, ImageConvertOptions options)
    {
        var mapCompression = new Dictionary<TiffCompressionMethods, Aspose.PSD.FileFormats.Tiff.Enums.TiffCompressions>
        {
            { TiffCompressionMethods.Ccitt3, Aspose.PSD.FileFormats.Tiff.Enums.TiffCompressions.CcittFax3 },
            { TiffCompressionMethods.Ccitt4, Aspose.PSD.FileFormats.Tiff.Enums.TiffCompressions.CcittFax4 },
            { TiffCompressionMethods.Lzw, Aspose.PSD.FileFormats.Tiff.Enums.TiffCompressions.Lzw },
            { TiffCompressionMethods.Rle, Aspose.PSD.FileFormats.Tiff.Enums.TiffCompressions.Packbits },
            { TiffCompressionMethods.None, Aspose.PSD.FileFormats.Tiff.Enums.TiffCompressions.None }
        };
        // An unmapped compression method defaults to LZW. The map sends RLE to PackBits.
        var compressionMethod = mapCompression.ContainsKey(options.TiffOptions.Compression) ? mapCompression[options.TiffOptions.Compression] : Aspose.PSD.FileFormats.Tiff.Enums.TiffCompressions.Lzw;
        // The type is checked again here because the caller passes the base options type.
        if (saveOptions is Aspose.PSD.ImageOptions.TiffOptions tiffOptions)
        {
            tiffOptions.Compression = compressionMethod;
            tiffOptions.Photometric = Aspose.PSD.FileFormats.Tiff.Enums.TiffPhotometrics.Rgb;
            // CCITT fax compression is bilevel, so it gets one bit per sample and MinIsBlack in
            // place of the RGB photometric set above.
            if (tiffOptions.Compression == Aspose.PSD.FileFormats.Tiff.Enums.TiffCompressions.CcittFax3 || tiffOptions.Compression == Aspose.PSD.FileFormats.Tiff.Enums.TiffCompressions.CcittFax4)
            {
                tiffOptions.BitsPerSample = new ushort[] { 1 };
                tiffOptions.Photometric = Aspose.PSD.FileFormats.Tiff.Enums.TiffPhotometrics.MinIsBlack;
            }
            else
            {
                // Every other compression gets four 8-bit samples per pixel.
                tiffOptions.BitsPerSample = new ushort[] { 8, 8, 8, 8 };
            }
        }
    }
}
