/*
 * Draws between two points, mapping strings to colors through the given function, and returns a
 * gradient builder.
 */
using System;
internal interface ILinePainter
{
IGradientBuilder Draw(double x1, double y1, double x2, double y2, Func<string,System.Drawing.Color> colorResolver);
}
