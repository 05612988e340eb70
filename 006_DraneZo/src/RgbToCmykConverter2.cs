/// <summary>
/// Turns three-byte pixels into four-byte C, M, Y, K output. Each channel becomes 1 − byte/255, K
/// is the smallest of the three, and C, M and Y are rescaled by 1 − K so that the darkest channel
/// goes to 0. Example: RGB 255,0,0 gives c 0, m 1, y 1 and k 0, written as 0, 255, 255, 0.
/// </summary>
internal sealed class RgbToCmykConverter2 : PixelConverter2
{
    protected override void akcz(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        ColorProfileState.ecmt();
        double black;
        int sourceIndex;
        for (int row = 0; row < height; row++)
        {
            int destinationIndex = row * destinationStride + destinationOffset;
            sourceIndex = sourceOffset + aylt * row;
            double cyan, magenta, yellow;
            for (int column = 0; column < width; column++)
            {
                cyan = 1d - source[sourceIndex++] / 255d;
                magenta = 1d - source[sourceIndex++] / 255d;
                yellow = 1d - source[sourceIndex++] / 255d;
                black = System.Math.Min(System.Math.Min(System.Math.Min(1d, cyan), magenta), yellow);
                // Near-black pixels skip the division by 1 − K, which would be zero there. With
                // byte inputs only 0,0,0 qualifies, because a channel value of 1 already gives
                // 0.996.
                if (System.Math.Abs(black - 1d) < 0.001)
                {
                    yellow = 0d;
                    magenta = 0d;
                    cyan = 0d;
                }
                else
                {
                    cyan = (cyan - black) / (1d - black);
                    magenta = (magenta - black) / (1d - black);
                    yellow = (yellow - black) / (1d - black);
                }

                // Values are clamped to 0–255 and then truncated by the byte cast, so a channel of
                // 0.5 is written as 127.
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * cyan));
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * magenta));
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * yellow));
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * black));
            }
        }
    }
}
