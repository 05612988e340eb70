/*
 * Describes the color-space entries an image dictionary can name, each with a name, an alternate
 * name and a component count. Five shared instances exist, and the private constructor prevents
 * more, so callers can compare them by reference. FromColorSpace maps a raster color kind to one
 * of them; ImageStreamEncoder uses the component count for its LZW options and the name in its
 * dictionary.
 */
using System;

internal sealed class PdfFilter
{
    private readonly string name;
    private readonly string alternateName;
    /// <summary>
    /// Gray and indexed count 1, RGB 3, CMYK 4 and none 0.
    /// </summary>
    private readonly int componentCount;

    private PdfFilter(string filter, string predictor, int predictorColors)
    {
        name = filter;
        alternateName = predictor;
        componentCount = predictorColors;
    }

    private static readonly PdfFilter gray = new PdfFilter(StringTable5.Lookup(-844685079), StringTable5.Lookup(-844882027), 1);
    private static readonly PdfFilter rgb = new PdfFilter(StringTable5.Lookup(-844685064), StringTable5.Lookup(-845087109), 3);
    private static readonly PdfFilter cmyk = new PdfFilter(StringTable5.Lookup(-844685094), StringTable5.Lookup(-845087231), 4);
    private static readonly PdfFilter indexed = new PdfFilter(StringTable5.Lookup(-845087210), StringTable5.Lookup(-844737606), 1);
    private static readonly PdfFilter none = new PdfFilter(StringTable5.Lookup(-845087208), string.Empty, 0);

    internal static PdfFilter FromColorSpace(ColorSpaceKind imageType)
    {
        // BlackAndWhite maps to the RGB instance and ARGB to the gray instance. Only these three
        // kinds are handled; any other kind throws, so CMYK and none are never returned from here.
        switch (imageType)
        {
            case ColorSpaceKind.BlackAndWhite: return GetRgb();
            case ColorSpaceKind.Indexed: return GetIndexed();
            case ColorSpaceKind.ARGB: return GetGray();
        }

        throw new InvalidOperationException(StringTable5.Lookup(-845087190));
    }

    internal static PdfFilter GetGray()
    {
        return gray;
    }

    internal static PdfFilter GetRgb()
    {
        return rgb;
    }

    internal static PdfFilter GetCmyk()
    {
        return cmyk;
    }

    internal static PdfFilter GetIndexed()
    {
        return indexed;
    }

    internal static PdfFilter GetNone()
    {
        return none;
    }

    internal string GetName()
    {
        return name;
    }

    internal string GetAlternateName()
    {
        return alternateName;
    }

    internal int GetComponentCount()
    {
        return componentCount;
    }
}
