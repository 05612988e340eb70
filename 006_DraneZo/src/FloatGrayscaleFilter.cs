/// <summary>
/// Reads one 4-byte float per source pixel and writes four bytes to the target: three identical
/// gray bytes followed by an alpha byte.
/// </summary>
internal sealed class FloatGrayscaleFilter : ConverterBase {
    protected override void ConvertFloatToGray(byte[] source, int sourceOffset, int x, int width, int height, byte[] target, int targetOffset, int targetStride) {
        {
            int targetIndex;
            int row = 0;
            for (; row < height; row++) {
                double level;
                int column;
                double clamped;
                byte gray;
                int rowStart = sourceOffset + SourceStride * row;
                targetIndex = row * targetStride + targetOffset;
                for (column = 0; column < width; column++) {
                    int position = column * 4 + rowStart;
                    // The float is divided by 255, so a source value of 255 gives level 1.
                    level = System.BitConverter.ToSingle(source, position) / 255d;
                    clamped = System.Math.Min(1d, level);
                    // When clamped is within 0.001 of 1, the divisor 1 - clamped would be near
                    // zero, so level is set to 0 instead of dividing.
                    if (System.Math.Abs(clamped - 1d) < 0.001) {
                        level = 0d;
                    } else {
                        // Example: a float of 127.5 gives level 0.5 and clamped 0.5. The gray
                        // bytes become 255 * 0 / 0.5 = 0, and alpha becomes 127 after truncating
                        // 127.5.
                        level = (level - clamped) / (1d - clamped);
                    }
                    // Both the gray and alpha results are limited to 0..255 before the byte cast,
                    // which truncates rather than rounds.
                    gray = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * level));
                    target[targetIndex++] = gray;
                    target[targetIndex++] = gray;
                    target[targetIndex++] = gray;
                    target[targetIndex++] = (byte)System.Math.Max(0d, System.Math.Min(255d, 255d * clamped));
                }
            }
        }
    }
}
