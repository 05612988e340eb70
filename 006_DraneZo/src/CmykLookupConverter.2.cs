/// <summary>
/// Converts rows of 4-byte source pixels into 3-byte output and ignores each pixel's fourth byte.
/// Each output byte is the sum of three cwmw entries, shifted right by 16. The entries are indexed
/// by the first three source bytes plus a block offset for each output slot. Source rows start exzd
/// bytes apart and destination rows start destPixelStep bytes apart.
/// </summary>
internal sealed class CmykLookupConverter : LookupRowDecoderBase
{
    protected override void ConvertCmykLookupRows(byte[] data, int srcOffset, int width, int columns, int rows, byte[] result, int destOffset, int destPixelStep)
    {
        int destPixelToSkip;

        for (int i = 0; i < rows; i++) {
            int barrierOffset = srcOffset + exzd * i;
            destPixelToSkip = i * destPixelStep + destOffset;
            int offset = barrierOffset;
            for (int j = 0; j < columns; j++) {
                byte red = data[offset++];
                byte green = data[offset++];
                byte blue = data[offset++];
                offset++;
                result[destPixelToSkip++] = (byte)((cwmw[red] + cwmw[green + 256] + cwmw[blue + 512]) >> 16);
                result[destPixelToSkip++] = (byte)((cwmw[red + 768] + cwmw[green + 1024] + cwmw[blue + 1280]) >> 16);
                result[destPixelToSkip++] = (byte)((cwmw[red + 1280] + cwmw[green + 1536] + cwmw[blue + 1792]) >> 16);
            }
        }
    }
}
