/// <summary>
/// Predicate delegate that takes a float array and answers true or false.
/// </summary>
internal delegate bool ArrayFilter(float[] values);
