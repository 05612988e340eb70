/*
 * Lays out rows of a multi-column grid, tracking a running vertical offset and emitting cells and
 * border visuals as rows complete. AddSegments collects, for each column, the first and last
 * revision of a pending cell and a running extent. FlushRow turns these into a row height, places
 * finished cells through PlaceCell, draws borders for detached columns through DrawCellBorders,
 * and then advances currentOffset. BeginLine and EndLine bracket a line, and EndLine gives each
 * item added through AddItem the line's style and total height. FlushRow reads currentGroup, so
 * AddSegments must run before any flush.
 */
using System;
using System.Collections.Generic;

internal sealed class TextLineLayout4
{
    /// <summary>
    /// Column count from the metrics. It sizes the four per-column arrays, which are indexed by a
    /// revision owner's GetIndex.
    /// </summary>
    private int columnCount;
    /// <summary>
    /// Running vertical offset, which each FlushRow advances by its row's maxHeight.
    /// </summary>
    private int currentOffset;
    private TagGroup currentGroup;
    private RenderOptions6 renderOptions;
    /// <summary>
    /// Priority of the group that opened the current row span, and the base index for rowOffsets.
    /// It is -1 until AddSegments sets it and again after a row end.
    /// </summary>
    private int firstRow;
    /// <summary>
    /// Set only from the first firstRow. After a row end it becomes Int32.MaxValue, which the
    /// startRow &lt; 0 test never replaces, so comparisons with it match only the very first row
    /// laid out.
    /// </summary>
    private int startRow;
    /// <summary>
    /// Extent of each column's pending cell. It needs no reset, since AddSegments overwrites it
    /// whenever that column's firstRevisions entry is null.
    /// </summary>
    private int[] cellExtents;
    /// <summary>
    /// Per-column flags set by MarkAllDirty. They choose the primary offset and pick continuation
    /// code 1 over 0, and are cleared once that column's cell or border is emitted.
    /// </summary>
    private bool[] dirtyFlags;
    private Revision[] firstRevisions;
    private Revision[] lastRevisions;
    private int lineStart;
    private StyleSpec lineStyle;
    private List<ItemLayout> lineItems;
    private LayoutBuilder4 builder;
    /// <summary>
    /// Start offset of each row from firstRow onward. EnsureRows appends entries, and each row end
    /// clears the list.
    /// </summary>
    private List<int> rowOffsets = new List<int>();
    internal TextLineLayout4(LayoutBuilder4 layoutBuilder, RenderOptions6 options)
    {
        builder = layoutBuilder;
        renderOptions = options;
        columnCount = layoutBuilder.GetMetrics().fysd();
        cellExtents = new int[columnCount];
        dirtyFlags = new bool[columnCount];
        firstRevisions = new Revision[columnCount];
        lastRevisions = new Revision[columnCount];
        firstRow = -1;
        startRow = -1;
    }

    internal void BeginLine(LinkTarget target)
    {
        StyleSpec style = target.__n89beabd38111474e9e069940();
        // Only a style with visible content is kept, and the item list is created once and reused.
        // lineStart is recorded either way, so EndLine can measure the line.
        if (style.HasVisibleContent())
        {
            lineStyle = style;
            if (lineItems == null)
            {
                lineItems = new List<ItemLayout>();
            }
        }

        lineStart = currentOffset;
    }

    internal void EndLine(bool rowEnd, bool isRepeated)
    {
        // Flushing first puts the last row's height into currentOffset, so currentOffset -
        // lineStart is the whole line. For example, lineStart 100 and an offset of 160 after the
        // flush give each item 60.
        FlushRow(rowEnd, isRepeated);
        if (lineStyle != null)
        {
            ChartBarPanel context = builder.GetContext();
            var currentHeaderRow = lineItems;
            foreach (ItemLayout item in currentHeaderRow)
            {
                CacheWriter.fhtl(item, lineStyle, context, -item.GetDepth(), lineStart - item.GetOrder2(), context.__nf78588290f0cefe958850afb(), currentOffset - lineStart);
            }

            // Clearing the style means the next line's items are processed only if its BeginLine
            // finds a visible style.
            lineStyle = null;
            lineItems.Clear();
        }
    }

