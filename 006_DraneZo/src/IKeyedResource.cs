/// <summary>
/// Disposable texture handle identified by a string key.
/// </summary>
[InterfaceVersion(VersionKind.Version2)]
internal interface IKeyedResource : TextureHandle, System.IDisposable {
	string GetKey();
}
