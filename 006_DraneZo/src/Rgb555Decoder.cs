/// <summary>
/// Converts 15-bit RGB pixels (5 bits per channel, little-endian) to 24-bit BGR.
/// </summary>
internal sealed class Rgb555Decoder : PixelConverter2
{
    /// <summary>
    /// Equals 255/31, mapping the 5-bit range 0..31 onto 0..255.
    /// </summary>
    private const double ChannelScale = 8.225806451612904;

    protected override void DecodePixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceRow = sourceOffset + SourceStride * row;
            int target = row * destinationStride + destinationOffset;
            for (int x = 0; x < width; x++)
            {
                int position = x * 2;
                // Little-endian: the low byte comes first; bit 15 is ignored by the masks below.
                int value = source[sourceRow + position] | source[sourceRow + position + 1] << 8;
                // Adding 0.5 rounds to nearest. Example: bytes 0x10, 0x42 give 0x4210, each
                // channel is 16, and 16 × 8.2258 + 0.5 = 132.1 becomes 132; 31 gives 255.
                byte red = (byte)(ChannelScale * ((value & 0x7C00) >> 10) + 0.5);
                byte green = (byte)(ChannelScale * ((value & 0x03E0) >> 5) + 0.5);
                byte blue = (byte)(ChannelScale * (value & 0x001F) + 0.5);
                // Output is three bytes per pixel in blue, green, red order.
                destination[target++] = blue;
                destination[target++] = green;
                destination[target++] = red;
            }
        }
    }
}
