using System;
/// <summary>
/// Maps a font-style keyword to a style value. Any keyword other than italic, oblique or normal
/// throws.
/// </summary>
internal static class FormatMapper
{
    public static ColorValue2 MapFormat(CssValue3 value)
    {
        if (value == (CssValue3)ValueCatalog.Palette.Italic)
        {
            return ColorValue2.Italic;
        }
        if (value == (CssValue3)ValueCatalog.Palette.Oblique)
        {
            return ColorValue2.Oblique;
        }
        if (value == (CssValue3)ValueCatalog.Palette.Normal)
        {
            return ColorValue2.Normal;
        }
        throw new ArgumentException(StringDecoder2.GetString(1580291359), StringDecoder2.GetString(1580291361));
    }
}
