/// <summary>
/// Unpacks 16-bit pixels into 8-bit RGB triples, with one method for the 5-5-5 layout and one for
/// 5-6-5. Each method reads two little-endian bytes per pixel, extracts the channel bits, scales
/// them to 0..255 with rounding, and writes red, green and blue in that order.
/// </summary>
internal sealed class Rgb16Converter : PixelUnpackerBase
{
    /// <summary>
    /// These are 255/31 and 255/63. A channel times its scale plus 0.5 maps 0 to 0 and the maximum
    /// to 255; for example 31 gives 255.5, which truncates to 255, and 16 gives 132.1, which
    /// becomes 132.
    /// </summary>
    private const double FiveBitScale = 8.225806451612904;
    private const double SixBitScale = 4.0476190476190474;

    protected override void Expand555(byte[] source, int sourceOffset, int bitsPerPixel, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            // Rows start rowStride bytes apart, so any padding at the end of a source row is
            // skipped; the destination row uses its own stride.
            int rowStart = sourceOffset + rowStride * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            int offset = 0;
            for (int column = 0; column < width; column++)
            {
                // The low byte comes first. The 5-5-5 layout takes bits 10-14, 5-9 and 0-4, and
                // ignores bit 15, so 0x7FFF gives 255 for all three channels.
                int pixel = source[rowStart + offset] | (source[rowStart + offset + 1] << 8);
                byte red = (byte)(FiveBitScale * ((pixel & 0x7C00) >> 10) + 0.5);
                byte green = (byte)(FiveBitScale * ((pixel & 0x03E0) >> 5) + 0.5);
                byte blue = (byte)(FiveBitScale * (pixel & 0x001F) + 0.5);
                destination[destinationIndex++] = red;
                destination[destinationIndex++] = green;
                destination[destinationIndex++] = blue;
                offset += 2;
            }
        }
    }

    protected override void Expand565(byte[] source, int sourceOffset, int bitsPerPixel, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int rowStart = sourceOffset + rowStride * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            int offset = 0;
            for (int column = 0; column < width; column++)
            {
                int pixel = source[rowStart + offset] | (source[rowStart + offset + 1] << 8);
                // Red sits in bits 11-15 and green has six bits, 5-10. So 0xFFFF gives 255, 255,
                // 255, and 0x07E0 gives green 255 with red and blue 0.
                byte red = (byte)(FiveBitScale * ((pixel & 0xF800) >> 11) + 0.5);
                byte green = (byte)(SixBitScale * ((pixel & 0x07E0) >> 5) + 0.5);
                byte blue = (byte)(FiveBitScale * (pixel & 0x001F) + 0.5);
                destination[destinationIndex++] = red;
                destination[destinationIndex++] = green;
                destination[destinationIndex++] = blue;
                offset += 2;
            }
        }
    }
}
