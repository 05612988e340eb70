/*
 * Maps colors to indexes in a palette copied from the list given at construction. Each answer is
 * remembered by ARGB value, so repeated colors skip the search. FillPalette copies the same
 * entries, in order, into a GDI+ ColorPalette.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

[System.Security.SecurityCriticalAttribute]
internal sealed partial class PaletteQuantizer : SafeHandleBase
{
    internal PaletteQuantizer(List<Color> colors) : base(true)
    {
        this.colorCache = new Dictionary<int, byte>();
        this.palette = new Color[colors.Count];
        colors.CopyTo(this.palette);
    }

    [System.Security.SecurityCriticalAttribute]
    protected override byte FindNearestIndex(Color color)
    {
        byte index = 0;
        int argb = color.ToArgb();
        if (this.colorCache.ContainsKey(argb))
        {
            index = this.colorCache[argb];
        }
        else
        {
            // A fully transparent color takes the first palette entry whose alpha is 0, or index 0
            // when there is none.
            if (color.A == 0)
            {
                for (int i = 0; i < this.palette.Length; i++)
                {
                    if (this.palette[i].A == 0)
                    {
                        index = (byte)i;
                        break;
                    }
                }
            }
            else
            {
                int distance;
                int bestDistance = int.MaxValue;
                int r = color.R;
                int g = color.G;
                int b = color.B;
                // Other colors take the entry with the least squared RGB distance, ignoring alpha.
                // Ties keep the lower index, and an exact match stops the scan. For example, with
                // black at 0 and (255, 0, 0) at 1, color (200, 10, 10) scores 40200 against 3225
                // and gets 1.
                for (int j = 0; j < this.palette.Length; j++)
                {
                    Color entry = this.palette[j];
                    int dr = entry.R - r;
                    int dg = entry.G - g;
                    int db = entry.B - b;
                    distance = dr * dr + dg * dg + db * db;
                    if (distance < bestDistance)
                    {
                        index = (byte)j;
                        bestDistance = distance;
                        if (distance == 0)
                        {
                            break;
                        }
                    }
                }
            }

            this.colorCache.Add(argb, index);
        }

        return index;
    }

    [System.Security.SecurityCriticalAttribute]
    protected override ColorPalette FillPalette(ColorPalette target)
    {
        // The target must have at least as many entries as the palette.
        for (int i = 0; i < this.palette.Length; i++)
        {
            target.Entries[i] = this.palette[i];
        }
        return target;
    }
}
