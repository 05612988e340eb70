/*
 * Builds a gradient from two circles, each a center and radius, with color strings resolved
 * through a callback.
 */
using System;
using System.Drawing;

internal interface IShadingFactory
{
	ICanvasGradient CreateShading(double x0, double y0, double r0, double x1, double y1, double r1, Func<string, Color> colorResolver);
}
