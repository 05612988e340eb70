/*
 * Negative width or height is clamped to 0. Both zero is allowed, but one zero with the other
 * positive throws; for example, (-5, 10) becomes (0, 10) and throws.
 */
using System;

internal sealed partial class DimensionPair : DimensionValidatorBase
{
  private int width;

  private int height;

  public DimensionPair(int width, int height)
  {
    var num = width > 0 ? width : 0;
    SetWidth(num);

    var num2 = height > 0 ? height : 0;
    SetHeight(num2);

    if (GetWidth() == 0 && GetHeight() > 0)
      throw new ArgumentException(StringLookup.GetString(1145188254), StringLookup.GetString(1145188335));
    if (GetWidth() > 0 && GetHeight() == 0)
      throw new ArgumentException(StringLookup.GetString(1145188312), StringLookup.GetString(1145187880));
  }
}
