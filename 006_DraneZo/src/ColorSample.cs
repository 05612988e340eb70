/*
 * Value type pairing integer X and Y coordinates with one byte value.
 */
#nullable disable
internal struct ColorSample
{
  public int X;
  public int Y;
  public byte Value;
}
