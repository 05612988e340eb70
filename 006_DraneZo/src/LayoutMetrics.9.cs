/*
 * Mutable box of integer edges, size and margins. The fields are independent, so Width is not
 * derived from Left and Right.
 */
#nullable disable
#pragma warning disable CS1591
internal sealed class LayoutMetrics
{
  public int Left;
  public int Top;
  public int Right;
  public int Bottom;
  public int Width;
  public int Height;
  public int MarginLeft;
  public int MarginTop;
  public int MarginRight;
  public int MarginBottom;
}
