/// <summary>
/// Copies each 3-byte pixel unchanged and appends a fourth byte of 255, so each destination row
/// needs four bytes per pixel. Source rows start at sourceOffset + exzd * row, and destination rows
/// at row * destinationStride + destinationOffset.
/// </summary>
internal sealed class RgbToRgbaConverter : PixelConverterBase
{
    protected override void ConvertRgbToRgba(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int j;
        for (int i = 0; i < height; i++)
        {
            int n = sourceOffset + exzd * i;

            // Start DestIndex
            j = i * destinationStride + destinationOffset;

            int k = n;

            for (int l = 0; l < width; l++)
            {
                byte r = source[k++];
                byte g = source[k++];
                byte b = source[k++];

                destination[j++] = r;
                destination[j++] = g;
                destination[j++] = b;
                destination[j++] = 255;
            }
        }

    }
}
