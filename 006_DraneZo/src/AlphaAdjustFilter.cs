/*
 * Adds the current timestamp value, scaled by 255 and rounded, to the colour's red channel; alpha,
 * green and blue pass through unchanged.
 */
#nullable disable

internal sealed class AlphaAdjustFilter : TimedState
{
  public override ColorValue9 Chain(ColorValue9 c)
  {
    int alpha = c.GetAlpha();
    int red = c.GetRed();
    double scale = (double) byte.MaxValue;
    // A timestamp value of 0.5 adds Math.Round(127.5) to red, which is 128 under the default
    // round-to-even rule.
    ColorValue9 result = new ColorValue9(alpha, red + (int) System.Math.Round(scale * this.GetTimestamp().GetValue()), c.GetGreen(), c.GetBlue());
    return result;
  }

  protected override TimedState Create() => (TimedState) new AlphaAdjustFilter();
}
