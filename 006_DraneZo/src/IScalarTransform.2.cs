/// <summary>
/// Maps one float value to another float.
/// </summary>
internal interface IScalarTransform {
  float Transform(float value);
}
