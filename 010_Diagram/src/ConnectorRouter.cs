/*
 * Places one-dimensional connector shapes between two shapes and adds jumps where connectors
 * cross. Each entry point first finds a connection point on each end shape: from the page's
 * connect records, by matching a position, or by appending a new row. It then converts that point
 * to page coordinates with PtDrawingToShape, writes the connector's Begin/End cells, width, height
 * and local pin, and rebuilds its first geometry as a straight line, an elbow path, or through
 * ReservedTypeBuilder. The connect writer removes and re-appends the connector's two Connect
 * records. ApplyLineJumps is a separate pass that intersects one connector's axis-aligned segments
 * with every other 1-D shape and rebuilds its geometry with jump rows. All state lives in the
 * Shape, Connection and Page objects passed in, so steps must run in order: resolve connection
 * values, set endpoints, size, then geometry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using Aspose.Diagram;
using Aspose.Diagram.Manipulation;

/// <summary>
/// Every member is static, so the class keeps nothing between calls; all results are written into
/// the shapes, connections and page passed in.
/// </summary>
internal sealed class ConnectorRouter
{
    /// <summary>
    /// Side of a shape's box that an elbow path leaves or enters through; GetExitSide treats Top as
    /// the larger-Y direction, because a point below the other one resolves to Top.
    /// </summary>
    private enum ExitSide
    {
        Right,
        Left,
        Top,
        Bottom
    }

    /// <summary>
    /// Forwards all arguments unchanged to RouteConnectorCore.
    /// </summary>
    public static void RouteConnector(
        Shape fromShape,
        Shape toShape,
        Shape shape,
        Page page
        )
    {
        RouteConnectorCore(
        fromShape,
        toShape,
        shape,
        page);
    }

    /// <summary>
    /// Either end shape may be null; that end's Begin or End cells are then left as they are. For
    /// each present end, an existing glue record is preferred; otherwise a connection place facing
    /// the other shape is chosen and a matching row is found or appended. The geometry is
    /// regenerated only when both ends are present and the first geometry has more than two rows; a
    /// first geometry with two or fewer rows is rebuilt as a straight line.
    /// </summary>
    public static void RouteConnectorCore(
        Shape fromShape,
        Shape toShape,
        Shape shape,
        Page page
        )
    {
        //get connect
        Connection conFrom = null, conTo = null;
        ShapeAttributeCollector collector;
        // Center stays in place for an absent end. The places are only passed on when both ends
        // exist.
        ConnectionPointPlace cpFrom = ConnectionPointPlace.Center, cpTo = ConnectionPointPlace.Center;
        if (fromShape != null)
        {
            // Null when page.Connects holds no usable record gluing this connector to fromShape.
            conFrom = FindConnectionBetween(fromShape, shape, page);

            if (conFrom != null)
            {
                cpFrom = GetConnectionPlace(fromShape, conFrom);
            }
            else
            {
                //if it has not a connection to fromShape 
                //get cp from toShape
                cpFrom = PageLayoutHelper.GetConnectionPlace(fromShape, toShape != null ? toShape : shape);
                conFrom = GetCon(fromShape, cpFrom);
            }
        }
        if (toShape != null)
        {
            conTo = FindConnectionBetween(toShape, shape, page);

            if (conTo != null)
            {
                // An instance row whose X cell is default carries no own value, so the master row
                // with the same IX supplies it before PtDrawingToShape reads the offset. Only the
                // toShape end is patched this way.
                if (conTo.X.IsDefault && toShape.MasterShape != null && toShape.MasterShape.Connections != null)
                {
                    Connection con = toShape.MasterShape.Connections.GetByIX(conTo.IX);
                    conTo.X.Value = con.X.Value;
                }
                if (conTo.Y.IsDefault && toShape.MasterShape != null && toShape.MasterShape.Connections != null)
                {
                    Connection con = toShape.MasterShape.Connections.GetByIX(conTo.IX);
                    conTo.Y.Value = con.Y.Value;
                }
            }
            if (conTo != null)
            {
                cpTo = GetConnectionPlace(toShape, conTo);
            }
            else
            {
                // Same fallback as the from end, facing fromShape, or the connector itself when
                // there is no from end.
                cpTo = PageLayoutHelper.GetConnectionPlace(toShape, fromShape != null ? fromShape : shape);
                conTo = GetCon(toShape, cpTo);
            }
        }

        //get begin point and end point
        if (fromShape != null)
        {
            // The glued point is converted from the end shape's local offset to the connector's
            // coordinate space, including rotation and, for top-level connectors, parent group
            // offsets.
            PointD ptFrom
                = PtDrawingToShape(fromShape, shape, conFrom);

            shape.XForm1D.BeginX.Value = ptFrom.X;
            shape.XForm1D.BeginY.Value = ptFrom.Y;
        }

        if (toShape != null)
        {
            PointD ptTo
                = PtDrawingToShape(toShape, shape, conTo);

            shape.XForm1D.EndX.Value = ptTo.X;
            shape.XForm1D.EndY.Value = ptTo.Y;
        }

        // The collector is built only now, after the Begin/End cells hold their new values.
        collector = new ShapeAttributeCollector(shape);
        ShapeGeometryHelper.InheritTransform(shape, collector);
        collector.SetShape(shape);
        ShapeGeometryHelper.InheritControls(shape, collector);
        collector.SetShape(shape);

        // Shapes whose inherited first geometry has spline start rows get the master geometry back
        // and skip the size recalculation below.
        if (IsStraightLineTC(shape))
        {
            if (shape.Geoms != null) shape.Geoms.Clear();
            ShapeGeometryHelper.InheritGeometries(shape, collector, true);
            return;
        }

        //set width and height
        SetWidthAndHeight(shape);

        // A first geometry with three or more rows is handed to the generator, but only when both
        // end shapes exist; with one end missing those rows are kept unchanged.
        if (shape.Geoms != null && shape.Geoms.Count > 0 && shape.Geoms[0].CoordinateCol.Count > 2)
        {
            collector.SetShape(shape);

            if (fromShape != null && toShape != null)
            {
                ReservedTypeBuilder.GenerateStraightGeoms
                    (shape,
                    cpFrom,
                    cpTo, collector, page,
                    fromShape, toShape
                    );
            }
        }
        else
        {
            // Also covers a connector that has no geometry at all, since BuildStraightGeometry
            // creates the collection.
            BuildStraightGeometry(shape);
        }
    }

    /// <summary>
    /// Runs two passes over the shape's connection rows. The first pass runs only when the instance
    /// and master row counts match. It pairs rows by position, not by IX or name, and evaluates
    /// each master formula with the current instance value as the fallback. The second pass then
    /// evaluates each instance row's own formula, so its result is what remains. A shape with no
    /// connection rows is left unchanged.
    /// </summary>
    internal static void ResolveConnectionOffsets(Shape shape)
    {
        ShapeAttributeCollector collector = new ShapeAttributeCollector(shape);
        FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
        if (shape.MasterShape != null && shape.Connections != null && shape.MasterShape.Connections != null
            && shape.Connections.Count == shape.MasterShape.Connections.Count)
        {
            for (int i = 0; i < shape.Connections.Count; i++)
            {
                Connection con = shape.Connections[i];
                con.X.Value = evaluator.ResolveNumber(shape.MasterShape.Connections[i].X.Ufe, con.X.Value);
                con.Y.Value = evaluator.ResolveNumber(shape.MasterShape.Connections[i].Y.Ufe, con.Y.Value);
            }
        }
        if (shape.Connections != null)
        {
            for (int i = 0; i < shape.Connections.Count; i++)
            {
                Connection con = shape.Connections[i];
                con.X.Value = evaluator.ResolveNumber(shape.Connections[i].X.Ufe, con.X.Value);
                con.Y.Value = evaluator.ResolveNumber(shape.Connections[i].Y.Ufe, con.Y.Value);
            }
        }
    }

    /// <summary>
    /// Returns without changes when any argument is null, the connector is not one-dimensional, or
    /// the shape has no connection with that exact name; the first row with that name is used. A
    /// cellName matching neither expected string leaves both ends untouched, yet the size and
    /// geometry are still recomputed.
    /// </summary>
    internal static void ConnectEndpointByName(Shape shape, Shape connector, string connectionName, string cellName)
    {
        if (shape == null || connector == null || !connector.OneD || connectionName == null || cellName == null)
        {
            return;
        }
        Connection connection = null;
        if (shape.Connections != null)
        {
            foreach (Connection con in shape.Connections)
            {
                if (con.Name == connectionName)
                {
                    connection = con;
                    break;
                }
            }
        }
        if (connection == null)
        {
            return;
        }
        // Evaluates the matched row's formulas, or the master's, so its X/Y values are current
        // before they are added to the shape origin.
        ResolveConnectionCoordinates(shape, connection);
        if (cellName == StringTable.GetString2(-231413438))
        {
            // The X and Y cells of the begin point receive the same formula, built from the shape
            // ID and the connection name.
            connector.XForm1D.BeginX.Ufe.F = string.Format(StringTable.GetString2(-231362010), shape.ID, connectionName);
            connector.XForm1D.BeginY.Ufe.F = string.Format(StringTable.GetString2(-231362010), shape.ID, connectionName);
            // Page position is the connection offset plus the shape origin (Pin minus LocPin).
            // Example: PinX 4, LocPinX 1, connection X 0.5 gives BeginX 3.5. Rotation and parent
            // groups are not applied here.
            connector.XForm1D.BeginX.Value = connection.X.Value + shape.XForm.PinX.Value - shape.XForm.LocPinX.Value;
            connector.XForm1D.BeginY.Value = connection.Y.Value + shape.XForm.PinY.Value - shape.XForm.LocPinY.Value;
        }
        else if (cellName == StringTable.GetString2(-231413468))
        {
            connector.XForm1D.EndX.Ufe.F = string.Format(StringTable.GetString2(-231362010), shape.ID, connectionName);
            connector.XForm1D.EndY.Ufe.F = string.Format(StringTable.GetString2(-231362010), shape.ID, connectionName);
            connector.XForm1D.EndX.Value = connection.X.Value + shape.XForm.PinX.Value - shape.XForm.LocPinX.Value;
            connector.XForm1D.EndY.Value = connection.Y.Value + shape.XForm.PinY.Value - shape.XForm.LocPinY.Value;
        }
        // Width, height and pins must follow the new endpoint before either geometry branch reads
        // XForm.Width and Height.
        SetWidthAndHeight(connector);
        // A straight route makes sure a geometry collection and a first Geom exist, then replaces
        // its rows with MoveTo(0,0) and LineTo(Width,Height). The rows get IX one above Add's
        // return, the 1-based numbering used for coordinate rows throughout this class.
        if (connector.Layout.ShapeRouteStyle.Value == ShapeRouteStyleValue.Straight)
        {
            if (connector.Geoms == null)
            {
                connector.SetCollection(new GeomCollection(connector.GetDocument()));
            }
            if (connector.Geoms.Count == 0)
            {
                connector.Geoms.Add(new Geom());
                connector.Geoms[0].IX = 0;
            }
            CoordinateCollection coords = connector.Geoms[0].CoordinateCol;
            coords.Clear();
            MoveTo m = new MoveTo();
            m.X.Value = 0;
            m.Y.Value = 0;
            m.IX = coords.Add(m) + 1;
            LineTo lt = new LineTo();
            lt.X.Value = connector.XForm.Width.Value;
            lt.Y.Value = connector.XForm.Height.Value;
            lt.IX = coords.Add(lt) + 1;
            return;
        }
        // Every other route style is turned into an orthogonal path.
        RouteElbowConnector(connector);
    }

    /// <summary>
    /// Parses the shape ID (group 1) and connection name (group 2) out of the BeginX and EndX
    /// formulas with a shared pattern, then looks the shapes up on the connector's page. If either
    /// formula fails to match, the method returns before touching the geometry. The path is written
    /// in the connector's local space: (0,0) is the begin point and (width,height) the end point.
    /// It therefore requires Width and Height to already equal End minus Begin, as
    /// SetWidthAndHeight leaves them.
    /// </summary>
    internal static void RouteElbowConnector(Shape connector)
    {
        Connection beginCon = null;
        Connection endCon = null;
        Shape beginShape, endShape;
        string beginFormula = connector.XForm1D.BeginX.Ufe.F;
        string endFormula = connector.XForm1D.EndX.Ufe.F;
        string pattern = StringTable.GetString2(-231361793);

        Match match = Regex.Match(beginFormula, pattern);
        if (!match.Success)
            return;
        beginShape = connector.Page.Shapes.GetShape((long)int.Parse(match.Groups[1].Value));
        if (beginShape.Connections != null)
            beginCon = beginShape.Connections.GetByName(match.Groups[2].Value);

        match = Regex.Match(endFormula, pattern);
        if (!match.Success)
            return;
        endShape = connector.Page.Shapes.GetShape((long)int.Parse(match.Groups[1].Value));
        if (endShape.Connections != null)
            endCon = endShape.Connections.GetByName(match.Groups[2].Value);

        // Box of each end shape: origin at Pin minus LocPin, size Width by Height; rotation is
        // ignored.
        Rect2D beginRect = new Rect2D(beginShape.XForm.PinX.Value - beginShape.XForm.LocPinX.Value, beginShape.XForm.PinY.Value - beginShape.XForm.LocPinY.Value, beginShape.XForm.Width.Value, beginShape.XForm.Height.Value);
        Rect2D endRect = new Rect2D(endShape.XForm.PinX.Value - endShape.XForm.LocPinX.Value, endShape.XForm.PinY.Value - endShape.XForm.LocPinY.Value, endShape.XForm.Width.Value, endShape.XForm.Height.Value);
        // Union of both boxes; detours that must clear both shapes run along its edges.
        Rect2D bounds = Rect2D.Union(beginRect, endRect);
        // Absolute glue points are the connection offsets added to each box origin, the same sum
        // as in ConnectEndpointByName.
        double beginX = beginCon.X.Value + beginRect.Left;
        double beginY = beginCon.Y.Value + beginRect.Top;
        double endX = endCon.X.Value + endRect.Left;
        double endY = endCon.Y.Value + endRect.Top;
        // endSide is the end shape's own exit side, flipped, so it names the travel direction on
        // arrival. Example: an end point on the end box's left edge exits Left, so the path
        // arrives travelling Right.
        ExitSide beginSide = GetExitSide(beginCon, endCon, beginRect, endRect);
        ExitSide endSide = GetEntrySide(beginCon, endCon, beginRect, endRect);
        // gap is signed along the begin side's axis and positive when the end box lies wholly
        // ahead. crossGap measures separation on the perpendicular axis; only its absolute value
        // is used.
        double gap = GetGap(beginRect, endRect, beginSide);
        double crossGap = GetCrossGap(beginRect, endRect, beginSide);
        // Clearance, in drawing units, that every detour keeps from box edges.
        double marginX = 0.13;
        double marginY = 0.13;
        // Clears the first geometry and leaves a single MoveTo(0,0); every AddLineTo below appends
        // a corner relative to the begin point.
        CoordinateCollection coords = StartGeometry(connector);
        double width = connector.XForm.Width.Value;
        double height = connector.XForm.Height.Value;
        // Left or Right exits start with a horizontal leg; Top or Bottom exits start with a
        // vertical one.
        bool horizontal = beginSide == ExitSide.Left || beginSide == ExitSide.Right;
        LineTo first, second, third;

        // 0 means the path leaves and arrives travelling the same way, 1 means one turn between
        // the axes, and 2 means it arrives travelling opposite to how it left.
        switch (GetTurnKind(beginSide, endSide))
        {
            // When the end box lies ahead, a Z path with its jog at two thirds of the distance is
            // used. Example: horizontal, width 3, height 1 gives (2,0), (2,1), (3,1). A zero cross
            // offset collapses this to a single LineTo.
            case 0:
                if (gap > 0d)
                {
                    if (horizontal)
                    {
                        if (DoubleEquals(height, 0d))
                        {
                            AddLineTo(coords, width, height);
                            return;
                        }
                        AddLineTo(coords, width * 2d / 3d, 0d);
                        AddLineTo(coords, width * 2d / 3d, height);
                        AddLineTo(coords, width, height);
                        return;
                    }
                    if (DoubleEquals(width, 0d))
                    {
                        AddLineTo(coords, width, height);
                        return;
                    }
                    AddLineTo(coords, 0d, height * 2d / 3d);
                    AddLineTo(coords, width, height * 2d / 3d);
                    AddLineTo(coords, width, height);
                    return;
                }
                // The end box is not ahead but there is at least two margins of perpendicular
                // room. The path steps one margin out past the begin box, moves to just beyond
                // that box (the side depends on whether the end point lies higher or lower),
                // crosses to one margin before the end point, then enters it.
                if (Math.Abs(crossGap) >= (horizontal ? 2d * marginY : 2d * marginX))
                {
                    if (horizontal)
                    {
                        first = AddLineTo(coords, beginSide == ExitSide.Left ? beginRect.Left - marginX - beginX : beginRect.Right + marginX - beginX, 0d);
                        second = AddLineTo(coords, first.X.Value, beginY > endY ? beginRect.Top - beginY - marginY : beginRect.Bottom - beginY + marginY);
                        third = AddLineTo(coords, width + marginX * (endSide == ExitSide.Left ? 1 : -1), second.Y.Value);
                        AddLineTo(coords, third.X.Value, height);
                        AddLineTo(coords, width, height);
                        return;
                    }
                    first = AddLineTo(coords, 0d, beginSide == ExitSide.Bottom ? beginRect.Top - marginY - beginY : beginRect.Bottom + marginY - beginY);
                    second = AddLineTo(coords, beginX > endX ? beginRect.Left - beginX - marginX : beginRect.Right - beginX + marginX, first.Y.Value);
                    third = AddLineTo(coords, second.X.Value, height + marginY * (endSide == ExitSide.Bottom ? 1 : -1));
                    AddLineTo(coords, width, third.Y.Value);
                    AddLineTo(coords, width, height);
                    return;
                }
                // The boxes overlap on both axes, so the path steps out one margin and detours
                // along the union bounds, past its Top edge for horizontal starts and past its
                // Right edge for vertical ones.
                if (horizontal)
                {
                    first = AddLineTo(coords, marginX * (beginSide == ExitSide.Left ? -1 : 1), 0d);
                    second = AddLineTo(coords, first.X.Value, bounds.Top - beginY - marginY);
                    third = AddLineTo(coords, width + marginX * (endSide == ExitSide.Left ? 1 : -1), second.Y.Value);
                    AddLineTo(coords, third.X.Value, height);
                    AddLineTo(coords, width, height);
                    return;
                }
                first = AddLineTo(coords, 0d, marginY * (beginSide == ExitSide.Bottom ? -1 : 1));
                second = AddLineTo(coords, bounds.Right - beginX + marginX, first.Y.Value);
                third = AddLineTo(coords, second.X.Value, height + marginY * (endSide == ExitSide.Bottom ? 1 : -1));
                AddLineTo(coords, width, third.Y.Value);
                AddLineTo(coords, width, height);
                return;
            // If the end box is separated from the begin box both along the exit side and along
            // the entry direction, one corner suffices: horizontal starts go to (width,0) and then
            // to the end.
            case 1:
                if (IsSeparatedOnSide(beginRect, endRect, beginSide) && IsSeparatedTowards(beginRect, endRect, endSide))
                {
                    if (horizontal)
                    {
                        AddLineTo(coords, width, 0d);
                        AddLineTo(coords, width, height);
                        return;
                    }
                    AddLineTo(coords, 0d, height);
                    AddLineTo(coords, width, height);
                    return;
                }
                // With only one of the two separations, the path steps past the begin box by a
                // margin, runs to one margin outside the end box on its entry side, then turns in.
                if (IsSeparatedOnSide(beginRect, endRect, beginSide) || IsSeparatedTowards(beginRect, endRect, endSide))
                {
                    if (horizontal)
                    {
                        first = AddLineTo(coords, beginSide == ExitSide.Left ? beginRect.Left - marginX - beginX : beginRect.Right + marginX - beginX, 0d);
                        second = AddLineTo(coords, first.X.Value, endSide == ExitSide.Bottom ? endRect.Bottom + marginY - beginY : endRect.Top - marginY - beginY);
                        AddLineTo(coords, width, second.Y.Value);
                        AddLineTo(coords, width, height);
                        return;
                    }
                    first = AddLineTo(coords, 0d, beginSide == ExitSide.Bottom ? beginRect.Top - marginY - beginY : beginRect.Bottom + marginY - beginY);
                    second = AddLineTo(coords, endSide == ExitSide.Left ? endRect.Right + marginX - beginX : endRect.Left - marginX - beginX, first.Y.Value);
                    AddLineTo(coords, second.X.Value, height);
                    AddLineTo(coords, width, height);
                    return;
                }
                // With no separation, the middle leg runs one margin outside the union bounds on
                // the side the path must enter from.
                if (horizontal)
                {
                    first = AddLineTo(coords, marginX * (beginSide == ExitSide.Left ? -1 : 1), 0d);
                    second = AddLineTo(coords, first.X.Value, endSide == ExitSide.Bottom ? bounds.Bottom - beginY + marginY : bounds.Top - beginY - marginY);
                    AddLineTo(coords, width, second.Y.Value);
                    AddLineTo(coords, width, height);
                    return;
                }
                first = AddLineTo(coords, 0d, marginY * (beginSide == ExitSide.Bottom ? -1 : 1));
                second = AddLineTo(coords, endSide == ExitSide.Left ? bounds.Right - beginX + marginX : bounds.Left - beginX - marginX, first.Y.Value);
                AddLineTo(coords, second.X.Value, height);
                AddLineTo(coords, width, height);
                return;
            case 2:
                // blocked is false when the begin box reaches at least as far as the end box on
                // the exit side and the end box stays inside on the entry side. Otherwise it tests
                // whether the end point's level (or, if the begin box does not reach past, the
                // begin point's level) lies within the other box widened by a margin.
                bool blocked;
                if (ReachesPastOnSide(beginRect, endRect, beginSide) && IsInsideOnSide(beginRect, endRect, endSide))
                {
                    blocked = false;
                }
                else if (ReachesPastOnSide(beginRect, endRect, beginSide))
                {
                    if (horizontal)
                        blocked = endY < beginRect.Bottom + marginY && endY > beginRect.Top - marginY;
                    else
                        blocked = endX < beginRect.Right + marginX && endX > beginRect.Left - marginX;
                }
                else if (horizontal)
                {
                    blocked = beginY < endRect.Bottom + marginY && beginY > endRect.Top - marginY;
                }
                else
                {
                    blocked = beginX < endRect.Right + marginX && beginX > endRect.Left - marginX;
                }
                // Unblocked gives a C shape: out past the union bounds by a margin, across to the
                // end point's level, then straight in.
                if (!blocked)
                {
                    if (horizontal)
                    {
                        first = AddLineTo(coords, beginSide == ExitSide.Left ? bounds.Left - marginX - beginX : bounds.Right + marginX - beginX, 0d);
                        AddLineTo(coords, first.X.Value, endY - beginY);
                        AddLineTo(coords, width, height);
                        return;
                    }
                    first = AddLineTo(coords, 0d, beginSide == ExitSide.Bottom ? bounds.Top - marginY - beginY : bounds.Bottom + marginY - beginY);
                    AddLineTo(coords, endX - beginX, first.Y.Value);
                    AddLineTo(coords, width, height);
                    return;
                }
                // Blocked gives five legs: out past the begin box, around the union bounds' Top
                // edge (horizontal) or Left edge (vertical), back to one margin outside the end
                // box, then in.
                if (horizontal)
                {
                    first = AddLineTo(coords, beginSide == ExitSide.Left ? beginRect.Left - marginX - beginX : beginRect.Right + marginX - beginX, 0d);
                    second = AddLineTo(coords, first.X.Value, bounds.Top - beginY - marginY);
                    third = AddLineTo(coords, beginSide == ExitSide.Left ? endRect.Left - marginX - beginX : endRect.Right + marginX - beginX, second.Y.Value);
                    AddLineTo(coords, third.X.Value, height);
                    AddLineTo(coords, width, height);
                    return;
                }
                first = AddLineTo(coords, 0d, beginSide == ExitSide.Bottom ? beginRect.Top - marginY - beginY : beginRect.Bottom + marginY - beginY);
                second = AddLineTo(coords, bounds.Left - beginX - marginX, first.Y.Value);
                third = AddLineTo(coords, second.X.Value, beginSide == ExitSide.Bottom ? endRect.Top - marginY - beginY : endRect.Bottom + marginY - beginY);
                AddLineTo(coords, width, third.Y.Value);
                AddLineTo(coords, width, height);
                return;
            default:
                return;
        }
    }

    /// <summary>
    /// Returns the new row so callers can reuse its X or Y for the next corner, which keeps every
    /// leg strictly horizontal or vertical.
    /// </summary>
    private static LineTo AddLineTo(CoordinateCollection coords, double x, double y)
    {
        LineTo lineTo = new LineTo();
        lineTo.X.Value = x;
        lineTo.Y.Value = y;
        lineTo.IX = coords.Add(lineTo) + 1;
        return lineTo;
    }

    /// <summary>
    /// Runs the exit-side rules from the end shape's point of view and flips the answer to a travel
    /// direction. The default branch is unreachable because GetExitSide only yields the four sides.
    /// </summary>
    private static ExitSide GetEntrySide(Connection beginCon, Connection endCon, Rect2D beginRect, Rect2D endRect)
    {
        ExitSide side = GetExitSide(endCon, beginCon, endRect, beginRect);
        switch (side)
        {
            case ExitSide.Left:
                return ExitSide.Right;
            case ExitSide.Right:
                return ExitSide.Left;
            case ExitSide.Bottom:
                return ExitSide.Top;
            case ExitSide.Top:
                return ExitSide.Bottom;
            default:
                return ExitSide.Right;
        }
    }

    /// <summary>
    /// An explicit direction wins first: DirX &gt; 0 gives Left, DirX &lt; 0 Right, DirY &gt; 0
    /// Bottom, DirY &lt; 0 Top. Zero-size boxes pick the dominant axis toward the other point, a
    /// zero width forces a horizontal exit, and a zero height a vertical one. Otherwise an edge is
    /// chosen only if it is strictly nearest and within 10% of the box size. Example: width 2, X
    /// 1.9 gives toRight 0.05, so Right. Ties or no close edge fall back to the dominant axis
    /// toward the other point.
    /// </summary>
    private static ExitSide GetExitSide(Connection connection, Connection other, Rect2D rect, Rect2D otherRect)
    {
        ExitSide side;
        double x = connection.X.Value + rect.Left;
        double y = connection.Y.Value + rect.Top;
        double otherX = other.X.Value + otherRect.Left;
        double otherY = other.Y.Value + otherRect.Top;
        if (connection.DirX.Value > 0d)
        {
            side = ExitSide.Left;
        }
        else if (connection.DirX.Value < 0d)
        {
            side = ExitSide.Right;
        }
        else if (connection.DirY.Value > 0d)
        {
            side = ExitSide.Bottom;
        }
        else if (connection.DirY.Value < 0d)
        {
            side = ExitSide.Top;
        }
        else if (DoubleEquals(rect.Width, 0d) && DoubleEquals(rect.Height, 0d))
        {
            if (Math.Abs(x - otherX) >= Math.Abs(y - otherY))
                side = x < otherX ? ExitSide.Right : ExitSide.Left;
            else
                side = y < otherY ? ExitSide.Top : ExitSide.Bottom;
        }
        else if (DoubleEquals(rect.Width, 0d))
        {
            side = x < otherX ? ExitSide.Right : ExitSide.Left;
        }
        else if (DoubleEquals(rect.Height, 0d))
        {
            side = y < otherY ? ExitSide.Top : ExitSide.Bottom;
        }
        else
        {
            double toLeft = Math.Abs(connection.X.Value) / rect.Width;
            double toRight = Math.Abs(connection.X.Value - rect.Width) / rect.Width;
            double toTop = Math.Abs(connection.Y.Value - rect.Height) / rect.Height;
            double toBottom = Math.Abs(connection.Y.Value) / rect.Height;
            if (toRight < toLeft && toRight < toTop && toRight < toBottom && toRight < 0.1)
                side = ExitSide.Right;
            else if (toLeft < toRight && toLeft < toTop && toLeft < toBottom && toLeft < 0.1)
                side = ExitSide.Left;
            else if (toTop < toRight && toTop < toLeft && toTop < toBottom && toTop < 0.1)
                side = ExitSide.Top;
            else if (toBottom < toRight && toBottom < toLeft && toBottom < toTop && toBottom < 0.1)
                side = ExitSide.Bottom;
            else if (Math.Abs(x - otherX) >= Math.Abs(y - otherY))
                side = x < otherX ? ExitSide.Right : ExitSide.Left;
            else
                side = y < otherY ? ExitSide.Top : ExitSide.Bottom;
        }
        return side;
    }

    /// <summary>
    /// Requires connector.Geoms to be non-null. Unlike the straight branch of
    /// ConnectEndpointByName, it only creates the first Geom, not the collection.
    /// </summary>
    private static CoordinateCollection StartGeometry(Shape connector)
    {
        if (connector.Geoms.Count == 0)
        {
            connector.Geoms.Add(new Geom());
            connector.Geoms[0].IX = 0;
        }
        CoordinateCollection coords = connector.Geoms[0].CoordinateCol;
        coords.Clear();
        MoveTo m = new MoveTo();
        m.X.Value = 0;
        m.Y.Value = 0;
        m.IX = coords.Add(m) + 1;
        return coords;
    }

    /// <summary>
    /// True when the other box lies wholly beyond the first on the given side, with no touching;
    /// for Right that means rect.Right &lt; other.Left.
    /// </summary>
    private static bool IsSeparatedTowards(Rect2D rect, Rect2D other, ExitSide side)
    {
        switch (side)
        {
            case ExitSide.Left:
                return rect.Left > other.Right;
            case ExitSide.Right:
                return rect.Right < other.Left;
            case ExitSide.Bottom:
                return rect.Top > other.Bottom;
            case ExitSide.Top:
                return rect.Bottom < other.Top;
            default:
                return false;
        }
    }

    /// <summary>
    /// True when the other box lies wholly past the first box in the given direction; equal edges
    /// count as not separated.
    /// </summary>
    private static bool IsSeparatedOnSide(Rect2D rect, Rect2D other, ExitSide side)
    {
        switch (side)
        {
            case ExitSide.Left:
                return rect.Left > other.Right;
            case ExitSide.Right:
                return rect.Right < other.Left;
            case ExitSide.Bottom:
                return rect.Top > other.Bottom;
            case ExitSide.Top:
                return rect.Bottom < other.Top;
            default:
                return false;
        }
    }

    /// <summary>
    /// Compares one edge pair per side: Left uses Right edges, Right uses Left edges, Bottom uses
    /// Bottom edges, Top uses Top edges. Equal edges count as inside.
    /// </summary>
    private static bool IsInsideOnSide(Rect2D rect, Rect2D other, ExitSide side)
    {
        switch (side)
        {
            case ExitSide.Left:
                return rect.Right <= other.Right;
            case ExitSide.Right:
                return rect.Left >= other.Left;
            case ExitSide.Bottom:
                return rect.Bottom <= other.Bottom;
            case ExitSide.Top:
                return rect.Top >= other.Top;
            default:
                return false;
        }
    }

    /// <summary>
    /// True when the first box extends at least as far as the other on the given side. Left
    /// compares Left edges, Right compares Right edges, Bottom compares Top edges, and Top compares
    /// Bottom edges. Ties count.
    /// </summary>
    private static bool ReachesPastOnSide(Rect2D rect, Rect2D other, ExitSide side)
    {
        switch (side)
        {
            case ExitSide.Left:
                return rect.Left <= other.Left;
            case ExitSide.Right:
                return rect.Right >= other.Right;
            case ExitSide.Bottom:
                return rect.Top <= other.Top;
            case ExitSide.Top:
                return rect.Bottom >= other.Bottom;
            default:
                return false;
        }
    }

    /// <summary>
    /// Reuses GetGap on the perpendicular axis by remapping the side. The remap fixes the sign, but
    /// the router only uses the magnitude.
    /// </summary>
    private static double GetCrossGap(Rect2D rect, Rect2D other, ExitSide side)
    {
        switch (side)
        {
            case ExitSide.Left:
                return GetGap(rect, other, ExitSide.Top);
            case ExitSide.Right:
                return GetGap(rect, other, ExitSide.Bottom);
            case ExitSide.Bottom:
                return GetGap(rect, other, ExitSide.Left);
            case ExitSide.Top:
                return GetGap(rect, other, ExitSide.Right);
            default:
                return 0d;
        }
    }

    /// <summary>
    /// Positive when the other box lies wholly in the side's direction, negative when it lies
    /// wholly behind, and zero on any overlap or touch. Example: rect X from 0 to 2, other from 5
    /// to 6; Right gives 3 and Left gives -3.
    /// </summary>
    private static double GetGap(Rect2D rect, Rect2D other, ExitSide side)
    {
        if (side == ExitSide.Left || side == ExitSide.Right)
        {
            double ahead = other.Left - rect.Right;
            double behind = rect.Left - other.Right;
            int sign = side == ExitSide.Right ? 1 : -1;
            if (ahead > 0d)
                return ahead * sign;
            if (behind > 0d)
                return -behind * sign;
            return 0d;
        }
        double above = other.Top - rect.Bottom;
        double below = rect.Top - other.Bottom;
        int direction = side == ExitSide.Top ? 1 : -1;
        if (above > 0d)
            return above * direction;
        if (below > 0d)
            return -below * direction;
        return 0d;
    }

    /// <summary>
    /// Equal sides give 0, one horizontal and one vertical side give 1, and opposite directions on
    /// the same axis give 2.
    /// </summary>
    private static int GetTurnKind(ExitSide beginSide, ExitSide endSide)
    {
        if (beginSide == endSide)
        {
            return 0;
        }
        bool beginHorizontal = beginSide == ExitSide.Left || beginSide == ExitSide.Right;
        bool endHorizontal = endSide == ExitSide.Left || endSide == ExitSide.Right;
        if (beginHorizontal && (endSide == ExitSide.Bottom || endSide == ExitSide.Top)
            || (beginSide == ExitSide.Bottom || beginSide == ExitSide.Top) && endHorizontal)
        {
            return 1;
        }
        return 2;
    }

    /// <summary>
    /// Updates each axis separately. When the shape has a master and the cell's formula equals one
    /// particular string, the value is evaluated from the master rows with the same Name. There is
    /// no break, so the last matching master row wins, and no match leaves the value as it was.
    /// Otherwise the row's own formula is evaluated with its current value as the fallback.
    /// </summary>
    internal static void ResolveConnectionCoordinates(Shape shape, Connection connection)
    {
        ShapeAttributeCollector collector = new ShapeAttributeCollector(shape);
        FormulaEvaluator2 evaluator = new FormulaEvaluator2(collector);
        string name = connection.Name;
        if (shape.MasterShape != null && connection.X.Ufe.F == StringTable.GetString2(-231420791))
        {
            if (shape.MasterShape.Connections != null)
            {
                for (int i = 0; i < shape.MasterShape.Connections.Count; i++)
                {
                    Connection masterCon = shape.MasterShape.Connections[i];
                    if (masterCon.Name == name)
                    {
                        connection.X.Value = evaluator.ResolveNumber(masterCon.X.Ufe, masterCon.X.Value);
                    }
                }
            }
        }
        else
        {
            connection.X.Value = evaluator.ResolveNumber(connection.X.Ufe, connection.X.Value);
        }
        if (shape.MasterShape != null && connection.Y.Ufe.F == StringTable.GetString2(-231420791))
        {
            if (shape.MasterShape.Connections != null)
            {
                for (int i = 0; i < shape.MasterShape.Connections.Count; i++)
                {
                    Connection masterCon = shape.MasterShape.Connections[i];
                    if (masterCon.Name == name)
                    {
                        connection.Y.Value = evaluator.ResolveNumber(masterCon.Y.Ufe, masterCon.Y.Value);
                    }
                }
            }
        }
        else
        {
            connection.Y.Value = evaluator.ResolveNumber(connection.Y.Ufe, connection.Y.Value);
        }
    }

    /// <summary>
    /// Same as the styled overload with no layout engine.
    /// </summary>
    public static void ConnectShapesAtPlaces(
        Shape fromShape,
        ConnectionPointPlace fromPlace,
        Shape toShape,
        ConnectionPointPlace toPlace,
        Shape shape,
        Page page
        )
    {
        ConnectShapesAtPlacesStyled(fromShape, fromPlace, toShape, toPlace, shape, page, null);
    }

    /// <summary>
    /// Both end shapes must be non-null, since they are dereferenced at once. Flow: evaluate both
    /// shapes' connection rows, pick or append a row at each requested place, write Begin/End
    /// formulas and values, set size and local pin, choose geometry, place text, and finally
    /// rewrite the page connect records.
    /// </summary>
    public static void ConnectShapesAtPlacesStyled(
        Shape fromShape,
        ConnectionPointPlace fromPlace,
        Shape toShape,
        ConnectionPointPlace toPlace,
        Shape shape,
        Page page,
        LayoutEngineBase layout
        )
    {
        ResolveConnectionOffsets(fromShape);
        ResolveConnectionOffsets(toShape);
        Connection cbFrom = GetCon(fromShape, fromPlace);
        Connection cbTo = GetCon(toShape, toPlace);

        //set Connect in shape
        shape.XForm1D.BeginX.Ufe.F = BuildConnectionPointFormula(fromShape.ID, cbFrom.IX);
        shape.XForm1D.BeginY.Ufe.F = BuildConnectionPointFormula(fromShape.ID, cbFrom.IX);
        shape.XForm1D.EndX.Ufe.F = BuildConnectionPointFormula(toShape.ID, cbTo.IX);
        shape.XForm1D.EndY.Ufe.F = BuildConnectionPointFormula(toShape.ID, cbTo.IX);

        //get begin point and end point
        PointD ptFrom = PtDrawingToShape(fromShape, shape, cbFrom);
        shape.XForm1D.BeginX.Value = ptFrom.X;
        shape.XForm1D.BeginY.Value = ptFrom.Y;

        PointD ptTo = PtDrawingToShape(toShape, shape, cbTo);
        shape.XForm1D.EndX.Value = ptTo.X;
        shape.XForm1D.EndY.Value = ptTo.Y;

        ShapeAttributeCollector collector = new ShapeAttributeCollector(shape);
        ShapeGeometryHelper.InheritTransform(shape, collector);

        //set Height and Width
        if (shape.MasterShape != null && shape.MasterShape.XForm.Height.Ufe.F.Length > 0)
        {
            shape.XForm.Height.Value = shape.XForm1D.EndY.Value - shape.XForm1D.BeginY.Value;
            shape.XForm.Height.Ufe.F = StringTable.GetString2(-231361918);
        }
        FormulasHelper.SetEmptyFormulas(shape.XForm.Width);
        shape.XForm.LocPinX.Value = shape.XForm.Width.Value / 2;
        shape.XForm.LocPinY.Value = shape.XForm.Height.Value / 2;

        FormulasHelper.SetEmptyFormulas(shape.TextXForm.TxtPinX);
        FormulasHelper.SetEmptyFormulas(shape.TextXForm.TxtPinY);
        ShapeGeometryHelper.InheritControls(shape, collector);

        //set Geoms
        bool straightRoute = shape.Layout != null
            && (shape.Layout.ShapeRouteStyle.Value == ShapeRouteStyleValue.Straight
                || shape.Layout.ShapeRouteStyle.Value == ShapeRouteStyleValue.CenterToCenter
                    && shape.Layout.ConLineRouteExt.Value == ConLineRouteExtValue.Straight);
        if (straightRoute)
        {
            BuildStraightGeometry(shape);
        }
        else if (IsStraightLineTC(shape) || fromPlace == toPlace && fromPlace == ConnectionPointPlace.Center)
        {
            if (shape.Geoms != null) shape.Geoms.Clear();
            ShapeGeometryHelper.InheritGeometries(shape, collector, true);
        }
        else
        {
            ReservedTypeBuilder.GenerateStraightGeoms(shape, fromPlace, toPlace, collector, page, fromShape, toShape, layout);
        }

        // A single two-row path ending in LineTo is reset to a vertical line through LocPinX. When
        // a master exists, its geometry is the one edited, using its own XForm. The control named
        // by the string table is then moved to the shape's local pin.
        if (shape.Geoms != null && shape.Geoms.Count == 1 && shape.Geoms[0].CoordinateCol.Count == 2 && shape.Geoms[0].CoordinateCol[1] is LineTo)
        {
            if (shape.MasterShape != null)
                UpdateElbowGeometry(shape.MasterShape);
            else
                UpdateElbowGeometry(shape);
            FormulasHelper.SetEmptyFormulas(shape.Geoms[0].CoordinateCol[1]);

            if (shape.Controls != null)
            {
                Control cyellow =
                    shape.Controls.GetControlFromName(
                    StringTable.GetString2(-231362197));
                if (cyellow != null)
                {
                    cyellow.X.Value = shape.XForm.LocPinX.Value;
                    cyellow.Y.Value = shape.XForm.LocPinY.Value;
                }
            }
        }

        // Attributes are collected again and the text transform inherited before the text pin is
        // placed from the final rows.
        collector.CollectAttributes();
        ShapeGeometryHelper.InheritTextTransform(shape, collector);

        // A five-row path (MoveTo plus four LineTo) puts the text on the middle leg, between rows
        // 2 and 3. Example: (2,0) to (2,1) is vertical, so the pin goes to (2,0.5); otherwise X is
        // the midpoint and Y is row 3's Y.
        if (shape.Text != null && shape.Text.Value.Text.Length > 0)
        {
            if (shape.Geoms != null && shape.Geoms.Count == 1 && shape.Geoms[0].CoordinateCol.Count == 5 && shape.Geoms[0].CoordinateCol[2] is LineTo && shape.Geoms[0].CoordinateCol[3] is LineTo)
            {
                LineTo lt = (LineTo)shape.Geoms[0].CoordinateCol[2], lt2 = (LineTo)shape.Geoms[0].CoordinateCol[3];
                if (lt2.X.Value == lt.X.Value && lt2.Y.Value != lt.Y.Value)
                {
                    shape.TextXForm.TxtPinX.Value = lt2.X.Value;
                    shape.TextXForm.TxtPinY.Value = (lt2.Y.Value + lt.Y.Value) / 2;
                }
                else
                {
                    shape.TextXForm.TxtPinX.Value = (lt2.X.Value + lt.X.Value) / 2;
                    shape.TextXForm.TxtPinY.Value = lt2.Y.Value;
                }
            }
            else if (shape.Geoms != null && shape.Geoms.Count == 1 && shape.Geoms[0].CoordinateCol.Count == 2 && shape.Geoms[0].CoordinateCol[1] is LineTo)
            {
                LineTo lt = (LineTo)shape.Geoms[0].CoordinateCol[1];
                shape.TextXForm.TxtPinY.Value = lt.Y.Value;
            }
            else if (shape.Geoms != null && shape.Geoms.Count == 1 && shape.Geoms[0].CoordinateCol.Count == 4 && shape.Geoms[0].CoordinateCol[2] is LineTo)
            {
                LineTo lt = (LineTo)shape.Geoms[0].CoordinateCol[1], lt2 = (LineTo)shape.Geoms[0].CoordinateCol[2];
                if (lt.X.Value == lt2.X.Value)
                {
                    shape.TextXForm.TxtPinX.Value = lt2.X.Value;
                    shape.TextXForm.TxtPinY.Value = lt2.Y.Value / 2;
                }
                else if (lt.Y.Value == lt2.Y.Value)
                {
                    shape.TextXForm.TxtPinY.Value = lt2.Y.Value;
                    shape.TextXForm.TxtPinX.Value = lt2.X.Value / 2;
                }
            }
            else if (shape.Geoms != null && shape.Geoms.Count == 1 && shape.Geoms[0].CoordinateCol.Count == 6 && shape.Geoms[0].CoordinateCol[2] is LineTo && shape.Geoms[0].CoordinateCol[3] is LineTo)
            {
                // Six-row paths apply the four-row rule to rows 2 and 3.
                LineTo lt = (LineTo)shape.Geoms[0].CoordinateCol[2], lt2 = (LineTo)shape.Geoms[0].CoordinateCol[3];
                if (lt.X.Value == lt2.X.Value)
                {
                    shape.TextXForm.TxtPinX.Value = lt2.X.Value;
                    shape.TextXForm.TxtPinY.Value = lt2.Y.Value / 2;
                }
                else if (lt.Y.Value == lt2.Y.Value)
                {
                    shape.TextXForm.TxtPinY.Value = lt2.Y.Value;
                    shape.TextXForm.TxtPinX.Value = lt2.X.Value / 2;
                }
            }
        }

        // Connect records are written last, using the IX of the rows actually chosen or appended
        // above.
        DoExtractConnectsProps(fromShape, cbFrom, toShape, cbTo, shape, page);
    }

    /// <summary>
    /// Picks rows by IX from the inherited connections and returns before writing anything if
    /// either is missing. Unlike the place-based overload, Width and Height are both recomputed
    /// from the endpoints with fixed formulas. The places handed to the geometry generator are
    /// derived back from the chosen rows. Spline masters clear shape.Geoms directly, so that
    /// collection must exist.
    /// </summary>
    public static void ConnectShapesByIndex(
        Shape fromShape,
        int bindex,
        Shape toShape,
        int eindex,
        Shape shape,
        Page page
        )
    {
        ResolveConnectionOffsets(fromShape);
        ResolveConnectionOffsets(toShape);
        Connection cbFrom = fromShape.InheritConnections.GetByIX(bindex);
        Connection cbTo = toShape.InheritConnections.GetByIX(eindex);
        if (cbTo == null || cbFrom == null)
        {
            return;
        }

        //set Connect in shape
        shape.XForm1D.BeginX.Ufe.F = BuildConnectionPointFormula(fromShape.ID, cbFrom.IX);
        shape.XForm1D.BeginY.Ufe.F = BuildConnectionPointFormula(fromShape.ID, cbFrom.IX);
        shape.XForm1D.EndX.Ufe.F = BuildConnectionPointFormula(toShape.ID, cbTo.IX);
        shape.XForm1D.EndY.Ufe.F = BuildConnectionPointFormula(toShape.ID, cbTo.IX);

        //get begin point and end point
        PointD ptFrom = PtDrawingToShape(fromShape, shape, cbFrom);
        shape.XForm1D.BeginX.Value = ptFrom.X;
        shape.XForm1D.BeginY.Value = ptFrom.Y;

        PointD ptTo = PtDrawingToShape(toShape, shape, cbTo);
        shape.XForm1D.EndX.Value = ptTo.X;
        shape.XForm1D.EndY.Value = ptTo.Y;

        ShapeAttributeCollector collector = new ShapeAttributeCollector(shape);
        ShapeGeometryHelper.InheritTransform(shape, collector);

        //set Height and Width
        shape.XForm.Width.Value = shape.XForm1D.EndX.Value - shape.XForm1D.BeginX.Value;
        shape.XForm.Width.Ufe.F = StringTable.GetString2(-231362186);
        shape.XForm.Height.Value = shape.XForm1D.EndY.Value - shape.XForm1D.BeginY.Value;
        shape.XForm.Height.Ufe.F = StringTable.GetString2(-231361918);
        FormulasHelper.SetEmptyFormulas(shape.XForm.Width);
        shape.XForm.LocPinX.Value = shape.XForm.Width.Value / 2;
        shape.XForm.LocPinY.Value = shape.XForm.Height.Value / 2;
        ShapeGeometryHelper.InheritTextTransform(shape, collector);
        FormulasHelper.SetEmptyFormulas(shape.TextXForm.TxtPinX);
        FormulasHelper.SetEmptyFormulas(shape.TextXForm.TxtPinY);
        ShapeGeometryHelper.InheritControls(shape, collector);

        //set Geoms
        ConnectionPointPlace conBegin = ConnectionPointPlace.Center, conEnd = ConnectionPointPlace.Center;
        // Derived places let ReservedTypeBuilder receive the same input it gets from the
        // place-based entry point.
        conBegin = GetConnectionPlace(fromShape, cbFrom);
        conEnd = GetConnectionPlace(toShape, cbTo);

        if (IsStraightLine(shape))
        {
            shape.Geoms.Clear();
            ShapeGeometryHelper.InheritGeometries(shape, collector, true);
        }
        else
        {
            ReservedTypeBuilder.GenerateStraightGeoms(shape, conBegin, conEnd, collector, page, fromShape, toShape);
        }

        if (shape.Geoms != null && shape.Geoms.Count == 1 && shape.Geoms[0].CoordinateCol.Count == 2 && shape.Geoms[0].CoordinateCol[1] is LineTo)
        {
            // Here the connector's own geometry is reset, never the master's.
            UpdateElbowGeometry(shape);
            FormulasHelper.SetEmptyFormulas(shape.Geoms[0].CoordinateCol[1]);

            if (shape.Controls != null)
            {
                Control cyellow =
                    shape.Controls.GetControlFromName(
                    StringTable.GetString2(-231362197));
                if (cyellow != null)
                {
                    cyellow.X.Value = shape.XForm.LocPinX.Value;
                    cyellow.Y.Value = shape.XForm.LocPinY.Value;
                }
            }
        }

        DoExtractConnectsProps(fromShape, cbFrom, toShape, cbTo, shape, page);
    }

    /// <summary>
    /// Writes Begin/End formulas but not their values, so Width and Height are computed from
    /// whatever Begin/End values the connector already holds. No geometry is generated; a single
    /// geometry only has its rows renumbered 1..n. shape.Geoms must be non-null.
    /// </summary>
    public static void ConnectShapesByIndexSimple(
        Shape fromShape,
        int bindex,
        Shape toShape,
        int eindex,
        Shape shape,
        Page page
        )
    {
        ResolveConnectionOffsets(fromShape);
        ResolveConnectionOffsets(toShape);
        Connection cbFrom = fromShape.InheritConnections.GetByIX(bindex);
        Connection cbTo = toShape.InheritConnections.GetByIX(eindex);
        if (cbTo == null || cbFrom == null)
        {
            return;
        }

        shape.XForm1D.BeginX.Ufe.F = BuildConnectionPointFormula(fromShape.ID, cbFrom.IX);
        shape.XForm1D.BeginY.Ufe.F = BuildConnectionPointFormula(fromShape.ID, cbFrom.IX);
        shape.XForm1D.EndX.Ufe.F = BuildConnectionPointFormula(toShape.ID, cbTo.IX);
        shape.XForm1D.EndY.Ufe.F = BuildConnectionPointFormula(toShape.ID, cbTo.IX);

        ShapeAttributeCollector collector = new ShapeAttributeCollector(shape);
        ShapeGeometryHelper.InheritTransform(shape, collector);

        //set Height and Width
        shape.XForm.Width.Value = shape.XForm1D.EndX.Value - shape.XForm1D.BeginX.Value;
        shape.XForm.Width.Ufe.F = StringTable.GetString2(-231362186);
        shape.XForm.Height.Value = shape.XForm1D.EndY.Value - shape.XForm1D.BeginY.Value;
        shape.XForm.Height.Ufe.F = StringTable.GetString2(-231361918);
        FormulasHelper.SetEmptyFormulas(shape.XForm.Width);
        shape.XForm.LocPinX.Value = shape.XForm.Width.Value / 2;
        shape.XForm.LocPinY.Value = shape.XForm.Height.Value / 2;

        if (shape.Geoms.Count == 1)
        {
            // renumber the coordinate rows
            for (int i = 0; i < shape.Geoms[0].CoordinateCol.Count; i++)
            {
                Coordinate co = shape.Geoms[0].CoordinateCol[i];
                co.IX = i + 1;
            }
        }
        DoExtractConnectsProps(fromShape, cbFrom, toShape, cbTo, shape, page);
    }

    /// <summary>
    /// True only for one-dimensional shapes with a master whose first inherited geometry has spline
    /// start rows.
    /// </summary>
    private static bool IsStraightLineTC(Shape s)
    {
        if (!s.OneD || s.MasterShape == null) return false;
        GeomCollection gc = Aspose.Diagram.Rendering.InheriteHelper.InheritGeoms(s);
        return gc.Count > 0 && gc[0].CoordinateCol.SplineStartCol.Count > 0;
    }

    /// <summary>
    /// Same test as IsStraightLineTC: one-dimensional, has a master, and the first inherited
    /// geometry has spline start rows.
    /// </summary>
    private static bool IsStraightLine(Shape s)
    {
        if (!s.OneD || s.MasterShape == null) return false;
        GeomCollection gc = Aspose.Diagram.Rendering.InheriteHelper.InheritGeoms(s);
        return gc.Count > 0 && gc[0].CoordinateCol.SplineStartCol.Count > 0;
    }

    /// <summary>
    /// Example: begin (1,1), end (4,3) gives width 3, height 2, pin (2.5,2) and local pin (1.5,1).
    /// An end left of or below the begin gives a negative width or height, which is kept as is.
    /// </summary>
    private static void SetWidthAndHeight(Shape s)
    {
        s.XForm.Width.Value = s.XForm1D.EndX.Value - s.XForm1D.BeginX.Value;
        s.XForm.Height.Value = s.XForm1D.EndY.Value - s.XForm1D.BeginY.Value;
        s.XForm.PinX.Value = (s.XForm1D.BeginX.Value + s.XForm1D.EndX.Value) / 2;
        s.XForm.PinY.Value = (s.XForm1D.BeginY.Value + s.XForm1D.EndY.Value) / 2;
        s.XForm.LocPinX.Value = s.XForm.Width.Value / 2;
        s.XForm.LocPinY.Value = s.XForm.Height.Value / 2;
    }

    /// <summary>
    /// Requires rows 0 and 1 of the first geometry to be MoveTo and LineTo, otherwise the casts
    /// throw. Example: LocPinX 1.5 and a vertical span of 2 give (1.5,0) to (1.5,2).
    /// </summary>
    internal static void UpdateElbowGeometry(Shape curve)
    {
        LineTo l1 = (LineTo)curve.Geoms[0].CoordinateCol[1];
        l1.X.Value = curve.XForm.LocPinX.Value;
        l1.Y.Value = curve.XForm1D.EndY.Value - curve.XForm1D.BeginY.Value;

        MoveTo m = (MoveTo)curve.Geoms[0].CoordinateCol[0];
        m.X.Value = curve.XForm.LocPinX.Value;
        m.Y.Value = 0;
    }

    /// <summary>
    /// Creates the collection if missing, then leaves exactly one Geom with MoveTo(0,0) and
    /// LineTo(End minus Begin), and copies that delta into Width, Height and LocPinX; LocPinY is
    /// not touched. For a master with geometry, rows from index 2 of its first geometry are matched
    /// with deleted LineTo rows. The instance thus ends with as many rows as the master's first
    /// geometry, the extras flagged Del.
    /// </summary>
    internal static void BuildStraightGeometry(Shape straightLine)
    {
        if (straightLine.Geoms == null)
        {
            straightLine.SetCollection(new GeomCollection(straightLine.GetDocument()));
        }
        straightLine.Geoms.Clear();
        Geom geo = new Geom();
        geo.IX = straightLine.Geoms.Add(geo);

        MoveTo mf = new MoveTo();
        mf.X.Value = 0;
        mf.Y.Value = 0;
        mf.IX = straightLine.Geoms[0].CoordinateCol.Add(mf) + 1;

        LineTo lt = new LineTo();
        lt.X.Value = straightLine.XForm1D.EndX.Value - straightLine.XForm1D.BeginX.Value;
        lt.Y.Value = straightLine.XForm1D.EndY.Value - straightLine.XForm1D.BeginY.Value;
        lt.IX = straightLine.Geoms[0].CoordinateCol.Add(lt) + 1;

        straightLine.XForm.Width.Value = lt.X.Value;
        straightLine.XForm.Height.Value = lt.Y.Value;
        straightLine.XForm.LocPinX.Value = lt.X.Value / 2;

        if (straightLine.MasterShape != null && straightLine.MasterShape.Geoms != null)
        {
            for (int i = 2; i < straightLine.MasterShape.Geoms[0].CoordinateCol.Count; ++i)
            {
                LineTo ot = new LineTo();
                ot.Del = BOOL.True;
                ot.IX = straightLine.Geoms[0].CoordinateCol.Add(ot) + 1;
            }
        }
    }

    /// <summary>
    /// Requires Geoms to exist. Example: TxtPinX 1, LocPinX 2, Height 1, Width 4 gives (0,0),
    /// (1,-0.2), (1,1), (4,1): a short dip below the origin at the text's X, up to full height,
    /// then across.
    /// </summary>
    internal static void BuildLabelGeometry(Shape curve)
    {
        curve.Geoms.Clear();
        Geom geo = new Geom();
        geo.IX = curve.Geoms.Add(geo);

        //set begin and end pos
        MoveTo mf = new MoveTo();
        mf.X.Value = 0;
        mf.Y.Value = 0;
        mf.IX = curve.Geoms[0].CoordinateCol.Add(mf) + 1;

        LineTo ltbegin = new LineTo();
        ltbegin.X.Value = curve.TextXForm.TxtPinX.Value;
        ltbegin.Y.Value = -curve.XForm.LocPinX.Value / 10;
        ltbegin.IX = curve.Geoms[0].CoordinateCol.Add(ltbegin) + 1;

        LineTo ltend = new LineTo();
        ltend.X.Value = curve.TextXForm.TxtPinX.Value;
        ltend.Y.Value = curve.XForm.Height.Value;
        ltend.IX = curve.Geoms[0].CoordinateCol.Add(ltend) + 1;

        LineTo ltright = new LineTo();
        ltright.X.Value = curve.XForm.Width.Value;
        ltright.Y.Value = curve.XForm.Height.Value;
        ltright.IX = curve.Geoms[0].CoordinateCol.Add(ltright) + 1;
    }

    /// <summary>
    /// Replaces the geometry with MoveTo(0,0) and one NURBSTo ending at (Width,Height), with fixed
    /// A..D values. E is assembled from string pieces around a knot at 0.65 of the width, for
    /// example 1.3 for width 2, and the end Y. The formula is set to the same text. Master rows
    /// beyond index 1 are cloned and flagged deleted so the row count matches; this requires
    /// curve.Geoms and the master's Geoms to exist.
    /// </summary>
    internal static void BuildNurbsGeometry(Shape curve)
    {
        curve.Geoms.Clear();

        Geom geo = new Geom();
        geo.IX = curve.Geoms.Add(geo);

        //set begin and end pos
        MoveTo m = new MoveTo();
        m.X.Value = 0;
        m.Y.Value = 0;
        m.IX = curve.Geoms[0].CoordinateCol.Add(m) + 1;

        NURBSTo nurb = new NURBSTo();
        nurb.X.Value = curve.XForm.Width.Value;
        nurb.Y.Value = curve.XForm.Height.Value;

        nurb.A.Value = 0.0;
        nurb.B.Value = 1.0;
        nurb.C.Value = 0.0;
        nurb.D.Value = 1.0;
        double knot = nurb.X.Value * 0.65;
        nurb.E.Value = StringTable.GetString2(-231421921)
            + DataConversionHelper.DoubleToInvariantString(knot)
            + StringTable.GetString2(-231362209)
            + DataConversionHelper.DoubleToInvariantString(nurb.Y.Value)
            + StringTable.GetString2(-231362269);
        nurb.E.Ufe.Unit = MeasureConst.NURBS;
        nurb.E.Ufe.F = nurb.E.Value;
        nurb.IX = curve.Geoms[0].CoordinateCol.Add(nurb) + 1;

        if (curve.MasterShape != null && curve.MasterShape.Geoms.Count > 0)
        {
            for (int i = 2; i < curve.MasterShape.Geoms[0].CoordinateCol.Count; ++i)
            {
                Coordinate item = (Coordinate)curve.MasterShape.Geoms[0].CoordinateCol[i].Clone();
                item.Del = BOOL.True;
                curve.Geoms[0].CoordinateCol.Add(item);
            }
        }
    }

    /// <summary>
    /// Keeps exactly two Connect records for the connector: begin glued to fromShape and end glued
    /// to toShape. Up to two existing records with this connector as FromSheet are reused and
    /// removed; any further ones stay. Both are then appended at the end of page.Connects. ToCell
    /// carries IX+1 and ToPart is 100 plus IX, so IX 2 gives suffix 3 and ToPart 102. Shape IDs are
    /// narrowed to int.
    /// </summary>
    private static void DoExtractConnectsProps(
        Shape fromShape,
        Connection cbFrom,
        Shape toShape,
        Connection cbTo,
        Shape shape,
        Page page)
    {
        int index = -1;
        Connect cimpFrom = page.Connects.GetByFromSheet((int)(shape.ID));
        if (cimpFrom == null)
        {
            cimpFrom = new Connect();
        }
        else
        {
            index = page.Connects.IndexOf(cimpFrom);
            page.Connects.Remove(cimpFrom);
        }
        cimpFrom.FromSheet = (int)(shape.ID);
        cimpFrom.ToSheet = (int)(fromShape.ID);
        cimpFrom.FromCell = StringTable.GetString2(-231413438);
        cimpFrom.ToCell = StringTable.GetString2(-231362249) + (cbFrom.IX + 1).ToString();
        cimpFrom.FromPart = FromPartValue.BeginXOrBeginYPoint;
        cimpFrom.ToPart = (ToPartValue)(100 + cbFrom.IX);

        Connect cimpTo = null;
        // When a connect record for this connector already existed, its remaining record is reused
        // as the end record and removed, so both records are re-added at the tail.
        if (index != -1) cimpTo = page.Connects.GetByFromSheet((int)(shape.ID));

        if (cimpTo == null)
        {
            cimpTo = new Connect();
        }
        else
        {
            page.Connects.Remove(cimpTo);
        }
        cimpTo.FromSheet = (int)(shape.ID);
        cimpTo.ToSheet = (int)(toShape.ID);
        cimpTo.FromCell = StringTable.GetString2(-231413468);
        cimpTo.ToCell = StringTable.GetString2(-231362249) + (cbTo.IX + 1).ToString();
        cimpTo.FromPart = FromPartValue.EndXOrEndYPoint;
        cimpTo.ToPart = (ToPartValue)(100 + cbTo.IX);

        page.Connects.Add(cimpFrom);
        page.Connects.Add(cimpTo);
    }

    /// <summary>
    /// seat is a 0-based IX, so the formula carries seat+1. Example: shapeId 7 and seat 0 put 7 and
    /// 1 into the text twice each, once per axis reference.
    /// </summary>
    internal static string BuildConnectionPointFormula(long shapeId, int seat)
    {
        string linkRefStr = StringTable.GetString2(-231362301) + shapeId + StringTable.GetString2(-231362072)
            + (seat + 1) + StringTable.GetString2(-231362059) + shapeId + StringTable.GetString2(-231362101)
            + (seat + 1) + StringTable.GetString2(-231362096);
        return linkRefStr;
    }

    /// <summary>
    /// When both formulas are present, the pair is compared with fixed formula pairs for Bottom,
    /// Right (two variants), Top (two variants) and Left; any other pair gives Center. These are
    /// the pairs GetCon2 writes. Without both formulas, the value is compared exactly against the
    /// extremes of the inherited rows, in the order max Y, min Y, min X, max X. So a corner at max
    /// Y and min X reads Top, and a lone row reads Top.
    /// </summary>
    public static ConnectionPointPlace GetConnectionPlace(Shape shape, Connection con)
    {
        string xf = string.Empty, yf = string.Empty;
        if (!con.X.Ufe.IsEmpty() && con.X.Ufe.F.Length > 0)
            xf = con.X.Ufe.F;
        if (!con.Y.Ufe.IsEmpty() && con.Y.Ufe.F.Length > 0)
            yf = con.Y.Ufe.F;

        if (xf.Length > 0 && yf.Length > 0)
        {
            if (xf == StringTable.GetString2(-231362124)
                && yf == StringTable.GetString2(-231362172))
            {
                return ConnectionPointPlace.Bottom;
            }
            else if (
                xf == StringTable.GetString2(-231362149)
                && yf == StringTable.GetString2(-231362455)
                || (xf == StringTable.GetString2(-231455377)
                    && yf == StringTable.GetString2(-231362455))
                )
            {
                return ConnectionPointPlace.Right;
            }
            else if (
                xf == StringTable.GetString2(-231362124)
                && yf == StringTable.GetString2(-231362438)
                || (xf == StringTable.GetString2(-231362487)
                    && yf == StringTable.GetString2(-231455389))
                )
            {
                return ConnectionPointPlace.Top;
            }
            else if (
                xf == StringTable.GetString2(-231362471)
                && yf == StringTable.GetString2(-231362455)
                )
            {
                return ConnectionPointPlace.Left;
            }
            else return ConnectionPointPlace.Center;
        }
        else
        {
            double minx = Double.MaxValue, maxx = Double.MinValue, miny = Double.MaxValue, maxy = Double.MinValue;

            foreach (Connection tmpCon in shape.InheritConnections)
            {
                minx = Math.Min(minx, tmpCon.X.Value);
                miny = Math.Min(miny, tmpCon.Y.Value);
                maxx = Math.Max(maxx, tmpCon.X.Value);
                maxy = Math.Max(maxy, tmpCon.Y.Value);
            }

            if (con.Y.Value == maxy)
            {
                return ConnectionPointPlace.Top;
            }
            else if (con.Y.Value == miny)
            {
                return ConnectionPointPlace.Bottom;
            }
            else if (con.X.Value == minx)
            {
                return ConnectionPointPlace.Left;
            }
            else if (con.X.Value == maxx)
            {
                return ConnectionPointPlace.Right;
            }
            else
                return ConnectionPointPlace.Center;
        }
    }

    /// <summary>
    /// Reuses an instance row at the place's position when one exists; otherwise GetCon2 appends
    /// one. The result is never null.
    /// </summary>
    private static Connection GetCon(Shape shape, ConnectionPointPlace cp)
    {
        Connection con = GetCon1(shape, cp);
        if (con == null)
        {
            con = GetCon2(shape, cp);
        }

        return con;
    }

    /// <summary>
    /// The target offset comes from the place and the inherited flips: Left without FlipX is (0,
    /// H/2), while with FlipX it becomes (W, H/2). Example: W 2, H 1, Right unflipped gives (2,
    /// 0.5). Only the instance's own rows are searched, within 1e-6, and the first hit wins. Places
    /// outside these five return null.
    /// </summary>
    private static Connection GetCon1(Shape shape, ConnectionPointPlace cp)
    {
        XForm xf = shape.InheritXForm;
        double x, y;
        if ((cp == ConnectionPointPlace.Left && xf.FlipX.Value != BOOL.True) || (cp == ConnectionPointPlace.Right && xf.FlipX.Value == BOOL.True))
        {
            x = 0;
            y = xf.Height.Value / 2;
        }
        else if ((cp == ConnectionPointPlace.Right && xf.FlipX.Value != BOOL.True) || (cp == ConnectionPointPlace.Left && xf.FlipX.Value == BOOL.True))
        {
            x = xf.Width.Value;
            y = xf.Height.Value / 2;
        }
        else if ((cp == ConnectionPointPlace.Top && xf.FlipY.Value != BOOL.True) || (cp == ConnectionPointPlace.Bottom && xf.FlipY.Value == BOOL.True))
        {
            x = xf.Width.Value / 2;
            y = xf.Height.Value;
        }
        else if ((cp == ConnectionPointPlace.Bottom && xf.FlipY.Value != BOOL.True) || (cp == ConnectionPointPlace.Top && xf.FlipY.Value == BOOL.True))
        {
            x = xf.Width.Value / 2;
            y = 0;
        }
        else if (cp == ConnectionPointPlace.Center)
        {
            x = xf.Width.Value / 2;
            y = xf.Height.Value / 2;
        }
        else
        {
            return null;
        }
        Connection finded = null;

        if (shape.Connections != null)//compare one by one
        {
            foreach (Connection con in shape.Connections)
            {
                if (DoubleEquals(con.X.Value, x)
                    && DoubleEquals(con.Y.Value, y))
                {
                    finded = con;
                    break;
                }
            }
        }

        return finded;
    }

    /// <summary>
    /// Absolute tolerance of 1e-6, the same at every magnitude.
    /// </summary>
    internal static bool DoubleEquals(double v1, double v2)
    {
        return Math.Abs(v1 - v2) < 1e-06;
    }

    /// <summary>
    /// Creates the connection collection if needed and appends a row for the physical edge after
    /// flips, with values and a formula pair. The pairs are exactly those GetConnectionPlace
    /// recognises, so a row appended for Left reads back as Left. A flipped Right writes Left
    /// formulas and reads back as Left.
    /// </summary>
    private static Connection GetCon2(Shape shape, ConnectionPointPlace cp)
    {
        XForm xf = shape.InheritXForm;
        if (shape.Connections == null) shape.SetCollection(new ConnectionCollection(shape.GetDocument()));

        Connection finded = new Connection();
        if ((cp == ConnectionPointPlace.Left && xf.FlipX.Value != BOOL.True) || (cp == ConnectionPointPlace.Right && xf.FlipX.Value == BOOL.True))
        {
            finded.X.Value = 0;
            finded.Y.Value = xf.Height.Value / 2;
            finded.X.Ufe.F = StringTable.GetString2(-231362471);
            finded.Y.Ufe.F = StringTable.GetString2(-231362455);
            finded.IX = shape.Connections.Add(finded);
        }
        else if ((cp == ConnectionPointPlace.Right && xf.FlipX.Value != BOOL.True) || (cp == ConnectionPointPlace.Left && xf.FlipX.Value == BOOL.True))
        {
            finded.X.Value = xf.Width.Value;
            finded.Y.Value = xf.Height.Value / 2;
            finded.X.Ufe.F = StringTable.GetString2(-231362149);
            finded.Y.Ufe.F = StringTable.GetString2(-231362455);
            finded.IX = shape.Connections.Add(finded);
        }
        else if ((cp == ConnectionPointPlace.Top && xf.FlipY.Value != BOOL.True) || (cp == ConnectionPointPlace.Bottom && xf.FlipY.Value == BOOL.True))
        {
            finded.X.Value = xf.Width.Value / 2;
            finded.Y.Value = xf.Height.Value;
            finded.X.Ufe.F = StringTable.GetString2(-231362124);
            finded.Y.Ufe.F = StringTable.GetString2(-231362438);
            finded.IX = shape.Connections.Add(finded);
        }
        else if ((cp == ConnectionPointPlace.Bottom && xf.FlipY.Value != BOOL.True) || (cp == ConnectionPointPlace.Top && xf.FlipY.Value == BOOL.True))
        {
            finded.X.Value = xf.Width.Value / 2;
            finded.Y.Value = 0;
            finded.X.Ufe.F = StringTable.GetString2(-231362124);
            finded.Y.Ufe.F = StringTable.GetString2(-231362172);
            finded.IX = shape.Connections.Add(finded);
        }
        else if (cp == ConnectionPointPlace.Center)
        {
            finded.X.Value = xf.Width.Value / 2;
            finded.Y.Value = xf.Height.Value / 2;
            finded.X.Ufe.F = StringTable.GetString2(-231362124);
            finded.Y.Ufe.F = StringTable.GetString2(-231362455);
            finded.IX = shape.Connections.Add(finded);
        }

        return finded;
    }

    /// <summary>
    /// Adds each ancestor's Pin minus LocPin, recursing to the top, which moves a point from a
    /// group's local space into page space. Example: parent Pin (5,5), LocPin (2,2) shifts (1,1) to
    /// (4,4). Parent rotation is not applied.
    /// </summary>
    private static PointD PtAdd(Shape parent, PointD pt)
    {
        XForm xf = parent.InheritXForm;
        pt.X = pt.X + xf.PinX.Value - xf.LocPinX.Value;
        pt.Y = pt.Y + xf.PinY.Value - xf.LocPinY.Value;

        if (parent.ParentShape != null) pt = PtAdd(parent.ParentShape, pt);
        return pt;
    }

    //count the pos 'pt' related to
    //the parameter shape
    public static PointD GetCoordinateAbsolutePoint(Shape shape, Coordinate coordinate)
    {
        // The local pin defaults to half the size. Cell values that are default or Double.MinValue
        // are ignored, and for Y the master's LocPinY is used when the formula equals one
        // particular string and the value is MinValue. Only MoveTo and LineTo rows are offset; any
        // other row stays at (0,0) before rotation. Parent group offsets are not added.
        XForm xf = shape.InheritXForm;

        double lPinX = xf.Width.Value / 2;
        double lPinY = xf.Height.Value / 2;

        if (!xf.LocPinX.IsDefault && xf.LocPinX.Value != Double.MinValue)
        {
            lPinX = xf.LocPinX.Value;
        }

        if (!xf.LocPinY.IsDefault && xf.LocPinY.Value != Double.MinValue)
        {
            lPinY = xf.LocPinY.Value;
        }
        else
        {
            if (shape.MasterShape != null
                && shape.XForm.LocPinY.Ufe.F == StringTable.GetString2(-231420791)
                && shape.XForm.LocPinY.Value == Double.MinValue)
            {
                lPinY = shape.MasterShape.XForm.LocPinY.Value;
            }
        }

        PointD pt = new PointD();
        if (coordinate is MoveTo)
        {
            pt.X = xf.PinX.Value - lPinX + ((MoveTo)coordinate).X.Value;
            pt.Y = xf.PinY.Value - lPinY + ((MoveTo)coordinate).Y.Value;
        }
        else if (coordinate is LineTo)
        {
            pt.X = xf.PinX.Value - lPinX + ((LineTo)coordinate).X.Value;
            pt.Y = xf.PinY.Value - lPinY + ((LineTo)coordinate).Y.Value;
        }

        //consider angle
        TransformMatrix matrix = new TransformMatrix();
        // Rotates about the pin only when Angle, PinX and PinY are all non-default. The transform
        // runs in float, so the result has float precision.
        if (!xf.Angle.IsDefault
            && !xf.PinX.IsDefault
            && !xf.PinY.IsDefault)
        {
            matrix.RotateAt(
                (float)UnitConverter3.ToDegrees(xf.Angle.Value),
                new PointF((float)xf.PinX.Value, (float)xf.PinY.Value));
        }

        PointF tmpPt2 = matrix.Transform(new PointF((float)pt.X, (float)pt.Y));
        pt.X = tmpPt2.X;
        pt.Y = tmpPt2.Y;

        return pt;
    }

    //count the pos 'pt' related to
    //the parameter shape
    private static PointD PtDrawingToShape(Shape shape, Shape curShape, Connection connection)
    {
        // Parent group offsets of the end shape are added only when the connector itself is
        // top-level; a grouped connector keeps the point in the end shape's parent space. Example:
        // Pin (3,2), LocPin (1,0.5), connection (2,1) gives (4,2.5) before rotation.
        XForm xf = shape.InheritXForm;

        double dx = 0;
        double dy = 0;

        if (curShape.ParentShape == null)
        {
            PointD tmpPt = new PointD();
            if (shape.ParentShape != null) tmpPt = PtAdd(shape.ParentShape, tmpPt);
            dx = tmpPt.X;
            dy = tmpPt.Y;
        }

        double lPinX = xf.Width.Value / 2;
        double lPinY = xf.Height.Value / 2;

        if (!xf.LocPinX.IsDefault && xf.LocPinX.Value != Double.MinValue)
        {
            lPinX = xf.LocPinX.Value;
        }

        if (!xf.LocPinY.IsDefault && xf.LocPinY.Value != Double.MinValue)
        {
            lPinY = xf.LocPinY.Value;
        }
        else
        {
            if (shape.MasterShape != null
                && shape.XForm.LocPinY.Ufe.F == StringTable.GetString2(-231420791)
                && shape.XForm.LocPinY.Value == Double.MinValue)
            {
                lPinY = shape.MasterShape.XForm.LocPinY.Value;
            }
        }

        PointD pt = new PointD();
        pt.X = dx + xf.PinX.Value - lPinX + connection.X.Value;
        pt.Y = dy + xf.PinY.Value - lPinY + connection.Y.Value;

        //consider angle
        TransformMatrix matrix = new TransformMatrix();
        if (!xf.Angle.IsDefault
            && !xf.PinX.IsDefault
            && !xf.PinY.IsDefault)
        {
            matrix.RotateAt(
                (float)UnitConverter3.ToDegrees(xf.Angle.Value),
                new PointF((float)xf.PinX.Value, (float)xf.PinY.Value));
        }

        PointF tmpPt2 = matrix.Transform(new PointF((float)pt.X, (float)pt.Y));
        pt.X = tmpPt2.X;
        pt.Y = tmpPt2.Y;

        return pt;
    }

    /// <summary>
    /// Does nothing without a page or geometry, or when any geometry already records jumps, so
    /// jumps are never added twice. The |= keeps every other one-dimensional shape tested even
    /// after a crossing is found. The geometry is rebuilt only if at least one crossing was
    /// recorded.
    /// </summary>
    internal static void ApplyLineJumps(Shape shape, Page page, ConLineJumpStyleValue conLineJumpStyle)
    {
        if ((page == null) || (shape.Geoms == null) || (shape.Geoms.Count == 0))
            return;

        if (IsRepresentCrossingCW(shape))
            return;

        List<JumpSegment> segments = PopulateHorSegments(shape);

        if (segments.Count == 0)
            return;

        bool bFoundCrossing = false;
        foreach (Shape other in page.Shapes)
        {
            if (other.IsOneDimensional() && other.ID != shape.ID)
            {
                bFoundCrossing |= FindHorSegments(segments, PopulateVerSegments(other, page));
            }
        }
        if (bFoundCrossing)
        {
            DoAssignHorSegments(shape, segments, conLineJumpStyle);
        }
    }

    /// <summary>
    /// True when any geometry of the shape has a jump count above zero.
    /// </summary>
    private static bool IsRepresentCrossingCW(Shape shape)
    {
        foreach (Geom geom in shape.Geoms)
        {
            if (geom.GetJumpCount() > 0)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Deleted rows are skipped, a MoveTo starts a new chain, and any row other than MoveTo or
    /// LineTo breaks it. Each LineTo after a MoveTo or LineTo forms a segment in absolute
    /// coordinates. Only exactly vertical or horizontal segments (within 1e-9) are kept; diagonal
    /// and zero-length ones are dropped. CoordIndex is the start row's index, which
    /// DoAssignHorSegments uses to insert jumps right after it.
    /// </summary>
    private static List<JumpSegment> PopulateHorSegments(Shape shape)
    {
        List<JumpSegment> lstSegments = new List<JumpSegment>();

        JumpSegment horSeg;
        Geom geom;
        int iMoveTo;
        int j, k;
        Coordinate co;
        for (k = 0; k < shape.Geoms.Count; k++)
        {
            geom = shape.Geoms[k];
            iMoveTo = -1;
            for (j = 0; j < geom.CoordinateCol.Count; j++)
            {
                co = geom.CoordinateCol[j];
                if (co.Del == BOOL.True)
                    continue;
                if (co is MoveTo)
                {
                    iMoveTo = j;
                    continue;
                }
                if (!(co is LineTo))
                {
                    iMoveTo = -1;
                    continue;
                }
                if (iMoveTo >= 0)
                {
                    Coordinate prevCo = geom.CoordinateCol[iMoveTo];
                    PointD pt1 = GetCoordinateAbsolutePoint(shape, prevCo);
                    PointD pt2 = GetCoordinateAbsolutePoint(shape, co);
                    double dPtXDiff = Math.Abs(pt2.X - pt1.X);
                    double dPtYDiff = Math.Abs(pt2.Y - pt1.Y);

                    bool bVerPieceVer = (dPtXDiff <= 1e-9);
                    bool bVerPieceHor = (dPtYDiff <= 1e-9);
                    if (bVerPieceVer != bVerPieceHor)
                    {
                        horSeg = new JumpSegment();
                        horSeg.GeomIndex = k;
                        horSeg.CoordIndex = iMoveTo;
                        horSeg.IsVertical = bVerPieceVer;
                        SetCrossingPts(prevCo, horSeg);
                        horSeg.Start = pt1;
                        horSeg.End = pt2;
                        lstSegments.Add(horSeg);
                    }
                }
                iMoveTo = j;
            }
        }
        return lstSegments;
    }

    /// <summary>
    /// Polylines come from the other shape's rendered geometry, but their points are placed using
    /// that shape's own XForm. A MoveTo opens a new point list, a LineTo extends it, and any other
    /// row type ends it, so following LineTo rows are ignored until the next MoveTo. Segments in
    /// any direction are kept.
    /// </summary>
    private static List<DiagramItemCollection> PopulateVerSegments(Shape shape, Page page)
    {
        List<DiagramItemCollection> lstSegments = new List<DiagramItemCollection>();
        GeomCollection gcOrgShape = new ShapeView(shape, page, false).GetGeoms();
        for (int gm = 0; gm < gcOrgShape.Count; gm++)
        {
            Geom geo = gcOrgShape[gm];
            DiagramItemCollection line = null;
            for (int j = 0; j < geo.CoordinateCol.Count; j++)
            {
                Coordinate co = geo.CoordinateCol[j];
                if (co.Del == BOOL.True)
                    continue;
                if (co is MoveTo)
                {
                    line = new DiagramItemCollection();
                    lstSegments.Add(line);
                    line.AddAndGetIndex(GetCoordinateAbsolutePoint(shape, co));
                }
                else if (co is LineTo)
                {
                    if (line != null)
                        line.AddAndGetIndex(GetCoordinateAbsolutePoint(shape, co));
                }
                else
                {
                    line = null;
                }
            }
        }

        return lstSegments;
    }

    /// <summary>
    /// Each consecutive point pair of every polyline is tested against every jump segment. A
    /// crossing counts only when it is strictly inside both segments, with both parameters between
    /// 1e-6 and 0.999999, so touching endpoints or shared glue points never cause a jump. Returns
    /// true if any crossing was added.
    /// </summary>
    private static bool FindHorSegments(List<JumpSegment> segments, List<DiagramItemCollection> verSegs)
    {
        int v, a;
        bool rs = false;
        for (v = 0; v < verSegs.Count; ++v)
        {
            DiagramItemCollection seg = verSegs[v];
            for (int i = 0; i < seg.Count - 1; ++i)
            {
                for (a = 0; a < segments.Count; ++a)
                {
                    JumpSegment segment = segments[a];
                    double r, l;
                    PointD cNc;
                    if (!IntersectSegments(segment.Start, segment.End, seg[i], seg[i + 1], out cNc, out r, out l))
                        continue;
                    if (r <= 1e-6 || r >= 0.999999)
                        continue;
                    if (l <= 1e-6 || l >= 0.999999)
                        continue;
                    Crossing newCr = new Crossing();
                    newCr.Parameter = r;
                    newCr.Point = cNc;
                    segment.Crossings.Add(newCr);
                    rs = true;
                }
            }
        }
        return rs;
    }

    /// <summary>
    /// Rebuilds every geometry. Rows are cloned and renumbered consecutively from the first row's
    /// IX, or from 1 when there are none. After a segment's start row, its crossings are sorted and
    /// ones within 1e-6 of the previous are skipped, so several shapes crossing at one spot give a
    /// single jump. The old geometries are then replaced.
    /// </summary>
    private static void DoAssignHorSegments(Shape shape, List<JumpSegment> segments, ConLineJumpStyleValue odFirst)
    {
        JumpSegment hor;
        Geom srcGeom, newGeom;
        Coordinate scrCoordinate, crossCoordinate;
        double shapeWidth = shape.InheritXForm.Width.Value;
        double shapeHeight = shape.InheritXForm.Height.Value;

        List<Geom> lstNewGeoms = new List<Geom>();

        for (int g = 0; g < shape.Geoms.Count; g++)
        {
            srcGeom = shape.Geoms[g];

            newGeom = new Geom(shape.GetDocument());
            newGeom.IX = srcGeom.IX;
            newGeom.SetJumpCount(srcGeom.GetJumpCount());

            int ind = (srcGeom.CoordinateCol.Count > 0) ? srcGeom.CoordinateCol[0].IX : 1;

            for (int i = 0; i < srcGeom.CoordinateCol.Count; i++)
            {
                scrCoordinate = (Coordinate)srcGeom.CoordinateCol[i].Clone();
                scrCoordinate.IX = ind++;
                newGeom.CoordinateCol.Add(scrCoordinate);

                hor = FindHorSegmentsBelonging(segments, g, i);
                if (hor == null || hor.Crossings.Count == 0)
                    continue;

                hor.Crossings.Sort(CompareCrossings);
                double lastParameter = double.NegativeInfinity;
                for (int k = 0; k < hor.Crossings.Count; k++)
                {
                    Crossing ch = hor.Crossings[k];
                    if (ch.Parameter - lastParameter <= 1e-06)
                        continue;
                    lastParameter = ch.Parameter;
                    // Offset from the segment start along its own axis only, so the cross
                    // component is exactly zero; NewLineToCr and ConLineJumpStyle use that zero to
                    // tell vertical from horizontal.
                    PointF offset = hor.IsVertical
                        ? new PointF(0f, (float)(ch.Point.Y - hor.Start.Y))
                        : new PointF((float)(ch.Point.X - hor.Start.X), 0f);
                    // Numbering example: with ind n, the jump row is built with IX n+1, the LineTo
                    // takes n, and ind ends at n+2. When the style yields null, nothing is
                    // inserted and ind is unchanged.
                    crossCoordinate = ConLineJumpStyle(shape, odFirst, offset, hor.OffsetX, hor.OffsetY, ind + 1, shapeWidth, shapeHeight);
                    if (crossCoordinate != null)
                    {
                        newGeom.CoordinateCol.Add(NewLineToCr(offset, hor.OffsetX, hor.OffsetY, ind++));
                        newGeom.CoordinateCol.Add(crossCoordinate);
                        ind++;
                        newGeom.SetJumpCount(newGeom.GetJumpCount() + 1);
                    }
                }
            }
            lstNewGeoms.Add(newGeom);
        }
        shape.Geoms.Clear();
        for (int i = 0; i < lstNewGeoms.Count; i++)
        {
            shape.Geoms.Add(lstNewGeoms[i]);
        }
    }

    /// <summary>
    /// Finds the segment belonging to a coordinate.
    /// </summary>
    /// <returns>Segment belonging to a coordinate; or
    ///     null, if the coordinate does not belong to any segment</returns>
    private static JumpSegment FindHorSegmentsBelonging(
        List<JumpSegment> horSegments, int geomIndex, int coordinateIndex)
    {
        for (int i = 0; i < horSegments.Count; i++)
        {
            JumpSegment segment = horSegments[i];
            if (segment.GeomIndex == geomIndex && segment.CoordIndex == coordinateIndex)
                return segment;
        }

        return null;
    }

    /// <summary>
    /// Ascending order of position along the jump segment.
    /// </summary>
    private static int CompareCrossings(Crossing first, Crossing second)
    {
        return first.Parameter.CompareTo(second.Parameter);
    }

    /// <summary>
    /// Stores the start row's local X/Y. Default MoveTo cells become 0, LineTo values are used as
    /// they are, and any other row type gives 0,0.
    /// </summary>
    private static void SetCrossingPts(Coordinate src, JumpSegment crossSeg)
    {
        MoveTo moveTo = src as MoveTo;
        if (moveTo != null)
        {
            crossSeg.OffsetX = moveTo.X.IsDefault ? 0d : moveTo.X.Value;
            crossSeg.OffsetY = moveTo.Y.IsDefault ? 0d : moveTo.Y.Value;
            return;
        }

        LineTo lineTo = src as LineTo;
        if (lineTo != null)
        {
            crossSeg.OffsetX = lineTo.X.Value;
            crossSeg.OffsetY = lineTo.Y.Value;
            return;
        }
        crossSeg.OffsetX = 0d;
        crossSeg.OffsetY = 0d;
    }

    private static PointD MakePoint(double x, double y)
    {
        PointD pt = new PointD();
        pt.X = x;
        pt.Y = y;
        return pt;
    }

    /// <summary>
    /// Solves a1 + t(a2 - a1) = b1 + u(b2 - b1). A cross-product denominator within 1e-9 of zero
    /// means parallel or collinear and returns false. Example: (0,0)-(2,0) against (1,-1)-(1,1)
    /// gives denominator 4, t = u = 0.5 and the point (1,0). Endpoint hits, with t or u exactly 0
    /// or 1, return true.
    /// </summary>
    private static bool IntersectSegments(PointD a1, PointD a2, PointD b1, PointD b2, out PointD intersection, out double t, out double u)
    {
        intersection = new PointD();
        t = 0d;
        u = 0d;
        double dx1 = a2.X - a1.X;
        double dy1 = a2.Y - a1.Y;
        double dx2 = b2.X - b1.X;
        double dy2 = b2.Y - b1.Y;
        double denominator = dx1 * dy2 - dy1 * dx2;
        if (denominator < 1e-09 && denominator > -1e-09)
        {
            return false;
        }
        double ox = b1.X - a1.X;
        double oy = b1.Y - a1.Y;
        t = (ox * dy2 - oy * dx2) / denominator;
        u = (ox * dy1 - oy * dx1) / denominator;
        if (t < 0d || t > 1d || u < 0d || u > 1d)
        {
            return false;
        }
        intersection = MakePoint(a1.X + t * dx1, a1.Y + t * dy1);
        return true;
    }

    /// <summary>
    /// Builds the row that runs up to the jump start. Vertical: X is the start row's X and Y is the
    /// crossing distance plus the fixed step. Horizontal: X is the crossing distance plus the start
    /// X, moved the fixed step toward zero, and Y is the start row's Y. If neither offset component
    /// is zero, both cells keep their defaults.
    /// </summary>
    private static LineTo NewLineToCr(PointF offset, double offsetX, double offsetY, int ixNumber)
    {
        LineTo lineTo = new LineTo();
        lineTo.IX = ixNumber;
        if (offset.X == 0f)
        {
            lineTo.X.Value = offsetX;
            lineTo.Y.Value = offset.Y + 0.03280839895013132;
        }
        else if (offset.Y == 0f)
        {
            lineTo.X.Value = offset.X + offsetX >= 0d ? offset.X + offsetX - 0.0328083989501315 : offset.X + offsetX + 0.0328083989501315;
            lineTo.Y.Value = offset.Y + offsetY;
        }
        return lineTo;
    }

    /// <summary>
    /// Computes where the jump ends, mirroring NewLineToCr. Horizontally it moves the fixed step
    /// away from zero, so with a crossing 1.0 from a start X of 0.5 the LineTo sits at 1.5 minus
    /// the step and the jump ends at 1.5 plus it. Vertically Y moves down by the step.
    /// </summary>
    private static void VisioDPtTransform(PointF pt, double offsetX, double offsetY, out double nx, out double ny)
    {
        if (pt.X == 0f)
        {
            nx = offsetX;
            ny = pt.Y - 0.03280839895013132;
            return;
        }
        nx = pt.X + offsetX >= 0d ? pt.X + offsetX + 0.03280839895013132 : pt.X + offsetX - 0.03280839895013132;
        ny = pt.Y + offsetY;
    }

    /// <summary>
    /// Square and Sides2 through Sides7 are drawn as polyline jumps.
    /// </summary>
    private static bool IsPolylineJumpStyle(ConLineJumpStyleValue style)
    {
        return style == ConLineJumpStyleValue.Square
            || style == ConLineJumpStyleValue.Sides2
            || style == ConLineJumpStyleValue.Sides3
            || style == ConLineJumpStyleValue.Sides4
            || style == ConLineJumpStyleValue.Sides5
            || style == ConLineJumpStyleValue.Sides6
            || style == ConLineJumpStyleValue.Sides7;
    }

    /// <summary>
    /// Gap returns a MoveTo to the jump end, leaving an undrawn stretch. Arc returns an ArcTo whose
    /// bulge is the fixed value, negative when offset.X is positive. Polyline styles return a
    /// PolylineTo carrying a formula. Any other style returns null, and the caller then inserts
    /// nothing.
    /// </summary>
    private static Coordinate ConLineJumpStyle(
        Shape shape,
        ConLineJumpStyleValue odFirst,
        PointF offset,
        double offsetX, double offsetY,
        int ixNumber,
        double width, double height)
    {
        double ptX, ptY;
        string arcString;
        bool vSeg = offset.X == 0f;

        VisioDPtTransform(offset, offsetX, offsetY, out ptX, out ptY);

        if (odFirst == ConLineJumpStyleValue.Gap)
        {
            MoveTo lmt = new MoveTo();
            lmt.IX = ixNumber;
            lmt.X.Value = ptX;
            lmt.Y.Value = ptY;
            return lmt;
        }

        if (odFirst == ConLineJumpStyleValue.Arc)
        {
            ArcTo arcTo = new ArcTo();
            arcTo.IX = ixNumber;
            arcTo.X.Value = ptX;
            arcTo.Y.Value = ptY;
            arcTo.A.Value = offset.X > 0f ? -0.03280839895013132 : 0.03280839895013132;
            arcTo.A.Ufe.Unit = MeasureConst.DL;
            return arcTo;
        }

        if (!IsPolylineJumpStyle(odFirst))
        {
            return null;
        }
        PolylineTo pyt = new PolylineTo();
        pyt.IX = ixNumber;
        pyt.X.Value = ptX;
        pyt.Y.Value = ptY;
        arcString = GetJumpFormula(shape, odFirst, pyt.X.Value, pyt.Y.Value, width, height, vSeg);

        pyt.A.Value = arcString;
        pyt.A.Ufe.F = arcString;
        pyt.A.Ufe.Unit = MeasureConst.POLYLINE;
        return pyt;
    }

    /// <summary>
    /// ConLineJumpStyle only calls this for polyline styles, so the default branch serves Sides7.
    /// </summary>
    private static string GetJumpFormula(Shape shape, ConLineJumpStyleValue od,
        double toX, double toY,
        double width, double height, bool vSeg)
    {
        switch (od)
        {
            case ConLineJumpStyleValue.Square:
                return GetSquareJumpFormula(shape, toX, toY, width, height, vSeg);
            case ConLineJumpStyleValue.Sides2:
                return GetTwoSidedJumpFormula(toX, toY, width, height, vSeg);
            case ConLineJumpStyleValue.Sides3:
                return GetThreeSidedJumpFormula(toX, toY, width, height, vSeg);
            case ConLineJumpStyleValue.Sides4:
                return GetFourSidedJumpFormula(toX, toY, width, height, vSeg);
            case ConLineJumpStyleValue.Sides5:
                return GetFiveSidedJumpFormula(toX, toY, width, height, vSeg);
            case ConLineJumpStyleValue.Sides6:
                return GetSixSidedJumpFormula(toX, toY, width, height, vSeg);
            default:
                return GetSevenSidedJumpFormula(toX, toY, width, height, vSeg);
        }
    }

    /// <summary>
    /// Points are normalised by the shape's width and height. A vertical segment gets two points at
    /// one X from top to bottom. A horizontal one gets two points at one Y, scaled by 0.583333
    /// unless the Height formula contains a particular substring. A width or height of zero makes
    /// these quotients infinite or NaN.
    /// </summary>
    private static string GetSquareJumpFormula(Shape shape, double toX, double toY, double width,
        double height, bool vSeg)
    {
        if (vSeg)
        {
            double x = toX / width - 0.0328083989501315 / width;
            double top = toY / height - 0.065616797900263 / Math.Abs(height);
            double bottom = toY / height;
            return BuildPolylineFormula(new double[] { x, top, x, bottom });
        }
        double left = toX / width - 0.065616797900263 / width;
        double right = toX / width;
        double y = toY / height - 0.02083133;
        if (shape.XForm.Height.Ufe.F.IndexOf(StringTable.GetString2(-231413441)) == -1)
        {
            y = (toY / height - 0.02083133) * 0.583333;
        }
        return BuildPolylineFormula(new double[] { left, y, right, y });
    }

    /// <summary>
    /// Emits a single normalised point, shifted differently for vertical and horizontal segments.
    /// </summary>
    private static string GetTwoSidedJumpFormula(double toX, double toY, double width,
        double height, bool vSeg)
    {
        if (vSeg)
        {
            return BuildPolylineFormula(new double[] { toX / width + 0.166666, toY / height - 0.02083133 });
        }
        return BuildPolylineFormula(new double[] { toX / width - 0.006666666, toY / height - 0.02083133 });
    }

    /// <summary>
    /// Emits two normalised points: a vertical pair at one X, or a horizontal pair at one Y that
    /// are 0.01 apart.
    /// </summary>
    private static string GetThreeSidedJumpFormula(double toX, double toY, double width,
        double height, bool vSeg)
    {
        if (vSeg)
        {
            double x = toX / width + 0.143333;
            double y1 = toY / height + 0.05 / height;
            double y2 = y1 + -0.03280839895013132 / height;
            return BuildPolylineFormula(new double[] { x, y1, x, y2 });
        }
        double x1 = toX / width - 0.05 / width;
        double x2 = x1 + 0.01;
        double y = toY / height + 0.02083133 / height;
        return BuildPolylineFormula(new double[] { x1, y, x2, y });
    }

    /// <summary>
    /// Emits three points forming a small peak. Some offsets are divided by the size while baseY -
    /// 0.05 is applied unscaled.
    /// </summary>
    private static string GetFourSidedJumpFormula(double toX, double toY, double width,
        double height, bool vSeg)
    {
        if (vSeg)
        {
            double x1 = toX / width - 0.023 / width;
            double x2 = toX / width + 0.1666;
            double y = toY / height + 0.05 / height;
            return BuildPolylineFormula(new double[] { x1, y, x2, y - 0.023 / height, x1, y - 0.046 / height });
        }
        double left = toX / width - 0.046 / width;
        double middle = toX / width - 0.023 / width;
        double baseY = toY / height + 0.023 / height;
        return BuildPolylineFormula(new double[] { left, baseY, middle, baseY - 0.05, middle, baseY });
    }

    /// <summary>
    /// Vertical segments get four points and horizontal ones three; the fixed steps mix normalised
    /// and unscaled amounts.
    /// </summary>
    private static string GetFiveSidedJumpFormula(double toX, double toY, double width,
        double height, bool vSeg)
    {
        if (vSeg)
        {
            double x1 = toX / width + 0.1;
            double x2 = toX / width + 0.16;
            double y = toY / height;
            return BuildPolylineFormula(new double[] { x1, y + 0.048 / height, x2, y + 0.032 / height, x2, y + 0.016 / height, x1, y });
        }
        double x = toX / width - 0.06 / width;
        double y1 = toY / height - 0.1;
        return BuildPolylineFormula(new double[] { x, y1, x + 0.005, toY / height - 0.16, x + 0.015, y1 });
    }

    /// <summary>
    /// Emits five points in both orientations, stepping out to a peak and back.
    /// </summary>
    private static string GetSixSidedJumpFormula(double toX, double toY, double width,
        double height, bool vSeg)
    {
        if (vSeg)
        {
            double outer = toX / width + 0.1666;
            double middle = outer - 0.0233;
            double inner = middle - 0.06;
            double y = toY / height;
            return BuildPolylineFormula(new double[] {
                inner, y - 0.024, middle, y - 0.018000000000000002, outer, y - 0.012,
                middle, y - 0.006, inner, y });
        }
        double x = toX / width - 0.06 / width;
        double baseY = toY / height + 0.016 / height;
        return BuildPolylineFormula(new double[] {
            x, baseY, x + 0.0035, baseY - 0.06, x + 0.007, baseY - 0.08,
            x + 0.0105, baseY - 0.06, x + 0.014, baseY });
    }

    /// <summary>
    /// Emits six points in both orientations, with a flat top of two equal X or Y values.
    /// </summary>
    private static string GetSevenSidedJumpFormula(double toX, double toY, double width,
        double height, bool vSeg)
    {
        if (vSeg)
        {
            double outer = toX / width + 0.1666;
            double middle = outer - 0.0333;
            double inner = middle - 0.06;
            double y = toY / height;
            return BuildPolylineFormula(new double[] {
                inner, y - 0.025, middle, y - 0.02, outer, y - 0.015,
                outer, y - 0.01, middle, y - 0.005, inner, y });
        }
        double x = toX / width - 0.06 / width;
        double low = toY / height - 0.073;
        double mid = toY / height - 0.13;
        double high = toY / height - 0.16;
        return BuildPolylineFormula(new double[] {
            x, low, x + 0.0035, mid, x + 0.007, high,
            x + 0.0105, high, x + 0.014, mid, x + 0.0175, low });
    }

    /// <summary>
    /// Starts from a fixed prefix, appends a comma and each value formatted by
    /// DoubleToInvariantString, and closes with ')'. Values {a, b} give the prefix followed by
    /// ",a,b)".
    /// </summary>
    private static string BuildPolylineFormula(double[] values)
    {
        StringBuilder builder = new StringBuilder(StringTable.GetString2(-231362513));
        for (int i = 0; i < values.Length; i++)
        {
            builder.Append(',').Append(DataConversionHelper.DoubleToInvariantString(values[i]));
        }
        builder.Append(')');
        return builder.ToString();
    }

    /// <summary>
    /// Uses only the first two points of each array, so this is a segment test; arrays shorter than
    /// two throw. A miss yields default(PointF).
    /// </summary>
    internal static bool TryIntersectPolylines(PointF[] first, PointF[] second, out PointF intersection)
    {
        PointD pt;
        double t, u;
        bool found = IntersectSegments(
            MakePoint(first[0].X, first[0].Y),
            MakePoint(first[1].X, first[1].Y),
            MakePoint(second[0].X, second[0].Y),
            MakePoint(second[1].X, second[1].Y),
            out pt, out t, out u);
        if (!found)
        {
            intersection = default(PointF);
        }
        else
        {
            intersection = new PointF((float)pt.X, (float)pt.Y);
        }
        return found;
    }

    /// <summary>
    /// Scans page.Connects in order and stops at the first record from this connector to this shape
    /// whose ToCell has one of two known prefixes. An index-style cell drops 13 characters and
    /// parses the rest as IX+1, so suffix 3 means IX 2; a non-numeric suffix makes int.Parse throw.
    /// The row is looked up in the inherited rows, then the master's. A name-style cell drops 12
    /// characters and takes the name before the separator; no separator gives null. Empty inherited
    /// rows skip both forms.
    /// </summary>
    public static Connection FindConnectionBetween(Shape shape, Shape connector, Page page)
    {
        Connection result = null;
        ConnectionCollection connections = shape.InheritConnections;
        foreach (Connect connect in page.Connects)
        {
            if (connect.FromSheet == (int)connector.ID && connect.ToSheet == (int)shape.ID)
            {
                if (connect.ToCell.StartsWith(StringTable.GetString2(-231362249)) && connections.Count > 0)
                {
                    int index = int.Parse(connect.ToCell.Remove(0, 13));
                    result = connections.GetByIX(index - 1);
                    if (result == null && shape.MasterShape != null && shape.MasterShape.Connections != null)
                    {
                        result = shape.MasterShape.Connections.GetByIX(index - 1);
                    }
                    break;
                }
                if (connect.ToCell.StartsWith(StringTable.GetString2(-231362501)) && connections.Count > 0)
                {
                    string cellName = connect.ToCell.Remove(0, 12);
                    int separator = cellName.IndexOf(StringTable.GetString2(-231416409));
                    if (separator == -1)
                    {
                        break;
                    }
                    string name = cellName.Substring(0, separator);
                    result = connections.GetByName(name);
                    if (result == null && shape.MasterShape != null && shape.MasterShape.Connections != null)
                    {
                        result = shape.MasterShape.Connections.GetByName(name);
                    }
                    break;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// One intersection with a jump segment: Parameter is its position along that segment, strictly
    /// between 0 and 1, and Point is the absolute intersection.
    /// </summary>
    private sealed class Crossing
    {
        internal double Parameter;
        internal PointD Point;
    }

    /// <summary>
    /// An axis-aligned piece of the connector that may receive jumps, keyed by geometry index and
    /// the index of its start row.
    /// </summary>
    private sealed class JumpSegment
    {
        internal int GeomIndex;
        internal int CoordIndex;
        /// <summary>
        /// Local X/Y of the start row, copied by SetCrossingPts, used as the base for inserted
        /// rows.
        /// </summary>
        internal double OffsetX;
        internal double OffsetY;
        internal bool IsVertical;
        internal PointD Start;
        internal PointD End;
        /// <summary>
        /// Filled by FindHorSegments and sorted by parameter before jumps are inserted.
        /// </summary>
        internal readonly List<Crossing> Crossings = new List<Crossing>();
    }
}
