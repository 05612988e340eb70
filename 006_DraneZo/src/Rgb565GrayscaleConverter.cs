/// <summary>
/// Converts two-byte little-endian pixels with 5-bit channels into one luma byte per pixel.
/// </summary>
internal sealed class Rgb565GrayscaleConverter : PixelConverter
{
    protected override void ConvertRgb565ToGray(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; ++row)
        {
            // Each source row starts at its base offset plus the row stride.
            int rowStart = sourceOffset + cqqa * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            int byteOffset = 0;
            for (int column = 0; column < width; ++column)
            {
                int pixel = source[rowStart + byteOffset] | source[rowStart + byteOffset + 1] << 8;
                // The factor 255/31 scales 0–31 to 0–255 with rounding, so 31 gives 255 and 16
                // gives 132.
                byte red = (byte)(8.225806451612904 * (double)((pixel & 0x7C00) >> 10) + 0.5);
                byte green = (byte)(8.225806451612904 * (double)((pixel & 0x3E0) >> 5) + 0.5);
                byte blue = (byte)(8.225806451612904 * (double)(pixel & 0x1F) + 0.5);
                // Rec. 709 luma weights sum to 1, so the result stays within 0–255.
                destination[destinationIndex++] = (byte)(0.2126 * (double)red + 0.7152 * (double)green + 0.0722 * (double)blue);
                byteOffset += 2;
            }
        }
    }
}
