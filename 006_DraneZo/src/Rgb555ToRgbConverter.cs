/// <summary>
/// Expands 2-byte pixels into 3-byte pixels. Each source pair is read low byte first, split into
/// three 5-bit fields, scaled to 0–255, and written in blue, green, red order.
/// </summary>
internal sealed class Rgb555ToRgbConverter : PixelConverterBase
{
    protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int rowStart = sourceOffset + exzd * row;
            int target = row * destinationStride + destinationOffset;
            for (int column = 0; column < width; column++)
            {
                int byteOffset = column * 2;
                int pixel;
                pixel = source[rowStart + byteOffset] | (source[rowStart + byteOffset + 1] << 8);
                // Bits 10–14 give red, bits 5–9 give green and bits 0–4 give blue, and bit 15 is
                // not used. Adding 0.5 before the byte cast rounds the result, so 31 maps to 255
                // and 16 maps to 132.
                byte R = (byte)(255 * ((float)((pixel & 0x7C00) >> 10) / 31) + 0.5);
                byte G = (byte)(255 * ((float)((pixel & 0x3E0) >> 5) / 31) + 0.5);
                byte B = (byte)(255 * ((float)(pixel & 0x1F) / 31) + 0.5);
                destination[target++] = B;
                destination[target++] = G;
                destination[target++] = R;
            }
        }
    }
}
