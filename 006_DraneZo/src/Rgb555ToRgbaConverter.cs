/// <summary>
/// Unpacks little-endian 16-bit pixels holding three 5-bit fields into four bytes each: red, green,
/// blue, then 255.
/// </summary>
internal sealed class Rgb555ToRgbaConverter : PixelConverterBase {
    protected override void ConvertRgb555ToRgba(byte[] source, int sourceOffset, int startX, int width, int height, byte[] target, int targetOffset, int targetStride) {
        for (int y = 0; y < height; y++) {
            int rowStart = sourceOffset + stride * y;
            int t = y * targetStride + targetOffset;
            int byteIndex = 0;
            for (int x = 0; x < width; x++) {
                int pixel = source[rowStart + byteIndex] | source[rowStart + byteIndex + 1] << 8;
                // Bits 10-14, 5-9 and 0-4 are each scaled by 8.2258 and rounded, so 31 becomes 255
                // and 16 becomes 132; bit 15 is ignored.
                byte red = (byte)(8.225806451612904 * ((pixel & 31744) >> 10) + 0.5);
                byte green = (byte)(8.225806451612904 * ((pixel & 992) >> 5) + 0.5);
                byte blue = (byte)(8.225806451612904 * (pixel & 31) + 0.5);
                target[t++] = red;
                target[t++] = green;
                target[t++] = blue;
                target[t++] = 255;
                byteIndex += 2;
            }
        }
    }
}
