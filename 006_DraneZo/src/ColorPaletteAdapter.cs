/*
 * Wraps a System.Drawing ColorPalette, returns it unchanged or its flags, and converts each
 * palette entry into a ColorValue in a new array on every GetEntries call.
 */
using System;
using System.Drawing.Imaging;

internal sealed class ColorPaletteAdapter
{
    private ColorPalette palette;
    internal ColorPaletteAdapter(ColorPalette palette) => this.palette = palette;
    internal ColorPalette GetPalette() => palette;
    public int GetFlags() => palette.Flags;
    public ColorValue[] GetEntries()
    {
        var result = new ColorValue[palette.Entries.Length];
        for (var i = 0; i < result.Length; i += 1)
            result[i] = new ColorValue(palette.Entries[i]);
        return result;
    }
}
