/*
 * Disposable typed resource that reports whether it supports shaders.
 */
using System;

internal interface IShaderSupport : ITypedResource, IDisposable
{
    bool SupportsShader
    {
        get;
    }
}
