/*
 * Static helpers for rendering cells, comments, text runs and shapes. Their only shared state is
 * three static defaults read from StringTable. ComputeCommentBounds uses FindCellArea to find the
 * column just past a cell's area, then measures the gap from there to the comment shape.
 * DrawSeriesLabels groups text runs into segments and passes each one to DrawLabelSegment, taking
 * the line width from GetBaselineOffset. The rectangle helpers build on each other: the Convert
 * methods chain RotateRectangle with ScaleRectangle or UnscaleRectangle, and the transform methods
 * map a rectangle's four corners through a Matrix and take their bounding box with
 * GetPointsBounds.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class CellGeometryHelpers
{
    /// <summary>
    /// Created once when the type initializes and shared by every user of the field, at size 8 in
    /// the Font constructor's default unit of points.
    /// </summary>
    internal static Font DefaultFont = new Font(StringTable.xjd(-301358822), 8f);
    internal static string DefaultLabel = StringTable.xjd(-300958842);
    internal static string DefaultCaption = StringTable.xjd(-300958729);

    /// <summary>
    /// Returns the first area whose inclusive row and column ranges contain the cell; if none does,
    /// the result is what CellArea.cblm builds from the row and column. With an area spanning rows
    /// 2 to 4 and columns 1 to 3, the cell (3, 2) returns that area and the cell (5, 2) falls
    /// through to cblm.
    /// </summary>
    internal static Aspose.Cells.CellArea FindCellArea(CellAreaCollection areas, int row, int column)
    {
        Aspose.Cells.CellArea result = Aspose.Cells.CellArea.cblm(row, column);
        foreach (Aspose.Cells.CellArea area in areas)
        {
            if (row >= area.StartRow && row <= area.EndRow && column >= area.StartColumn && column <= area.EndColumn)
            {
                result = area;
                // Breaking here keeps the first match when areas overlap.
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Computes a box covering the comment's rectangle plus its distance to the column after the
    /// cell's area and to the cell's row, with 5 units of margin on each axis, and hands the two
    /// spans to xbv and xcn. The locals take their values crosswise: the cell lookup uses
    /// GetColumnOffset as the row and GetRowOffset as the column, and the shape position comes from
    /// GetRowIndex as the column and GetColumnIndex as the row. With applyOffset, the origin is
    /// shifted by GetLineWeight, GetDashOffset, both or neither.
    /// </summary>
    internal static RectangleF ComputeCommentBounds(ShapeObject comment, bool applyOffset)
    {
        int cellColumn = comment.GetRowOffset();
        int cellRow = comment.GetColumnOffset();
        int shapeColumn = comment.GetRowIndex();
        int shapeRow = comment.GetColumnIndex();
        // Adding 1 to the found area's EndColumn gives the first column after that area, which is
        // where the horizontal span is measured from or to.
        int nextColumn = FindCellArea(comment.GetWorksheet().Cells.cbmu, cellRow, cellColumn).EndColumn + 1;

        float columnSpan;
        float width;
        // The shape's column is at or past nextColumn, so the span runs from nextColumn's left
        // edge to the shape's left position and the full shape width is added on top: a span of 40
        // and a width of 50 give 95.
        if (nextColumn <= shapeColumn)
        {
            columnSpan = comment.ComputeWidth(nextColumn, 0, shapeColumn, comment.GetLeftPosition());
            width = columnSpan + comment.GetRectangle().Width + 5f;
        }
        else
        {
            // The shape starts before nextColumn, so the width is the larger of the span and the
            // shape's width, plus 5: a span of 30 with width 50 gives 55, and a span of 60 gives
            // 65.
            columnSpan = comment.ComputeWidth(shapeColumn, comment.GetLeftPosition(), nextColumn, 0);
            width = columnSpan + 5f;
            if (comment.GetRectangle().Width > columnSpan)
            {
                width = comment.GetRectangle().Width + 5f;
            }
        }

        float rowSpan;
        float height;
        // The vertical choice compares against cellRow itself, not a row past a merged area, so
        // ComputeHeight measures from the top of cellRow.
        if (cellRow <= shapeRow)
        {
            rowSpan = comment.ComputeHeight(cellRow, 0, shapeRow, comment.GetTopPosition());
            height = rowSpan + comment.GetRectangle().Height + 5f;
        }
        else
        {
            rowSpan = comment.ComputeHeight(shapeRow, comment.GetTopPosition(), cellRow, 0);
            height = rowSpan + 5f;
            if (comment.GetRectangle().Height > rowSpan)
            {
                height = comment.GetRectangle().Height + 5f;
            }
        }

        // The unpadded spans are what xbv and xcn receive, not the final width and height.
        comment.xbv(columnSpan);
        comment.xcn(rowSpan);

        RectangleF rectangle = comment.GetRectangle();
        RectangleF bounds = new RectangleF(rectangle.X, rectangle.Y, width, height);
        if (applyOffset)
        {
            float offsetX;
            float offsetY;
            // The tests repeat the earlier comparisons through the getters, cellRow against
            // shapeRow and nextColumn against shapeColumn, and the four branches cover every
            // combination: exactly one applies. cellRow > shapeRow with nextColumn <= shapeColumn
            // shifts X only; nextColumn > shapeColumn with cellRow <= shapeRow shifts Y only; both
            // greater shifts neither; both not greater shifts both.
            if (comment.GetColumnOffset() > comment.GetColumnIndex() && nextColumn <= shapeColumn)
            {
                offsetX = -comment.GetLineWeight();
                offsetY = 0f;
            }
            else if (nextColumn > comment.GetRowIndex() && comment.GetColumnOffset() <= comment.GetColumnIndex())
            {
                offsetX = 0f;
                offsetY = -comment.GetDashOffset();
            }
            else if (nextColumn > comment.GetRowIndex() && comment.GetColumnOffset() > comment.GetColumnIndex())
            {
                offsetX = 0f;
                offsetY = 0f;
            }
            else
            {
                offsetX = -comment.GetLineWeight();
                offsetY = -comment.GetDashOffset();
            }
            bounds.X += offsetX;
            bounds.Y += offsetY;
        }
        return bounds;
    }

    /// <summary>
    /// Visible shapes are measured by their text bounds, others by their arrow outline; each cast
    /// throws InvalidCastException if the object is not a ShapeRenderer2 or a ShapeOptions2
    /// respectively.
    /// </summary>
    internal static RectangleF GetShapeBounds(ShapeObject shape)
    {
        if (shape.isVisible)
        {
            return BrushFactory2.GetTextBounds((ShapeRenderer2)shape);
        }
        return ShapeGeometry.GetArrowOutline((ShapeOptions2)shape);
    }

    internal static float GetChartSizeLimit(bool useShapeUnits)
    {
        if (!useShapeUnits)
        {
            return 100000f;
        }
        return 21600f;
    }

    /// <summary>
    /// Rounds the width szh reports up to a whole unit, so 12.1 becomes 13.
    /// </summary>
    internal static int MeasureTextWidth(RenderContext context, Font font)
    {
        return CeilToInt((double)context.ActiveSettings().szh(font));
    }

    /// <summary>
    /// Math.Ceiling rounds toward positive infinity before the cast, so 2.0 stays 2 while -1.5
    /// becomes -1.
    /// </summary>
    internal static int CeilToInt(double value)
    {
        return (int)Math.Ceiling(value);
    }

    /// <summary>
    /// Draws one horizontal line per segment of runs[start, start + count). A segment is a stretch
    /// of consecutive runs with the same bizv that also share the bjap value. A change of bizv
    /// starts a segment with a new Y; a change of bjap within the same bizv starts one at the run's
    /// X but keeps the Y. Runs with bizv 0, 0, 1 and bjap A, B, B give three lines, and offset
    /// moves only the first two.
    /// </summary>
    internal static void DrawSeriesLabels(RenderContext context, ArrayList runs, int start, int count, float offset)
    {
        int currentLine = -1;
        int segmentStart = start;
        int end = start + count;
        float lineX = 0f;
        float lineY = 0f;
        LinePen pen = null;
        for (int index = start; index < end; index++)
        {
            TextRun2 run = (TextRun2)runs[index];
            if (run.bizv != currentLine)
            {
                // The first run has no segment before it to close; later changes close the
                // previous one at index, which DrawLabelSegment treats as an exclusive end.
                if (index != start)
                {
                    DrawLabelSegment(context, runs, pen, lineX, lineY + offset, index);
                    // Clearing offset here means it applies only to segments drawn before the
                    // first bizv change.
                    offset = 0f;
                }
                // The pen's width comes from the run's font via bjan and is recomputed for every
                // new segment.
                float penWidth = GetBaselineOffset(run.bjan());
                pen = new LinePen(run.bjap(), penWidth);
                currentLine = run.bizv;
                segmentStart = index;
                lineX = run.bizg.X;
                // Y is set only on a bizv change, so segments split by a bjap change reuse the
                // same Y.
                lineY = run.bizg.Y + run.bizu;
            }
            else if (pen.aumd() != run.bjap())
            {
                DrawLabelSegment(context, runs, pen, lineX, lineY + offset, index);
                float penWidth = GetBaselineOffset(run.bjan());
                pen = new LinePen(run.bjap(), penWidth);
                currentLine = run.bizv;
                segmentStart = index;
                lineX = run.bizg.X;
            }
        }
        // Draws the segment still open at the end; this is false only when count is 0 or less, in
        // which case the loop never ran.
        if (segmentStart < end)
        {
            DrawLabelSegment(context, runs, pen, lineX, lineY + offset, end);
        }
    }

    /// <summary>
    /// Walks back from end - 1 to the nearest run whose bizh, cast to int, is nonzero, and draws
    /// from (x, y) to that run's right edge at the same y. The walk stops only when the index
    /// leaves the list, not at the segment's first run, so it can reach runs of earlier segments;
    /// if it finds no such run, nothing is drawn.
    /// </summary>
    internal static void DrawLabelSegment(RenderContext context, ArrayList runs, LinePen pen, float x, float y, int end)
    {
        int index = end;
        TextRun2 run;
        do
        {
            index--;
            // An end beyond runs.Count ends the walk at once with null instead of throwing.
            if (index < 0 || index >= runs.Count)
            {
                run = null;
                break;
            }
            run = (TextRun2)runs[index];
        } while ((int)run.bizh == 0);

        if (run != null)
        {
            context.DrawLine(pen, x, y, run.bizg.Right, y);
        }
    }

    /// <summary>
    /// The result serves as a pen width: 5% of the font size, or 12% when bold, so a 10-point font
    /// gives 0.5, or 1.2 when bold.
    /// </summary>
    internal static float GetBaselineOffset(Font font)
    {
        float offset = 0.05f * font.Size;
        if (font.Bold)
        {
            offset = 0.12f * font.Size;
        }
        return offset;
    }

    /// <summary>
    /// The new SolidPen carries only the font's flags, set through CopyFontFlags.
    /// </summary>
    internal static SolidPen CreateFontFlags(Aspose.Cells.Font font)
    {
        SolidPen options = new SolidPen();
        CopyFontFlags(font, options);
        return options;
    }

    /// <summary>
    /// Each font property drives one setter, with the names as they stand: IsStrikeout to Enabled,
    /// a Double strike to Bordered, IsSuperscript to Filled, IsSubscript to Shadowed, ScriptOffset
    /// to Level, Small caps to Clipped, All caps to Rotated and IsNormalizeHeights to Hidden.
    /// Because both caps flags come from CapsType, at most one of Clipped and Rotated receives
    /// true.
    /// </summary>
    internal static void CopyFontFlags(Aspose.Cells.Font font, IRenderOptions options)
    {
        options.Enabled(font.IsStrikeout);
        options.Bordered(font.StrikeType == Aspose.Cells.TextStrikeType.Double);
        options.Filled(font.IsSuperscript);
        options.Shadowed(font.IsSubscript);
        options.Level(font.ScriptOffset);
        options.Clipped(font.CapsType == Aspose.Cells.TextCapsType.Small);
        options.Rotated(font.CapsType == Aspose.Cells.TextCapsType.All);
        options.Hidden(font.IsNormalizeHeights);
    }

    /// <summary>
    /// Swaps the two alignments' axes for text turned a quarter turn and returns { horizontal,
    /// vertical }; any other orientation returns the inputs unchanged. ClockWise turns horizontal
    /// Left into vertical Bottom and vertical Top into horizontal Left, so (Left, Top) gives (Left,
    /// Bottom); CounterClockWise mirrors this, so (Left, Top) gives (Right, Top). Values that are
    /// not edges, such as Center, move to the other axis unchanged.
    /// </summary>
    internal static Aspose.Cells.TextAlignmentType[] GetRotatedAlignments(Aspose.Cells.TextOrientationType orientation, Aspose.Cells.TextAlignmentType horizontal, Aspose.Cells.TextAlignmentType vertical)
    {
        // The copies let the second mapping in each case read the caller's vertical instead of the
        // value the first mapping just wrote into vertical.
        Aspose.Cells.TextAlignmentType originalHorizontal = horizontal;
        Aspose.Cells.TextAlignmentType originalVertical = vertical;
        switch (orientation)
        {
            case Aspose.Cells.TextOrientationType.ClockWise:
                if (originalHorizontal == Aspose.Cells.TextAlignmentType.Left)
                {
                    vertical = Aspose.Cells.TextAlignmentType.Bottom;
                }
                else if (originalHorizontal == Aspose.Cells.TextAlignmentType.Right)
                {
                    vertical = Aspose.Cells.TextAlignmentType.Top;
                }
                else
                {
                    vertical = originalHorizontal;
                }
                if (originalVertical == Aspose.Cells.TextAlignmentType.Top)
                {
                    horizontal = Aspose.Cells.TextAlignmentType.Left;
                }
                else if (originalVertical == Aspose.Cells.TextAlignmentType.Bottom)
                {
                    horizontal = Aspose.Cells.TextAlignmentType.Right;
                }
                else
                {
                    horizontal = originalVertical;
                }
                break;
            case Aspose.Cells.TextOrientationType.CounterClockWise:
                if (originalHorizontal == Aspose.Cells.TextAlignmentType.Left)
                {
                    vertical = Aspose.Cells.TextAlignmentType.Top;
                }
                else if (originalHorizontal == Aspose.Cells.TextAlignmentType.Right)
                {
                    vertical = Aspose.Cells.TextAlignmentType.Bottom;
                }
                else
                {
                    vertical = originalHorizontal;
                }
                if (originalVertical == Aspose.Cells.TextAlignmentType.Top)
                {
                    horizontal = Aspose.Cells.TextAlignmentType.Right;
                }
                else if (originalVertical == Aspose.Cells.TextAlignmentType.Bottom)
                {
                    horizontal = Aspose.Cells.TextAlignmentType.Left;
                }
                else
                {
                    horizontal = originalVertical;
                }
                break;
        }
        return new Aspose.Cells.TextAlignmentType[] { horizontal, vertical };
    }

    /// <summary>
    /// For a picture fill whose balb is false, the path is mapped into device space with the
    /// context's current transform. The brush is built for that mapped path, and the fill is drawn
    /// under an identity transform, so the context does not transform the brush a second time. Any
    /// other fill builds its brush on the path as given.
    /// </summary>
    internal static void FillPath(RenderContext context, FillDescriptor fill, GraphicsPath path)
    {
        PictureFill picture = fill.aqmd().azfp();
        if (picture != null && !picture.balb)
        {
            // Saving first lets RestoreState bring back the transform that Transform(identity)
            // replaces; otherwise later drawing would keep the identity transform.
            GraphicsState state = context.Save();
            PointF[] points = path.PathPoints;
            byte[] types = path.PathTypes;
            context.Transform().TransformPoints(points);
            GraphicsPath transformedPath = new GraphicsPath(points, types);
            Brush transformedBrush = ShapeGeometry.CreateFillBrush(fill, transformedPath);
            Matrix identity = new Matrix();
            context.Transform(identity);
            context.FillPath(transformedBrush, transformedPath);
            context.RestoreState(state);
            // The brush, path and matrix are created in this method, so it disposes them once the
            // state is restored.
            transformedBrush.Dispose();
            transformedPath.Dispose();
            identity.Dispose();
            return;
        }
        Brush brush = ShapeGeometry.CreateFillBrush(fill, path);
        context.FillPath(brush, path);
        brush.Dispose();
    }

    /// <summary>
    /// Swaps width and height about the same center: (0, 0, 100, 40) becomes (30, -30, 40, 100),
    /// both centered on (50, 20).
    /// </summary>
    internal static RectangleF RotateRectangle(RectangleF rectangle, bool rotate)
    {
        if (rotate)
        {
            return new RectangleF(
                rectangle.X + (rectangle.Width - rectangle.Height) / 2f,
                rectangle.Y + (rectangle.Height - rectangle.Width) / 2f,
                rectangle.Height,
                rectangle.Width);
        }
        return rectangle;
    }

    /// <summary>
    /// Maps a rectangle given in source coordinates into a space of the target's size, measured
    /// from the source's origin; the target's X and Y are not used. A zero source dimension falls
    /// back to a scale of 1 on that axis. With source (10, 10, 200, 100) and a target of 100 by 50,
    /// the scale is 0.5, so (50, 30, 40, 20) becomes (20, 10, 20, 10).
    /// </summary>
    internal static RectangleF ScaleRectangle(RectangleF target, RectangleF source, RectangleF rectangle)
    {
        float scaleX = source.Width == 0f ? 1f : target.Width / source.Width;
        float scaleY = source.Height == 0f ? 1f : target.Height / source.Height;
        float x = (rectangle.X - source.X) * scaleX;
        float y = (rectangle.Y - source.Y) * scaleY;
        float width = rectangle.Width * scaleX;
        float height = rectangle.Height * scaleY;
        return new RectangleF(x, y, width, height);
    }

    /// <summary>
    /// Reverses ScaleRectangle for the same target and source: (20, 10, 20, 10) returns to (50, 30,
    /// 40, 20) in that example.
    /// </summary>
    internal static RectangleF UnscaleRectangle(RectangleF target, RectangleF source, RectangleF rectangle)
    {
        float scaleX = target.Width / source.Width;
        float scaleY = target.Height / source.Height;
        float x = source.X + rectangle.X / scaleX;
        float y = source.Y + rectangle.Y / scaleY;
        float width = rectangle.Width / scaleX;
        float height = rectangle.Height / scaleY;
        return new RectangleF(x, y, width, height);
    }

    /// <summary>
    /// Rotates the target and the rectangle independently when asked, then scales;
    /// ConvertRectangleInverse reverses the steps by unscaling first and rotating the result
    /// afterwards.
    /// </summary>
    internal static RectangleF ConvertRectangle(RectangleF target, RectangleF source, RectangleF rectangle, bool rotateTarget, bool rotateRectangle)
    {
        RectangleF rotatedTarget = RotateRectangle(target, rotateTarget);
        RectangleF rotatedRectangle = RotateRectangle(rectangle, rotateRectangle);
        return ScaleRectangle(rotatedTarget, source, rotatedRectangle);
    }

    internal static RectangleF ConvertRectangleInverse(RectangleF target, RectangleF source, RectangleF rectangle, bool rotateTarget, bool rotateResult)
    {
        return RotateRectangle(UnscaleRectangle(RotateRectangle(target, rotateTarget), source, rectangle), rotateResult);
    }

    /// <summary>
    /// The flip is built into the matrix first: a flipped axis gets scale -1 and a translation of
    /// twice the center (after KeepSize), mapping a coordinate c0 to 2c - c0 so the center stays
    /// fixed. RotateAt prepends by default, so points are rotated about the center before the flip
    /// applies. The angle is negated when exactly one axis is flipped, because a single reflection
    /// reverses the sense of rotation, while two flips cancel.
    /// </summary>
    internal static Matrix CreateFlipRotateMatrix(RectangleF rectangle, float angle, bool flipHorizontal, bool flipVertical)
    {
        float centerX = rectangle.X + rectangle.Width / 2f;
        float centerY = rectangle.Y + rectangle.Height / 2f;
        Matrix matrix = new Matrix(
            flipHorizontal ? -1 : 1,
            0f,
            0f,
            flipVertical ? -1 : 1,
            flipHorizontal ? DrawingUtils.KeepSize(centerX) * 2f : 0f,
            flipVertical ? DrawingUtils.KeepSize(centerY) * 2f : 0f);
        matrix.RotateAt(flipHorizontal ^ flipVertical ? -angle : angle, new PointF(DrawingUtils.KeepSize(centerX), DrawingUtils.KeepSize(centerY)));
        return matrix;
    }

    /// <summary>
    /// Gives the axis-aligned bounding box of the points; seeding from points[0] means an empty
    /// array throws IndexOutOfRangeException. For example, (1, 5) and (4, 2) give (1, 2, 3, 3).
    /// </summary>
    internal static RectangleF GetPointsBounds(PointF[] points)
    {
        float minX = points[0].X;
        float maxX = points[0].X;
        float minY = points[0].Y;
        float maxY = points[0].Y;
        foreach (PointF point in points)
        {
            if (point.X < minX)
            {
                minX = point.X;
            }
            if (point.X > maxX)
            {
                maxX = point.X;
            }
            if (point.Y < minY)
            {
                minY = point.Y;
            }
            if (point.Y > maxY)
            {
                maxY = point.Y;
            }
        }
        return new RectangleF(minX, minY, maxX - minX, maxY - minY);
    }

    internal static RectangleF TransformPointsBounds(Matrix matrix, PointF[] points)
    {
        // TransformPoints overwrites the caller's array, so the points are left in the transformed
        // space.
        matrix.TransformPoints(points);
        return GetPointsBounds(points);
    }

    internal static RectangleF InverseTransformPointsBounds(Matrix matrix, PointF[] points)
    {
        // Inverting a clone leaves the caller's matrix unchanged, and the using block disposes the
        // clone.
        using (Matrix inverse = matrix.Clone())
        {
            inverse.Invert();
            return TransformPointsBounds(inverse, points);
        }
    }

    /// <summary>
    /// Transforming all four corners, not just two, keeps the box correct when the matrix rotates
    /// or skews the rectangle.
    /// </summary>
    internal static RectangleF TransformRectangleBounds(Matrix matrix, RectangleF rectangle)
    {
        PointF[] corners = new PointF[]
        {
            new PointF(rectangle.X, rectangle.Y),
            new PointF(rectangle.Right, rectangle.Y),
            new PointF(rectangle.Right, rectangle.Bottom),
            new PointF(rectangle.X, rectangle.Bottom)
        };
        return TransformPointsBounds(matrix, corners);
    }

    internal static RectangleF InverseTransformRectangleBounds(Matrix matrix, RectangleF rectangle)
    {
        PointF[] corners = new PointF[]
        {
            new PointF(rectangle.X, rectangle.Y),
            new PointF(rectangle.Right, rectangle.Y),
            new PointF(rectangle.Right, rectangle.Bottom),
            new PointF(rectangle.X, rectangle.Bottom)
        };
        return InverseTransformPointsBounds(matrix, corners);
    }

    /// <summary>
    /// Maps the rectangle through the inverse of the flip-and-rotate matrix built on that same
    /// rectangle and returns the bounding box of the result.
    /// </summary>
    internal static RectangleF InverseFlipRectangle(RectangleF rectangle, float angle, bool flipHorizontal, bool flipVertical)
    {
        return InverseTransformRectangleBounds(CreateFlipRotateMatrix(rectangle, angle, flipHorizontal, flipVertical), rectangle);
    }

    /// <summary>
    /// Group members are measured by ceia and cached under their cehu key, so each key is computed
    /// once per cache; other shapes use Left and Top, with ceio(true) and ceio(false) as width and
    /// height. When ceiq() is true, the box is swapped about its center after the cache lookup, so
    /// the cache holds unswapped boxes and the swap happens on every call.
    /// </summary>
    internal static RectangleF GetShapeBoundsCached(Aspose.Cells.Drawing.Shape shape, Hashtable cache)
    {
        RectangleF bounds;
        if (shape.IsInGroup)
        {
            if (cache.ContainsKey(shape.cehu))
            {
                bounds = (RectangleF)cache[shape.cehu];
            }
            else
            {
                bounds = shape.ceia(cache);
                cache[shape.cehu] = bounds;
            }
        }
        else
        {
            bounds = new RectangleF(shape.Left, shape.Top, (float)shape.ceio(true), (float)shape.ceio(false));
        }
        if (shape.ceiq())
        {
            bounds = RotateRectangle(bounds, shape.ceiq());
        }
        return bounds;
    }
}