    internal int GetCurrentOffset()
    {
        return this.currentOffset;
    }

    internal void AddSegments(LinkAnnotation2 segments)
    {
        TagGroup group;
        // The first call adopts the segments' current target. Later calls flush the pending row,
        // not as a row end, and switch groups only when the primary target has strictly higher
        // priority; equal or lower priority keeps the existing group.
        if (currentGroup == null)
        {
            currentGroup = segments.GetCurrentTarget();
        }
        else
        {
            group = segments.GetPrimaryTarget();
            if (group.GetPriority() > currentGroup.GetPriority())
            {
                FlushRow(false, false);
                currentGroup = group;
            }
        }

        if (firstRow < 0)
        {
            firstRow = currentGroup.GetPriority();
            if (startRow < 0)
            {
                startRow = firstRow;
            }
        }

        // A column's extent starts at its first revision's primary offset, chosen by the dirty
        // flag. Later revisions add their start, and every revision adds its end. For example,
        // primary 2 and end 10, then start 3 and end 5, give 2 + 10 + 3 + 5 = 20.
        foreach (Revision revision in segments.children)
        {
            int col = revision.Owner.GetIndex();
            if (firstRevisions[col] == null)
            {
                firstRevisions[col] = revision;
                cellExtents[col] = revision.SelectPrimaryOffset(dirtyFlags[col]);
            }
            else
            {
                cellExtents[col] += revision.GetStart();
            }

            cellExtents[col] += revision.GetEnd();
            lastRevisions[col] = revision;
        }
    }

