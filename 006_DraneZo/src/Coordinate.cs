/*
 * Holds a horizontal and a vertical integer, both zero by default.
 */
#nullable disable
internal struct Coordinate
{
  public int Horizontal;
  public int Vertical;
}
