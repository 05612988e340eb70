using Aspose.Font.Glyphs;
using Aspose.Font.RenderingPath;

/// <summary>
/// Builds the outline of a glyph from path segments.
/// </summary>
internal sealed class GlyphPathBuilder2
{
    /// <summary>
    /// Segment containing points.
    /// </summary>
    private CapabilityList segmentPath;

    /// <summary>
    /// Glyph to edit.
    /// </summary>
    private Glyph glyph;

    /// <summary>
    /// Scales the glyph to a 1000-unit em as soon as the builder is created, so every coordinate
    /// added later is in that space.
    /// </summary>
    public GlyphPathBuilder2(Glyph glyph)
    {
        // Starts with an empty open contour, so add calls work before any StartNewContour.
        this.segmentPath = new CapabilityList();
        this.glyph = glyph;
        glyph.FitInEms(1000);
    }

    /// <summary>
    /// Gets Glyph that is under construction currently.
    /// </summary>
    /// <returns> Glyph instance.</returns>
    public Glyph GetGlyph()
    {
        return this.glyph;
    }

    /// <summary>
    /// Set x and y coordinates of the glyph.
    /// </summary>
    /// <param name="x">x value.</param>
    /// <param name="y">y value.</param>
    public void ShiftPathPointX(double x, double y)
    {
        this.GetGlyph().SetXCoord(x);
        this.GetGlyph().SetYCoord(y);
    }

    /// <summary>
    /// Set x and y scale of the glyph.
    /// </summary>
    /// <param name="x">x value.</param>
    /// <param name="y">y value.</param>
    public void ScalePathPointY(double x, double y)
    {
        this.GetGlyph().SetXScale(x);
        this.GetGlyph().SetYScale(y);
    }

    /// <summary>
    /// End segment.
    /// </summary>
    public void FlushPendingSegments()
    {
        // A second flush sees null and adds nothing, so one contour is never stored twice.
        if (segmentPath != null)
        {
            this.GetGlyph().GetSegmentLists().Add(segmentPath);
        }

        // After a flush there is no open contour; the point-adding methods need StartNewContour
        // first.
        segmentPath = null;
    }

    /// <summary>
    /// Add points to array.
    /// </summary>
    /// <param name="pointsX">Array in which the first points are shifted by the left sidebearing Y.</param>
    /// <param name="pointsY">Array in which the second points are shifted by the left sidebearing X.</param>
    public void ApplySidebearings(double[][] pointsX, double[][] pointsY)
    {
        // Only even positions in each row get the offset; odd positions keep their values.
        for (int i = 0; i < pointsX.Length; i++)
        {
            for (int j = 0; j < pointsX[i].Length; j++)
            {
                if (j % 2 == 0)
                {
                    pointsX[i][j] = pointsX[i][j] + this.GetGlyph().LeftSidebearingY;
                }
            }
        }

        // The second array gets the X sidebearing, the first got the Y one; keep this pairing when
        // editing.
        for (int i = 0; i < pointsY.Length; i++)
        {
            for (int j = 0; j < pointsY[i].Length; j++)
            {
                if (j % 2 == 0)
                {
                    pointsY[i][j] = pointsY[i][j] + this.GetGlyph().LeftSidebearingX;
                }
            }
        }

        // Stores both adjusted arrays as one element of the open contour, after the offsets are
        // applied.
        PiecewiseFunction tag = new PiecewiseFunction(pointsX, pointsY);
        segmentPath.Add(tag);
    }

    /// <summary>
    /// Add points to array.
    /// </summary>
    /// <param name="x">x.</param>
    /// <param name="y">y.</param>
    public void AddPointWithYOffset(double x, double y)
    {
        segmentPath.Add(new StemRange(x + this.GetGlyph().LeftSidebearingY, y));
    }

    /// <summary>
    /// Add points to array.
    /// </summary>
    /// <param name="x">x.</param>
    /// <param name="y">y.</param>
    public void AddPointWithXOffset(double x, double y)
    {
        segmentPath.Add(new SnapSlider(x + this.GetGlyph().LeftSidebearingX, y));
    }

    /// <summary>
    /// Stores the current segment and starts a new one.
    /// </summary>
    public void StartNewContour()
    {
        // Stores the current contour as it is, even when empty, then opens a fresh one.
        if (segmentPath != null)
        {
            this.GetGlyph().GetSegmentLists().Add(segmentPath);
        }
        segmentPath = new CapabilityList();
    }

    /// <summary>
    /// Add line to the currentGlyph
    /// </summary>
    /// <param name="line">Line object.</param>
    public void AddLineSegment(LineSegment line)
    {
        LineTo newLineTo = new LineTo(line.GetX(), line.GetY());
        // Tags the segment with the contour that is open now, so call order decides which contour
        // owns it.
        newLineTo.SetOwner(segmentPath);
        this.GetGlyph().Path.Segments.Add(newLineTo);
    }

    /// <summary>
    /// Adding new moveTo in path.
    /// </summary>
    /// <param name="point">Target point.</param>
    public void AddMoveSegment(Point2D point)
    {
        MoveTo newMoveTo = new MoveTo(point.X(), point.Y());
        newMoveTo.SetOwner(segmentPath);
        this.GetGlyph().Path.Segments.Add(newMoveTo);
    }

    /// <summary>
    /// Adding new curveTo in path.
    /// </summary>
    /// <param name="curve">Curve points.</param>
    public void AddCurveSegment(AffineTransform curve)
    {
        // The six matrix values are passed in order as the curve's control and end coordinates.
        CurveTo newCurveTo = new CurveTo(curve.GetM11(), curve.GetM12(), curve.GetM21(), curve.GetM22(), curve.GetDx(), curve.GetDy());
        newCurveTo.SetOwner(segmentPath);
        this.GetGlyph().Path.Segments.Add(newCurveTo);
    }

    /// <summary>
    /// Adding close path
    /// </summary>
    /// <param name="closePath">Close path instruction.</param>
    public void AddClosePathSegment(PathOperation closePath)
    {
        ClosePath newClosePath = new ClosePath(closePath.GetX(), closePath.GetY());
        newClosePath.SetOwner(segmentPath);
        this.GetGlyph().Path.Segments.Add(newClosePath);
    }

    /// <summary>
    /// Copy all segments to the glyph.
    /// </summary>
    /// <param name="path">Path to copy from.</param>
    internal void CopySegments(SegmentPath path)
    {
        IPathSegment pathSegment = null;

        // Adds the source segment objects themselves, so both paths hold the same instances.
        foreach (IPathSegment segment in path.Segments)
        {
            pathSegment = segment;
            this.GetGlyph().Path.Segments.Add(pathSegment);
        }
    }

    /// <summary>
    /// Copy all segments to the glyph, shifted by the given offsets.
    /// </summary>
    /// <param name="path">Path to copy from.</param>
    /// <param name="shiftX">Shift along x.</param>
    /// <param name="shiftY">Shift along y.</param>
    internal void CopyShiftedSegments(SegmentPath path, double shiftX, double shiftY)
    {
        IPathSegment pathSegment = null;

        foreach (IPathSegment segment in path.Segments)
        {
            // Copies each segment before shifting, so the source path is left unchanged.
            IPathSegment newSegment = segment.Copy();
            pathSegment = newSegment;
            pathSegment.Shift(shiftX, shiftY);
            this.GetGlyph().Path.Segments.Add(pathSegment);
        }
    }
}
