using System.Collections.Generic;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Maps the public TIFF compression choice onto each engine's own enum. Any value not in a table,
/// for example Lzw, becomes LZW. The options must be ImageConvertOptions, otherwise the cast
/// throws.
/// </summary>
internal static class TiffCompressionMapper
{
    public static void SetTiffCompression(Aspose.Diagram.Saving.ImageSaveOptions saveOptions, ConvertOptions options)
    {
        var compressions = new Dictionary<TiffCompressionMethods, Aspose.Diagram.Saving.TiffCompression>
        {
            { TiffCompressionMethods.None, Aspose.Diagram.Saving.TiffCompression.None },
            { TiffCompressionMethods.Ccitt3, Aspose.Diagram.Saving.TiffCompression.Ccitt3 },
            { TiffCompressionMethods.Ccitt4, Aspose.Diagram.Saving.TiffCompression.Ccitt4 },
            { TiffCompressionMethods.Rle, Aspose.Diagram.Saving.TiffCompression.Rle }
        };
        var compression = ((ImageConvertOptions)options).TiffOptions.Compression;
        saveOptions.TiffCompression = compressions.ContainsKey(compression)
            ? compressions[compression]
            : Aspose.Diagram.Saving.TiffCompression.Lzw;
    }

    public static void SetTiffCompression(PribeVik.Saving.ImageSaveOptions saveOptions, ConvertOptions options)
    {
        var compressions = new Dictionary<TiffCompressionMethods, PribeVik.Saving.TiffCompression>
        {
            { TiffCompressionMethods.None, PribeVik.Saving.TiffCompression.None },
            { TiffCompressionMethods.Ccitt3, PribeVik.Saving.TiffCompression.Ccitt3 },
            { TiffCompressionMethods.Ccitt4, PribeVik.Saving.TiffCompression.Ccitt4 },
            { TiffCompressionMethods.Rle, PribeVik.Saving.TiffCompression.Rle }
        };
        var compression = ((ImageConvertOptions)options).TiffOptions.Compression;
        saveOptions.TiffCompression = compressions.ContainsKey(compression)
            ? compressions[compression]
            : PribeVik.Saving.TiffCompression.Lzw;
    }

    public static void SetTiffCompression(Aspose.Cells.Rendering.ImageOrPrintOptions saveOptions, ConvertOptions options)
    {
        var compressions = new Dictionary<TiffCompressionMethods, Aspose.Cells.Rendering.TiffCompression>
        {
            { TiffCompressionMethods.None, Aspose.Cells.Rendering.TiffCompression.CompressionNone },
            { TiffCompressionMethods.Ccitt3, Aspose.Cells.Rendering.TiffCompression.CompressionCCITT3 },
            { TiffCompressionMethods.Ccitt4, Aspose.Cells.Rendering.TiffCompression.CompressionCCITT4 },
            { TiffCompressionMethods.Rle, Aspose.Cells.Rendering.TiffCompression.CompressionRle }
        };
        var compression = ((ImageConvertOptions)options).TiffOptions.Compression;
        saveOptions.TiffCompression = compressions.ContainsKey(compression)
            ? compressions[compression]
            : Aspose.Cells.Rendering.TiffCompression.CompressionLZW;
    }

    public static void SetTiffCompression(DraneZo.Devices.TiffSettings settings, ConvertOptions options)
    {
        var compressions = new Dictionary<TiffCompressionMethods, DraneZo.Devices.CompressionType>
        {
            { TiffCompressionMethods.None, DraneZo.Devices.CompressionType.None },
            { TiffCompressionMethods.Ccitt3, DraneZo.Devices.CompressionType.CCITT3 },
            { TiffCompressionMethods.Ccitt4, DraneZo.Devices.CompressionType.CCITT4 },
            { TiffCompressionMethods.Rle, DraneZo.Devices.CompressionType.RLE }
        };
        var compression = ((ImageConvertOptions)options).TiffOptions.Compression;
        settings.Compression = compressions.ContainsKey(compression)
            ? compressions[compression]
            : DraneZo.Devices.CompressionType.LZW;
    }
}
