/// <summary>
/// Mutable integer box metrics: position, size, margins and padding on four sides, and border width
/// and height.
/// </summary>
internal struct LayoutMetrics {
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
  public int PaddingLeft;
  public int PaddingTop;
  public int PaddingRight;
  public int PaddingBottom;
  public int BorderWidth;
  public int BorderHeight;
}
