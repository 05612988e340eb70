/// <summary>
/// Builds a 256-entry table that maps each packed index byte to the RGB bytes of every sample it
/// holds, with each colour looked up in the palette.
/// </summary>
internal sealed class PaletteBuilder : LookupTableBase
{
    protected override byte[][] BuildLookupTable(int[] palette)
    {
        int index, pos;
        byte[][] table = new byte[256][];
        int sample;
        int entrySize = cobp * cobr;

        for (index = 0; index < 256; index++)
        {
            table[index] = new byte[entrySize];
            pos = 0;
            for (sample = 0; sample < cobr; sample++)
            {
                // Samples are read from the high bits down. For example, if cjno were 2 and cobs
                // 3, the byte 0xE4 would give indices 3, 2, 1 and 0.
                int paletteIndex = (index >> (8 - (sample + 1) * cjno)) & cobs;

                int color = palette[paletteIndex];
                byte red = (byte)(color >> 16);
                byte green = (byte)(color >> 8);
                byte blue = (byte)(color);
                table[index][pos++] = red;
                table[index][pos++] = green;
                table[index][pos++] = blue;
            }
        }

        return table;
    }
}
