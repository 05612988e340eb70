/// <summary>
/// Holds a box's outer and inner edges as eight mutable ints, all zero until set.
/// </summary>
internal sealed class BoxMetrics
{
  public int Left;
  public int Top;
  public int Right;
  public int Bottom;
  public int InnerLeft;
  public int InnerTop;
  public int InnerRight;
  public int InnerBottom;
}
