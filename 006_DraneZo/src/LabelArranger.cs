/*
 * Groups path nodes into lines and keeps one union rectangle over them, with a line/item cursor
 * for walking the lines. InsertItem is the main entry point. It saves the caller's cursor, scans
 * the lines with MoveToNextLine and AdvanceItem, and either picks a matching line by Y, opens a
 * new line, or appends one at the end. InsertIntoLine then places the item by X: it inserts,
 * nudges, arranges via ShiftItemRight, or merges runs through TryMergeRuns. The cursor (-1 meaning
 * before the start), the position stack and the cached totalBounds are shared by all methods, and
 * settings from TextMeasureContext.GetCurrent() steer the tolerances and the merging.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;

internal sealed class LabelArranger
{
    private int currentLine;
    /// <summary>
    /// Cursor item index within the current line; -1 means before the first item, because
    /// AdvanceItem increments before reading.
    /// </summary>
    private int currentItem;
    /// <summary>
    /// Cached union of item bounds; an empty rectangle (zero or negative width or height) means not
    /// yet computed, and GetBounds then rebuilds it.
    /// </summary>
    private RectangleF totalBounds;
    /// <summary>
    /// Each inner list is one line of nodes; lines and items are removed in place, so cursor
    /// indexes are only valid until the next structural change.
    /// </summary>
    private readonly List<List<PathNode2>> textLines = new List<List<PathNode2>>();
    /// <summary>
    /// Holds cursor pairs pushed line first, then item, so SavePosition and RestorePosition calls
    /// must be balanced and nested.
    /// </summary>
    private readonly Stack<int> positionStack = new Stack<int>();

    /// <summary>
    ///     Initializes a new instance of the <see cref="LabelArranger" /> class.
    /// </summary>
    internal LabelArranger()
    {
        this.ResetPosition();
    }

    /// <summary>
    /// Removes deleted items from the lines.
    /// </summary>
    /// <returns>Returns value indicating whether any lines were removed or not.</returns>
    internal bool RemoveDeadItems()
    {
        bool removed = false;
        // Walks lines and items from the end so RemoveAt does not shift indexes that are still to
        // be visited.
        for (int line = this.GetLineCount() - 1; line >= 0; line--)
        {               
            List<PathNode2> lineList = this.textLines[line];
            for (int index = lineList.Count - 1; index >= 0; index--)
            {
                PathNode2 item = lineList[index];                    
                // Null entries are kept; only nodes reporting IsRemoved are dropped.
                if (item != null && item.IsRemoved())
                {
                    lineList.RemoveAt(index);
                }
            }

            // A line left empty is removed whether it became empty here or already was; only a
            // line removal sets the returned flag, and removing items alone does not.
            if (lineList.Count == 0)
            {
                this.textLines.RemoveAt(line);
                removed = true;
            }
        }

        return removed;
    }

    /// <summary>
    /// Saves current state of line and item indexes. 
    /// </summary>
    internal void SavePosition()
    {
        // Order matters: RestorePosition pops the item first and then the line, the reverse of
        // this push order.
        this.positionStack.Push(this.currentLine);
        this.positionStack.Push(this.currentItem);
    }

    /// <summary>
    /// Restores state of line and item indexes. 
    /// </summary>
    internal void RestorePosition()
    {
        this.currentItem = this.positionStack.Pop();
        this.currentLine = this.positionStack.Pop();
    }

    /// <summary>
    /// Adds a line.
    /// </summary>
    /// <param name="lineList">List to add.</param>
    internal void AddLine(List<PathNode2> lineList)
    {
        this.textLines.Add(lineList);
    }

    /// <summary>
    /// Adds item.
    /// </summary>
    /// <param name="item">Item to add.</param>
    internal void InsertItem(PathNode2 item)
    {
        this.InsertItem(item, false);
    }

    /// <summary>
    ///     Adds item.
    /// </summary>
    /// <param name="item">Item to add.</param>
    /// <param name="isPostCheckEnabled">Should additional check be run.</param>
    internal void InsertItem(PathNode2 item, bool isPostCheckEnabled)
    {
        // Read once per insert; when the engine is not primary-aligned, a second, bounds-based Y
        // test is allowed below.
        bool isPrimaryAligned = TextMeasureContext.GetCurrent().GetLayoutEngine().IsPrimaryAligned();
        // The caller's cursor is saved here and restored at the end, so InsertItem can run in the
        // middle of a scan without moving it.
        this.SavePosition();
        bool addedToExistingLine = false;
        this.ResetPosition();
        while (this.MoveToNextLine())
        {
            // No live item on this line: TryAppendToLine either appends to the sole line or
            // deletes this dead line and steps back, so the next MoveToNextLine lands on the line
            // that shifted into its place.
            if (!this.AdvanceItem())
            {
                addedToExistingLine = this.TryAppendToLine(item);
                if (addedToExistingLine)
                {
                    break;
                }

                continue;
            }

            // The first live item of each line stands for that line in the Y comparison.
            PathNode2 listedItem = this.textLines[this.currentLine][this.currentItem];
            float toleranceYCoord = 1.5f;
            // A single combining mark uses a tolerance scaled from its GetRotation value instead
            // of 1.5; for example, a value of 6 gives 6 * 0.33 = 1.98.
            if (item.GetLabel().Length == 1 && GeometryUtils.IsCombiningMark(item.GetLabel()[0]))
            {
                toleranceYCoord = item.GetRotation() * 0.33f;
            }

            // The item joins this line when its location Y matches within 0.15, or, without
            // primary alignment, when its bounds Y matches within the tolerance chosen above.
            if (LayoutMath.WithinTolerance(item.GetLocation().Y, listedItem.GetLocation().Y, 0.15000000596046448)
                || (!isPrimaryAligned && LayoutMath.WithinTolerance(item.GetBounds2().Y, listedItem.GetBounds2().Y, toleranceYCoord)))
            {
                // This flag makes InsertIntoLine nudge an item whose X collides with an existing
                // one 0.075 to the right and put it at the line end, instead of arranging it.
                bool isDotOrHyphen = item is ShapeSequence || listedItem is ShapeSequence;
                this.InsertIntoLine(item, isPostCheckEnabled, isDotOrHyphen);
                addedToExistingLine = true;
                break;
            }

            // The item lies at a smaller Y than this line's representative, so it opens a new line
            // at this index, before that line.
            if (item.GetBounds2().Y < listedItem.GetBounds2().Y)
            {
                List<PathNode2> line = new List<PathNode2>();
                line.Add(item);
                this.textLines.Insert(this.currentLine, line);
                addedToExistingLine = true;
                break;
            }
        }

        // No line matched or lay at a larger Y, so the item starts a new line at the end.
        if (!addedToExistingLine)
        {
            this.AddNewLine(item);
        }

        // Bounds grow even when InsertIntoLine merged the item into another node or left it out of
        // the line.
        this.ExpandBounds(item);
        this.RestorePosition();
    }

    /// <summary>
    /// Adds range of items.
    /// </summary>
    /// <param name="items">Items to add.</param>
    internal void InsertItems(List<PathNode2> items)
    {
        foreach (PathNode2 item in items)
        {
            this.InsertItem(item);
        }
    }

    /// <summary>
    /// Moves to next line.
    /// </summary>
    /// <returns>True, if successfully moved to new line, false otherwise.</returns>
    internal bool MoveToNextLine()
    {
        bool result;
        // Stays on the last line without moving, so callers use the false result to end their
        // loop; with no lines, -1 < -1 fails at once.
        if (this.currentLine < this.textLines.Count - 1)
        {
            result = true;
            this.currentLine++;
            // Reset to -1 so that AdvanceItem's pre-increment reads item 0.
            this.currentItem = -1;
        }
        else
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Moves to next item.
    /// </summary>
    /// <returns>True, if successfully moved to new item, false otherwise.</returns>
    internal bool AdvanceItem()
    {
        if (this.currentLine != -1)
        {
            List<PathNode2> line = this.textLines[this.currentLine];
            this.currentItem++;
            int count = line.Count;
            while (this.currentItem < count)
            {
                PathNode2 item = line[this.currentItem];
                ElementGroup hitTarget = item.GetHitTarget();
                // A node whose hit target holds no elements is replaced in the list by a new
                // EmptyShape, released and skipped; the line keeps its length, so indexes stay
                // valid.
                if (hitTarget != null && hitTarget.CountElements() == 0)
                {
                    item = new EmptyShape();
                    line[this.currentItem] = item;
                    item.ReleaseChain();
                }
                else if (!item.IsRemoved())
                {
                    // Stops on the first node that was neither emptied nor removed; on a false
                    // result, currentItem is left at the line's count.
                    return true;
                }

                this.currentItem++;
            }
        }

        return false;
    }

    internal void RemoveItem(PathNode2 item)
    {
        List<PathNode2> line = null;
        for (int i = 0; i < this.textLines.Count; i++)
        {
            line = this.textLines[i];
            // Matches a line by exact float equality between the item's location Y and that of the
            // line's first item.
            if (line.Count > 0 && item.GetLocation().Y.Equals(line[0].GetLocation().Y))
            {
                break;
            }
        }

        // With no lines at all, line stays null and no removal happens.
        line?.Remove(item);
    }

    /// <summary>
    /// Resets the position.
    /// </summary>
    internal void ResetPosition()
    {
        this.currentLine = -1;
        this.currentItem = -1;
    }

    internal void ClearLines()
    {
        this.textLines.Clear();
    }

    internal void ExpandBounds(PathNode2 item)
    {
        // Also true for a zero-width or zero-height box, so a degenerate first item is replaced by
        // the next one.
        if (this.totalBounds.IsEmpty)
        {
            this.totalBounds = item.GetBounds2();
            return;
        }

        var itemRectangle = item.GetBounds2();
        // Each side is tested separately; for example, bounds X=10 and Width=20 (right 30) with an
        // item whose left is 5 give Width 25 and X 5, keeping the right edge at 30.
        if (itemRectangle.Left < this.totalBounds.Left)
        {
            this.totalBounds.Width += this.totalBounds.Left - item.GetBounds2().Left;
            this.totalBounds.X = item.GetBounds2().X;
        }

        itemRectangle = item.GetBounds2();
        if (itemRectangle.Right > this.totalBounds.Right)
        {
            this.totalBounds.Width += item.GetBounds2().Right - this.totalBounds.Right;
        }

        itemRectangle = item.GetBounds2();
        if (itemRectangle.Top < this.totalBounds.Top)
        {
            this.totalBounds.Height += this.totalBounds.Top - item.GetBounds2().Top;
            this.totalBounds.Y = item.GetBounds2().Y;
        }

        itemRectangle = item.GetBounds2();
        if (itemRectangle.Bottom > this.totalBounds.Bottom)
        {
            this.totalBounds.Height += item.GetBounds2().Bottom - this.totalBounds.Bottom;
        }
    }

    /// <summary>
    /// Recalculates the bounds of all items.
    /// </summary>
    internal void RecalculateBounds()
    {
        List<List<PathNode2>> lines = this.textLines;
        int lineIndex;
        int startItemIndex;
        // Seeds bounds from the first live, non-empty item and gets the position just after it;
        // when no such item exists, the empty rectangle is stored.
        if (!this.FindFirstBounds(lines, out lineIndex, out startItemIndex, out RectangleF bounds))
        {
            // All fragments are already processed.
            this.totalBounds = bounds;
            return;
        }

        {
            int endItemIndex = startItemIndex;
            // count indexes the last line; each pass takes one line from the front and one from
            // the back until they meet, which gives the same union as a front-to-back scan.
            int count = lines.Count - 1;
            for (; lineIndex < count;count--)
            {
                var line = lines[lineIndex];
                this.IncludeLineBounds(line, endItemIndex, ref bounds);
                lineIndex++;
                endItemIndex = 0;
                line = lines[count];
                this.IncludeLineBounds(line, endItemIndex, ref bounds);
                endItemIndex = 0;
            }

            // An odd number of remaining lines leaves one middle line; when the seed was the last
            // item of the last line, lineIndex exceeds count and nothing more is read.
            if (lineIndex == count)
            {
                var line = lines[lineIndex];
                this.IncludeLineBounds(line, endItemIndex, ref bounds);
            }
        }

        this.totalBounds = bounds;
    }

    private bool FindFirstBounds(List<List<PathNode2>> lines, out int lineIndex, out int startItemIndex, out RectangleF bounds)
    {
        bounds = new RectangleF();
        lineIndex = -1;
        startItemIndex = -1;
        for (int index = 0; index < lines.Count; index++)
        {
            List<PathNode2> line = lines[index];
            for (int i = 0; i < line.Count; ++i)
            {
                var item = line[i];
                if (!item.IsRemoved())
                {
                    if (!item.GetBounds2().IsEmpty)
                    {
                        bounds = item.GetBounds2();
                        // When the seed is the last item of its line, the scan resumes at item 0
                        // of the following line.
                        if (i == line.Count - 1)
                        {
                            lineIndex = index + 1;
                            startItemIndex = 0;
                        }
                        else
                        {
                            lineIndex = index;
                            startItemIndex = i + 1;
                        }

                        return true;
                    }
                }
            }
        }

        if (lineIndex == -1)
        {
            return false;
        }

        return true;
    }

    private void IncludeLineBounds(List<PathNode2> items, int startItemIndex, ref RectangleF bounds)
    {
        int endItemIndex = items.Count - 1;
        // Reads the line from both ends toward the middle; an empty line gives endItemIndex -1 and
        // reads nothing.
        while (startItemIndex < endItemIndex)
        {
            this.IncludeItemBounds(ref bounds, items[startItemIndex]);
            startItemIndex++;
            this.IncludeItemBounds(ref bounds, items[endItemIndex]);
            endItemIndex--;
        }

        if (startItemIndex == endItemIndex)
        {
            this.IncludeItemBounds(ref bounds, items[endItemIndex]);
        }
    }

    private void IncludeItemBounds(ref System.Drawing.RectangleF bounds, PathNode2 item)
    {
        if (item.IsRemoved())
        {
            return; // removed items shouldn't be included in bounds
        }

        var itemBoundsF = item.GetBounds2();
        // Empty item boxes do not stretch the union.
        if (itemBoundsF.IsEmpty)
        {
            return;
        }

        float x = bounds.X;
        float y = bounds.Y;
        float right = x + bounds.Width;
        float bottom = y + bounds.Height;
        bool unchanged = true;

        if (x > itemBoundsF.X)
        {
            x = itemBoundsF.X;
            unchanged = false;
        }

        if (right < itemBoundsF.X + itemBoundsF.Width)
        {
            right = itemBoundsF.X + itemBoundsF.Width;
            unchanged = false;
        }

        if (y > itemBoundsF.Y)
        {
            y = itemBoundsF.Y;
            unchanged = false;
        }

        if (bottom < itemBoundsF.Y + itemBoundsF.Height)
        {
            bottom = itemBoundsF.Y + itemBoundsF.Height;
            unchanged = false;
        }

        if (!unchanged)
        {
            bounds = new System.Drawing.RectangleF(x, y, right - x, bottom - y);
        }
    }

    internal bool RemoveTemporaryItems()
    {
        // When the layout engine reports visible, no items are removed.
        if (TextMeasureContext.GetCurrent().GetLayoutEngine().GetVisible())
            return false;
        bool removeItems = false;           
        for (int i = this.GetLineCount() - 1; i >= 0; i--)
        {
            var list = this[i];
            for (int k = list.Count - 1; k >= 0; k--)
            {
                // && binds tighter than ||, so the second label test removes matching nodes of any
                // type, while the first also needs a ShapeElement3 whose style passes
                // HasSpaceGlyph.
                if (list[k].GetLabel() == StringDecoder2.GetString(1580706615) && list[k] is ShapeElement3 && LayoutMath.HasSpaceGlyph(((ShapeElement3)list[k]).GetStyle()) || list[k].GetLabel() == StringDecoder2.GetString(1580706464))
                {
                    list.RemoveAt(k);
                }
            }

            // Empty lines are dropped; walking lines from the end keeps the indexes valid.
            if (list.Count == 0)
                this.textLines.RemoveAt(i);
            else this[i] = list;
        }

        return removeItems;
    }

    internal void AddNewLine(PathNode2 item)
    {
        List<PathNode2> new_list = new List<PathNode2>(1) { item };
        this.textLines.Add(new_list);
    }

    internal bool TryAppendToLine(PathNode2 item)
    {
        // Called with the cursor on a line that has no live item.
        bool b = this.textLines.Count == 1;

        if (b)
        {
            this.textLines[this.currentLine].Add(item);
            return b;
        }
        else
        {
            // With several lines, the dead line is deleted and currentLine steps back by one, so
            // the caller's MoveToNextLine revisits this index, which now holds the following line.
            this.textLines.RemoveAt(this.currentLine);
            this.currentLine -= 1;
            return b;
        }
    }

    private void InsertIntoLine(PathNode2 item, bool isPostCheckEnabled, bool isDotOrHyphen)
    {
        GridCursor cursor = default(GridCursor);
        List<PathNode2> list = this.textLines[this.currentLine];

        bool hasAdded = false;
        PathNode2 existing = null;

        do
        {
            // Starts at the live item InsertItem matched and moves right via AdvanceItem, so items
            // are kept in ascending X.
            existing = list[this.currentItem];

            ScriptedAtom parent = existing.GetParentContainer();
            if (parent != null)
            {
                // With a parent container, the item goes before the current node as soon as any
                // cursor of the parent lies to its right; this path returns directly and skips the
                // merge check below.
                foreach (GridCursor elem in parent)
                {
                    cursor = elem;
                    if (item.GetLocation().X < cursor.GetCurrent().GetLocation().X)
                    {
                        list.Insert(this.currentItem, item);
                        return;
                    }
                }
            }
            else
            {
                if (item.GetLocation().X < existing.GetLocation().X)
                {
                    list.Insert(this.currentItem, item);
                    hasAdded = true;
                    break;
                }

                if (LayoutMath.NearlyEqual(item.GetLocation().X, existing.GetLocation().X))
                {
                    string firstTrimmedText = existing.GetLabel().TrimEnd();
                    string secondTrimmedText = item.GetLabel().TrimEnd();
                    // A single Thai mark (after trailing spaces are trimmed) on either side places
                    // the new item before the existing one.
                    if (firstTrimmedText.Length == 1 && ColumnNames.IsThaiMark(existing.GetLabel()[0]))
                    {
                        list.Insert(this.currentItem, item);
                        hasAdded = true;
                        break;
                    }

                    if (secondTrimmedText.Length == 1 && ColumnNames.IsThaiMark(item.GetLabel()[0]))
                    {
                        list.Insert(this.currentItem, item);
                        hasAdded = true;
                        break;
                    }

                    if (isDotOrHyphen)
                    {
                        // When trying to insert something at the same X, but not in place - move to the right
                        System.Drawing.PointF itemLocation = item.GetLocation();
                        itemLocation.X += 0.075f;
                        item.SetLocation(itemLocation);
                        break;
                    }

                    // Example: an existing height of 0.5 and an item height of 6 give a ratio of
                    // 12, above 10, so the item is appended at the line end instead of arranged.
                    if (existing.GetBounds2().Height < 1)
                    {
                        if (item.GetBounds2().Height / existing.GetBounds2().Height > 10)
                        {
                            break;
                        }
                    }

                    // ArrangeItem inserts only when NeedsSeparation says so; otherwise the item is
                    // not put into the line, though hasAdded still blocks the append below.
                    ArrangeItem(item);
                    hasAdded = true;
                    break;
                }
            }
        }
        while (this.AdvanceItem());

        // Reached when no node lay to the right of the item, or after the nudge or height-ratio
        // breaks; the item then goes to the end of the line.
        if (!hasAdded)
        {
            bool merged = false;
            if (isPostCheckEnabled)
            {
                // Only the line's last node is a merge candidate, and merging needs both that node
                // and the item to be ShapeElement3.
                var last = list[list.Count - 1] as ShapeElement3;
                var lastDot = item as ShapeElement3;
                if (last != null && lastDot != null)
                {
                    merged = this.TryMergeRuns(last, lastDot);
                }

                // A merged item's bounds are cleared and the item is not added, since the previous
                // node now covers it.
                if (merged)
                    lastDot.ClearBounds();

            }

            if (!merged)
                list.Add(item);
        }
    }

    /// <summary>
    /// Determines whether two fonts are equal.
    /// <param name="first">First font.</param>
    /// <param name="second">Second font.</param>
    /// </summary>
    internal static bool AreFormatsEqual(TextFont first, TextFont second)
    {
        if (first == null || second == null)
        {
            return first == second;
        }

        // Fonts match by name, style, size and flags; size uses Equals, so it must match exactly.
        return first.GetFont().GetName() == second.GetFont().GetName() &&
               first.GetStyle() == second.GetStyle() &&
               first.GetSize().Equals(second.GetSize()) &&
               first.GetFlags() == second.GetFlags();
    }

    internal static bool IsWithinInflatedBounds(RectangleF outer, RectangleF inner, TextFont font)
    {
        var inflated = outer;
        // The margin is 0.5 without a font; otherwise it is the smaller of a tenth of the font
        // size and 40 percent of the outer width, e.g. size 12 and width 2 give min(1.2, 0.8) =
        // 0.8.
        float infl =0.5f;
        if (font != null)
        {
            var check = (font.GetSize() * 0.1f);
            if (check < outer.Width * 0.4f)
                infl = check;
            else infl = outer.Width * 0.4f;
        }
            inflated.Inflate(infl, infl);
        return inflated.Contains(inner);
    }

    /// <summary>
    /// Checks adjacent TextLines for ability to merge. If able and setting enabled, merges with previous TextLine
    /// </summary>
    /// <param name="previous">Previous TextLine</param>
    /// <param name="next">Next TextLine</param>
    internal bool TryMergeRuns(ShapeElement3 previous, ShapeElement3 next)
    {
        TextLayoutSettings settings = TextMeasureContext.GetCurrent().GetLayoutEngine();
        // By operator precedence, no merging happens with Raw alignment or visible settings under
        // Default mode, or with Default alignment under Flatten mode.
        if ((settings.GetAlignment() == DisplayMode4.Raw || settings.GetVisible()) && settings.GetMode() == AlignMode2.Default || settings.GetAlignment() == DisplayMode4.Default && settings.GetMode() == AlignMode2.Flatten)
            return false;              
        bool result = false;
        if (AreFormatsEqual(previous.GetPathStyle(), next.GetPathStyle()))
        {
            if (previous.IsSelected3() == next.IsSelected3())
            {
                // The horizontal gap must be smaller than a space in the previous node's style;
                // overlapping nodes give a negative gap and pass.
                if (next.GetBounds2().Left - previous.GetBounds2().Right <
                    LayoutMath.GetSpaceWidth(previous.GetPathStyle()))
                {
                    // Refuses only when next lies inside the inflated previous box while previous
                    // does not lie inside the inflated next box.
                    if (!IsWithinInflatedBounds(previous.GetBounds2(), next.GetBounds2(), previous.GetPathStyle()) ||
                        IsWithinInflatedBounds(next.GetBounds2(), previous.GetBounds2(), previous.GetPathStyle()))
                    {
                        if (next.GetZoom().Equals(previous.GetZoom()))
                        {
                            if (settings.GetAlignment() == DisplayMode4.Raw && settings.GetMode() == AlignMode2.Default)
                            {
                                if (!ElementKey.AreEqual(previous.GetModel().GetKey(), next.GetModel().GetKey()) || !previous.GetScaleFactor().Equals(next.GetScaleFactor()))
                                {
                                    return false;
                                }
                            }
                            if (settings.GetAlignment() == DisplayMode4.Default && settings.GetMode() == AlignMode2.Default)
                                return false;
                            // previous absorbs next's bounds; the caller then clears next and
                            // keeps it out of the line.
                            previous.MergeBounds(next);
                            result = true;
                        }
                    }
                }
            }
        }
        return result;
    }

    internal void ArrangeItem(PathNode2 item)
    {
        this.ShiftItemRight(item);
    }

    internal void ShiftItemRight(PathNode2 item)
    {
        if (this.NeedsSeparation(item))
        {
            // Each pass puts the item 0.025 to the right of the node under the cursor and moves
            // on, until the X values no longer nearly match or the line ends.
            while (LayoutMath.NearlyEqual(item.GetLocation().X, this.GetCurrentItem().GetLocation().X))
            {
                PointF loc = new PointF(this.GetCurrentItem().GetLocation().X + 0.025f, item.GetLocation().Y);
                item.SetLocation(loc);
                if (this.AdvanceItem() == false)
                    break;
            }

            // If AdvanceItem ran off the end, currentItem equals the line's count and Insert
            // appends.
            this.textLines[this.currentLine].Insert(this.currentItem, item);
        }
    }

    internal bool NeedsSeparation(PathNode2 item)
    {
        if (item is DrawingGroup || item is ElementGroup)
        return true;

        ShapeElement3 current = this.GetCurrentItem() as ShapeElement3;

        bool isSelected = false;
        if (current != null)
            isSelected = current.IsSelected3();
        
        // A selected current node or a different label keeps the item separate; the same label on
        // an unselected node does not.
        if (isSelected || this.GetCurrentItem().GetLabel() != item.GetLabel())
            return true;
        

        return false;
    }


    /// <summary>
    /// Direct line access; the setter replaces a whole line without touching the bounds or the
    /// cursor.
    /// </summary>
    internal List<PathNode2> this[int index]
    {
        get
        {
            return this.textLines[index];
        }

        set { this.textLines[index] = value; }
    }

    internal GridCursor GetCursor()
    {
        return new GridCursor(this.currentLine, this.currentItem, this);
    }

    internal PathNode2 GetCurrentItem()
    {
        // Needs a valid cursor; at -1 the list indexer throws ArgumentOutOfRangeException.
        return this.textLines[this.currentLine][this.currentItem];
    }

    internal int GetLineCount()
    {
        return this.textLines.Count;
    }

    internal System.Drawing.RectangleF GetBounds()
    {
        if (this.totalBounds.IsEmpty)
        {
            this.RecalculateBounds();
        }

        return this.totalBounds;
    }

    internal void ResetBounds()
    {
        this.totalBounds = RectangleF.Empty;
    }

    internal double ComputeSpacing()
    {
        List<double> diffs = new List<double>();

        for (var i = 0; i < this.GetLineCount(); ++i)
        {
            var line = this.textLines[i];
            if (line.Count > 1)
            {  
                for (var j = 1; j < line.Count; ++j)
                {
                    PathNode2 item = line[j - 1];
                    PathNode2 prItem = line[j];
                    // Gaps are measured between neighbors in list order on each line.
                    double diff = LayoutMath.HorizontalGapBetween(item, prItem);

                    //in some cases the distance between things is large e.g. bbox on page margins, seems to be easier just not to 
                    // take these cases into account
                    if (diff < 1) diffs.Add(diff);
                }
            }
        }

        double standart_deviation = 0.0, mean = 0.0;
        // With no gap below 1, mean and deviation stay 0 and the result is 0.
        if (diffs.Count != 0)
            Statistics.MeanAndStdDev(diffs, out mean, out standart_deviation);

        // The threshold is the mean plus 1.8 deviations; for example, gaps that are all 0.3 give a
        // deviation of 0 and a result of 0.3.
        return mean + 1.8f * standart_deviation;
    }
}
