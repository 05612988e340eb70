/// <summary>
/// Delegate that tests a whole float array and returns a single boolean verdict.
/// </summary>
internal delegate bool FloatPredicate(float[] values);
