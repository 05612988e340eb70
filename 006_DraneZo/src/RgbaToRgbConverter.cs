/// <summary>
/// Drops the fourth byte of each 4-byte source pixel and copies the other three in order. Each row
/// is found through SourceStride and destinationStride, so bytes past a row's width are left
/// untouched.
/// </summary>
internal sealed class RgbaToRgbConverter : ChannelConverterBase {
    protected override void ConvertPixels(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
        for (int j = 0; j < height; j++) {
            int index = sourceOffset + j * SourceStride;
            int target = j * destinationStride + destinationOffset;
            for (int k = 0; k < width; k++) {
                destination[target++] = source[index++];
                destination[target++] = source[index++];
                destination[target++] = source[index++];
                index++;
            }
        }
    }
}
