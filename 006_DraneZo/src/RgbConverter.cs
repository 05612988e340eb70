/// <summary>
/// Copies pixels from 4-byte source groups to 3-byte destination groups, keeping the first three
/// bytes of each pixel and dropping the fourth.
/// </summary>
internal sealed class RgbConverter : PixelConverter2
{
    protected override void CopyPixels(byte[] source, int sourceOffset, int bitOffset,
        int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int i = 0; i < height; i++)
        {
            // Source rows advance by aylt and destination rows by destinationStride.
            int rowStart = sourceOffset + aylt * i;
            int target = i * destinationStride + destinationOffset;
            for (int j = 0; j < width; j++)
            {
                // Source pixels are 4 bytes apart, so for width 2 the loop reads rowStart+0..2 and
                // then rowStart+4..6.
                int index = j * 4 + rowStart;
                byte first = source[index++];
                byte second = source[index++];
                byte third = source[index];
                destination[target++] = first;
                destination[target++] = second;
                destination[target++] = third;
            }
        }
    }
}
