/*
 * Mutable record of an index, width, height, depth and 64-bit offset, start and length.
 */
#nullable disable
internal sealed class LayoutMetrics4
{
  public int Index;
  public long Offset;
  public int Width;
  public int Height;
  public int Depth;
  public long Start;
  public long Length;
}
