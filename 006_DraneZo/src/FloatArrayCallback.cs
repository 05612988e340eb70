/// <summary>
/// Delegate taking a float array and returning a bool.
/// </summary>
internal delegate bool FloatArrayCallback(float[] values);
