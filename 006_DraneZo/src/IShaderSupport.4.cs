/*
 * Disposable brush that reports through SupportsShader whether it supports a shader.
 */
using System;

internal interface IShaderSupport : IBrushBase, IDisposable
{
    bool SupportsShader { get; }
}
