/*
 * Mutable record of int fields for an index, the red, green, blue and alpha channels, an offset, a
 * width and a height.
 */
#nullable disable
internal sealed class ColorStopInfo
{
  public int Index;
  public int Red;
  public int Green;
  public int Blue;
  public int Alpha;
  public int Offset;
  public int Width;
  public int Height;
}
