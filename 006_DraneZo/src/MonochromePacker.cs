internal sealed partial class MonochromePacker : BitPackingConverterBase {
    public MonochromePacker() {
    }
    protected override void PackMonochrome(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride, int rowStartShift) {
        for (int row = 0; row < height; row++) {
            // Each source row starts at a stride multiple, and each pixel takes three bytes, read
            // as red, green and blue.
            int sourceIndex = sourceOffset + SourceStride * row;
            int target = row * destinationStride + destinationOffset;
            int shift = rowStartShift;
            for (int column = 0; column < width; column++) {
                byte red = source[sourceIndex++];
                byte green = source[sourceIndex++];
                byte blue = source[sourceIndex++];
                // The top byte is set to 255, so the palette lookup receives a fully opaque ARGB
                // value.
                int color = -16777216 | red << 16 | green << 8 | blue;
                int index = Palette.FindNearestIndex(color);
                // An index above MaxPaletteIndex is replaced by DefaultIndex.
                if (index > MaxPaletteIndex) {
                    index = DefaultIndex;
                }
                byte bits = (byte)(index << shift);
                // currentByte is a field, so bits collect in it across iterations until it is
                // flushed. The flush at the last column of every row keeps two rows from sharing a
                // byte.
                currentByte |= bits;
                shift -= TargetBitsPerPixel;
                // Example with one bit per pixel and a start shift of 7: pixels land in bits 7
                // down to 0. After the eighth pixel the shift is -1, so the byte is written and
                // the shift is reset to ByteStartShift.
                if (shift < 0 || column + 1 == width) {
                    shift = ByteStartShift;
                    destination[target++] = currentByte;
                    currentByte = 0;
                }
            }
        }
    }
}
