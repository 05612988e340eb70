/// <summary>
/// For every possible byte value, precomputes the R, G, B, A bytes of each palette index packed
/// into that byte. Converting then needs one table row per source byte.
/// </summary>
internal sealed class ColorTableBuilder : ColorTableBase {
    protected override byte[][] BuildColorTable(int[] palette) {
        int value, position;
        byte[][] table = new byte[256][];
        int entry;
        int rowLength = BytesPerEntry * EntriesPerByte;
        for (value = 0; value < 256; value++) {
            table[value] = new byte[rowLength];
            position = 0;
            for (entry = 0; entry < EntriesPerByte; entry++) {
                // This parses as (value >> (8 - (entry + 1) * SourceBitsPerPixel)) & IndexMask.
                // With 2 bits per pixel, entry 0 shifts by 6 and reads bits 7..6, and entry 3
                // shifts by 0 and reads bits 1..0.
                int index = value >> 8 - (entry + 1) * SourceBitsPerPixel & IndexMask;
                int color = palette[index];
                // Palette entries are ARGB ints, but each row stores them in R, G, B, A order.
                byte alpha = (byte)(color >> 24);
                byte red = (byte)(color >> 16);
                byte green = (byte)(color >> 8);
                byte blue = (byte)color;
                table[value][position++] = red;
                table[value][position++] = green;
                table[value][position++] = blue;
                table[value][position++] = alpha;
            }
        }
        return table;
    }
}
