/// <summary>
/// Disposable provider of a ColorRef resource.
/// </summary>
internal interface IResourceProvider2 : System.IDisposable {
  ColorRef GetResource();
}
