/// <summary>
/// Expands 2-byte little-endian 555 pixels to opaque 4-byte pixels. Bits 10–14, 5–9 and 0–4 become
/// the first, second and third bytes, each scaled by 255/31 and rounded, and bit 15 is ignored. For
/// example, 31 gives 255.5, stored as 255, and 16 gives 132.
/// </summary>
internal sealed class Rgb555ToRgbaConverter : ChannelConverterBase {
    protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int i = 0; i < height; i++) {
            int rowStart = sourceOffset + i * SourceStride;
            int target = i * destinationStride + destinationOffset;
            for (int j = 0; j < width; j++) {
                int pixel = source[rowStart + j * 2] | source[rowStart + j * 2 + 1] << 8;
                byte red = (byte)(8.225806451612904 * ((pixel & 0x7C00) >> 10) + 0.5);
                byte green = (byte)(8.225806451612904 * ((pixel & 0x3E0) >> 5) + 0.5);
                byte blue = (byte)(8.225806451612904 * (pixel & 0x1F) + 0.5);
                destination[target++] = red;
                destination[target++] = green;
                destination[target++] = blue;
                destination[target++] = byte.MaxValue;
            }
        }
    }
}
