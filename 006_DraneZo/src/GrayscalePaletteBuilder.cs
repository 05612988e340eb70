internal sealed class GrayscalePaletteBuilder : ColorTableBase
{
    /// <summary>This method fills paletteArray with gray values</summary>
    /// <param name="paletteArgb">palette with ARGB values</param>
    /// <returns>palette with gray scale values</returns>
    protected override byte[][] BuildLookupTable(int[] paletteArgb)
    {
        // 256 is each value of byte, respectively 1 byte.
        byte[][] table = new byte[256][];
        // Each of the 256 byte values expands to several pixels per byte, with three gray bytes
        // for each pixel.
        int entryLength = bygu * bygw;
        for (int i = 0; i < 256; i++)
        {
            table[i] = new byte[entryLength];
            int bufferIndex = 0;
            for (int index = 0; index < bygw; index++)
            {
                byte gray;
                // Shifting content (x bits per pixel to right) then using the mask
                int paletteIndex = (i >> 8 - (index + 1) * exzg) & bygx;
                int c = paletteArgb[paletteIndex];
                // Finding Red, Blue and Green values
                byte r = (byte)((c >> 16) & 0xFF);
                byte g = (byte)((c >> 8) & 0xFF);
                byte b = (byte)((c >> 0) & 0xFF);

                // Rec. 709 luma weights; the total is at most 255, so the cast cannot overflow.
                gray = (byte)((0.2126 * r) + (0.7152 * g) + (0.0722 * b));
                table[i][bufferIndex++] = gray;
                table[i][bufferIndex++] = gray;
                table[i][bufferIndex++] = gray;
            }
        }
        return table;
    }
}
