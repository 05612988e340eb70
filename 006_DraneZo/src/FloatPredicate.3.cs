/// <summary>
/// Test that receives an array of floats and answers true or false.
/// </summary>
internal delegate bool FloatPredicate(float[] values);
