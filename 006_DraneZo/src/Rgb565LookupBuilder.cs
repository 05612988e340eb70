/// <summary>
/// Precomputes, for every possible byte value, the 16-bit pixels of the palette indexes packed into
/// that byte, so a whole source byte converts in one lookup.
/// </summary>
internal sealed class Rgb565LookupBuilder : LookupTableBuilderBase
{
    protected override byte[][] BuildLookupTable(int[] colors)
    {
        byte[][] result = new byte[256][];
        int capacity = this.bytesPerPixel * this.pixelsPerByte;
        for (int i = 0; i < 256; i++)
        {
            result[i] = new byte[capacity];
            int position = 0;
            for (int j = 0; j < this.pixelsPerByte; j++)
            {
                // Indexes are taken from the high bits down; with 4 bits per pixel, byte 0xA3
                // yields 10 and then 3.
                int index = i >> 8 - (j + 1) * this.bitsPerPixel & (int)this.pixelMask;
                int color = colors[index];
                int red = (color & 16711680) >> 16;
                int green = (color & 65280) >> 8;
                int blue = (color & 255);
                // Each 8-bit channel of a 0xRRGGBB color is divided by 255/31 and rounded to 5
                // bits: blue goes in bits 0-4, green in 5-9 and red in 10-14, stored low byte
                // first.
                int packed = (int)(blue / 8.225806451612904 + 0.5) & 31 | ((int)(green / 8.225806451612904 + 0.5) & 31) << 5 | ((int)(red / 8.225806451612904 + 0.5) & 31) << 10;
                result[i][position++] = (byte)packed;
                result[i][position++] = (byte)((packed & 65280) >> 8);
            }
        }
        return result;
    }
}
