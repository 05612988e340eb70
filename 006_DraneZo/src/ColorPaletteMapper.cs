/*
 * Maps colors to indexes in a fixed palette that is copied when the mapper is built, and caches
 * the index chosen for each ARGB value so a repeated color skips the search. A fully transparent
 * color goes to the first palette entry with zero alpha. Any other color goes to the entry with
 * the smallest squared RGB distance. ApplyTo writes the palette colors into a GDI+ ColorPalette.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security;

[SecurityCritical]
internal sealed class ColorPaletteMapper : PaletteMapperBase
{
    private Dictionary<int, byte> cache;
    protected Color[] palette;

    internal ColorPaletteMapper(List<Color> a)
        : base(true)
    {
        cache = new Dictionary<int, byte>();
        palette = new Color[a.Count];
        // Copies the list into a private array, so adding to or removing from the caller's list
        // later does not change the palette.
        a.CopyTo(palette);
    }

    [SecurityCritical]
    protected override byte FindNearestIndex(Color color)
    {
        byte b = 0;
        int i, c;
        int argb = color.ToArgb();
        // The cache key is the full ARGB value, so colors that differ only in alpha are looked up
        // and cached separately.
        if (cache.ContainsKey(argb))
        {
            b = cache[argb];
        }
        else
        {
            if (color.A == 0)
            {
                // If no palette entry has zero alpha, b stays 0 and index 0 is cached for this
                // color.
                for (i = 0; i < palette.Length; ++i)
                {
                    if (palette[i].A == 0)
                    {
                        b = (byte) i;
                        break;
                    }
                }
            }
            else
            {
                int d, lowestDistance = int.MaxValue;
                int r, g, dB;
                int R = color.R;
                int G = color.G;
                int B = color.B;

                for (c = 0; c < palette.Length; c++)
                {
                    Color curr = palette[c];
                    r = curr.R - R;
                    g = curr.G - G;
                    dB = curr.B - B;
                    // Alpha is ignored in the distance. Example: color (10,20,30) against entry
                    // (12,18,30) gives 4+4+0 = 8. Because the test is strict, a tie keeps the
                    // earlier index.
                    d = r * r + g * g + dB * dB;

                    if (d < lowestDistance)
                    {
                        b = (byte) c;
                        lowestDistance = d;
                        // A distance of zero cannot be beaten, so the search stops at the first
                        // exact RGB match.
                        if (d == 0)
                        {
                            break;
                        }
                    }
                }
            }

            cache.Add(argb, b);
        }

        return b;
    }

    [SecurityCritical]
    protected override ColorPalette ApplyTo(ColorPalette a)
    {
        // Sets entry i to palette color i; a.Entries must hold at least palette.Length items or
        // indexing goes out of range.
        for (var i = 0; i < palette.Length; i++)
        {
            ref Color entry = ref a.Entries[i];
            entry = palette[i];
        }

        return a;
    }
}
