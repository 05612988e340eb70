/*
 * COM-visible, disposable render surface with path and fill behavior. It exposes raw bytes, a
 * settable opacity, its bounds and an array of colors.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersion(ComVersion.Level3)]
internal interface IRenderSurface2 : IPathHolder, IFill, IDisposable
{
    byte[] GetBytes();
    float GetOpacity();
    void SetOpacity(float opacity);
    RectangleF GetBounds();
    Color[] GetColors();
}
