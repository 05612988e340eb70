/// <summary>
/// Handle that reports disposal, exposes its target object and can be released.
/// </summary>
internal interface IDisposableHandle {
  bool IsDisposed();
  object GetTarget();
  void Release();
}
