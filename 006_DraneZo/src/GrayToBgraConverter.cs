/// <summary>
/// Expands each one-byte gray sample into four bytes, the gray value three times then 255, writing
/// rows targetStride apart from targetOffset.
/// </summary>
internal sealed class GrayToBgraConverter : PixelConverterBase {
    protected override void ConvertGrayToBgra(byte[] source, int sourceOffset, int startX, int width, int height, byte[] target, int targetOffset, int targetStride) {
        for (int y = 0; y < height; y++) {
            // Source rows are stride bytes apart; startX is not used.
            int rowStart = sourceOffset + stride * y;
            int t = y * targetStride + targetOffset;
            for (int x = 0; x < width; x++) {
                int index = x + rowStart;
                byte value = source[index];
                target[t++] = value;
                target[t++] = value;
                target[t++] = value;
                target[t++] = 255;
            }
        }
    }
}
