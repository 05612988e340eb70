/// <summary>
/// Rewrites each row of three-byte source pixels as four-byte destination pixels, reversing the
/// order of the three color bytes and setting the fourth byte to 0xFF. Source rows start at pos +
/// cqqa * y and destination rows at destPos + y * destStride.
/// </summary>
internal sealed class BgrToRgbaConverter : PixelConverter
{
    protected override void ConvertPixels(byte[] src, int pos, int stride, int width, int height, byte[] dest, int destPos, int destStride)
    {
        for (int y = 0; y < height; y++)
        {
            int sPos = pos + cqqa * y;
            int dPos = y * destStride + destPos;

            for (int x = 0; x < width; x++)
            {
                byte r = src[sPos++];
                byte g = src[sPos++];
                byte b = src[sPos++];

                dest[dPos++] = b;
                dest[dPos++] = g;
                dest[dPos++] = r;
                dest[dPos++] = 0xFF;
            }
        }
    }
}
