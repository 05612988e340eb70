/// <summary>
/// Supplies one float value.
/// </summary>
internal interface IFloatProvider {
  float GetFloat();
}
