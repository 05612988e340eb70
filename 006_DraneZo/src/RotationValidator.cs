using System;

/// <summary>
/// Calls the base with 0 in place of the given first argument. It accepts only resulting angles
/// that are multiples of 90 from -270 to 270, or a null result. Other angles, such as 45 or 360,
/// throw an EvaluationException.
/// </summary>
sealed class RotationValidator : IOutlineSource.zwa
{
  public override IBlendResult ResolveRotation(int a, ChainedScope b, bool c, bool d)
  {
    IBlendResult result = base.ResolveRotation(0, b, c, d);
    int num = 0;
    if (result != null)
      num = result.__n25955c97828bb95f33ae177a().__n363e02060c59c190148a6526();
    if (Math.Abs(num) % 90 == 0 && Math.Abs(num) / 90 <= 3)
      return result;
    throw new EvaluationException(StringTable5.Lookup(-843832520) + (object) num + StringTable5.Lookup(-843832334) + b.GetHost().bpcv());
  }
}
