/*
 * Disposable paint that reports through a property whether shaders are supported.
 */
using System;

#nullable disable
internal interface IShaderSupport : IPaint, IDisposable
{
  bool SupportsShader { get; }
}
