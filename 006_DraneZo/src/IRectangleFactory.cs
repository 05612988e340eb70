/*
 * Creates an ICanvasGradient from two points, using the supplied callback to resolve strings to
 * colors.
 */
using System;

internal interface IRectangleFactory
{
    ICanvasGradient Create(double x0, double y0, double x1, double y1, Func<string, System.Drawing.Color> colorResolver);
}
