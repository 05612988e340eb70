/*
 * Builds PSD save options for the image library from the conversion's image options.
 * CreateSaveOptions starts from a default PsdOptions. When the convert options are image options,
 * it copies color mode, compression, channel settings and version from their PSD section. Color
 * mode and compression are mapped through lookup tables, each with a fixed fallback.
 */
using System.Collections.Generic;

using GalnoRas.Conversion.Options.Convert;

using PsdOptions = Aspose.PSD.ImageOptions.PsdOptions;

/// <summary>
/// Psd image renderer.
/// </summary>
internal sealed class PsdOptionsConverter : ImageConverterBase<Aspose.PSD.Image, PsdOptions>
{
    public PsdOptionsConverter(GalnoRas.Conversion.Options.Load.LoadOptions loadOptions) : base(loadOptions)
    {
    }

    public override PsdOptions CreateSaveOptions(Aspose.PSD.Image document, ConvertOptions convertOptions)
    {
        var saveOptions = new PsdOptions();

        var imageConvertOptions = convertOptions as ImageConvertOptions;
        // Any other options type, or null, leaves the library defaults untouched.
        if (imageConvertOptions == null)
        {
            return saveOptions;
        }

        InitializePsdOptions(saveOptions, imageConvertOptions);

        return saveOptions;
    }

    private static void InitializePsdOptions(PsdOptions saveOptions, ImageConvertOptions imageConvertOptions)
    {
        // The PSD section must be non-null, because every line below reads from it.
        var psdOptions = imageConvertOptions.PsdOptions;

        // This table is rebuilt on every call. Its keys are this library's option enum and its
        // values are the image library's color modes.
        var colorModes = new Dictionary<PsdColorModes, Aspose.PSD.FileFormats.Psd.ColorModes>
        {
            { PsdColorModes.Bitmap, Aspose.PSD.FileFormats.Psd.ColorModes.Bitmap },
            { PsdColorModes.Cmyk, Aspose.PSD.FileFormats.Psd.ColorModes.Cmyk },
            { PsdColorModes.Duotone, Aspose.PSD.FileFormats.Psd.ColorModes.Duotone },
            { PsdColorModes.Grayscale, Aspose.PSD.FileFormats.Psd.ColorModes.Grayscale },
            { PsdColorModes.Indexed, Aspose.PSD.FileFormats.Psd.ColorModes.Indexed },
            { PsdColorModes.Lab, Aspose.PSD.FileFormats.Psd.ColorModes.Lab },
            { PsdColorModes.Multichannel, Aspose.PSD.FileFormats.Psd.ColorModes.Multichannel },
            { PsdColorModes.Rgb, Aspose.PSD.FileFormats.Psd.ColorModes.Rgb }
        };

        // A color mode missing from the table, meaning any value outside the eight listed, falls
        // back to Rgb.
        saveOptions.ColorMode = colorModes.ContainsKey(psdOptions.ColorMode)
            ? colorModes[psdOptions.ColorMode]
            : Aspose.PSD.FileFormats.Psd.ColorModes.Rgb;

        var compressionMethods = new Dictionary<PsdCompressionMethods, Aspose.PSD.FileFormats.Psd.CompressionMethod>
        {
            { PsdCompressionMethods.Rle, Aspose.PSD.FileFormats.Psd.CompressionMethod.RLE },
            { PsdCompressionMethods.ZipWithPrediction, Aspose.PSD.FileFormats.Psd.CompressionMethod.ZipWithPrediction },
            { PsdCompressionMethods.ZipWithoutPrediction, Aspose.PSD.FileFormats.Psd.CompressionMethod.ZipWithoutPrediction },
            { PsdCompressionMethods.Raw, Aspose.PSD.FileFormats.Psd.CompressionMethod.Raw }
        };

        // A compression value missing from the table falls back to Raw, which is uncompressed
        // output.
        saveOptions.CompressionMethod = compressionMethods.ContainsKey(psdOptions.Compression)
            ? compressionMethods[psdOptions.Compression]
            : Aspose.PSD.FileFormats.Psd.CompressionMethod.Raw;
        // Channel bit depth, channel count and version are copied as given; no checks are made on
        // them here.
        saveOptions.ChannelBitsCount = psdOptions.ChannelBitsCount;
        saveOptions.ChannelsCount = psdOptions.ChannelsCount;
        saveOptions.Version = psdOptions.Version;
        // The normal PSD layout is written; PSB output has its own options.
        saveOptions.PsdVersion = Aspose.PSD.FileFormats.Psd.PsdVersion.Psd;
    }
}
