/*
 * Turns four-byte YCbCr-plus-black pixels into four bytes. The first three are the complement of
 * the usual YCbCr-to-RGB result, clamped to 0–255, and the black byte is copied unchanged.
 */
#pragma warning disable
internal sealed class YccKConverter : ala
{
    protected override void ConvertPixels(byte[] source, int sourceOffset, int length, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceOffset + aher * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            for (int x = 0; x < width; x++)
            {
                byte luma = source[sourceIndex++];
                byte chromaBlue = source[sourceIndex++];
                byte chromaRed = source[sourceIndex++];
                byte black = source[sourceIndex++];
                // The constants fold in the 128 offset of each chroma channel, for example 1.402 ×
                // 128 = 179.456. With luma and both chroma bytes at 128, the first output is 255 −
                // 128 = 127.
                double red = 255d - (luma + chromaRed * 1.402 - 179.456);
                double green = 255d - (luma - 0.34414 * chromaBlue - 0.71414 * chromaRed + 135.45984);
                double blue = 255d - (luma + 1.772 * chromaBlue - 226.816);
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, red));
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, green));
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, blue));
                destination[destinationIndex++] = black;
            }
        }
    }
}
#pragma warning restore
