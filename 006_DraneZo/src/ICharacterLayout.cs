/*
 * Declares a factory for canvas gradients from two points, two radii and color lookup.
 */
using System;
using System.Drawing;

internal interface ICharacterLayout
{
    ICanvasGradient CreateLayout(double x0, double y0, double x1, double y1, double r0, double r1, Func<string, Color> colorResolver);
}
