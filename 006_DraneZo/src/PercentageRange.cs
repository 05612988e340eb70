/*
 * Fixes the minimum at 0 and the maximum at 100 for a bounded setting.
 */
using System.Runtime.CompilerServices;

internal sealed class PercentageRange : BoundedSetting2, IRenderable3, IRenderable, INamed3, ICloneableState, IDescribable
{
  [SpecialName]
  public override int GetMinimum() => 0;

  [SpecialName]
  public override int GetMaximum() => 100;
}