    private void FlushRow(bool rowEnd, bool isRepeated)
    {
        // Offsets for rows not yet recorded, up to the group's priority, start at the current
        // offset.
        EnsureRows(currentGroup.GetPriority(), currentOffset);

        int row;
        int col;
        int maxHeight = 0;
        var allInitial = true;
        var allFlagged = true;
        // The row must be tall enough for every finishing cell. A cell's bottom is its row's start
        // offset plus its extent and the last revision's span and secondary offset. Subtracting
        // currentOffset gives the part inside this row, for example 40 + 30 - 50 = 20. The same
        // pass checks whether all first revisions are initial and all last revisions are flagged.
        for (col = 0; col < columnCount; col++)
        {
            ChannelBase2 column;
            column = currentGroup.GetItem(col);
            if (!column.IsDetached())
            {
                if (column.GetTrackIndex() == 0)
                {
                    if (rowEnd || column.__neef7334bf0c187c427bbb1eb())
                    {
                        if (firstRevisions[col] != null)
                        {
                            int cellExtent = cellExtents[col];
                            cellExtent += lastRevisions[col].GetSpan();
                            cellExtent += lastRevisions[col].SelectSecondaryOffset(rowEnd);
                            int rowStartOffset = GetRowOffset(System.Math.Max(firstRevisions[col].Owner.GetDepth(), firstRow));
                            // When the leading record's count is not 9, the head's value is the
                            // floor, and earlier columns' maxima are still kept.
                            if (currentGroup.GetLeadingRecord() != null
                                && currentGroup.GetLeadingRecord().ResolveTarget().dlxo().crhp(builder.GetContext()).GetCount() != 9)
                            {
                                maxHeight = System.Math.Max(maxHeight, System.Math.Max(currentGroup.GetHead().eecr(), rowStartOffset + cellExtent - currentOffset));
                            }
                            else
                            {
                                maxHeight = System.Math.Max(maxHeight, rowStartOffset + cellExtent - currentOffset);
                            }
                        }
                    }
                }

                if (firstRevisions[col] != null && !firstRevisions[col].IsInitial())
                {
                    allInitial = false;
                }

                if (lastRevisions[col] != null && !lastRevisions[col].IsFlaggedSet())
                {
                    allFlagged = false;
                }
            }
        }

        ItemLayout rowLayout = new ItemLayout();
        ChartBarPanel context = builder.GetContext();
        ProfileComponent leading = currentGroup.GetLeadingRecord();
        if (leading != null)
        {
            CacheWriter.fhtu(rowLayout, leading.__n4f2bc02c655fedff825c84d9());
        }

        // The new row layout serves as the context's draw surface while cells and borders are
        // emitted, and the previous surface is restored after the loop.
        ItemLayout previousSurface = context.drawSurface;
        previousSurface.OnAttached(rowLayout);
        context.drawSurface = rowLayout;
        rowLayout.SetWidth(context.__nf78588290f0cefe958850afb());
        // Here row indexes columns. Detached columns get borders unless compact mode is on, and
        // other columns are placed only when finishing with a pending cell. The start code is 2 if
        // not initial, otherwise 1 when dirty and 0 when not. The end code is 2 if not flagged,
        // otherwise 1 at a row end and 0 elsewhere.
        for (row = 0; row < columnCount; row++)
        {
            ChannelBase2 channel = currentGroup.GetItem(row);
            if (channel.IsDetached() && !builder.IsCompactMode())
            {
                int eis_cont;
                if (allInitial)
                {
                    if (dirtyFlags[row])
                    {
                        eis_cont = 1;
                    }
                    else
                    {
                        eis_cont = 0;
                    }
                }
                else
                {
                    eis_cont = 2;
                }

                int eos_cont;
                if (allFlagged)
                {
                    if (rowEnd)
                    {
                        eos_cont = 1;
                    }
                    else
                    {
                        eos_cont = 0;
                    }
                }
                else
                {
                    eos_cont = 2;
                }

                DrawCellBorders((EmptySource)channel, currentGroup.GetPriority(), row, maxHeight, eis_cont, eos_cont, isRepeated);
                dirtyFlags[row] = false;
            }
            else if (channel.GetTrackIndex() == 0)
            {
                if (rowEnd || channel.__neef7334bf0c187c427bbb1eb())
                {
                    if (firstRevisions[row] != null)
                    {
                        int eis_cont;
                        if (firstRevisions[row].IsInitial())
                        {
                            if (dirtyFlags[row])
                            {
                                eis_cont = 1;
                            }
                            else
                            {
                                eis_cont = 0;
                            }
                        }
                        else
                        {
                            eis_cont = 2;
                        }

                        int eos_cont;
                        if (lastRevisions[row].IsFlaggedSet())
                        {
                            if (rowEnd)
                            {
                                eos_cont = 1;
                            }
                            else
                            {
                                eos_cont = 0;
                            }
                        }
                        else
                        {
                            eos_cont = 2;
                        }

                        PlaceCell(firstRevisions[row].Owner, firstRevisions[row].Major, lastRevisions[row].Minor, maxHeight, eis_cont, eos_cont,
                            isRepeated);
                        // Nulling the first revision closes the cell. Dirty flags are cleared for
                        // as many columns as the owner's coea() returns, starting at this one.
                        firstRevisions[row] = null;
                        for (int r = row; r < row + channel.GetOwner().coea(); r++)
                        {
                            dirtyFlags[r] = false;
                        }
                    }
                }
            }
        }

        rowLayout.SetHeight(maxHeight);
        rowLayout.SetLevel(2);
        context.drawSurface = previousSurface;
        currentOffset += maxHeight;
        // A row end drops the group and the row offsets, so the next AddSegments opens a new span.
        // startRow is parked at Int32.MaxValue so it is never reassigned.
        if (rowEnd)
        {
            currentGroup = null;
            firstRow = -1;
            rowOffsets.Clear();
            startRow = Int32.MaxValue;
        }
    }

