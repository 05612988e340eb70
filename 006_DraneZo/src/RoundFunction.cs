using System;

internal sealed class RoundFunction : PathElement
{
  public override int GetSize() => 1;

  /// <summary>
  /// Rounds half up by taking the floor of value + 0.5, so 2.5 gives 3 and -2.5 gives -2. Exactly
  /// one argument is expected (see GetSize).
  /// </summary>
  public override Value2 Evaluate(Value2[] arguments, ScopeContext scope)
  {
    double value = (double) arguments[0].GetRawValue();
    double rounded = Math.Floor(value + 0.5);
    // A zero result keeps the sign of a negative input. For example -0.3 gives Floor(0.2) = 0.0,
    // which becomes -0.0.
    if (rounded == 0.0)
    {
      if (value < 0.0)
        rounded = -rounded;
    }
    return NumberFactory.Create(rounded);
  }
}
