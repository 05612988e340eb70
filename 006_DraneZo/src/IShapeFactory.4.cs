/*
 * Builds an ICanvasGradient from six doubles and a function that looks up a Color by string.
 */
using System;
using System.Drawing;
using PointF = System.Drawing.PointF;

internal interface IShapeFactory
{
    ICanvasGradient CreateShape(double p0, double p1, double p2, double p3, double p4, double p5, Func<string, Color> p6);
}
