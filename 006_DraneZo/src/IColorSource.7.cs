/*
 * Disposable, typed, COM-visible resource that yields a System.Drawing color.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal interface IColorSource : ITypedResource, IDisposable
{
  Color GetColor();
}
