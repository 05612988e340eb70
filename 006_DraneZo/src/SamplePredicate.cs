/// <summary>
/// Predicate over a point given as a float array, returning true or false.
/// </summary>
internal delegate bool SamplePredicate(float[] point);
