/*
 * Groups consecutive rows of a key range by comparing each row's key columns with the previous
 * row's, and records one result row per group in RowResults. The constructor sets the mode from
 * the axis state and the source shape: plain grouping, partial subtotal rows per key level, or
 * per-level buckets, each with optional running totals. It also computes an initial SummaryValues
 * row through AxisState.bktg and, unless direct ranges are used, remaps the key and data cursors
 * by the category positions. Evaluate or EvaluateRange then walks the rows and calls bktg for
 * every closed group and level. A later run on the same instance clears the lists before reusing
 * them, and subclasses receive groups through IsDeferred and OnGroupEmitted.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Rendering;
using System.Collections.Generic;
using Aspose.Cells.Utility;

internal class ChartSeriesLayout
{
    /// <summary>
    /// One FormulaValue2[] per emitted group, in emission order; in partial mode, subtotal keys
    /// follow the group that closed them. The totals and bucket lists record indices into this
    /// list.
    /// </summary>
    internal readonly ArrayList RowResults = new ArrayList();
    /// <summary>
    /// Per nesting level, the RowResults count at each moment a bucket group closed at that level;
    /// null unless HasBuckets.
    /// </summary>
    internal readonly IndexList[] Buckets;
    /// <summary>
    /// Per level, ranges.Length aggregated values are appended for each closed bucket group, unless
    /// IsDeferred hands them to OnGroupEmitted instead. The totals passes read them into Scratch
    /// and write the updated values back in place.
    /// </summary>
    internal readonly ArrayList[] BucketLists;
    /// <summary>
    /// Starts as the whole-range summary from the constructor; EvaluateRange replaces it with a new
    /// array when it runs on a sub-range.
    /// </summary>
    internal FormulaValue2[] SummaryValues;
    /// <summary>
    /// Only bucket mode adds to this, by groupCount - 1 - matched on each key change, so every
    /// other mode leaves 0.
    /// </summary>
    internal int ProcessedCount;
    internal readonly int[] CategoryIndices;
    internal readonly bool UsesDirectRanges;
    internal readonly Cursor2 KeyRange;
    internal readonly RangeReference2 Source;
    /// <summary>
    /// Both come from axisCrossAt. With aiow 3, axisCrossAt -2 gives AxisOffset 2 and ValueOffset
    /// 3, while axisCrossAt 2 gives AxisOffset 2 and ValueOffset 5. The value slots of each result
    /// row begin at ValueOffset.
    /// </summary>
    internal readonly int AxisOffset;
    internal readonly int ValueOffset;
    internal readonly bool HasCategories;
    internal readonly bool UseFullRange;
    protected readonly AxisState Axis;
    protected readonly Cursor2[] DataRanges;
    protected readonly StringValue2 BlankValue;
    protected readonly bool HasTotals;
    protected readonly bool EvaluatesEachGroup;
    protected readonly bool IsPartial;
    protected readonly bool HasBuckets;
    /// <summary>
    /// Despite the name, this holds the first row of the group currently open at each level above
    /// the leaf, and the walk moves a slot to the current row whenever that level closes.
    /// </summary>
    protected readonly int[] GroupSizes;
    /// <summary>
    /// One list per level plus the leaf list at index GroupSizes.Length. Each is seeded with the
    /// start row; after each emitted group, the RowResults index and the row that ended the group
    /// are added as a pair. The reverse loops that step by two therefore read a group's result
    /// index at t and its first row at t-1.
    /// </summary>
    protected readonly IndexList[] Totals;
    /// <summary>
    /// Buffer shaped like a result row, used in bucket mode to move stored bucket values into the
    /// value slots for bktg and back; null without totals or in partial layout.
    /// </summary>
    protected readonly FormulaValue2[] Scratch;
    /// <summary>
    /// False until the first EvaluateRange; after that, each run clears RowResults, buckets and
    /// totals and resets the group starts.
    /// </summary>
    private bool evaluated = false;

    /// <summary>
    /// Takes the category positions, bottom-up flag and by-row flag from kp itself, with no
    /// stacking, no reverse order and axisCrossAt 0.
    /// </summary>
    internal ChartSeriesLayout(RangeReference2 kp, AxisState c, Cursor2[] s, bool secondAxis, bool plotVisbleOnly, EvalContext3 order, StringValue2 varFx) : this(kp, c, s, kp.GetIndexArray(order), kp.aipa, kp.aioy, secondAxis, plotVisbleOnly, false, false, 0, order, varFx)
    {
    }
    /// <summary>
    /// Same defaults as above, but with caller-supplied category positions.
    /// </summary>
    internal ChartSeriesLayout(RangeReference2 kp, AxisState c, Cursor2[] s, int[] catPositions, bool secondAxis, bool plotVisbleOnly, EvalContext3 order, StringValue2 varFx) : this(kp, c, s, catPositions, kp.aipa, kp.aioy, secondAxis, plotVisbleOnly, false, false, 0, order, varFx)
    {
    }
    /// <summary>
    /// s must hold at least one cursor, since s[0] sizes the initial summary. KeyRange and
    /// DataRanges may end up as remapped copies of kp's cached array and of s.
    /// </summary>
    internal ChartSeriesLayout(RangeReference2 kp, AxisState c, Cursor2[] s, int[] catPositions, bool bottomUp, bool byRow, bool secondAxis, bool plotVisbleOnly, bool stackOrPercentage, bool dataReverseOrdered, int axisCrossAt, EvalContext3 order, StringValue2 varFx)
    {
        Source = kp;
        Axis = c;
        BlankValue = varFx;
        int i, catNum, groupNum;
        FormulaValue2[][] tmpSeries = c.bksx;
        bool tempvar = c.bksz;
        // Without bksz or bktb on the axis, category mode and full-range spans are forced off
        // whatever the arguments say.
        if (!tempvar && !c.bktb)
        {
            secondAxis = false;
            UseFullRange = false;
        }
        else
        {
            UseFullRange = plotVisbleOnly;
        }
        HasCategories = secondAxis;
        bool sort;
        // EvaluatesEachGroup decides whether bktg runs for every closed group. It always does
        // outside category mode and always with bksz; otherwise it does only when unstacked, with
        // more than one series array, and with at least one of those arrays of length 1.
        if (secondAxis)
        {
            sort = true;
            if (tempvar)
            {
                EvaluatesEachGroup = true;
            }
            else
            {
                if (!stackOrPercentage && tmpSeries.Length > 1)
                {
                    bool hasEmptySeries = false;
                    for (i = tmpSeries.Length - 1; i > -1; i--)
                    {
                        if (tmpSeries[i].Length == 1)
                        {
                            hasEmptySeries = true;
                            break;
                        }
                    }
                    EvaluatesEachGroup = hasEmptySeries;
                }
                else
                {
                    EvaluatesEachGroup = false;
                }
            }
        }
        else
        {
            sort = false;
            EvaluatesEachGroup = true;
        }
        // A negative axisCrossAt is taken by magnitude for the spare slots but keeps the value
        // slots at aiow, while a positive one also shifts them; see AxisOffset for numbers.
        if (axisCrossAt < 0)
        {
            axisCrossAt = -axisCrossAt;
            ValueOffset = kp.aiow;
        }
        else
        {
            ValueOffset = kp.aiow + axisCrossAt;
        }
        AxisOffset = axisCrossAt;
        catNum = kp.aiow;
        groupNum = kp.aiox;
        // Nested grouping needs more than one key column and either several group columns or
        // bottomUp. Otherwise sort is cleared, so Totals stays null and the totals code never
        // indexes the absent GroupSizes.
        if (catNum > 1 && (groupNum > 1 || bottomUp))
        {
            // Partial subtotals are used only when neither byRow nor bottomUp holds; every other
            // nested case uses buckets.
            IsPartial = !byRow && !bottomUp;
            // One slot per level above the leaf: with 3 key columns in category mode this gives 2
            // slots.
            GroupSizes = new int[secondAxis || bottomUp ? catNum - 1 : groupNum - 1];
            if (!IsPartial)
            {
                HasBuckets = true;
                IndexList[] lib = new IndexList[GroupSizes.Length];
                ArrayList[] r2 = new ArrayList[lib.Length];
                for (i = 0; i < lib.Length; i++)
                {
                    lib[i] = new IndexList();
                    r2[i] = new ArrayList();
                }
                Buckets = lib;
                BucketLists = r2;
            }
            else
            {
                HasBuckets = false;
                Buckets = null;
                BucketLists = null;
            }
        }
        else
        {
            sort = false;
            HasBuckets = false;
            IsPartial = false;
            GroupSizes = null;
            Buckets = null;
            BucketLists = null;
        }
        // sort survives only in category mode with nested grouping, so Totals exists only then and
        // GroupSizes is non-null here.
        if (sort)
        {
            HasTotals = true;
            IndexList[] totals = new IndexList[GroupSizes.Length + 1];
            for (i = 0; i < totals.Length; i++)
            {
                totals[i] = new IndexList();
                // Seeded with row 0; a reused run reseeds the list with its start row.
                totals[i].lxu(0);
            }
            Totals = totals;
            if (IsPartial)
            {
                Scratch = null;
            }
            else
            {
                Scratch = new FormulaValue2[catNum + axisCrossAt + s.Length];
            }
        }
        else
        {
            HasTotals = false;
            Totals = null;
            Scratch = null;
        }
        Cursor2 r = kp.GetCachedArray(order);
        // The initial summary covers the full length of the first data cursor. It is computed
        // before the category remapping below, so it reads the cursors as passed in.
        if (tempvar || groupNum > 0)
        {
            SummaryValues = new FormulaValue2[catNum + axisCrossAt + s.Length];
            c.bktg(0, s[0].mob(), groupNum, catNum, ValueOffset, SummaryValues, s, null, false, secondAxis, tempvar, -1, -1, null, order);
        }
        else
        {
            SummaryValues = null;
        }
        CategoryIndices = catPositions;
        // Direct mode keeps the cursors as they are and passes CategoryIndices to bktg as a row
        // map during evaluation. Otherwise the key cursor and every data cursor are remapped by
        // catPositions once here, and evaluation passes no row map.
        if (dataReverseOrdered || c.bktf)
        {
            UsesDirectRanges = true;
        }
        else
        {
            if (catPositions != null)
            {
                UsesDirectRanges = false;
                r = ApplyRangeFunction(r, catPositions, true);
                Cursor2[] mapped = new Cursor2[s.Length];
                for (int series = mapped.Length - 1; series > -1; series--)
                {
                    mapped[series] = ApplyRangeFunction(s[series], catPositions, true);
                }
                s = mapped;
            }
            else
            {
                UsesDirectRanges = false;
            }
        }
        KeyRange = r;
        DataRanges = s;
    }

    /// <summary>
    /// Returning true routes every emitted group to OnGroupEmitted and, in bucket mode, keeps the
    /// values out of BucketLists.
    /// </summary>
    internal virtual bool IsDeferred()
    {
        return false;
    }
    /// <summary>
    /// Receives the group's first row, the row after it, and the number of key columns in force:
    /// all of them for a leaf group, level + 1 for a subtotal. In bucket mode it also gets that
    /// level's bucket list; otherwise that argument is null.
    /// </summary>
    internal virtual void OnGroupEmitted(int store, int end, int colNum, ArrayList from, EvalContext3 order)
    {
    }

    /// <summary>
    /// Walks the whole first data range; in direct mode the category positions serve as the row map
    /// and are sorted wherever bktg copies them.
    /// </summary>
    internal void Evaluate(EvalContext3 c)
    {
        if (UsesDirectRanges)
        {
            EvaluateRange(0, DataRanges[0].mob(), CategoryIndices, true, SummaryValues, c);
        }
        else
        {
            EvaluateRange(0, DataRanges[0].mob(), null, false, SummaryValues, c);
        }
    }

    /// <summary>
    /// Reads rows start up to end in order, through rows when it is given. The loop stops only when
    /// row equals end, so end must exceed start. A run of rows with equal keys forms one group, and
    /// a change at column matched closes that group plus every level from the deepest down to
    /// matched.
    /// </summary>
    internal void EvaluateRange(int start, int end, int[] rows, bool sortRows, FormulaValue2[] totalValues, EvalContext3 context)
    {
        AxisState axis = Axis;
        Cursor2[] ranges = DataRanges;
        bool hasCategories = HasCategories;
        bool hasTotals = HasTotals;
        bool evaluateEach = EvaluatesEachGroup;
        bool partial = IsPartial;
        bool bucketed = HasBuckets;
        int keyCount = Source.aiow;
        ArrayList results = RowResults;
        bool reused = evaluated;
        evaluated = true;
        // A repeated call must not mix with the previous run's groups, so every list is emptied
        // first.
        if (reused)
        {
            results.Clear();
        }
        IndexList[] buckets = null;
        ArrayList[] bucketLists = null;
        if (bucketed)
        {
            buckets = Buckets;
            bucketLists = BucketLists;
            if (reused)
            {
                for (int k = buckets.Length - 1; k > -1; k--)
                {
                    buckets[k].lxx();
                    bucketLists[k].Clear();
                }
            }
        }
        int[] groupStarts = null;
        if (partial || bucketed)
        {
            groupStarts = GroupSizes;
            if (reused)
            {
                // Each level's open group restarts at start.
                ArrayUtil.FillInts(groupStarts, 0, groupStarts.Length, start);
            }
        }
        int groupCount = Source.aiox;
        IndexList[] totals = null;
        IndexList current = null;
        if (hasTotals)
        {
            totals = Totals;
            // Totals are recorded in the leaf list first; subtotal handling switches to
            // totals[level] and then back.
            current = totals[groupStarts.Length];
            if (reused)
            {
                foreach (IndexList total in totals)
                {
                    total.lxx();
                    total.lxu(start);
                }
            }
        }
        bool hasRows = rows != null;
        FormulaValue2[] scratch = Scratch;
        Cursor2 keys = KeyRange;
        int valueOffset = ValueOffset;
        // Layout: key columns, then AxisOffset spare slots, then one value per data range starting
        // at ValueOffset.
        FormulaValue2[] currentKey = new FormulaValue2[Source.aiow + AxisOffset + ranges.Length];
        // Keys are stored row-major with keyCount values per row, so row 4 with 3 key columns
        // starts at offset 12.
        ArrayFormulaHelpers.bqoc(keys, (hasRows ? rows[start] : start) * keyCount, currentKey, 0, keyCount, context, true);
        FormulaValue2[] nextKey = new FormulaValue2[currentKey.Length];
        int[] sortedRows = null;
        int spanStart;
        int spanLength;
        // The span passed to bktg is empty in category mode, the whole first range with
        // UseFullRange, and otherwise just start..end.
        if (hasCategories)
        {
            spanStart = 0;
            spanLength = 0;
        }
        else if (UseFullRange)
        {
            spanStart = 0;
            spanLength = ranges[0].mob();
        }
        else
        {
            spanStart = start;
            spanLength = end - start;
        }
        // On a sub-range the summary is recomputed into a new array over start..end. Unless
        // UseFullRange is set, totalValues becomes that same array, which the percentage step at
        // the end detects.
        if (start > 0 || end < ranges[0].mob())
        {
            int subStart;
            int subLength;
            if (UseFullRange)
            {
                subStart = -1;
                subLength = -1;
            }
            else
            {
                subStart = start;
                subLength = end - start;
                // With a row map and bktb, this keeps a copy of the sub-range's rows, sorted if
                // requested.
                if (hasRows && axis.bktb)
                {
                    sortedRows = new int[subLength];
                    Array.Copy(rows, subStart, sortedRows, 0, subLength);
                    if (sortRows)
                    {
                        Array.Sort<int>(sortedRows);
                    }
                }
            }
            FormulaValue2[] subset = new FormulaValue2[currentKey.Length];
            axis.bktg(start, end - start, groupCount, keyCount, valueOffset, subset, ranges, rows, sortRows, hasCategories, axis.bksz, subStart, subLength, sortedRows, context);
            SummaryValues = subset;
            if (!UseFullRange)
            {
                totalValues = subset;
            }
        }
        bool deferred = IsDeferred();
        int processed = 0;
        int rangeStart = start;
        int row = start + 1;
        StringValue2 blank = BlankValue;
        while (true)
        {
            // At end no next row is read and matched stays 0, which closes the last group at every
            // level.
            int matched = 0;
            if (row < end)
            {
                ArrayFormulaHelpers.bqoc(keys, (hasRows ? rows[row] : row) * keyCount, nextKey, 0, keyCount, context, true);
                // matched counts the leading key columns that are equal: for (A,x,1) against
                // (A,y,2) it is 1. If all keyCount columns match, the row joins the current group
                // and nothing is emitted.
                if (currentKey[0].nqj(nextKey[0]))
                {
                    matched++;
                    while (matched < keyCount && currentKey[matched].nqj(nextKey[matched]))
                    {
                        matched++;
                    }
                    if (matched == keyCount)
                    {
                        row++;
                        continue;
                    }
                }
            }
            if (evaluateEach)
            {
                // The closed group spans rangeStart up to row; its aggregates go into currentKey,
                // which is then stored in results.
                axis.bktg(rangeStart, row - rangeStart, valueOffset, currentKey, ranges, rows, sortRows, totalValues, spanStart, spanLength, sortedRows, false, context);
            }
            if (hasTotals)
            {
                // Records the pair of result index and end row in the current totals list.
                current.lxu(results.Count);
                current.lxu(row);
            }
            results.Add(currentKey);
            if (deferred)
            {
                OnGroupEmitted(rangeStart, row, keyCount, null, context);
            }
            // Partial mode emits one subtotal row per level, from the deepest down to matched.
            // Each row keeps key columns 0..level and fills the remaining key columns with
            // BlankValue. With keys (A,x,1) and matched 0, level 1 gives (A,x,blank) and level 0
            // gives (A,blank,blank).
            if (partial)
            {
                if (matched < groupStarts.Length)
                {
                    for (int level = groupStarts.Length - 1; level >= matched; level--)
                    {
                        int groupStart = groupStarts[level];
                        FormulaValue2[] partialKey = new FormulaValue2[currentKey.Length];
                        Array.Copy(currentKey, 0, partialKey, 0, level + 1);
                        ArrayUtil.FillObjects(partialKey, level + 1, keyCount, blank);
                        if (evaluateEach)
                        {
                            axis.bktg(groupStart, row - groupStart, valueOffset, partialKey, ranges, rows, sortRows, totalValues, spanStart, spanLength, sortedRows, false, context);
                        }
                        if (hasTotals)
                        {
                            int upper = row;
                            // Walks the pairs recorded since this level last closed, newest first,
                            // and calls bktg for each group between its first row and upper,
                            // passing the subtotal key as the totals row. upper then moves down to
                            // that group's start.
                            for (int t = current.lxt() - 2; t > 0; t -= 2)
                            {
                                int lower = current[t - 1];
                                int[] subRows = null;
                                if (hasRows)
                                {
                                    subRows = new int[row - groupStart];
                                    Array.Copy(rows, groupStart, subRows, 0, subRows.Length);
                                    if (sortRows)
                                    {
                                        Array.Sort<int>(subRows);
                                    }
                                }
                                axis.bktg(lower, upper - lower, valueOffset, (FormulaValue2[])results[current[t]], ranges, rows, sortRows, partialKey, groupStart, row - groupStart, subRows, true, context);
                                upper = lower;
                            }
                            // The list just walked is reset to hold only row, and the subtotal is
                            // recorded in totals[level], which the next shallower level walks in
                            // turn.
                            current.lxx();
                            current.lxu(row);
                            current = totals[level];
                            current.lxu(results.Count);
                            current.lxu(row);
                        }
                        results.Add(partialKey);
                        if (deferred)
                        {
                            OnGroupEmitted(groupStart, row, level + 1, null, context);
                        }
                        groupStarts[level] = row;
                    }
                    if (hasTotals)
                    {
                        // Returns to the leaf list for the next group.
                        current = totals[groupStarts.Length];
                    }
                }
                // currentKey is now stored in RowResults, so the next read needs a fresh array.
                currentKey = nextKey;
                nextKey = new FormulaValue2[currentKey.Length];
            }
            else if (bucketed)
            {
                // In bucket mode the key arrays advance before the level handling, so bktg writes
                // the bucket aggregates into the newly allocated nextKey. Its value slots are then
                // copied into the level's bucket list.
                currentKey = nextKey;
                nextKey = new FormulaValue2[currentKey.Length];
                if (matched < groupCount)
                {
                    // With groupCount 3 and matched 0, two levels closed, so 2 is added.
                    processed += groupCount - 1 - matched;
                }
                // The deepest level is handled first; the loop below repeats the same steps for
                // each shallower level down to matched.
                if (matched < groupStarts.Length)
                {
                    int level = groupStarts.Length - 1;
                    int groupStart = groupStarts[level];
                    buckets[level].lxu(results.Count);
                    if (evaluateEach)
                    {
                        axis.bktg(groupStart, row - groupStart, valueOffset, nextKey, ranges, rows, sortRows, totalValues, spanStart, spanLength, sortedRows, false, context);
                    }
                    if (hasTotals)
                    {
                        int upper = row;
                        for (int t = current.lxt() - 2; t > 0; t -= 2)
                        {
                            int lower = current[t - 1];
                            int[] subRows = null;
                            if (hasRows)
                            {
                                subRows = new int[row - groupStart];
                                Array.Copy(rows, groupStart, subRows, 0, subRows.Length);
                                if (sortRows)
                                {
                                    Array.Sort<int>(subRows);
                                }
                            }
                            axis.bktg(lower, upper - lower, valueOffset, (FormulaValue2[])results[current[t]], ranges, rows, sortRows, nextKey, groupStart, row - groupStart, subRows, true, context);
                            upper = lower;
                        }
                        current.lxx();
                        current.lxu(row);
                        current = totals[level];
                        current.lxu(results.Count);
                        current.lxu(row);
                    }
                    ArrayList bucketList = bucketLists[level];
                    if (deferred)
                    {
                        OnGroupEmitted(groupStart, row, level + 1, bucketList, context);
                    }
                    else
                    {
                        for (int k = 0; k < ranges.Length; k++)
                        {
                            bucketList.Add(nextKey[valueOffset + k]);
                        }
                    }
                    groupStarts[level] = row;
                    for (level--; level >= matched; level--)
                    {
                        groupStart = groupStarts[level];
                        buckets[level].lxu(results.Count);
                        if (evaluateEach)
                        {
                            axis.bktg(groupStart, row - groupStart, valueOffset, nextKey, ranges, rows, sortRows, totalValues, spanStart, spanLength, sortedRows, false, context);
                        }
                        if (hasTotals)
                        {
                            int upper = row;
                            for (int t = current.lxt() - 2; t > 0; t -= 2)
                            {
                                int lower = current[t - 1];
                                int position = current[t];
                                // bucketList still refers to the level just closed below until it
                                // is reassigned after this loop. Its stored values are moved into
                                // Scratch for bktg and written back, so those buckets receive
                                // their totals in place.
                                bucketList.CopyTo(position, scratch, valueOffset, ranges.Length);
                                int[] subRows = null;
                                if (hasRows)
                                {
                                    subRows = new int[row - groupStart];
                                    Array.Copy(rows, groupStart, subRows, 0, subRows.Length);
                                    if (sortRows)
                                    {
                                        Array.Sort<int>(subRows);
                                    }
                                }
                                axis.bktg(lower, upper - lower, valueOffset, scratch, ranges, rows, sortRows, nextKey, groupStart, row - groupStart, subRows, true, context);
                                for (int k = ranges.Length - 1; k >= 0; k--)
                                {
                                    bucketList[position + k] = scratch[valueOffset + k];
                                }
                                upper = lower;
                            }
                            current.lxx();
                            current.lxu(row);
                            current = totals[level];
                            current.lxu(results.Count);
                            current.lxu(row);
                        }
                        bucketList = bucketLists[level];
                        if (deferred)
                        {
                            OnGroupEmitted(groupStart, row, level + 1, bucketList, context);
                        }
                        else
                        {
                            for (int k = 0; k < ranges.Length; k++)
                            {
                                bucketList.Add(nextKey[valueOffset + k]);
                            }
                        }
                        groupStarts[level] = row;
                    }
                    if (hasTotals)
                    {
                        current = totals[groupStarts.Length];
                    }
                }
            }
            else
            {
                currentKey = nextKey;
                nextKey = new FormulaValue2[currentKey.Length];
            }
            // Only reaching end exits, after the final group has been emitted with row equal to
            // end.
            if (row == end)
            {
                break;
            }
            rangeStart = row;
            row++;
        }
        if (hasTotals)
        {
            // Closes the totals at the outermost level over start..end; in category mode the span
            // widens to start..end here.
            if (hasCategories)
            {
                spanLength = end - start;
            }
            current = totals[0];
            int upper = end;
            if (partial)
            {
                for (int t = current.lxt() - 2; t > 0; t -= 2)
                {
                    int lower = current[t - 1];
                    axis.bktg(lower, upper - lower, valueOffset, (FormulaValue2[])results[current[t]], ranges, rows, sortRows, totalValues, spanStart, spanLength, sortedRows, true, context);
                    upper = lower;
                }
            }
            else if (bucketed)
            {
                ArrayList bucketList = bucketLists[0];
                for (int t = current.lxt() - 2; t > 0; t -= 2)
                {
                    int lower = current[t - 1];
                    int position = current[t];
                    bucketList.CopyTo(position, scratch, valueOffset, ranges.Length);
                    axis.bktg(lower, upper - lower, valueOffset, scratch, ranges, rows, sortRows, totalValues, spanStart, spanLength, sortedRows, true, context);
                    for (int k = ranges.Length - 1; k >= 0; k--)
                    {
                        bucketList[position + k] = scratch[valueOffset + k];
                    }
                    upper = lower;
                }
            }
        }
        if (axis.bksz && groupCount > 0)
        {
            // Adjusts the summary value slots when bksz is set and group columns exist. With a
            // single function every slot qualifies; with several, only slots whose function token
            // is PERCENTOF do.
            FormulaFunction[] functions = axis.bksw;
            bool single = functions.Length == 1;
            FormulaValue2[] values = SummaryValues;
            if (hasCategories)
            {
                // In category mode, qualifying slots flagged by nqm become NumberValue.aiuh.
                for (int k = values.Length - 1; k >= valueOffset; k--)
                {
                    if (values[k].nqm())
                    {
                        if (single || functions[k - valueOffset].GetToken().uvr() == WorksheetFunctionCode.PERCENTOF)
                        {
                            values[k] = NumberValue.aiuh;
                        }
                    }
                }
            }
            else
            {
                // Where the total passes nqn, it is copied in. Otherwise a qualifying slot is
                // divided by its total, so 30 over 120 gives 0.25. When the summary and totals are
                // the same array, as after a sub-range run without UseFullRange, the slot becomes
                // NumberValue.aiuh instead.
                bool sameAsTotals = values == totalValues;
                for (int k = values.Length - 1; k >= valueOffset; k--)
                {
                    FormulaValue2 value = values[k];
                    if (!value.nqn())
                    {
                        FormulaValue2 total = totalValues[k];
                        if (total.nqn())
                        {
                            if (!sameAsTotals)
                            {
                                values[k] = total;
                            }
                        }
                        else if (single || functions[k - valueOffset].GetToken().uvr() == WorksheetFunctionCode.PERCENTOF)
                        {
                            values[k] = sameAsTotals ? NumberValue.aiuh : new NumberValue(((NumberValue)value).aiuj() / ((NumberValue)total).aiuj());
                        }
                    }
                }
            }
        }
        ProcessedCount = processed;
    }

    /// <summary>
    /// Builds the cursor through loz with the given indices and sort flag, passing range.lpg() and
    /// ValueKind4.Function.
    /// </summary>
    internal static Cursor2 ApplyRangeFunction(Cursor2 range, int[] indices, bool sorted)
    {
        return range.loz(indices, sorted, range.lpg(), ValueKind4.Function);
    }
}
