/// <summary>
/// Builds an ICanvasGradient between two points, using a caller-supplied function to turn color
/// strings into Colors.
/// </summary>
internal interface IColorResolver {
    ICanvasGradient Resolve(double x0, double y0, double x1, double y1, System.Func<string, System.Drawing.Color> colorParser);
}
