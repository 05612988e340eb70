/*
 * Paints laid-out nodes onto an IGraphicsCanvas2. Parallel Get*Bounds and Get*Rectangles methods
 * report the rectangles the same painting would cover, mostly by repeating its width, style and
 * colour tests. DrawNode, DrawBoxDecorations and DrawTransformed lead to background, image,
 * border, outline, collapsed table border and replaced-element drawing. Each border side gets its
 * own path: ClipBorderSide first adds a quadrilateral for that side, then DrawSideLines or
 * DrawRoundedBorder strokes lines placed inside the border band. ShouldRender and UpdateAncestors
 * share node state flags and the _initedTags set to open tags on a node's first visit and close
 * them once all its parts are done.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using BorderSegment = System.Tuple<System.Tuple<int, float, int>, BorderStyle, float, System.Drawing.Color, BorderSide, System.Drawing.RectangleF>;
using GridCell = System.Tuple<System.Tuple<int, float, int>, System.Tuple<BorderStyle, float, System.Drawing.Color>>;

internal sealed partial class DiagramRenderer
{
    private static readonly BorderSide[] Sides;

    /// <summary>
    /// Canvas that receives every path, pen setting, clip, tag and image this renderer emits; it is
    /// assigned once, in the constructor.
    /// </summary>
    private readonly IGraphicsCanvas2 _xpsPainter;

    /// <summary>
    /// Factory returned by GetFactory, used for native colours, brushes, images and matrices.
    /// </summary>
    private IObjectFactory2 _xpsDocument;

    /// <summary>
    /// Tags of nodes that ShouldRender found invisible. ShouldRender, DrawOutlines and
    /// GetOutlineBounds check this set first and skip any node whose tag is in it.
    /// </summary>
    private readonly HashSet<Element2> _initedTags = new HashSet<Element2>();

    /// <summary>
    /// Stack of opacity values
    /// </summary>
    private Stack<float> _opacityStack = new Stack<float>();

    public DiagramRenderer(IObjectFactory2 document, IGraphicsCanvas2 xpsPainter)
    {
        SetDocument(document);
        _xpsPainter = xpsPainter;
    }

    /// <summary>
    /// Only Round gives a round dash cap. Square, Flat and any other value all give Flat.
    /// </summary>
    private static DashCap ConvertLineCap(LineCap drawingLineCap)
    {
        switch (drawingLineCap)
        {
            case LineCap.Round:
                return DashCap.Round;

            case LineCap.Square:
                return DashCap.Flat;

            case LineCap.Flat:
            default:
                return DashCap.Flat;
        }
    }

    /// <summary>
    /// Подгоняет набор штриховок под длину обводки
    /// </summary>
    /// <param name="dashArray">Набор штриховок</param>
    /// <param name="dashStyleLength">Длина одного подходящего штриха</param>
    /// <param name="comparativeLength">Длина обводки</param>
    /// <returns>Массив набора штриховок</returns>
    /// <remarks>https://learn.microsoft.com/ru-ru/dotnet/api/system.drawing.pen.dashpattern</remarks>
    private static float[] CheckDashStyleLength(float[] dashArray, Quantity dashStyleLength, Quantity comparativeLength)
    {
        // Values in dashArray are multiples of dashStyleLength, which callers pass as the border
        // width, so entry 0 times that length is the dash length. The first three checks lengthen
        // only the first dash: when one dash, a doubled dash, or one dash plus its gap already
        // reaches the stroke length, the pattern is returned with at most that single change.
        var formattedDashStyleLength = (Quantity)dashArray[0] * dashStyleLength;

        if (formattedDashStyleLength >= comparativeLength)
        {
            return dashArray;
        }

        if (formattedDashStyleLength * (Quantity)2 >= comparativeLength)
        {
            dashArray[0] *= 2;
            return dashArray;
        }

        var onePeriod = ((Quantity)dashArray[1] * dashStyleLength) + formattedDashStyleLength;
        if (onePeriod >= comparativeLength)
        {
            dashArray[0] += dashArray[1];
            return dashArray;
        }

        // Reaching here means one period is shorter than the stroke, so the truncated quotient is
        // at least 1, numPeriods is at least 2, and the divisor below is never zero. Example:
        // pattern {2,1}, width 3, length 100: the dash is 6 and the period 9, so numPeriods = 11 +
        // 1 = 12. The gap is (100 - 72) / 11 ≈ 2.545, and twelve dashes with eleven gaps fill
        // exactly 100.
        var numPeriods = (comparativeLength / onePeriod).Truncate() + 1;
        var truncation = (comparativeLength - ((Quantity)numPeriods * formattedDashStyleLength)) / (Quantity)(numPeriods - 1);
        // The dash keeps its length and only the gap stretches, giving {2, ≈0.848} in the example.
        // The array is changed in place and the same instance is returned, so callers pass a new
        // array literal each time.
        dashArray[0] = (float)(formattedDashStyleLength / dashStyleLength);
        dashArray[1] = (float)(truncation / dashStyleLength);
        return dashArray;
    }

    /// <summary>
    /// Draws path
    /// </summary>
    /// <param name="path">The path.</param>
    private bool DrawPath(EdgeBox path)
    {
        // Without rounded corners the box becomes one rectangle, and NormalizeRectangle gives a
        // zero width or height a tiny size. The return value tells DrawBackground and DrawReplaced
        // whether anything was added to the current path; it is false only for an empty square
        // box.
        if (!path.HasRoundedCorners())
        {
            if (!path.IsEmpty())
            {
                _xpsPainter.AddRectangle(NormalizeRectangle((RectangleF)path));
                return true;
            }

            return false;
        }

        // The rounded outline is traced clockwise, starting on the left edge just below the
        // top-left corner. Each corner is one curve from the end of the previous straight edge to
        // the start of the next, with the sharp corner point as its middle coordinate pair. Each
        // corner uses its own horizontal and vertical radii.
        var builder = PathBuilder.Create(_xpsPainter);

        Margin radius = path.GetTopLeftRadius();
        builder.MoveTo(path.GetLeft(), path.GetTop() + radius.GetVertical());
        builder.CurveTo(BezierSegment.FromCoordinates(
            (float)path.GetLeft(),
            (float)(path.GetTop() + radius.GetVertical()),
            (float)path.GetLeft(),
            (float)path.GetTop(),
            (float)(path.GetLeft() + radius.GetHorizontal()),
            (float)path.GetTop()));

        radius = path.GetTopRightRadius();
        builder.LineTo(path.GetRight() - radius.GetHorizontal(), path.GetTop());
        builder.CurveTo(BezierSegment.FromCoordinates(
            (float)(path.GetRight() - radius.GetHorizontal()),
            (float)path.GetTop(),
            (float)path.GetRight(),
            (float)path.GetTop(),
            (float)path.GetRight(),
            (float)(path.GetTop() + radius.GetVertical())));

        radius = path.GetBottomRightRadius();
        builder.LineTo(path.GetRight(), path.GetBottom() - radius.GetVertical());
        builder.CurveTo(BezierSegment.FromCoordinates(
            (float)path.GetRight(),
            (float)(path.GetBottom() - radius.GetVertical()),
            (float)path.GetRight(),
            (float)path.GetBottom(),
            (float)(path.GetRight() - radius.GetHorizontal()),
            (float)path.GetBottom()));

        radius = path.GetBottomLeftRadius();
        builder.LineTo(path.GetLeft() + radius.GetHorizontal(), path.GetBottom());
        builder.CurveTo(BezierSegment.FromCoordinates(
            (float)(path.GetLeft() + radius.GetHorizontal()),
            (float)path.GetBottom(),
            (float)path.GetLeft(),
            (float)path.GetBottom(),
            (float)path.GetLeft(),
            (float)(path.GetBottom() - radius.GetVertical())));

        // The top-left radius is read again because radius last held the bottom-left one. The
        // final line returns to the starting point on the left edge.
        radius = path.GetTopLeftRadius();
        builder.LineTo(path.GetLeft(), path.GetTop() + radius.GetVertical());
        return true;
    }

    private void DrawBorders(IToggleSink node, bool mirrored)
    {
        // Draws column rules for a multi-column node that has a non-auto column count or width and
        // a non-zero rule width. Every part after the first gets a rule ruleWidth wide, placed
        // left of the part by the rule width plus half the column gap and running the node's full
        // height. Example: part left 200, rule 2, gap 20 gives a box from 188 to 190. Each rule is
        // drawn as the Left side of that narrow box, whose only non-zero width is the left one.
        void DrawGuideLines()
        {
            if (node is MultiColumnNode
                && (!node.GetStyle().GetColumnCount().IsAuto() || !node.GetStyle().GetColumnWidth().IsAuto())
                && node.GetStyle().GetColumnRuleWidth() != Quantity.Zero)
            {
                float ruleWidth = (float)node.GetStyle().GetColumnRuleWidth();
                var ruleWidths = new Thickness((Quantity)0, (Quantity)0, (Quantity)0, (Quantity)ruleWidth);
                foreach (var part in node.GetParts().Skip(1))
                {
                    _xpsPainter.BeginPath();
                    var ruleBox = new EdgeBox(
                        (Quantity)((float)part.GetLeft() - (ruleWidth + (float)node.GetStyle().GetColumnGap() / 2f)),
                        (Quantity)(float)part.GetTop(),
                        (Quantity)ruleWidth,
                        (Quantity)(float)node.GetHeight());
                    ClipBorderSide(mirrored, node.GetStyle().GetColumnRuleStyle(), ruleWidth, BorderSide.Left, ruleBox, ruleWidths);
                    DrawSideLines(
                        ruleBox,
                        ruleWidths,
                        node.GetStyle().GetColumnRuleStyle(),
                        GetBorderColors(node.GetStyle().GetColumnRuleStyle(), node.GetStyle().GetColumnRuleColor(), BorderSide.Left),
                        BorderSide.Left,
                        node.GetBorderGap());
                    _xpsPainter.ClosePath();
                }
            }
        }

        // Invisible nodes draw no box border, but their column rules are still drawn.
        if (node.GetStyle().GetVisibility() != Visibility.Visible)
        {
            DrawGuideLines();
            return;
        }

        var widths = new Thickness(node.GetBorderTop(), node.GetBorderRight(), node.GetBorderBottom(), node.GetBorderLeft());
        // All side work is skipped when every width is zero. Each remaining side needs a non-zero
        // width, a style other than None and a non-empty colour. Each side goes in its own path,
        // so the quadrilateral from ClipBorderSide bounds only that side's strokes.
        if (widths.Any(width => !Quantity.Zero.Equals(width)))
        {
            var colors = new SideValues<Color>(
                node.GetStyle().GetBorderTopColor(),
                node.GetStyle().GetBorderRightColor(),
                node.GetStyle().GetBorderBottomColor(),
                node.GetStyle().GetBorderLeftColor());
            var styles = new SideValues<BorderStyle>(
                node.GetStyle().GetBorderTopStyle(),
                node.GetStyle().GetBorderRightStyle(),
                node.GetStyle().GetBorderBottomStyle(),
                node.GetStyle().GetBorderLeftStyle());
            var box = node.GetBorderBox();
            // The box is normalized once, before the loop, so all four sides share it.
            BoxNormalizer.Normalize(box);
            foreach (var side in Constants.Entries)
            {
                if (!(Quantity.Zero == widths[side]) && styles[side] != BorderStyle.None)
                {
                    if (!colors[side].IsEmpty)
                    {
                        _xpsPainter.BeginPath();
                        ClipBorderSide(mirrored, styles[side], (float)widths[side], side, box, widths);
                        // Rounded boxes stroke the whole rounded outline for every side and depend
                        // on that side's clip to keep only its part. Square boxes stroke only the
                        // one edge.
                        if (box.HasRoundedCorners())
                        {
                            DrawRoundedBorder(node, box, styles[side], GetBorderColors(styles[side], colors[side], side), (float)widths[side], side);
                        }
                        else
                        {
                            DrawSideLines(box, widths, styles[side], GetBorderColors(styles[side], colors[side], side), side, node.GetBorderGap());
                        }

                        _xpsPainter.ClosePath();
                    }
                }
            }
        }

        DrawGuideLines();
    }

    /// <summary>
    /// Returns the areas DrawBorders would paint, using the same visibility, width, style and
    /// colour tests without drawing anything. Box sides use offset 0, so each band lies inside the
    /// border box. Column rules use offset 0.5, which centres each rule band on the left edge of
    /// its box. The side filter is a lazy LINQ query, so it runs when the result is enumerated.
    /// </summary>
    private static IEnumerable<RectangleF> GetBorderRectangles(IToggleSink node)
    {
        IEnumerable<RectangleF> rectangles = new RectangleF[0];

        IEnumerable<RectangleF> GetSliceSegments()
        {
            if (node is MultiColumnNode
                && (!node.GetStyle().GetColumnCount().IsAuto() || !node.GetStyle().GetColumnWidth().IsAuto())
                && node.GetStyle().GetColumnRuleWidth() != Quantity.Zero)
            {
                float ruleWidth = (float)node.GetStyle().GetColumnRuleWidth();
                var insets = new Thickness((Quantity)0, (Quantity)0, (Quantity)0, (Quantity)ruleWidth);
                return node.GetParts().Skip(1).Select(part => GetSideRectangle(
                    BorderSide.Left,
                    new EdgeBox(
                        (Quantity)((float)part.GetLeft() - (ruleWidth + (float)node.GetStyle().GetColumnGap() / 2f)),
                        (Quantity)(float)part.GetTop(),
                        (Quantity)ruleWidth,
                        (Quantity)(float)node.GetHeight()),
                    insets,
                    0.5f));
            }

            return new RectangleF[0];
        }

        if (node.GetStyle().GetVisibility() != Visibility.Visible)
        {
            return GetSliceSegments();
        }

        var widths = new Thickness(node.GetBorderTop(), node.GetBorderRight(), node.GetBorderBottom(), node.GetBorderLeft());
        if (widths.Any(width => !Quantity.Zero.Equals(width)))
        {
            var colors = new SideValues<Color>(
                node.GetStyle().GetBorderTopColor(),
                node.GetStyle().GetBorderRightColor(),
                node.GetStyle().GetBorderBottomColor(),
                node.GetStyle().GetBorderLeftColor());
            var styles = new SideValues<BorderStyle>(
                node.GetStyle().GetBorderTopStyle(),
                node.GetStyle().GetBorderRightStyle(),
                node.GetStyle().GetBorderBottomStyle(),
                node.GetStyle().GetBorderLeftStyle());
            var box = node.GetBorderBox();
            BoxNormalizer.Normalize(box);
            rectangles = Constants.Entries
                .Where(side => !(Quantity.Zero == widths[side]) && styles[side] != BorderStyle.None && !colors[side].IsEmpty)
                .Select(side => GetSideRectangle(side, box, widths, 0f));
        }

        return rectangles.Concat(GetSliceSegments());
    }

    /// <summary>
    /// offset sets where the band sits against the box edge: 0 puts the whole width inside the box,
    /// 0.5 centres it on the edge, and 1 puts it outside. Example: Top side, box top 10, width 4:
    /// offset 0 gives y 10..14 and offset 0.5 gives 8..12. Right and Bottom use offset - 1, so the
    /// same values mean the same placement on the far edges.
    /// </summary>
    internal static RectangleF GetSideRectangle(BorderSide side, EdgeBox box, Thickness widths, float offset)
    {
        if (side == BorderSide.Top)
        {
            return new RectangleF(
                (float)box.GetLeft(),
                (float)box.GetTop() - (float)widths.GetTop() * offset,
                (float)box.GetWidth(),
                (float)widths.GetTop());
        }

        if (side == BorderSide.Right)
        {
            return new RectangleF(
                (float)(box.GetRight() + widths.GetRight() * (Quantity)(offset - 1f)),
                (float)box.GetTop(),
                (float)widths.GetRight(),
                (float)box.GetHeight());
        }

        if (side == BorderSide.Bottom)
        {
            return new RectangleF(
                (float)box.GetLeft(),
                (float)(box.GetBottom() + widths.GetBottom() * (Quantity)(offset - 1f)),
                (float)box.GetWidth(),
                (float)widths.GetBottom());
        }

        // Any side that is not Top, Right or Bottom falls through to the Left band.
        return new RectangleF(
            (float)(box.GetLeft() - widths.GetLeft() * (Quantity)offset),
            (float)box.GetTop(),
            (float)widths.GetLeft(),
            (float)box.GetHeight());
    }

    /// <summary>
    /// Strokes one side of a square-cornered border in the given style. Each style sets one or two
    /// box edges so that a stroke centred on that edge covers the intended slice of the border
    /// band. colors must hold two entries for Groove and Ridge, as GetBorderColors returns for
    /// them, and at least one entry for any other style.
    /// </summary>
    private void DrawSideLines(EdgeBox box, Thickness widths, BorderStyle style, Color[] colors, BorderSide side, Tuple<float, float> gap)
    {
        // Moves only the edge for side, by that side's thickness times factor. A negative factor
        // moves the edge inward: -0.5 puts it on the centre line of a full-width band and -1 on
        // the band's inner boundary. Example: top 10, width 4, factor -0.5 gives top 12.
        EdgeBox OffsetByWidth(EdgeBox source, Thickness thickness, float factor)
        {
            if (side == BorderSide.Top)
            {
                return new EdgeBox(source.GetTop() - thickness.GetTop() * (Quantity)factor, source.GetRight(), source.GetBottom(), source.GetLeft());
            }

            if (side == BorderSide.Right)
            {
                return new EdgeBox(source.GetTop(), source.GetRight() + thickness.GetRight() * (Quantity)factor, source.GetBottom(), source.GetLeft());
            }

            if (side == BorderSide.Bottom)
            {
                return new EdgeBox(source.GetTop(), source.GetRight(), source.GetBottom() + thickness.GetBottom() * (Quantity)factor, source.GetLeft());
            }

            return new EdgeBox(source.GetTop(), source.GetRight(), source.GetBottom(), source.GetLeft() - thickness.GetLeft() * (Quantity)factor);
        }

        // Used only for dotted lines. It pulls the top and left edges inward by half their widths.
        // It also pulls in the bottom edge for Top and Bottom, and the right edge for Right and
        // Left.
        EdgeBox OffsetOuterBox(EdgeBox source)
        {
            if (side == BorderSide.Top)
            {
                return new EdgeBox(
                    source.GetTop() + widths.GetTop() / (Quantity)2,
                    source.GetRight(),
                    source.GetBottom() - widths.GetBottom() / (Quantity)2,
                    source.GetLeft() + widths.GetLeft() / (Quantity)2);
            }

            if (side == BorderSide.Right)
            {
                return new EdgeBox(
                    source.GetTop() + widths.GetTop() / (Quantity)2,
                    source.GetRight() - widths.GetRight() / (Quantity)2,
                    source.GetBottom(),
                    source.GetLeft() + widths.GetLeft() / (Quantity)2);
            }

            if (side == BorderSide.Bottom)
            {
                return new EdgeBox(
                    source.GetTop() + widths.GetTop() / (Quantity)2,
                    source.GetRight(),
                    source.GetBottom() - widths.GetBottom() / (Quantity)2,
                    source.GetLeft() + widths.GetLeft() / (Quantity)2);
            }

            return new EdgeBox(
                source.GetTop() + widths.GetTop() / (Quantity)2,
                source.GetRight() - widths.GetRight() / (Quantity)2,
                source.GetBottom(),
                source.GetLeft() + widths.GetLeft() / (Quantity)2);
        }

        // Sets the pen to the side's own thickness and strokes the matching edge of lineBox from
        // one end to the other.
        void DrawSideLine(EdgeBox lineBox, Thickness thickness, Color color, LineCap lineCap, LineJoin lineJoin, float miterLimit, float[] dashPattern, DashStyle dashStyle)
        {
            float width = 0f;
            if (side == BorderSide.Top)
            {
                width = (float)thickness.GetTop();
            }
            else if (side == BorderSide.Left)
            {
                width = (float)thickness.GetLeft();
            }
            else if (side == BorderSide.Right)
            {
                width = (float)thickness.GetRight();
            }
            else if (side == BorderSide.Bottom)
            {
                width = (float)thickness.GetBottom();
            }

            ApplyPen(color, width, lineCap, lineJoin, miterLimit, dashPattern, dashStyle);
            var rect = (RectangleF)lineBox;
            if (side == BorderSide.Top)
            {
                _xpsPainter.MoveTo(new PointF(rect.Left, rect.Top));
                // Only the Top side uses gap. The line stops at x = gap.Item1 and restarts at x =
                // gap.Item2, so the two values are expected to lie left to right within the edge.
                if (gap != null)
                {
                    _xpsPainter.LineTo(new PointF(gap.Item1, rect.Top));
                    _xpsPainter.MoveTo(new PointF(gap.Item2, rect.Top));
                }

                _xpsPainter.LineTo(new PointF(rect.Right, rect.Top));
            }
            else if (side == BorderSide.Left)
            {
                _xpsPainter.MoveTo(new PointF(rect.Left, rect.Top));
                _xpsPainter.LineTo(new PointF(rect.Left, rect.Bottom));
            }
            else if (side == BorderSide.Right)
            {
                _xpsPainter.MoveTo(new PointF(rect.Right, rect.Top));
                _xpsPainter.LineTo(new PointF(rect.Right, rect.Bottom));
            }
            else if (side == BorderSide.Bottom)
            {
                _xpsPainter.MoveTo(new PointF(rect.Left, rect.Bottom));
                _xpsPainter.LineTo(new PointF(rect.Right, rect.Bottom));
            }

            // Each line ends with CloseFigure. The surrounding path is opened and closed by the
            // caller: DrawBorders, DrawOutlines or DrawCollapsedBorders.
            _xpsPainter.CloseFigure();
        }

        // The dot pattern is fitted to the side's length: the box width for Top and Bottom, the
        // height otherwise. It is measured in multiples of the side width, and afterwards one unit
        // moves from each dash to its gap, so the period stays the same. Example: width 2, length
        // 3: {1,1} becomes {2,1} and then {1,2}.
        if (style == BorderStyle.Dotted)
        {
            var outer = OffsetOuterBox(box);
            var pattern = CheckDashStyleLength(
                new[] { 1f, 1f },
                widths[side],
                side == BorderSide.Top || side == BorderSide.Bottom ? box.GetWidth() : box.GetHeight());
            pattern[0]--;
            pattern[1]++;
            DrawSideLine(outer, widths, colors[0], LineCap.Round, LineJoin.Miter, 10f, pattern, DashStyle.Dot);
            return;
        }

        // Dashes start two widths long with one-width gaps. CheckDashStyleLength fits them so the
        // pattern ends exactly at the side's length, and the line runs along the band's centre.
        if (style == BorderStyle.Dashed)
        {
            var inner = OffsetByWidth(box, widths, -0.5f);
            DrawSideLine(
                inner,
                widths,
                colors[0],
                LineCap.Flat,
                LineJoin.Miter,
                10f,
                CheckDashStyleLength(
                    new[] { 2f, 1f },
                    widths[side],
                    side == BorderSide.Top || side == BorderSide.Bottom ? box.GetWidth() : box.GetHeight()),
                DashStyle.Custom);
            return;
        }

        // Splits the band into two half-width lines. Top side with top 10 and width 4: the edge
        // moves in to 14, back out by 4 to 12, then in by a quarter width to 13, so the first
        // colour covers 12..14, the inner half. The second line centres at 11 and covers 10..12,
        // the outer half. With GetBorderColors' Groove pairs, the inner half is lighter on Top and
        // Left and darker on Right and Bottom.
        if (style == BorderStyle.Groove)
        {
            var first = colors[0];
            var second = colors[1];
            var outer = OffsetByWidth(box, widths, -1f);
            var halves = new Thickness(widths.Select(width => width * (Quantity)0.5f).ToArray());
            DrawSideLine(OffsetByWidth(OffsetByWidth(outer, widths, 0.5f), halves, -0.5f), halves, first, LineCap.Square, LineJoin.Miter, 10f, null, DashStyle.Solid);
            DrawSideLine(OffsetByWidth(OffsetByWidth(outer, widths, 1f), halves, -0.5f), halves, second, LineCap.Square, LineJoin.Miter, 10f, null, DashStyle.Solid);
            return;
        }

        // Placement is the same as Groove, but for Left and Top the two colours swap. Ridge
        // colours always arrive lighter then darker, so the inner half is darker on Left and Top
        // and lighter on Right and Bottom.
        if (style == BorderStyle.Ridge)
        {
            var first = side == BorderSide.Left || side == BorderSide.Top ? colors[1] : colors[0];
            var second = side == BorderSide.Left || side == BorderSide.Top ? colors[0] : colors[1];
            var outer = OffsetByWidth(box, widths, -1f);
            var halves = new Thickness(widths.Select(width => width * (Quantity)0.5f).ToArray());
            DrawSideLine(OffsetByWidth(OffsetByWidth(outer, widths, 0.5f), halves, -0.5f), halves, first, LineCap.Square, LineJoin.Miter, 10f, null, DashStyle.Solid);
            DrawSideLine(OffsetByWidth(OffsetByWidth(outer, widths, 1f), halves, -0.5f), halves, second, LineCap.Square, LineJoin.Miter, 10f, null, DashStyle.Solid);
            return;
        }

        // Draws two lines, each a third of the width, with the middle third left empty. Top side
        // with top 0 and width 6: the first line centres at 5 and covers 4..6. The second centres
        // at 1 and covers 0..2.
        if (style == BorderStyle.Double)
        {
            var outer = OffsetByWidth(box, widths, -1f);
            var thirds = new Thickness(widths.Select(width => width * (Quantity)1 / (Quantity)3f).ToArray());
            DrawSideLine(OffsetByWidth(OffsetByWidth(outer, widths, 0.33333334f), thirds, -0.5f), thirds, colors[0], LineCap.Square, LineJoin.Miter, 10f, null, DashStyle.Solid);
            DrawSideLine(OffsetByWidth(OffsetByWidth(outer, widths, 1f), thirds, -0.5f), thirds, colors[0], LineCap.Square, LineJoin.Miter, 10f, null, DashStyle.Solid);
            return;
        }

        // Any other style, including Solid, Inset and Outset, draws one line on the band's centre
        // in the first colour.
        DrawSideLine(OffsetByWidth(box, widths, -0.5f), widths, colors[0], LineCap.Flat, LineJoin.Miter, 10f, null, DashStyle.Solid);
    }

    /// <summary>
    /// Rounded-corner counterpart of DrawSideLines. Each branch adds a whole rounded outline with
    /// DrawPath and strokes it, and the caller's side clip keeps only the current side. Outlines
    /// are inset so a stroke centred on them lands inside the border box: half the width for a
    /// full-width stroke, a quarter for a half-width stroke, a sixth for a third-width stroke.
    /// </summary>
    private void DrawRoundedBorder(IToggleSink node, EdgeBox box, BorderStyle style, Color[] colors, float width, BorderSide side)
    {
        if (style == BorderStyle.Dotted)
        {
            DrawPath(EdgeBox.Inflate(box, (Quantity)(-width / 2f)));
            StrokePath(colors[0], width, LineCap.Round, LineJoin.Miter, 10f, null, DashStyle.Dot);
            return;
        }

        if (style == BorderStyle.Dashed)
        {
            DrawPath(EdgeBox.Inflate(box, (Quantity)(-width / 2f)));
            // Unlike the square-cornered case, this dash pattern is a fixed {3,2} and is not
            // fitted to the outline's length.
            StrokePath(colors[0], width, LineCap.Flat, LineJoin.Miter, 10f, new[] { 3f, 2f }, DashStyle.Custom);
            return;
        }

        if (style == BorderStyle.Groove)
        {
            var first = colors[0];
            var second = colors[1];
            // The first half-width stroke follows the node's inset box at 0.5 and the second
            // follows the border box. Both are inset by a quarter width, so each stroke stays
            // inside its own box.
            DrawPath(EdgeBox.Inflate(node.GetInsetBox(0.5f), (Quantity)(-width / 4f)));
            StrokePath(first, width / 2f, LineCap.Flat, LineJoin.Miter, 10f, null, DashStyle.Solid);
            DrawPath(EdgeBox.Inflate(box, (Quantity)(-width / 4f)));
            StrokePath(second, width / 2f, LineCap.Flat, LineJoin.Miter, 10f, null, DashStyle.Solid);
            return;
        }

        if (style == BorderStyle.Ridge)
        {
            var first = side == BorderSide.Left || side == BorderSide.Top ? colors[1] : colors[0];
            var second = side == BorderSide.Left || side == BorderSide.Top ? colors[0] : colors[1];
            DrawPath(EdgeBox.Inflate(node.GetInsetBox(0.5f), (Quantity)(-width / 4f)));
            StrokePath(first, width / 2f, LineCap.Flat, LineJoin.Miter, 10f, null, DashStyle.Solid);
            DrawPath(EdgeBox.Inflate(box, (Quantity)(-width / 4f)));
            StrokePath(second, width / 2f, LineCap.Flat, LineJoin.Miter, 10f, null, DashStyle.Solid);
            return;
        }

        if (style == BorderStyle.Double)
        {
            DrawPath(EdgeBox.Inflate(box, (Quantity)(-width / 6f)));
            StrokePath(colors[0], width / 3f, LineCap.Flat, LineJoin.Miter, 10f, null, DashStyle.Solid);
            // The second third-width line follows the node's inset box at two thirds, inset by a
            // sixth width.
            DrawPath(EdgeBox.Inflate(node.GetInsetBox(0.6666667f), (Quantity)(-width / 6f)));
            StrokePath(colors[0], width / 3f, LineCap.Flat, LineJoin.Miter, 10f, null, DashStyle.Solid);
            return;
        }

        // A solid border whose colour is fully transparent adds nothing to the path.
        if (colors[0].A != 0)
        {
            DrawPath(EdgeBox.Inflate(box, (Quantity)(-width / 2f)));
            StrokePath(colors[0], width, LineCap.Flat, LineJoin.Miter, 10f, null, DashStyle.Solid);
        }
    }

    /// <summary>
    /// Adds to the current path the quadrilateral within which one side's strokes may appear. It is
    /// committed with FillWithMode under the alternate rule, the same call DrawBackground and
    /// DrawReplaced use for their clip outlines. The outer edge is the full box edge. Each end of
    /// the inner edge is inset by the neighbouring widths, or by the corner radii when both radii
    /// exceed them, so adjacent sides meet on diagonals. With widths null, as for outlines, all
    /// four widths equal width.
    /// </summary>
    private void ClipBorderSide(bool mirrored, BorderStyle style, float width, BorderSide side, EdgeBox box, Thickness widths)
    {
        // Returns the radius pair only when both radii are larger in magnitude than the matching
        // widths, and the width pair otherwise. Callers pass signed values that point from a
        // corner into the box and read only Item1.
        static Tuple<PointF, bool> FindEdgeIntersection(float radiusX, float radiusY, float widthX, float widthY)
        {
            if (Math.Abs(radiusX) > Math.Abs(widthX) && Math.Abs(radiusY) > Math.Abs(widthY))
            {
                return Tuple.Create(new PointF(radiusX, radiusY), true);
            }

            return Tuple.Create(new PointF(widthX, widthY), false);
        }

        float x = (float)box.GetX();
        float y = (float)box.GetY();
        float boxWidth = (float)box.GetWidth();
        float boxHeight = (float)box.GetHeight();
        float topLeftVertical = (float)box.GetTopLeftRadius().GetVertical();
        float topLeftHorizontal = (float)box.GetTopLeftRadius().GetHorizontal();
        float topRightVertical = (float)box.GetTopRightRadius().GetVertical();
        float topRightHorizontal = (float)box.GetTopRightRadius().GetHorizontal();
        float bottomRightVertical = (float)box.GetBottomRightRadius().GetVertical();
        float bottomRightHorizontal = (float)box.GetBottomRightRadius().GetHorizontal();
        float bottomLeftVertical = (float)box.GetBottomLeftRadius().GetVertical();
        float bottomLeftHorizontal = (float)box.GetBottomLeftRadius().GetHorizontal();
        float top = widths == null ? width : (float)widths.GetTop();
        float right = widths == null ? width : (float)widths.GetRight();
        float bottom = widths == null ? width : (float)widths.GetBottom();
        float left = widths == null ? width : (float)widths.GetLeft();

        PointF start = PointF.Empty;
        PointF end = PointF.Empty;
        float edge = 0f;
        if (side == BorderSide.Top)
        {
            start = FindEdgeIntersection(topLeftVertical, topLeftHorizontal, left, top).Item1;
            end = FindEdgeIntersection(-topRightVertical, topRightHorizontal, -right, top).Item1;
            edge = y;
        }
        else if (side == BorderSide.Right)
        {
            start = FindEdgeIntersection(-topRightVertical, topRightHorizontal, -right, top).Item1;
            end = FindEdgeIntersection(-bottomRightVertical, -bottomRightHorizontal, -right, -bottom).Item1;
            edge = x + boxWidth;
        }
        else if (side == BorderSide.Bottom)
        {
            start = FindEdgeIntersection(bottomLeftVertical, -bottomLeftHorizontal, left, -bottom).Item1;
            end = FindEdgeIntersection(-bottomRightVertical, -bottomRightHorizontal, -right, -bottom).Item1;
            edge = y + boxHeight;
        }
        else if (side == BorderSide.Left)
        {
            start = FindEdgeIntersection(topLeftVertical, topLeftHorizontal, left, top).Item1;
            end = FindEdgeIntersection(bottomLeftVertical, -bottomLeftHorizontal, left, -bottom).Item1;
            edge = x;
        }

        // For Top and Bottom the figure starts at the right end of the edge, runs to the left end,
        // steps inward to the start point, then crosses to the inner end. Example: a box at 0,0,
        // 100 wide, all widths 4, no radii: Top gives (100,0), (0,0), (4,4), (96,4).
        if (side == BorderSide.Top || side == BorderSide.Bottom)
        {
            float pointX = x + boxWidth;
            float pointY = edge;
            _xpsPainter.MoveTo(new PointF(pointX, pointY));
            pointX -= boxWidth;
            _xpsPainter.LineTo(new PointF(pointX, pointY));
            pointX += start.X;
            pointY += start.Y;
            _xpsPainter.LineTo(new PointF(pointX, pointY));
            pointX += -start.X + boxWidth + end.X;
            pointY += -start.Y + end.Y;
            _xpsPainter.LineTo(new PointF(pointX, pointY));
            _xpsPainter.CloseSubpath();
        }
        else if (side == BorderSide.Left || side == BorderSide.Right)
        {
            // Left and Right follow the same pattern down the vertical edge. The Right side of a
            // 100 by 50 box with widths 4 gives (100,50), (100,0), (96,4), (96,46).
            float pointX = edge;
            float pointY = y + boxHeight;
            _xpsPainter.MoveTo(new PointF(pointX, pointY));
            pointY -= boxHeight;
            _xpsPainter.LineTo(new PointF(pointX, pointY));
            pointX += start.X;
            pointY += start.Y;
            _xpsPainter.LineTo(new PointF(pointX, pointY));
            pointX += -start.X + end.X;
            pointY += -start.Y + boxHeight + end.Y;
            _xpsPainter.LineTo(new PointF(pointX, pointY));
            _xpsPainter.CloseSubpath();
        }

        _xpsPainter.FillWithMode(FillMode.Alternate);
    }

    /// <summary>
    /// Pairs ApplyPen with CloseFigure, the same ending DrawSideLine uses, for the outline DrawPath
    /// has just added.
    /// </summary>
    private void StrokePath(Color color, float width, LineCap lineCap, LineJoin lineJoin, float miterLimit, float[] dashPattern, DashStyle dashStyle)
    {
        ApplyPen(color, width, lineCap, lineJoin, miterLimit, dashPattern, dashStyle);
        _xpsPainter.CloseFigure();
    }

    /// <summary>
    /// Multiplies all opacity values on the stack, so nested 0.5 and 0.8 give 0.4; an empty stack
    /// gives 1. ToNativeColor, DrawImageBytes and DrawPageBackgroundImage fade their output by this
    /// value.
    /// </summary>
    internal float CurrentScale()
    {
        return _opacityStack.Count != 0
            ? _opacityStack.Aggregate(1f, (a, b) => a * b)
            : 1f;
    }

    public IObjectFactory2 GetFactory()
    {
        return _xpsDocument;
    }

    private void SetDocument(IObjectFactory2 value)
    {
        _xpsDocument = value;
    }

    /// <summary>
    /// Hue, in degrees, comes from Color.GetHue. Saturation is 1 minus min/max of the channels, and
    /// 0 for black. Value is the largest channel divided by 255. Example: (200,100,50) gives hue
    /// 20, saturation 0.75 and value about 0.784.
    /// </summary>
    private static void ColorToHsv(Color color, out double hue, out double saturation, out double value)
    {
        int max = Math.Max(color.R, Math.Max(color.G, color.B));
        int min = Math.Min(color.R, Math.Min(color.G, color.B));
        hue = color.GetHue();
        saturation = max == 0 ? 0d : 1d - (double)min / max;
        value = max / 255d;
    }

    /// <summary>
    /// Six-sector HSV conversion: hue / 60 gives the sector and its fractional part, and v, p, q
    /// and t are the channel levels that each sector assigns to R, G and B. A hue of 360 wraps to
    /// sector 0. Convert.ToInt32 rounds to the nearest integer, with ties going to the even value.
    /// </summary>
    private static Color ColorFromHsv(int alpha, double hue, double saturation, double value)
    {
        int sector = Convert.ToInt32(Math.Floor(hue / 60d)) % 6;
        double fraction = hue / 60d - Math.Floor(hue / 60d);
        value *= 255d;
        int v = Convert.ToInt32(value);
        int p = Convert.ToInt32(value * (1d - saturation));
        int q = Convert.ToInt32(value * (1d - fraction * saturation));
        int t = Convert.ToInt32(value * (1d - (1d - fraction) * saturation));
        if (sector == 0)
        {
            return Color.FromArgb(alpha, v, t, p);
        }

        if (sector == 1)
        {
            return Color.FromArgb(alpha, q, v, p);
        }

        if (sector == 2)
        {
            return Color.FromArgb(alpha, p, v, t);
        }

        if (sector == 3)
        {
            return Color.FromArgb(alpha, p, q, v);
        }

        if (sector == 4)
        {
            return Color.FromArgb(alpha, t, p, v);
        }

        // Sector 5, and any other remainder, gives (v, p, q).
        return Color.FromArgb(alpha, v, p, q);
    }

    /// <summary>
    /// Divides value by 1.5 and saturation by 1.25, keeping hue and alpha. Example: (200,100,50)
    /// goes to value ≈ 0.523 and saturation 0.6, which converts back to about (133,80,53).
    /// </summary>
    private static Color Darken(Color color)
    {
        ColorToHsv(color, out var hue, out var saturation, out var value);
        value /= 1.5;
        saturation /= 1.25;
        return ColorFromHsv(color.A, hue, saturation, value);
    }

    /// <summary>
    /// Moves value a third of the way towards 1 and saturation a fifth of the way, while zero
    /// saturation stays zero so greys stay grey. Example: (200,100,50) goes to value ≈ 0.856 and
    /// saturation 0.8, about (218,102,44).
    /// </summary>
    private static Color Lighten(Color color)
    {
        ColorToHsv(color, out var hue, out var saturation, out var value);
        value = 1d - (1d - value) / 1.5;
        if (saturation != 0d)
        {
            saturation = 1d - (1d - saturation) / 1.25;
        }

        return ColorFromHsv(color.A, hue, saturation, value);
    }

    /// <summary>
    /// Returns one colour for most styles and two for Ridge and Groove; the drawing methods use
    /// those two as the first and second line colours. Inset darkens Top and Left and lightens the
    /// other sides, and Outset does the reverse. Ridge always returns lighter then darker and
    /// leaves the per-side swap to the drawing code. Groove returns lighter then darker for Top and
    /// Left and the reverse for the other sides.
    /// </summary>
    private static Color[] GetBorderColors(BorderStyle style, Color color, BorderSide side)
    {
        if (style == BorderStyle.Inset)
        {
            return new[] { side == BorderSide.Top || side == BorderSide.Left ? Darken(color) : Lighten(color) };
        }

        if (style == BorderStyle.Outset)
        {
            return new[] { side == BorderSide.Top || side == BorderSide.Left ? Lighten(color) : Darken(color) };
        }

        if (style == BorderStyle.Ridge || style == BorderStyle.Groove)
        {
            if (side == BorderSide.Top || side == BorderSide.Left || style == BorderStyle.Ridge)
            {
                return new[] { Lighten(color), Darken(color) };
            }

            return new[] { Darken(color), Lighten(color) };
        }

        return new[] { color };
    }

    /// <summary>
    /// Copies the text style's font face, line spacing and font style onto the canvas's brush
    /// state. ShouldRender calls this before opening a tag.
    /// </summary>
    protected void SetFont(ITextStyle style)
    {
        _xpsPainter.GetBrushState().SetBrush(new FontFaceBrush(style.GetFontFace()));
        _xpsPainter.GetBrushState().SetLineSpacing(style.GetLineSpacing());
        _xpsPainter.GetBrushState().SetFontStyle(style.GetStyle());
    }

    /// <summary>
    /// Under a reduced opacity only alpha is scaled, and the int cast truncates it: alpha 200 at
    /// 0.4 gives 80. At full opacity the colour passes to MakeColor unchanged.
    /// </summary>
    public ISizeInfo ToNativeColor(Color color)
    {
        float scale = CurrentScale();
        if (scale != 1f)
        {
            return GetFactory().MakeColorArgb((int)(color.A * scale), color.R, color.G, color.B);
        }

        return GetFactory().MakeColor(color);
    }

    /// <summary>
    /// Draws image bytes, applying the current opacity
    /// </summary>
    /// <param name="imageBytes">Image byte array</param>
    /// <param name="id">Image format</param>
    /// <param name="bounds">Target rectangle</param>
    public void DrawImageBytes(byte[] imageBytes, ImageFormat2 id, RectangleF bounds)
    {
        // A faded image is re-encoded by ApplyOpacity, so id is replaced by the format detected
        // from the new bytes.
        var opacity = CurrentScale();
        if (opacity != 1f)
        {
            imageBytes = ImageDecoder.ApplyOpacity(imageBytes, opacity);
            id = ImageFormatMapper.ToImageFormat(ImageDecoder.DetectFormat(imageBytes));
        }

        _xpsPainter.DrawImageData(imageBytes, id, bounds);
    }

    /// <summary>
    /// Draws background images of a node
    /// </summary>
    protected void DrawImages(IToggleSink node)
    {
        // Lengths are rounded to whole pixels for the bitmap and converted back to lengths for
        // placement.
        int RoundLengthToInt(Quantity length) => Quantity.FromFloat((float)length).ToPixels();
        float IntToLength(int pixels) => (float)Quantity.FromPixels(pixels);

        IEnumerable<BackgroundList.Layer> backgrounds = node.GetStyle().GetBackgroundImages();
        if (!backgrounds.Any())
        {
            return;
        }

        var rectangle = new Rectangle(0, 0, RoundLengthToInt(node.GetBoxWidth()), RoundLengthToInt(node.GetBoxHeight()));
        // Layers are drawn last to first, so the first listed layer is painted last, over the
        // others.
        foreach (var item in backgrounds.Reverse())
        {
            if (item.IsEmpty())
            {
                continue;
            }

            using var bmp = BackgroundBitmapFactory.CreateBitmap(
                rectangle,
                RoundLengthToInt(item.GetWidth()),
                RoundLengthToInt(item.GetHeight()),
                item.GetImage(),
                RoundLengthToInt(item.GetOffsetX()),
                RoundLengthToInt(item.GetOffsetY()),
                item.IsEmpty());
            if (bmp == null)
            {
                continue;
            }

            using var ms = new MemoryStream();
            bmp.Save(ms, ImageFormat.Png);
            // The bitmap is centred in the node's box, then shifted by the layer offset. Example:
            // a 100 px box and a 60 px bitmap give x = node X + the length of 40 px / 2 + offset
            // X.
            DrawImageBytes(
                ms.ToArray(),
                ImageFormat2.Png,
                new RectangleF(
                    (float)node.GetX() + IntToLength(rectangle.Width - bmp.Width) / 2f + (float)item.GetOffsetX(),
                    (float)node.GetY() + IntToLength(rectangle.Height - bmp.Height) / 2f + (float)item.GetOffsetY(),
                    IntToLength(bmp.Width),
                    IntToLength(bmp.Height)));
        }
    }

    /// <summary>
    /// Draws a box's clip, fill colour and images inside one outer path, in that order. A null box
    /// or empty bounds draws nothing.
    /// </summary>
    private void DrawBackground(Box box, bool clip)
    {
        if (box == null)
        {
            return;
        }

        var bounds = box.GetBounds();
        if (bounds.IsEmpty)
        {
            return;
        }

        _xpsPainter.BeginPath();
        if (clip)
        {
            // Select is lazy, so DrawPath runs for each non-empty clip box only while Sum
            // enumerates. The clip is committed only when at least one box added a shape.
            var drawn = box.GetClipBoxes()
                .Where(clipBox => !clipBox.IsEmpty())
                .Select(clipBox => DrawPath(clipBox));
            if (drawn.Select(isDrawn => isDrawn ? 1 : 0).Sum() > 0)
            {
                _xpsPainter.FillWithMode(FillMode.Alternate);
            }
        }

        var color = box.GetColor();
        // A fully transparent colour adds no fill.
        if (color.A > 0)
        {
            _xpsPainter.BeginPath();
            _xpsPainter.GetBrushState().SetStartCap(BrushFactory.Create(GetFactory(), GetFactory().CreateBrush(ToNativeColor(color))));
            _xpsPainter.AddRectangle(bounds);
            _xpsPainter.SetFillMode(FillMode.Alternate);
            _xpsPainter.ClosePath();
        }

        // Images are drawn last to first, so the first image is painted over the rest.
        foreach (var image in Enumerable.Reverse<ImageItem>(box.GetImages()))
        {
            DrawPageBackgroundImage(image, box.GetRenderOptions(), bounds);
        }

        _xpsPainter.ClosePath();
    }

    /// <summary>
    /// Reports the rectangles DrawBackground would cover: the box bounds when its colour has some
    /// alpha, plus each image's visible area. With clip set, every rectangle is intersected with
    /// every non-empty clip box and empty results are dropped. If there are no non-empty clip
    /// boxes, the result is empty.
    /// </summary>
    private IEnumerable<RectangleF> GetBackgroundBounds(Box box, bool clip)
    {
        if (box == null)
        {
            return new RectangleF[0];
        }

        IEnumerable<RectangleF> bounds = new RectangleF[0];
        if (box.GetColor().A > 0)
        {
            bounds = new[] { box.GetBounds() };
        }

        bounds = bounds.Concat(box.GetImages().SelectMany(image => GetVisibleTags(image, box.GetBounds())));
        if (clip)
        {
            var clipBoxes = box.GetClipBoxes().Where(clipBox => !clipBox.IsEmpty());
            // The rectangles are gathered into an array once, so every clip box intersects the
            // same rectangles without re-running the query above.
            var clipRects = bounds.ToArray();
            bounds = clipBoxes.SelectMany(clipBox => ClipRectangles(
                clipRects,
                new RectangleF((float)clipBox.GetLeft(), (float)clipBox.GetTop(), (float)clipBox.GetWidth(), (float)clipBox.GetHeight())));
        }

        return bounds;
    }

    /// <summary>
    /// makes rectangle non empty
    /// </summary>
    /// <param name="rect">rect</param>
    /// <returns></returns>
    private static RectangleF NormalizeRectangle(RectangleF rect)
    {
        // A zero extent becomes 0.0001 so the canvas still receives a rectangle with some area.
        // Any non-zero size, including a negative one, passes through unchanged.
        if (rect.Width == 0)
        {
            rect.Width = 0.0001f;
        }

        if (rect.Height == 0)
        {
            rect.Height = 0.0001f;
        }

        return rect;
    }

    /// <summary>
    /// Draws background image (visible and clip)
    /// </summary>
    /// <param name="background">Image</param>
    /// <param name="bounds">Rect to draw image</param>
    private void DrawPageBackgroundImage(ImageItem background, RenderOptions2 borderValue, RectangleF bounds)
    {
        // Draws one background image into bounds. When neither axis repeats, the image is drawn
        // straight onto the canvas at its source position plus offset. Otherwise one tile is
        // rendered to a 96 dpi PNG, faded by the current opacity, and used as the brush for a
        // filled rectangle. On each axis, NoRepeat narrows that rectangle to a single image.
        var width = bounds.Width;
        var height = bounds.Height;
        var x = bounds.X;
        var y = bounds.Y;
        var sourceRect = background.GetSourceRect();

        var imageViewX = sourceRect.X;
        var imageViewY = sourceRect.Y;
        var imageWidth = sourceRect.Width;
        var imageHeight = sourceRect.Height;

        var xOffset = background.GetPosition().X;
        var yOffset = background.GetPosition().Y;

        var clippingWidth = background.GetRepeatX();
        var clippingHeight = background.GetRepeatY();

        var wratio = background.GetSize().Width;
        var hratio = background.GetSize().Height;

        // определяем будем повторять ли картинку по горизонтали и вертикали
        if (clippingWidth == SizingMode.NoRepeat)
        {
            if (clippingHeight == SizingMode.NoRepeat)
            {
                // Draw image with specified size
                _xpsPainter.BeginPath();
                _xpsPainter.GetBrushState().ApplyTransform(new Matrix(1f, 0f, 0f, 1f, imageViewX + xOffset, imageViewY + yOffset));
                background.Draw(this, _xpsPainter, wratio, hratio, borderValue);
                _xpsPainter.ClosePath();
                return;
            }
        }

        float newWidth, newHeight;
        // Per-axis tile size: NoRepeat, Repeat and Round keep the image size. NoRepeat also
        // shrinks the filled area to one image at its offset position.
        if (clippingWidth == SizingMode.NoRepeat)
        {
            newWidth = wratio;
            x = imageViewX + xOffset;
            width = wratio;
        }
        else if (clippingWidth == SizingMode.Repeat || clippingWidth == SizingMode.Round)
        {
            newWidth = wratio;
        }
        else
        {
            // Any other mode fits as many whole images as the extent allows and widens the tile so
            // the leftover space is spread between them, dropping the offset. Example: extent 100,
            // image 30: three fit and the tile is (100 - 30) / 2 = 35, so copies start at 0, 35
            // and 70. With fewer than two copies the tile keeps the image size.
            var repeatCount = (int)Math.Floor((double)(imageWidth / wratio));
            if (repeatCount >= 2)
            {
                newWidth = (imageWidth - wratio) / (repeatCount - 1);
                xOffset = 0f;
            }
            else
            {
                newWidth = wratio;
            }
        }

        if (clippingHeight == SizingMode.NoRepeat)
        {
            newHeight = hratio;
            y = imageViewY + yOffset;
            height = hratio;
        }
        else if (clippingHeight == SizingMode.Repeat || clippingHeight == SizingMode.Round)
        {
            newHeight = hratio;
        }
        else
        {
            // The same spacing rule applied vertically.
            var repeatCount = (int)Math.Floor((double)(imageHeight / hratio));
            if (repeatCount >= 2)
            {
                newHeight = (imageHeight - hratio) / (repeatCount - 1);
                yOffset = 0f;
            }
            else
            {
                newHeight = hratio;
            }
        }

        // Draw image tile using canvas
        byte[] data;
        // The tile bitmap is newWidth by newHeight pixels, but drawing is clipped to one image's
        // pixel size at its top-left, so any extra area in a widened tile stays transparent.
        using (var bitmap = new Bitmap(Quantity.FromFloat(newWidth).ToPixels(), Quantity.FromFloat(newHeight).ToPixels()))
        {
            bitmap.SetResolution(96f, 96f);
            using (var buffer = Graphics.FromImage(bitmap))
            {
                buffer.PageUnit = GraphicsUnit.Pixel;

                var w = Quantity.FromFloat(wratio).ToPixels();
                var h = Quantity.FromFloat(hratio).ToPixels();
                using var clipRegion = new Region(new RectangleF(0f, 0f, w, h));
                buffer.Clip = clipRegion;

                background.Draw(this, buffer, w, h, borderValue);
            }

            using (var ms = new MemoryStream())
            {
                bitmap.Save(ms, ImageFormat.Png);
                data = ms.ToArray();
            }
        }

        _xpsPainter.BeginPath();
        // Opacity is applied to the encoded tile bytes before they become an image.
        var opacity = CurrentScale();
        if (opacity != 1f)
        {
            data = ImageDecoder.ApplyOpacity(data, opacity);
        }

        var image = GetFactory().CreateImage(data);
        // The brush image is placed at the source position plus the offset; the offset is zero on
        // any axis where spacing was applied.
        image.GetTransform().Translate(imageViewX + xOffset, imageViewY + yOffset);
        image.GetTransform().Scale(0.75f, 0.75f);

        _xpsPainter.GetBrushState().SetStartCap(BrushFactory.Create(GetFactory(), image));
        _xpsPainter.AddRectangle(new RectangleF(x, y, width, height));
        _xpsPainter.SetFillMode(FillMode.Alternate);
        _xpsPainter.ClosePath();
    }

    /// <summary>
    /// Bounds counterpart of DrawPageBackgroundImage. An image that repeats on neither axis covers
    /// only its own rectangle at source position plus offset; any other image counts as covering
    /// all of bounds.
    /// </summary>
    private IEnumerable<RectangleF> GetVisibleTags(ImageItem background, RectangleF bounds)
    {
        var width = bounds.Width;
        var height = bounds.Height;
        var x = bounds.X;
        var y = bounds.Y;
        var sourceRect = background.GetSourceRect();

        var imageViewX = sourceRect.X;
        var imageViewY = sourceRect.Y;

        var imagePosition = background.GetPosition();

        var xOffset = imagePosition.X;
        var yOffset = imagePosition.Y;

        var clippingWidth = background.GetRepeatX();
        var clippingHeight = background.GetRepeatY();

        var size = background.GetSize();

        if (clippingWidth == SizingMode.NoRepeat)
        {
            if (clippingHeight == SizingMode.NoRepeat)
            {
                return new[] { new RectangleF(imageViewX + xOffset, imageViewY + yOffset, size.Width, size.Height) };
            }
        }

        return new[] { new RectangleF(x, y, width, height) };
    }

    /// <summary>
    /// Paints table layers bottom-up: column groups and their columns first, then row groups, rows
    /// and cells, so later layers overlay earlier ones. A cell is skipped only in the separated
    /// border model, when it hides empty cells and IsLocked returns true.
    /// </summary>
    private void DrawTableBackgrounds(IDataPackage table, bool mirrored)
    {
        foreach (var group in table.GetColumnGroups())
        {
            DrawImages(group);
            DrawBackground(group.GetBackgroundBox(), true);
            foreach (var column in group.GetChildren())
            {
                DrawImages(column);
                DrawBackground(column.GetBackgroundBox(), true);
            }
        }

        foreach (var rowGroup in table.GetChildren())
        {
            DrawImages(rowGroup);
            DrawBackground(rowGroup.GetBackgroundBox(), true);
            foreach (var row in rowGroup.GetChildren())
            {
                DrawImages(row);
                DrawBackground(row.GetBackgroundBox(), true);
                foreach (IWindowState cell in row.GetChildren())
                {
                    if (table.GetStyle().GetBorderCollapse() == BorderCollapse.Collapse
                        || cell.GetStyle().GetEmptyCells() == EmptyCells.Show
                        || !cell.IsLocked())
                    {
                        DrawImages(cell);
                        DrawBackground(cell.GetBackgroundBox(), true);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Uses the same walk and cell filter as DrawTableBackgrounds and returns the clipped
    /// background rectangles. Each row child is cast to IWindowState, as in the drawing loop.
    /// </summary>
    private IEnumerable<RectangleF> GetTableBackgroundBounds(IDataPackage table)
    {
        return table.GetColumnGroups()
            .SelectMany(group => GetBackgroundBounds(group.GetBackgroundBox(), true)
                .Concat(group.GetChildren().SelectMany(column => GetBackgroundBounds(column.GetBackgroundBox(), true))))
            .Concat(table.GetChildren()
                .SelectMany(rowGroup => GetBackgroundBounds(rowGroup.GetBackgroundBox(), true)
                    .Concat(rowGroup.GetChildren().SelectMany(row => GetBackgroundBounds(row.GetBackgroundBox(), true)
                        .Concat(row.GetChildren()
                            .Select(child => (IWindowState)child)
                            .Where(cell => table.GetStyle().GetBorderCollapse() == BorderCollapse.Collapse
                                || cell.GetStyle().GetEmptyCells() == EmptyCells.Show
                                || !cell.IsLocked())
                            .SelectMany(cell => GetBackgroundBounds(cell.GetBackgroundBox(), true)))))));
    }

    /// <summary>
    /// Recursive entry point for painting a node. Slice references redirect to DrawSlice, nodes
    /// that ShouldRender rejects are skipped together with their subtrees, and every other node
    /// paints images, background and borders before its content.
    /// </summary>
    private void DrawNode(IToggleSink node, bool mirrored, RenderOptions options)
    {
        if (node is SliceTree.SliceReference reference)
        {
            DrawSlice(reference.GetTarget(), mirrored, options);
            return;
        }

        if (!ShouldRender(node))
        {
            return;
        }

        DrawImages(node);
        DrawBackground(node.GetBackgroundBox(), true);
        DrawBorders(node, mirrored);
        // Group and IOpacityOffset nodes recurse into their children, sending text children
        // straight to DrawTextNode.
        if (node is GroupNode || node is IOpacityOffset)
        {
            foreach (var child in node.GetChildren())
            {
                if (child is TextNode text)
                {
                    DrawTextNode(text, mirrored, options);
                }
                else
                {
                    DrawNode(child, mirrored, options);
                }
            }
        }
        else
        {
            // Replaced nodes get their layout ensured by LayoutGuard before drawing. Any node that
            // reaches the last line must be a TextNode, since the cast throws otherwise.
            if (node is IDirtyState replaced)
            {
                LayoutGuard.EnsureLayout(node);
                DrawReplaced(replaced, mirrored, options);
                return;
            }

            DrawTextNode((TextNode)node, mirrored, options);
        }
    }

    /// <summary>
    /// Collects a node's content rectangles without painting. A RenderContext carries the options
    /// and this renderer into the lambdas. A text child contributes one rectangle: its box position
    /// and width, with the height from GetTextHeight. Other children recurse.
    /// </summary>
    private IEnumerable<RectangleF> GetNodeBounds(IToggleSink node, RenderOptions options)
    {
        var context = new RenderContext();
        context.Options = options;
        context.Renderer = this;
        if (node is SliceTree.SliceReference reference)
        {
            return GetSliceRectangles(reference.GetTarget(), context.Options);
        }

        if (node is GroupNode || node is IOpacityOffset || node is IDisposableSession)
        {
            Func<TextNode, float> widthSelector = context.GetTextHeight;
            return node.GetChildren().SelectMany(child => child is TextNode text
                ? new[] { new RectangleF((float)child.GetLeft(), (float)child.GetTop(), (float)child.GetWidth(), widthSelector(text)) }
                : context.Renderer.GetNodeBounds(child, context.Options));
        }

        if (node is IDirtyState replaced)
        {
            LayoutGuard.EnsureLayout(node);
            return GetReplacedBounds(replaced, context.Options);
        }

        return new RectangleF[0];
    }

    /// <summary>
    /// Strokes one horizontal line across the full width of the text node, offset below its top, in
    /// its own path. The brush uses the given colour faded by the current opacity, and thickness
    /// goes to SetMiterLimit, as ApplyTextStyle does with a stroke's width.
    /// </summary>
    private void DrawTextLine(TextNode text, float offset, float thickness, bool mirrored, Color color)
    {
        _xpsPainter.BeginPath();
        _xpsPainter.GetBrushState().SetEndCap(BrushFactory.Create(GetFactory(), GetFactory().CreateBrush(ToNativeColor(color))));
        _xpsPainter.GetBrushState().SetMiterLimit(thickness);
        _xpsPainter.GetBrushState().SetDashOffset(10f);
        float x = (float)text.GetLeft();
        float y = (float)text.GetTop() + offset;
        _xpsPainter.MoveTo(new PointF(x, y));
        x += (float)text.GetWidth();
        _xpsPainter.LineTo(new PointF(x, y));
        _xpsPainter.CloseFigure();
        _xpsPainter.ClosePath();
    }

    /// <summary>
    /// Paints a node's images, background and borders. Tables also paint their internal
    /// backgrounds, then either separate borders for the table and each cell, or the shared
    /// collapsed border grid.
    /// </summary>
    private void DrawBoxDecorations(IToggleSink node, bool mirrored)
    {
        DrawImages(node);
        DrawBackground(node.GetBackgroundBox(), true);
        if (node is IDataPackage table)
        {
            DrawTableBackgrounds(table, mirrored);
            if (node.GetStyle().GetBorderCollapse() == BorderCollapse.Separate)
            {
                DrawBorders(node, mirrored);
                foreach (var group in node.GetChildren())
                {
                    foreach (var row in group.GetChildren())
                    {
                        foreach (IWindowState cell in row.GetChildren())
                        {
                            // In the separated model, a cell's border is skipped when the cell
                            // hides empty cells and IsLocked returns true.
                            if (cell.GetStyle().GetEmptyCells() == EmptyCells.Show || !cell.IsLocked())
                            {
                                DrawBorders(cell, mirrored);
                            }
                        }
                    }
                }
            }
            else
            {
                // DrawBorders is not called for the table or its cells here; every line comes from
                // the collapsed segment grid.
                DrawCollapsedBorders(table, mirrored);
                return;
            }
        }
        else
        {
            DrawBorders(node, mirrored);
        }
    }

    /// <summary>
    /// Bounds counterpart of DrawBoxDecorations, with the same table branches and cell filter.
    /// </summary>
    private IEnumerable<RectangleF> GetDecorationBounds(IToggleSink node)
    {
        IEnumerable<RectangleF> bounds = GetBackgroundBounds(node.GetBackgroundBox(), true);
        if (node is IDataPackage table)
        {
            bounds = bounds.Concat(GetTableBackgroundBounds(table));
            if (node.GetStyle().GetBorderCollapse() == BorderCollapse.Separate)
            {
                bounds = bounds
                    .Concat(GetBorderRectangles(node))
                    .Concat(node.GetChildren()
                        .SelectMany(group => group.GetChildren())
                        .SelectMany(row => row.GetChildren())
                        .Select(child => (IWindowState)child)
                        .Where(cell => cell.GetStyle().GetEmptyCells() == EmptyCells.Show || !cell.IsLocked())
                        .SelectMany(cell => GetBorderRectangles(cell)));
            }
            else
            {
                bounds = bounds.Concat(GetCollapsedBorderBounds(table));
            }
        }
        else
        {
            bounds = bounds.Concat(GetBorderRectangles(node));
        }

        return bounds;
    }

    /// <summary>
    /// Turns the table's border grid into drawable line segments for the rows in this fragment.
    /// columnEdges holds row tops and rowEdges holds column positions, each extended by one closing
    /// edge from the last row height or column width. horizontalCells produce Left-side segments,
    /// which are vertical lines at a column position. verticalCells produce Top-side segments,
    /// which are horizontal lines at a row top.
    /// </summary>
    private List<BorderSegment> GetCollapsedBorderSegments(IDataPackage table, IEnumerable<float> rowHeights, IEnumerable<float> columnWidths)
    {
        var columnEdges = table.GetChildren().SelectMany(group => group.GetChildren().Select(row => row.GetTop())).ToList();
        var rowEdges = new List<float>(table.GetColumnPositions());
        int rowCount = Sequences.Count(rowHeights);
        int columnCount = Sequences.Count(columnWidths);
        rowEdges.Add(rowEdges.Last() + columnWidths.Last());
        columnEdges.Add(columnEdges.Last() + (Quantity)rowHeights.Last());

        var grid = table.GetBorderGrid();
        GridCell[][] horizontalCells = grid.Item1;
        GridCell[][] verticalCells = grid.Item2;

        // The row counts of a leading first row group and an active last row group are recorded so
        // MapIndex can send those rows to their own part of the grid.
        int firstStart = ((IToggleState)table.GetChildren()[0]).IsLeading()
            ? table.GetChildren()[0].GetChildren().Count
            : 0;
        int trailingRows = ((IToggleState)table.GetChildren()[table.GetChildren().Count - 1]).IsActive()
            ? table.GetChildren()[table.GetChildren().Count - 1].GetChildren().Count
            : 0;
        int headerRows = table.GetHeaderRowCount();
        int leadingOffset = table.GetRowOffset();
        // innerOffset shifts body rows past the header rows not already counted as leading rows.
        // It is computed before firstStart can become -1.
        int innerOffset = headerRows != 0 ? headerRows - firstStart : 0;
        // A firstStart of -1 means there are no leading rows, so MapIndex's first test never
        // passes for non-negative indices.
        if (firstStart == 0)
        {
            firstStart = -1;
        }

        // Without trailing rows, trailingStart lies past every index, so MapIndex's second test
        // never passes. trailingOffset aligns the last local rows with the last grid rows.
        int trailingStart = trailingRows != 0 ? rowCount - trailingRows : rowCount + 1;
        int trailingOffset = horizontalCells.GetLength(0) - rowCount;
        var segments = new List<BorderSegment>();

        // Maps a local row index to a grid row. With inclusive set, both boundaries move up by
        // one; this is used for verticalCells, whose rows are row edges and run up to rowCount.
        // Example: no leading group, two header rows, row offset 0, five rows, no trailing group:
        // MapIndex(3, false) = 3 + 0 + 2 = 5.
        int MapIndex(int index, bool inclusive)
        {
            if (index < firstStart + (inclusive ? 1 : 0))
            {
                return index + leadingOffset;
            }

            if (index >= trailingStart + (inclusive ? 1 : 0))
            {
                return index + trailingOffset;
            }

            return index + leadingOffset + innerOffset;
        }

        // Returns half the widest border among the given grid positions, ignoring positions
        // outside the grid. The horizontal grid allows one extra column index and the vertical
        // grid one extra row index. It returns 0 when no position is in range, so the line is not
        // extended.
        float GetMaxWidth(GridCell[][] cells, Tuple<int, int>[] positions, bool horizontal)
        {
            float max = 0f;
            foreach (var position in positions)
            {
                int row = position.Item1;
                int column = position.Item2;
                if (horizontal
                    ? 0 <= row && row < rowCount && 0 <= column && column <= columnCount
                    : 0 <= row && row <= rowCount && 0 <= column && column < columnCount)
                {
                    int index = MapIndex(row, !horizontal);
                    max = Math.Max(max, cells[index][column].Item2.Item2);
                }
            }

            return max / 2f;
        }

        // Builds a vertical line at the column's position spanning one row, extended at each end
        // by half the widest crossing border. Example: column at 50, width 2, row tops 10 and 30,
        // crossing widths 4 above and 6 below: top 8, bottom 33, rectangle (49, 8, 0, 25).
        void AddHorizontalSegment(int column, int row)
        {
            var cell = horizontalCells[MapIndex(row, false)][column];
            var key = cell.Item1;
            var style = cell.Item2.Item1;
            var width = cell.Item2.Item2;
            var color = cell.Item2.Item3;
            // A border with zero width or a fully transparent colour produces no segment.
            if (width == 0f || color.A == 0)
            {
                return;
            }

            float x = rowEdges[column];
            Quantity top = columnEdges[row] - (Quantity)GetMaxWidth(verticalCells, new[] { Tuple.Create(row, column - 1), Tuple.Create(row, column) }, false);
            Quantity bottom = columnEdges[row + 1] + (Quantity)GetMaxWidth(verticalCells, new[] { Tuple.Create(row + 1, column - 1), Tuple.Create(row + 1, column) }, false);
            segments.Add(Tuple.Create(key, style, width, color, BorderSide.Left, new RectangleF(x - width / 2f, (float)top, 0f, (float)(bottom - top))));
        }

        // Mirror of AddHorizontalSegment: a horizontal line at a row top spanning one column,
        // extended left and right by half the widest crossing border, with its y moved up by half
        // its own width.
        void AddVerticalSegment(int column, int row)
        {
            var cell = verticalCells[MapIndex(row, true)][column];
            var key = cell.Item1;
            var style = cell.Item2.Item1;
            var width = cell.Item2.Item2;
            var color = cell.Item2.Item3;
            if (width == 0f || color.A == 0)
            {
                return;
            }

            Quantity y = columnEdges[row];
            float left = rowEdges[column] - GetMaxWidth(horizontalCells, new[] { Tuple.Create(row - 1, column), Tuple.Create(row, column) }, true);
            float right = rowEdges[column + 1] + GetMaxWidth(horizontalCells, new[] { Tuple.Create(row - 1, column + 1), Tuple.Create(row, column + 1) }, true);
            segments.Add(Tuple.Create(key, style, width, color, BorderSide.Top, new RectangleF(left, (float)y - width / 2f, right - left, 0f)));
        }

        // The top edge row is skipped when the table is split at this fragment's first row, on a
        // side other than None or After.
        if (table.GetSplit() == null
            || table.GetSplit().Item2 == BreakSide.None
            || table.GetSplit().Item2 == BreakSide.After
            || table.GetSplit().Item1 != MapIndex(0, true))
        {
            foreach (int column in Sequences.Range(columnCount))
            {
                AddVerticalSegment(column, 0);
            }
        }

        // For each row, the leftmost vertical line is added, then one after each column. The line
        // below each cell is skipped when a split on a side other than None or Before maps to this
        // row.
        foreach (int row in Sequences.Range(rowCount))
        {
            AddHorizontalSegment(0, row);
            foreach (int column in Sequences.Range(columnCount))
            {
                AddHorizontalSegment(column + 1, row);
                if (table.GetSplit() == null
                    || table.GetSplit().Item2 == BreakSide.None
                    || table.GetSplit().Item2 == BreakSide.Before
                    || table.GetSplit().Item1 != MapIndex(row, true))
                {
                    AddVerticalSegment(column, row + 1);
                }
            }
        }

        // Segments are ordered by the first element of their key. List.Sort is not stable, so
        // segments with equal keys have no fixed order.
        segments.Sort((first, second) => first.Item1.Item1.CompareTo(second.Item1.Item1));
        return segments;
    }

    /// <summary>
    /// Draws each collapsed segment as one side of a zero-thickness box, with only that side's
    /// width set. Example: a Left segment at x 49 with width 2 puts the solid line at 49 + 1 = 50
    /// and strokes 49..51, centred on the column position.
    /// </summary>
    private void DrawCollapsedBorders(IDataPackage table, bool mirrored)
    {
        var rowHeights = table.GetChildren().SelectMany(group => group.GetChildren().Select(row => (float)row.GetHeight()));
        float[] columnWidths = table.GetColumnWidths();
        // A table with no rows or no column widths draws nothing; the segment builder reads the
        // last entry of each.
        if (!rowHeights.Any() || !Arrays.HasItems(columnWidths))
        {
            return;
        }

        foreach (var segment in GetCollapsedBorderSegments(table, rowHeights, columnWidths))
        {
            var style = segment.Item2;
            var width = segment.Item3;
            var color = segment.Item4;
            var side = segment.Item5;
            var rect = segment.Item6;
            Thickness widths = side == BorderSide.Top
                ? new Thickness((Quantity)width, (Quantity)0, (Quantity)0, (Quantity)0)
                : new Thickness((Quantity)0, (Quantity)0, (Quantity)0, (Quantity)width);
            _xpsPainter.BeginPath();
            ClipBorderSide(mirrored, style, width, side, new EdgeBox(rect), widths);
            DrawSideLines(new EdgeBox(rect), widths, style, GetBorderColors(style, color, side), side, null);
            _xpsPainter.ClosePath();
        }
    }

    /// <summary>
    /// Uses the same segments as DrawCollapsedBorders and reports each one with GetSideRectangle at
    /// offset 0.5 against its zero-thickness box.
    /// </summary>
    private IEnumerable<RectangleF> GetCollapsedBorderBounds(IDataPackage table)
    {
        var rowHeights = table.GetChildren().SelectMany(group => group.GetChildren().Select(row => (float)row.GetHeight()));
        float[] columnWidths = table.GetColumnWidths();
        if (!rowHeights.Any() || !Arrays.HasItems(columnWidths))
        {
            return new RectangleF[0];
        }

        return GetCollapsedBorderSegments(table, rowHeights, columnWidths).Select(segment =>
        {
            var width = segment.Item3;
            var side = segment.Item5;
            Thickness widths = side == BorderSide.Top
                ? new Thickness((Quantity)width, (Quantity)0, (Quantity)0, (Quantity)0)
                : new Thickness((Quantity)0, (Quantity)0, (Quantity)0, (Quantity)width);
            return GetSideRectangle(side, new EdgeBox(segment.Item6), widths, 0.5f);
        });
    }

    /// <summary>
    /// Draws a transformed slice. The host and page backgrounds are drawn unclipped, then the page
    /// borders, then the slice content inside a clipped, translated and possibly scaled path. The
    /// slice itself is drawn last, after that path closes.
    /// </summary>
    public void DrawTransformed(IPageContent page, SliceTree.TransformedSlice slice, bool mirrored, RenderOptions options)
    {
        DrawBackground(slice.GetHost().GetBackgroundBox(), false);
        DrawBackground(page.GetParent(), false);
        DrawBorders(page, mirrored);
        _xpsPainter.BeginPath();
        if (slice.GetOffsetX() != 0f || slice.GetOffsetY() != 0f)
        {
            _xpsPainter.GetBrushState().ApplyTransform(new Matrix(1f, 0f, 0f, 1f, slice.GetOffsetX(), slice.GetOffsetY()));
        }

        // Only scales strictly between 0 and 1 are applied; 0, negative values and values of 1 or
        // more leave the size unchanged.
        if (slice.GetScale() > 0f && slice.GetScale() < 1f)
        {
            _xpsPainter.GetBrushState().ApplyTransform(new Matrix(slice.GetScale(), 0f, 0f, slice.GetScale(), 0f, 0f));
        }

        // The clip is the page column: it starts at the page's x, spans the box width plus the
        // right margin, and covers the full page height.
        var clip = new RectangleF(
            (float)page.GetPageX(),
            0f,
            (float)(page.GetBoxWidth() + page.GetPageMarginRight()),
            (float)page.GetPageHeight());
        // When a non-identity, invertible transform is active, the clip is mapped through its
        // inverse, which expresses the page rectangle in the coordinates the transform maps from.
        if (_xpsPainter.GetBrushState().GetTransform() != null
            && !_xpsPainter.GetBrushState().GetTransform().IsIdentity
            && _xpsPainter.GetBrushState().GetTransform().IsInvertible)
        {
            var inverse = _xpsPainter.GetBrushState().GetTransform().Clone();
            inverse.Invert();
            clip = GetFactory().CreateMatrix(inverse).ApplyTransform(clip);
        }

        _xpsPainter.AddRectangle(NormalizeRectangle(clip));
        _xpsPainter.FillWithMode(FillMode.Alternate);
        DrawSlice(slice.GetContent(), mirrored, options);
        _xpsPainter.ClosePath();
        DrawSlice(slice, mirrored, options);
    }

    /// <summary>
    /// Draws outlines outside the border box, then recurses into the children of ITreeBuilder
    /// nodes, skipping slice references. It ends by running UpdateAncestors for this node.
    /// </summary>
    private void DrawOutlines(IToggleSink node, bool mirrored)
    {
        if (_initedTags.Contains(node.GetStyle().GetTag()))
        {
            return;
        }

        Quantity width = node.GetStyle().GetOutlineWidth();
        Color color = node.GetStyle().GetOutlineColor();
        BorderStyle style = node.GetStyle().GetOutlineStyle();
        var box = node.GetBorderBox();
        // The box grows by the outline width on every side, so the outline band lies outside the
        // border.
        box.SetLeft(box.GetLeft() - width);
        box.SetTop(box.GetTop() - width);
        box.SetRight(box.GetRight() + width);
        box.SetBottom(box.GetBottom() + width);
        if (node.GetStyle().GetVisibility() == Visibility.Visible)
        {
            if (width != Quantity.Zero && color.A != 0)
            {
                foreach (var side in Constants.Entries)
                {
                    _xpsPainter.BeginPath();
                    // Null widths make ClipBorderSide use width for all four sides. Every side of
                    // the outline uses the same width, style and colour.
                    ClipBorderSide(mirrored, style, (float)width, side, box, null);
                    DrawSideLines(box, new Thickness(width), style, GetBorderColors(style, color, side), side, node.GetBorderGap());
                    _xpsPainter.ClosePath();
                }
            }
        }

        if (node is ITreeBuilder)
        {
            foreach (var child in node.GetChildren())
            {
                if (!(child is SliceTree.SliceReference))
                {
                    DrawOutlines(child, mirrored);
                }
            }
        }

        UpdateAncestors(node);
    }

    /// <summary>
    /// Bounds counterpart of DrawOutlines. Each side band is centred on the grown box edge (offset
    /// 0.5), and no node state flags are changed.
    /// </summary>
    private IEnumerable<RectangleF> GetOutlineBounds(IToggleSink node)
    {
        if (_initedTags.Contains(node.GetStyle().GetTag()))
        {
            return new RectangleF[0];
        }

        Quantity width = node.GetStyle().GetOutlineWidth();
        Color color = node.GetStyle().GetOutlineColor();
        var box = node.GetBorderBox();
        box.SetLeft(box.GetLeft() - width);
        box.SetTop(box.GetTop() - width);
        box.SetRight(box.GetRight() + width);
        box.SetBottom(box.GetBottom() + width);
        IEnumerable<RectangleF> bounds = new RectangleF[0];
        if (node.GetStyle().GetVisibility() == Visibility.Visible)
        {
            if (width != Quantity.Zero && color.A != 0)
            {
                bounds = Constants.Entries.Select(side => GetSideRectangle(side, box, new Thickness(width), 0.5f));
            }
        }

        return bounds.Concat(node.GetChildren()
            .Where(child => !(child is SliceTree.SliceReference))
            .SelectMany(child => GetOutlineBounds(child)));
    }

    /// <summary>
    /// Paints a replaced element. A RenderBase2 renderer first renders onto the canvas. Then,
    /// inside one path, come an optional clip to the node's clip box, a move to the content origin,
    /// an upward shift by the element's offset when it has one, and the renderer's own Draw.
    /// </summary>
    private void DrawReplaced(IBrushOptions element, bool mirrored, RenderOptions options)
    {
        var node = (IToggleSink)element;
        if (node.GetStyle().GetVisibility() != Visibility.Visible
            || node.GetWidth() == Quantity.Zero
            || node.GetHeight() == Quantity.Zero)
        {
            return;
        }

        if (element.GetRenderer() is RenderBase2 renderer)
        {
            renderer.Render(GetFactory(), node, _xpsPainter);
        }

        _xpsPainter.BeginPath();
        // The clip is committed only when the renderer clips to bounds and DrawPath added a shape.
        if (element.GetRenderer().ClipsToBounds() && DrawPath(node.GetClipBox()))
        {
            _xpsPainter.FillWithMode(FillMode.Alternate);
        }

        _xpsPainter.GetBrushState().ApplyTransform(new Matrix(1f, 0f, 0f, 1f, (float)node.GetContentX(), (float)node.GetContentY()));
        if (element.GetOffset().HasValue)
        {
            _xpsPainter.GetBrushState().ApplyTransform(new Matrix(1f, 0f, 0f, 1f, 0f, -element.GetOffset().Value));
        }

        element.GetRenderer().Draw(
            this,
            _xpsPainter,
            (float)node.GetWidth(),
            element.GetOpacity().HasValue ? element.GetOpacity().Value : (float)node.GetHeight(),
            node.GetStyle().GetImageRendering(),
            mirrored,
            options);
        _xpsPainter.ClosePath();
    }

    /// <summary>
    /// Lazily intersects each rectangle with clip and drops the empty results.
    /// </summary>
    internal IEnumerable<RectangleF> ClipRectangles(IEnumerable<RectangleF> rectangles, RectangleF clip)
    {
        return rectangles
            .Select(rect => RectangleF.Intersect(rect, clip))
            .Where(rect => !rect.IsEmpty);
    }

    /// <summary>
    /// Bounds counterpart of DrawReplaced: the full node box for RenderBase2 renderers plus the
    /// content box, clipped to the clip box when that box is non-empty or rounded.
    /// </summary>
    private IEnumerable<RectangleF> GetReplacedBounds(IBrushOptions element, RenderOptions options)
    {
        var node = (IToggleSink)element;
        if (node.GetStyle().GetVisibility() != Visibility.Visible
            || node.GetWidth() == Quantity.Zero
            || node.GetHeight() == Quantity.Zero)
        {
            return new RectangleF[0];
        }

        IEnumerable<RectangleF> bounds = new RectangleF[0];
        if (element.GetRenderer() is RenderBase2)
        {
            bounds = new[] { new RectangleF((float)node.GetLeft(), (float)node.GetTop(), (float)node.GetFullWidth(), (float)node.GetFullHeight()) };
        }

        bounds = bounds.Concat(new[] { new RectangleF((float)node.GetContentX(), (float)node.GetContentY(), (float)node.GetWidth(), (float)node.GetHeight()) });
        var clipBox = node.GetClipBox();
        if (clipBox.HasRoundedCorners() || !clipBox.IsEmpty())
        {
            bounds = ClipRectangles(bounds, new RectangleF((float)clipBox.GetX(), (float)clipBox.GetY(), (float)clipBox.GetWidth(), (float)clipBox.GetHeight()));
        }

        return bounds;
    }

    /// <summary>
    /// Decides whether a node is drawn and opens its tag on the first visit. The tag is set on the
    /// brush state even when returning early. Nodes already marked Opened return true at once.
    /// Otherwise the parent chain is checked first, recursively, so ancestor tags open before
    /// descendant ones.
    /// </summary>
    public bool ShouldRender(IToggleSink node)
    {
        StrokeStyle.StrokeStyleExtensions.SetTag(_xpsPainter.GetBrushState(), node.GetStyle().GetTag());
        if (_initedTags.Contains(node.GetStyle().GetTag()))
        {
            return false;
        }

        if (node.GetState().Has(NodeState.Flags.Opened))
        {
            return true;
        }

        bool visible;
        if (node.GetParentNode() == null || ShouldRender(node.GetParentNode()))
        {
            visible = true;
            // Untagged nodes, nodes without a tag, ArtifactNode instances and tags whose
            // upper-cased name contains the StringTable entry open no tag; they are visible
            // whenever their parent is.
            if (!node.GetState().Has(NodeState.Flags.Untagged)
                && node.GetStyle().GetTag() != null
                && !node.GetStyle().GetTag().TagName.ToUpper().Contains(StringTable.GetString(390534905))
                && !(node is ArtifactNode))
            {
                SetFont(node.GetStyle().GetTextStyle());
                StrokeStyle.StrokeStyleExtensions.SetExtension(_xpsPainter.GetBrushState(), new TextPointsProvider(node));
                // BeginTag's result decides visibility. The font and a TextPointsProvider for the
                // node are set on the brush state first.
                visible = _xpsPainter.BeginTag(
                    node.GetStyle().GetTag(),
                    new RectangleF(node.GetX().ToSingle(), node.GetY().ToSingle(), node.GetBoxWidth().ToSingle(), node.GetBoxHeight().ToSingle()));
                StrokeStyle.StrokeStyleExtensions.SetTag(_xpsPainter.GetBrushState(), node.GetStyle().GetTag());
            }
        }
        else
        {
            visible = false;
        }

        // Marking the node Opened lets later calls skip the tag and parent checks.
        if (visible)
        {
            node.GetState().Set(NodeState.Flags.Opened);
            return true;
        }

        // An invisible node is marked Closed, and remembered by its tag when it has one. Later
        // calls for a tagged node then return early, and UpdateAncestors counts the node as finished.
        if (node.GetStyle().GetTag() != null)
        {
            _initedTags.Add(node.GetStyle().GetTag());
        }
        node.GetState().Set(NodeState.Flags.Closed);
        return false;
    }

    /// <summary>
    /// Closes a finished node, then its ancestors. A node closes only when it is marked Closing and
    /// all of its parts are Closed. Closing a tagged node calls Clip with its tag, under the same
    /// conditions ShouldRender uses to open it. The walk moves on to a parent only if that parent
    /// was already marked Closing, so ancestors close only after their own drawing has finished.
    /// </summary>
    public void UpdateAncestors(IToggleSink node)
    {
        node.GetState().Set(NodeState.Flags.Closing);
        while (node.GetState().Has(NodeState.Flags.Closing))
        {
            if (!node.GetParts().All(part => part.GetState().Has(NodeState.Flags.Closed)))
            {
                break;
            }

            node.GetState().Set(NodeState.Flags.Closed);
            if (!node.GetState().Has(NodeState.Flags.Untagged)
                && node.GetStyle().GetTag() != null
                && !node.GetStyle().GetTag().TagName.ToUpper().Contains(StringTable.GetString(390534905))
                && !(node is ArtifactNode))
            {
                _xpsPainter.Clip(node.GetStyle().GetTag());
            }

            if (node.GetParentNode() == null)
            {
                break;
            }

            node = node.GetParentNode();
        }
    }

    /// <summary>
    /// Adds a closed circle centred on the origin, built from four cubic curves of a quarter turn
    /// each. 0.55228 is the usual control-point factor for approximating a quarter circle with a
    /// cubic Bézier.
    /// </summary>
    public void DrawCircle(float radius)
    {
        float control = radius * 0.55228f;
        _xpsPainter.MoveTo(new PointF(0f, radius));
        _xpsPainter.CurveTo(new PointF(control, radius), new PointF(radius, control), new PointF(radius, 0f));
        _xpsPainter.CurveTo(new PointF(radius, -control), new PointF(control, -radius), new PointF(0f, -radius));
        _xpsPainter.CurveTo(new PointF(-control, -radius), new PointF(-radius, -control), new PointF(-radius, 0f));
        _xpsPainter.CurveTo(new PointF(-radius, control), new PointF(-control, radius), new PointF(0f, radius));
        _xpsPainter.CloseSubpath();
    }

    /// <summary>
    /// Adds an open two-segment tick inside a size by size square, through (0.2, 0.5), (0.4, 0.8)
    /// and (0.8, 0.2) as fractions of size. Nothing here closes or strokes it.
    /// </summary>
    public void DrawCheckmark(float size)
    {
        _xpsPainter.MoveTo(new PointF(size * 0.2f, size * 0.5f));
        _xpsPainter.LineTo(new PointF(size * 0.4f, size * 0.8f));
        _xpsPainter.LineTo(new PointF(size * 0.8f, size * 0.2f));
    }

    /// <summary>
    /// Copies the stroke settings onto the canvas's brush state. The brush is replaced only when
    /// the stroke has one; otherwise the previous brush stays.
    /// </summary>
    public void ApplyTextStyle(StrokeSettings stroke)
    {
        _xpsPainter.GetBrushState().SetMiterLimit(stroke.GetWidth());
        _xpsPainter.GetBrushState().SetLineJoin(stroke.GetLineJoin());
        _xpsPainter.GetBrushState().SetDashOffset(stroke.GetDashOffset());
        _xpsPainter.GetBrushState().SetLineCap(stroke.GetLineCap());
        _xpsPainter.GetBrushState().SetDashStyle(stroke.GetDashStyle());
        _xpsPainter.GetBrushState().SetWidth(stroke.GetThickness());
        StrokeStyle.StrokeStyleExtensions.SetDashCap(_xpsPainter.GetBrushState(), stroke.GetDashCap());
        _xpsPainter.GetBrushState().SetDashPattern(stroke.GetDashPattern());
        if (stroke.GetBrush() != null)
        {
            _xpsPainter.GetBrushState().SetEndCap(BrushFactory.Create(GetFactory(), stroke.GetBrush()));
        }
    }

    /// <summary>
    /// Supplies the anchor point and text of each text run under the node that ShouldRender passes
    /// in.
    /// </summary>
    private sealed class TextPointsProvider : ILabelSource
    {
        private readonly IToggleSink _node;

        public TextPointsProvider(IToggleSink node)
        {
            _node = node;
        }

        public IEnumerable<Tuple<PointF, string>> GetTextPoints()
        {
            var points = new List<Tuple<PointF, string>>();
            GetTextPoints(_node, points);
            return points;
        }

        /// <summary>
        /// Walks the tree depth-first. A TextRun contributes one entry and its sub-nodes are not
        /// visited. The text joins every glyph's characters except those in Cultures.IgnoredChars
        /// and Constants.Separators. The point is the run's left edge at its baseline, and
        /// GetBaseline().Value requires the baseline to have a value.
        /// </summary>
        private static void GetTextPoints(IToggleSink node, List<Tuple<PointF, string>> points)
        {
            if (node is TextRun run)
            {
                var builder = PooledBuilder.Acquire();
                foreach (var glyph in run.GetGlyphs())
                {
                    var text = glyph.GetText();
                    for (int i = 0; i < text.Length; i++)
                    {
                        var excluded = text[i];
                        if (Cultures.IgnoredChars.All(ch => ch != excluded) && Constants.Separators.All(ch => ch != excluded))
                        {
                            builder.Append(excluded);
                        }
                    }
                }

                var value = builder.ToString();
                // The pooled builder is released only after ToString has copied its content.
                PooledBuilder.Release(builder);
                points.Add(Tuple.Create(
                    new PointF((float)run.GetLeft(), (float)(run.GetTop() + (Quantity)run.GetBaseline().Value)),
                    value));
                return;
            }

            foreach (var child in node.GetSubNodes())
            {
                GetTextPoints(child, points);
            }
        }
    }

    private sealed partial class RenderContext
    {
        /// <summary>
        /// Options and renderer carried into the lambdas of GetNodeBounds.
        /// </summary>
        public RenderOptions Options;
        public DiagramRenderer Renderer;
    }
}
