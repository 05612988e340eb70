/*
 * COM-visible image source that is also a shape style, a color and disposable. It gives raw bytes,
 * an adjustable scale, bounds and a color palette.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Public)]
internal interface IImageSource : IShapeStyle, IColorBase, IDisposable
{
    byte[] GetData();
    float GetScale();
    void SetScale(float scale);
    RectangleF GetBounds();
    Color[] GetPalette();
}
