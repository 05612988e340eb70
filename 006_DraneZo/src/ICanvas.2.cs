/*
 * Disposable, COM-visible drawing surface that creates brushes, strokes and bordered bounds, and
 * reads, replaces or multiplies its current transform.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal interface ICanvas : IDisposable
{
    IColorSource CreateBrush(Color color);

    IOpacityBounds CreateBounds(RectangleF bounds, IBorderStyle[] borders);

    IMatrixTransform Multiply(IMatrixTransform matrix);

    IMatrixTransform SetTransform(float m11, float m12, float m21, float m22, float dx, float dy);

    IMatrixTransform GetTransform();

    IBorderStyle CreateStroke(Color color, float width);
}
