/// <summary>
/// Unpacks 16-bit pixels, stored low byte first, into 4-byte output in the order blue, green, red,
/// 255. The first method reads 5-bit fields at bits 10, 5 and 0; the second reads 5, 6 and 5 bits
/// at bits 11, 5 and 0. Each field is scaled, then 0.5 is added before truncation. For a 5-bit
/// field, 31 × 8.2258 + 0.5 = 255.5 is stored as 255, and 16 gives 132. The 6-bit green uses
/// 4.0476, so 63 gives 255. Source rows start exzd bytes apart and destination rows start
/// destPixelStep bytes apart.
/// </summary>
internal sealed class Rgb555Converter : ctb
{
    protected override void ConvertRgb555Rows(byte[] data, int srcOffset, int width, int columns, int rows, byte[] result, int destOffset, int destPixelStep)
    {
        int value;
        int destPixelToSkip;

        for (int y = 0; y < rows; y++) {
            int sourcePixelToSkip;
            int x;

            int barrierOffset = srcOffset + exzd * y;
            destPixelToSkip = y * destPixelStep + destOffset;
            for (x = 0; x < columns; x++) {
                sourcePixelToSkip = x * 2;
                value = data[barrierOffset + sourcePixelToSkip] | (data[barrierOffset + sourcePixelToSkip + 1] << 8);
                byte red = (byte)(8.225806451612904 * ((value & 0x7C00) >> 10) + 0.5);
                byte green = (byte)(8.225806451612904 * ((value & 0x3E0) >> 5) + 0.5);
                byte blue = (byte)(8.225806451612904 * (value & 31) + 0.5);
                result[destPixelToSkip++] = blue;
                result[destPixelToSkip++] = green;
                result[destPixelToSkip++] = red;
                result[destPixelToSkip++] = byte.MaxValue;
            }
        }
    }

    protected override void ConvertRgb565Rows(byte[] data, int srcOffset, int width, int columns, int rows, byte[] result, int destOffset, int destPixelStep)
    {
        int value;
        int destPixelToSkip;

        for (int y = 0; y < rows; y++) {
            int sourcePixelToSkip;
            int x;

            int barrierOffset = srcOffset + exzd * y;
            destPixelToSkip = y * destPixelStep + destOffset;
            for (x = 0; x < columns; x++) {
                sourcePixelToSkip = x * 2;
                value = data[barrierOffset + sourcePixelToSkip] | (data[barrierOffset + sourcePixelToSkip + 1] << 8);
                byte red = (byte)(8.225806451612904 * ((value & 0xF800) >> 11) + 0.5);
                byte green = (byte)(4.0476190476190474 * ((value & 0x7E0) >> 5) + 0.5);
                byte blue = (byte)(8.225806451612904 * (value & 31) + 0.5);
                result[destPixelToSkip++] = blue;
                result[destPixelToSkip++] = green;
                result[destPixelToSkip++] = red;
                result[destPixelToSkip++] = byte.MaxValue;
            }
        }
    }
}
