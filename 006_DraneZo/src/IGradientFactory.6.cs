/*
 * Builds a gradient between two points, turning color strings into colors through the supplied
 * resolver.
 */
using System;
using System.Drawing;

[ElementKind((ApiLevel)2)]
internal interface IGradientFactory {
IGradientStop CreateGradient(double x0, double y0, double x1, double y1, Func<string, Color> colorResolver);
}
