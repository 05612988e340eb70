/// <summary>
/// Holds a uhc transform, a nullable float opacity and a nullable float rotation, each of which can
/// be set.
/// </summary>
internal interface ITransformState
{
  uhc GetTransform();

  void SetTransform(uhc transform);

  float? GetOpacity();

  void SetOpacity(float? opacity);

  float? GetRotation();

  void SetRotation(float? rotation);
}
