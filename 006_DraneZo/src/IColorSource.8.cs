/*
 * Disposable, COM-visible source of a System.Drawing.Color that inherits both IDisposableHandle
 * and System.IDisposable.
 */
using System;

[System.Runtime.InteropServices.ComVisible(true)]
[JsAccess(JsExposureKind.Full)]
internal interface IColorSource : IDisposableHandle, System.IDisposable
{
    System.Drawing.Color GetColor();
}
