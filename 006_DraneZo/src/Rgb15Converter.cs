/// <summary>
/// Turns two-byte source pixels into 16-bit RGB555, low byte first. Only the first byte of each
/// pair is read, as a gray level, and it fills all three 5-bit fields.
/// </summary>
internal sealed class Rgb15Converter : ChannelConverterBase
{
    protected override void ConvertRgb15(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int dst, x;

            int rowStart = sourceOffset + cjnl * row;

            dst = row * destinationStride + destinationOffset;

            for (x = 0; x < width; x++)
            {
                int src = x * 2 + rowStart;
                byte gray = source[src];
                // Dividing by 255/31 and adding 0.5 rounds 0–255 down to 0–31. Gray 128 gives
                // 15.56 + 0.5, truncated to 16, so the word is 0x4210.
                int rgb555 = (0x1f & (int)((gray / 8.225806451612904) + 0.5)) | ((0x1f & (int)((gray / 8.225806451612904) + 0.5)) << 5) | ((0x1f & (int)((gray / 8.225806451612904) + 0.5)) << 10);
                destination[dst++] = (byte)(rgb555);
                //(r << 10) | (g << 5) | b; no alpha
                destination[dst++] = (byte)((rgb555 & 0xff00) >> 8);
            }
        }
    }
}
