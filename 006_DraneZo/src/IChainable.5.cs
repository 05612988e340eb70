/// <summary>
/// Applies itself to a cgh transform, returning a cgh, and can clone itself.
/// </summary>
internal interface IChainable {
  cgh Apply(cgh transform);
  IChainable Clone();
}
