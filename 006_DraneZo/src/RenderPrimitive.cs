using System.Drawing;

/// <summary>
/// Abstract primitive that draws transformed points with a size, a mode and an optional opacity,
/// and supplies its own label.
/// </summary>
internal abstract class RenderPrimitive
{
    protected abstract void DrawPoints(System.Drawing.PointF[] points, TransformMatrix4 matrix, float width, float height, int mode, System.Nullable<float> opacity);

    protected abstract string GetLabel();
}
