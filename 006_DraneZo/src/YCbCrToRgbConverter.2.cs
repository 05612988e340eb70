/// <summary>
/// Converts four-byte pixels, read as luma, blue difference, red difference and a fourth byte, into
/// inverted RGB. The usual YCbCr-to-RGB terms are each subtracted from 255 and clamped, and the
/// fourth byte is copied unchanged.
/// </summary>
internal sealed class YCbCrToRgbConverter : PixelConverter2
{
    protected override void akcz(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int destinationIndex = row * destinationStride + destinationOffset;
            int sourceIndex = sourceOffset + aylt * row;
            for (int column = 0; column < width; column++)
            {
                byte luma = source[sourceIndex++];
                byte blueDifference = source[sourceIndex++];
                byte redDifference = source[sourceIndex++];
                byte black = source[sourceIndex++];
                // 179.456, 135.45984 and 226.816 are 128 times 1.402, 0.34414 + 0.71414 and 1.772,
                // which centers both differences on 128. Example: luma 255 with both differences
                // at 128 gives 0 in every channel.
                double red = 255d - (luma + redDifference * 1.402 - 179.456);
                double green = 255d - (luma - 0.34414 * blueDifference - 0.71414 * redDifference + 135.45984);
                double blue = 255d - (luma + 1.772 * blueDifference - 226.816);
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, red));
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, green));
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, blue));
                destination[destinationIndex++] = black;
            }
        }
    }
}
