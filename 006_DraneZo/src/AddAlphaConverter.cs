/// <summary>
/// Copies each raster byte into imageBytes starting at index 0, and follows each one with a 255
/// byte, so one-byte pixels become two-byte pixels.
/// </summary>
internal sealed class AddAlphaConverter : PixelConverterBase
{
    protected override void ConvertIccRows(byte[] rasterData, int rowOffsetBytes, int rowLengthBytes, int numPixelsAcross, int numColsDown, byte[] imageBytes, int imageOffset, int numBytesAcross)
    {
        int index = 0;
        for (int i = 0; i < rasterData.Length; i++)
        {
            imageBytes[index] = rasterData[i];
            imageBytes[index + 1] = (byte)255;
            index += 2;
        }
    }
}
