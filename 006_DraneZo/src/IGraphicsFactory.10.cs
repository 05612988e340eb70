/*
 * COM-visible, disposable factory for solid and linear brushes, pens and transforms. A transform
 * can be built from an existing shape style, from six matrix components (m11, m12, m21, m22, dx,
 * dy), or with no arguments.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComVersion(ComVersion.Level3)]
internal interface IGraphicsFactory : IDisposable
{
    IColorProvider CreateSolidBrush(Color color);
    IDrawingSurface CreateLinearBrush(RectangleF bounds, IColorStroke[] strokes);
    IShapeStyle2 Transform(IShapeStyle2 style);
    IShapeStyle2 Transform(float m11, float m12, float m21, float m22, float dx, float dy);
    IShapeStyle2 Transform();
    IColorStroke CreatePen(Color color, float width);
}
