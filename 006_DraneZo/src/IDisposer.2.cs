/// <summary>
/// Contract exposing one parameterless DisposeAll call for bulk cleanup.
/// </summary>
internal interface IDisposer {
  void DisposeAll();
}
