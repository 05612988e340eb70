/// <summary>
/// Converts rows of four-channel pixels to four-byte output by scaling each of the first three
/// source bytes by the fourth. With c and k taken as 1 − byte/255, red is 255·(1−c)·(1−k), which
/// works out to s0·s3/255. Each pixel advances ColorProfileState.ecmt() bytes. When that value is
/// 5, the fifth byte is copied as alpha; otherwise alpha is 255.
/// </summary>
internal sealed class CmykToRgbConverter2 : PixelConverter2
{
    private static double Clamp(double value, double min, double max)
    {
        if (value < min)
        {
            return min;
        }

        if (value > max)
        {
            return max;
        }

        return value;
    }

    protected override void akcz(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int sourceIndex, destinationIndex, row, column;
        double black;
        bool hasAlpha = ColorProfileState.ecmt() == 5;
        for (row = 0; row < height; row++)
        {
            // Source rows start aylt bytes apart, and destination rows start destinationStride
            // bytes apart.
            int rowStart = sourceOffset + aylt * row;
            destinationIndex = row * destinationStride + destinationOffset;
            for (column = 0; column < width; column++)
            {
                sourceIndex = column * ColorProfileState.ecmt() + rowStart;
                double cyan = 1d - source[sourceIndex++] / 255d;
                double magenta = 1d - source[sourceIndex++] / 255d;
                double yellow = 1d - source[sourceIndex++] / 255d;
                black = 1d - source[sourceIndex++] / 255d;
                // Example: a first byte of 255 and a fourth byte of 128 give 255·1·(128/255) =
                // 128.
                destination[destinationIndex++] = (byte)Clamp(255d * (1d - cyan) * (1d - black), 0d, 255d);
                destination[destinationIndex++] = (byte)Clamp(255d * (1d - magenta) * (1d - black), 0d, 255d);
                destination[destinationIndex++] = (byte)Clamp(255d * (1d - yellow) * (1d - black), 0d, 255d);
                int alpha;
                if (!hasAlpha) alpha = 255; else alpha = source[sourceIndex];
                destination[destinationIndex++] = (byte)alpha;
            }
        }
    }
}
