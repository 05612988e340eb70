/// <summary>
/// Builds a 256-entry table that maps each packed byte of palette indices to PixelsPerByte pixels,
/// written as blue, green, red, with the first pixel taken from the high bits. With 2 bits per
/// pixel and a mask of 3, byte 0xE4 gives indices 3, 2, 1, 0.
/// </summary>
internal sealed class LookupTableBuilder : LookupTableBase {
    protected override byte[][] BuildTable(int[] palette) {
        byte[][] table = new byte[256][];
        int entryLength = OutputBytesPerPixel * PixelsPerByte;
        for (int i = 0; i < 256; i++) {
            table[i] = new byte[entryLength];
            int offset = 0;
            for (int j = 0; j < PixelsPerByte; j++) {
                int index = i >> 8 - (j + 1) * BitsPerPixel & PixelMask;
                int color = palette[index];
                byte red = (byte)(color >> 16);
                byte green = (byte)(color >> 8);
                byte blue = (byte)color;
                table[i][offset++] = blue;
                table[i][offset++] = green;
                table[i][offset++] = red;
            }
        }
        return table;
    }
}
