/*
 * Disposable resolved type that yields a System.Drawing.Color.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Interface)]
internal interface IColorSource2 : IResolvedType, System.IDisposable
{
    System.Drawing.Color GetColor();
}
