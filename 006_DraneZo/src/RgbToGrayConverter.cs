/// <summary>
/// Reduces 3-byte pixels, read as blue, green and red, to one truncated luma byte using the weights
/// 0.2126, 0.7152 and 0.0722, which sum to 1. Source rows start at sourceOffset + exzd * row, and
/// destination rows at row * destinationStride + destinationOffset.
/// </summary>
internal sealed class RgbToGrayConverter : PixelConverterBase
{
    protected override void ConvertRgbToGray(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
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
                byte gray;
                byte b = source[k++];
                byte g = source[k++];
                byte r = source[k++];

                // Find GrayScale 
                gray = (byte)((r * 0.2126) + (g * 0.7152) + (b * 0.0722));
                destination[j++] = gray;
            }
        }
    }
}
