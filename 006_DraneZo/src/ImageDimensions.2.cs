/*
 * Mutable struct holding int width, int height and a byte channel count limited to 0 to 255.
 */
#nullable disable
internal struct ImageDimensions
{
  public int Width;
  public int Height;
  public byte Channels;
}
