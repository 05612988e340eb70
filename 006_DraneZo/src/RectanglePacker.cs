using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Indexes every leaf item twice: rows keyed by Top then Left, and columns keyed by Left then Top.
/// Both maps hold the same PositionedItem references. Every non-layout item is cast to ShapeGroup
/// by the packing passes.
/// </summary>
internal sealed class RectanglePacker
{
    /// <summary>
    /// Outer key is Left and inner key is Top, so a column is walked top to bottom by index.
    /// </summary>
    private SortedList<float, SortedList<float, PositionedItem>> columns = new SortedList<float, SortedList<float, PositionedItem>>();
    /// <summary>
    /// Outer key is Top and inner key is Left, so a row is walked left to right by index.
    /// </summary>
    private SortedList<float, SortedList<float, PositionedItem>> rows = new SortedList<float, SortedList<float, PositionedItem>>();
    /// <summary>
    /// Each step pushes a copy of the block, so a rejected step is undone by popping and the last
    /// accepted block comes back to the top.
    /// </summary>
    private Stack<List<List<PositionedItem>>> blocks = new Stack<List<List<PositionedItem>>>();
    /// <summary>
    /// Bounding boxes of accepted steps; the top is the current block's box.
    /// </summary>
    private Stack<RectangleF> bounds = new Stack<RectangleF>();

