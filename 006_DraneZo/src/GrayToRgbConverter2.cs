/// <summary>
/// Expands rows of 2-byte source pixels into 3-byte output by writing the first byte of each pixel
/// three times and skipping the second. Source rows start exzd bytes apart and destination rows
/// start destPixelStep bytes apart, each counted from its own offset.
/// </summary>
internal sealed class GrayToRgbConverter2 : PixelConverterBase
{
    protected override void ConvertGrayRows(byte[] data, int srcOffset, int width, int columns, int rows, byte[] result, int destOffset, int destPixelStep)
    {
        int destPixelToSkip;

        int barrierOffset;

        for (int i = 0; i < rows; i++) {
            int sourcePixelToSkip = srcOffset + exzd * i;
            destPixelToSkip = i * destPixelStep + destOffset;
            barrierOffset = sourcePixelToSkip;

            for (int j = 0; j < columns; j++) {
                byte b = data[barrierOffset++];
                barrierOffset++;

                result[destPixelToSkip++] = b;
                result[destPixelToSkip++] = b;
                result[destPixelToSkip++] = b;
            }
        }
    }
}
