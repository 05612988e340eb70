using System;
using System.Drawing;
using System.Runtime.InteropServices;

/// <summary>
/// COM-visible and disposable; release it once the colour has been read.
/// </summary>
[ComVisible(true)]
[ComPolicy(CompatibilityMode.Scriptable)]
internal interface IColorSource : ITypedResource, IDisposable
{
    Color GetColor();
}
