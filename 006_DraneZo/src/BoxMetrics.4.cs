/// <summary>
/// Plain mutable holder for integer edge coordinates plus a width and a height, with nothing here
/// keeping them consistent.
/// </summary>
internal sealed class BoxMetrics {
  public int Left;
  public int Top;
  public int Right;
  public int Bottom;
  public int Width;
  public int Height;
}
