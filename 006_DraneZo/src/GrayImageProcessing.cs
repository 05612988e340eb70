/*
 * Holds two pixel converters that walk rows using aher as the source row step and
 * destinationStride for the output. The first reads four bytes per pixel, skips the fourth, and
 * writes a weighted sum of the other three as a four-byte float. The second reads four inverted
 * CMYK bytes per pixel and writes three bytes.
 */
#pragma warning disable
internal sealed class BgrLuminanceConverter : ala
{
    protected override void ConvertPixels(byte[] source, int sourceOffset, int length, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        for (int row = 0; row < height; row++)
        {
            int sourceIndex = sourceOffset + aher * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            for (int x = 0; x < width; x++)
            {
                byte first = source[sourceIndex++];
                byte second = source[sourceIndex++];
                byte third = source[sourceIndex++];
                // Skipping the fourth byte means each pixel consumes four source bytes and
                // produces four destination bytes.
                sourceIndex++;
                // Same weights as the RGB variant, but here the first byte is blue, so
                // the channel order is reversed.
                byte[] luminance = System.BitConverter.GetBytes(0.0722f * first + 0.7152f * second + 0.2126f * third);
                System.Buffer.BlockCopy(luminance, 0, destination, destinationIndex, luminance.Length);
                destinationIndex += luminance.Length;
            }
        }
    }
}

internal sealed class CmykToRgbConverter : ala
{
    protected override void ConvertPixels(byte[] source, int sourceOffset, int length, int width, int height, byte[] destination, int destinationOffset, int destinationStride)
    {
        int rowStart = sourceOffset;
        for (int row = 0; row < height; row++)
        {
            int destinationIndex = row * destinationStride + destinationOffset;
            int sourceIndex = rowStart;
            for (int x = 0; x < width; x++)
            {
                // Each byte is inverted, so 255 means no ink. With a black byte of 255 and a
                // yellow byte of 128, the first output is 255 × (128/255) × 1 ≈ 128.
                double cyan = 1d - source[sourceIndex++] / 255d;
                double magenta = 1d - source[sourceIndex++] / 255d;
                double yellow = 1d - source[sourceIndex++] / 255d;
                double black = 1d - source[sourceIndex++] / 255d;
                // The first byte written comes from yellow and the last from cyan, so output is
                // blue, green, red with three bytes per pixel and no alpha. The clamp keeps
                // results within 0–255 before the cast.
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * (1d - yellow) * (1d - black)));
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * (1d - magenta) * (1d - black)));
                destination[destinationIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * (1d - cyan) * (1d - black)));
            }
            rowStart += aher;
        }
    }
}
#pragma warning restore
