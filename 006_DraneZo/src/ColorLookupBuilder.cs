/// <summary>
/// Precomputes, for every byte value 0 to 255, the RGB bytes of the packed pixels that byte holds.
/// Pixel p is read from the high bits down as (value &gt;&gt; (8 - (p+1)*BitsPerPixel)) &amp;
/// PixelMask, so with 2 bits per pixel, pixel 0 comes from bits 7 and 6. Each palette entry is
/// split as 0xRRGGBB.
/// </summary>
internal sealed class ColorLookupBuilder : ColorTableBase
{
    protected override byte[][] BuildTables(int[] palette)
    {
        byte[][] tables = new byte[256][];
        int rowLength = this.ComponentCount * this.PixelsPerByte;
        for (int value = 0; value < 256; value++)
        {
            tables[value] = new byte[rowLength];
            int offset = 0;
            for (int pixel = 0; pixel < this.PixelsPerByte; pixel++)
            {
                int index = value >> 8 - (pixel + 1) * this.BitsPerPixel & this.PixelMask;
                int color = palette[index];
                byte red = (byte)((color & 16711680) >> 16);
                byte green = (byte)((color & 65280) >> 8);
                byte blue = (byte)(color & 255);
                tables[value][offset++] = red;
                tables[value][offset++] = green;
                tables[value][offset++] = blue;
            }
        }
        return tables;
    }
}
