/*
 * Disposable, COM-visible resource that reports its fill type.
 */
using System;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComType(ExposureLevel.All)]
internal interface ITypedResource : IDisposable
{
    FillType Type { get; }
}
