/*
 * Builds an hja gradient between two points, turning strings into colors through the given
 * callback.
 */
using System;
using System.Drawing;

internal interface IGradientFactory
{
    hja CreateGradient(double x1, double y1, double x2, double y2, Func<string, Color> colorResolver);
}
