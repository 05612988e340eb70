/*
 * Builds a 256-entry table that maps each packed byte to its palette colors, four bytes per sample
 * in blue, green, red, alpha order. Each sample writes four bytes, so the writes stay inside an
 * entry only when drsb × drsd leaves room for four bytes per sample.
 */
#pragma warning disable
internal sealed class ColorLookupBuilder : nuy
{
    protected override byte[][] BuildLookupTable(int[] palette)
    {
        byte[][] table = new byte[256][];
        int entrySize = drsb * drsd;
        for (int value = 0; value < 256; value++)
        {
            table[value] = new byte[entrySize];
            int position = 0;
            for (int sample = 0; sample < drsd; sample++)
            {
                // Samples are taken from the most significant bits first. With aheu of 2 and drse
                // of 3, byte 0b11100100 yields indices 3, 2, 1, 0.
                int index = (value >> (8 - (sample + 1) * aheu)) & drse;
                int color = palette[index];
                byte alpha = (byte)(color >> 24);
                byte red = (byte)(color >> 16);
                byte green = (byte)(color >> 8);
                byte blue = (byte)color;
                table[value][position++] = blue;
                table[value][position++] = green;
                table[value][position++] = red;
                table[value][position++] = alpha;
            }
        }
        return table;
    }
}
#pragma warning restore
