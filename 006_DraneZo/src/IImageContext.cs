/*
 * Disposable, script-visible drawing context that creates brushes and pens from System.Drawing
 * colors, draws polygons within a rectangle, and applies affine transforms given either as a
 * matrix object or as six floats.
 */
using System;
using System.Drawing;

[System.Runtime.InteropServices.ComVisible(true)]
[pmt(kar.All)]
internal interface IImageContext : IDisposable
{
    IColorProvider CreateBrush(Color color);
    IStampShape DrawPolygon(RectangleF bounds, IStrokeStyle[] strokes);
    aafj Transform(aafj matrix);
    aafj Transform(float a, float b, float c, float d, float e, float f);
    aafj Transform();
    IStrokeStyle CreatePen(Color color, float width);
}
