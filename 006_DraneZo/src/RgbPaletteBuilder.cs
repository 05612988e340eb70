/// <exclude/>
internal sealed class RgbPaletteBuilder : LookupBuilderBase
{
    /// <exclude/>
    protected override byte[][] BuildPalette(int[] palette)
    {
        // For each of the 256 byte values, gghp palette indices are taken from the highest bits
        // down, and each color becomes a 15-bit value stored low byte first.
        int value;
        byte[][] buffer = new byte[256][];
        int position, pixel;
        int entrySize = this.gghn * this.gghp;
        for (value = 0; value < 256; value++)
        {
            buffer[value] = new byte[entrySize];
            position = 0;
            for (pixel = 0; pixel < this.gghp; pixel++)
            {
                int paletteIndex = (value >> (8 - ((pixel + 1) * this.aylw))) & this.gghq;
                int color = palette[paletteIndex];
                int red = (color >> 0x10) & 0xff;
                int green = (color >> 8) & 0xff;
                int blue = color & 0xff;
                // Each 8-bit channel is divided by 255/31 and rounded to 0..31, so 255 gives 31.5,
                // truncated to 31; blue fills bits 0–4, green 5–9 and red 10–14.
                int packed = (0x1f & ((int)((((double)blue) / 8.2258064516129037) + 0.5))) | ((0x1f & ((int)((((double)green) / 8.2258064516129037) + 0.5))) << 5) | ((0x1f & ((int)((((double)red) / 8.2258064516129037) + 0.5))) << 10);
                buffer[value][position++] = (byte)packed;
                buffer[value][position++] = (byte)((packed & 0xff00) >> 8);
            }
        }
        return buffer;
    }
}
