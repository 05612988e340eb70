using System.Drawing;

/// <summary>
/// Turns the grid cells held by a PathBuilder into closed geometry paths. Callers fill the builder
/// through Points, then BuildPath walks the cells in order, emitting straight points or Bezier
/// curves. It starts a new closed path whenever a cell reports GetIsVertical. The current field
/// holds the first cell of the subpath being drawn, and SwapCurrent returns it at each subpath end
/// so the outline goes back to its start. Every point is emitted as (row index, negated column
/// index).
/// </summary>
internal sealed class PathBuilder3
{
    private GridCell current;

    private readonly PathBuilder builder;

    public PathBuilder3(int objects)
    {
        // This is float division: objects of 4 gives 256, and zero gives infinity rather than
        // throwing.
        builder = new PathBuilder(1024f / (float)objects);
    }

    public PathBuilder Points()
    {
        return builder;
    }

    public ShapeGeometry BuildPath()
    {
        ShapeGeometry result = new ShapeGeometry();
        GeometryPath path = new GeometryPath();
        current = builder[0];
        current.SetIsSelected(true);
        GridCell previousPointInfo = current;
        path.Add2(new PointPath(new float[] { current.GetRowIndex(), 0f - current.GetColIndex() }));
        for (int i = 1; i <= builder.SegmentCount(); i++)
        {
            GridCell value;
            // At the last index, or right after a subpath end, the cell used is the subpath's
            // start, and builder[i] becomes the new start.
            if (i >= builder.SegmentCount() || previousPointInfo.GetIsVertical())
            {
                value = SwapCurrent(builder[i]);
            }
            else
            {
                value = builder[i];
            }
            // Horizontal or selected cells, which include every subpath start, are emitted as
            // plain points.
            if (value.GetIsHorizontal() || value.GetIsSelected())
            {
                path.Add2(new PointPath(new float[] { value.GetRowIndex(), 0f - value.GetColIndex() }));
            }
            else
            {
                GridCell next;
                if (i + 1 >= builder.SegmentCount() || value.GetIsVertical())
                {
                    next = SwapCurrent(builder[i + 1]);
                }
                else
                {
                    next = builder[i + 1];
                }

                if (next.GetIsHorizontal())
                {
                    path.Add2(new BezierSegment2(new PointF(previousPointInfo.GetRowIndex(), 0f - previousPointInfo.GetColIndex()), new PointF(value.GetRowIndex(), 0f - value.GetColIndex()), new PointF(next.GetRowIndex(), 0f - next.GetColIndex())));
                    previousPointInfo = value;
                    value = next;
                    // The next cell was used as the curve's end point, so the loop skips it.
                    i++;
                }
                else
                {
                    // When the next cell is not horizontal, the curve ends at the rounded midpoint
                    // and drawing continues from there. For example, value (10,4) and next (16,8)
                    // give a midpoint of (13,6).
                    int xDiff = DataConversionHelper.RoundToInt32((next.GetRowIndex() - value.GetRowIndex()) / 2f);
                    int yDiff = DataConversionHelper.RoundToInt32((next.GetColIndex() - value.GetColIndex()) / 2f);
                    var info = new GridCell(xDiff, yDiff, value.GetRowIndex() + xDiff, value.GetColIndex() + yDiff, true, false);
                    path.Add2(new BezierSegment2(new PointF(previousPointInfo.GetRowIndex(), 0f - previousPointInfo.GetColIndex()), new PointF(value.GetRowIndex(), 0f - value.GetColIndex()), new PointF(info.GetRowIndex(), 0f - info.GetColIndex())));
                    previousPointInfo = value;
                    value = info;
                }
            }

            if (previousPointInfo.GetIsVertical())
            {
                // ClosePath returns a fresh path, and reassigning it keeps later points out of the
                // path just closed.
                path = ClosePath(path, result);
                if (i < builder.SegmentCount())
                {
                    value = builder[i];
                }
            }

            previousPointInfo = value;
        }

        if (current != null)
        {
            path.Add2(new PointPath(new float[] { current.GetRowIndex(), 0f - current.GetColIndex() }));
        }

        ClosePath(path, result);
        return result;
    }

    private static GeometryPath ClosePath(GeometryPath geom, ShapeGeometry geomList)
    {
        geom.Closed(true);
        geomList.Add2(geom);
        return new GeometryPath();
    }

    private GridCell SwapCurrent(GridCell info)
    {
        GridCell result = current;
        if (info != null)
        {
            current = info;
            current.SetIsSelected(true);
        }

        return result;
    }
}
