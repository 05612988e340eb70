/// <summary>
/// Drawing-surface contract: getters return the current paint and the brush, pen and font
/// collections, and setters install paint, clip, dash pattern, names and gradient stops.
/// </summary>
internal interface IDrawingSurface2
{
    INamedValue GetPaint();
    INodeCollection GetBrush();
    INodeCollection GetPen();
    INodeCollection GetFont();
    void SetPaint(INamedValue value, PaintStyle style);
    void SetClip(IChildList list, ILayoutSettingsProvider provider);
    void SetDashPattern(IChildList list, double[] pattern);
    void SetNames(string[] names);
    void SetGradientStops(IChildList list, INumericMatrix[] stops);
}
