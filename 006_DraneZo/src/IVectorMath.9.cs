/// <summary>
/// Float helper that transforms arrays through a predicate, validates arrays, combines and scales
/// values, and exposes X, Y, width and height.
/// </summary>
internal interface IVectorMath {
void Transform(float[] values, FloatPredicate predicate);
bool IsValid(float[] values);
float Combine(float first, float second);
float Scale(float value);
float GetX();
float GetY();
float GetWidth();
float GetHeight();
}
