/// <summary>
/// Builds a 256-entry lookup table that turns every possible packed byte into the RGB bytes of the
/// PixelsPerByte palette pixels it holds. Pixels are read starting from the most significant bits.
/// </summary>
internal sealed class PaletteTableBuilder : LookupTableBuilder {
    public PaletteTableBuilder() {
    }
    protected override byte[][] BuildPaletteTable(int[] palette) {
        byte[][] table = new byte[256][];
        int entrySize = ComponentCount * PixelsPerByte;
        for (int value = 0; value < 256; value++) {
            table[value] = new byte[entrySize];
            int position = 0;
            for (int pixel = 0; pixel < PixelsPerByte; pixel++) {
                // Example with two bits per pixel and a mask of 3: value 210 gives index 3 for
                // pixel 0 (shift 6) and index 1 for pixel 1 (shift 4, since 13 & 3 is 1).
                int index = value >> 8 - (pixel + 1) * BitsPerPixel & PixelMask;
                int color = palette[index];
                // Palette entries are read as 0xRRGGBB integers; any bits above the low 24 are
                // dropped.
                byte red = (byte)(color >> 16 & 255);
                byte green = (byte)(color >> 8 & 255);
                byte blue = (byte)(color & 255);
                table[value][position++] = red;
                table[value][position++] = green;
                table[value][position++] = blue;
            }
        }
        return table;
    }
}
