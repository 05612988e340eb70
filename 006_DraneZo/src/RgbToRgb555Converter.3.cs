/// <summary>
/// Packs 4-byte pixels into 2-byte little-endian 555 pixels, ignoring each fourth byte. The first,
/// second and third bytes go to bits 0–4, 5–9 and 10–14 after dividing by 255/31 and rounding, so
/// 255 becomes 31, and bit 15 stays clear.
/// </summary>
internal sealed class RgbToRgb555Converter : ChannelConverterBase {
    protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int i = 0; i < height; i++) {
            int rowStart = sourceOffset + i * SourceStride;
            int target = i * destinationStride + destinationOffset;
            for (int j = 0; j < width; j++) {
                int index = j * 4 + rowStart;
                byte first = source[index++];
                byte second = source[index++];
                byte third = source[index];
                int pixel = 0x1F & (int)(first / 8.225806451612904 + 0.5) | (0x1F & (int)(second / 8.225806451612904 + 0.5)) << 5 | (0x1F & (int)(third / 8.225806451612904 + 0.5)) << 10;
                destination[target++] = (byte)pixel;
                destination[target++] = (byte)((pixel & 0xFF00) >> 8);
            }
        }
    }
}
