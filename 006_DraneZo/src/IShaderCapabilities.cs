/// <summary>
/// A disposable resource handle that reports whether shaders are supported.
/// </summary>
internal interface IShaderCapabilities : IResourceHandle, System.IDisposable {
    bool SupportsShader { get; }
}
