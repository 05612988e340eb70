using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Splits lines by paragraphs.
/// </summary>
internal sealed class BlockMerger
{
    /// <summary>
    /// Current index in the array of lines of text.
    /// </summary>
    private int currentIndex;

    /// <summary>
    /// A list of rows that are in the current paragraph.
    /// </summary>
    private PageLayout2 currentRows;

    /// <summary>
    /// A list of rows that are below the current paragraph.
    /// </summary>
    private PageLayout2 belowRows;

    /// <summary>
    /// A list of rows that are higher than the current paragraph.
    /// </summary>
    private PageLayout2 aboveRows;

    /// <summary>
    /// Dictionary of decomposed rows.
    /// </summary>
    private Dictionary<PositionedItem, PositionedItem> splitRows;

    /// <summary>
    /// Original rows.
    /// </summary>
    private PageLayout2 sourceRows;

    /// <summary>
    /// Processed rows stack.
    /// </summary>
    private PageLayout2 resultRows;

    /// <summary>
    /// Initializes a new instance of the <see cref="BlockMerger"/> class.
    /// </summary>
    /// <param name="rows">The set of text rows.</param>
    internal BlockMerger(PageLayout2 rows)
    {
        // A null row set is rejected with ArgumentException.
        if (rows == null)
        {
            throw new ArgumentException();
        }

        this.currentRows = new PageLayout2();
        this.aboveRows = new PageLayout2();
        this.belowRows = new PageLayout2();
        this.sourceRows = rows;
        this.resultRows = new PageLayout2();
        // Starts at -1 so the first NextCandidate call yields row 0.
        this.currentIndex = -1;
        // All merging happens in the constructor, so GetResults is complete as soon as the object
        // exists.
        this.Run();
    }

    /// <summary>
    /// Takes one source row per pass, and the step order within a pass is fixed. Once rows run out,
    /// every open paragraph is closed so the last GroupPending emits it, and the loop then ends.
    /// </summary>
    internal void Run()
    {
        bool flag;
        do
        {
            flag = true;
            BitTracker i = this.NextCandidate();

            if (i == null)
            {
                this.belowRows.AppendFrom(this.aboveRows);
                this.aboveRows.ClearRows();
                flag = false;
            }
            else
            {
                this.ProcessCandidate(i);
                this.AddUnmarked(i);
            }

            this.FlushCarry();
            this.ApplyMerges();
            this.RefillActive();
            this.GroupPending();
        }
        while (flag);

        this.sourceRows.Compact();
        this.resultRows.Compact();
    }

    internal BitTracker NextCandidate()
    {
        BitTracker i = null;
        // The index advances even past the end, so later FlushPending checks against the count
        // stay false.
        this.currentIndex += 1;

        if (this.currentIndex < this.sourceRows.GetCount())
        {
            i = new BitTracker(this.sourceRows[this.currentIndex]);
        }

        return i;
    }

    /// <summary>
    /// Groups rows into collections by paragraphs.
    /// </summary>
    internal void ProcessCandidate(BitTracker candidate)
    {
        // For each open paragraph, finds the unclaimed pieces of the candidate row aligned with
        // it. Exactly one joinable piece becomes a tentative join, applied later by ApplyMerges.
        // Otherwise the paragraph is closed and each matched piece opens a new paragraph.
        PositionedItem h = default;
        // Tentative joins are rebuilt for every candidate row.
        this.splitRows = new Dictionary<PositionedItem, PositionedItem>();

        foreach (PositionedItem item in this.aboveRows)
        {
            h = item;

            // Examine the text above the current paragraph.
            ElementCollection4 joined = BlockMerger.CollectNeighbors(h, candidate);
            if (joined.IsEmpty())
            {
                continue;
            }

            if (joined.GetSize() == 1 && BlockMerger.CanJoin(h, joined))
            {
                /* If a row above the current paragraph is close enough to it, 
                 * it is decoupled and joined to the row of the current paragraph.
                 */
                this.splitRows.Add(h, joined[0]);
                // Marking the pieces keeps AddUnmarked from opening them again as new paragraphs.
                BlockMerger.MarkConsumed(candidate, joined);
                continue;
            }

            this.belowRows.AddElement(h.GetItem());
            h.Detach();

            foreach (PositionedItem m in joined)
            {
                this.currentRows.AddElement(new RowContainer(m));
            }

            BlockMerger.MarkConsumed(candidate, joined);
        }

        this.FlushPending();
    }

