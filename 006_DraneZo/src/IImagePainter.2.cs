/// <summary>
/// Paints from a source render target onto a target render target at a location and size.
/// </summary>
internal interface IImagePainter
{
    void Paint(RenderTarget source, RenderTarget target, PaintContext context, System.Drawing.PointF location, System.Drawing.SizeF size);
}
