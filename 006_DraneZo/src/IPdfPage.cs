/*
 * A COM-visible, disposable page exposing raw content bytes, a settable float scale, bounds as a
 * RectangleF and a colour palette.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Provider(ProviderKind.Interface)]
internal interface IPdfPage : ISessionHost, IResourceHandle, IDisposable
{
    byte[] GetContent();
    float GetScale();
    void SetScale(float scale);
    System.Drawing.RectangleF GetBounds();
    Color[] GetPalette();
}
