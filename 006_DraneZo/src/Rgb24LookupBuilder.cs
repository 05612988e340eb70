/// <summary>
/// Works like the ARGB table builder but emits three bytes per pixel in blue, green, red order and
/// drops the palette's alpha byte.
/// </summary>
internal sealed class Rgb24LookupBuilder : PaletteBase
{
    protected override byte[][] BuildRgbLookupTables(int[] palette)
    {
        byte[][] tables = new byte[256][];
        int tableLength = bzka * bzkc;
        for (int value = 0; value < 256; value++)
        {
            tables[value] = new byte[tableLength];
            int position = 0;
            for (int pixel = 0; pixel < bzkc; pixel++)
            {
                // The shift is 8 minus (pixel+1) times ewbg, masked with bzkd, so pixel 0 always
                // comes from the top bits of the byte.
                int index = (value >> (8 - (pixel + 1) * ewbg)) & bzkd;
                int color = palette[index];
                byte red = (byte)((color >> 16) & 255);
                byte green = (byte)((color >> 8) & 255);
                byte blue = (byte)(color & 255);
                tables[value][position++] = blue;
                tables[value][position++] = green;
                tables[value][position++] = red;
            }
        }
        return tables;
    }
}
