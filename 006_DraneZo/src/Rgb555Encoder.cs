/// <summary>
/// Converts gray pixels (first byte of each two-byte sample) to 15-bit RGB, little-endian.
/// </summary>
internal sealed class Rgb555Encoder : PixelConverter2
{
    /// <summary>
    /// Equals 255/31, so dividing maps 0..255 back onto 0..31.
    /// </summary>
    private const double ChannelScale = 8.225806451612904;

    protected override void EncodePixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceRow = sourceOffset + SourceStride * row;
            int target = row * destinationStride + destinationOffset;
            for (int x = 0; x < width; x++)
            {
                int position = x * 2 + sourceRow;
                // Only the first byte of each two-byte source sample is read.
                byte gray = source[position];
                // Rounds to nearest: gray 128 gives 128 / 8.2258 + 0.5 = 16.06, so 16; gray 255
                // gives 31. The mask keeps the result in five bits.
                int level = 31 & (int)(gray / ChannelScale + 0.5);
                // The same level goes into all three channels. Example: 16 gives 0x4210, written
                // as 0x10 then 0x42.
                int value = level | level << 5 | level << 10;
                destination[target++] = (byte)value;
                destination[target++] = (byte)((value & 0xFF00) >> 8);
            }
        }
    }
}
