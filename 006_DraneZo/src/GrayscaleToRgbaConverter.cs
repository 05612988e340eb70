/// <summary>
/// Expands two-byte source pixels to four-byte destination pixels. The first source byte is copied
/// into the first three output bytes, and the fourth is set to 0xFF.
/// </summary>
internal sealed class GrayscaleToRgbaConverter : PixelConverter
{
    protected override void ConvertPixels(byte[] src, int pos, int stride, int width, int height, byte[] dest, int destPos, int destStride)
    {
        for (int y = 0; y < height; y++)
        {
            int sPos = pos + cqqa * y;
            int dPos = y * destStride + destPos;

            for (int x = 0; x < width; x++)
            {
                byte b = src[sPos];

                dest[dPos++] = b;
                dest[dPos++] = b;
                dest[dPos++] = b;
                dest[dPos++] = 0xFF;

                // The second byte of each source pair is skipped without being read.
                sPos += 2;
            }
        }
    }
}
