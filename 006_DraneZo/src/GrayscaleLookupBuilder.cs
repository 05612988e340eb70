/// <summary>
/// Builds a 256-entry table that turns one packed source byte into gghp gray pixels of three equal
/// bytes each. Each bit field selects a palette color, and the gray level is a weighted sum of that
/// color's red, green and blue bytes.
/// </summary>
internal sealed class GrayscaleLookupBuilder : LookupBuilderBase
{
    protected override byte[][] awgu(int[] palette)
    {
        int value, position;
        byte[][] table = new byte[256][];
        int pixel;
        byte gray;
        int entryLength = gghn * gghp;
        for (value = 0; value < 256; value++)
        {
            table[value] = new byte[entryLength];
            position = 0;
            for (pixel = 0; pixel < gghp; pixel++)
            {
                // Fields are read from the high bits down: pixel p takes the aylw bits that end
                // (p+1)·aylw below bit 8, masked with gghq. For example, with aylw 4, pixel 0 is
                // value >> 4.
                int paletteIndex = (value >> 8 - (pixel + 1) * aylw) & gghq;
                int color = palette[paletteIndex];
                byte red = (byte)(color >> 16);
                byte green = (byte)(color >> 8);
                byte blue = (byte)color;
                // The three weights add up to 1, so a color with equal red, green and blue keeps
                // about the same level, apart from truncation by the byte cast.
                gray = (byte)(0.2126 * red + 0.7152 * green + 0.0722 * blue);
                table[value][position++] = gray;
                table[value][position++] = gray;
                table[value][position++] = gray;
            }
        }

        return table;
    }
}
