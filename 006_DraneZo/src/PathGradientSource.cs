/// <summary>
/// Holds the settings of a path gradient: its path, a center point, and an optional center colour,
/// surround colours and focus point. Each value has a paired getter and setter that store or return
/// the reference directly.
/// </summary>
internal sealed class PathGradientSource : LayoutBase2 {
    private ColorValue9 centerColor;
    private ColorValue9[] surroundColors;
    private System.Drawing.PointF centerPoint;
    private GraphicsPath2 path;
    private System.Drawing.PointF focusPoint;
    /// <summary>
    /// Only the path and center point are set here; the colours stay null and the focus point stays
    /// at (0, 0) until set.
    /// </summary>
    public PathGradientSource(GraphicsPath2 gradientPath, System.Drawing.PointF center) : base(BrushKind.PathGradient) {
        path = gradientPath;
        centerPoint = center;
    }
    public GraphicsPath2 Path() {
        return path;
    }
    public void Path(GraphicsPath2 value) {
        path = value;
    }
    public ColorValue9 CenterColor() {
        return centerColor;
    }
    public void CenterColor(ColorValue9 value) {
        centerColor = value;
    }
    public System.Drawing.PointF CenterPoint() {
        return centerPoint;
    }
    public void CenterPoint(System.Drawing.PointF value) {
        centerPoint = value;
    }
    public System.Drawing.PointF FocusPoint() {
        return focusPoint;
    }
    public void FocusPoint(System.Drawing.PointF value) {
        focusPoint = value;
    }
    public ColorValue9[] SurroundColors() {
        return surroundColors;
    }
    public void SurroundColors(ColorValue9[] value) {
        surroundColors = value;
    }
}
