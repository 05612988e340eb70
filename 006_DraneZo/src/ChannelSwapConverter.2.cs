/// <summary>
/// Source row r starts at rowOffsetBytes + exzd * r, and output row r starts at imageOffset + r *
/// numBytesAcross. Each pixel takes three bytes on both sides, so a pixel of 10, 20, 30 is written
/// as 30, 20, 10.
/// </summary>
internal sealed class ChannelSwapConverter : PixelConverterBase
{
    protected override void ConvertIccRows(byte[] rasterData, int rowOffsetBytes, int rowLengthBytes, int numPixelsAcross, int numColsDown, byte[] imageBytes, int imageOffset, int numBytesAcross)
    {
        // Reverse the order of the three color bytes of each pixel.
        for (int row = 0; row < numColsDown; row++)
        {
            var rowOffset = rowOffsetBytes + exzd * row;
            var index = row * numBytesAcross + imageOffset;
            int rasterIdx = rowOffset;
            for (int col = 0; col < numPixelsAcross; col++)
            {
                byte K = rasterData[rasterIdx++];
                byte Y = rasterData[rasterIdx++];
                byte C = rasterData[rasterIdx++];
                imageBytes[index++] = C;
                imageBytes[index++] = Y;
                imageBytes[index++] = K;
            }
        }
    }
}
