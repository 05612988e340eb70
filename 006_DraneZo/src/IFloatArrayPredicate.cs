/// <summary>
/// Delegate that tests a float array and returns true or false.
/// </summary>
internal delegate bool IFloatArrayPredicate(float[] p0);
