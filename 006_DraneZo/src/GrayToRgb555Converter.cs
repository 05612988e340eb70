/// <summary>
/// Converts gray pixels spaced two bytes apart into 16-bit values with three equal 5-bit fields,
/// written low byte first.
/// </summary>
internal sealed class GrayToRgb555Converter : PixelConverterBase
{
    protected override void ConvertRows(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int destinationIndex, x;
            byte gray;
            int packed;
            int rowStart = sourceOffset + exzd * row;
            destinationIndex = row * destinationStride + destinationOffset;
            for (x = 0; x < width; x++)
            {
                int sourceIndex = x * 2 + rowStart;
                gray = source[sourceIndex];
                // Dividing by 255/31 and adding 0.5 rounds 0..255 to 0..31. Gray 128 gives 16,
                // which packs to 0x4210 and is stored as 0x10 then 0x42.
                packed = 0x1F & (int)(gray / 8.225806451612904 + 0.5) | ((0x1F & (int)(gray / 8.225806451612904 + 0.5)) << 5) | ((0x1F & (int)(gray / 8.225806451612904 + 0.5)) << 10);
                destination[destinationIndex++] = (byte)(packed & 0xFF);
                destination[destinationIndex++] = (byte)((packed & 0xFF00) >> 8);
            }
        }
    }
}
