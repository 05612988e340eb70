/*
 * Pairs a veh bounds value with a double offset, both held in public fields.
 */
#nullable disable
internal sealed class BoundsInfo
{
  public double Offset;
  public veh Bounds;
}
