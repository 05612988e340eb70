/// <summary>
/// Transforms or validates float arrays and exposes a float position, size, addition and scaling.
/// </summary>
internal interface ISampleTransform
{
  void Transform(float[] p0, SampleFilter p1);

  bool Validate(float[] p0);

  float Add(float p0, float p1);

  float Scale(float p0);

  float GetX();

  float GetY();

  float GetWidth();

  float GetHeight();
}
