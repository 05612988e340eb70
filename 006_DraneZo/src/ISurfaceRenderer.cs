/// <summary>
/// Renders a cio source into a cio target with an mdq matrix, a location and a size.
/// </summary>
internal interface ISurfaceRenderer
{
    void Render(cio source, cio target, mdq matrix, System.Drawing.PointF location, System.Drawing.SizeF size);
}
