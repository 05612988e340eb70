/*
 * Expands one four-byte float per pixel into four bytes: the float, cast to a byte, fills the
 * first three bytes and the fourth is set to 255.
 */
#pragma warning disable
internal sealed class FloatToGrayConverter : ala
{
    protected override void ConvertPixels(byte[] source, int sourceOffset, int length, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceOffset + aher * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            for (int x = 0; x < width; x++)
            {
                // The cast drops the fraction, so 127.9f becomes 127; the source then advances
                // four bytes per pixel.
                byte gray = (byte)System.BitConverter.ToSingle(source, sourceIndex);
                destination[destinationIndex++] = gray;
                destination[destinationIndex++] = gray;
                destination[destinationIndex++] = gray;
                destination[destinationIndex++] = 255;
                sourceIndex += 4;
            }
        }
    }
}
#pragma warning restore
