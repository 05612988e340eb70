/// <summary>
/// Turns four-byte CMYK pixels into one gray byte each. Each byte is inverted into a 0–1 fraction,
/// the channels are combined into clamped RGB, and the RGB is weighted into luma.
/// </summary>
internal sealed class CmykToGrayConverter : ChannelConverterBase
{
    protected override void ConvertCmykToGray(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int dst, x;

            int rowStart = sourceOffset + cjnl * row;

            dst = row * destinationStride + destinationOffset;

            for (x = 0; x < width; x++)
            {
                // Pixels sit four bytes apart from the row start, and rows sit cjnl bytes apart.
                int src = x * 4 + rowStart;
                // Stored bytes are inverted: 255 gives 0.0 and 0 gives 1.0. With all four bytes at
                // 255, every fraction is 0 and red comes out as 255.
                double cyan = 1.0 - (source[src++] / 255.0);
                double magenta = 1.0 - (source[src++] / 255.0);
                double yellow = 1.0 - (source[src++] / 255.0);
                double black = 1.0 - (source[src++] / 255.0);

                //conversion of CMYK to RGB
                double red = System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * (1 - cyan) * (1.0 - black)));
                double green = System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * (1 - magenta) * (1.0 - black)));
                double blue = System.Math.Max(0.0, System.Math.Min(255.0, 255.0 * (1 - yellow) * (1.0 - black)));

                //conversion of RGB to Grayscale
                destination[dst++] = ((byte)((0.2126 * red) + (0.7152 * green) + (0.0722 * blue)));
            }
        }
    }
}