    /// <summary>
    /// Returns 0 for an empty range. Otherwise it consumes items until one that can have children
    /// appears, and gives 0 if none appears by to. From there it sums GetOperand of the items up to
    /// to that can have children or are replaced, then adds LineLayout4.GetItemWidth of the next
    /// item.
    /// </summary>
    private static int MeasureRange(GridLayout2 grid, int from, int to)
    {
        if (from > to)
        {
            return 0;
        }

        IQueue<IGraphicsState2> cursor = new ListCursor3<IGraphicsState2>(grid.GetItems(), from);
        bool found;
        for (found = false; cursor.GetPosition() <= to && !found;
             found = ((OperandBase)cursor.Next()).CanHaveChildren())
        {
        }

        int width = 0;
        if (((OperandBase)cursor.Previous()).CanHaveChildren())
        {
            while (cursor.GetPosition() < to)
            {
                OperandBase operand = (OperandBase)cursor.Next();
                if (operand.CanHaveChildren() || operand.IsReplaced())
                {
                    width += operand.GetOperand();
                }
            }

            width += LineLayout4.GetItemWidth((OperandBase)cursor.Next());
        }

        return width;
    }

    private void PlaceCell(GridLayout2 grid, int from, int to, int maxHeight, int eis_cont, int eos_cont, bool repeat_header)
    {
        int cellRow;
        int todo;
        int cSpan;

        int lastRow = currentGroup.GetPriority();
        if (grid.GetDepth() >= firstRow)
        {
            cellRow = grid.GetDepth();
            if (cellRow < lastRow)
            {
                todo = GetRowOffset(cellRow + 1) - GetRowOffset(cellRow);
            }
            else
            {
                todo = maxHeight;
            }
        }
        else
        {
            cellRow = firstRow;
            todo = 0;
        }

        int[] heights = null;
        // Per-row heights from cellRow to lastRow, the last entry being maxHeight, are built only
        // when the host's dlxv() is false and the grid has several items; otherwise heights stays
        // null.
        if (!builder.GetContext().GetHost().dlxv())
        {
            if (grid.HasMultipleItems())
            {
                heights = new int[lastRow - cellRow + 1];
                int rpos = GetRowOffset(cellRow);
                int nextPos;
                for (int r = 0; r < lastRow - cellRow; r++)
                {
                    nextPos = GetRowOffset(cellRow + r + 1);
                    heights[r] = nextPos - rpos;
                    rpos = nextPos;
                }

                heights[lastRow - cellRow] = maxHeight;
            }
        }

        int rowStartPos = GetRowOffset(cellRow);
        bool splitRow;
        // The available height runs from the cell's first row to the bottom of this row, for
        // example 70 + 20 - 30 = 60.
        int areaHeight = maxHeight + currentOffset - rowStartPos;
        TableCell cell = grid.GetNavigator();
        cell.SetVerticalOffset(builder.GetOffsetOf(grid));
        cell.SetHorizontalOffset(rowStartPos);
        cell.SetMinimumExtent(MeasureRange(grid, from, to));
        cell.SetAvailableExtent(areaHeight);
        int colCount = ElementScanner.FindPrecedingBreak(grid.GetItems(), from);
        if (to >= 0)
        {
            SegmentMerger2.MarkBoundaries(grid.GetItems(), from, to, colCount);
        }

        // splitRow is set when the head's eecr() plus the offset span from cellRow to lastRow
        // differs from the grid's full measured width. In compact mode, twice the left padding is
        // added to that width first.
        cSpan = currentGroup.GetHead().eecr();
        if (cellRow < lastRow)
        {
            cSpan += GetRowOffset(lastRow) - GetRowOffset(cellRow);
        }

        if (builder.IsCompactMode())
        {
            splitRow = cSpan != MeasureRange(grid, 0, grid.GetItems().Count - 1) + builder.GetContext().GetLeftPadding() * 2;
        }
        else
        {
            splitRow = cSpan != MeasureRange(grid, 0, grid.GetItems().Count - 1);
        }

        cell.LayoutCell(new RangeEnumerator2<IGraphicsState2>(grid.GetItems(), from, to + 1), renderOptions, heights, cellRow - grid.GetDepth(),
            lastRow - grid.GetDepth(), eis_cont, eos_cont, cellRow == startRow, repeat_header, this, todo,
            splitRow, currentGroup.GetFlags());
    }

