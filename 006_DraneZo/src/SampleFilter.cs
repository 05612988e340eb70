/// <summary>
/// Tests an array of float samples and returns true or false.
/// </summary>
internal delegate bool SampleFilter(float[] samples);
