/*
 * Declares resolving a gradient stop from two endpoints, an offset, an opacity and a colour lookup
 * function.
 */
using System;
using System.Drawing;

[jcd((oad)2)]
internal interface IColorResolver
{
    IGradientStop Resolve(double x1, double y1, double x2, double y2, double offset, double opacity, Func<string, Color> colorLookup);
}
