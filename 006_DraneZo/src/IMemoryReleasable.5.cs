#nullable disable
/// <summary>
/// Release is on demand and is separate from IDisposable, which this interface does not extend.
/// </summary>
internal interface IMemoryReleasable
{
  /// <summary>Frees held data immediately instead of waiting for garbage collection.</summary>
  void FreeMemory();
}
