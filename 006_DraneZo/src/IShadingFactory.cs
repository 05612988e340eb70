/*
 * Creates a shading from two points, start and end values, and a callback that resolves strings to
 * colors.
 */
using System;
using System.Drawing;
internal interface IShadingFactory
{
    IGradientStop CreateShading(double x0, double y0, double x1, double y1, double start, double end, Func<string, Color> resolveColor);
}
