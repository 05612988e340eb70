/// <summary>
/// Two-call lifecycle contract: Initialize to set up, Clear to reset.
/// </summary>
internal interface ILifecycle {
  void Initialize();
  void Clear();
}
