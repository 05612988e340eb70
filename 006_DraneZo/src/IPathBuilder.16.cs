/*
 * Disposable COM-visible factory for drawing objects: brushes and pens from colours, a viewport
 * from bounds and strokes, and transform matrices built empty, from a source matrix, or from six
 * values.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[InterfaceVersion(VersionKind.Version3)]
internal interface IPathBuilder : IDisposable
{
    IColorSource2 CreateBrush(Color color);
    ICanvasViewport CreateViewport(RectangleF bounds, IStrokeStyle2[] strokes);
    ITransformMatrix CreateMatrix(ITransformMatrix source);
    /// <summary>
    /// The six values follow the 2x3 affine layout: m11, m12, m21 and m22 for the linear part, dx
    /// and dy for translation.
    /// </summary>
    ITransformMatrix CreateMatrix(float m11, float m12, float m21, float m22, float dx, float dy);
    ITransformMatrix CreateMatrix();
    IStrokeStyle2 CreatePen(Color color, float width);
}
