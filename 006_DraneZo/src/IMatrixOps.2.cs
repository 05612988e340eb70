/// <summary>
/// Float helpers that transform an array under a predicate, test for zero, combine and scale
/// values, and report determinant, trace, magnitude and angle.
/// </summary>
interface IMatrixOps {
  void Transform(float[] values, ValuesPredicate predicate);
  bool IsZero(float[] values);
  float Combine(float x, float y);
  float Scale(float value);
  float Determinant();
  float Trace();
  float Magnitude();
  float Angle();
}
