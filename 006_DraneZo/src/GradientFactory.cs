/*
 * Creates gradient builders by passing six coordinates and a colour lookup straight to a new
 * GradientBrushWrapper; it keeps no state, so ResetState has nothing to clear.
 */
#pragma warning disable
using System;

internal sealed class GradientFactory : IGradientFactory {
    public IGradientBuilder CreateGradient(double coordinate1, double coordinate2, double coordinate3, double coordinate4, double coordinate5, double coordinate6, System.Func<string, System.Drawing.Color> colorResolver) {
        GradientBrushWrapper gradient = new GradientBrushWrapper(coordinate1, coordinate2, coordinate3, coordinate4, coordinate5, coordinate6, colorResolver);
        return gradient;
    }

    public void ResetState() {
    }
}
