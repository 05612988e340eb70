/*
 * Disposable, COM-visible factory for drawing objects: brushes and pens from a System.Drawing
 * Color, gradients over a rectangle and a stroke array, and matrix states.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Level3)]
interface IGraphicsFactory2 : IDisposable {
    IColorProvider CreateBrush(Color color);

    GradientObject CreateGradient(RectangleF bounds, IStrokeStyle[] strokes);

    IGraphicsState4 CreateMatrix(IGraphicsState4 source);

    /// <summary>
    /// The parameters are named in System.Drawing Matrix element order, with dx and dy as the
    /// translation.
    /// </summary>
    IGraphicsState4 CreateMatrix(float m11, float m12, float m21, float m22, float dx, float dy);

    IGraphicsState4 CreateMatrix();

    IStrokeStyle CreatePen(Color color, float width);
}
