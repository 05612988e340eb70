/// <summary>
/// Predicate that takes a float array of samples and returns a bool.
/// </summary>
internal delegate bool SampleFilterCallback(float[] samples);
