/*
 * Copies every third byte of the source array into consecutive destination bytes, starting at
 * index zero.
 */
#nullable disable

internal sealed class ByteStrideConverter : PixelConverter2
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
    int target = 0;
    int index = 0;
    // The loop is bounded by source.Length, so the destination needs at least ceil(length / 3)
    // bytes; for example, 9 source bytes yield 3.
    while (index < source.Length)
    {
      destination[target] = source[index];
      index += 3;
      ++target;
    }
  }
}
