/*
 * Samples a gradient from a start point to an end point, resolving color names through a callback.
 */
using System;
using System.Drawing;

[ComponentFlags(SpecLevel.Level2)]
internal interface IShadingSampler
{
    ICanvasGradient Sample(double x0, double y0, double x1, double y1, Func<string, Color> resolveColor);
}
