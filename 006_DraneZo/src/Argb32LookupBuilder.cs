/// <summary>
/// Precomputes, for every possible packed byte, the four colour bytes of each pixel it encodes, so
/// that indexed rows can be expanded by table lookup.
/// </summary>
internal sealed class Argb32LookupBuilder : PaletteBase
{
    protected override byte[][] BuildArgbLookupTables(int[] palette)
    {
        byte[][] tables = new byte[256][];
        int tableLength = bzka * bzkc;
        for (int value = 0; value < 256; value++)
        {
            tables[value] = new byte[tableLength];
            int position = 0;
            for (int pixel = 0; pixel < bzkc; pixel++)
            {
                // Pixels are taken from the high bits down: with 4-bit indices, the byte 0x3A
                // yields palette entries 3 and then 10.
                int index = (value >> (8 - (pixel + 1) * ewbg)) & bzkd;
                int color = palette[index];
                byte alpha = (byte)(color >> 24);
                byte red = (byte)((color >> 16) & 255);
                byte green = (byte)((color >> 8) & 255);
                byte blue = (byte)(color & 255);
                tables[value][position++] = red;
                tables[value][position++] = green;
                tables[value][position++] = blue;
                // Channels go out as red, green, blue, alpha, reordered from the palette's ARGB
                // int.
                tables[value][position++] = alpha;
            }
        }
        return tables;
    }
}
