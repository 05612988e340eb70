/*
 * Lays out parsed items into horizontal lines on the controller's track, then fits the finished
 * lines vertically against the sidebar height and starts a new page when they run out of room; a
 * small printer class builds a uniform scale matrix. ArrangeItems places each item through
 * PlaceItem or HandleBreak, and these wrap through WrapLine and CommitLine. CommitLine queues each
 * finished line in pendingLines, or in table mode as a cell in overflowLines and in the root
 * track's last group row. ArrangeLines then runs FitGroup on each pending line and either commits
 * it, splits off its last row into overflowLines, or calls MoveLinesToPage to flush earlier lines
 * and open a page. The lists removedItems and insertions are filled during the item loop and
 * applied to the caller's list after it, while committedLines and carriedLines track position on
 * the current page.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Printer that scales the canvas context uniformly, with no rotation, skew or translation.
/// </summary>
internal sealed class ShapeFactory4
    : IPrinter
{
    /// <summary>
    /// The number read under TagKind.Option15 from the parent surface's resources is cast to float
    /// and used for both diagonal entries of SetMatrix, so a value of 2 doubles both axes; the
    /// context must implement IGraphicsFactory or the cast throws InvalidCastException.
    /// </summary>
    public IPathBuilder4 Print(IResourceSession session, Canvas canvas)
    {
        float scale = (float)canvas.GetParent().GetSurface().GetResources().GetNumber(TagKind.Option15);
        return ((IGraphicsFactory)canvas.GetContext()).SetMatrix(scale, 0f, 0f, scale, 0f, 0f);
    }
}

internal sealed partial class LineArranger
{
    /// <summary>
    /// settings supplies the widths, heights and bleed used for wrapping and page fitting;
    /// controller owns the track, cursor and node tools that the methods below read and change.
    /// </summary>
    private readonly LayoutSettings settings;
    private readonly TrackController controller;
    private readonly TextLineAligner aligner;
    /// <summary>
    /// Track taken from the controller at construction; table-mode commits append cell lines to its
    /// last group row, so StartNewGroup must have added a row first or the index Count - 1 throws.
    /// </summary>
    private LayoutGroup rootTrack;
    /// <summary>
    /// Lines accepted on the current page; zero together with index 0 lets ArrangeLines accept the
    /// first line without a fit check, and MoveLinesToPage resets it when a page starts.
    /// </summary>
    private int committedLines;
    /// <summary>
    /// 1 when MoveLinesToPage carried overflow lines onto the new page, else 0; CommitLine
    /// multiplies the reference span by it when placing table cell lines.
    /// </summary>
    private int carriedLines;
    /// <summary>
    /// Lines committed by CommitLine outside tables, waiting for ArrangeLines to fit them
    /// vertically.
    /// </summary>
    private List<LayoutGroup> pendingLines = new List<LayoutGroup>();
    /// <summary>
    /// Table cell lines from CommitLine and cells split off by FitGroup; MoveLinesToPage carries
    /// them to the next page and ArrangeLines clears the list.
    /// </summary>
    private List<LayoutGroup> overflowLines = new List<LayoutGroup>();
    /// <summary>
    /// Items to drop from the list ArrangeItems is walking, gathered during its loop and removed
    /// after it so loop indexes stay valid.
    /// </summary>
    private List<ParseResult> removedItems = new List<ParseResult>();
    /// <summary>
    /// Filled by controller.AddNode while placing; after the loop each value list is passed with
    /// the position right after its key, and keys no longer in the list are skipped.
    /// </summary>
    private IDictionary<ParseResult, List<ParseResult>> insertions = new Dictionary<ParseResult, List<ParseResult>>();

    internal LineArranger(TrackController trackController, LayoutSettings layoutSettings, TextLineAligner lineAligner)
    {
        // Every argument is checked before any field is assigned.
        ValidationHelpers.ThrowIfNull(trackController, StringDecoder2.GetString(1579503895));
        ValidationHelpers.ThrowIfNull(layoutSettings, StringDecoder2.GetString(1580698838));
        ValidationHelpers.ThrowIfNull(lineAligner, StringDecoder2.GetString(1579504262));
        settings = layoutSettings;
        controller = trackController;
        aligner = lineAligner;
        rootTrack = controller.GetTrack();
    }

    /// <summary>
    /// Places items into lines, queues finished lines, fits them on the page, and leaves in items
    /// only what stays on the open track line. With wrap false nothing is placed: the cursor just
    /// moves to the right edge of the items, or stays put if the list is empty.
    /// </summary>
    internal void ArrangeItems(List<ParseResult> items, bool wrap)
    {
        bool commitLine;
        ParseResult last;
        ValidationHelpers.ThrowIfNull(items, StringDecoder2.GetString(1579504276));
        if (!wrap)
        {
            if (items.Count > 0)
            {
                controller.GetCursor().X = LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.RightLogical);
            }
            return;
        }
        else
        {
            // A lone NoOpStyleHandler does not move the cursor after the lines are arranged; any
            // other list, including an empty one, does.
            commitLine = items.Count != 1 || !(items[0] is NoOpStyleHandler);
        }
        bool keepTogether = false;
        LayoutGroup line = controller.GetTrack();
        int insertAt = 0;
        // Items already on the open track line are put back at the front of the list in their
        // order so they are handled with the new ones; an empty track instead lets the controller
        // commit pending vertical state first.
        if (line.IsEmpty())
        {
            controller.CommitPendingVertical();
        }
        else
        {
            foreach (ParseResult item in line.GetItems())
            {
                items.Insert(insertAt++, item);
            }
        }
        // CommitLine returns at once while the track is enabled, so the track is disabled here to
        // let lines be committed during this pass.
        line.SetEnabled(false);
        for (int i = 0; i < items.Count; i++)
        {
            // NoOpVisitor2 items are only marked for removal; removing them now would shift the
            // indexes of the loop.
            if (items[i] is NoOpVisitor2)
            {
                removedItems.Add(items[i]);
                continue;
            }
            // isFirst is false only when the previous item is a NoOpVisitor2, and FitsOnLine then
            // accepts the item unless its line-group rule applies.
            bool isFirst = i <= 0 || !(items[i - 1] is NoOpVisitor2);
            ParseResult current = items[i];
            // rest is a new list from the current item to the end without NoOpVisitor2 items, so
            // it starts with the current item and can be trimmed without touching items.
            List<ParseResult> rest = new List<ParseResult>(items).GetRange(i, items.Count - i);
            LayoutUtils.RemoveItemsOfType(rest, typeof(NoOpVisitor2));
            if (!current.IsPlaced())
            {
                // An exact NullSegment type ends the line; any other unplaced item is placed, and
                // its keep-together flag is handed to the next item.
                if (current.GetType() == typeof(NullSegment))
                {
                    HandleBreak(rest);
                }
                else
                {
                    keepTogether = PlaceItem(wrap, current, rest, keepTogether, isFirst);
                }
            }
            else if (current is NoOpStyleHandler || current.GetInner() is NoOpStyleHandler)
            {
                // An already placed NoOpStyleHandler, bare or wrapped, gives its horizontal span
                // back to the line weight only in table mode with an active table and DESCRIPTION
                // text mode.
                if (controller.nodeTools.IsTableMode() && controller.nodeTools.GetActiveTable() != null && controller.nodeTools.GetTextMode() == TextMode.TextModeKind.DESCRIPTION)
                {
                    line.SetWeight(line.GetWeight() - LayoutUtils.GetHorizontalSpan(current));
                }
            }
        }
        if (removedItems.Count > 0)
        {
            foreach (ParseResult item in removedItems)
            {
                items.Remove(item);
            }
            removedItems.Clear();
        }
        if (insertions.Count > 0)
        {
            foreach (KeyValuePair<ParseResult, List<ParseResult>> pair in insertions)
            {
                if (items.Contains(pair.Key))
                {
                    LayoutUtils.InsertShifted(items, pair.Value, items.IndexOf(pair.Key) + 1);
                }
            }
            insertions.Clear();
        }
        // Fits the queued lines vertically without appending their items; if the track is then
        // empty the method returns and the cursor X stays where placement left it.
        ArrangeLines(items, false);
        if (line.IsEmpty())
        {
            return;
        }
        // Unless full justification is on, the open line is aligned now; its items are then
        // flagged as placed and removed from items, so a later call re-adds them from the track
        // and skips placing them again.
        if (!aligner.IsFullyJustified())
        {
            ReleaseLine(line);
        }
        foreach (ParseResult item in line.GetItems())
        {
            item.SetPlaced(true);
            items.Remove(item);
        }
        // The cursor moves to the line's right logical edge, and a trailing BoxLayout may adjust
        // it further through ApplyEndDelta.
        if (commitLine)
        {
            controller.GetCursor().X = line.MeasureAt(LayoutUtils.BoundaryKind.RightLogical);
            last = line.GetItems()[line.GetItems().Count - 1];
            if (last is BoxLayout)
            {
                ((BoxLayout)last).ApplyEndDelta(controller.GetCursor());
            }
        }
    }

    /// <summary>
    /// Walks pendingLines in order, fitting each line below the cursor; accepted lines move down
    /// into place and advance the cursor Y by the line height stored in GetRight. With appendItems
    /// true an accepted line's items are added to items and committedLines grows by two instead of
    /// one.
    /// </summary>
    internal void ArrangeLines(List<ParseResult> items, bool appendItems)
    {
        if (pendingLines.Count == 0 && overflowLines.Count == 0)
        {
            return;
        }
        LayoutGroup line;
        int index;
        float shift;
        LayoutResult result;
        float bottom;
        List<ParseResult> trackItems;
        List<ParseResult> cells = new List<ParseResult>();
        index = 0;
        while (index < pendingLines.Count)
        {
            line = pendingLines[index];
            // A NaN left marks a blank forced line from CommitLine and gets no shift; otherwise
            // shift closes the gap between the line's recorded top and the cursor, e.g. cursor Y
            // 200 and left 180 give shift 20.
            shift = 0;
            if (!float.IsNaN(line.GetLeft()))
            {
                shift = controller.GetCursor().Y - line.GetLeft();
            }
            // An empty line has no item boundary, so its bottom is the cursor Y plus its height.
            if (!line.IsEmpty())
            {
                bottom = LayoutUtils.GetBoundary(line.GetItems(), LayoutUtils.BoundaryKind.DownLogical);
            }
            else
            {
                bottom = controller.GetCursor().Y + line.GetRight();
            }
            result = FitGroup(line, bottom + shift);
            // The first line on a page and blank lines are accepted even when FitGroup reports
            // overflow, so a line taller than the page is still placed.
            if ((committedLines == 0 && index == 0) || float.IsNaN(line.GetLeft()) || result == LayoutResult.Fits || result == LayoutResult.Split)
            {
                controller.SetReferenceOffset(bottom + shift);
                LayoutUtils.MoveDown(line.GetItems(), shift);
                controller.GetCursor().Y += line.GetRight();
                // On Split the lines up to and including this one are flushed to the current page,
                // and the split-off cells come back as a new pending line for the next page.
                if (result == LayoutResult.Split)
                {
                    MoveLinesToPage(index + 1, items);
                }
                CollectItems(items, line.GetGroups());
                PlaceRowGroups(index, cells);
                cells.Clear();
                committedLines++;
                if (appendItems)
                {
                    items.AddRange(line.GetItems());
                    committedLines += 1;
                }
                index++;
            }
            else if (result == LayoutResult.Overflow)
            {
                MoveLinesToPage(index, items);
                foreach (List<LayoutGroup> groups in pendingLines[index].GetGroups())
                {
                    controller.nodeTools.GetSelectionManager().BeginSelection(true);
                    ISelection selection = controller.nodeTools.GetSelectionManager().GetCurrent();
                    foreach (LayoutGroup group in groups)
                    {
                        selection.GetItems().AddRange(group.GetItems());
                    }
                }
            }
            // Throws once index passes 100, bounding the lines handled in one call.
            if (index > 100)
            {
                throw new Exception(StringDecoder2.GetString(1579504293));
            }
        }
        // Open track items are moved so their bottom, ignoring descent, sits on the final cursor
        // Y.
        if (pendingLines.Count > 0)
        {
            trackItems = controller.GetTrack().GetItems();
            if (trackItems.Count > 0)
            {
                LayoutUtils.MoveDown(trackItems, controller.GetCursor().Y - LayoutUtils.GetBoundary(trackItems, LayoutUtils.BoundaryKind.DownWithOutDescentLogical));
            }
            pendingLines.Clear();
        }
        // Both queues are empty after this point, so a repeat call returns at once.
        overflowLines.Clear();
        controller.CommitPendingVertical();
    }

    /// <summary>
    /// Flushes the first count pending lines into one combined result on the current page, then
    /// starts a new page. Those lines are reset but stay in pendingLines; their own items are
    /// removed from items, and each line's row groups are placed, with the reference span set from
    /// the last placed cell.
    /// </summary>
    private void MoveLinesToPage(int count, List<ParseResult> items)
    {
        if (pendingLines.Count == 0)
        {
            return;
        }
        LayoutGroup line;
        List<ParseResult> placed = new List<ParseResult>();
        int index;
        LayoutGroup saved;
        List<ParseResult> cells = new List<ParseResult>();
        line = null;
        List<LayoutGroup> overflowGroup;
        for (index = 0; index < count; index++)
        {
            line = pendingLines[index];
            placed.AddRange(line.GetItems());
            foreach (ParseResult item in line.GetItems())
            {
                items.Remove(item);
            }
            CollectItems(placed, line.GetGroups());
            controller.SetReferenceSpan(PlaceRowGroups(index, cells));
            cells.Clear();
            line.Reset();
        }
        // Selections are moved into place, then break markers and Node9 items are stripped from
        // the flushed content, which is combined and added only if anything remains.
        ResizeGroups();
        LayoutUtils.RemoveItemsOfType(placed, typeof(NullSegment));
        LayoutUtils.RemoveItemsOfType(placed, typeof(Node9));
        if (placed.Count != 0)
        {
            ParseResult combined = SharedState.GetInstance().GetProvider().Combine(placed.ToArray());
            controller.nodeTools.AddResult(combined);
        }
        placed.Clear();
        // The pending items returned by TakeItemsAfterBreak are wrapped by CreateResult and added
        // as a further result, with no emptiness check.
        IList<ParseResult> remaining = LayoutUtils.TakeItemsAfterBreak(controller.nodeTools.GetPendingItems());
        ParseResult result = controller.nodeTools.CreateResult(remaining);
        controller.nodeTools.AddResult(result);
        // The track's enabled flag and items are captured before StartNewPage and put back after
        // it, so the open line continues on the new page.
        saved = new LayoutGroup(controller.GetTrack());
        saved.SetEnabled(controller.GetTrack().IsEnabled());
        controller.nodeTools.StartNewPage();
        committedLines = 0;
        // Carried overflow lines open a new selection and become one pending line with a single
        // group row; being appended to pendingLines, it is reached later in ArrangeLines' current
        // walk.
        if (overflowLines.Count > 0)
        {
            controller.nodeTools.GetSelectionManager().BeginSelection(false);
            ISelection selection = controller.nodeTools.GetSelectionManager().GetCurrent();
            foreach (LayoutGroup group in overflowLines)
            {
                selection.GetItems().AddRange(group.GetItems());
            }
            line = new LayoutGroup();
            overflowGroup = new List<LayoutGroup>();
            overflowGroup.AddRange(overflowLines);
            line.GetGroups().Add(overflowGroup);
            pendingLines.Add(line);
        }
        carriedLines = overflowLines.Count > 0 ? 1 : 0;
        controller.GetTrack().SetEnabled(saved.IsEnabled());
        controller.GetTrack().GetItems().AddRange(saved.GetItems());
    }

    /// <summary>
    /// If any selection is incomplete, CloseSelections runs once; then every selection's items move
    /// down by sidebar height minus the reference span, e.g. height 700 and span 640 give a move of
    /// 60.
    /// </summary>
    internal void ResizeGroups()
    {
        List<ISelection> selections = controller.nodeTools.GetSelectionManager().GetSelections();
        if (selections.Count == 0)
        {
            return;
        }
        foreach (ISelection selection in selections)
        {
            if (!selection.IsComplete())
            {
                controller.nodeTools.CloseSelections();
                break;
            }
        }
        foreach (ISelection selection in selections)
        {
            LayoutUtils.MoveDown(selection.GetItems(), settings.GetSidebarHeight() - controller.GetReferenceSpan());
        }
    }

    /// <summary>
    /// Moves each cell of the line's row groups down by its stored bottom and collects the items
    /// into placed. Returns the down boundary of the last cell of the last row, or the current
    /// reference span when there are no groups or that last row is empty.
    /// </summary>
    private float PlaceRowGroups(int index, List<ParseResult> placed)
    {
        float bottom = controller.GetReferenceSpan();
        for (int i = 0; i < pendingLines[index].GetGroups().Count; i++)
        {
            IList<LayoutGroup> row = pendingLines[index].GetGroups()[i];
            for (int i2 = 0; i2 < row.Count; i2++)
            {
                LayoutUtils.MoveDown(row[i2].GetItems(), row[i2].GetBottom());
                placed.AddRange(row[i2].GetItems());
                if (i == pendingLines[index].GetGroups().Count - 1 && i2 == row.Count - 1)
                {
                    bottom = LayoutUtils.GetBoundary(row[i2].GetItems(), LayoutUtils.BoundaryKind.DownLogical);
                }
            }
        }
        return bottom;
    }

    /// <summary>
    /// Walks the line's cells in row order with a running position that starts at bottom plus the
    /// reference span and grows by each cell's height. A cell fits while its top plus offset stays
    /// within the sidebar height, and each fit updates the reference span; the first cell that does
    /// not marks the break.
    /// </summary>
    private LayoutResult FitGroup(LayoutGroup line, float bottom)
    {
        IList<LayoutGroup> row;
        int breakCell;
        bool overflows;
        int rowIndex, cellIndex;
        LayoutGroup cell;
        int groupIndex;
        float position;
        int breakRow;
        List<List<LayoutGroup>> rows;
        float offset, top;
        float span = controller.GetReferenceSpan();
        position = bottom + controller.GetReferenceSpan();
        breakRow = 0;
        breakCell = 0;
        overflows = false;
        rows = line.GetGroups();
        for (rowIndex = 0; rowIndex < rows.Count; rowIndex++)
        {
            row = rows[rowIndex];
            for (cellIndex = 0; cellIndex < row.Count; cellIndex++)
            {
                cell = row[cellIndex];
                offset = 0;
                if (!float.IsNaN(cell.GetLeft()))
                {
                    // Multiplying by the absolute sign zeroes the offset when left is 0; otherwise
                    // it is position minus left, e.g. position 500 and left 480 give 20.
                    offset = (position - cell.GetLeft()) * System.Math.Abs(System.Math.Sign(cell.GetLeft()));
                }
                top = cell.GetTop();
                position += cell.GetRight();
                if (top + offset <= settings.GetSidebarHeight())
                {
                    controller.SetReferenceSpan(top + offset - bottom);
                }
                else
                {
                    breakRow = rowIndex;
                    breakCell = cellIndex;
                    overflows = true;
                    break;
                }
            }
            if (overflows)
            {
                break;
            }
        }
        // A line with no rows overflows when its bottom is already within one reference span of
        // the sidebar height.
        if (rows.Count == 0 && bottom >= settings.GetSidebarHeight() - controller.GetReferenceSpan())
        {
            overflows = true;
        }
        if (!overflows)
        {
            return LayoutResult.Fits;
        }
        if (overflows)
        {
            // A break at the first cell of a row, or in any row before the last, overflows the
            // whole line: every cell's bottom is reduced by the span captured on entry, and for
            // each of its items the first selection holding it is cleared.
            if (breakCell == 0 || breakRow < line.GetGroups().Count - 1)
            {
                List<ISelection> selections = controller.nodeTools.GetSelectionManager().GetSelections();
                for (groupIndex = 0; groupIndex < line.GetGroups().Count; groupIndex++)
                {
                    foreach (LayoutGroup group in line.GetGroups()[groupIndex])
                    {
                        group.SetBottom(group.GetBottom() - span);
                        foreach (ParseResult item in group.GetItems())
                        {
                            foreach (ISelection selection in selections)
                            {
                                if (selection.GetItems().Contains(item))
                                {
                                    selection.GetItems().Clear();
                                    break;
                                }
                            }
                        }
                    }
                }
                return LayoutResult.Overflow;
            }
        }
        // Otherwise the break lies inside the last row: cells from the break onward move to
        // overflowLines, their bottoms reduced by the reference span as updated during the walk,
        // and their items leave the current selection. RemoveAt shifts the next cell into
        // breakCell, so the loop ends when breakCell cells remain.
        row = line.GetGroups()[breakRow];
        ISelection current = controller.nodeTools.GetSelectionManager().GetCurrent();
        while (breakCell < row.Count)
        {
            row[breakCell].SetBottom(row[breakCell].GetBottom() - controller.GetReferenceSpan());
            overflowLines.Add(row[breakCell]);
            foreach (ParseResult item in row[breakCell].GetItems())
            {
                current.GetItems().Remove(item);
            }
            row.RemoveAt(breakCell);
        }
        return LayoutResult.Split;
    }

    /// <summary>
    /// Appends every cell's items to items in row and cell order.
    /// </summary>
    private static void CollectItems(List<ParseResult> items, List<List<LayoutGroup>> groups)
    {
        if (groups.Count == 0)
        {
            return;
        }
        foreach (List<LayoutGroup> row in groups)
        {
            foreach (LayoutGroup group in row)
            {
                items.AddRange(group.GetItems());
            }
        }
    }

    private static bool IsNode9(ParseResult item)
    {
        return item is Node9;
    }

    /// <summary>
    /// Ends the current line at a break marker, doing nothing at the origin. The list is the copy
    /// built in ArrangeItems, so stripping the marker and Node9 items leaves the loop list
    /// untouched. Remaining items move so their left edge sits at bleed plus border width, e.g.
    /// bleed 10, border 2 and left edge 150 give a move of -138 to 12, and the cursor X goes there.
    /// </summary>
    private void HandleBreak(List<ParseResult> items)
    {
        if (controller.IsAtOrigin())
        {
            return;
        }
        LayoutUtils.RemoveReference(items, NullSegment.GetInstance());
        LayoutUtils.RemoveItemsOfType(items, typeof(Node9));
        if (items.Count == 0)
        {
            // With nothing after the break the line is still committed as forced, and the
            // controller moves the cursor to the end.
            CommitLine(true);
            controller.GetCursorAtEnd();
            return;
        }
        CommitLine(true);
        float offset = LayoutUtils.GetBoundary(items, LayoutUtils.BoundaryKind.LeftLogical) - settings.GetBleed() - settings.GetBorderWidth();
        LayoutUtils.MoveRight(items, -offset);
        controller.GetCursor().X = settings.GetBleed() + settings.GetBorderWidth();
    }

    /// <summary>
    /// Applies an element's own offset to following items, wraps the track when needed, adds the
    /// item through controller.AddNode, and returns whether it is a keep-together LineGroup for the
    /// next call.
    /// </summary>
    private bool PlaceItem(bool wrap, ParseResult item, List<ParseResult> rest, bool keepTogether, bool isFirst)
    {
        float offset = 0;
        if (!IsLayoutBox(item))
        {
            if (!IsLineGroup(item) && item is ElementInfo2)
            {
                offset = ((ElementInfo2)item).GetOffset();
                ShiftFollowing(rest, offset);
            }
        }
        // An item with a container wraps only if the track is marked; others are width-checked
        // when wrapping and the cursor is off the origin, and the weight is refreshed after a wrap
        // for the new line.
        if (HasContainer(item))
        {
            UpdateLineWeight();
            if (controller.GetTrack().IsMarked())
            {
                WrapLine(rest, false);
            }
        }
        else if (wrap && !HasContainer(item))
        {
            UpdateLineWeight();
            if (!controller.IsAtOrigin())
            {
                if (controller.GetTrack().IsMarked() || !FitsOnLine(item, offset, keepTogether, isFirst))
                {
                    WrapLine(rest, false);
                    UpdateLineWeight();
                }
            }
        }
        // A Node9 is added only to a non-empty track, so it never starts a line.
        if (IsNode9(item))
        {
            if (!controller.GetTrack().IsEmpty())
            {
                controller.AddNode(item, insertions);
            }
        }
        else
        {
            controller.AddNode(item, insertions);
        }
        return IsLineGroup(item) && ((TextLayoutEngine.LineGroup)item).IsKeepTogether();
    }

    /// <summary>
    /// True when the first BoxLayout among the item's children or the item itself has an empty
    /// label or one starting with a space; false when there is no BoxLayout.
    /// </summary>
    private static bool StartsWithBlankLabel(ParseResult item)
    {
        ParseResult box = LayoutUtils.FindFirstOfType(LayoutUtils.GetChildrenOrSelf(item), typeof(BoxLayout));
        if (!(box is BoxLayout))
        {
            return false;
        }
        string label = ((BoxLayout)box).GetLabel();
        if (label.Length == 0 || label[0] == ' ')
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private static bool IsLineGroup(ParseResult item)
    {
        return item is TextLayoutEngine.LineGroup;
    }

    private static bool IsLayoutBox(ParseResult item)
    {
        return item is LayoutBox;
    }

    private bool HasContainer(ParseResult item)
    {
        if (IsLayoutBox(item))
        {
            return ((LayoutBox)item).GetContainer() != null;
        }
        return false;
    }

    /// <summary>
    /// rest begins with the item itself, so the first entry is skipped and only later items up to
    /// the first break move right by offset. When the node tools suppress shifting nothing moves;
    /// the offset is returned either way.
    /// </summary>
    private float ShiftFollowing(List<ParseResult> items, float offset)
    {
        if (controller.nodeTools.IsShiftSuppressed())
        {
            return offset;
        }
        List<ParseResult> following = TakeBeforeBreak(items);
        following = following.GetRange(1, following.Count - 1);
        LayoutUtils.MoveRight(following, offset);
        return offset;
    }

    /// <summary>
    /// Sets the width budget only for an empty track. At the line start, cursor X exactly equal to
    /// bleed plus border width, the border is subtracted and clamped at zero, so sidebar 300 and
    /// border 2 give 298; elsewhere the full sidebar width is used.
    /// </summary>
    private void UpdateLineWeight()
    {
        if (!controller.GetTrack().IsEmpty())
        {
            return;
        }
        if (controller.GetCursor().X.Equals(settings.GetBleed() + settings.GetBorderWidth()))
        {
            controller.GetTrack().SetWeight(System.Math.Max(settings.GetSidebarWidth() - settings.GetBorderWidth(), 0f));
        }
        else
        {
            controller.GetTrack().SetWeight(settings.GetSidebarWidth());
        }
    }

    /// <summary>
    /// Without a NullSegment instance the same list object is returned, so changes to the result
    /// reach the input; otherwise a new list of the items before the first break is returned.
    /// </summary>
    private static List<ParseResult> TakeBeforeBreak(List<ParseResult> items)
    {
        if (items.IndexOf(NullSegment.GetInstance()) == -1)
        {
            return items;
        }
        int breakIndex = items.IndexOf(NullSegment.GetInstance());
        return new List<ParseResult>(items).GetRange(0, breakIndex);
    }

    /// <summary>
    /// A LineGroup following another LineGroup fits unless it is kept together and the remaining
    /// width exceeds the weight. Otherwise the item fits if overflow is allowed, if isFirst is
    /// false, or if remaining plus offset plus extent is below the weight: remaining 250, offset 0
    /// and extent 60 against weight 298 give 310, so it wraps.
    /// </summary>
    private bool FitsOnLine(ParseResult item, float offset, bool keepTogether, bool isFirst)
    {
        UpdateLineWeight();
        LayoutGroup line = controller.GetTrack();
        float remaining = line.GetRemainingWidth();
        float weight = line.GetWeight();
        float extent = LayoutUtils.GetHorizontalExtent(item);
        if (IsLineGroup(item))
        {
            if (!line.IsEmpty() && IsLineGroup(line.GetItems()[line.GetItems().Count - 1]))
            {
                return !keepTogether || remaining <= weight;
            }
        }
        return controller.nodeTools.AllowsOverflow() || !isFirst || remaining + offset + extent < weight;
    }

    /// <summary>
    /// Commits the line, lets the controller move the cursor to the next line, then shifts the
    /// items before the next break so their left edge meets the new cursor X.
    /// </summary>
    private void WrapLine(List<ParseResult> items, bool forced)
    {
        CommitLine(forced);
        controller.UpdateCursorPosition(forced);
        List<ParseResult> beforeBreak = TakeBeforeBreak(items);
        float offset = LayoutUtils.GetBoundary(beforeBreak, LayoutUtils.BoundaryKind.LeftLogical) - controller.GetCursor().X;
        LayoutUtils.MoveRight(beforeBreak, -offset);
    }

    /// <summary>
    /// Aligns a non-empty track unless it is a forced line under full justification, which stays
    /// unaligned.
    /// </summary>
    private void AlignCurrentLine(bool forced)
    {
        if (controller.GetTrack().IsEmpty())
        {
            return;
        }
        if (!aligner.IsFullyJustified() || !forced)
        {
            ReleaseLine(controller.GetTrack());
        }
    }

    /// <summary>
    /// Turns the open track into a line record, where left holds its vertical start and right its
    /// height, and queues it: outside tables in pendingLines, inside tables as a cell in
    /// overflowLines, the current selection and the root track's last row. Nothing happens while
    /// the track is enabled.
    /// </summary>
    public void CommitLine(bool forced)
    {
        if (controller.GetTrack().IsEnabled())
        {
            return;
        }
        LayoutGroup line;
        if (!controller.GetTrack().IsEmpty())
        {
            AlignCurrentLine(forced);
            line = controller.GetTrack();
            float gap = LayoutUtils.GetLogicalVerticalGap(line.GetItems(), false);
            // With a vertical gap between items the line starts at their top and is at least one
            // line height tall; without one it is exactly one line height ending at the cursor Y.
            if (gap != 0)
            {
                line.SetLeft(LayoutUtils.GetBoundary(line.GetItems(), LayoutUtils.BoundaryKind.UpLogical));
                line.SetRight(System.Math.Max(gap, settings.GetDocumentFontSpec().GetLineHeight()));
            }
            else
            {
                line.SetLeft(controller.GetCursor().Y - settings.GetDocumentFontSpec().GetLineHeight());
                line.SetRight(settings.GetDocumentFontSpec().GetLineHeight());
            }
            // Lines below the top grow upward by the scale factor, forced non-table lines also by
            // the caption height, and the first pending line also by the accumulated value; e.g.
            // left 100, height 14 and factor 2 give left 98, height 16.
            if (!controller.GetCursor().Y.Equals(0f))
            {
                line.SetLeft(line.GetLeft() - settings.GetScaleFactor());
                line.SetRight(line.GetRight() + settings.GetScaleFactor());
                if (forced && !controller.GetDocument().IsInTable())
                {
                    line.SetLeft(line.GetLeft() - settings.GetCaptionHeight());
                    line.SetRight(line.GetRight() + settings.GetCaptionHeight());
                }
                if (pendingLines.Count == 0)
                {
                    float pending = controller.GetAccumulator().GetValue();
                    line.SetLeft(line.GetLeft() - pending);
                    line.SetRight(line.GetRight() + pending);
                }
            }
            controller.GetAccumulator().Reset();
            if (!controller.GetDocument().IsInTable())
            {
                pendingLines.Add(new LayoutGroup(line));
            }
            else
            {
                // The table cell's bottom is set from the reference end and shifted by one
                // reference span when lines were carried from a previous page; the reference end
                // then grows by the line height.
                line.SetBottom(controller.GetReferenceEnd() - line.GetLeft() + controller.GetReferenceSpan() * carriedLines);
                line.SetTop(LayoutUtils.GetBoundary(line.GetItems(), LayoutUtils.BoundaryKind.DownLogical));
                TrackController tracks = controller;
                tracks.SetReferenceEnd(tracks.GetReferenceEnd() + line.GetRight());
                LayoutGroup copy = new LayoutGroup(line);
                overflowLines.Add(copy);
                List<LayoutGroup> lastRow = rootTrack.GetGroups()[rootTrack.GetGroups().Count - 1];
                controller.nodeTools.GetSelectionManager().GetCurrent().GetItems().AddRange(copy.GetItems());
                // The first cell of a new row gets the selection's header as its first item.
                if (lastRow.Count == 0)
                {
                    copy.GetItems().Insert(0, controller.nodeTools.GetSelectionManager().GetCurrent().GetHeader());
                }
                lastRow.Add(copy);
                // The cell's items are queued in removedItems so ArrangeItems drops them from its
                // list after the loop.
                removedItems.AddRange(copy.GetItems());
            }
            line.Reset();
        }
        else if (forced)
        {
            // An empty forced line becomes a blank line with NaN left, unless table mode is on
            // without an active table.
            if (!controller.nodeTools.IsTableMode() || controller.nodeTools.GetActiveTable() != null)
            {
                line = controller.GetTrack();
                line.SetLeft(float.NaN);
                if (!controller.GetDocument().IsInTable())
                {
                    pendingLines.Add(new LayoutGroup(line));
                }
                else
                {
                    line.SetBottom(controller.GetReferenceSpan() * carriedLines);
                    line.SetTop(controller.GetReferenceEnd() + line.GetRight());
                    TrackController tracks = controller;
                    tracks.SetReferenceEnd(tracks.GetReferenceEnd() + line.GetRight());
                    LayoutGroup copy = new LayoutGroup(line);
                    overflowLines.Add(copy);
                    controller.nodeTools.GetSelectionManager().GetCurrent().GetItems().AddRange(copy.GetItems());
                    List<LayoutGroup> lastRow = rootTrack.GetGroups()[rootTrack.GetGroups().Count - 1];
                    if (lastRow.Count == 0)
                    {
                        copy.GetItems().Insert(0, controller.nodeTools.GetSelectionManager().GetCurrent().GetHeader());
                    }
                    lastRow.Add(copy);
                    removedItems.AddRange(copy.GetItems());
                }
            }
        }
        // Table mode is switched off once there is no active table and a line is queued in either
        // list.
        if (controller.nodeTools.IsTableMode())
        {
            if (controller.nodeTools.GetActiveTable() != null || pendingLines.Count > 0 || overflowLines.Count > 0)
            {
                if (controller.nodeTools.GetActiveTable() == null)
                {
                    controller.nodeTools.SetTableMode(false);
                }
            }
        }
        // The scale is reset and the mark cleared after every commit that gets past the enabled
        // check.
        settings.ApplyDefaultScale();
        controller.GetTrack().SetMarked(false);
    }

    internal void StartNewGroup()
    {
        // Opens an empty row in the root track that later table cell lines are added to.
        rootTrack.GetGroups().Add(new List<LayoutGroup>());
    }

    /// <summary>
    /// Reads and restores the aligner's justification.
    /// </summary>
    internal TextAlignment4 GetState()
    {
        return aligner.GetJustification();
    }

    internal void SetState(TextAlignment4 alignment)
    {
        aligner.SetJustification(alignment);
    }

    /// <summary>
    /// Empty lines are skipped; others are handed to the aligner.
    /// </summary>
    internal void ReleaseLine(LayoutGroup line)
    {
        if (line.IsEmpty())
        {
            return;
        }
        aligner.Align(line);
    }
}
