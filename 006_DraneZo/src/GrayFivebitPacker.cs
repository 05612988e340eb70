/// <summary>
/// Turns 2-byte source pixels into 15-bit gray pixels by reading only the first byte of each pixel.
/// The same 5-bit level is written to all three 5-bit fields, low byte first.
/// </summary>
internal sealed class GrayFivebitPacker : ConverterBase {
    protected override void ConvertTo5BitGray(byte[] source, int sourceOffset, int x, int width, int height, byte[] target, int targetOffset, int targetStride) {
        for (int row = 0; row < height; row++) {
            int targetIndex, column;
            byte gray;
            int packed;
            int rowStart = sourceOffset + SourceStride * row;
            targetIndex = row * targetStride + targetOffset;
            for (column = 0; column < width; column++) {
                int position = column * 2 + rowStart;
                gray = source[position];
                // Dividing by 8.2258… (255 / 31) and adding 0.5 rounds 0..255 onto 0..31. For
                // example, gray 255 gives 31, packed as 0x7FFF, which is written as bytes 0xFF and
                // 0x7F.
                packed = 31 & (int)(gray / 8.225806451612904 + 0.5) | (31 & (int)(gray / 8.225806451612904 + 0.5)) << 5 | (31 & (int)(gray / 8.225806451612904 + 0.5)) << 10;
                target[targetIndex++] = (byte)packed;
                target[targetIndex++] = (byte)((packed & 65280) >> 8);
            }
        }
    }
}
