/*
 * Scale adjuster that hands back the given scale unchanged.
 */
#nullable disable

internal sealed class IdentityScaler : IScaleAdjuster
{
  public float AdjustScale(float scale)
  {
    return scale;
  }
}
