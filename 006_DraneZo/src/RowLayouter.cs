/*
 * Lays out a row group made of segments. Spanning cells are laid out first at the width of their
 * columns. Then every segment gets a baseline and heights, and the line breaker turns the segments
 * into the returned layers. Layout finally copies the first segment's top border and the last
 * segment's bottom border into the style and sets two priorities from them, so the segment array
 * must hold at least one entry.
 */
using System;

internal sealed class RowLayouter
{
    #region Fields
    private Segment3[] segments;
    private LineLayout2 lineLayout;
    private LineBreaker lineBreaker;
    #endregion

    #region Constructors
    internal RowLayouter(LineLayout2 layout, Segment3[] rowSegments, LineBreaker breaker)
    {
        lineLayout = layout;
        segments = rowSegments;
        lineBreaker = breaker;
    }
    #endregion

    #region Fields
    /// <summary>
    /// The third component is int.MaxValue, and rows without a cursor start from this span.
    /// </summary>
    private static IntVector3 defaultSpan = IntVector3.Create(0, 0, 2147483647);
    #endregion

    #region Public/Internal Methods
    public System.Collections.Generic.List<IShapeLayer> Layout(ShapeStyle4 style, int layoutWidth, int breakLimit)
    {
        System.Collections.Generic.List<IShapeLayer> result = new System.Collections.Generic.List<IShapeLayer>();
        LayoutCells(style, layoutWidth, breakLimit, result);
        style.AddStrokeColor(segments[0].GetTopBorder());
        style.AddFillColor(segments[segments.Length - 1].GetBottomBorder());
        // 9 is used when the segment has no cursor. Otherwise the cursor's second property is
        // taken, and either value is then combined with the segment's own top priority.
        int topPriority = 9;
        CursorState2 firstCursor = segments[0].GetCursor();
        if (firstCursor != null)
        {
            topPriority = firstCursor.GetSecondProperty();
        }
        style.SetShadowOffset(PriorityResolver.HigherPriority(topPriority, segments[0].GetTopPriority()));
        // Mirrors the top case, but reads the last segment and the cursor's first property.
        int bottomPriority = 9;
        CursorState2 lastCursor = segments[segments.Length - 1].GetCursor();
        if (lastCursor != null)
        {
            bottomPriority = lastCursor.GetFirstProperty();
        }
        style.SetShadowBlur(PriorityResolver.HigherPriority(bottomPriority, segments[segments.Length - 1].GetBottomPriority()));
        return result;
    }
    #endregion

    #region Methods
    private void LayoutCells(ShapeStyle4 style, int layoutWidth, int breakLimit, System.Collections.Generic.List<IShapeLayer> result)
    {
        // Only spanning nodes are laid out in this loop, and all of this happens before
        // ComputeRowHeights and the line breaker run.
        for (int row = 0 ; row < segments.Length ; row++)
        {
            Segment3 segment = segments[row];
            IValueCell<TrackNode> nodes = new ListIterator<TrackNode>(segment.GetNodes());
            while (nodes.HasValue())
            {
                TrackNode node = nodes.GetValue();
                if (node.IsSpanning())
                {
                    CellGroup group = (CellGroup)node.GetParentGroup();
                    group.Prepare();
                    group.GetLayout().Bind(lineLayout);
                    int spanWidth = 0;
                    // The iterator starts at the group's first column and is read once per spanned
                    // column. Each width is converted through lineLayout before it is added.
                    IValueCell<FlexItem> columns = new ListIterator<FlexItem>(lineLayout.Context().GetColumns(), group.GetColumnStart());
                    for (int column = 0, count = group.GetSource().GetColumnSpan(); column < count; column++)
                    {
                        spanWidth += ((INumericValue2)columns.GetValue().GetWidth()).Offset((LengthValue2)lineLayout);
                    }

                    // The child style keeps the line kind and receives the summed width through
                    // SetOpacity, and the group is laid out with that style.
                    ShapeStyle4 cellStyle = new ShapeStyle4(0, style);
                    cellStyle.SetLineKind(style.GetLineKind());
                    cellStyle.SetOpacity(spanWidth);
                    System.Collections.Generic.List<IShapeLayer> lines = group.GetLayout().Layout(cellStyle, layoutWidth);
                    // The laid-out lines are broadcast under the group's key before they are
                    // stored on the group.
                    ListenerHub.Broadcast(lines, StringTable5.Lookup(-844717399), group.GetSource().GetKey());
                    group.SetLines(lines);
                }
            }
        }
        ComputeRowHeights();
        System.Collections.Generic.List<IShapeLayer> brokenLines = lineBreaker.Layout(style, segments, breakLimit);
        result.AddRange(brokenLines);
    }

