/// <summary>
/// Disposable typed resource that reports through SupportsShader whether shaders are supported.
/// </summary>
internal interface IShaderSupport : ITypedResource, System.IDisposable
{
    bool SupportsShader { get; }
}
