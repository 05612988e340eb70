/// <summary>
/// Builds a gradient between two circles, turning strings into colours through the supplied
/// callback.
/// </summary>
internal interface ICanvasFactory {
    ICanvasGradient CreateGradient(double x0, double y0, double r0, double x1, double y1, double r1, System.Func<string, System.Drawing.Color> resolveColor);
}
