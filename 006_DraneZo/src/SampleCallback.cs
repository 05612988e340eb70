/// <summary>
/// Delegate that receives a float array of samples and returns a bool.
/// </summary>
internal delegate bool SampleCallback(float[] samples);
