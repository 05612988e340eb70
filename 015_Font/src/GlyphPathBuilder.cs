/*
 * Builds a glyph's outline by turning incoming move, line, curve and close values into segments
 * appended to glyph.Path. Each segment made by an Add method is tagged with the current owner
 * list. FinishSegment registers that list on the glyph and then drops it, so segments added later
 * carry a null owner. AppendPath brings in whole segment lists, optionally shifted.
 */
using Aspose.Font.Glyphs;
using Aspose.Font.RenderingPath;

internal sealed class GlyphPathBuilder
{
    private CapabilityList owner;

    private Glyph glyph;

    public GlyphPathBuilder(Glyph glyph)
    {
        owner = new CapabilityList();
        this.glyph = glyph;
        // The wrapped glyph is set to 1000 units per em as soon as the builder is created.
        glyph.SetUnitsPerEm(1000);
    }

    public Glyph GetGlyph()
    {
        return glyph;
    }

    public void SetAdvance(double x, double y)
    {
        glyph.SetAdvanceX(x);
        glyph.SetAdvanceY(y);
    }

    public void SetOffset(double x, double y)
    {
        glyph.SetOffsetX(x);
        glyph.SetOffsetY(y);
    }

    public void FinishSegment()
    {
        // The null check makes any later call do nothing, so the owner list is added to the
        // capabilities at most once.
        if (owner != null)
        {
            glyph.GetCapabilities().Add(owner);
        }

        owner = null;
    }

    public void AddLine(LineSegment lineTo)
    {
        LineTo lineTo2 = new LineTo(lineTo.GetX(), lineTo.GetY());
        lineTo2.SetOwner(owner);
        glyph.Path.Segments.Add(lineTo2);
    }

    public void AddMove(Point2D moveTo)
    {
        MoveTo moveTo2 = new MoveTo(moveTo.X(), moveTo.Y());
        moveTo2.SetOwner(owner);
        glyph.Path.Segments.Add(moveTo2);
    }

    public void AddCurve(AffineTransform curveTo)
    {
        // The transform's six values go to CurveTo in the order M11, M12, M21, M22, Dx, Dy.
        CurveTo curveTo2 = new CurveTo(curveTo.GetM11(), curveTo.GetM12(), curveTo.GetM21(), curveTo.GetM22(), curveTo.GetDx(), curveTo.GetDy());
        curveTo2.SetOwner(owner);
        glyph.Path.Segments.Add(curveTo2);
    }

    public void AddClose(PathOperation closePath)
    {
        ClosePath closePath2 = new ClosePath(closePath.GetX(), closePath.GetY());
        closePath2.SetOwner(owner);
        glyph.Path.Segments.Add(closePath2);
    }

    internal void AppendPath(SegmentPath segmentPath)
    {
        foreach (IPathSegment segment in segmentPath.Segments)
        {
            // The segment objects are added as they are, so the glyph's path refers to the same
            // objects as segmentPath.
            glyph.Path.Segments.Add(segment);
        }
    }

    internal void AppendPath(SegmentPath segmentPath, double deltaX, double deltaY)
    {
        foreach (IPathSegment segment in segmentPath.Segments)
        {
            // Shift is called on the result of Copy, not on segment itself.
            IPathSegment pathSegment = segment.Copy();
            pathSegment.Shift(deltaX, deltaY);
            glyph.Path.Segments.Add(pathSegment);
        }
    }
}