    /// <summary>
    /// Determines whether a row is joined to another.
    /// </summary>
    private static bool CanJoin(PositionedItem rowAbove, ElementCollection4 joinedRows)
    {
        // Both modes must be 0 for the straddle test below to apply. Otherwise any single match
        // joins.
        ExportOptions2 operationMode = AppContext.GetCurrent().GetOptions();
        if (operationMode.GetTextMode() != 0 || operationMode.GetFlowMode() != 0)
        {
            // Don't use Rule: Joined rows only if they are one below the other.
            return true;
        }

        RowContainer firstPortion = (RowContainer)rowAbove.GetItem();
        PositionedItem firstPortionLastRow = firstPortion[firstPortion.GetRowCount() - 1];

        foreach (PositionedItem r in joinedRows)
        {
            RectangleF unionRectangle = r.GetItem().GetBounds2();

            // Refuses a piece that straddles the origin of the paragraph's last row. Example: with
            // origin Y 100, a piece spanning 90 to 110 is refused, while one starting at 105 is
            // accepted.
            if (unionRectangle.Top < firstPortionLastRow.GetItem().GetOrigin().Y)
            {
                if (firstPortionLastRow.GetItem().GetOrigin().Y < r.GetItem().GetBounds2().Bottom)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Parses the earlier found information and decides where should be a delimiter.
    /// Collects decisions and execute them.
    /// </summary>
    internal void FlushPending()
    {
        // Tentative joins that overlap other open or closed rows are undone before they take
        // effect. A next source row vertically aligned with this one is checked too.
        ElementCollection4 changedRows = this.BuildGroups(this.aboveRows, true);
        changedRows.AddRange(this.BuildGroups(this.belowRows, false));
        this.CommitGroup(changedRows);

        if (this.currentIndex + 1 < this.sourceRows.GetCount())
        {
            if (TextBlockGeometry.AreMutuallyVerticallyAligned(this.sourceRows[this.currentIndex], this.sourceRows[this.currentIndex + 1]))
            {
                changedRows = this.BuildGroups(this.sourceRows[this.currentIndex + 1], false);
                this.CommitGroup(changedRows);
            }
        }
    }

    /// <summary>
    /// Joins a pair of rows.
    /// </summary>
    /// <param name="rows">The collection of rows.</param>
    /// <param name="rowsToJoin">Joined rows.</param>
    internal static void MarkConsumed(BitTracker rows, ElementCollection4 rowsToJoin)
    {
        PositionedItem h = default;
        // A null collection is ignored.
        if (rowsToJoin == null)
        {
            return;
        }

        foreach (PositionedItem item in rowsToJoin)
        {
            h = item;
            rows.MarkSet(h.GetIndex());
        }
    }

    /// <summary>
    /// Returns a set of rows joined to the specified row of text.
    /// </summary>
    /// <param name="rowToCheck">The row for which to find joined rows.</param>
    /// <param name="rows">Set of rows.</param>
    /// <returns>A set of rows joined to the specified row.</returns>
    internal static ElementCollection4 CollectNeighbors(PositionedItem rowToCheck, BitTracker rows)
    {
        if (rowToCheck == null)
        {
            // Returns null for a null row.
            return null;
        }

        int j;

        // Earlier it was detected how rows can be joined.
        LayoutItem3 sourceRow = rowToCheck.GetItem();
        PositionedItem anotherRow;
        RowContainer multiplePortions;

        // In the case of multiple textboxes, the lastcharinfo of the last row 
        // of the first textbox contains sufficient information about coordinates.
        if (rowToCheck.GetItem() is RowContainer)
        {
            multiplePortions = (RowContainer)rowToCheck.GetItem();
            // For a multi-row paragraph, the vertical test uses the last row's origin, while the
            // horizontal test below uses the whole container.
            sourceRow = multiplePortions[multiplePortions.GetRowCount() - 1].GetItem();
            if (sourceRow is ScriptTextBlock)
            {
                ScriptAligner.RealignLine((ScriptTextBlock)sourceRow);
            }
        }

        ElementCollection4 result = new ElementCollection4();
        for (j = 0; j < rows.GetOwner().GetItemCount(); j++)
        {
            if (!rows.IsSet(j))
            {
                anotherRow = rows.GetOwner().CreateSegment(j);
                // Alignment is tested in both argument orders, and either one passing is enough.
                if (TextBlockGeometry.IsHorizontallyAligned(rowToCheck.GetItem(), anotherRow.GetItem()) || 
                    TextBlockGeometry.IsHorizontallyAligned(anotherRow.GetItem(), rowToCheck.GetItem()))
                {
                    /* Adding the top condition prevents joining the lines that are not on the same row.
                     * There are cases where text is wrapped in a cell.
                     *      "This is a paragraph. This is a paragraph. 
                     *       This is a paragraph. This is a paragraph.
                     *       This is a paragraph.                                      This is a paragraph.
                     *                                                             This is a paragraph.
                     *       This is a paragraph. This is a paragraph. This is a paragraph.
                     *       This is a paragraph.                                      This is a 
                     *       This is a paragraph. This is a paragraph. This is a paragraph. This is a paragraph. 
                     *       paragraph.
                     *       "
                     * Without this condition lines from the same cell will be joined.
                     */
                    if (sourceRow.GetOrigin().Y <= anotherRow.GetItem().GetBounds2().Top 
                        || !AppContext.GetCurrent().GetOptions().KeepsRowOrder())
                    {
                        result.Add(anotherRow);
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Groups the lines of each portion by column.
    /// </summary>
    internal void AddUnmarked(BitTracker candidate)
    {
        if (candidate == null)
        {
            return;
        }

        // Every piece of the candidate not claimed by an open paragraph becomes a new one-piece
        // paragraph.
        for (int i = 0; i < candidate.GetOwner().GetItemCount(); i++)
        {
            if (!candidate.IsSet(i))
            {
                RowContainer abbyyTextBlock = new RowContainer(candidate.GetOwner().CreateSegment(i));
                this.currentRows.AddElement(abbyyTextBlock);
            }
        }
    }

    /// <summary>
    /// Processes all the joined rows.
    /// </summary>
    internal void FlushCarry()
    {
        // Tentative joins overlapping pieces in the current set are undone, and those pieces are
        // closed as well.
        ElementCollection4 processedRows = this.BuildGroups(this.currentRows, true);
        this.CommitGroup(processedRows);
    }

    /// <summary>
    /// Returns decoupled rows to their parent rows.
    /// </summary>
    internal void ApplyMerges()
    {
        PositionedItem splitRow = default;

        if (this.splitRows != null)
        {
            RowContainer abbyRow;

            // If rows have returned to a single state and have not been joined by another row, 
            // the state of the parent row must be returned.
            PageLayout2 returnedToParentBlock = new PageLayout2();
            PointF parentCoord;

            foreach (PositionedItem item in this.splitRows.Keys)
            {
                splitRow = item;
                abbyRow = (RowContainer)splitRow.GetItem();
                parentCoord = abbyRow.GetOrigin();
                // Performs each remaining tentative join. If adding the piece moves the
                // paragraph's origin, the paragraph is detached and appended again at the end of
                // the open set.
                abbyRow.AddElement(this.splitRows[splitRow]);

                if (parentCoord != abbyRow.GetOrigin())
                {
                    returnedToParentBlock.AddElement(abbyRow);
                    splitRow.Detach();
                }
            }

            this.splitRows.Clear();

            // Compacting after the detaches above keeps removed entries out of the open set before
            // re-adding.
            this.aboveRows.Compact();
            if (returnedToParentBlock.CountElements() != 0)
            {
                this.aboveRows.AppendFrom(returnedToParentBlock);
            }
        }
    }

    internal void RefillActive()
    {
        // Paragraphs opened from this row become the open set for the next pass.
        aboveRows.AppendFrom(currentRows);
        currentRows.ClearRows();
    }

    internal void GroupPending()
    {
        RowContainer container = default;
        PositionedItem row = default;

        // Closed paragraphs that pass IsCompleteGroup are regrouped into output. Those that fail
        // are discarded by the clear at the end.
        foreach (PositionedItem item in this.belowRows)
        {
            row = item;
            container = row.GetItem() as RowContainer;
            if (container == null || !this.IsCompleteGroup(container))
            {
                continue;
            }

            ShapeGroup joined = new ShapeGroup();
            foreach (PositionedItem monoRow in container)
            {
                joined.AddElement(monoRow.GetItem());
            }

            // Members are copied first and detached in a second loop, so the container is not
            // changed while the copy walks it.
            foreach (PositionedItem monoRow in container)
            {
                monoRow.Detach();
            }

            List<LayoutItem3> fixedRows = PathSegmenter.SplitIntoSegments(joined);
            foreach (ShapeGroup rowCollection in fixedRows)
            {
                // A segment of exactly two rows spaced under 0.2 is emitted as two separate rows.
                // Every other segment is emitted as one group.
                if (rowCollection.GetCount() == 2 && rowCollection.GetSpacing() < 0.2f)
                {
                    foreach (PositionedItem row1 in rowCollection)
                    {
                        this.resultRows.AddElement(row1.GetItem());
                    }
                }
                else
                {
                    this.resultRows.AddElement(rowCollection);
                }
            }
        }

        this.belowRows.ClearRows();
    }

    internal bool IsCompleteGroup(RowContainer area)
    {
        return TextBlockGeometry.IsTall(area);
    }

    /// <summary>
    /// Checks all rows and delivers the intersecting ones.
    /// </summary>
    /// <param name="list">List of rows to check.</param>
    /// <param name="addMutatedRows">Need to save mutated rows.</param>
    /// <returns>Joined rows.</returns>
    internal ElementCollection4 BuildGroups(IEnumerable<PositionedItem> list, bool addMutatedRows)
    {
        // Returns an empty collection when there are no tentative joins. Joins already collected
        // are skipped.
        PositionedItem splittedRow = default;
        ElementCollection4 changedRows = new ElementCollection4();

        if (this.splitRows != null)
        {
            PositionedItem originalRow;
            RectangleF unionRectangle;

            foreach (PositionedItem item in this.splitRows.Keys)
            {
                splittedRow = item;
                if (changedRows.Contains(splittedRow))
                {
                    continue;
                }

                originalRow = this.splitRows[splittedRow];
                unionRectangle = RectangleF.Union(splittedRow.GetItem().GetBounds2(), originalRow.GetItem().GetBounds2());

                // An empty union means the pair cannot be placed, so both sides are collected
                // outright.
                if (unionRectangle.IsEmpty)
                {
                    changedRows.Add(splittedRow);
                    changedRows.Add(originalRow);
                    continue;
                }

                foreach (PositionedItem row in list)
                {
                    // Any other row crossing the union's horizontal span breaks the join. The
                    // overlapping row itself is collected only when addMutatedRows is set.
                    if (row != splittedRow 
                        && !changedRows.Contains(row) 
                        && Overlaps(unionRectangle, row.GetItem()))
                    {
                        if (addMutatedRows)
                        {
                            changedRows.Add(row);
                        }

                        // If there is another row that breaks the parent row, add both parent 
                        // and split rows to the execution lists
                        changedRows.Add(splittedRow);
                    }
                }
            }
        }

        return changedRows;
    }

    /// <summary>
    /// Processes rows coupled.
    /// </summary>
    internal void CommitGroup(ElementCollection4 changedRows)
    {
        // Null input is ignored. The code assumes splitRows was set by ProcessCandidate.
        if (changedRows == null)
        {
            return;
        }

        PageLayout2 o1rows = new PageLayout2();
        PageLayout2 o2rows = new PageLayout2();

        foreach (PositionedItem item in changedRows)
        {
            if (this.splitRows.ContainsKey(item))
            {
                // Undoes the tentative join. The piece opens a new paragraph, and the paragraph it
                // would have joined is closed with the other collected rows.
                PositionedItem originalRow = this.splitRows[item];
                RowContainer o1row = new RowContainer(originalRow);
                o1rows.AddElement(o1row);
                this.splitRows.Remove(item);
            }

            o2rows.AddElement(item.GetItem());
            item.Detach();
        }

        this.currentRows.AppendFrom(o1rows);
        this.belowRows.AppendFrom(o2rows);
    }

    /// <summary>
    /// Determines whether two rows intersect.
    /// </summary>
    /// <param name="unionRect">Union rectangle.</param>
    /// <param name="row">Row to check.</param>
    /// <returns>
    /// 	<c>true</c> if the rows intersect; otherwise, <c>false</c>.
    /// </returns>
    internal static bool Overlaps(RectangleF unionRect, LayoutItem3 row)
    {
        // A null row never overlaps.
        if (row == null)
        {
            return false;
        }

        // Disjointness is tested in both argument orders. Failing either test counts as overlap.
        bool result = !TextBlockGeometry.IsHorizontallyDisjoint(row.GetBounds2(), unionRect);
        result |= !TextBlockGeometry.IsHorizontallyDisjoint(unionRect, row.GetBounds2());

        return result;
    }

    /// <summary>
    /// Gets the processed rows stack.
    /// </summary>
    /// <value>
    /// The processed rows.
    /// </value>
    internal PageLayout2 GetResults()
    {
        // Rows here were compacted at the end of Run.
        return this.resultRows;
    }
}
