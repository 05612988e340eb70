/*
 * Holds a GDI+ ColorPalette and exposes its flags and entries. GetEntries builds a new
 * DrawingColor array on each call, with one wrapper per palette entry in the same order.
 */
using System.Drawing.Imaging;

internal sealed class PaletteWrapper
{
    private ColorPalette palette;

    internal PaletteWrapper(ColorPalette palette)
    {
        this.palette = palette;
    }

    internal ColorPalette GetPalette()
    {
        return palette;
    }

    public int GetFlags()
    {
        return palette.Flags;
    }

    public DrawingColor[] GetEntries()
    {
        var entries = new DrawingColor[palette.Entries.Length];
        for (int i = 0; i < entries.Length; i++)
        {
            entries[i] = new DrawingColor(palette.Entries[i]);
        }

        return entries;
    }
}
