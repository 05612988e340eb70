/*
 * Maps six decoded names to the matching system fonts and returns each font's family name and size
 * in points.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class SystemFontCatalog : IFontLookup2
{
    /// <summary>
    /// Each font is read only on its first lookup, and Lazy then keeps it for later calls.
    /// </summary>
    private readonly Dictionary<string, Lazy<Font>> fonts = new Dictionary<string, Lazy<Font>>
    {
        {
            StringDecoder2.GetString(1580446265),
            new Lazy<Font>(() => SystemFonts.CaptionFont)
        },
        {
            StringDecoder2.GetString(1580411997),
            new Lazy<Font>(() => SystemFonts.IconTitleFont)
        },
        {
            StringDecoder2.GetString(1580411990),
            new Lazy<Font>(() => SystemFonts.MenuFont)
        },
        {
            StringDecoder2.GetString(1580412011),
            new Lazy<Font>(() => SystemFonts.MessageBoxFont)
        },
        {
            StringDecoder2.GetString(1580412021),
            new Lazy<Font>(() => SystemFonts.SmallCaptionFont)
        },
        {
            StringDecoder2.GetString(1580411905),
            new Lazy<Font>(() => SystemFonts.StatusFont)
        }
    };

    public FontDescriptor5 FindFont(string name)
    {
        // The indexer throws KeyNotFoundException when the name is not one of the six keys; no
        // fallback font is given.
        Font value = fonts[name].Value;
        // The size is taken in points, whatever unit the font was created with.
        return new FontDescriptor5(value.FontFamily.Name, value.SizeInPoints);
    }
}
