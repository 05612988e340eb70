/// <summary>
/// Typed, disposable resource that reports whether it supports shaders.
/// </summary>
internal interface IShaderProvider : ITypedResource, System.IDisposable
{
    bool SupportsShader { get; }
}
