/// <summary>
/// Mutable value bundle of drawing parameters: line width, cap and join styles, dash phase, alpha,
/// font size, and the drawing and text matrices.
/// </summary>
internal struct GraphicsState
{
    internal float LineWidth;
    internal float MiterLimit;
    internal float DashPhase;
    internal float Flatness;
    internal int LineCapStyle;
    internal float Smoothness;
    internal DraneZo.Matrix Transform;
    internal int LineJoinStyle;
    internal float Alpha;
    internal DraneZo.Matrix TextMatrix;
    internal float FontSize;
}
