/// <summary>
/// Abstract renderer whose subclasses draw point paths within bounds and supply a label.
/// </summary>
internal abstract class PathRendererBase
{
    protected abstract void DrawPath(System.Drawing.PointF[] points, ukb bounds, float width, float height, int mode, float? opacity);
    protected abstract string GetLabel();
}
