/*
 * Converts 16-bit RGB555 pixels into two output bytes each. Every little-endian pixel is split
 * into 5-bit channels, which are expanded to 0–255 and weighted into one gray value. A constant
 * 255 byte follows the gray value.
 */
#nullable disable

internal sealed class Rgb555ToGrayConverter : PixelConverter2
{
  protected override void ConvertPixels(
    byte[] source,
    int sourceOffset,
    int bitOffset,
    int width,
    int height,
    byte[] destination,
    int destinationOffset,
    int destinationStride)
  {
    for (int row = 0; row < height; ++row)
    {
      int rowStart = sourceOffset + this.SourceStride * row;
      int target = row * destinationStride + destinationOffset;
      int offset = 0;
      for (int column = 0; column < width; ++column)
      {
        int pixel = (int) source[rowStart + offset] | (int) source[rowStart + offset + 1] << 8;
        // 8.2258… equals 255/31, so a channel value of 31 becomes 255 and 16 becomes (int)(131.6 +
        // 0.5) = 132.
        byte red = (byte) (8.225806451612904 * (double) ((pixel & 31744) >> 10) + 0.5);
        byte green = (byte) (8.225806451612904 * (double) ((pixel & 992) >> 5) + 0.5);
        byte blue = (byte) (8.225806451612904 * (double) (pixel & 31) + 0.5);
        // The weights sum to 1, so white (255,255,255) gives 255 and the byte cast stays within
        // range.
        destination[target++] = (byte) (0.2126 * (double) red + 0.7152 * (double) green + 0.0722 * (double) blue);
        destination[target++] = byte.MaxValue;
        offset += 2;
      }
    }
  }
}
