/*
 * COM-visible, disposable resource contract that exposes raw bytes, a readable and settable
 * opacity, bounds, and a palette of System.Drawing colors.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace DraneZo;

[ComVisible(true)]
[RemoteAccess(AccessFlags.All)]
internal interface IColorSurface : IBinaryStore, ITypedResource, IDisposable
{
    byte[] GetData();

    float GetOpacity();

    void SetOpacity(float opacity);

    RectangleF GetBounds();

    System.Drawing.Color[] GetPalette();
}
