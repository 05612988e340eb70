/// <summary>
/// Returns a new ChartLayer holding the source range, target range and color resolver exactly as
/// given; Initialize has no effect.
/// </summary>
internal sealed class ChartFactory2 : IColorMapper
{
    public Chart MapRange(double minimum, double maximum, double targetMinimum, double targetMaximum, System.Func<string, System.Drawing.Color> colorResolver) {
        return new ChartLayer(minimum, maximum, targetMinimum, targetMaximum, colorResolver); }

    public void Initialize() { }
}
