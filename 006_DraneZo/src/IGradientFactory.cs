/*
 * Creates a gradient builder from two points, each with a radius, plus a callback that turns color
 * strings into Color values.
 */
using System;
using System.Drawing;

internal interface IGradientFactory
{
    IGradientBuilder CreateGradient(double x0, double y0, double r0, double x1, double y1, double r1, Func<string, Color> colorResolver);
}
