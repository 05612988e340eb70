/*
 * Creates each gradient as a new rzq from the two points and the colour resolver; Flush does
 * nothing.
 */
using System;

internal sealed class ShapeFactory : IGradientFactory
{
    public ICanvasGradient CreateGradient(double x1, double y1, double x2, double y2, Func<string, System.Drawing.Color> colorResolver)
    {
        return new rzq(x1, y1, x2, y2, colorResolver);
    }

    public void Flush()
    {
    }
}
