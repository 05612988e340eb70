/*
 * Builds a canvas gradient between two points, turning color strings into colors through the
 * caller's parseColor callback.
 */
using System;
using System.Drawing;

internal interface IGradientFactory
{
    ICanvasGradient CreateGradient(double x0, double y0, double x1, double y1, Func<string, Color> parseColor);
}
