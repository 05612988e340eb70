/*
 * Converts rows of three-byte pixels by swapping the first and third byte of each pixel and
 * keeping the middle byte in place.
 */
#nullable disable

internal sealed class BgrToRgbConverter : PixelConverter2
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
      // Each row starts at its own stride offset in source and destination, so padding at the end
      // of a row in either buffer is skipped, not copied.
      int rowStart = sourceOffset + this.SourceStride * row;
      int target = row * destinationStride + destinationOffset;
      int index = rowStart;
      for (int column = 0; column < width; ++column)
      {
        byte first = source[index++];
        byte second = source[index++];
        byte third = source[index++];
        destination[target++] = third;
        destination[target++] = second;
        destination[target++] = first;
      }
    }
  }
}
