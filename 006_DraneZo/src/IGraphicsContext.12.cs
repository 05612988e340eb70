/*
 * Disposable, COM-visible graphics context that creates solid brushes and gradients and handles a
 * transform matrix. CreateColorStyle pairs a color with a float offset and returns the IColorStyle
 * values that CreateGradient takes as its stops. SetMatrix takes six floats in m11, m12, m21, m22,
 * dx, dy order.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Attribute2(IAttributeValue2.Window | IAttributeValue2.Worker)]
internal interface IGraphicsContext : IDisposable
{
    ISolidBrush CreateSolidBrush(Color color);
    IRenderableSurface CreateGradient(RectangleF bounds, IColorStyle[] stops);
    IDrawingContext2 Multiply(IDrawingContext2 matrix);
    IDrawingContext2 SetMatrix(float m11, float m12, float m21, float m22, float dx, float dy);
    IDrawingContext2 GetMatrix();
    IColorStyle CreateColorStyle(Color color, float offset);
}
