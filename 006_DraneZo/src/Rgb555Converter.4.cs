/// <summary>
/// Unpacks two-byte pixels, read low byte first, into three 8-bit channels. The channel from bits
/// 0-4 is written first and the channel from bits 10-14 last; bit 15 is masked out.
/// </summary>
internal sealed class Rgb555Converter : ImageConverter {
    public Rgb555Converter() {
    }
    protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int row = 0; row < height; row++) {
            int rowStart = sourceOffset + SourceStride * row;
            int destinationIndex = row * destinationStride + destinationOffset;
            for (int column = 0; column < width; column++) {
                int byteOffset = column * 2;
                int pixel = source[rowStart + byteOffset] | source[rowStart + byteOffset + 1] << 8;
                // Each 5-bit field, from 0 to 31, is scaled by the constant and rounded by adding
                // 0.5 before truncation. For example, 31 gives 255.5, stored as 255, and 16 gives
                // about 132.1, stored as 132.
                byte high = (byte)(8.225806451612904 * ((pixel & 31744) >> 10) + 0.5);
                byte middle = (byte)(8.225806451612904 * ((pixel & 992) >> 5) + 0.5);
                byte low = (byte)(8.225806451612904 * (pixel & 31) + 0.5);
                destination[destinationIndex++] = low;
                destination[destinationIndex++] = middle;
                destination[destinationIndex++] = high;
            }
        }
    }
}
