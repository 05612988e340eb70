/// <summary>
/// Resolves a name to an IAsyncRenderer.
/// </summary>
internal interface IStyleResolver2 {
  IAsyncRenderer Resolve(string name);
}
