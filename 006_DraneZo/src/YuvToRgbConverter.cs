/// <summary>
/// Converts 4-byte source pixels into 3-byte output pixels, using fixed-point sums read from
/// lookupTable in slices of 256 entries.
/// </summary>
internal sealed class YuvToRgbConverter : LookupConverterBase
{
    protected override void ConvertBlock(byte[] source, int sourceOffset, int bitsPerPixel, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceOffset + rowStride * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            for (int column = 0; column < width; column++)
            {
                byte first = source[sourceIndex++];
                byte second = source[sourceIndex++];
                byte third = source[sourceIndex++];
                // The fourth source byte is skipped, so each pixel consumes four source bytes and
                // writes three output bytes.
                sourceIndex++;
                // Each output byte adds three table entries, each indexed by one source byte plus
                // a multiple of 256, then shifts right 16 to drop the fraction bits. The cast
                // keeps only the low 8 bits, so the table's sums must land in 0..255 after the
                // shift.
                destination[destinationIndex++] = (byte)((lookupTable[third] + lookupTable[second + 256] + lookupTable[first + 512]) >> 16);
                destination[destinationIndex++] = (byte)((lookupTable[third + 768] + lookupTable[second + 1024] + lookupTable[first + 1280]) >> 16);
                destination[destinationIndex++] = (byte)((lookupTable[third + 1280] + lookupTable[second + 1536] + lookupTable[first + 1792]) >> 16);
            }
        }
    }
}
