/*
 * Line painter whose Draw wraps both endpoints and the colour resolver in a GradientBrushWrapper;
 * Reset does nothing.
 */
using System;

#nullable enable

internal sealed class RendererFactory : ILinePainter
{
    public IGradientBuilder Draw(
        double x1,
        double y1,
        double x2,
        double y2,
        Func<string, System.Drawing.Color> colorResolver)
    {
        return new GradientBrushWrapper(x1, y1, x2, y2, colorResolver);
    }

    public void Reset()
    {
    }
}
