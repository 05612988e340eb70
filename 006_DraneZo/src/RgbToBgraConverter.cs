/// <summary>
/// Reorders three-byte red, green, blue pixels into blue, green, red, 255, reading rows stride
/// apart and writing them targetStride apart.
/// </summary>
internal sealed class RgbToBgraConverter : PixelConverterBase {
    protected override void ConvertRgbToBgra(byte[] source, int sourceOffset, int startX, int width, int height, byte[] target, int targetOffset, int targetStride) {
        for (int y = 0; y < height; y++) {
            int rowStart = sourceOffset + stride * y;
            int t = y * targetStride + targetOffset;
            // startX is not added, so reading begins at the first byte of each row.
            int s = rowStart;
            for (int x = 0; x < width; x++) {
                byte red = source[s++];
                byte green = source[s++];
                byte blue = source[s++];
                target[t++] = blue;
                target[t++] = green;
                target[t++] = red;
                target[t++] = 255;
            }
        }
    }
}
