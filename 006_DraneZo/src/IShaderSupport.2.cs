/*
 * Reports whether shaders are supported; it is also disposable and a resolved type.
 */
using System;
internal interface IShaderSupport : IResolvedType, IDisposable
{
    bool SupportsShader { get; }
}
