/// <summary>
/// Tests a float array through a delegate that returns true or false.
/// </summary>
internal delegate bool Matrix3(float[] values);
