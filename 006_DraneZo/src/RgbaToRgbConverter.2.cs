/// <summary>
/// Source pixels are four bytes wide, with pixel col at rowOffsetBytes + exzd * row + col * 4. Only
/// the first three bytes are copied, so 10, 20, 30, 40 becomes 10, 20, 30.
/// </summary>
internal sealed class RgbaToRgbConverter : PixelConverterBase
{
    protected override void ConvertIccRows(byte[] rasterData, int rowOffsetBytes, int rowLengthBytes, int numPixelsAcross, int numColsDown, byte[] imageBytes, int imageOffset, int numBytesAcross)
    {
        int index;
        for (int row = 0; row < numColsDown; ++row)
        {
            int rowOffset = rowOffsetBytes + exzd * row;
            index = row * numBytesAcross + imageOffset;

            for (int col = 0; col < numPixelsAcross; ++col)
            {
                int rasterIdx = col * 4 + rowOffset;
                // Skip the alpha pixel:
                byte a1 = rasterData[rasterIdx++];
                byte a2 = rasterData[rasterIdx++];
                byte a3 = rasterData[rasterIdx];

                imageBytes[index++] = a1;
                imageBytes[index++] = a2;
                imageBytes[index++] = a3;
            }
        }
    }
}