    private void ComputeRowHeights()
    {
        // Kept per row so that later rows can subtract the heights of the rows above them.
        IntVector3[] heights = new IntVector3[segments.Length];
        for (int row = 0 ; row < segments.Length ; row++)
        {
            Segment3 segment = segments[row];
            int maxAscent = 0;
            IntVector3 span;
            CursorState2 cursor = segments[row].GetCursor();
            // The span is computed twice, once into heights and once into span. Raising
            // heights[row] later therefore leaves span, the row's minimum height, at its unraised
            // value.
            if (cursor == null)
            {
                heights[row] = defaultSpan;
                span = defaultSpan;
            }
            else
            {
                Measure2 measure = cursor.SourceNode();
                heights[row] = measure.ComputeSpan(lineLayout);
                span = measure.ComputeSpan(lineLayout);
            }

            IValueCell<TrackNode> nodes = new ListIterator<TrackNode>(segment.GetNodes());
            while (nodes.HasValue())
            {
                TrackNode node = nodes.GetValue();
                // Only nodes that have a source, sit at row index 0 and are in the last column
                // affect the row's size.
                if (!node.HasNoSource() && node.GetRowIndex() == 0 && node.IsLastColumn())
                {
                    CellGroup group = (CellGroup)node.GetParentGroup();
                    int contentHeight = 0;
                    Measure2 heightMeasure = group.GetSource().GetHeightMeasure();
                    // A non-auto middle value overrides a non-auto lower value. If both are auto,
                    // the content height starts at 0.
                    if (!heightMeasure.GetLower(lineLayout).IsAuto())
                    {
                        contentHeight = ((INumericValue2)heightMeasure.GetLower(lineLayout).GetNumeric()).Offset((LengthValue2)lineLayout);
                    }

                    if (!heightMeasure.GetMiddle(lineLayout).IsAuto())
                    {
                        contentHeight = ((INumericValue2)heightMeasure.GetMiddle(lineLayout).GetNumeric()).Offset((LengthValue2)lineLayout);
                    }

                    if (node.GetColumnIndex() == 0)
                    {
                        contentHeight = Math.Max(contentHeight, span.GetY());
                    }

                    contentHeight = Math.Max(contentHeight, group.GetMinHeight());
                    int padding = group.GetPadding();
                    int borders = 0;
                    SymbolStyle symbolStyle = group.GetSource().GetSymbolStyle();
                    borders += symbolStyle.EvaluateValue0(false, group.GetLayout());
                    borders += symbolStyle.EvaluateValue1(false, group.GetLayout());
                    // Content, both border values and padding are added together; for example 40 +
                    // 4 + 6 gives 50.
                    int required = contentHeight + borders + padding;
                    // Subtracts the Y heights of the GetColumnIndex() rows just above. With column
                    // index 1 and a previous row Y of 20, the requirement of 50 drops to 30, and
                    // the row is raised only when 30 exceeds its current X.
                    for (int previous = row - 1 ; previous >= row - node.GetColumnIndex() ; previous--)
                    {
                        required -= heights[previous].GetY();
                    }

                    if (required > heights[row].GetX())
                    {
                        heights[row] = heights[row].RaiseToAtLeast(required);
                    }

                    // The ascent includes the top border value and the slot count. The largest
                    // ascent among qualifying nodes becomes the baseline, which stays 0 when no
                    // node qualifies.
                    int ascent = group.GetLayout().GetAscent();
                    ascent += symbolStyle.EvaluateValue0(false, group.GetLayout()) + symbolStyle.CountSlot0(false);
                    if (ascent > maxAscent)
                    {
                        maxAscent = ascent;
                    }
                }
            }

            segment.SetBaseline(maxAscent);
            segment.SetHeight(heights[row]);
            segment.SetMinHeight(span);
        }
    }
    #endregion
}
