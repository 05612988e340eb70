/// <summary>
/// Converts rows of four-byte source pixels into three-byte target pixels, dropping each pixel's
/// fourth byte. Each output byte is a fixed-point sum of three entries from LookupTable, one looked
/// up by each of the first three source bytes.
/// </summary>
internal sealed class AlphaBlendConverter : ColorConverterBase
{
    protected override void ConvertRows(byte[] source, int sourceOffset, int sourceCount, int width, int height, byte[] target, int targetOffset, int targetStride)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceOffset + SourceStride * row;
            int targetIndex = row * targetStride + targetOffset;
            for (int x = 0; x < width; x++)
            {
                byte first = source[sourceIndex++];
                byte second = source[sourceIndex++];
                byte third = source[sourceIndex++];
                // Skips the fourth byte of the source pixel, which no output byte uses.
                sourceIndex++;
                // Addition binds tighter than >>, so the three table entries are summed first and
                // the total is shifted right by 16, keeping its integer part; each input byte
                // indexes its own 256-entry block of the table.
                target[targetIndex++] = (byte)(LookupTable[third] + LookupTable[second + 256] + LookupTable[first + 512] >> 16);
                target[targetIndex++] = (byte)(LookupTable[third + 768] + LookupTable[second + 1024] + LookupTable[first + 1280] >> 16);
                target[targetIndex++] = (byte)(LookupTable[third + 1280] + LookupTable[second + 1536] + LookupTable[first + 1792] >> 16);
            }
        }
    }
}
