/*
 * Disposable, COM-visible resource that exposes its brush type.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal interface ITypedResource : IDisposable
{
  BrushType Type { get; }
}
