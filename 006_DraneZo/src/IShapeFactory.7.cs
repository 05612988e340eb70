/*
 * Builds a canvas gradient from two circles given as centres and radii, resolving color strings
 * through a callback.
 */
using System;

[Attribute2(IAttributeValue2.InterfaceIsIDispatch)]
internal interface IShapeFactory
{
    ICanvasGradient CreateShape(double x0, double y0, double r0, double x1, double y1, double r1, Func<string, System.Drawing.Color> colorResolver);
}