    #region Internal Usage Methods
    internal RectanglePacker(GroupLayout layout)
    {
        // Iterate over all items
        this.Collect(layout);
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Recurses into nested layouts, so only leaf items reach the maps.
    /// </summary>
    private void Collect(GroupLayout layout)
    {
        PositionedItem item;
        IStateMachine cursor = layout.AsCursor();
        while (cursor.IsOpen())
        {
            while (cursor.IsClosed())
            {
                // Get the current item
                item = cursor.Handle();
                // If this is a nested layout, iterate through it also
                if (item.GetItem() is GroupLayout)
                    this.Collect((GroupLayout)item.GetItem());
                // Otherwise add the values
                else
                {
                    // Add the values to the sorted lists
                    if (!this.rows.TryGetValue(item.GetItem().GetBounds2().Top, out SortedList<float, PositionedItem> row))
                    {
                        row = new SortedList<float, PositionedItem>();
                        this.rows.Add(item.GetItem().GetBounds2().Top, row);
                    }
                    // Keys are compared as exact floats. Only the first item at a given Top/Left
                    // is indexed; a later one at the same point joins it when the first holds a
                    // ShapeGroup.
                    if (row.TryGetValue(item.GetItem().GetBounds2().Left, out PositionedItem existing))
                    {
                        // Attach the item to the group placed at the same point
                        ShapeGroup group = existing.GetItem() as ShapeGroup;
                        if (group != null)
                            group.AddElement(item.GetItem());
                    }
                    else
                    {
                        // This is the only place items are indexed, which keeps rows and columns
                        // holding the same set of items.
                        row.Add(item.GetItem().GetBounds2().Left, item);
                        if (!this.columns.TryGetValue(item.GetItem().GetBounds2().Left, out SortedList<float, PositionedItem> column))
                        {
                            column = new SortedList<float, PositionedItem>();
                            this.columns.Add(item.GetItem().GetBounds2().Left, column);
                        }
                        column.Add(item.GetItem().GetBounds2().Top, item);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Seeds are taken in reading order, top then left. Every unflagged seed ends up in result as
    /// one group. Returns true only if some element was moved between groups.
    /// </summary>
    internal bool TryPackGroups(bool singleOnly, out GroupLayout result)
    {
        PositionedItem item;
        bool merged = false;
        result = new GroupLayout(false);
        // Iterate by rows
        for (int rowIndex = 0; rowIndex < this.rows.Count; rowIndex++)
        {
            SortedList<float, PositionedItem> row = this.rows.Values[rowIndex];
            for (int index = 0; index < row.Count; index++)
            {
                // Get the current item
                item = row.Values[index];
                // If this item is not merged
                if (!item.GetItem().IsFlagged())
                {
                    this.blocks.Push(new List<List<PositionedItem>> { new List<PositionedItem> { item } });
                    this.bounds.Push(item.GetItem().GetBounds2());
                    bool repeated = this.IsRepeatedSymbol((ShapeGroup)item.GetItem());
                    // Get as many columns as possible
                    if ((singleOnly && ((ShapeGroup)item.GetItem()).GetCount() == 1) || repeated)
                    {
                        // A non-repeated seed keeps gaining columns while they fit. A repeated
                        // symbol gains at most one, because ExtendColumn then returns false.
                        while (this.ExtendColumn(item, repeated))
                        {
                        }
                    }
                    // Add to the result
                    merged |= this.MergeBlock(item, result);
                    // Clear the stacks
                    this.blocks.Clear();
                    // MergeBlock popped only the top block, so both stacks are cleared before the
                    // next seed.
                    this.bounds.Clear();
                }
            }
        }
        // Return if something was merged
        result.Compact();
        return merged;
    }

    /// <summary>
    /// Takes the first column to the right that has live items within the box's vertical span.
    /// Returns true only if that column was accepted and more may follow.
    /// </summary>
    private bool ExtendColumn(PositionedItem start, bool repeated)
    {
        int index;
        List<PositionedItem> found;
        RectangleF area;

        // Save up the last block items
        List<List<PositionedItem>> previous = this.blocks.Peek();
        // Create a new block
        this.blocks.Push(new List<List<PositionedItem>>());
        // Copy the previous block into the new one
        foreach (List<PositionedItem> line in previous)
        {
            // Each line is copied, so adding to the new block never alters the snapshot below it.
            List<PositionedItem> copy = new List<PositionedItem>();
            copy.AddRange(line);
            this.blocks.Peek().Add(copy);
        }
        found = new List<PositionedItem>();
        // Get the bounding box
        area = this.bounds.Peek();
        // Iterate over the columns right of the area
        for (int columnIndex = this.FindFirstFrom(this.columns, area.Right); columnIndex >= 0 && columnIndex < this.columns.Count; columnIndex++)
        {
            // Iterate bottom to top
            index = this.FindLastUpTo(this.columns, columnIndex, area.Bottom - 0.1f);
            // The start index is the last Top <= Bottom - 0.1, so an item starting within 0.1 of
            // the bottom edge counts as below. For example, Bottom 50 admits Tops up to 49.9.
            while (index >= 0)
            {
                PositionedItem candidate = this.columns.Values[columnIndex].Values[index];
                // Skip the merged items
                if (candidate.GetItem().IsFlagged())
                {
                    index--;
                    continue;
                }
                // If this item is above the area, no further search would be helpful
                if (candidate.GetItem().GetBounds2().Bottom <= area.Top)
                    break;
                // Otherwise add it to the list of items for merging
                found.Add(candidate);
                index--;
            }
            // If there are found values in this column - pick it for merging
            if (found.Count > 0)
                break;
        }
        // If nothing was found at all
        if (found.Count == 0)
            return false;

        // For example, a column holding groups of 2 and 1 elements gives count 3, which matches a
        // start group of 3.
        int count = 0;
        foreach (PositionedItem part in found)
        {
            // Update the bounding box
            area = RectangleF.Union(area, part.GetItem().GetBounds2());
            // Increment the number of elements in found items
            count += ((ShapeGroup)part.GetItem()).GetCount();
        }

        // Unless the symbol is repeated, the number of elements must be the same
        ShapeGroup group = (ShapeGroup)start.GetItem();
        // A repeated symbol skips the element-count rule.
        if (!repeated && group.GetCount() != count)
            return false;

        // Iterate over all items along the bounding box
        for (int rowIndex = this.FindLastUpTo(this.rows, area.Bottom - 0.1f); rowIndex >= 0; rowIndex--)
        {
            // Scans every row reaching into the grown box. Any live item that is outside the block
            // and the new column but intersects the box rejects the column.
            index = this.FindLastUpTo(this.rows, rowIndex, area.Right - 0.1f);
            while (index >= 0)
            {
                PositionedItem other = this.rows.Values[rowIndex].Values[index];
                // Skip the merged items
                if (other.GetItem().IsFlagged())
                {
                    index--;
                    continue;
                }
                // If this item is left of the area, there is no point in continuing
                if (other.GetItem().GetBounds2().Right <= area.Left)
                    break;
                if (other.GetItem().GetBounds2().Bottom <= area.Top)
                {
                    index--;
                    continue;
                }
                // Check if the bounding box crosses a foreign item
                if (other != start && !found.Contains(other) && !this.IsInCurrentBlock(other) && !RectangleF.Intersect(area, other.GetItem().GetBounds2()).IsEmpty)
                    return false;
                index--;
            }
        }
        // Check the compatibility of the newly merged items
        foreach (PositionedItem part in found)
        {
            if (!this.AreCompatible(group, (ShapeGroup)part.GetItem()))
                return false;
        }
        // Set the new values
        this.bounds.Push(area);
        // Found items join the last line, so blocks built here stay a single line.
        this.blocks.Peek()[this.blocks.Peek().Count - 1].AddRange(found);
        // False for a repeated symbol stops the caller's loop after this one accepted column.
        return !repeated;
    }

    /// <summary>
    /// IncludesIn is always called on the group with more elements. On a tie, second is treated as
    /// the larger.
    /// </summary>
    private bool AreCompatible(ShapeGroup first, ShapeGroup second)
    {
        // Get the lesser and the greater groups
        ShapeGroup smaller = first.GetCount() <= second.GetCount() ? first : second;
        ShapeGroup larger = first.GetCount() <= second.GetCount() ? second : first;
        return larger.IncludesIn(smaller);
    }

    /// <summary>
    /// At least one character must remain after removal, otherwise text[0] throws. Assuming nothing
    /// is removed, "---" with count 3 gives true, "-=-" gives false, and "---" with count 2 gives
    /// false.
    /// </summary>
    private bool IsRepeatedSymbol(ShapeGroup group)
    {
        // Remove the ignored characters before searching
        string text = group.GetLabel().Replace(StringTable5.Lookup(-844710940), String.Empty);
        // Get the symbol we are searching
        char symbol = text[0];
        // Build a string made of that symbol only
        string expected = String.Empty.PadLeft(text.Length, symbol);
        // If the number of elements is equal to the length of the text
        if (group.GetCount() == text.Length)
            // If all the symbols are equal
            if (text == expected)
                return true;
        // Otherwise return false
        return false;
    }

    /// <summary>
    /// Grows each seed downward one row item at a time, as long as the new row fits and HasConflict
    /// finds nothing.
    /// </summary>
    internal bool ExtractFromRows(out GroupLayout result)
    {
        PositionedItem item;
        bool merged = false;
        result = new GroupLayout(false);
        // Iterate by rows
        for (int rowIndex = 0; rowIndex < this.rows.Count; rowIndex++)
        {
            for (int index = 0; index < this.rows.Values[rowIndex].Count; index++)
            {
                // Get the current item
                item = this.rows.Values[rowIndex].Values[index];
                // If this item is not merged
                if (!item.GetItem().IsFlagged())
                {
                    this.bounds.Push(item.GetItem().GetBounds2());
                    this.blocks.Push(new List<List<PositionedItem>> { new List<PositionedItem> { item } });
                    // Each iteration pushes a block, and the final one was either not filled or in
                    // conflict. Popping it leaves the last accepted block for MergeBlock.
                    do
                    {
                    } while (this.TryMergeRowBelow(true) && !this.HasConflict());
                    // Drop the last block
                    this.blocks.Pop();
                    // Add to the result
                    merged |= this.MergeBlock(item, result);
                    // Clear the stacks
                    this.blocks.Clear();
                    this.bounds.Clear();
                }
            }
        }
        // Return if something was merged
        result.Compact();
        return merged;
    }

    /// <summary>
    /// Adds exactly one item from the nearest row below that widens or lengthens the box.
    /// </summary>
    private bool TryMergeRowBelow(bool extend)
    {
        PositionedItem candidate;
        List<PositionedItem> found;

        // Save up the last block items
        List<List<PositionedItem>> previous = this.blocks.Peek();
        // Create a new block
        this.blocks.Push(new List<List<PositionedItem>>());
        // Copy the previous block into the new one
        foreach (List<PositionedItem> line in previous)
        {
            List<PositionedItem> copy = new List<PositionedItem>();
            copy.AddRange(line);
            this.blocks.Peek().Add(copy);
        }
        // Create the new row
        found = new List<PositionedItem>();
        // The new line is in the block before the search. On false it stays pushed, and the caller
        // pops it.
        this.blocks.Peek().Add(found);
        // Rows are searched from the first with Top >= Bottom - 0.05, so a row starting up to 0.05
        // above the bottom still counts as below.
        RectangleF area = this.bounds.Peek();
        // Iterate top to bottom
        for (int rowIndex = this.FindFirstFrom(this.rows, this.bounds.Peek().Bottom - 0.05f); rowIndex >= 0 && rowIndex < this.rows.Count; rowIndex++)
        {
            // Iterate right to left
            int index = this.FindLastUpTo(this.rows, rowIndex, this.bounds.Peek().Right - 0.1f);
            while (index >= 0)
            {
                // Get the current item
                candidate = this.rows.Values[rowIndex].Values[index];
                // Skip the merged items
                if (candidate.GetItem().IsFlagged())
                {
                    index--;
                    continue;
                }
                // If this item is left of the area, stop
                if (candidate.GetItem().GetBounds2().Right <= this.bounds.Peek().Left)
                    break;
                // Items lying inside the current box leave area unchanged. They stay in found
                // while the search moves on to the next row.
                area = RectangleF.Union(area, candidate.GetItem().GetBounds2());
                found.Add(candidate);
                index--;
            }
            // If there are found values in this row - pick it for merging
            if (area != this.bounds.Peek())
            {
                // Only a single item below can be merged
                if (found.Count != 1)
                    break;
                // Set the new bounding box
                this.bounds.Push(area);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Accepts at most one item per column. Every false return pops its block, so the top block is
    /// always the last accepted one.
    /// </summary>
    private bool TryMergeColumnRight()
    {
        PositionedItem candidate;
        List<PositionedItem> found;

        // Save up the last block items
        List<List<PositionedItem>> previous = this.blocks.Peek();
        // Create a new block
        this.blocks.Push(new List<List<PositionedItem>>());
        // Copy the previous block into the new one
        foreach (List<PositionedItem> line in previous)
        {
            List<PositionedItem> copy = new List<PositionedItem>();
            copy.AddRange(line);
            this.blocks.Peek().Add(copy);
        }
        // Create the new column
        found = new List<PositionedItem>();
        this.blocks.Peek().Add(found);
        RectangleF area = this.bounds.Peek();
        // Iterate left to right
        for (int columnIndex = this.FindFirstFrom(this.columns, this.bounds.Peek().Right); columnIndex >= 0 && columnIndex < this.columns.Count; columnIndex++)
        {
            // Iterate bottom to top
            int index = this.FindLastUpTo(this.columns, columnIndex, this.bounds.Peek().Bottom - 0.1f);
            while (index >= 0)
            {
                // Get the current item
                candidate = this.columns.Values[columnIndex].Values[index];
                // Skip the merged items
                if (candidate.GetItem().IsFlagged())
                {
                    index--;
                    continue;
                }
                // If this item is above the area, stop
                if (candidate.GetItem().GetBounds2().Bottom <= this.bounds.Peek().Top)
                    break;
                // Each candidate must fit the previous column and the items already found in this
                // one.
                area = RectangleF.Union(area, candidate.GetItem().GetBounds2());
                // If this item does not fit the previous columns - return
                if (!this.IsCompatibleWithGroup(candidate))
                {
                    this.blocks.Pop();
                    return false;
                }
                found.Add(candidate);
                index--;
            }
            // If there are found values in this column - pick it for merging
            if (area != this.bounds.Peek())
            {
                // Only a single item can be merged
                if (found.Count > 1)
                {
                    this.blocks.Pop();
                    return false;
                }
                // Set the new bounding box
                this.bounds.Push(area);
                return true;
            }
        }
        this.blocks.Pop();
        return false;
    }

    /// <summary>
    /// Checks only the last two lines of the block. The block needs at least two lines, otherwise
    /// index Count - 2 is -1 and throws.
    /// </summary>
    internal bool IsCompatibleWithGroup(PositionedItem item)
    {
        for (int lineIndex = this.blocks.Peek().Count - 2; lineIndex < this.blocks.Peek().Count; lineIndex++)
        {
            List<PositionedItem> line = this.blocks.Peek()[lineIndex];
            foreach (PositionedItem part in line)
            {
                if (!this.AreCompatible((ShapeGroup)part.GetItem(), (ShapeGroup)item.GetItem()))
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// True rejects the last row. In that case the top bounds entry has been popped and not
    /// restored, so the previous box is on top again.
    /// </summary>
    private bool HasConflict()
    {
        // Bounding box of the last row
        RectangleF lastRow = new RectangleF();
        foreach (PositionedItem part in this.blocks.Peek()[this.blocks.Peek().Count - 1])
        {
            lastRow = (lastRow != RectangleF.Empty) ? RectangleF.Union(lastRow, part.GetItem().GetBounds2()) : part.GetItem().GetBounds2();
        }
        List<PositionedItem> found = new List<PositionedItem>();
        // Take the area including the last row
        RectangleF area = this.bounds.Pop();
        // Extend the previous area down to the bottom of the last row
        RectangleF previous = this.bounds.Peek();
        // The old box keeps its width but reaches down to the new bottom. Items crossing it but
        // not in the block need a reason to be allowed.
        previous = RectangleF.FromLTRB(previous.Left, previous.Top, previous.Right, area.Bottom);
        bool stop = false;
        // Iterate over the rows
        for (int rowIndex = this.FindLastUpTo(this.rows, area.Bottom - 0.1f); rowIndex >= 0 && !stop; rowIndex--)
        {
            int index = this.FindLastUpTo(this.rows, rowIndex, area.Right - 0.1f);
            while (index >= 0 && !stop)
            {
                // Get the current item
                PositionedItem candidate = this.rows.Values[rowIndex].Values[index];
                // Skip the merged items
                if (candidate.GetItem().IsFlagged())
                {
                    index--;
                    continue;
                }
                // If this is far away - break
                if (candidate.GetItem().GetBounds2().Right <= area.Left)
                    break;
                if (candidate.GetItem().GetBounds2().Bottom <= area.Top)
                {
                    index--;
                    continue;
                }
                // Check if the bounding box crosses the item
                if (!RectangleF.Intersect(previous, candidate.GetItem().GetBounds2()).IsEmpty)
                {
                    index--;
                    // Except for items of the current block
                    if (this.IsInCurrentBlock(candidate))
                        continue;
                    // Except for superscript and subscript items
                    if (IsWithin(candidate.GetItem().GetBounds2().Top, lastRow.Top, lastRow.Bottom) || IsWithin(candidate.GetItem().GetBounds2().Bottom, lastRow.Top, lastRow.Bottom))
                    {
                        // An item reaching into the last row's span is absorbed. It widens both
                        // the grown box and the old-width box.
                        area = RectangleF.Union(area, candidate.GetItem().GetBounds2());
                        previous = RectangleF.FromLTRB(Math.Min(previous.Left, candidate.GetItem().GetBounds2().Left), previous.Top, Math.Max(previous.Right, candidate.GetItem().GetBounds2().Right), previous.Bottom);
                    }
                    // Except for items inside the area
                    else if (RectangleF.Union(area, candidate.GetItem().GetBounds2()) != area)
                        return true;
                    found.Add(candidate);
                    continue;
                }
                // Otherwise there is no intersection, we can stop the search
                stop = true;
            }
        }
        // A live item in range that does not cross the old-width box ends the search as a
        // conflict.
        if (stop)
            return true;
        // If nothing was found, restore the last bounding box and go out
        if (found.Count == 0)
        {
            // Nothing extra was found, so the grown box is pushed back unchanged.
            this.bounds.Push(area);
            return false;
        }
        // If something was found, check if the parts fit the last rows
        foreach (PositionedItem part in found)
        {
            // Absorbed items must fit the last two lines, or the row is rejected.
            if (!this.IsCompatibleWithGroup(part))
                return true;
        }
        // Update the block
        this.blocks.Peek()[this.blocks.Peek().Count - 1].AddRange(found);
        // Set the new values
        this.bounds.Push(area);
        return false;
    }

    /// <summary>
    /// Both ends are inclusive: IsWithin(10, 10, 12) is true.
    /// </summary>
    private static bool IsWithin(float value, float low, float high)
    {
        // Checks if the value lies within the range
        return (low <= value && value <= high);
    }

    /// <summary>
    /// Pops the top block and moves the elements of every other live item into start's group. The
    /// group is always added to target, even when nothing moved.
    /// </summary>
    private bool MergeBlock(PositionedItem start, GroupLayout target)
    {
        ShapeGroup source;
        bool merged = false;
        // Group receiving the block
        ShapeGroup group = (ShapeGroup)start.GetItem();

        // Get the merged block
        List<List<PositionedItem>> block = this.blocks.Pop();
        // Iterate over the lines of the block
        foreach (List<PositionedItem> line in block)
        {
            // Nothing was merged - skip the line
            if (line.Count == 1 && line[0] == start)
                continue;
            // Otherwise add the lines to the group
            foreach (PositionedItem part in line)
            {
                // Skip the merged items
                if (part.GetItem().IsFlagged() || part == start)
                    continue;
                // Otherwise move the elements into the group
                source = (ShapeGroup)part.GetItem();
                // Start is skipped above, so its own elements are never re-added to it.
                foreach (PositionedItem element in source)
                {
                    group.AddElement(element.GetItem());
                    // Something was merged
                    merged = true;
                }
                // Empty the source group
                source.ClearRows();
                source.Compact();
                // Release the merged item
                part.Cleanup();
            }
        }
        // Finally add the group to the target
        target.AddElement(group);
        // False when the block held only start.
        return merged;
    }

    internal bool ExtractFromColumns(out GroupLayout result)
    {
        PositionedItem item;
        bool merged = false;
        result = new GroupLayout(false);
        // Cleared first so nothing from an earlier pass is left on the stacks.
        this.blocks.Clear();
        this.bounds.Clear();
        // Iterate by columns
        for (int columnIndex = 0; columnIndex < this.columns.Count; columnIndex++)
        {
            for (int index = 0; index < this.columns.Values[columnIndex].Count; index++)
            {
                // Get the current item
                item = this.columns.Values[columnIndex].Values[index];
                // If this item is not merged
                if (!item.GetItem().IsFlagged())
                {
                    this.bounds.Push(item.GetItem().GetBounds2());
                    this.blocks.Push(new List<List<PositionedItem>> { new List<PositionedItem> { item } });
                    this.GrowColumns();
                    // Add to the result
                    merged |= this.MergeBlock(item, result);
                    // Clear the stacks
                    this.blocks.Clear();
                    this.bounds.Clear();
                }
            }
        }
        // Return if something was merged
        result.Compact();
        return merged;
    }

    /// <summary>
    /// Alternates adding a column on the right with checking that no foreign item crosses the new
    /// box. Stops at the first failure, and recursion depth grows by one per accepted column.
    /// </summary>
    private void GrowColumns()
    {
        if (!this.TryMergeColumnRight())
            return;
        if (!this.TryCoverRows())
            return;
        this.GrowColumns();
    }

    /// <summary>
    /// Collects live items outside the block that cross the current box. True means the box may
    /// stay as it is.
    /// </summary>
    private bool TryCoverRows()
    {
        int rowIndex, index;
        List<PositionedItem> found = new List<PositionedItem>();
        PositionedItem candidate;
        RectangleF area;
        bool stop = false;
        // Iterate over the rows
        for (rowIndex = this.FindLastUpTo(this.rows, this.bounds.Peek().Bottom - 0.1f); rowIndex >= 0 && !stop; rowIndex--)
        {
            index = this.FindLastUpTo(this.rows, rowIndex, this.bounds.Peek().Right - 0.1f);
            while (index >= 0 && !stop)
            {
                // Get the current item
                candidate = this.rows.Values[rowIndex].Values[index];
                // Skip the merged items
                if (candidate.GetItem().IsFlagged())
                {
                    index--;
                    continue;
                }
                // If this is far away - break
                if (candidate.GetItem().GetBounds2().Right <= this.bounds.Peek().Left)
                    break;
                if (candidate.GetItem().GetBounds2().Bottom <= this.bounds.Peek().Top)
                {
                    index--;
                    continue;
                }
                // Except for items of the current block
                if (this.IsInCurrentBlock(candidate))
                {
                    index--;
                    continue;
                }
                // Check if the bounding box crosses the item
                if (!RectangleF.Intersect(this.bounds.Peek(), candidate.GetItem().GetBounds2()).IsEmpty)
                {
                    index--;
                    found.Add(candidate);
                }
                // Otherwise there is no intersection, we can stop the search
                else
                    stop = true;
            }
        }

        // If nothing was found anywhere
        if (found.Count == 0)
            return true;
        // Otherwise check if the new bounding box grows beyond the old one
        area = this.bounds.Peek();
        // If any crossing item reaches past the box, the column just added is undone.
        foreach (PositionedItem part in found)
            area = RectangleF.Union(area, part.GetItem().GetBounds2());
        // If the new bounding box differs from the old one
        if (this.bounds.Peek() != area)
        {
            // Unmerge this block
            this.blocks.Pop();
            return false;
        }
        // Otherwise check that the found items fit every line of the block
        for (int lineIndex = 0; lineIndex < this.blocks.Peek().Count - 1; lineIndex++)
        {
            List<PositionedItem> line = this.blocks.Peek()[lineIndex];
            foreach (PositionedItem part in line)
            {
                foreach (PositionedItem other in found)
                {
                    if (!this.AreCompatible((ShapeGroup)part.GetItem(), (ShapeGroup)other.GetItem()))
                    {
                        this.blocks.Pop();
                        return false;
                    }
                }
            }
        }
        // The newest column is checked only against its first item.
        List<PositionedItem> last = this.blocks.Peek()[this.blocks.Peek().Count - 1];
        PositionedItem first = last[0];
        foreach (PositionedItem other in found)
        {
            if (!this.AreCompatible((ShapeGroup)first.GetItem(), (ShapeGroup)other.GetItem()))
            {
                this.blocks.Pop();
                return false;
            }
        }
        last.AddRange(found);
        return true;
    }

    /// <summary>
    /// Looks only at the top block, using List.Contains on each line.
    /// </summary>
    private bool IsInCurrentBlock(PositionedItem item)
    {
        foreach (List<PositionedItem> line in this.blocks.Peek())
        {
            if (!line.Contains(item))
                continue;
            bool contained = true;
            return contained;
        }
        return false;
    }

    /// <summary>
    /// Returns the index of the first key &gt;= key, or -1 when key is past the last one. For keys
    /// {10, 20, 30}: 15 gives 1, 20 gives 1, 35 gives -1. The list must not be empty. It is briefly
    /// changed by a temporary entry.
    /// </summary>
    private int FindFirstFrom(SortedList<float, SortedList<float, PositionedItem>> list, float key)
    {
        // Try to find a value
        if (list.ContainsKey(key))
            return list.IndexOfKey(key);

        // Nothing can follow a key beyond the last one
        if (key > list.Keys[list.Count - 1])
            return -1;
        // Insert a temporary entry with an empty value
        list.Add(key, null);
        // Our initial index thus will be index of this pair
        int index = list.IndexOfKey(key);
        // Delete inserted value
        list.RemoveAt(index);
        return index;
    }

    /// <summary>
    /// Same search on the inner list at listIndex.
    /// </summary>
    private int FindFirstFrom(SortedList<float, SortedList<float, PositionedItem>> list, int listIndex, float key)
    {
        // Try to find a value
        SortedList<float, PositionedItem> inner = list.Values[listIndex];
        if (inner.ContainsKey(key))
            return inner.IndexOfKey(key);
        // Nothing can follow a key beyond the last one
        if (key > inner.Keys[inner.Count - 1])
            return -1;
        // Insert a temporary entry with an empty value
        inner.Add(key, null);
        // Our initial index thus will be index of this pair
        int index = inner.IndexOfKey(key);
        // Delete inserted value
        inner.RemoveAt(index);
        return index;
    }

    /// <summary>
    /// Returns the index of the last key &lt;= key, or -1 when key is below the first one. For keys
    /// {10, 20, 30}: 25 gives 1, 35 gives 2, 5 gives -1. The list must not be empty.
    /// </summary>
    private int FindLastUpTo(SortedList<float, SortedList<float, PositionedItem>> list, float key)
    {
        // Try to find a value
        if (list.ContainsKey(key))
            return list.IndexOfKey(key);

        // Nothing can precede a key below the first one
        if (key < list.Keys[0])
            return -1;
        // Insert a temporary entry with an empty value
        list.Add(key, null);
        // The index before this pair is the one we need
        int index = list.IndexOfKey(key) - 1;
        // Delete inserted value
        list.RemoveAt(index + 1);
        return index;
    }

    /// <summary>
    /// Same search on the inner list at listIndex.
    /// </summary>
    private int FindLastUpTo(SortedList<float, SortedList<float, PositionedItem>> list, int listIndex, float key)
    {
        // Try to find a value
        SortedList<float, PositionedItem> inner = list.Values[listIndex];
        if (inner.ContainsKey(key))
            return inner.IndexOfKey(key);

        // Nothing can precede a key below the first one
        if (key < inner.Keys[0])
            return -1;
        // Insert a temporary entry with an empty value
        inner.Add(key, null);
        // The index before this pair is the one we need
        int index = inner.IndexOfKey(key) - 1;
        // Delete inserted value
        inner.RemoveAt(index + 1);
        return index;
    }
    #endregion
}
