/*
 * Rectangle stored as four int edges in Left, Top, Right, Bottom order.
 */
#nullable disable
internal struct NativeBounds
{
  public int Left;
  public int Top;
  public int Right;
  public int Bottom;
}
