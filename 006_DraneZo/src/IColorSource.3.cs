/*
 * COM-visible typed resource that yields a System.Drawing Color and must be disposed after use.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ApiVersion(ApiVersionKind.Level3)]
internal interface IColorSource : ITypedResource, IDisposable
{
    Color GetColor();
}
