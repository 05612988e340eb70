/// <summary>
/// Precomputes, for every byte value from 0 to 255, the R, G, B, A bytes of the PixelsPerByte
/// palette pixels packed into that byte. A packed row can then be expanded by table lookup,
/// reordering each ARGB palette entry into RGBA.
/// </summary>
internal sealed class PaletteTableBuilder : ColorTableBase
{
    protected override byte[][] BuildPaletteTables(int[] palette)
    {
        var array = new byte[256][];
        var entryLength = ComponentCount * PixelsPerByte;
        for(var value = 0; value < 256; value++)
        {
            array[value] = new byte[entryLength];
            var offset = 0;
            for(var pixel = 0; pixel < PixelsPerByte; pixel++)
            {
                // Pixels are taken from the high bits down. With 2 bits per pixel the shifts are
                // 6, 4, 2 and 0, so 0b11100100 yields indices 3, 2, 1, 0.
                var index = (value >> 8 - (pixel + 1) * BitsPerPixel) & IndexMask;
                var color = palette[index];
                var alpha = (byte)(color >> 24);
                var red = (byte)((color >> 16) & byte.MaxValue);
                var green = (byte)((color >> 8) & byte.MaxValue);
                var blue = (byte)(color & byte.MaxValue);
                array[value][offset++] = red;
                array[value][offset++] = green;
                array[value][offset++] = blue;
                array[value][offset++] = alpha;
            }
        }
        return array;
    }
}
