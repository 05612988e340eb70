/// <summary>
/// Precomputes, for every possible byte, the gray bytes of the pixels packed into it. Indices are
/// read from the high bits down, each BitsPerPixel wide and masked; with 2 bits, 0xB4 gives 2, 3, 1
/// and 0. Each palette colour is weighted with BT.709 luma coefficients, truncated, and written
/// three times.
/// </summary>
internal sealed class GrayscaleTableBuilder : PaletteBase
{
    protected override byte[][] BuildGrayscaleLookup(int[] palette) {
        byte[][] table = new byte[256][];
        int entrySize = BytesPerPixel * PixelsPerByte;
        for (int value = 0; value < 256; value++) {
            table[value] = new byte[entrySize];
            int offset = 0;
            for (int pixel = 0; pixel < PixelsPerByte; pixel++) {
                int index = (value >> (8 - (pixel + 1) * BitsPerPixel)) & PixelMask;
                int color = palette[index];
                byte red = (byte)(color >> 16 & 255);
                byte green = (byte)(color >> 8 & 255);
                byte blue = (byte)(color & 255);
                byte gray = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
                table[value][offset++] = gray;
                table[value][offset++] = gray;
                table[value][offset++] = gray;
            }
        }
        return table;
    }
}
