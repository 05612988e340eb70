/// <summary>
/// Builds a GDI+ path gradient brush over the circle at (circleX, circleY) with the given radius,
/// centred at (centerX, centerY). Each color stop is inserted at the front of the wrapped
/// gradient's list with position 1 − offset. This is because path gradient blend positions run from
/// the boundary (0) to the centre point (1). Stops added at offsets 0 then 1 thus end up as
/// positions 0 then 1. CreateBrush sets the focus scale to focusRadius / radius on both axes and
/// uses clamped wrapping. It takes the blend from the gradient and the transform from
/// TransformMatrix, which starts as a new TransformMatrix. Each call creates a new brush and keeps
/// it in a field, and Dispose does nothing.
/// </summary>
internal sealed class LinearGradientShader : IMatrixBrush, IShaderSupport, IPaint, System.IDisposable, IGradientBuilder {
    private System.Drawing.Drawing2D.PathGradientBrush brush;
    private float centerX;
    private float centerY;
    private float focusRadius;
    private float circleX;
    private float circleY;
    private float radius;
    private GradientBrushWrapper gradient;
    private System.Func<string, System.Drawing.Color> colorParser;
    private IPathBuilder4 transformMatrix;
    internal LinearGradientShader(double centerX, double centerY, double focusRadius, double circleX, double circleY, double radius, GradientBrushWrapper gradient, System.Func<string, System.Drawing.Color> colorParser) {
        this.centerX = (float)centerX;
        this.centerY = (float)centerY;
        this.focusRadius = (float)focusRadius;
        this.circleX = (float)circleX;
        this.circleY = (float)circleY;
        this.radius = (float)radius;
        TransformMatrix = new TransformMatrix();
        this.gradient = gradient;
        this.colorParser = colorParser;
    }
    public FillKind Type => FillKind.LinearGradient;
    public IPathBuilder4 TransformMatrix {
        get => transformMatrix;
        set => transformMatrix = value;
    }
    public bool SupportsShader => false;
    public void AddColorStop(double offset, string color) {
        gradient.GetColorStops().Insert(0, new System.Tuple<System.Drawing.Color, float>(colorParser.Invoke(color), 1f - (float)offset));
    }
    public void Dispose() { }
    public System.Drawing.Brush CreateBrush() {
        System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
        path.AddEllipse(circleX - radius, circleY - radius, radius * 2f, radius * 2f);
        brush = new System.Drawing.Drawing2D.PathGradientBrush(path);
        path.Dispose();
        brush.CenterPoint = new System.Drawing.PointF(centerX, centerY);
        brush.WrapMode = System.Drawing.Drawing2D.WrapMode.Clamp;
        brush.FocusScales = new System.Drawing.PointF(focusRadius / radius, focusRadius / radius);
        brush.InterpolationColors = gradient.ToColorBlend();
        brush.Transform = DrawingConverter.ToMatrix(TransformMatrix);
        return brush;
    }
}
