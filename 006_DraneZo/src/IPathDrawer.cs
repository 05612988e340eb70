/// <summary>
/// Combines paint parameters and size provider, and paints within a context at a location and size.
/// </summary>
internal interface IPathDrawer : IPaintParameters, ISizeProvider
{
    void Paint(PaintContext context, System.Drawing.PointF location, System.Drawing.SizeF size);
}
