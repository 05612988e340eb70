/// <summary>
/// Expands 8-bit gray to three equal bytes per pixel; e.g. gray 90 becomes 90, 90, 90.
/// ConvertFromGray reads width bytes per row starting at sourceOffset + exzd * row and writes each
/// one three times from row * destinationStride + destinationOffset. ConvertFromGrayTiles reads
/// only planes[0] and ignores width. It takes the columns from region.cgcd() up to but excluding
/// region.cgch(), and advances source and destination by their own strides for each row.
/// </summary>
internal sealed class GrayToRgbConverter : PixelConverterBase
{
    protected override void ConvertFromGray(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int j, k;
        byte l;

        for (int i = 0; i < height; i++)
        {
            int n = sourceOffset + exzd * i;

            j = i * destinationStride + destinationOffset;
            for (k = 0; k < width; k++)
            {
                int m = k + n;

                l = source[m];
                destination[j++] = l;
                destination[j++] = l;
                destination[j++] = l;
            }
        }
    }

    protected override void ConvertFromGrayTiles(PixelRegion region, byte[][] planes, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int sourceStride)
    {
        // Now convert data.
        int j, k;
        int l = sourceOffset;
        int rowStart = destinationOffset;
        for (int i = 0; i < height; i++)
        {
            byte m;
            j = rowStart;
            for (k = region.cgcd(); k < region.cgch(); k++)
            {
                int n = l + k;

                m = planes[0][n];
                destination[j++] = m;
                destination[j++] = m;
                destination[j++] = m;
            }
            l += sourceStride;
            rowStart += destinationStride;
        }
    }
}
