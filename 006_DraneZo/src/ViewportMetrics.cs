/// <summary>
/// Mutable viewport rectangle, given as integer edges plus width and height.
/// </summary>
internal sealed class ViewportMetrics {
  public int Left;
  public int Top;
  public int Right;
  public int Bottom;
  public int Width;
  public int Height;
}
