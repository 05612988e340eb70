/// <summary>
/// Precomputes, for each byte value 0 to 255, the colour bytes of every packed pixel that byte
/// holds, so a converter can expand a source byte by one table lookup instead of unpacking bits per
/// pixel. Each table holds one blue, green, red, alpha group per pixel, in pixel order.
/// </summary>
internal sealed class ByteTableBuilder : ColorTableBase
{
    protected override byte[][] CreateByteTables(int[] bytePalette)
    {
        int i;
        int j;
        byte[][] tables = new byte[256][];
        // Each table needs room for one entry of BytesPerEntry bytes for each of the PixelsPerByte
        // pixels in the byte.
        int tableSize = BytesPerEntry * PixelsPerByte;
        for (i = 0; i < 256; i++)
        {
            tables[i] = new byte[tableSize];
            j = 0;
            for (int k = 0; k < PixelsPerByte; k++)
            {
                // Precedence makes this (i >> (8 - (k + 1) * BitsPerPixel)) & PixelMask, so pixel
                // 0 is taken from the highest bits. For example, with 2 bits per pixel and k = 0
                // the shift is 6, which keeps the top two bits.
                int index = i >> 8 - (k + 1) * BitsPerPixel & PixelMask;
                // The 32-bit palette entry is split below with alpha in the top byte and blue in
                // the lowest.
                int entry = bytePalette[index];
                byte alpha = (byte)(entry >> 24);
                byte red = (byte)(entry >> 16 & 0xFF);
                byte green = (byte)(entry >> 8 & 0xFF);
                byte blue = (byte)(entry & 0xFF);
                (tables[i])[j++] = blue;
                (tables[i])[j++] = green;
                (tables[i])[j++] = red;
                (tables[i])[j++] = alpha;
            }
        }
        return tables;
    }
}
