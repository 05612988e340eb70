/*
 * Turns the coordinate rows of a Geom into drawable paths. BuildGeometry decides which
 * ShapeGeometry objects carry the geom's fill and its line. BuildPath walks the rows and hands
 * each one to this converter, and the Visit overloads append lines, Bezier segments, arcs and
 * spline polylines to the current GeometryPath. State is shared through fields, so BuildPath must
 * set currentPath, coordinates, the closure flags and the first subpath before any Visit runs;
 * most Visit overloads read and advance currentPoint as the pen position. Spline knots are
 * buffered and drawn by FlushSpline when a later segment row, a new SplineStart or the last row
 * arrives. Arrow heads become separate ShapeGeometry objects with their own transforms appended to
 * the shared Drawing2 list, while AddToDrawing places fill paths ahead of the line paths already
 * there.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using Aspose.Diagram;

/// <summary>
/// A geometry builder that calculates the render line.
/// </summary>
internal sealed class GeometryConverter : UnitConverter
{
    /// <summary>
    /// Current point.
    /// </summary>
    private PointF currentPoint;
    /// <summary>
    /// Current path instruction.
    /// </summary>
    private ShapeGeometry currentPath;
    /// <summary>
    /// Current render instruction.
    /// </summary>
    private GeometryPath currentGeometryPath;
    /// <summary>
    /// Current line format.
    /// </summary>
    private ArrowEndSpec lineFormat;
    /// <summary>
    /// Current render instructions collection.
    /// </summary>
    private Drawing2 drawing;
    /// <summary>
    /// Is the geometry a single closed path.
    /// </summary>
    private bool isClosedPath;
    /// <summary>
    /// Current coordinate collection.
    /// </summary>
    private CoordinateCollection coordinates;
    /// <summary>
    /// Current shape view.
    /// </summary>
    private ShapeView shapeView;
    /// <summary>
    /// Spline points.
    /// </summary>
    private PointF[] splinePoints;
    /// <summary>
    /// Is the geometry closed by a line.
    /// </summary>
    private bool isLineClosed;
    /// <summary>
    /// SplineStart Object
    /// </summary>
    private SplineStart splineStart;
    /// <summary>
    /// Current geometry instance.
    /// </summary>
    private Geom currentGeom;
    /// <summary>
    /// Fill path instruction.
    /// </summary>
    private ShapeGeometry fillPath;
    /// <summary>
    /// Line path instruction.
    /// </summary>
    private ShapeGeometry linePath;
    /// <summary>
    /// A shared fill path instruction.
    /// </summary>
    private ShapeGeometry sharedFillPath;
    /// <summary>
    /// A shared line path instruction.
    /// </summary>
    private ShapeGeometry sharedLinePath;
    /// <summary>
    /// The path instruction inserted last.
    /// </summary>
    private ShapeGeometry lastInsertedPath;
    /// <summary>
    /// Spline knots collection.
    /// </summary>
    private ArrayList splineKnots = new ArrayList();
    /// <summary>
    /// Geoms that were already processed.
    /// </summary>
    private ArrayList processedGeoms = new ArrayList();
    /// <summary>
    /// Geoms whose path is processed again.
    /// </summary>
    private ArrayList recycledGeoms = new ArrayList();

    /// <summary>
    /// Initializes a new instance of the GeometryConverter class.
    /// </summary>
    /// <param name="view">References to the shape view.</param>
    /// <param name="scaleFactor">Scale factor.</param>
    /// <param name="angle">Rotation angle.</param>
    /// <param name="format">The line format.</param>
    /// <param name="paths">Paths.</param>
    public GeometryConverter(ShapeView view, float scaleFactor, double angle, ArrowEndSpec format, Drawing2 paths)
        : base(scaleFactor, angle)
    {
        // The scale factor and angle go to the UnitConverter base. The inherited scale is what
        // BuildArrowHead divides line widths by and what IsScalableArrow requires to be exactly 1.
        // The drawing list is shared output: fill and line paths from BuildGeometry and every
        // arrow head built by the Visit overloads are added to it.
        shapeView = view;
        lineFormat = format;
        drawing = paths;
    }

    /// <summary>
    /// Generate line instructions.
    /// </summary>
    /// <param name="geom">geom.</param>
    /// <param name="path">Current path.</param>
    public void BuildGeometry(Geom geom, ShapeGeometry path)
    {
        // ignore the line point with image height or image width
        if (shapeView.GetShape().Type == TypeValue.Guide && geom.CoordinateCol.InfiniteLineCol.Count == geom.CoordinateCol.Count)
        {
            // A Guide shape in which every coordinate row also belongs to the infinite-line
            // collection yields nothing, and the geom is not even recorded as processed.
            return;
        }

        // A geom is built only once per converter unless an earlier call put it in recycledGeoms.
        // Nothing in this class removes an entry from that list, so a recycled geom is rebuilt on
        // every later call and always writes straight into the path it is given.
        if (processedGeoms.Contains(geom) && !recycledGeoms.Contains(geom))
        {
            return;
        }
        bool recyclePath = recycledGeoms.Contains(geom);

        if (!recyclePath)
        {
            // Only first-time geoms are recorded here; recycled ones were already added on their
            // first call.
            processedGeoms.Add(geom);
        }

        // currentGeom must be set before BuildPath runs, because the LineTo and arc visitors ask
        // it whether arrows apply and Visit(SplineKnot) uses its row count to spot the final knot.
        currentGeom = geom;

        if (IsConnectionBar(geom))
        {
            ShapeAttributeCollector collector = new ShapeAttributeCollector(shapeView.GetShape());
            new FormulaEvaluator2(collector);
            ShapeGeometryHelper.InheritGeometryValues(shapeView.GetShape(), geom, collector);
        }

        // Fill needs NoFill not set and a fill target on the path; line needs NoLine not set and a
        // line style (GetOwner3) on the path. When neither holds the method returns, but the geom
        // already counts as processed.
        bool useFill = geom.NoFill.Value != BOOL.True && path.GetGeometryTarget() != null;
        bool useLine = geom.NoLine.Value != BOOL.True && path.GetOwner3() != null;
        if (useFill == false && useLine == false)
            return;

        // fill and line name the ShapeGeometry objects that will receive this geom's segments;
        // they can be one object, two objects, or null for an unused role. Example: geoms A and B
        // with paths pA and pB of equal fill and line. For A nothing is recorded yet, so pA takes
        // both roles and becomes fillPath and linePath. For B, HasSameFill and HasSameLine both
        // match pA, so B's segments are appended to pA as another subpath and pB is left unused.
        ShapeGeometry fill = null, line = null;
        // A recycled geom bypasses all sharing: its own path takes whichever roles are enabled,
        // unchanged.
        if (recyclePath)
        {
            if (useFill)
                fill = path;
            if (useLine)
                line = path;
        }
        else
        {
            // fillPath and linePath hold the first paths that took the fill and line roles in this
            // converter. They are read before any reassignment, so the checks below compare
            // against the state left by earlier geoms.
            ShapeGeometry previousFill = fillPath;
            ShapeGeometry previousLine = linePath;

            if (useFill)
            {
                // First fill of this converter. If the given path is already the line path of an
                // earlier geom, a new ShapeGeometry copying its fill target and fill mode takes
                // the fill, keeping that line path unfilled; otherwise the path itself fills.
                if (previousFill == null)
                {
                    if (object.ReferenceEquals(path, previousLine))
                    {
                        fillPath = new ShapeGeometry();
                        fillPath.SetGeometryTarget(path.GetGeometryTarget());
                        fillPath.SetFillMode(path.GetFillMode());
                        fill = fillPath;
                    }
                    else
                        fill = path;
                }
                else
                {
                    // Reuse the earlier fill path when its fill equals this path's fill. A geom
                    // without a line is not merged into an earlier fill path that also carries a
                    // line style.
                    bool useSame = HasSameFill(previousFill, path);
                    if (!useLine && previousFill.GetOwner3() != null)
                        useSame = false;
                    if (useSame)
                        fill = previousFill;
                    else if (!useLine)
                    {
                        // A fill-only geom whose fill differs goes to sharedFillPath while that
                        // path's fill still matches. Otherwise a new shared fill path copying the
                        // fill target and fill mode replaces the old reference.
                        if (sharedFillPath != null && HasSameFill(sharedFillPath, path))
                            fill = sharedFillPath;
                        else
                        {
                            sharedFillPath = new ShapeGeometry();
                            sharedFillPath.SetGeometryTarget(path.GetGeometryTarget());
                            sharedFillPath.SetFillMode(path.GetFillMode());
                            fill = sharedFillPath;
                        }
                    }
                    else
                    {
                        // A differing fill on a geom that also has a line keeps its own path. The
                        // geom is marked for recycling, so later calls with it are rebuilt rather
                        // than skipped.
                        fill = path;
                        recycledGeoms.Add(geom);
                    }
                }
            }
            if (useLine)
            {
                if (previousLine == null)
                {
                    // First line of this converter. The path keeps the line when it has just
                    // become the first fill path in this call, giving the one-path-for-both case
                    // of the first geom.
                    if (object.ReferenceEquals(fill, path) && useFill && previousFill == null)
                        line = path;
                    else if (object.ReferenceEquals(path, previousFill))
                    {
                        if (sharedLinePath != null && HasSameLine(sharedLinePath.GetOwner3(), path.GetOwner3()))
                            line = sharedLinePath;
                        else
                        {
                            sharedLinePath = new ShapeGeometry();
                            sharedLinePath.SetOwner(path.GetOwner3());
                            sharedLinePath.SetFillMode(path.GetFillMode());
                            line = sharedLinePath;
                        }
                    }
                    else
                        line = path;
                }
                else
                {
                    // Mirror of the fill case: reuse the earlier line path when the line style
                    // matches, unless this geom has no fill and the earlier line path also carries
                    // a fill target.
                    bool useSame = HasSameLine(previousLine.GetOwner3(), path.GetOwner3());
                    if (!useFill && previousLine.GetGeometryTarget() != null)
                        useSame = false;
                    if (useSame)
                        line = previousLine;
                    else if (!useFill)
                    {
                        // A line-only geom with a different style shares sharedLinePath while its
                        // style matches; otherwise a new shared line path replaces it.
                        if (sharedLinePath != null && HasSameLine(sharedLinePath.GetOwner3(), path.GetOwner3()))
                            line = sharedLinePath;
                        else
                        {
                            sharedLinePath = new ShapeGeometry();
                            sharedLinePath.SetOwner(path.GetOwner3());
                            sharedLinePath.SetFillMode(path.GetFillMode());
                            line = sharedLinePath;
                        }
                    }
                    else
                    {
                        // Different line style with a fill present: the path keeps the line itself
                        // and the geom is marked for recycling.
                        line = path;
                        recycledGeoms.Add(geom);
                    }
                }
            }
            // When the path itself took the fill and is, or now becomes, fillPath, its line style
            // is cleared if the line role went to another object. The outline then comes only from
            // that other object.
            if (useFill && object.ReferenceEquals(fill, path))
            {
                if (previousFill == null || object.ReferenceEquals(path, fillPath))
                {
                    if (previousFill == null)
                        fillPath = path;
                    if (!object.ReferenceEquals(line, path)) // don't take the line from self!
                        path.SetOwner((LineStyle2)null);
                }
            }
            // Same rule for the line role: a path kept as linePath loses its fill target when
            // another object carries this geom's fill.
            if (useLine && object.ReferenceEquals(line, path))
            {
                if (previousLine == null || object.ReferenceEquals(path, linePath))
                {
                    if (previousLine == null)
                        linePath = path;
                    if (!object.ReferenceEquals(fill, path)) // don't take the fill from self!
                        path.SetGeometryTarget((MarkupNode)null);
                }
            }
        }
        // One object holding both roles gets the segments once; separate objects each get a full
        // copy of the geom's subpaths.
        if ((fill != null) && (line != null) && object.ReferenceEquals(fill, line))
        {
            BuildPath(geom, fill);
        }
        else
        {
            if (fill != null)
            {
                BuildPath(geom, fill);
            }
            if (line != null)
            {
                BuildPath(geom, line);
            }
        }
        // Fill paths go through AddToDrawing, which orders them ahead of line paths. A line path
        // is appended only once, and never when it is the fill object already placed.
        if (fill != null)
        {
            AddToDrawing(fill);
        }
        if (line != null && !object.ReferenceEquals(line, fill) && !drawing.Contains(line))
        {
            drawing.Add2(line);
        }
    }

    /// <summary>
    /// Start to build the render line, internal method.
    /// </summary>
    /// <param name="geom">geom instance.</param>
    /// <param name="path">path instance.</param>
    private void BuildPath(Geom geom, ShapeGeometry path)
    {
        // Each build starts the pen at the origin. isClosedPath needs a single subpath whose end
        // equals its start; isLineClosed also needs a MoveTo or RelMoveTo first row and a LineTo
        // or RelLineTo last row.
        currentPoint = new PointF();
        currentPath = path;
        isClosedPath = IsSinglePathClosed(geom);
        if (isClosedPath)
        {
            isLineClosed = IsLinePathClosed(geom);
        }
        else
        {
            isLineClosed = false;
        }
        // The filled and locked flags are set only while the path is still empty, that is, for the
        // first geom built into it; both are rechecked after the rows are visited. Locked marks a
        // geom whose first row is an Ellipse.
        path.SetFilled(isLineClosed && path.Count() == 0);
        path.SetLocked(IsEllipse(geom) && path.Count() == 0);
        // The first row is read without a count check, so the geom needs at least one row. Without
        // a leading MoveTo the segment visitors would have no currentGeometryPath to append to.
        if (!(geom.CoordinateCol[0] is MoveTo))
        {
            // Create a missing path because actual path doesn't start with a MoveTo coordinate.
            currentGeometryPath = new GeometryPath();
            currentPath.Add2(currentGeometryPath);
        }

        RelMoveTo relMoveToTemp;
        Coordinate coordinatceTemp;

        // When the shape's BelongsToSM returns true, rows whose IX is 2 are left out; deleted rows
        // are always left out.
        bool isRemove = shapeView.GetShape().BelongsToSM();
        coordinates = geom.CoordinateCol;
        for (int i = 0; i < geom.CoordinateCol.Count; i++)
        {
            Coordinate coordinate = geom.CoordinateCol[i];
            if (isRemove && coordinate.IX == 2)
                continue;
            if (coordinate.Del == BOOL.True)
            {
                continue;
            }
            else
            {
                if (coordinate is SplineStart)
                {
                    splinePoints = new PointF[geom.CoordinateCol.Count];
                }
                // A RelMoveTo between other rows that lands within 0.001 on each axis on the end
                // of the preceding relative line, curve or arc is skipped. Drawing then continues
                // in the same subpath instead of starting a new one. Example: RelLineTo (0.5, 1)
                // followed by RelMoveTo (0.5, 1) is skipped; RelMoveTo (0.5, 0.9) is not.
                if (coordinate is RelMoveTo && i < geom.CoordinateCol.Count - 1 && i > 0)
                {
                    relMoveToTemp = (RelMoveTo)coordinate;
                    coordinatceTemp = geom.CoordinateCol[i - 1];
                    if (coordinatceTemp is RelCubBezTo)
                    {
                        RelCubBezTo rcb = (RelCubBezTo)coordinatceTemp;
                        if (Math.Abs(rcb.X.Value - relMoveToTemp.X.Value) < 0.001 && Math.Abs(rcb.Y.Value - relMoveToTemp.Y.Value) < 0.001)
                        {
                            continue;
                        }
                    }
                    else if (coordinatceTemp is RelQuadBezTo)
                    {
                        RelQuadBezTo rqb = (RelQuadBezTo)coordinatceTemp;
                        if (Math.Abs(rqb.X.Value - relMoveToTemp.X.Value) < 0.001 && Math.Abs(rqb.Y.Value - relMoveToTemp.Y.Value) < 0.001)
                        {
                            continue;
                        }
                    }
                    else if (coordinatceTemp is RelLineTo)
                    {
                        RelLineTo rlt = (RelLineTo)coordinatceTemp;
                        if (Math.Abs(rlt.X.Value - relMoveToTemp.X.Value) < 0.001 && Math.Abs(rlt.Y.Value - relMoveToTemp.Y.Value) < 0.001)
                        {
                            continue;
                        }
                    }
                    else if (coordinatceTemp is RelEllipticalArcTo)
                    {
                        RelEllipticalArcTo reat = (RelEllipticalArcTo)coordinatceTemp;
                        if (Math.Abs(reat.X.Value - relMoveToTemp.X.Value) < 0.001 && Math.Abs(reat.Y.Value - relMoveToTemp.Y.Value) < 0.001)
                        {
                            continue;
                        }
                    }
                }
                // The row is handed to this converter through Accept; the Visit overloads below
                // append its segments and move currentPoint.
                coordinate.Accept(this);
            }
        }
        // With rounding on a closed path that starts with a move followed by a line, the first
        // point of the first PointPath is overwritten. It becomes the final pen position
        // multiplied by 72, joining the start of the outline to where the last corner left the
        // pen.
        if (isClosedPath && geom.CoordinateCol.Count > 1 && lineFormat.GetRounding() > 0f)
        {
            if ((geom.CoordinateCol[0] is MoveTo || geom.CoordinateCol[0] is RelMoveTo) && (geom.CoordinateCol[1] is LineTo || geom.CoordinateCol[1] is RelLineTo))
            {
                if (currentGeometryPath.GetItems().Count > 0)
                {
                    object o = currentGeometryPath.GetItems()[0];
                    if (o is PointPath)
                    {
                        PointPath pointPath = (PointPath)o;
                        pointPath.GetPoints()[0] = new PointF(currentPoint.X * 72f, currentPoint.Y * 72f);
                    }
                }
            }
        }

        // With a single subpath its closed state follows isClosedPath; with several, only the
        // LineTo visits of a closed path mark subpaths closed.
        if (currentPath.Count() == 1)
        {
            currentGeometryPath.Closed(isClosedPath);
        }

        // The filled flag survives only with exactly four LineTo rows: bounds take the fourth
        // LineTo as location and the second as size, both times 72. Example: MoveTo (0,0) and
        // LineTo rows (2,0), (2,1), (0,1), (0,0) give bounds (0, 0, 144, 72). Any other count
        // clears the flag.
        if (path.IsFilled())
        {
            if (geom.CoordinateCol.LineToCol.Count == 4)
            {
                path.SetBounds(new RectangleF((float)geom.CoordinateCol.LineToCol[3].X.Value * 72f, (float)geom.CoordinateCol.LineToCol[3].Y.Value * 72f, (float)geom.CoordinateCol.LineToCol[1].X.Value * 72f, (float)geom.CoordinateCol.LineToCol[1].Y.Value * 72f));
            }
            else
            {
                path.SetFilled(false);
            }
        }

        // A locked path that ended up with exactly one item takes a clone of the geom's first
        // Ellipse row.
        if (path.IsLocked() && path.GetItems().Count == 1)
        {
            path.SetEllipse(new Ellipse());
            path.SetEllipse((Ellipse)geom.CoordinateCol.EllipseCol[0].Clone());
        }
    }

    /// <summary>
    /// Add the path to the drawing in the proper order.
    /// </summary>
    /// <param name="path">path instance.</param>
    private void AddToDrawing(ShapeGeometry path)
    {
        // A path already in the list keeps its position; adding it again does nothing.
        if (drawing.Contains(path))
        {
            return;
        }
        ArrayList items = drawing.GetItems();
        // Consecutive fill paths are chained. Each goes right after the previously inserted one,
        // keeping their order, as long as that one is still in the list.
        if (lastInsertedPath != null)
        {
            int p = items.IndexOf(lastInsertedPath);
            if (p >= 0)
            {
                drawing.Insert(p + 1, path);
                lastInsertedPath = path;
                return;
            }
        }
        // Otherwise the fill goes before the earliest of linePath and sharedLinePath in the list.
        // Example: list [L, X] with linePath L at index 0 gives [F, L, X]. With neither present
        // the fill is appended.
        int u = -1;
        foreach (ShapeGeometry other in new ShapeGeometry[] { linePath, sharedLinePath })
        {
            if (other != null && !object.ReferenceEquals(other, path))
            {
                int p = items.IndexOf(other);
                if (p >= 0)
                {
                    if (u < 0 || p < u)
                    {
                        u = p;
                    }
                }
            }
        }
        if (u >= 0)
        {
            drawing.Insert(u, path);
        }
        else
        {
            drawing.Add2(path);
        }
        lastInsertedPath = path;
    }

    /// <summary>
    /// Check whether two paths have the same fill.
    /// </summary>
    /// <param name="first">First path.</param>
    /// <param name="second">Second path.</param>
    private bool HasSameFill(ShapeGeometry first, ShapeGeometry second)
    {
        // The same target object, including both null, counts as equal. Otherwise only two solid
        // fills can match, and then by equal R, G, B and A; any other fill kind or a null on one
        // side is treated as different.
        if (object.ReferenceEquals(first.GetGeometryTarget(), second.GetGeometryTarget()))
        {
            return true;
        }
        SolidFillShape g1 = (object)first.GetGeometryTarget() as SolidFillShape;
        SolidFillShape g2 = (object)second.GetGeometryTarget() as SolidFillShape;
        if (g1 == null || g2 == null)
        {
            return false;
        }
        return g1.GetShape().GetR() == g2.GetShape().GetR() &&
               g1.GetShape().GetG() == g2.GetShape().GetG() &&
               g1.GetShape().GetB() == g2.GetShape().GetB() &&
               g1.GetShape().GetA() == g2.GetShape().GetA();
    }

    /// <summary>
    /// Check whether two line styles are the same.
    /// </summary>
    /// <param name="lineFirst"></param>
    /// <param name="lineAfter"></param>
    /// <returns></returns>
    private bool HasSameLine(LineStyle2 lineFirst, LineStyle2 lineAfter)
    {
        // The same object or both null is equal; exactly one null is different.
        if (object.ReferenceEquals(lineFirst, lineAfter))
            return true;
        if (lineFirst == null || lineAfter == null)
            return false;
        // Every scalar setting of the style must match exactly, including width, scale, caps, join
        // and dash offset.
        if (lineFirst.GetWidth() != lineAfter.GetWidth()
            || lineFirst.GetScale() != lineAfter.GetScale()
            || lineFirst.GetDashStyle() != lineAfter.GetDashStyle()
            || lineFirst.GetMiterLimit() != lineAfter.GetMiterLimit()
            || lineFirst.GetDashOffset() != lineAfter.GetDashOffset()
            || lineFirst.GetAlignment() != lineAfter.GetAlignment()
            || lineFirst.GetDashCap() != lineAfter.GetDashCap()
            || lineFirst.GetFill() != lineAfter.GetFill()
            || lineFirst.GetEndCap() != lineAfter.GetEndCap()
            || lineFirst.GetStartCap() != lineAfter.GetStartCap()
            || lineFirst.GetLineJoin() != lineAfter.GetLineJoin())
            return false;
        // Distinct brushes match only when both are solid fills of equal RGBA.
        if (!object.ReferenceEquals(lineFirst.GetBrush(), lineAfter.GetBrush()))
        {
            SolidFillShape lineFirstFill = (object)lineFirst.GetBrush() as SolidFillShape;
            SolidFillShape lineAfterFill = (object)lineAfter.GetBrush() as SolidFillShape;
            if (lineFirstFill == null || lineAfterFill == null)
                return false;
            if (lineFirstFill.GetShape().GetR() != lineAfterFill.GetShape().GetR() ||
                lineFirstFill.GetShape().GetG() != lineAfterFill.GetShape().GetG() ||
                lineFirstFill.GetShape().GetB() != lineAfterFill.GetShape().GetB() ||
                lineFirstFill.GetShape().GetA() != lineAfterFill.GetShape().GetA())
                return false;
        }
        // Dash patterns are compared by value when both exist. A [3, 1] array matches a separate
        // [3, 1] array but not [3, 1, 1]. If either pattern is null, both must be null.
        if (lineFirst.GetDashPattern() != null && lineAfter.GetDashPattern() != null)
        {
            if (lineFirst.GetDashPattern().Length != lineAfter.GetDashPattern().Length)
                return false;
            for (int i = 0; i < lineFirst.GetDashPattern().Length; ++i)
            {
                if (lineFirst.GetDashPattern()[i] != lineAfter.GetDashPattern()[i])
                {
                    return false;
                }
            }
        }
        else
        {
            if (!object.ReferenceEquals(lineFirst.GetDashPattern(), lineAfter.GetDashPattern()))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Build coordinate.
    /// </summary>
    /// <param name="coordinate">Coordinate Object.</param>
    public void Visit(Coordinate coordinate)
    {
    }

    /// <summary>
    /// Build Relmoveto.
    /// </summary>
    /// <param name="relMoveTo">RelMoveTo Object.</param>
    public void Visit(RelMoveTo relMoveTo)
    {
        // Relative coordinates are multiplied by the view width and height to get an absolute
        // move. Example: (0.5, 0.25) in a 2 by 4 view becomes MoveTo (1, 1).
        MoveTo moveTo = new MoveTo();
        moveTo.X.Value = relMoveTo.X.Value * shapeView.GetWidth();
        moveTo.Y.Value = relMoveTo.Y.Value * shapeView.GetHeight();
        Visit(moveTo);
    }

    /// <summary>
    /// Build Relineto.
    /// </summary>
    /// <param name="relLineTo">RelLineTo Object.</param>
    public void Visit(RelLineTo relLineTo)
    {
        // ToLineTo also copies IX, so the position-based lookups of the LineTo visitor (fillets,
        // previous lines) still work for relative rows.
        Visit(ToLineTo(relLineTo));
    }

    /// <summary>
    /// Build RelEllipticalArcTo.
    /// </summary>
    /// <param name="relArc">RelEllipticalArcTo Object.</param>
    public void Visit(RelEllipticalArcTo relArc)
    {
        // X and A are scaled by the width and Y and B by the height; C and D are copied unscaled.
        EllipticalArcTo eatObj = new EllipticalArcTo();
        eatObj.X.Value = relArc.X.Value * shapeView.GetWidth();
        eatObj.Y.Value = relArc.Y.Value * shapeView.GetHeight();
        eatObj.A.Value = relArc.A.Value * shapeView.GetWidth();
        eatObj.B.Value = relArc.B.Value * shapeView.GetHeight();
        eatObj.C.Value = relArc.C.Value;
        eatObj.D.Value = relArc.D.Value;
        Visit(eatObj);
    }

    /// <summary>
    /// Build Relquadbezto.
    /// </summary>
    /// <param name="relQuadBezTo">RelQuadBezTo Object.</param>
    public void Visit(RelQuadBezTo relQuadBezTo)
    {
        // Pending spline knots are flushed first so the spline ends where this curve begins; the
        // other segment visitors do the same.
        if (splineKnots.Count > 0)
        {
            FlushSpline();
        }

        // A three-point Bezier runs from the pen through the scaled control point (A, B) to the
        // scaled end (X, Y), which becomes the new pen position.
        currentGeometryPath.Add2(new BezierSegment2(currentPoint, new PointF((float)(relQuadBezTo.A.Value * shapeView.GetWidth()), (float)(relQuadBezTo.B.Value * shapeView.GetHeight())), new PointF((float)(relQuadBezTo.X.Value * shapeView.GetWidth()), (float)(relQuadBezTo.Y.Value * shapeView.GetHeight()))));
        currentPoint = new PointF((float)(relQuadBezTo.X.Value * shapeView.GetWidth()), (float)(relQuadBezTo.Y.Value * shapeView.GetHeight()));
    }

    /// <summary>
    /// Build Relcubbezto.
    /// </summary>
    /// <param name="relCubBezTo">RelCubBezTo Object.</param>
    public void Visit(RelCubBezTo relCubBezTo)
    {
        if (splineKnots.Count > 0)
        {
            FlushSpline();
        }

        // An unset X or Y is written back as 0 on the row itself before scaling.
        if (relCubBezTo.Y.IsDefault)
        {
            relCubBezTo.Y.Value = 0;
        }
        if (relCubBezTo.X.IsDefault)
        {
            relCubBezTo.X.Value = 0;
        }
        // A four-point Bezier: the pen, control points (A, B) and (C, D), and end (X, Y), each
        // scaled by the view size.
        currentGeometryPath.Add2(new BezierSegment2(currentPoint, new PointF((float)(relCubBezTo.A.Value * shapeView.GetWidth()), (float)(relCubBezTo.B.Value * shapeView.GetHeight())), new PointF((float)(relCubBezTo.C.Value * shapeView.GetWidth()), (float)(relCubBezTo.D.Value * shapeView.GetHeight())), new PointF((float)(relCubBezTo.X.Value * shapeView.GetWidth()), (float)(relCubBezTo.Y.Value * shapeView.GetHeight()))));
        currentPoint = new PointF((float)(relCubBezTo.X.Value * shapeView.GetWidth()), (float)(relCubBezTo.Y.Value * shapeView.GetHeight()));
    }

    /// <summary>
    /// Build moveto.
    /// </summary>
    /// <param name="moveTo">MoveTo Object.</param>
    public void Visit(MoveTo moveTo)
    {
        if (splineKnots.Count > 0)
        {
            FlushSpline();
        }
        // Every move opens a new subpath in the current ShapeGeometry.
        currentGeometryPath = new GeometryPath();
        currentPath.Add2(currentGeometryPath);

        float pointX = (float)moveTo.X.Value;
        float pointY = (float)moveTo.Y.Value;
        // On a closed line path with rounding, the start slides along the first LineTo by the
        // rounding amount so the first corner can later be filleted. The slide is capped by half
        // the distances to the first LineTo and to lineNext, two rows back in wrap-around order.
        // Example: MoveTo (0,0), LineTo (0,2), (2,2), (2,0), (0,0), rounding 0.3: lineNext is
        // (2,0), both caps give 0.3, and the start becomes (0, 0.3).
        if (isLineClosed && lineFormat.GetRounding() > 0f && coordinates.LineToCol.Count > 0)
        {
            LineTo lineRefer = coordinates.LineToCol[0];
            LineTo lineReferNew = GetPreviousLineTo(lineRefer);
            LineTo lineNext = GetPreviousLineTo(lineReferNew);

            // A first edge sharing X is vertical, so the shift is along Y toward it; one sharing Y
            // shifts along X instead.
            if (moveTo.X.Value == lineRefer.X.Value)
            {
                // Vertical
                float decreaseT = lineFormat.GetRounding();
                if (lineNext != null && lineRefer != null)
                {
                    decreaseT = Math.Min(GetRoundingLength(lineRefer.Y.Value, moveTo.Y.Value), GetRoundingLength(lineNext.X.Value, moveTo.X.Value));
                }
                if (lineRefer.Y.Value > moveTo.Y.Value)
                    pointY += decreaseT;
                else
                    pointY -= decreaseT;
            }
            else if (moveTo.Y.Value == lineRefer.Y.Value)
            {
                // horizontal
                float decreaseT = lineFormat.GetRounding();
                if (lineNext != null && lineRefer != null)
                {
                    decreaseT = Math.Min(GetRoundingLength(lineRefer.X.Value, moveTo.X.Value), GetRoundingLength(lineNext.Y.Value, moveTo.Y.Value));
                }
                if (lineRefer.X.Value > moveTo.X.Value)
                    pointX += decreaseT;
                else
                    pointX -= decreaseT;
            }
        }

        // On a closed line path that contains arcs, a later move sitting exactly at the corner
        // between the LineTo rows at positions IX-2 and IX is drawn as a line to that point. The
        // corner test is the same Y as the first row and the same X as the second.
        if (isLineClosed && moveTo.IX > 2 && coordinates.ArcToCol.Count > 0)
        {
            Coordinate coordinatePreMoveTo = coordinates[moveTo.IX - 2];
            Coordinate coordinateNextMoveTo = coordinates[moveTo.IX];
            if (coordinatePreMoveTo is LineTo && coordinateNextMoveTo is LineTo
                && moveTo.Y.Value == ((LineTo)coordinatePreMoveTo).Y.Value && moveTo.X.Value == ((LineTo)coordinateNextMoveTo).X.Value)
            {
                LineTo lto = new LineTo();
                lto.X.Value = moveTo.X.Value;
                lto.Y.Value = moveTo.Y.Value;
                Visit(lto);
                return;
            }
        }

        // The pen ends at the possibly shifted start.
        currentPoint = new PointF(pointX, pointY);
    }

    /// <summary>
    /// Build lineto.
    /// </summary>
    /// <param name="lineTo">LineTo Object.</param>
    public void Visit(LineTo lineTo)
    {
        if (splineKnots.Count > 0)
        {
            FlushSpline();
        }
        ShapeGeometry fillPathFirst, fillPathSecond;
        float b, fb;
        PointF line = new PointF((float)lineTo.X.Value, (float)lineTo.Y.Value);

        // Targets more than 1000 times the page width or height away from the origin are dropped:
        // nothing is drawn and the pen stays. Example: on a page 8.5 wide, a LineTo with X of 9000
        // is ignored.
        if (shapeView.GetPage() != null)
        {
            if (Math.Abs(line.X) > shapeView.GetPage().PageSheet.PageProps.PageWidth.Value * 1000 ||
                Math.Abs(line.Y) > shapeView.GetPage().PageSheet.PageProps.PageHeight.Value * 1000)
            {
                return;
            }
        }
        // b and fb are the lengths trimmed from the start and end of the segment to make room for
        // arrow heads; both stay 0 without arrows and on closed paths.
        fillPathFirst = new ShapeGeometry();
        fillPathSecond = new ShapeGeometry();
        b = 0;
        fb = 0;

        if (!isClosedPath)
        {
            // A begin arrow is drawn only when this segment starts at the first move or at any
            // RelMoveTo point, or when the geometry is just a move and one line. For a scalable
            // arrow type with width times 72 above 1, the arrow's own transform already scales it,
            // so its stroke width is zeroed.
            if (currentGeom.HasArrows())
            {
                if (IsAtFirstMoveTo(lineTo) || IsSingleLine())
                {
                    b = BuildArrowHead(fillPathFirst, currentPoint, true);
                    if (fillPathFirst.Count() > 0)
                    {
                        fillPathFirst.SetTransform(BuildArrowTransform(shapeView.GetShape(), fillPathFirst.GetOwner3().GetWidth(), currentPoint, line, true));
                        float sW = fillPathFirst.GetOwner3().GetWidth();
                        if (sW * 72 > 1 && IsScalableArrow(lineFormat.GetBeginArrow()))
                        {
                            fillPathFirst.GetOwner3().SetWidth(0f);
                        }
                        drawing.Add2(fillPathFirst);
                    }
                }
            }
            // The end arrow is decided separately: this line must end where the last line row
            // ends, or the geometry must be a single line.
            if (currentGeom.HasArrows() && (IsLastLineTo(lineTo) || IsSingleLine()))
            {
                fb = BuildArrowHead(fillPathSecond, line, false);
                if (fillPathSecond.Count() > 0)
                {
                    fillPathSecond.SetTransform(BuildArrowTransform(shapeView.GetShape(), fillPathSecond.GetOwner3().GetWidth(), currentPoint, line, false));
                    float sW = fillPathSecond.GetOwner3().GetWidth();
                    if (sW * 72 > 1 && IsScalableArrow(lineFormat.GetEndArrow()))
                    {
                        fillPathSecond.GetOwner3().SetWidth(0f);
                    }
                    drawing.Add2(fillPathSecond);
                }
            }
        }
        else
        {
            // Closed paths get no arrows and mark the current subpath closed.
            currentGeometryPath.Closed(true);
        }

        PointF p1, p2;

        // A horizontal segment is trimmed along X in its travel direction. Example: (0,1) to (4,1)
        // with b 0.2 and fb 0.3 draws (0.2,1) to (3.7,1).
        if (Math.Abs(currentPoint.Y - line.Y) < 0.00001)
        {
            if (line.X >= currentPoint.X)
            {
                p1 = new PointF(currentPoint.X + b, currentPoint.Y);
                p2 = new PointF(line.X - fb, line.Y);
            }
            else
            {
                p1 = new PointF(currentPoint.X - b, currentPoint.Y);
                p2 = new PointF(line.X + fb, line.Y);
            }
        }
        else
        {
            // Arrow types 13 and 39 keep trims only in the vertical case. Y always differs in this
            // branch, so b is dropped, and fb is dropped unless the segment is exactly vertical.
            if (lineFormat.GetBeginArrow() == 13 || lineFormat.GetEndArrow() == 13 || lineFormat.GetEndArrow() == 39)
            {
                if (currentPoint.X != line.X)
                {
                    fb = 0;
                }
                if (currentPoint.Y != line.Y)
                {
                    b = 0;
                }
            }

            // Other segments are trimmed along Y only, in their travel direction. Example: (1,0)
            // to (1,3) with b 0.2 and fb 0.3 draws (1,0.2) to (1,2.7).
            float v = currentPoint.Y < line.Y ? 1f : -1f;
            p1 = new PointF(currentPoint.X, currentPoint.Y + v * b);
            p2 = new PointF(line.X, line.Y - v * fb);
        }
        // The fillet builder starts from the trimmed start point.
        currentPoint = p1;

        // Without rounding, or when no fillet fits, the straight segment is drawn and the pen
        // moves to the untrimmed target. A fillet instead leaves the pen at its tangent point on
        // the next edge.
        if (lineFormat.GetRounding() <= 0.00001 || !TryBuildFillet(lineTo))
        {
            currentGeometryPath.AppendLine(p1, p2);
            currentPoint = line;
        }
    }

    /// <summary>
    /// Build ArcTo.
    /// </summary>
    /// <param name="arcTo">ArcTo Object.</param>
    public void Visit(ArcTo arcTo)
    {
        if (splineKnots.Count > 0)
        {
            FlushSpline();
        }
        PointF line = new PointF((float)arcTo.X.Value, (float)arcTo.Y.Value);
        // ect is the end point times 72, the pivot for the end arrow rotation.
        PointF ect = new PointF((float)arcTo.X.Value * 72, (float)arcTo.Y.Value * 72);
        PointF p0 = currentPoint;
        ShapeGeometry fillPathStart = new ShapeGeometry();
        ShapeGeometry fillPathEnd = new ShapeGeometry();
        // Trim lengths are computed for both ends, even though the arrow paths are added to the
        // drawing only for the second row and the last row.
        float startT = BuildArrowHead(fillPathStart, p0, true);
        float endT = BuildArrowHead(fillPathEnd, line, false);

        // chord is the straight distance to the end; bow (A) is the arc's bulge from that chord,
        // and its sign picks the side.
        float chord = GetDistance(p0, line);
        float bow = (float)arcTo.A.Value;
        // No bulge, an unset bulge or a zero chord falls back to a straight line trimmed along X
        // by the arrow lengths.
        if (bow == 0f || arcTo.A.IsDefault || chord == 0f)
        {
            PointF tf = new PointF(p0.X + startT, p0.Y);
            PointF tf2 = new PointF(line.X - endT, line.Y);
            currentGeometryPath.AppendLine(tf, tf2);
        }
        else
        {
            // This is the radius of the circle through both ends with the given bulge, (4h² + c²)
            // / (8|h|). Example: chord 2 and bow 1 give radius 1, a half circle; chord 2 and bow
            // 0.5 give 1.25.
            float radius = (4f * bow * bow + chord * chord) / (8f * Math.Abs(bow));
            PointF middle = GetMidPoint(p0, line);
            // toLocal moves the chord midpoint to the origin, rotates by the chord direction and
            // mirrors X for a negative bow, so the rest works with a positive bulge. rReverse
            // later undoes these steps in reverse order.
            TransformMatrix toLocal = new TransformMatrix();
            toLocal.Translate(-middle.X, -middle.Y);
            float cosa = (line.X - p0.X) / chord;
            float sina = (line.Y - p0.Y) / chord;
            TransformMatrix rotation = new TransformMatrix(sina, cosa, -cosa, sina, 0, 0);
            toLocal.Multiply(rotation, MatrixOrder.Append);
            toLocal.Scale(bow < 0f ? -1f : 1f, 1f, MatrixOrder.Append);
            PointF localStart = toLocal.TransformPoint(p0);
            PointF localEnd = toLocal.TransformPoint(line);
            // This square bounds the circle centred at (|bow| - radius, 0). By the radius formula
            // it passes through (0, ±chord/2) and reaches x = |bow|, which is the arc as seen in
            // the local frame.
            RectangleF rect = new RectangleF(new PointF(Math.Abs(bow) - 2f * radius, -radius), new SizeF(2f * radius, 2f * radius));

            // baseAngle and halfAngle set the arrow rotations; halfAngle is asin((radius - |bow|)
            // / radius), 0 for a half circle. The fixed extra offset applies when the bulge
            // exceeds half the chord.
            double baseAngle = bow < 0f ? Math.PI / 2 : -Math.PI / 2;
            if (Math.Abs(bow) > chord / 2f)
            {
                baseAngle += 0.12566370614359174;
            }
            double halfAngle = Math.Asin((radius - Math.Abs(bow)) / radius);
            // A non-numeric halfAngle drops the row: nothing is drawn, the pen does not move and
            // no arrow is added.
            if (double.IsNaN(halfAngle))
            {
                return;
            }
            double startAngle;
            // The start arrow rotates about p0 by baseAngle and halfAngle plus the chord's tilt,
            // taken from the change in |Y| over the chord.
            if (bow < 0f)
            {
                startAngle = baseAngle - halfAngle + Math.Asin((Math.Abs(line.Y) - Math.Abs(p0.Y)) / chord);
            }
            else
            {
                startAngle = baseAngle + halfAngle + Math.Asin((Math.Abs(line.Y) - Math.Abs(p0.Y)) / chord);
            }
            fillPathStart.SetTransform(new TransformMatrix());
            fillPathStart.GetDocument().RotateAt((float)UnitConverter3.ToDegrees(startAngle), p0, MatrixOrder.Append);

            // The end arrow angle mirrors the start angle about that tilt. It turns by half a turn
            // when the arc runs toward smaller X, or when the end Y is negative and the angle lies
            // between 90 and 180 degrees.
            double endAngle = -startAngle + 2d * Math.Asin((Math.Abs(line.Y) - Math.Abs(p0.Y)) / chord);
            float endDegrees = (float)UnitConverter3.ToDegrees(endAngle);
            if (p0.X > line.X || endDegrees > 90f && endDegrees < 180f && arcTo.Y.Value < 0d)
            {
                endAngle += Math.PI;
            }
            fillPathEnd.SetTransform(new TransformMatrix());
            fillPathEnd.GetDocument().RotateAt((float)UnitConverter3.ToDegrees(endAngle), ect, MatrixOrder.Append);

            // The local end points are pushed along X by each trim divided by cos(halfAngle),
            // shortening the arc for the arrow heads.
            PointF arcStart = new PointF(localStart.X + (float)(startT / Math.Cos(halfAngle)), localStart.Y);
            PointF arcEnd = new PointF(localEnd.X + (float)(endT / Math.Cos(halfAngle)), localEnd.Y);
            ArcGeometry arc = new ArcGeometry(rect, arcStart, arcEnd);
            BezierSegment[] points = arc.GetBezierSegments();

            // rReverse applies the mirror, the inverse rotation (the transposed matrix) and the
            // translation back to the midpoint, returning each Bezier segment to the original
            // coordinates.
            TransformMatrix rotationBack = new TransformMatrix(sina, -cosa, cosa, sina, 0, 0);
            TransformMatrix rReverse = new TransformMatrix();
            rReverse.Scale(bow < 0f ? -1f : 1f, 1f, MatrixOrder.Append);
            rReverse.Multiply(rotationBack, MatrixOrder.Append);
            rReverse.Translate(middle.X, middle.Y, MatrixOrder.Append);

            for (int i = 0; i < points.Length; i++)
            {
                BezierSegment2 c = new BezierSegment2(points[i]);
                c.Accept(rReverse);
                // Without a start trim, a line joins p0 to the first curve. Likewise, without an
                // end trim a line joins the last curve to the end, closing any gap between the arc
                // and the row's end points.
                if (i == 0 && startT == 0f)
                {
                    currentGeometryPath.AppendLine(p0, c.GetSegment().GetStartPoint());
                }
                currentGeometryPath.Add2(c);
                if (i == points.Length - 1 && endT == 0f)
                {
                    currentGeometryPath.AppendLine(c.GetSegment().GetEndPoint(), line);
                }
            }
        }
        // The pen moves to the end point whether an arc or a line was drawn.
        currentPoint = line;

        // Arrows are added only when the geom has arrows and this row is at index 1 (start arrow)
        // or is the last row (end arrow).
        if (currentGeom.HasArrows() && coordinates[1].Equals(arcTo) && fillPathStart.Count() > 0)
        {
            drawing.Add2(fillPathStart);
        }

        if (currentGeom.HasArrows() && coordinates[coordinates.Count - 1].Equals(arcTo) && fillPathEnd.Count() > 0)
        {
            drawing.Add2(fillPathEnd);
        }
    }

    /// <summary>
    /// Build EllipticalArcTo.
    /// </summary>
    /// <param name="arcTo">EllipticalArcTo Object.</param>
    public void Visit(EllipticalArcTo arcTo)
    {
        if (splineKnots.Count > 0)
        {
            FlushSpline();
        }
        // curMoveTo is the pen position; the times-72 copy is the pivot for the start arrow
        // transform.
        PointF curMoveTo = currentPoint;
        PointF curMoveToPoints = new PointF(currentPoint.X * 72f, currentPoint.Y * 72f);
        // An unset X or Y is written back to the row as 0.
        if (arcTo.Y.IsDefault)
        {
            arcTo.Y.Value = 0;
        }
        if (arcTo.X.IsDefault)
        {
            arcTo.X.Value = 0;
        }
        PointF line = new PointF((float)arcTo.X.Value, (float)arcTo.Y.Value);
        PointF ect = new PointF((float)arcTo.X.Value * 72f, (float)arcTo.Y.Value * 72f);
        ShapeGeometry fillPathStart = new ShapeGeometry();
        ShapeGeometry fillPathEnd = new ShapeGeometry();
        float startT = BuildArrowHead(fillPathStart, curMoveTo, true);
        float endT = BuildArrowHead(fillPathEnd, line, false);
        // p5 (A, B) is a point the arc passes through; C is the rotation, converted to degrees,
        // and D is used as R, the Y stretch below.
        PointF p5 = new PointF((float)arcTo.A.Value, (float)arcTo.B.Value);
        float f = (float)UnitConverter3.ToDegrees(arcTo.C.Value);

        float R = (float)arcTo.D.Value;
        // An R outside 0.0001 to 1000, or three points on one line, gives a straight segment
        // trimmed along X by the arrow lengths.
        if (R <= 0.0001f || R >= 1000f || IsCollinear(curMoveTo, p5, line))
        {
            PointF tf = new PointF(curMoveTo.X + startT, curMoveTo.Y);
            PointF tf2 = new PointF(line.X - endT, line.Y);
            currentGeometryPath.AppendLine(tf, tf2);
        }
        else
        {
            // Rotating by -f and stretching Y by R puts the three points on a circle, whose centre
            // GetCircleCenter finds. Its radius L becomes the X semi-axis of the ellipse and L / R
            // the Y semi-axis.
            TransformMatrix rx = new TransformMatrix();
            rx.Rotate(-f);
            rx.Scale(1f, R, MatrixOrder.Append);
            PointF tp1 = rx.TransformPoint(curMoveTo);
            PointF tp2 = rx.TransformPoint(p5);
            PointF tp3 = rx.TransformPoint(line);
            PointF center = GetCircleCenter(tp1, tp2, tp3);
            // A centre that is NaN in X or infinite in Y drops the row without drawing or moving
            // the pen.
            if (float.IsNaN(center.X) || float.IsInfinity(center.Y))
            {
                return;
            }
            float L = GetDistance(tp1, center);
            float L1 = L / R;

            // rx2 is the inverse mapping (shrink Y by R, then rotate by f), giving the ellipse
            // centre in the original coordinates.
            TransformMatrix rx2 = new TransformMatrix();
            rx2.Scale(1f, 1f / R);
            rx2.Rotate(f, MatrixOrder.Append);
            PointF ellipseCenter = rx2.TransformPoint(center);

            // The three points move into the ellipse's own frame, centred and unrotated, and their
            // angles are normalised into [0, 2π).
            rx = new TransformMatrix();
            rx.Translate(-ellipseCenter.X, -ellipseCenter.Y);
            rx.Rotate(-f, MatrixOrder.Append);
            tp2 = rx.TransformPoint(p5);
            tp1 = rx.TransformPoint(curMoveTo);
            tp3 = rx.TransformPoint(line);

            RectangleF rect = new RectangleF(new PointF(-L, -L1), new SizeF(2 * L, 2 * L1));
            double start = Math.Atan2(tp1.Y, tp1.X);
            if (start < 0)
                start += 2 * Math.PI;

            double end = Math.Atan2(tp3.Y, tp3.X);
            if (end < 0)
                end += 2 * Math.PI;

            double ma = Math.Atan2(tp2.Y, tp2.X);
            if (ma < 0)
                ma += 2 * Math.PI;

            // The sweep runs from start to end, but if the through-point's angle lies outside that
            // interval the arc goes the other way round. Example: start 0, end π/2 and a
            // through-point at π give s = π/2 - 2π = -3π/2, passing through π.
            double s = end - start;
            if ((ma > start && ma > end) || (ma < start && ma < end))
            {
                if (s < 0)
                    s = 2 * Math.PI + s;
                else
                    s -= 2 * Math.PI;
            }

            // GetArcEndAngles returns the tangent directions at both ends in radians; m is a sign
            // used for the start trim below.
            double[] xy = GetArcEndAngles(arcTo);
            double x = xy[0];
            float m = (x > 0 && arcTo.C.Value > 0) ? -1f : 1f;

            // The start arrow gets a new transform, scaled about the pivot by width times 72 for
            // scalable arrow types (its stroke width is then zeroed) and rotated to the start
            // tangent.
            if (fillPathStart.Count() > 0)
            {
                fillPathStart.SetTransform(new TransformMatrix());
                float sW = fillPathStart.GetOwner3().GetWidth();

                if (sW * 72 > 1 && IsScalableArrow(lineFormat.GetBeginArrow()))
                {
                    fillPathStart.GetDocument().Translate(-curMoveToPoints.X, -curMoveToPoints.Y, MatrixOrder.Append);
                    fillPathStart.GetDocument().Scale(sW * 72, sW * 72, MatrixOrder.Append);
                    fillPathStart.GetDocument().Translate(curMoveToPoints.X, curMoveToPoints.Y, MatrixOrder.Append);
                    fillPathStart.GetOwner3().SetWidth(0f);
                }
                fillPathStart.GetDocument().RotateAt((float)UnitConverter3.ToDegrees(x), curMoveToPoints, MatrixOrder.Append);
            }

            double y = xy[1];

            // The end arrow takes the same steps about the end point times 72 and is rotated to
            // the end tangent.
            if (fillPathEnd.Count() > 0)
            {
                fillPathEnd.SetTransform(new TransformMatrix());
                float sW1 = fillPathEnd.GetOwner3().GetWidth();

                if (sW1 * 72 > 1 && IsScalableArrow(lineFormat.GetEndArrow()))
                {
                    fillPathEnd.GetDocument().Translate(-ect.X, -ect.Y, MatrixOrder.Append);
                    fillPathEnd.GetDocument().Scale(sW1 * 72, sW1 * 72, MatrixOrder.Append);
                    fillPathEnd.GetDocument().Translate(ect.X, ect.Y, MatrixOrder.Append);
                    fillPathEnd.GetOwner3().SetWidth(0f);
                }

                fillPathEnd.GetDocument().RotateAt((float)UnitConverter3.ToDegrees(y), ect, MatrixOrder.Append);
            }

            // all counts the 45-degree pieces of the sweep plus one, at most 8; a 100-degree sweep
            // gives 2 + 1 = 3. With more than one piece and a start arrow, the start angle moves
            // by atan2(startT, distance from pen to centre). The sweep changes by the same amount
            // with the opposite sign, leaving room for the arrow.
            int all = (int)(Math.Abs(UnitConverter3.ToDegrees(s)) / 45d) + 1;
            all = Math.Min(all, 8);
            if (all > 1 && startT > 0)
            {
                float arrowT = GetDistance(curMoveTo, ellipseCenter);
                if (line.Y != 0)
                {
                    start -= m * Math.Atan2(startT, arrowT);
                    s += m * Math.Atan2(startT, arrowT);
                }
                else
                {
                    start -= Math.Atan2(startT, arrowT);
                    s += Math.Atan2(startT, arrowT);
                }
            }

            // ArcGeometry takes its start and sweep in degrees.
            start = UnitConverter3.ToDegrees(start);
            s = UnitConverter3.ToDegrees(s);

            ArcGeometry arc = new ArcGeometry(rect, start, s);
            BezierSegment[] points = arc.GetBezierSegments();

            // rReverse rotates back by f and moves to the ellipse centre, because rect was built
            // around the origin in the unrotated frame.
            TransformMatrix rReverse = new TransformMatrix();
            rReverse.Rotate(f, MatrixOrder.Append);
            rReverse.Translate(ellipseCenter.X, ellipseCenter.Y, MatrixOrder.Append);

            // A single-piece arc with a start arrow instead has its first point moved by
            // startT·sin(x) in X and startT·sin(x)/R in Y, with signs from m.
            if (points.Length == 1 && startT > 0)
            {
                PointF tfAdjust = points[0].GetStartPoint();
                tfAdjust = new PointF(tfAdjust.X - m * (float)(startT * Math.Sin(x)), points[0].GetStartPoint().Y + m * (float)(startT * Math.Sin(x) / R));
                points[0].SetStartPoint(tfAdjust);
            }

            for (int i = 0; i < points.Length; i++)
            {
                BezierSegment2 c = new BezierSegment2(points[i]);
                c.Accept(rReverse);
                currentGeometryPath.Add2(c);
            }
        }
        currentPoint = line;

        // On open paths the arrows are added only when the row's IX equals the number of rows.
        if (!isClosedPath && arcTo.IX == coordinates.Count)
        {
            if (fillPathStart.Count() > 0)
            {
                drawing.Add2(fillPathStart);
            }
            if (fillPathEnd.Count() > 0)
            {
                drawing.Add2(fillPathEnd);
            }
        }
    }

    /// <summary>
    /// Get the tangent angles at the start and the end of the elliptical arc.
    /// </summary>
    /// <param name="arcTo">EllipticalArcTo object.</param>
    /// <returns></returns>
    private double[] GetArcEndAngles(EllipticalArcTo arcTo)
    {
        // Repeats the circle construction of Visit(EllipticalArcTo) from the current pen, giving
        // the ellipse centre tp5 and the semi-axes a and b = a / R.
        PointF curMoveTo = currentPoint;
        PointF arcEnd = new PointF((float)arcTo.X.Value, (float)arcTo.Y.Value);
        PointF control = new PointF((float)arcTo.A.Value, (float)arcTo.B.Value);
        float f = (float)UnitConverter3.ToDegrees(arcTo.C.Value);

        float R = (float)arcTo.D.Value;
        TransformMatrix rx = new TransformMatrix();
        rx.Rotate(-f);
        rx.Scale(1f, R, MatrixOrder.Append);
        PointF tp1 = rx.TransformPoint(curMoveTo);
        PointF tp2 = rx.TransformPoint(control);
        PointF tp3 = rx.TransformPoint(arcEnd);
        PointF tp4 = GetCircleCenter(tp1, tp2, tp3);
        float a = GetDistance(tp1, tp4);
        float b = a / R;

        TransformMatrix rx2 = new TransformMatrix();
        rx2.Scale(1f, 1f / R);
        rx2.Rotate(f, MatrixOrder.Append);
        PointF tp5 = rx2.TransformPoint(tp4);

        rx = new TransformMatrix();
        rx.Translate(-tp5.X, -tp5.Y);
        rx.Rotate(-f, MatrixOrder.Append);
        PointF centerN = rx.TransformPoint(control);
        PointF curMoveToN = rx.TransformPoint(curMoveTo);
        PointF arcToN = rx.TransformPoint(arcEnd);

        // st, et and mt are the angles of the start, end and through-point in the ellipse frame,
        // each in (-π, π].
        double st = Math.Atan2(curMoveToN.Y, curMoveToN.X);
        double et = Math.Atan2(arcToN.Y, arcToN.X);
        double mt = Math.Atan2(centerN.Y, centerN.X);

        // inturn is true for the cyclic orders end > start > through, through > end > start and
        // start > through > end. It fixes which way the arc runs, and so which way each tangent
        // points.
        bool inturn = et > st && st > mt
            || mt > et && et > st
            || st > mt && mt > et;

        // The normal of x²/a² + y²/b² = 1 at (x, y) has slope a²y / (b²x). Atan gives that in
        // (-π/2, π/2), so the quadrant is restored from the point's angle. Turning by ±π/2 makes
        // it a tangent, and adding C rotates it into the unrotated frame.
        double m = Math.Atan(a * a * curMoveToN.Y / (b * b * curMoveToN.X));
        if (st > Math.PI / 2)
        {
            m += Math.PI;
        }
        else if (st < -Math.PI / 2)
        {
            m -= Math.PI;
        }
        m = m + (inturn ? -1 : 1) * Math.PI / 2 + arcTo.C.Value;

        // The same steps give the tangent at the end point.
        double mn = Math.Atan(a * a * arcToN.Y / (b * b * arcToN.X));
        if (et > Math.PI / 2)
        {
            mn += Math.PI;
        }
        else if (et < -Math.PI / 2)
        {
            mn -= Math.PI;
        }
        mn = mn + (inturn ? -1 : 1) * Math.PI / 2 + arcTo.C.Value;
        double[] result = new double[2];
        result[0] = m;
        result[1] = mn;
        return result;
    }

    /// <summary>
    /// Build Ellipse.
    /// </summary>
    /// <param name="ellipse">Ellipse Object.</param>
    public void Visit(Ellipse ellipse)
    {
        if (splineKnots.Count > 0)
        {
            FlushSpline();
        }
        ArcGeometry arc;
        float RX, RY;

        // The centre is (X, Y); the distances from it to (A, B) and to (C, D) give the X and Y
        // radii of a full 360-degree arc.
        PointF center = new PointF((float)ellipse.X.Value, (float)ellipse.Y.Value);
        PointF p_a = new PointF((float)ellipse.A.Value, (float)ellipse.B.Value);
        PointF p_c = new PointF((float)ellipse.C.Value, (float)ellipse.D.Value);

        RX = GetDistance(p_a, center);
        RY = GetDistance(p_c, center);

        RectangleF rect =
            new RectangleF(new PointF(center.X - RX, center.Y - RY), new SizeF(2 * RX, 2 * RY));
        arc = new ArcGeometry(rect, 0d, 360d);

        // When both sizes are zero nothing is drawn.
        if (arc.GetSize().Width == 0 && arc.GetSize().Height == 0)
            return;

        // When only one size is zero, the flat ellipse is drawn as a single line instead.
        if (arc.GetSize().Width == 0 || arc.GetSize().Height == 0)
        {
            PointF small = new PointF((float)ellipse.A.Value, (float)ellipse.B.Value + arc.GetSize().Height / 2);
            PointF large = new PointF((float)ellipse.C.Value - arc.GetSize().Width / 2, (float)ellipse.D.Value - arc.GetSize().Height);
            currentGeometryPath.AppendLine(small, large);
            return;
        }

        // The pen does not move for an ellipse row.
        currentGeometryPath.AppendCurves(arc);
    }

    /// <summary>
    /// Build Nurbs.
    /// </summary>
    /// <param name="nurbsTo">NURBSTo Object.</param>
    public void Visit(NURBSTo nurbsTo)
    {
        string[] controlPointsString;
        int i;
        ShapeGeometry f1, f2;
        PointF curMoveTo = currentPoint;
        PointF arcTo = new PointF((float)nurbsTo.X.Value, (float)nurbsTo.Y.Value);
        double[][] result;
        f1 = new ShapeGeometry();
        f2 = new ShapeGeometry();
        XForm xformT = shapeView.GetShape().InheritXForm;
        float Parentwidth = (float)xformT.Width.Value;
        float Parentheight = (float)xformT.Height.Value;
        // The data comes from E's value, or from E's formula text when the value is blank.
        string mapOfFormula = nurbsTo.E.Value.Trim();
        if (mapOfFormula.Length == 0)
        {
            mapOfFormula = nurbsTo.E.Ufe.F.Trim();
        }
        try
        {
            // The first six characters and the last one are cut off, leaving a comma-separated
            // list. It holds a weight, the degree, two type flags, then groups of four numbers: x,
            // y and two per-point values.
            string map = mapOfFormula.Substring(6, mapOfFormula.Length - 7);
            controlPointsString = map.Split(new char[] { ',' });
            double lastx = nurbsTo.X.Value, lasty = nurbsTo.Y.Value;
            double orig_x = nurbsTo.A.Value, orig_y = nurbsTo.B.Value, orig_w1 = nurbsTo.C.Value, orig_w3 = nurbsTo.D.Value;
            double orig_w2 = DataConversionHelper.ParseInvariantDouble(controlPointsString[0].Trim());
            int degree = ValueFormatter.ParseIntStrict(controlPointsString[1].Trim());
            int xType = ValueFormatter.ParseIntStrict(controlPointsString[2].Trim());
            int yType = ValueFormatter.ParseIntStrict(controlPointsString[3].Trim());
            double width = 1, height = 1;
            // A type flag of 0 multiplies the matching coordinate of each listed point by the
            // shape's inherited width or height; any other flag leaves the coordinate as is.
            if (xType == 0)
            {
                width = Parentwidth;
            }
            if (yType == 0)
            {
                height = Parentheight;
            }
            // Control points are the pen, each listed point and the row's end (X, Y). The lists
            // named weights and knots get C and D first, then each point's two values. weights
            // then gets A and the list's first number, and knots gets B.
            DualStack xy = new DualStack();
            DoubleList weights = new DoubleList();
            DoubleList knots = new DoubleList();
            weights.Add(orig_w1);
            knots.Add(orig_w3);
            xy.PushShape(PointFactory.Create(currentPoint.X, currentPoint.Y));
            // Integer division ignores an incomplete trailing group. Example: 4 header values plus
            // 8 more give 2 points, so 4 control points with the pen and the end.
            int pointCount = (controlPointsString.Length - 4) / 4;
            for (i = 0; i < pointCount; i++)
            {
                double x = DataConversionHelper.ParseInvariantDouble(controlPointsString[4 + i * 4].Trim());
                double y = DataConversionHelper.ParseInvariantDouble(controlPointsString[4 + i * 4 + 1].Trim());
                double w1 = DataConversionHelper.ParseInvariantDouble(controlPointsString[4 + i * 4 + 2].Trim());
                double w3 = DataConversionHelper.ParseInvariantDouble(controlPointsString[4 + i * 4 + 3].Trim());
                xy.PushShape(PointFactory.Create(x * width, y * height));
                weights.Add(w1);
                knots.Add(w3);
            }
            weights.Add(orig_x);
            weights.Add(orig_w2);
            knots.Add(orig_y);
            xy.PushShape(PointFactory.Create(lastx, lasty));

            WeightResult rationalSpline = WeightCurveBuilder.BuildWeightCurve(xy, weights, knots, degree);

            result = rationalSpline.ComputePoints();

            // The computed curve points are joined by straight segments; a null entry leaves a gap
            // instead of a line.
            for (i = 0; i < result.Length - 1; i++)
            {
                if (result[i] != null && result[i + 1] != null)
                {
                    currentGeometryPath.AppendLine(new PointF((float)result[i][0], (float)result[i][1])
                        , new PointF((float)result[i + 1][0], (float)result[i + 1][1]));
                }
            }
            currentPoint = arcTo;
            // Open paths get arrows: the start arrow points from the pen toward the third computed
            // point, and the end arrow points into the end from an earlier computed point.
            if (!isClosedPath)
            {
                BuildArrowHead(f1, curMoveTo, true);
                if (f1.Count() > 0)
                {
                    f1.SetTransform(BuildArrowTransform(shapeView.GetShape(), f1.GetOwner3().GetWidth(), curMoveTo, new PointF((float)result[2][0], (float)result[2][1]), true));
                    float f1w = f1.GetOwner3().GetWidth();
                    if (f1w * 72 > 1 && IsScalableArrow(lineFormat.GetBeginArrow()))
                    {
                        f1.GetOwner3().SetWidth(0f);
                    }
                    drawing.Add2(f1);
                }
                BuildArrowHead(f2, arcTo, false);
                if (f2.Count() > 0)
                {
                    f2.SetTransform(BuildArrowTransform(shapeView.GetShape(), f2.GetOwner3().GetWidth(), new PointF((float)result[currentGeometryPath.Count() - 2][0], (float)result[currentGeometryPath.Count() - 2][1]), arcTo, false));
                    float f2w = f2.GetOwner3().GetWidth();
                    if (f2w * 72 > 1 && IsScalableArrow(lineFormat.GetEndArrow()))
                    {
                        f2.GetOwner3().SetWidth(0f);
                    }
                    drawing.Add2(f2);
                }
            }
        }
        catch (Exception)
        {
            // Any exception, from parsing the list through the arrow steps, only moves the pen to
            // the end point; segments already appended stay.
            currentPoint = arcTo;
        }
    }

    /// <summary>
    /// B-spline basis function.
    /// </summary>
    /// <param name="lastMid"></param>
    /// <param name="index"></param>
    /// <param name="break_pt"></param>
    /// <param name="k"></param>
    /// <returns></returns>
    public static double BasisFunction(int lastMid, int index, double break_pt, double[] k)
    {
        // This is the Cox–de Boor recursion: index is the degree, lastMid the knot span and
        // break_pt the parameter. Degree 0 is 1 on the half-open span [k[i], k[i+1]) and 0
        // elsewhere.
        if (index == 0)
        {
            if (lastMid >= 0 && lastMid <= k.Length - 2)
            {
                int nRet;
                if (k[lastMid] <= break_pt && break_pt < k[lastMid + 1])
                {
                    nRet = 1;
                }
                else
                {
                    nRet = 0;
                }

                return nRet;
            }
            throw new IndexOutOfRangeException();
        }
        // Higher degrees blend two lower-degree functions with linear weights. Example: knots [0,
        // 1, 2], t = 0.5, span 0, degree 1 give 0.5·1 + 1.5·0 = 0.5. A span outside the valid
        // range throws IndexOutOfRangeException.
        if (lastMid >= 0 && lastMid <= k.Length - index - 2)
        {
            return (break_pt - k[lastMid]) / (k[lastMid + index] - k[lastMid]) * BasisFunction(lastMid, index - 1, break_pt, k)
                + (k[lastMid + index + 1] - break_pt) / (k[lastMid + index + 1] - k[lastMid + 1]) * BasisFunction(lastMid + 1, index - 1, break_pt, k);
        }
        throw new IndexOutOfRangeException();
    }

    /// <summary>
    /// Build PolylineTo.
    /// </summary>
    /// <param name="polylineTo">PolylineTo Object.</param>
    public void Visit(PolylineTo polylineTo)
    {
        PointF[] dp;
        int p;
        ShapeGeometry fillPathFirst = new ShapeGeometry();
        ShapeGeometry fillPathSecond = new ShapeGeometry();
        TransformState eval;
        FormulaBase2 formula;

        PointF linec = currentPoint;
        PointF line = new PointF((float)polylineTo.X.Value, (float)polylineTo.Y.Value);
        if (splineKnots.Count > 0)
        {
            FlushSpline();
        }
        // Without A the row is a plain line to (X, Y).
        if (polylineTo.A.IsDefault)
        {
            BuildPolylineAsLine(polylineTo);
            return;
        }
        // The point list comes from A's parsed formula result when there is one, otherwise from
        // parsing A's value text. Fewer than four numbers fall back to a plain line.
        eval = new TransformState(NumberKind.XmlEvaluator);
        if (!polylineTo.A.Ufe.IsEmpty() && polylineTo.A.Ufe.GetFormula() != null)
        {
            polylineTo.A.Ufe.GetFormula().BuildItems();
            eval = polylineTo.A.Ufe.GetFormula().GetResult();
        }
        if ((eval.GetValues() == null) || (eval.GetValues().Length == 0))
        {
            formula = new FormulaTextBuilder(new ExpressionItemFactoryXML(), polylineTo.A.Value);
            formula.BuildItems();
            eval = formula.GetResult();
        }
        if ((eval.GetValues() == null) || (eval.GetValues().Length < 4))
        {
            BuildPolylineAsLine(polylineTo);
            return;
        }
        double[] ds = eval.GetValues();
        dp = new PointF[ds.Length / 2 + 1];
        // The first two numbers are flags: 0 means the following X (or Y) values are multiplied by
        // the view width (or height).
        bool a = ds[0] == 0;
        bool b = ds[1] == 0;
        // dp holds the pen, one point per remaining pair, and the row's end. Example: [0, 0, 0.5,
        // 0.5] on a 2 by 4 view gives the pen, (1, 2) and the end.
        dp[0] = new PointF(currentPoint.X, currentPoint.Y);
        for (p = 2; p < ds.Length; p += 2)
        {
            float xp = a ? (float)ds[p] * shapeView.GetWidth() : (float)ds[p];
            float yp = b ? (float)ds[p + 1] * shapeView.GetHeight() : (float)ds[p + 1];
            dp[p / 2] = new PointF(xp, yp);
        }
        dp[dp.Length - 1] = new PointF((float)polylineTo.X.Value, (float)polylineTo.Y.Value);
        currentGeometryPath.AppendPoints(dp);

        // Open paths get arrows aimed along the first and last legs of the polyline.
        if (!isClosedPath)
        {
            BuildArrowHead(fillPathFirst, linec, true);
            if (fillPathFirst.Count() > 0 && dp.Length > 1)
            {
                fillPathFirst.SetTransform(BuildArrowTransform(shapeView.GetShape(), fillPathFirst.GetOwner3().GetWidth(), linec, dp[1], true));
                float sW = fillPathFirst.GetOwner3().GetWidth();
                if (sW * 72 > 1 && IsScalableArrow(lineFormat.GetBeginArrow()))
                {
                    fillPathFirst.GetOwner3().SetWidth(0f);
                }

                drawing.Add2(fillPathFirst);
            }

            BuildArrowHead(fillPathSecond, line, false);
            if (fillPathSecond.Count() > 0 && dp.Length > 1)
            {
                fillPathSecond.SetTransform(BuildArrowTransform(shapeView.GetShape(), fillPathSecond.GetOwner3().GetWidth(), dp[dp.Length - 2], line, false));
                float sW = fillPathSecond.GetOwner3().GetWidth();
                if (sW * 72 > 1 && IsScalableArrow(lineFormat.GetEndArrow()))
                {
                    fillPathSecond.GetOwner3().SetWidth(0f);
                }

                drawing.Add2(fillPathSecond);
            }
        }
        currentPoint = new PointF((float)polylineTo.X.Value, (float)polylineTo.Y.Value);
    }

    /// <summary>
    /// Splinebuild.
    /// </summary>
    private void FlushSpline()
    {
        int m;
        double[][] result;

        DualStack cafEx = new DualStack();
        DoubleList knots = new DoubleList(splineKnots.Count + 3);

        double w, d;
        int index;
        // A SplineStart must have been visited first. Control points are the pen, the SplineStart
        // point and every buffered knot. The knot values are SplineStart B and A, each knot's A,
        // then SplineStart C, and D gives the degree. Example: one start and two knots give 4
        // control points and 5 knot values.
        w = splineStart.B.Value;
        d = splineStart.C.Value;
        index = splineStart.D.Value;
        SplineKnot skcd = (SplineKnot)splineKnots[splineKnots.Count - 1];
        WeightResult rationalSpline;
        PointF line = new PointF((float)skcd.X.Value, (float)skcd.Y.Value);
        knots.Add(w);
        knots.Add(splineStart.A.Value);
        cafEx.PushShape(PointFactory.Create(currentPoint.X, currentPoint.Y));
        cafEx.PushShape(PointFactory.Create(splineStart.X.Value, splineStart.Y.Value));
        for (m = 0; m < splineKnots.Count; m++)
        {
            SplineKnot sknot = (SplineKnot)splineKnots[m];
            knots.Add(sknot.A.Value);
            cafEx.PushShape(PointFactory.Create(sknot.X.Value, sknot.Y.Value));
        }
        knots.Add(d);
        rationalSpline = WeightCurveBuilder.BuildWeightCurve(cafEx, knots, null, index);

        result = rationalSpline.ComputePoints();

        // The evaluated points become straight segments, skipping pairs with a null entry. The pen
        // moves to the last knot and the buffer is emptied, so the next spline starts fresh.
        for (m = 0; m < result.Length - 1; m++)
        {
            if (result[m] != null && result[m + 1] != null)
            {
                currentGeometryPath.AppendLine(new PointF((float)result[m][0], (float)result[m][1])
                    , new PointF((float)result[m + 1][0], (float)result[m + 1][1]));
            }
        }
        currentPoint = line;
        splineKnots.Clear();
    }

    /// <summary>
    /// Build Lineto.
    /// </summary>
    /// <param name="polylineTo">PolylineTo Object.</param>
    private void BuildPolylineAsLine(PolylineTo polylineTo)
    {
        LineTo lt = new LineTo();
        lt.X.Value = polylineTo.X.Value;
        lt.Y.Value = polylineTo.Y.Value;

        Visit(lt);
    }

    /// <summary>
    /// Build SplineStart.
    /// </summary>
    /// <param name="start">SplineStart Object.</param>
    public void Visit(SplineStart start)
    {
        // A new start first draws any spline still pending.
        if (splineKnots.Count > 0)
        {
            FlushSpline();
        }
        splineStart = start;
    }

    /// <summary>
    /// Build SplineKnot.
    /// </summary>
    /// <param name="knot">SplineKnot Object.</param>
    public void Visit(SplineKnot knot)
    {
        // Knots are buffered. The knot whose IX equals the row count is the last one, so the
        // spline is drawn at once; otherwise the next segment row or SplineStart draws it.
        splineKnots.Add(knot);
        if (knot.IX == currentGeom.CoordinateCol.Count)
            FlushSpline();
    }

    /// <summary>
    /// Get proper length.
    /// </summary>
    /// <param name="p0">p0.</param>
    /// <param name="p3">p3.</param>
    private float GetRoundingLength(double p0, double p3)
    {
        // The rounding radius is capped at half the distance, so fillets at both ends of one edge
        // fit. Example: rounding 0.3 over a distance of 0.4 gives 0.2.
        float length = (float)Math.Abs(p0 - p3);

        if (lineFormat.GetRounding() > length / 2)
        {
            return length / 2;
        }
        return lineFormat.GetRounding();
    }

    /// <summary>
    /// Convert a relative line to an absolute one.
    /// </summary>
    /// <param name="relLineTo">RelLineTo Object.</param>
    private LineTo ToLineTo(RelLineTo relLineTo)
    {
        // IX is copied along with the scaled point so position lookups still find the row's
        // neighbours.
        LineTo lineTo = new LineTo();
        lineTo.X.Value = relLineTo.X.Value * shapeView.GetWidth();
        lineTo.Y.Value = relLineTo.Y.Value * shapeView.GetHeight();
        lineTo.IX = relLineTo.IX;
        return lineTo;
    }

    /// <summary>
    /// Get the previous line.
    /// </summary>
    /// <param name="lineTo">LineTo Object.</param>
    private LineTo GetPreviousLineTo(LineTo lineTo)
    {
        // IndexOf matches by reference, so a LineTo converted from a RelLineTo is not found here.
        int index = coordinates.LineToCol.IndexOf(lineTo);
        if (index > 0)
        {
            return coordinates.LineToCol[index - 1];
        }
        // On a closed line path the first LineTo, or one not in the list, wraps to the last
        // LineTo.
        if (isLineClosed && coordinates.LineToCol.Count > 0)
        {
            return coordinates.LineToCol[coordinates.LineToCol.Count - 1];
        }
        // Otherwise the RelLineTo sharing this IX is looked up and the relative row at IX-1 is
        // returned converted; the result is null when either is missing.
        RelLineTo rlt = coordinates.RelLineToCol.GetByIX(lineTo.IX);
        if (rlt != null)
        {
            index = rlt.IX;
            RelLineTo rltNext = coordinates.RelLineToCol.GetByIX(index - 1);
            if (rltNext != null)
            {
                return ToLineTo(rltNext);
            }
            return null;
        }
        return null;
    }

    /// <summary>
    /// Build a fillet.
    /// </summary>
    /// <param name="lineTo">LineTo Object.</param>
    private bool TryBuildFillet(LineTo lineTo)
    {
        float radius;
        double a, b, c;
        double gt;
        bool is_out;

        LineTo lpre = null;
        Coordinate coordTemp = null;
        // Get pre line
        int index = lineTo.IX;
        // The other edge of the corner at lineTo ends at the row found at position lineTo.IX. For
        // the last row of a closed path, the first non-move row is used instead, so the closing
        // corner is rounded too.
        if (index < coordinates.Count)
        {
            coordTemp = coordinates[index];
        }
        else if (isClosedPath)
        {
            for (int i = 0; i < index - 1; ++i)
            {
                if (coordinates[i] is MoveTo || coordinates[i] is RelMoveTo)
                    continue;
                coordTemp = coordinates[i];
                break;
            }
        }
        if (coordTemp is LineTo)
            lpre = (LineTo)coordTemp;
        else if (coordTemp is RelLineTo)
            lpre = ToLineTo((RelLineTo)coordTemp);

        radius = lineFormat.GetRounding();
        if (radius > 0 && lpre != null)
        {
            // ll1 is the incoming edge length from the pen to the corner; ll2 is the outgoing edge
            // length from the corner to the next point.
            double ll1 = Math.Sqrt(Math.Pow(lineTo.X.Value - currentPoint.X, 2) + Math.Pow(lineTo.Y.Value - currentPoint.Y, 2));
            double ll2 = Math.Sqrt(Math.Pow(lineTo.X.Value - lpre.X.Value, 2) + Math.Pow(lineTo.Y.Value - lpre.Y.Value, 2));

            // a and b are the directions from the corner back to the pen and on to the next point.
            // c is the angle between them in [0, π], gt is the bisector direction, and is_out is
            // the side the arc turns to.
            a = Math.Atan2(currentPoint.Y - lineTo.Y.Value, currentPoint.X - lineTo.X.Value);
            b = Math.Atan2(lpre.Y.Value - lineTo.Y.Value, lpre.X.Value - lineTo.X.Value);

            if (b > a)
            {
                if (b - a > Math.PI)
                {
                    c = 2 * Math.PI - (b - a);
                    gt = a - c / 2;
                    is_out = true;
                }
                else
                {
                    c = b - a;
                    gt = b - c / 2;
                    is_out = false;
                }
            }
            else
            {
                if (a - b > Math.PI)
                {
                    c = 2 * Math.PI - (a - b);
                    gt = b - c / 2;
                    is_out = false;
                }
                else
                {
                    c = a - b;
                    gt = a - c / 2;
                    is_out = true;
                }
            }

            // the radius must be smaller than the tan of the half angle,
            // otherwise render error.
            radius = (float)Math.Min(radius, ll1 * Math.Tan(c / 2));
            // The caps keep the tangent points on the edges. With the radius at most ll1·tan(c/2),
            // the tangent distance radius/tan(c/2) is at most ll1, and on the outgoing edge it is
            // at most half of ll2.
            radius = (float)Math.Min(radius, ll2 * Math.Tan(c / 2) / 2);

            if (radius > 0.0001 && c > 0.001)
            {
                // ldist is the corner-to-centre distance along the bisector and r the
                // corner-to-tangent distance. Example: a right-angle corner (c = π/2) with radius
                // 0.3 gives ldist ≈ 0.424 and r = 0.3, so both tangent points are 0.3 from the
                // corner.
                double ldist = Math.Abs(radius / (Math.Sin(c / 2)));
                double r = Math.Sqrt(Math.Pow(ldist, 2) - Math.Pow(radius, 2));
                double p1x = lineTo.X.Value + Math.Cos(gt) * ldist;
                double p1y = lineTo.Y.Value + Math.Sin(gt) * ldist;
                double px1 = lineTo.X.Value + Math.Cos(a) * r;
                double py1 = lineTo.Y.Value + Math.Sin(a) * r;
                double px2 = lineTo.X.Value + Math.Cos(b) * r;
                double py2 = lineTo.Y.Value + Math.Sin(b) * r;
                PointF p11 = new PointF((float)px1, (float)py1);
                PointF p22 = new PointF((float)px2, (float)py2);
                PointF p_a = new PointF((float)lineTo.X.Value, (float)lineTo.Y.Value);
                PointF p_c = new PointF((float)lpre.X.Value, (float)lpre.Y.Value);

                // Both tangent points must lie on their edges. A line from the pen to the first
                // tangent point and an arc of 180 - c degrees (90 for a right angle), signed by
                // is_out, are then appended, and the pen moves to the second tangent point.
                if (IsPointOnSegment(currentPoint, p_a, p11) && IsPointOnSegment(p_a, p_c, p22))
                {
                    RectangleF rect =
                        new RectangleF(new PointF((float)p1x - radius, (float)p1y - radius), new SizeF(2 * radius, 2 * radius));
                    double arcT1 = UnitConverter3.ToDegrees(Math.Atan2(p11.Y - p1y, p11.X - p1x));
                    double rat = UnitConverter3.ToDegrees(Math.PI - c) * (is_out ? 1 : -1);
                    ArcGeometry arc = new ArcGeometry(rect, arcT1, rat);
                    currentGeometryPath.AppendLine(currentPoint, p11);
                    currentGeometryPath.AppendCurves(arc);
                    currentPoint = p22;
                    return true;
                }
            }
        }
        // false leaves the plain segment to the caller.
        return false;
    }

    /// <summary>
    /// Check whether a point lies on a segment.
    /// </summary>
    /// <param name="p">Start point.</param>
    /// <param name="p1">End point.</param>
    /// <param name="p2">Checked point.</param>
    private bool IsPointOnSegment(PointF p, PointF p1, PointF p2)
    {
        // The points must be collinear within 0.00001 of the cross product and inside the bounding
        // box of p and p1, with the same tolerance on each axis.
        bool result1 = Math.Abs(CrossProduct(p, p1, p2)) <= 0.00001;
        bool result2 = (((Math.Min(p.X, p1.X) <= p2.X + 0.00001) && (p2.X <= Math.Max(p.X, p1.X) + 0.00001)) && ((Math.Min(p.Y, p1.Y) <= p2.Y + 0.00001) && (p2.Y <= Math.Max(p.Y, p1.Y) + 0.00001)));
        return (result1 && result2) ? true : false;
    }

    /// <summary>
    /// Get the cross product of three points.
    /// </summary>
    /// <param name="p1">p1.</param>
    /// <param name="p2">p2.</param>
    /// <param name="p3">p3.</param>
    private double CrossProduct(PointF p1, PointF p2, PointF p3)
    {
        // This is the Z component of (p2 - p1) × (p3 - p1): zero for collinear points, with its
        // sign telling which side p3 is on.
        return ((p2.X - p1.X) * (p3.Y - p1.Y)) - ((p3.X - p1.X) * (p2.Y - p1.Y));
    }

    /// <summary>
    /// Get center by three points.
    /// </summary>
    /// <param name="p1">PointF Object.</param>
    /// <param name="p2">PointF Object.</param>
    /// <param name="p3">PointF Object.</param>
    private PointF GetCircleCenter(PointF p1, PointF p2, PointF p3)
    {
        double A1, B1, A2, B2, C1, C2, temp;
        PointF p4 = GetMidPoint(p1, p2);
        PointF p5 = GetMidPoint(p2, p3);
        // The centre solves the perpendicular-bisector equations A1·x + B1·y = C1 and A2·x + B2·y
        // = C2 by Cramer's rule. Example: (0,1), (1,0), (0,-1) give C1 = C2 = 0 and temp = -2, so
        // the centre is (0,0). Collinear points make temp 0, and the result is then infinite or
        // NaN.
        A1 = (double)p2.X - (double)p1.X;
        B1 = (double)p2.Y - (double)p1.Y;
        A2 = (double)p3.X - (double)p2.X;
        B2 = (double)p3.Y - (double)p2.Y;
        C1 = A1 * p4.X + B1 * p4.Y;
        C2 = A2 * p5.X + B2 * p5.Y;
        temp = A1 * B2 - B1 * A2;
        PointF c = new PointF((float)((B2 * C1 - B1 * C2) / temp), (float)((-A2 * C1 + A1 * C2) / temp));
        return c;
    }

    /// <summary>
    /// Get a middle point of two points.
    /// </summary>
    /// <param name="p1">P1.</param>
    /// <param name="p2">P2.</param>
    private PointF GetMidPoint(PointF p1, PointF p2)
    {
        return new PointF((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
    }

    /// <summary>
    /// Check if the points are on a line.
    /// </summary>
    /// <param name="p1">PointF Object.</param>
    /// <param name="p2">PointF Object.</param>
    /// <param name="p3">PointF Object.</param>
    private bool IsCollinear(PointF p1, PointF p2, PointF p3)
    {
        float A1, B1, A2, B2;
        A1 = p2.X - p1.X;
        B1 = p2.Y - p1.Y;
        A2 = p3.X - p2.X;
        B2 = p3.Y - p2.Y;
        // This is an exact zero test on the cross product of the two steps, with no tolerance.
        return A1 * B2 - B1 * A2 == 0;
    }

    /// <summary>
    /// Use pythagorean to calculate a length from two points.
    /// </summary>
    /// <param name="p1">PointF Object.</param>
    /// <param name="p2">PointF Object.</param>
    private float GetDistance(PointF p1, PointF p2)
    {
        return (float)Math.Sqrt((double)((p2.X - p1.X) * (p2.X - p1.X) + (p2.Y - p1.Y) * (p2.Y - p1.Y)));
    }

    /// <summary>
    /// Is closed?.
    /// </summary>
    /// <param name="geom">Geom Object.</param>
    private bool IsSinglePathClosed(Geom geom)
    {
        double resultX, resultY;
        bool result = false;
        if (geom.CoordinateCol.Count > 0)
        {
            // Deleted rows are ignored and each run of non-move rows counts as one subpath; more
            // than one means not closed. Example: Move, Line, Line, Move, Line has two runs.
            int subPathCount = 0;
            bool isPreAtPath = false;
            for (int i = 0; i < geom.CoordinateCol.Count; ++i)
            {
                Coordinate tempCoordinate = geom.CoordinateCol[i];
                if (tempCoordinate.Del == BOOL.True)
                    continue;
                if (tempCoordinate is MoveTo || tempCoordinate is RelMoveTo)
                {
                    if (isPreAtPath)
                        ++subPathCount;
                    isPreAtPath = false;
                }
                else
                    isPreAtPath = true;
            }
            if (isPreAtPath)
                ++subPathCount;
            if (subPathCount > 1)
                return false;

            resultX = double.MaxValue;
            resultY = double.MaxValue;

            // The start is the MoveTo at index 0, or the one at index 1 when that row is a MoveTo.
            MoveTo moveTo = geom.CoordinateCol[0] as MoveTo;
            if (geom.CoordinateCol.Count > 1 && geom.CoordinateCol[1] is MoveTo)
            {
                moveTo = geom.CoordinateCol[1] as MoveTo;
            }

            // The end comes from the last row when it is a LineTo, EllipticalArcTo or ArcTo; other
            // kinds keep double.MaxValue, which matches no start.
            if (geom.CoordinateCol[geom.CoordinateCol.Count - 1] is LineTo)
            {
                resultX = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as LineTo).X.Value;
                resultY = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as LineTo).Y.Value;
            }
            else if (geom.CoordinateCol[geom.CoordinateCol.Count - 1] is EllipticalArcTo)
            {
                resultX = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as EllipticalArcTo).X.Value;
                resultY = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as EllipticalArcTo).Y.Value;
            }
            else if (geom.CoordinateCol[geom.CoordinateCol.Count - 1] is ArcTo)
            {
                resultX = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as ArcTo).X.Value;
                resultY = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as ArcTo).Y.Value;
            }

            // Without an absolute move, a first row that is not a RelMoveTo, such as an Ellipse,
            // counts as closed. A RelMoveTo start is compared with the last RelLineTo.
            if (moveTo == null)
            {
                RelMoveTo relMoveTo = geom.CoordinateCol[0] as RelMoveTo;
                if (relMoveTo == null)
                    return true;
                if (geom.CoordinateCol[geom.CoordinateCol.Count - 1] is RelLineTo)
                {
                    resultX = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as RelLineTo).X.Value;
                    resultY = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as RelLineTo).Y.Value;
                }
                result = Math.Round(relMoveTo.X.Value, 4) == Math.Round(resultX, 4) &&
                         Math.Round(relMoveTo.Y.Value, 4) == Math.Round(resultY, 4);
                return result;
            }
            // Start and end are compared after rounding to 4 decimals, so an end at (0.00004, 0)
            // still closes a path starting at (0, 0). An empty collection gives false.
            result = Math.Round(moveTo.X.Value, 4) == Math.Round(resultX, 4) &&
                     Math.Round(moveTo.Y.Value, 4) == Math.Round(resultY, 4);
        }

        return result;
    }

    /// <summary>
    /// If ellipse return is true.
    /// </summary>
    /// <param name="geom">Geom Object.</param>
    private bool IsEllipse(Geom geom)
    {
        Ellipse circle = geom.CoordinateCol[0] as Ellipse;
        if (circle == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Check whether the arrow type is scaled with the line width.
    /// </summary>
    /// <param name="arrowType">Arrow type.</param>
    private bool IsScalableArrow(int arrowType)
    {
        // Only a converter with scale exactly 1 has scalable arrows, and only for arrow types 5
        // and 8.
        if (scale == 1d)
        {
            if (arrowType == 5 || arrowType == 8)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Is closed ?.
    /// </summary>
    /// <param name="geom">Geom Object.</param>
    private bool IsLinePathClosed(Geom geom)
    {
        // The first row must be a move and the last a LineTo or RelLineTo, or the result is false.
        // The points are compared after rounding to 4 decimals, as in IsSinglePathClosed.
        MoveTo m = geom.CoordinateCol[0] as MoveTo;
        RelMoveTo rm = geom.CoordinateCol[0] as RelMoveTo;
        if (m == null && rm == null)
        {
            return false;
        }
        double resultX = double.MaxValue;
        double resultY = double.MaxValue;
        if (geom.CoordinateCol[geom.CoordinateCol.Count - 1] is LineTo)
        {
            resultX = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as LineTo).X.Value;
            resultY = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as LineTo).Y.Value;

            if (m != null)
                return Math.Round(m.X.Value, 4) == Math.Round(resultX, 4) &&
                    Math.Round(m.Y.Value, 4) == Math.Round(resultY, 4);
            else if (rm != null)
                return Math.Round(rm.X.Value, 4) == Math.Round(resultX, 4) &&
                    Math.Round(rm.Y.Value, 4) == Math.Round(resultY, 4);
        }
        else if (geom.CoordinateCol[geom.CoordinateCol.Count - 1] is RelLineTo)
        {
            resultX = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as RelLineTo).X.Value;
            resultY = (geom.CoordinateCol[geom.CoordinateCol.Count - 1] as RelLineTo).Y.Value;
            if (m != null)
                return Math.Round(m.X.Value, 4) == Math.Round(resultX, 4) &&
                    Math.Round(m.Y.Value, 4) == Math.Round(resultY, 4);
            else if (rm != null)
                return Math.Round(rm.X.Value, 4) == Math.Round(resultX, 4) &&
                    Math.Round(rm.Y.Value, 4) == Math.Round(resultY, 4);
        }
        return false;
    }

    /// <summary>
    /// Build the arrow head of a line end.
    /// </summary>
    /// <param name="piFill">Arrow path instruction.</param>
    /// <param name="pt">Current point.</param>
    /// <param name="b">True if this point is start point.</param>
    /// <returns></returns>
    private float BuildArrowHead(ShapeGeometry piFill, PointF pt, bool b)
    {
        // There is no arrow when the path has no line style or this end's arrow type is 0; the 0
        // result then means no trim, and piFill stays empty.
        if (currentPath.GetOwner3() == null || (lineFormat.GetBeginArrow() == 0 && b || lineFormat.GetEndArrow() == 0 && !b))
        {
            return 0;
        }
        // The arrow path gets the path's brush, the line width divided by scale and a solid dash,
        // so the line's dashes do not apply to the head.
        piFill.SetOwner(new LineStyle2(currentPath.GetOwner3().GetBrush(), currentPath.GetOwner3().GetWidth() / (float)scale));
        piFill.GetOwner3().SetDashStyle(DashStyle.Solid);

        // The renderer draws into piFill, and its return value is the trim length callers subtract
        // from the segment.
        float result = ArrowHeadRenderer.DrawArrowHead(piFill, pt, lineFormat, b, (float)scale);

        return result;
    }

    /// <summary>
    /// Build the transform of an arrow head.
    /// </summary>
    /// <param name="shape"></param>
    /// <param name="startPointer"></param>
    /// <param name="startPointInfo"></param>
    /// <param name="end"></param>
    /// <param name="isStart"></param>
    /// <returns></returns>
    private TransformMatrix BuildArrowTransform(Shape shape, float startPointer, PointF startPointInfo, PointF end, bool isStart)
    {
        TransformMatrix r = new TransformMatrix();
        // The pivot is the start or end point times 72, and the angle is the direction from start
        // to end; (0,0) to (1,1) gives 45 degrees.
        PointF p1 = isStart ? new PointF(startPointInfo.X * 72, startPointInfo.Y * 72) : new PointF(end.X * 72, end.Y * 72);
        double o = end.X - startPointInfo.X;
        double o1 = end.Y - startPointInfo.Y;
        double a = Math.Atan2(o1, o);
        // Scalable types with a width above 1/72 are first scaled about the pivot by width times
        // 72 and then rotated, which is why callers zero their stroke width.
        if (startPointer * 72 > 1 && IsScalableArrow(isStart ? lineFormat.GetBeginArrow() : lineFormat.GetEndArrow()))
        {
            r.Translate(-p1.X, -p1.Y, MatrixOrder.Append);
            r.Scale(startPointer * 72, startPointer * 72, MatrixOrder.Append);
            r.Translate(p1.X, p1.Y, MatrixOrder.Append);
        }

        r.RotateAt((float)UnitConverter3.ToDegrees(a), p1);
        return r;
    }

    /// <summary>
    /// Check if the <c>Geom</c> is a connection bar.
    /// </summary>
    /// <param name="geom">Geom object.</param>
    private bool IsConnectionBar(Geom geom)
    {
        // Only a geom without a line, with exactly five rows of which four are LineTo, on a shape
        // with exactly four connection rows qualifies.
        if (geom.NoLine.Value == BOOL.True && shapeView.GetShape().Connections != null
            && shapeView.GetShape().Connections.Count == 4 && (geom.CoordinateCol != null && geom.CoordinateCol.Count == 5)
            && geom.CoordinateCol.LineToCol.Count == 4)
        {
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Check if the current point is the first moveto.
    /// </summary>
    /// <param name="lineTo">LineTo object.</param>
    private bool IsAtFirstMoveTo(LineTo lineTo)
    {
        // A line to (0,0) counts only when its IX is 2. Otherwise the pen must equal the MoveTo
        // whose IX is 1, or the scaled point of any RelMoveTo, by exact float comparison.
        if (lineTo.X.Value == 0 && lineTo.Y.Value == 0 && lineTo.IX != 2)
            return false;
        foreach (MoveTo mto in coordinates.MoveToCol)
        {
            if (currentPoint.X == (float)mto.X.Value && currentPoint.Y == (float)mto.Y.Value && mto.IX == 1)
            {
                return true;
            }
        }
        foreach (RelMoveTo rmto in coordinates.RelMoveToCol)
        {
            if (currentPoint.X == (float)(rmto.X.Value * shapeView.GetWidth()) && currentPoint.Y == (float)(rmto.Y.Value * shapeView.GetHeight()))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Check whether the end point needs to be reduced
    /// </summary>
    /// <param name="lineTo">LineTo object.</param>
    private bool IsLastLineTo(LineTo lineTo)
    {
        // When any RelLineTo rows exist, only the last of them, scaled, is compared; otherwise the
        // last LineTo is. Matching is by end coordinates, so an earlier line ending on the same
        // point also counts.
        if (coordinates.RelLineToCol.Count > 0)
        {
            RelLineTo rlt = coordinates.RelLineToCol[coordinates.RelLineToCol.Count - 1];
            LineTo lastLineTo = ToLineTo(rlt);

            return lastLineTo.X.Value == lineTo.X.Value && lastLineTo.Y.Value == lineTo.Y.Value;
        }
        else if (coordinates.LineToCol.Count > 0)
        {
            LineTo lineToTemp = coordinates.LineToCol[coordinates.LineToCol.Count - 1];
            return lineToTemp.X.Value == lineTo.X.Value && lineToTemp.Y.Value == lineTo.Y.Value;
        }
        else
            return false;
    }

    /// <summary>
    /// Check whether the geometry is a single line.
    /// </summary>
    private bool IsSingleLine()
    {
        // Two rows must be a MoveTo then a LineTo. With more rows, every row from index 2 on must
        // be deleted, and the first two rows are not checked.
        if (coordinates.Count < 2)
            return false;
        else if (coordinates.Count == 2)
        {
            if (!(coordinates[0] is MoveTo) || !(coordinates[1] is LineTo))
                return false;
        }
        else if (coordinates.Count > 2)
        {
            for (int i = 2; i < coordinates.Count; ++i)
            {
                if (coordinates[i].Del != BOOL.True)
                    return false;
            }
        }
        return true;
    }
}
