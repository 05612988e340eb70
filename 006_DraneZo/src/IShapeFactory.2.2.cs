/*
 * Creates a canvas gradient between two points, turning color strings into System.Drawing colors
 * through the supplied function.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
[ComInterfaceType(ComponentPriority.Normal)]
internal interface IShapeFactory
{
    ICanvasGradient CreateShape(double x0, double y0, double x1, double y1, Func<string, Color> colorResolver);
}
