/// <summary>
/// Generic release contract over a reference type T.
/// </summary>
internal interface IReleasable<T> where T : class {
  void Release();
}
