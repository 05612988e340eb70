/// <summary>
/// Packs 3-byte pixels into 16-bit values stored low byte first. Each byte is divided by 255/31 and
/// rounded to 0–31. The third byte fills bits 0–4, the second bits 5–9 and the first bits 10–14;
/// e.g. 255 gives 31 + 0.5, which truncates to 31.
/// </summary>
internal sealed class Rgb555Packer : PixelConverterBase
{
    protected override void PackRgb555(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int i = 0; i < height; i++)
        {
            int j, k, l, m;
            int n = sourceOffset + exzd * i;

            k = i * destinationStride + destinationOffset;
            for (l = 0; l < width; l++)
            {
                j = l * 3 + n;

                byte g = source[j++];
                byte b = source[j++];
                byte r = source[j];

                m = (31 & (int)(r / 8.225806451612904 + 0.5)) | ((31 & (int)(b / 8.225806451612904 + 0.5)) << 5) | ((31 & (int)(g / 8.225806451612904 + 0.5)) << 10);

                destination[k++] = (byte)(m & 0xFF);
                destination[k++] = (byte)((m & 0xFF00) >> 8);
            }
        }
    }
}