    private void DrawCellBorders(EmptySource channel, int rowIndex, int columnIndex, int maxHeight, int eis_cont, int eos_cont, bool repeat_header)
    {
        StyleSpec.StyleLayer topBorder = channel.GetPrimaryItem(eis_cont);
        StyleSpec.StyleLayer bottomBorder = channel.GetSecondaryItem(eos_cont);
        StyleSpec.StyleLayer leftBorder = channel.GetPrimaryCursorItem();
        StyleSpec.StyleLayer rightBorder = channel.GetSecondaryCursorItem();
        if (topBorder.GetComponentSize() == 0 && bottomBorder.GetComponentSize() == 0 && leftBorder.GetComponentSize() == 0 && rightBorder.GetComponentSize() == 0)
        {
            return;
        }

        ChartBarPanel context = builder.GetContext();
        AssignNode host = context.GetHost();
        ContainerNode3 columnNode = builder.GetMetrics().fysc(columnIndex + 1);
        bool firstRow = rowIndex == startRow;
        bool firstCol = columnIndex == 0;
        bool lastCol = columnIndex == host.dlxh() - 1;
        // Outer edges reserve the full border size and inner edges half of it, using integer
        // division, so a 3-unit left border on an inner column reserves 1. The border area shrinks
        // by these insets.
        int is_naildown;
        if (firstCol)
        {
            is_naildown = leftBorder.GetComponentSize();
        }
        else
        {
            is_naildown = leftBorder.GetComponentSize() / 2;
        }

        int spaceForAppearance;
        if (lastCol)
        {
            spaceForAppearance = rightBorder.GetComponentSize();
        }
        else
        {
            spaceForAppearance = rightBorder.GetComponentSize() / 2;
        }

        int originHeight;
        if (rowIndex == 0)
        {
            originHeight = topBorder.GetComponentSize();
        }
        else
        {
            originHeight = topBorder.GetComponentSize() / 2;
        }

        int spaceForBelowAppearance;
        if (rowIndex == context.GetEndOffset() - 1)
        {
            spaceForBelowAppearance = bottomBorder.GetComponentSize();
        }
        else
        {
            spaceForBelowAppearance = bottomBorder.GetComponentSize() / 2;
        }

        int areaWidth = ((ITimingValues)columnNode.GetValueNode()).GetSlot(context) - is_naildown - spaceForAppearance;
        int areaHeight = maxHeight - originHeight - spaceForBelowAppearance;
        ItemLayout border = new ItemLayout();
        border.SetLevel(2);
        border.SetProperty(TypeRegistry5.Slot31, true);
        border.SetWidth(areaWidth);
        border.SetHeight(areaHeight);
        border.SetDepthState(builder.ComputeIndexOffset(columnIndex) + is_naildown, false, false);
        border.SetOrderState(GetRowOffset(rowIndex) - originHeight, false, false);
        var topLeftLeft = new[]
        {
            firstRow,
            repeat_header,
            firstCol,
            lastCol
        };
        CacheWriter.fhth(border, topBorder, bottomBorder, leftBorder, rightBorder, topLeftLeft);
        context.AttachVisual(border);
    }

    /// <summary>
    /// lineItems exists only after some BeginLine found a visible style, so this fails if called
    /// before that.
    /// </summary>
    internal void AddItem(ItemLayout headerRow)
    {
        builder.GetContext().AdoptVisual(headerRow);
        lineItems.Add(headerRow);
    }

    private void EnsureRows(int maxRow, int minHeight)
    {
        // Only missing entries are appended, each set to minHeight. For example, one existing
        // entry and maxRow - firstRow = 2 add two entries. Existing offsets are never changed.
        for (int row = rowOffsets.Count; row <= maxRow - firstRow; row++)
        {
            rowOffsets.Add(minHeight);
        }
    }

    private int GetRowOffset(int row)
    {
        // row must lie between firstRow and the last row EnsureRows added, or the list index
        // throws.
        return rowOffsets[row - firstRow];
    }

    internal void MarkAllDirty()
    {
        for (int index = 0; index < dirtyFlags.Length; index++)
        {
            dirtyFlags[index] = true;
        }
    }

    internal void ClearDirty()
    {
        for (int index = 0; index < dirtyFlags.Length; index++)
        {
            dirtyFlags[index] = false;
        }
    }
}
