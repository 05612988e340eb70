/// <summary>
/// Reads 3-byte RGB pixels and writes each pixel's luminance as a 4-byte float in the machine's
/// byte order.
/// </summary>
internal sealed class LuminanceFilter : ConverterBase {
    protected override void ConvertToLuminance(byte[] source, int sourceOffset, int x, int width, int height, byte[] target, int targetOffset, int targetStride) {
        for (int row = 0; row < height; row++) {
            int rowStart = sourceOffset + SourceStride * row;
            int targetIndex = row * targetStride + targetOffset;
            int sourceIndex = rowStart;
            for (int column = 0; column < width; column++) {
                byte red = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte blue = source[sourceIndex++];
                // Uses the Rec. 709 weights without normalising, so white (255, 255, 255) gives
                // about 255.0, not 1.0.
                byte[] bytes = System.BitConverter.GetBytes(0.2126f * red + 0.7152f * green + 0.0722f * blue);
                System.Buffer.BlockCopy(bytes, 0, target, targetIndex, bytes.Length);
                targetIndex += bytes.Length;
            }
        }
    }
}
