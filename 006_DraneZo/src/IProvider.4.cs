/// <summary>
/// Supplies a LayerRef.
/// </summary>
internal interface IProvider {
  LayerRef GetProvided();
}
