/// <summary>
/// Converts rows of 16-bit little-endian pixels into 4-byte RGBA output with alpha fixed at 255.
/// Each pixel holds three 5-bit channel fields, and each field is scaled to a full byte with
/// rounding.
/// </summary>
internal sealed class Rgb565Decoder : PixelConverterBase {
  public Rgb565Decoder() {
  }
  protected override void DecodeRgb565(byte[] source, int sourceOffset, int sourceLength, int width, int height, byte[] destination, int destinationOffset, int destinationStride) {
    {
      int destinationIndex;
      int row = 0;
      for (; row < height; row++) {
        int byteOffset, column, pixel;
        // Source rows are SourceStride bytes apart, while destination rows use the caller's
        // destinationStride plus destinationOffset.
        int rowStart = sourceOffset + SourceStride * row;
        destinationIndex = row * destinationStride + destinationOffset;
        byteOffset = 0;
        for (column = 0; column < width; column++) {
          // The low byte comes first. The masks take bits 10–14, 5–9 and 0–4, so bit 15 is
          // ignored.
          pixel = source[rowStart + byteOffset] | source[rowStart + byteOffset + 1] << 8;
          // The factor 8.2258… is 255/31, which maps a 5-bit value to 0–255. A field of 31 gives
          // 255.5, truncated to 255, and a field of 16 gives 131.6 + 0.5, truncated to 132.
          byte red = (byte)(8.225806451612904 * ((pixel & 31744) >> 10) + 0.5);
          byte green = (byte)(8.225806451612904 * ((pixel & 992) >> 5) + 0.5);
          byte blue = (byte)(8.225806451612904 * (pixel & 31) + 0.5);
          destination[destinationIndex++] = red;
          destination[destinationIndex++] = green;
          destination[destinationIndex++] = blue;
          destination[destinationIndex++] = 255;
          byteOffset += 2;
        }
      }
    }
  }
}
