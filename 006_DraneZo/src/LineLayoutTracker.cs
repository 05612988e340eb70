/*
 * Groups layout items into lines: each inner list holds items that share a baseline, insertion
 * keeps lines ordered top to bottom, and items within a line run left to right by X. Insertion
 * walks the lines with a shared cursor (groupIndex, itemIndex, -1 meaning before the start), which
 * InsertItemWithOptions saves and restores around its walk so callers keep their position. Moving
 * to an item hides items whose layout info is empty and skips flagged ones, so most passes see
 * only visible items. A bounding rectangle of all items grows as items arrive and is rebuilt on
 * demand once reset.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

internal sealed class LineLayoutTracker
{
    /// <summary>
    /// -1 means the cursor sits before the first line; MoveToNextGroup advances it.
    /// </summary>
    private int groupIndex = -1;
    /// <summary>
    /// -1 means before the first item of the current line; it goes back to -1 on each line change.
    /// </summary>
    private int itemIndex = -1;
    private readonly System.Collections.Generic.List<System.Collections.Generic.List<LayoutItem3>> groups = new System.Collections.Generic.List
    <System.Collections.Generic.List<LayoutItem3>>();
    /// <summary>
    /// Saved cursors are pushed group first, so RestoreCursor pops the item index first; every
    /// SaveCursor needs a matching RestoreCursor.
    /// </summary>
    private readonly System.Collections.Generic.Stack<int> cursorStack = new System.Collections.Generic.Stack
    <int>();

    /// <summary>
    /// Union of item bounds; an empty value means unknown and is rebuilt by Bounds().
    /// </summary>
    private System.Drawing.RectangleF bounds;
    internal LineLayoutTracker()
    {
        ResetCursor();
    }

    /// <summary>
    /// Drops flagged items from every line and removes lines left empty. Both lists are walked
    /// backward so RemoveAt never shifts an index still to be visited. Returns true only when a
    /// whole line was removed, not when only items were.
    /// </summary>
    internal bool RemoveEmptyGroups()
    {
        bool flag = false;

        for (int i = GroupCount() - 1; i >= 0; i--)
        {
            System.Collections.Generic.List<LayoutItem3> list = groups[i];
            for (int j = list.Count - 1; j >= 0; j--)
            {
                LayoutItem3 item = list[j];
                if (item != null && item.IsFlagged())
                {
                    list.RemoveAt(j);
                }
            }

            if (list.Count == 0)
            {
                groups.RemoveAt(i);
                flag = true;
            }
        }

        return flag;
    }

    internal void SaveCursor()
    {
        cursorStack.Push(groupIndex);
        cursorStack.Push(itemIndex);
    }

    internal void RestoreCursor()
    {
        itemIndex = cursorStack.Pop();
        groupIndex = cursorStack.Pop();
    }

    internal void AddGroup(System.Collections.Generic.List<LayoutItem3> group)
    {
        groups.Add(group);
    }

    internal void InsertItem(LayoutItem3 item)
    {
        InsertItemWithOptions(item, false);
    }

    /// <summary>
    /// Compares the item with the first visible item of each line and stops at the first line that
    /// matches or lies below the item.
    /// </summary>
    internal void InsertItemWithOptions(LayoutItem3 item, bool mergeAdjacent)
    {
        // With line tolerance on, only the tight 0.15 check on location Y counts, and the looser
        // check on bounds Y is skipped.
        bool flag = AppContext.Current().GetExportOptions().IsLineTolerant();
        // The walk below resets and moves the cursor, so the caller's position is saved here and
        // restored at the end.
        SaveCursor();

        bool inserted = false;
        ResetCursor();
        while (MoveToNextGroup())
        {
            // The line has no visible item: with only one line the item joins it, otherwise the
            // line is dropped and the walk goes on.
            if (!MoveToNextItem())
            {
                inserted = TryAppendToGroup(item);
                if (inserted)
                {
                    break;
                }
                continue;
            }

            LayoutItem3 current = groups[groupIndex][itemIndex];

            // Default tolerance for bounds Y; a lone diacritic uses a third of its font size
            // instead, e.g. size 12 gives 3.96.
            float tolerance = 1.5F;
            if (item.GetLabel().Length == 1)
            {
                char ch = item.GetLabel()[0];
                if (ArrayHelper.IsDiacritic(ch))
                {
                    tolerance = item.GetFontSize() * 0.33F;
                }
            }

            if (TextBlockGeometry.WithinTolerance(item.GetLocation().Y, current.GetLocation().Y, 0.15F)
                || !flag
                && TextBlockGeometry.WithinTolerance(item.GetBounds2().Y, current.GetBounds2().Y, tolerance))
            {
                bool isContour = item is ContourMarker || current is ContourMarker;
                InsertIntoGroup(item, mergeAdjacent, isContour);
                inserted = true;
                break;
            }
            else if (item.GetBounds2().Y < current.GetBounds2().Y)
            {
                // The item lies above this line, so a new line holding only the item goes in front
                // of it.
                System.Collections.Generic.List<LayoutItem3> newGroup = new System.Collections.Generic.List<LayoutItem3>();
                newGroup.Add(item);
                groups.Insert(groupIndex, newGroup);
                inserted = true;
                break;
            }
        }

        // No line matched and none lay below, so the item starts a new last line.
        if (!inserted)
        {
            AddNewGroup(item);
        }

        // Bounds grow even when InsertIntoGroup ends up not placing the item.
        ExpandBounds(item);

        RestoreCursor();
    }

    /// <summary>
    /// Inserts in list order; each call rescans the lines from the top.
    /// </summary>
    internal void InsertAll(System.Collections.Generic.List<LayoutItem3> items)
    {
        foreach (LayoutItem3 item in items)
        {
            InsertItem(item);
        }
    }

    /// <summary>
    /// At the last line this returns false and leaves the cursor alone. On success the item index
    /// goes back to -1, so MoveToNextItem starts at the line's first item.
    /// </summary>
    internal bool MoveToNextGroup()
    {
        bool flag;
        if (groupIndex < groups.Count - 1)
        {
            flag = true;
            groupIndex++;
            itemIndex = -1;
        }
        else
        {
            flag = false;
        }

        return flag;
    }

    /// <summary>
    /// Advances to the next unflagged item in the current line. Once the line runs out it returns
    /// false with itemIndex equal to the line's count. With no line selected it returns false
    /// without moving.
    /// </summary>
    internal bool MoveToNextItem()
    {
        if (groupIndex != -1)
        {
            System.Collections.Generic.List<LayoutItem3> list = groups[groupIndex];

            itemIndex++;

            int count = list.Count;
            while (itemIndex < count)
            {
                LayoutItem3 item = list[itemIndex];

                ShapeGroup2 shapes = item.GetLayoutInfo();
                // An item whose layout info has no elements is swapped in place for a hidden
                // placeholder and skipped.
                if (shapes != null && shapes.CountElements() == 0)
                {
                    item = new PlaceholderEnumerator();
                    list[itemIndex] = item;
                    item.MarkHidden();
                }
                else if (!item.IsFlagged())
                {
                    return true;
                }

                itemIndex++;
            }
        }

        return false;
    }

    /// <summary>
    /// Looks for the line whose first item has exactly the item's location Y and removes the item
    /// from it by equality. If no line matches, the last line is the one tried, and with no lines
    /// nothing happens.
    /// </summary>
    internal void RemoveItem(LayoutItem3 item)
    {
        System.Collections.Generic.List<LayoutItem3> list = null;
        for (int i = 0; i < groups.Count; i++)
        {
            list = groups[i];
            if (list.Count > 0)
            {
                float y = item.GetLocation().Y;
                if (y.Equals(list[0].GetLocation().Y))
                {
                    break;
                }
            }
        }

        if (list != null)
        {
            list.Remove(item);
        }
    }

    internal void ResetCursor()
    {
        groupIndex = itemIndex = -1;
    }

    /// <summary>
    /// Empties the lines but leaves the cursor and bounds as they are.
    /// </summary>
    internal void Clear()
    {
        groups.Clear();
    }

    /// <summary>
    /// Grows bounds edge by edge to cover the item, e.g. bounds (10,10,20,5) and an item at X 5
    /// give X 5 and width 25, keeping the right edge at 30. Empty bounds are replaced by the item's
    /// bounds.
    /// </summary>
    internal void ExpandBounds(LayoutItem3 item)
    {
        if (bounds.IsEmpty)
        {
            bounds = item.GetBounds2();
            return;
        }

        System.Drawing.RectangleF itemBounds = item.GetBounds2();
        if (itemBounds.Left < bounds.Left)
        {
            bounds.Width = bounds.Width + (bounds.Left - itemBounds.Left);
            bounds.X = itemBounds.X;
        }

        itemBounds = item.GetBounds2();
        if (itemBounds.Right > bounds.Right)
        {
            bounds.Width += itemBounds.Right - bounds.Right;
        }

        itemBounds = item.GetBounds2();
        if (itemBounds.Top < bounds.Top)
        {
            bounds.Height += bounds.Top - itemBounds.Top;
            bounds.Y = itemBounds.Y;
        }

        itemBounds = item.GetBounds2();
        if (itemBounds.Bottom > bounds.Bottom)
        {
            bounds.Height += itemBounds.Bottom - bounds.Bottom;
        }
    }

    /// <summary>
    /// The first visible item seeds the rectangle and every later item is unioned in. With no
    /// visible item the bounds become empty, so Bounds() tries again on its next call.
    /// </summary>
    internal void RecalculateBounds()
    {
        System.Drawing.RectangleF result = System.Drawing.RectangleF.Empty;
        int startGroup = -1;
        int startItem = -1;
        var allGroups = groups;
        if (!FindFirstVisible(allGroups, out startGroup, out startItem, out result))
        {
            this.bounds = result;
            return;
        }

        int index2 = startItem;
        int index1 = startGroup;
        int index4 = allGroups.Count - 1;
        // Lines are taken in pairs from both ends toward the middle, and each line from index1 to
        // index4 is visited once. Only the first line starts at startItem; every other starts at
        // 0.
        while (index1 < index4)
        {
            System.Collections.Generic.List<LayoutItem3> group = allGroups[index1];
            UnionGroup(group, index2, ref result);
            index1++;
            index2 = 0;

            group = allGroups[index4];
            UnionGroup(group, index2, ref result);
            index2 = 0;

            index4--;
        }
        // An odd count leaves one middle line; index2 is still startItem if the loop never ran.
        if (index1 == index4)
        {
            System.Collections.Generic.List<LayoutItem3> group = allGroups[index1];
            UnionGroup(group, index2, ref result);
        }

        this.bounds = result;
    }

    /// <summary>
    /// Visible means unflagged with non-empty bounds. The start points just past the seed and rolls
    /// to item 0 of the next line when the seed ends its line; that line may lie past the end, in
    /// which case nothing more is unioned.
    /// </summary>
    private bool FindFirstVisible(System.Collections.Generic.List<System.Collections.Generic.List<LayoutItem3>> allGroups, out int startGroup,
    out int startItem, out System.Drawing.RectangleF result)
    {
        result = System.Drawing.RectangleF.Empty;
        startGroup = -1;
        startItem = -1;

        for (int i = 0; i < allGroups.Count; i++)
        {
            System.Collections.Generic.List<LayoutItem3> list = allGroups[i];
            for (int j = 0; j < list.Count; j++)
            {
                LayoutItem3 item = list[j];
                if (!item.IsFlagged() && !item.GetBounds2().IsEmpty)
                {
                    result = item.GetBounds2();
                    if (j == list.Count - 1)
                    {
                        startGroup = i + 1;
                        startItem = 0;
                    }
                    else
                    {
                        startGroup = i;
                        startItem = j + 1;
                    }

                    return true;
                }
            }
        }

        if (startGroup == -1)
        {
            return false;
        }
        
        return true;
    }

    /// <summary>
    /// Unions items from start to the line's end, pairing from both ends; a start beyond the last
    /// item unions nothing.
    /// </summary>
    private void UnionGroup(System.Collections.Generic.List<LayoutItem3> group, int start, ref System.Drawing.RectangleF result)
    {
        int end = group.Count - 1;
        while (start < end)
        {
            UnionItem(ref result, group[start]);
            start++;

            UnionItem(ref result, group[end]);
            end--;
        }
        if (start == end)
        {
            UnionItem(ref result, group[end]);
        }
    }

    /// <summary>
    /// Skips flagged and empty items and otherwise widens result to hold both, e.g. (0,0,10,10)
    /// with item (5,5,10,2) gives (0,0,15,10). A new rectangle is built only when an edge moved.
    /// </summary>
    private void UnionItem(ref System.Drawing.RectangleF result, LayoutItem3 item)
    {
        if (item.IsFlagged())
        {
            return;
        }

        System.Drawing.RectangleF itemBounds = item.GetBounds2();
        if (itemBounds.IsEmpty)
        {
            return;
        }

        System.Drawing.RectangleF rect = item.GetBounds2();
        bool unchanged = true;

        float left = result.X;
        if (left > rect.X)
        {
            left = rect.X;
            unchanged = false;
        }

        float right = result.X + result.Width;
        float rectRight = rect.X + rect.Width;
        if (right < rectRight)
        {
            right = rectRight;
            unchanged = false;
        }

        float top = result.Y;
        if (top > rect.Y)
        {
            top = rect.Y;
            unchanged = false;
        }

        float bottom = result.Y + result.Height;
        float rectBottom = rect.Y + rect.Height;
        if (bottom < rectBottom)
        {
            bottom = rectBottom;
            unchanged = false;
        }

        if (!unchanged)
        {
            result = new System.Drawing.RectangleF(left, top, right - left, bottom - top);
        }
    }

    /// <summary>
    /// Outside raw mode, drops items whose label equals one table string and that are block
    /// wrappers with a zero-width-space font, and items whose label equals a second table string.
    /// Lines left empty are then removed; raw mode leaves everything in place.
    /// </summary>
    internal bool RemoveHiddenItems()
    {
        if (AppContext.Current().GetExportOptions().IsRawMode())
        {
            return false;
        }

        bool flag = false;
        
        // Walks backward so removals don't shift indexes still to be visited.
        for (int i = GroupCount() - 1; i >= 0; i--)
        {
            System.Collections.Generic.List<LayoutItem3> list = this[i];
            for (int j = list.Count - 1; j >= 0; j--)
            {
                if (list[j].GetLabel() == 
                StringTable5.Lookup(-844756260)
                 
                    && list[j] is BlockWrapper
                    && TextBlockGeometry.HasZeroSpaceWidth(((BlockWrapper)list[j]).GetTextFont())

                    || list[j].GetLabel()
                     == 
                    StringTable5.Lookup(-844753847)
                   )
                {
                    list.RemoveAt(j);
                }
            }

            if (list.Count == 0)
            {
                groups.RemoveAt(i);
            }
            else
            {
                this[i] = list;
            }
        }

        return flag;
    }

    internal void AddNewGroup(LayoutItem3 item)
    {
        System.Collections.Generic.List<LayoutItem3> list = new System.Collections.Generic.List<LayoutItem3>(1);
        list.Add(item);
        groups.Add(list);
    }

    /// <summary>
    /// Called when the cursor's line has no visible item. With a single line the item is added and
    /// true is returned. Otherwise that line is removed and groupIndex steps back one, so the next
    /// MoveToNextGroup lands on the line that slid into its slot.
    /// </summary>
    internal bool TryAppendToGroup(LayoutItem3 item)
    {
        bool flag = groups.Count == 1;
        if (flag)
        {
            System.Collections.Generic.List<LayoutItem3> list = groups[groupIndex];
            list.Add(item);
        }
        else
        {
            groups.RemoveAt(groupIndex);
            groupIndex--;
        }

        return flag;
    }

    /// <summary>
    /// Walks from the cursor's visible item and puts the item before the first item to its right.
    /// When X values are close, a Thai mark on either side goes before the current item, and a
    /// contour marker is nudged 0.075 right and sent to the end. An item over ten times taller than
    /// a current item under 1 high also goes to the end, and any other case goes to SnapItem.
    /// </summary>
    private void InsertIntoGroup(LayoutItem3 item, bool mergeAdjacent, bool isContour)
    {
        System.Collections.Generic.List<LayoutItem3> list = groups[groupIndex];
        bool flag = false;
        do
        {
            LayoutItem3 current = list[itemIndex];

            // A block with style info is checked entry by entry: the item goes before it if it
            // lies left of any entry, otherwise continue moves on via MoveToNextItem.
            ScriptTextBlock styleInfo = current.GetStyleInfo();
            if (styleInfo != null)
            {
                foreach (PositionedItem entry in styleInfo)
                {
                    if (item.GetLocation().X < entry.GetItem().GetLocation().X)
                    {
                        list.Insert(itemIndex, item);
                        return;
                    }
                }

                continue;
            }

            if (item.GetLocation().X < current.GetLocation().X)
            {
                list.Insert(itemIndex, item);
                flag = true;
                break;
            }

            if (TextBlockGeometry.AreClose(item.GetLocation().X, current.GetLocation().X))
            {
                string currentText = current.GetLabel().TrimEnd();
                string itemText = item.GetLabel().TrimEnd();

                if (currentText.Length == 1 && ColumnLetters.IsThaiMark(current.GetLabel()[0]))
                {
                    list.Insert(itemIndex, item);
                    flag = true;
                    break;
                }
                else if (itemText.Length == 1 && ColumnLetters.IsThaiMark(item.GetLabel()[0]))
                {
                    list.Insert(itemIndex, item);
                    flag = true;
                    break;
                }
                else if (isContour)
                {
                    System.Drawing.PointF location = item.GetLocation();
                    location.X += 0.075F;

                    item.SetPosition(location);
                    break;
                }
                else if (current.GetBounds2().Height < 1F && item.GetBounds2().Height / current.GetBounds2().Height > 10F)
                {
                    break;
                }
                else
                {
                    SnapItem(item);
                    flag = true;
                    break;
                }

            }
        }
        while (MoveToNextItem());

        // Reached when no spot inside the line was chosen: the item is merged into the line's last
        // block if allowed, or appended.
        if (!flag)
        {
            bool merged = false;
            if (mergeAdjacent)
            {
                BlockWrapper last = list[list.Count - 1] as BlockWrapper;
                BlockWrapper next = item as BlockWrapper;
                if (last != null && next != null)
                {
                    merged = TryMerge(last, next);
                }

                if (merged)
                {
                    // TryMerge has appended this item's content to the last block, so the item
                    // itself is not added.
                    next.MarkMerged();
                }
            }

            if (!merged)
            {
                list.Add(item);
            }
        }
    }

    /// <summary>
    /// Two nulls count as equal and one null as different. Otherwise font name, style, size and
    /// weight must all match.
    /// </summary>
    internal static bool HaveSameStyle(StyledFont first, StyledFont second)
    {
        if (first == null || second == null)
        {
            return first == second;
        }

        return
        first.Font().GetName() == second.Font().GetName() &&
        first.Style() == second.Style() 
        &&
        first.Size().Equals(second.Size()) &&
        first.GetWeight() == second.GetWeight();
    }

    /// <summary>
    /// Checks that inner lies within outer inflated on every side. The inflation is a tenth of the
    /// font size, capped at 40% of outer's width, or 0.5 without a font; e.g. size 12 with width 2
    /// gives 0.8.
    /// </summary>
    internal static bool ContainsWithPadding(System.Drawing.RectangleF outer, System.Drawing.RectangleF inner, StyledFont font)
    {
        System.Drawing.RectangleF padded = outer;
        float padding = 0.5F;
        if (font != null)
        {
            float fontPadding = font.Size() * 0.1F;
            if (fontPadding < outer.Width * 0.4F)
            {
                padding = fontPadding;
            }
            else
            {
                padding = outer.Width * 0.4F;
            }
        }

        padded.Inflate(padding, padding);

        return padded.Contains(inner);
    }

    /// <summary>
    /// Appends second to first when options allow and both share style, orientation and rotation.
    /// The gap from first's right to second's left must be under one space width, and second must
    /// not sit inside first's padded box unless each holds the other. Returns whether the append
    /// happened.
    /// </summary>
    internal bool TryMerge(BlockWrapper first, BlockWrapper second)
    {
        ExportOptions2 options = AppContext.Current().GetExportOptions();
        // These option combinations turn merging off before any geometry is checked.
        if (((options.GetOutputMode() == OutputMode.Fixed || options.IsRawMode()) && options.GetMergeFlag() == BooleanFlag.False)
        || (options.GetOutputMode() == OutputMode.Flow && options.GetMergeFlag() == BooleanFlag.True))
        {
            return false;
        }

        bool flag = false;
        if (HaveSameStyle(first.GetFont(), second.GetFont()))
        {
            if (first.IsVertical() == second.IsVertical())
            {
                System.Drawing.RectangleF secondBounds = second.GetBounds2();
                if (secondBounds.Left - first.GetBounds2().Right < TextBlockGeometry.GetSpaceWidth(first.GetFont()))
                {
                    if ((!ContainsWithPadding(first.GetBounds2(), second.GetBounds2(), first.GetFont()) ||
                    ContainsWithPadding(second.GetBounds2(), first.GetBounds2(), first.GetFont())))
                    {
                        if (second.GetRotation().Equals(first.GetRotation()))
                        {
                            if (options.GetOutputMode() == OutputMode.Fixed && options.GetMergeFlag()
                             == BooleanFlag.False)
                            {
                                if (!ActionReader.ColorsEqual(first.GetBrush().GetColor(),
                                second.GetBrush().GetColor())
                                || !first.GetBackground().Equals(second.GetBackground()))
                                {
                                    return false;
                                }
                            }

                            if (options.GetOutputMode() == OutputMode.Flow && options.GetMergeFlag() == BooleanFlag.False)
                            {
                                return false;
                            }

                            first.Append(second);
                            flag = true;
                        }
                    }
                }
            }
        }

        return flag;
    }

    internal void SnapItem(LayoutItem3 item)
    {
        AlignItem(item);
    }

    /// <summary>
    /// When NeedsSeparator holds, the item moves 0.025 right for each following item at a close X,
    /// then goes before the first item that is not close. If the line runs out, itemIndex equals
    /// its count and Insert appends. Otherwise nothing is inserted, so a repeat of the current
    /// label at the same X is dropped.
    /// </summary>
    internal void AlignItem(LayoutItem3 item)
    {
        if (NeedsSeparator(item))
        {
            System.Collections.Generic.List<LayoutItem3> list;

            while (TextBlockGeometry.AreClose(item.GetLocation().X, CurrentItem().GetLocation().X))
            {
                System.Drawing.PointF shifted
                = new System.Drawing.PointF(item.GetLocation().X + 0.025F

                , item.GetLocation().Y);
                item.SetPosition(shifted);

                if (!MoveToNextItem())
                {
                    break;
                }
            }

            list = groups[groupIndex];
            list.Insert(itemIndex, item);
        }
    }

    /// <summary>
    /// Graphic items and shape groups never need it. Other items do when the current item is a
    /// vertical block or has a different label.
    /// </summary>
    internal bool NeedsSeparator(LayoutItem3 item)
    {
        if (!(item is GraphicItem) && !(item is ShapeGroup2))
        {
            BlockWrapper current
            = CurrentItem() as BlockWrapper;
            bool flag = false;
            if (current != null)
            {
                flag = current.IsVertical();
            }

            if (flag || CurrentItem().GetLabel() != item.GetLabel())
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// IndexerName exposes the indexer as GroupAt to languages that see it as a property; the
    /// setter replaces a whole line.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName
    ("GroupAt")]
    internal System.Collections.Generic.List<LayoutItem3> this[int index]
    {
        get
        {
            return groups[index];
        }
        set
        {
            groups[index] = value;
        }
    }

    internal PositionedItem GetCursor()
    {
        return new PositionedItem(groupIndex, itemIndex, this);
    }

    /// <summary>
    /// Valid only while the cursor sits on an item; at -1 or past the end the list indexer throws.
    /// </summary>
    internal LayoutItem3 CurrentItem()
    {
        return groups[groupIndex][itemIndex];
    }

    internal int GroupCount()
    {
        return groups.Count;
    }

    /// <summary>
    /// Recomputes lazily when bounds are empty, e.g. after ResetBounds.
    /// </summary>
    internal System.Drawing.RectangleF Bounds()
    {
        if (bounds.IsEmpty)
        {
            RecalculateBounds();
        }

        return bounds;
    }

    internal void ResetBounds()
    {
        bounds = System.Drawing.RectangleF.Empty;
    }

    /// <summary>
    /// Collects gaps under 1 between neighbouring items of each line and returns mean plus 1.8
    /// deviations, e.g. mean 0.3 and deviation 0.1 give 0.48. With no such gaps it returns 0.
    /// </summary>
    internal double ComputeSpacing()
    {
        System.Collections.Generic.List<double> gaps = new System.Collections.Generic.List<double>();

        for (int i = 0; i < GroupCount(); i++)
        {
            System.Collections.Generic.List<LayoutItem3> group = groups[i];
            if (group.Count > 1)
            {
                for (int j = 1; j < group.Count; j++)
                {
                    LayoutItem3 previous = group[j - 1];
                    LayoutItem3 next = group[j];
                    double gap = TextBlockGeometry.HorizontalGap(previous, next);
                    if (gap < 1)
                    {
                        gaps.Add(gap);
                    }
                }
            }
        }

        double mean = 0;
        double deviation = 0;
        if (gaps.Count != 0)
        {
            MathUtils.GetMeanAndDeviation(gaps, out mean, out deviation);
        }

        return mean + 1.8F * deviation;
    }
}
