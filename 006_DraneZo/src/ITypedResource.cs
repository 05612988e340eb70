/*
 * COM-visible disposable resource that reports its BrushKind through a read-only Type property.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ApiVersion(ApiVersionKind.Version3)]
internal interface ITypedResource : IDisposable
{
    BrushKind Type { get; }
}
