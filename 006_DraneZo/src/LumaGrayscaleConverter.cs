/// <summary>
/// Reads three source bytes per pixel, stepping source rows by exzd and output rows by
/// numBytesAcross. It writes 0.2126, 0.7152 and 0.0722 times the third, second and first byte. The
/// weights sum to 1, so the result stays within 0–255, and 0, 255, 0 gives 182.
/// </summary>
internal sealed class LumaGrayscaleConverter : PixelConverterBase
{
    protected override void ConvertIccRows(byte[] rasterData, int rowOffsetBytes, int rowLengthBytes, int numPixelsAcross, int numColsDown, byte[] imageBytes, int imageOffset, int numBytesAcross)
    {
        // Weight the three color bytes of each pixel into one gray byte.
        int index;
        for (int row = 0; row < numColsDown; row++)
        {
            int rowOffset = rowOffsetBytes + exzd * row;
            index = row * numBytesAcross + imageOffset;
            int rasterIdx = rowOffset;
            for (int col = 0; col < numPixelsAcross; col++)
            {
                byte K = rasterData[rasterIdx++];
                byte Y = rasterData[rasterIdx++];
                byte C = rasterData[rasterIdx++];
                imageBytes[index++] = (byte)(0.2126 * C + 0.7152 * Y + 0.0722 * K);
            }
        }
    }
}
