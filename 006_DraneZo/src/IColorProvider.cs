/*
 * COM-visible disposable paint that reports its fill as a System.Drawing Color.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[Scope(ElementKind.Level3)]
internal interface IColorProvider : IPaint, IDisposable
{
  Color FillColor();
}
