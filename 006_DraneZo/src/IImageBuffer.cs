/*
 * A disposable image buffer exposing raw bytes, an adjustable scale factor, float bounds and a
 * colour palette. Callers should dispose it.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

[ComVisible(true)]
[ComType(ExposureLevel.Full)]
interface IImageBuffer : IEventChannel, ITypedResource, IDisposable
{
    byte[] GetBytes();
    float GetScaleFactor();
    void SetScaleFactor(float p0);
    System.Drawing.RectangleF GetBounds();
    System.Drawing.Color[] GetPalette();
}
