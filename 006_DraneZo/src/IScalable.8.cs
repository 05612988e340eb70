/// <summary>
/// Exposes a float scale value.
/// </summary>
internal interface IScalable {
  float GetScale();
}
