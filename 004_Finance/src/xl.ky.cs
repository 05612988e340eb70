/*
 * Maps a 1-based external colour index onto a wrapped ColorPalette, shifting each index by seven.
 */
using System.Drawing;

internal sealed class PaletteColorProvider : IColorPalette
{
    private ColorPalette palette;

    internal PaletteColorProvider(ColorPalette palette)
    {
        this.palette = palette;
    }

    public Color GetColor(int index)
    {
        // Only 1 to 56 are accepted: for example, index 1 reads palette entry 8 and index 56 reads
        // entry 63. Index 0, negative values and 57 or more all give Color.Empty.
        if (index > 0 && index < 57)
        {
            return this.palette.GetColor(index + 7);
        }

        return Color.Empty;
    }
}
