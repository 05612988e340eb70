/*
 * COM-visible, disposable graphics context. It turns Colors into brush sources and builds
 * IColorStop values. It fills rectangles with arrays of those stops and yields IPathBuilder3
 * values through three Multiply overloads.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementKind(ApiLevel.Full)]
internal interface IGraphicsContext3 : IDisposable
{
    IColorSource GetBrush(Color clr);

    IFrameSurface Fill(RectangleF rect, IColorStop[] points);

    IPathBuilder3 Multiply(IPathBuilder3 m);

    /// <summary>
    /// This overload takes six floats named m11 to m23 instead of an existing IPathBuilder3.
    /// </summary>
    IPathBuilder3 Multiply(float m11, float m12, float m13, float m21, float m22, float m23);

    IPathBuilder3 Multiply();

    /// <summary>
    /// CreatePen pairs a Color with a float position and returns an IColorStop, the element type
    /// that Fill accepts in its array.
    /// </summary>
    IColorStop CreatePen(Color clr, float pos);
}
