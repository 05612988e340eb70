/// <summary>
/// Painter and region that paints into a PaintContext at a PointF location with a SizeF extent.
/// </summary>
internal interface IRegionPainter : IPainter, IRegion
{
    void Paint(PaintContext p0, global::System.Drawing.PointF p1, global::System.Drawing.SizeF p2);
}
