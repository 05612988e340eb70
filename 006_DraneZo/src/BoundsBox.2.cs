/// <summary>
/// Mutable holder of a rectangle's four edges plus its width and height; nothing in the class keeps
/// these six fields consistent with each other.
/// </summary>
internal sealed class BoundsBox
{
  public int Left;
  public int Top;
  public int Right;
  public int Bottom;
  public int Width;
  public int Height;
}
