/*
 * Splits row-window criteria queries across a vertical chain of sub-caches (mCaches) and joins the
 * answers from the sub-caches into one result for the caller's window. The lookup methods walk
 * mCaches in order and subtract each skipped sub-cache's RowCount from the row offset until they
 * reach the sub-cache that holds the window's first row. If the whole window fits inside that
 * sub-cache, the query is handed to it unchanged. Otherwise every overlapped sub-cache is queried
 * with its own offset and count, and the partial answers are merged into isolated, empty or
 * vertically concatenated wrappers whose row positions are translated back to the window. Sorting
 * is refused outright, and IndicesCollector supplies a growable integer buffer that subclasses
 * fill with data indices.
 */
using System;
using Aspose.Cells.Rendering;
using Aspose.Cells.Utility;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Used to create CriteriaRangeCache object.
    /// </summary>
    partial class CriteriaRangeCacheBuilder
    {
        private partial class CriteriaRangeCacheCombined : CriteriaRangeCache
        {
            /// <summary>
            /// Finds the last cell in the window that satisfies criteria, asking the sub-caches
            /// nearest the window's end first. The first loop finds sub-cache i, which holds the
            /// window's first row. The second loop walks forward to the sub-cache holding the last
            /// row, and the third walks back toward i. Example: row counts [5,5,5], rowOffset 3,
            /// rowCount 10 give lastCount 8 and then 3, and a hit at row 1 of cache 2 lands at
            /// window row 10 - 3 + 1 = 8.
            /// </summary>
            internal override IRangeDataWrapperFormulaNode GetLastMatch(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount)
            {
                // lastCount starts as the whole window size; once the first loop breaks, it holds
                // the window rows lying below sub-cache i.
                int i = 0, lastCount = rowCount;
                for (; i < mCaches.Length; i++)
                {
                    CriteriaRangeCache subCache = mCaches[i];
                    int subCount = subCache.RowCount;
                    // rowOffset is relative to the current sub-cache and shrinks by each skipped
                    // sub-cache's RowCount until it falls inside one.
                    if (rowOffset < subCount)
                    {
                        // The whole window lies within this sub-cache, so its own GetLastMatch
                        // answers with no row translation needed.
                        if (rowOffset + rowCount <= subCount)
                        {
                            return subCache.GetLastMatch(criteria, relInfo, rowOffset, colOffset, rowCount, colCount);
                        }
                        else
                        {
                            // Example: subCount 5, rowOffset 3 and rowCount 10 leave lastCount 10
                            // - 2 = 8 rows for the following sub-caches. The break keeps i at this
                            // sub-cache for the final fallback.
                            lastCount -= subCount - rowOffset;
                            break;
                        }
                    }
                    else
                    {
                        rowOffset -= subCount;
                    }
                }
                // Walks forward from the sub-cache after i, deducting each full sub-cache's rows
                // from lastCount, until it reaches the sub-cache that holds the window's last row.
                int j = i + 1;
                for (; j < mCaches.Length; j++)
                {
                    CriteriaRangeCache subCache = mCaches[j];
                    // This sub-cache holds the window's last row; only its first lastCount rows
                    // belong to the window, so it is searched before any earlier sub-cache.
                    if (lastCount <= subCache.RowCount)
                    {
                        IRangeDataWrapperFormulaNode w = subCache.GetLastMatch(criteria, relInfo, 0, colOffset, lastCount, colCount);
                        // The sub-result is read through its iterator: the first item, if any, is
                        // taken as the match, and its RowIndex and ColumnIndex are relative to the
                        // sub-cache query.
                        w.ResetIterator();
                        if (w.MoveNext())
                        {
                            // IsIdle is set on the sub-result before returning, both here and on
                            // the path where nothing was enumerated.
                            w.IsIdle = true;
                            // rowCount - lastCount is the window row where this sub-cache starts,
                            // so adding w.RowIndex gives the match's row in the caller's window.
                            // The found value, DeniedSample and the full window size are passed
                            // along with that position.
                            return new RangeDataWrapperIsolated(RefMode.Value, FormulaNodeType.Function, w.Current, criteria.DeniedSample, rowCount, colCount,
                                rowCount - lastCount + w.RowIndex, w.ColumnIndex);
                        }
                        w.IsIdle = true;
                        // With no enumerated cell, the sub-result's DefaultValue stands for its
                        // cells. If that value satisfies the criteria, the match is reported at
                        // the window's last cell, (rowCount - 1, colCount - 1).
                        if (criteria.Match(w.DefaultValue))
                        {
                            return new RangeDataWrapperIsolated(RefMode.Value, FormulaNodeType.Function, w.DefaultValue, criteria.DeniedSample, rowCount, colCount,
                                rowCount - 1, colCount - 1);
                        }
                        // Leaving the loop here means the final sub-cache has been fully searched
                        // without a hit, and j still points at it.
                        break;
                    }
                    // Deducting the rows before moving on keeps lastCount equal to the window rows
                    // from sub-cache j + 1 onwards.
                    lastCount -= subCache.RowCount;
                }
                // Steps j back to the last sub-cache not yet searched: the one just above the
                // final sub-cache, or the last sub-cache when the forward loop ran out.
                j--;
                if (j > i)
                {
                    // Walks backwards over the full middle sub-caches between i and the final one,
                    // nearest the window's end first.
                    for (; j > i; j--)
                    {
                        CriteriaRangeCache subCache = mCaches[j];
                        int subCount = subCache.RowCount;
                        // Adding subCount back makes lastCount the window rows from the top of
                        // sub-cache j to the window's end. For example, 3 + 5 = 8 gives start row
                        // 10 - 8 = 2.
                        lastCount += subCount;
                        // This sub-cache lies wholly inside the window, so it is searched from its
                        // row 0 across all subCount rows.
                        IRangeDataWrapperFormulaNode w = subCache.GetLastMatch(criteria, relInfo, 0, colOffset, subCount, colCount);
                        w.ResetIterator();
                        if (w.MoveNext())
                        {
                            w.IsIdle = true;
                            // The match's window row is sub-cache j's start row, rowCount -
                            // lastCount, plus the sub-result's own RowIndex.
                            return new RangeDataWrapperIsolated(RefMode.Value, FormulaNodeType.Function, w.Current, criteria.DeniedSample, rowCount, colCount,
                                rowCount - lastCount + w.RowIndex, w.ColumnIndex);
                        }
                        w.IsIdle = true;
                        if (criteria.Match(w.DefaultValue))
                        {
                            // A matching default value is placed on the last row of sub-cache j,
                            // that is its start row plus subCount - 1, and on the last column.
                            return new RangeDataWrapperIsolated(RefMode.Value, FormulaNodeType.Function, w.DefaultValue, criteria.DeniedSample, rowCount, colCount,
                                rowCount - lastCount + subCount - 1, colCount - 1);
                        }
                    }
                }
                // Nothing matched below sub-cache i, so sub-cache i itself is searched from
                // rowOffset to its end. Its result is returned untranslated because the window
                // starts at that row.
                return mCaches[i].GetLastMatch(criteria, relInfo, rowOffset, colOffset, mCaches[i].RowCount - rowOffset, colCount);
            }
            /// <summary>
            /// Builds one wrapper over the window that holds, for each row, the criteria result of
            /// the sub-cache owning that row. A sub-result with nothing to enumerate
            /// (MaxEnumerableRowIndex &lt; 0) is not kept itself. Neighbouring ones whose
            /// DefaultValue is the same object merge into one pending RangeDataWrapperEmpty of
            /// emptyCount rows, which is flushed when a different sub-result follows. Other
            /// sub-results go into clips in row order, and the pieces are joined by a
            /// RangeDataWrapperConcatV with FormulaNodeBoolean.FalseInstance.
            /// </summary>
            internal override IRangeDataWrapperFormulaNode GetCriteriaDataWrapper(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount)
            {
                // clips collects the vertical pieces in row order. It stays null until a non-empty
                // sub-result or a flushed empty run needs storing.
                IRangeDataWrapperFormulaNode[] clips = null;
                int clipCount = 0;
                // emptyCount and emptyValue describe the pending run of rows whose sub-results had
                // nothing to enumerate; an emptyCount of 0 means no run is pending.
                int emptyCount = 0;
                IFormulaCalcNode emptyValue = null;

                for (int i = 0; i < mCaches.Length; i++)
                {
                    CriteriaRangeCache subCache = mCaches[i];
                    // rowOffset stays above 0 only until the sub-cache holding the window's first
                    // row has been handled. It is then set to 0, so later sub-caches are read from
                    // their row 0.
                    if (rowOffset > 0)
                    {
                        int subCount = subCache.RowCount;
                        // A sub-cache above the window is skipped and the offset is rebased into
                        // the next one; for example, RowCount 5 turns rowOffset 7 into 2.
                        if (rowOffset >= subCount)
                        {
                            rowOffset -= subCount;
                            continue;
                        }
                        // The window fits inside one sub-cache, so that sub-cache's wrapper is
                        // returned as is.
                        if (rowOffset + rowCount <= subCount)
                        {
                            return subCache.GetCriteriaDataWrapper(criteria, relInfo, rowOffset, colOffset, rowCount, colCount);
                        }
                        IRangeDataWrapperFormulaNode w = subCache.GetCriteriaDataWrapper(criteria, relInfo, rowOffset, colOffset,
                            subCount - rowOffset, colCount);
                        // The first, partial sub-result is empty, so it only opens a pending run
                        // of subCount - rowOffset rows with its DefaultValue.
                        if (w.MaxEnumerableRowIndex < 0)
                        {
                            emptyCount = subCount - rowOffset;
                            emptyValue = w.DefaultValue;
                        }
                        else
                        {
                            (clips = new IRangeDataWrapperFormulaNode[mCaches.Length - i])[0] = w;
                            // The allocation just above gives one slot per sub-cache from i
                            // onwards, with w in slot 0.
                            clipCount = 1;
                        }
                        // rowCount now counts only the window rows that later sub-caches still
                        // have to cover.
                        rowCount -= subCount - rowOffset;
                        rowOffset = 0;
                        continue;
                    }
                    // This sub-cache holds the window's last row, so only its first rowCount rows
                    // are queried, and every path in this branch returns.
                    if (rowCount <= subCache.RowCount)
                    {
                        IRangeDataWrapperFormulaNode w = subCache.GetCriteriaDataWrapper(criteria, relInfo, 0, colOffset, rowCount, colCount);
                        if (emptyCount > 0)
                        {
                            // The final sub-result is empty and its DefaultValue is the very same
                            // object (== on the interface type is reference equality). Its rows
                            // therefore join the pending run, giving emptyCount + rowCount rows.
                            if (w.MaxEnumerableRowIndex < 0 && w.DefaultValue == emptyValue)
                            {
                                if (clipCount < 1)
                                {
                                    // No other pieces exist, so the whole window becomes a single
                                    // empty block.
                                    return new RangeDataWrapperEmpty(emptyValue, RefMode.Value, FormulaNodeType.Function, emptyCount + rowCount, colCount);
                                }
                                // Trims clips to exactly clipCount + 1 entries, so the array
                                // handed to RangeDataWrapperConcatV holds only filled slots.
                                if (clips.Length > clipCount + 1)
                                {
                                    IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 1];
                                    Array.Copy(clips, 0, tmp, 0, clipCount);
                                    clips = tmp;
                                }
                                clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue, RefMode.Value, FormulaNodeType.Function, emptyCount + rowCount, colCount);
                                return new RangeDataWrapperConcatV(RefMode.Value, FormulaNodeType.Function, clips, FormulaNodeBoolean.FalseInstance);
                            }
                            // A different final sub-result follows the pending run. Room is needed
                            // for the flushed run plus w: two fresh slots, or a trim to clipCount
                            // + 2.
                            if (clipCount < 1)
                            {
                                clips = new IRangeDataWrapperFormulaNode[2];
                            }
                            else if (clips.Length > clipCount + 2)
                            {
                                IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 2];
                                Array.Copy(clips, 0, tmp, 0, clipCount);
                                clips = tmp;
                            }
                            // Flushes the pending run as its own empty block so that it stays
                            // above w, which is appended next.
                            clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue, RefMode.Value, FormulaNodeType.Function, emptyCount, colCount);
                        }
                        else
                        {
                            // With no pending run and no earlier pieces, the last sub-result alone
                            // covers the window.
                            if (clipCount < 1)
                            {
                                return w;
                            }
                            // Trims clips to exactly clipCount + 1 entries, leaving room for w
                            // alone.
                            if (clips.Length > clipCount + 1)
                            {
                                IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 1];
                                Array.Copy(clips, 0, tmp, 0, clipCount);
                                clips = tmp;
                            }
                        }
                        // Appends the last piece after the trims above and joins all pieces in row
                        // order.
                        clips[clipCount++] = w;
                        return new RangeDataWrapperConcatV(RefMode.Value, FormulaNodeType.Function, clips, FormulaNodeBoolean.FalseInstance);
                    }
                    else
                    {
                        // A middle sub-cache lies wholly inside the window and is queried across
                        // all its rows.
                        IRangeDataWrapperFormulaNode w = subCache.GetCriteriaDataWrapper(criteria, relInfo, 0, colOffset, subCache.RowCount, colCount);
                        if (w.MaxEnumerableRowIndex < 0)
                        {
                            if (emptyCount > 0)
                            {
                                // Same DefaultValue object as the pending run, so the run simply
                                // grows by this sub-cache's rows.
                                if (w.DefaultValue == emptyValue)
                                {
                                    emptyCount += subCache.RowCount;
                                }
                                else
                                {
                                    if (clipCount < 1)
                                    {
                                        // The extra +1 slot leaves room for the flushed run on top
                                        // of one slot per remaining sub-cache.
                                        clips = new IRangeDataWrapperFormulaNode[mCaches.Length - i + 1];
                                    }
                                    // A different default value closes the old run, which is
                                    // flushed as a block, and this sub-cache starts a new run.
                                    clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue, RefMode.Value, FormulaNodeType.Function, emptyCount, colCount);
                                    emptyCount = subCache.RowCount;
                                    emptyValue = w.DefaultValue;
                                }
                            }
                            else
                            {
                                // No run was pending, so this empty sub-result opens one with its
                                // own default value.
                                emptyCount = subCache.RowCount;
                                emptyValue = w.DefaultValue;
                            }
                        }
                        else
                        {
                            // A non-empty sub-result ends any pending run. The run is flushed
                            // first so that the pieces keep their row order.
                            if (emptyCount > 0)
                            {
                                if (clipCount < 1)
                                {
                                    clips = new IRangeDataWrapperFormulaNode[mCaches.Length - i + 1];
                                }
                                clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue, RefMode.Value, FormulaNodeType.Function, emptyCount, colCount);
                                emptyCount = 0;
                            }
                            else if (clipCount < 1)
                            {
                                // With no run to flush and no pieces yet, one slot per sub-cache
                                // from i onwards is allocated.
                                clips = new IRangeDataWrapperFormulaNode[mCaches.Length - i];
                            }
                            clips[clipCount++] = w;
                        }

                        // Deducting this sub-cache's rows keeps rowCount equal to the rows still
                        // to be covered.
                        rowCount -= subCache.RowCount;
                        continue;
                    }
                }
                // Reached only when the sub-caches run out before the window's rows are covered;
                // the message carries the count of rows left over.
                throw new CellsException(ExceptionType.InvalidData, "Invalid range data: " + rowCount);
            }
            /// <summary>
            /// Entry point for the larger search; all the merging is done by GetMatchOrNext with
            /// larger set to true.
            /// </summary>
            internal override IRangeDataWrapperFormulaNode GetMatchOrNextLarger(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount)
            {
                return GetMatchOrNext(criteria, relInfo, rowOffset, colOffset, rowCount, colCount, true);
            }
            /// <summary>
            /// Entry point for the smaller search; GetMatchOrNext runs with larger set to false.
            /// </summary>
            internal override IRangeDataWrapperFormulaNode GetMatchOrNextSmaller(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset, int colOffset, int rowCount, int colCount)
            {
                return GetMatchOrNext(criteria, relInfo, rowOffset, colOffset, rowCount, colCount, false);
            }
            /// <summary>
            /// Joins the approximate lookups of the sub-caches into one window result. Each
            /// sub-cache answers with GetMatchOrNextLarger or GetMatchOrNextSmaller according to
            /// larger, and its candidate is its first enumerated value, or its DefaultValue when
            /// nothing is enumerated. Once a candidate satisfies criteria.Match, hasMatch is set.
            /// Before that, candidates of criteria.KeyType are compared with CompareValues. A new
            /// candidate takes over when larger is true and res &lt; 0, or larger is false and res
            /// &gt; 0.
            /// </summary>
            private IRangeDataWrapperFormulaNode GetMatchOrNext(Criteria criteria, FormulaCalcRelInfo relInfo, int rowOffset,
                int colOffset, int rowCount, int colCount, bool larger)
            {
                // clips holds the vertical pieces in row order and is trimmed to its filled length
                // before joining, as in GetCriteriaDataWrapper.
                IRangeDataWrapperFormulaNode[] clips = null;
                int clipCount = 0;
                // hasMatch records that some sub-cache's candidate satisfied the criteria exactly.
                bool hasMatch = false;
                // emptyValue is the candidate carried forward for comparison. When
                // emptyValueSignificant is true it is also the value of the pending run of
                // emptyCount rows; otherwise that run is written as criteria.DeniedSample.
                IFormulaCalcNode emptyValue = null;
                int emptyCount = 0;
                bool emptyValueSignificant = false;

                // srcRowCount counts window rows not yet consumed, while rowCount keeps the full
                // size. rowCount - srcRowCount is therefore the window row where the current
                // sub-cache starts.
                int srcRowCount = rowCount;

                for (int i = 0; i < mCaches.Length; i++)
                {
                    CriteriaRangeCache subCache = mCaches[i];
                    // This branch handles the first sub-cache of a window that begins partway into
                    // a sub-cache; it is queried from rowOffset to its end.
                    if (rowOffset > 0)
                    {
                        int subCount = subCache.RowCount;
                        // A sub-cache above the window is skipped and rowOffset is rebased into
                        // the next one.
                        if (rowOffset >= subCount)
                        {
                            rowOffset -= subCount;
                            continue;
                        }
                        // The window lies wholly in this sub-cache, which answers directly in the
                        // chosen direction.
                        if (rowOffset + rowCount <= subCount)
                        {
                            return larger ?
                                subCache.GetMatchOrNextLarger(criteria, relInfo, rowOffset, colOffset, rowCount, colCount)
                                : subCache.GetMatchOrNextSmaller(criteria, relInfo, rowOffset, colOffset, rowCount, colCount);
                        }
                        IRangeDataWrapperFormulaNode w = larger ?
                            subCache.GetMatchOrNextLarger(criteria, relInfo, rowOffset, colOffset, subCount - rowOffset, colCount)
                            : subCache.GetMatchOrNextSmaller(criteria, relInfo, rowOffset, colOffset, subCount - rowOffset, colCount);
                        // The iterator is reset so that MoveNext yields the sub-result's first
                        // value, which is taken as its candidate.
                        w.ResetIterator();
                        if (w.MoveNext())
                        {
                            // The enumerated value becomes the carried candidate, and its wrapper
                            // is kept as the first piece whether or not it matches exactly.
                            emptyValue = w.Current;
                            if (criteria.Match(emptyValue))
                            {
                                hasMatch = true;
                            }
                            clips = new IRangeDataWrapperFormulaNode[mCaches.Length - i];
                            clips[0] = w;
                            clipCount = 1;
                        }
                        else
                        {
                            // Nothing was enumerated, so the DefaultValue is the candidate. Its
                            // wrapper is kept as a piece only on an exact match.
                            emptyValue = w.DefaultValue;
                            if (criteria.Match(emptyValue))
                            {
                                hasMatch = true;
                                clips = new IRangeDataWrapperFormulaNode[mCaches.Length - i];
                                clips[0] = w;
                                clipCount = 1;
                            }
                            else
                            {
                                // A non-matching default turns these rows into a pending run that
                                // carries this default value.
                                emptyCount = subCount - rowOffset;
                                emptyValueSignificant = true;

                            }
                        }
                        // Deducts the rows just consumed. Setting rowOffset to 0 sends later
                        // sub-caches to the other two branches.
                        srcRowCount -= subCount - rowOffset;
                        rowOffset = 0;
                        continue;
                    }
                    // This branch handles the last sub-cache of the window: it is queried over its
                    // first srcRowCount rows, and every path here returns.
                    if (srcRowCount <= subCache.RowCount)
                    {
                        IRangeDataWrapperFormulaNode w = larger ?
                            subCache.GetMatchOrNextLarger(criteria, relInfo, 0, colOffset, srcRowCount, colCount)
                            : subCache.GetMatchOrNextSmaller(criteria, relInfo, 0, colOffset, srcRowCount, colCount);
                        w.ResetIterator();
                        if (w.MoveNext())
                        {
                            // The final candidate is an exact match.
                            if (criteria.Match(w.Current))
                            {
                                if (!hasMatch)
                                {
                                    // This is the first exact match in the window. The result is a
                                    // DeniedSample block for the rowCount - srcRowCount earlier
                                    // rows, followed by w.
                                    return new RangeDataWrapperConcatV(RefMode.Value, FormulaNodeType.Function,
                                        new IRangeDataWrapperFormulaNode[]{
                                            new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                                            rowCount - srcRowCount, colCount),
                                            w
                                        }, criteria.DeniedSample);
                                }
                                // An earlier match exists. A pending run is flushed ahead of w, as
                                // emptyValue if significant and as DeniedSample otherwise, so two
                                // slots are needed.
                                if (emptyCount > 0)
                                {
                                    if (clipCount < 1)
                                    {
                                        clips = new IRangeDataWrapperFormulaNode[2];
                                    }
                                    else if (clips.Length > clipCount + 2)
                                    {
                                        IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 2];
                                        Array.Copy(clips, 0, tmp, 0, clipCount);
                                        clips = tmp;
                                    }
                                    clips[clipCount++] = new RangeDataWrapperEmpty(emptyValueSignificant ? emptyValue : criteria.DeniedSample,
                                        RefMode.Value, FormulaNodeType.Function, emptyCount, colCount);
                                }
                                clips[clipCount++] = w;
                            }
                            else if (hasMatch)
                            {
                                // An earlier exact match exists but this candidate is not one.
                                // After a significant run, both the run and w are kept; after a
                                // DeniedSample run, w's rows are merged into it; with no run
                                // pending, w is appended.
                                if (emptyCount > 0)
                                {
                                    if (emptyValueSignificant)
                                    {
                                        if (clipCount < 1)
                                        {
                                            clips = new IRangeDataWrapperFormulaNode[2];
                                        }
                                        else if (clips.Length > clipCount + 2)
                                        {
                                            IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 2];
                                            Array.Copy(clips, 0, tmp, 0, clipCount);
                                            clips = tmp;
                                        }
                                        clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue,
                                            RefMode.Value, FormulaNodeType.Function, emptyCount, colCount);
                                        clips[clipCount++] = w;
                                    }
                                    else
                                    {
                                        if (clips.Length > clipCount + 1)
                                        {
                                            IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 1];
                                            Array.Copy(clips, 0, tmp, 0, clipCount);
                                            clips = tmp;
                                        }
                                        clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample,
                                            RefMode.Value, FormulaNodeType.Function, emptyCount + srcRowCount, colCount);
                                    }
                                }
                                else
                                {
                                    if (clips.Length > clipCount + 1)
                                    {
                                        IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 1];
                                        Array.Copy(clips, 0, tmp, 0, clipCount);
                                        clips = tmp;
                                    }
                                    clips[clipCount++] = w;
                                }
                            }
                            else if (emptyValue.NodeType == criteria.KeyType)
                            {
                                int res = criteria.CompareValues(w.Current, emptyValue);
                                if (res == 0)
                                {
                                    // Equal candidates: any pending run is flushed first (with its
                                    // value if significant), then w is kept after it.
                                    if (emptyCount > 0)
                                    {
                                        if (clipCount < 1)
                                        {
                                            clips = new IRangeDataWrapperFormulaNode[2];
                                        }
                                        else if (clips.Length > clipCount + 2)
                                        {
                                            IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 2];
                                            Array.Copy(clips, 0, tmp, 0, clipCount);
                                            clips = tmp;
                                        }
                                        clips[clipCount++] = new RangeDataWrapperEmpty((emptyValueSignificant ? emptyValue : criteria.DeniedSample),
                                            RefMode.Value, FormulaNodeType.Function, emptyCount, colCount);
                                    }
                                    else if (clips.Length > clipCount + 1)
                                    {
                                        IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 1];
                                        Array.Copy(clips, 0, tmp, 0, clipCount);
                                        clips = tmp;
                                    }
                                    clips[clipCount++] = w;
                                }
                                else
                                {
                                    // The new candidate takes over. The result is a DeniedSample
                                    // block for all earlier rows, followed by w.
                                    if (larger ? res < 0 : res > 0)
                                    {
                                        return new RangeDataWrapperConcatV(RefMode.Value, FormulaNodeType.Function,
                                            new IRangeDataWrapperFormulaNode[]{
                                                new RangeDataWrapperEmpty(criteria.DeniedSample, 
                                                    RefMode.Value, FormulaNodeType.Function, rowCount - srcRowCount, colCount),
                                                w
                                            }, criteria.DeniedSample);
                                    }
                                    // The carried candidate stays. A significant run keeps its
                                    // value, and this sub-cache's rows become a separate
                                    // DeniedSample block.
                                    if (emptyCount > 0 && emptyValueSignificant)
                                    {
                                        if (clips.Length > clipCount + 2)
                                        {
                                            IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 2];
                                            Array.Copy(clips, 0, tmp, 0, clipCount);
                                            clips = tmp;
                                        }
                                        clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue,
                                            RefMode.Value, FormulaNodeType.Function, emptyCount, colCount);
                                        clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample, 
                                            RefMode.Value, FormulaNodeType.Function, srcRowCount, colCount);
                                    }
                                    else
                                    {
                                        // Otherwise the pending DeniedSample rows and this
                                        // sub-cache's rows form one DeniedSample block of
                                        // emptyCount + srcRowCount rows.
                                        if (clips.Length > clipCount + 1)
                                        {
                                            IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 1];
                                            Array.Copy(clips, 0, tmp, 0, clipCount);
                                            clips = tmp;
                                        }
                                        clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample, 
                                            RefMode.Value, FormulaNodeType.Function, emptyCount + srcRowCount, colCount);
                                    }
                                }
                            }
                            else
                            {
                                // The carried candidate lacks the key's type, so the new candidate
                                // takes over outright, with DeniedSample above it.
                                return new RangeDataWrapperConcatV(RefMode.Value, FormulaNodeType.Function,
                                    new IRangeDataWrapperFormulaNode[]{
                                        new RangeDataWrapperEmpty(criteria.DeniedSample, 
                                            RefMode.Value, FormulaNodeType.Function, rowCount - srcRowCount, colCount),
                                        w
                                    }, criteria.DeniedSample);
                            }
                        }
                        else
                        {
                            // Nothing was enumerated in the final sub-result, so its DefaultValue
                            // is the candidate and the same cases are checked as for an enumerated
                            // value.
                            if (criteria.Match(w.DefaultValue))
                            {
                                if (!hasMatch)
                                {
                                    // This is the first exact match. Earlier rows become
                                    // DeniedSample, followed by w.
                                    return new RangeDataWrapperConcatV(RefMode.Value, FormulaNodeType.Function,
                                        new IRangeDataWrapperFormulaNode[]{
                                            new RangeDataWrapperEmpty(criteria.DeniedSample, 
                                                RefMode.Value, FormulaNodeType.Function, rowCount - srcRowCount, colCount),
                                            w
                                        }, criteria.DeniedSample);
                                }
                                if (emptyCount > 0)
                                {
                                    // A significant run is pending and the final default also
                                    // matches.
                                    if (emptyValueSignificant)
                                    {
                                        if (clipCount < 1)
                                        {
                                            // With no pieces yet, the whole window is returned as
                                            // a single block of emptyValue.
                                            return new RangeDataWrapperEmpty(emptyValue, RefMode.Value, FormulaNodeType.Function,
                                                rowCount, colCount);
                                        }
                                        if (clips.Length > clipCount + 1)
                                        {
                                            IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 1];
                                            Array.Copy(clips, 0, tmp, 0, clipCount);
                                            clips = tmp;
                                        }
                                        // The significant run is extended by srcRowCount rows
                                        // instead of appending w.
                                        clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue,
                                            RefMode.Value, FormulaNodeType.Function, emptyCount + srcRowCount, colCount);
                                    }
                                    else
                                    {
                                        // A pending DeniedSample run is flushed before w is
                                        // appended, so two slots are needed.
                                        if (clipCount < 1)
                                        {
                                            clips = new IRangeDataWrapperFormulaNode[2];
                                        }
                                        else if (clips.Length > clipCount + 2)
                                        {
                                            IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 2];
                                            Array.Copy(clips, 0, tmp, 0, clipCount);
                                            clips = tmp;
                                        }
                                        clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                                            emptyCount, colCount);
                                        clips[clipCount++] = w;
                                    }
                                }
                                else
                                {
                                    // With no pending run, w is appended after the earlier pieces.
                                    if (clips.Length > clipCount + 1)
                                    {
                                        IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 1];
                                        Array.Copy(clips, 0, tmp, 0, clipCount);
                                        clips = tmp;
                                    }
                                    clips[clipCount++] = w;
                                }
                            }
                            else if (hasMatch)
                            {
                                // An earlier exact match exists and the default does not match.
                                // The cases follow the enumerated branch: the run plus w, a
                                // widened DeniedSample run, or w alone.
                                if (emptyCount > 0)
                                {
                                    if (emptyValueSignificant)
                                    {
                                        if (clipCount < 1)
                                        {
                                            clips = new IRangeDataWrapperFormulaNode[2];
                                        }
                                        else if (clips.Length > clipCount + 2)
                                        {
                                            IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 2];
                                            Array.Copy(clips, 0, tmp, 0, clipCount);
                                            clips = tmp;
                                        }
                                        clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue, RefMode.Value, FormulaNodeType.Function,
                                            emptyCount, colCount);
                                        clips[clipCount++] = w;
                                    }
                                    else
                                    {
                                        if (clips.Length > clipCount + 1)
                                        {
                                            IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 1];
                                            Array.Copy(clips, 0, tmp, 0, clipCount);
                                            clips = tmp;
                                        }
                                        clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                                            emptyCount + srcRowCount, colCount);
                                    }
                                }
                                else
                                {
                                    if (clips.Length > clipCount + 1)
                                    {
                                        IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 1];
                                        Array.Copy(clips, 0, tmp, 0, clipCount);
                                        clips = tmp;
                                    }
                                    clips[clipCount++] = w;
                                }
                            }
                            else if (emptyValue.NodeType != criteria.KeyType)
                            {
                                if (w.DefaultValue.NodeType == criteria.KeyType)
                                {
                                    return new RangeDataWrapperConcatV(RefMode.Value, FormulaNodeType.Function,
                                        new IRangeDataWrapperFormulaNode[]{
                                            new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                                                rowCount - srcRowCount, colCount),
                                            w
                                        }, criteria.DeniedSample);
                                }
                                return new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                                    rowCount, colCount);
                            }
                            else if (w.DefaultValue.NodeType == criteria.KeyType)
                            {
                                // Both values have the key's type, so the default is compared with
                                // the carried candidate.
                                int res = criteria.CompareValues(w.DefaultValue, emptyValue);
                                if (res == 0)
                                {
                                    // Equal values with a pending run: a significant run extends
                                    // to the window's end, while a DeniedSample run is flushed
                                    // ahead of w.
                                    if (emptyCount > 0)
                                    {
                                        if (emptyValueSignificant)
                                        {
                                            if (clipCount < 1)
                                            {
                                                // With no pieces, a significant run extended to the
                                                // whole window is returned as one emptyValue block.
                                                return new RangeDataWrapperEmpty(emptyValue, RefMode.Value, FormulaNodeType.Function,
                                                    rowCount, colCount);
                                            }
                                            if (clips.Length > clipCount + 1)
                                            {
                                                IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 1];
                                                Array.Copy(clips, 0, tmp, 0, clipCount);
                                                clips = tmp;
                                            }
                                            clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue,
                                                RefMode.Value, FormulaNodeType.Function, emptyCount + srcRowCount, colCount);
                                        }
                                        else
                                        {
                                            if (clipCount < 1)
                                            {
                                                clips = new IRangeDataWrapperFormulaNode[2];
                                            }
                                            else if (clips.Length > clipCount + 2)
                                            {
                                                IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 2];
                                                Array.Copy(clips, 0, tmp, 0, clipCount);
                                                clips = tmp;
                                            }
                                            clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                                                emptyCount, colCount);
                                            clips[clipCount++] = w;
                                        }
                                    }
                                    else
                                    {
                                        // No run is pending, so w is appended after the earlier
                                        // pieces.
                                        if (clips.Length > clipCount + 1)
                                        {
                                            IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 1];
                                            Array.Copy(clips, 0, tmp, 0, clipCount);
                                            clips = tmp;
                                        }
                                        clips[clipCount++] = w;
                                    }
                                }
                                else
                                {
                                    // The default takes over. Earlier rows become one DeniedSample
                                    // block ahead of w.
                                    if (larger ? res < 0 : res > 0)
                                    {
                                        return new RangeDataWrapperConcatV(RefMode.Value, FormulaNodeType.Function,
                                            new IRangeDataWrapperFormulaNode[]{
                                                new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                                                    rowCount - srcRowCount, colCount),
                                                w
                                            }, criteria.DeniedSample);
                                    }
                                    // The carried candidate stays. A significant run is flushed
                                    // with its value, and this sub-cache's rows become
                                    // DeniedSample.
                                    if (emptyCount > 0 && emptyValueSignificant)
                                    {
                                        if (clips.Length > clipCount + 2)
                                        {
                                            IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 2];
                                            Array.Copy(clips, 0, tmp, 0, clipCount);
                                            clips = tmp;
                                        }
                                        clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue, RefMode.Value, FormulaNodeType.Function,
                                            emptyCount, colCount);
                                        clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                                            srcRowCount, colCount);
                                    }
                                    else
                                    {
                                        // Otherwise the pending rows and this sub-cache's rows
                                        // form one DeniedSample block.
                                        if (clips.Length > clipCount + 1)
                                        {
                                            IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 1];
                                            Array.Copy(clips, 0, tmp, 0, clipCount);
                                            clips = tmp;
                                        }
                                        clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                                            emptyCount + srcRowCount, colCount);
                                    }
                                }
                            }
                            else if (emptyCount > 0 && emptyValueSignificant)
                            {
                                // The final default lacks the key's type and does not match, so
                                // the carried candidate stays. A significant run is flushed before
                                // w is appended.
                                if (clips.Length > clipCount + 2)
                                {
                                    IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 2];
                                    Array.Copy(clips, 0, tmp, 0, clipCount);
                                    clips = tmp;
                                }
                                clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue, RefMode.Value, FormulaNodeType.Function,
                                    emptyCount, colCount);
                            }
                            else if (clips.Length > clipCount + 1)
                            {
                                IRangeDataWrapperFormulaNode[] tmp = new IRangeDataWrapperFormulaNode[clipCount + 1];
                                Array.Copy(clips, 0, tmp, 0, clipCount);
                                clips = tmp;
                            }
                            clips[clipCount++] = w;
                        }
                        // Joins the pieces, with DeniedSample as the combined wrapper's default
                        // value.
                        return new RangeDataWrapperConcatV(RefMode.Value, FormulaNodeType.Function,
                            clips, criteria.DeniedSample);
                    }
                    else
                    {
                        // A middle sub-cache lies wholly inside the window. The state is updated
                        // and the loop continues until the final branch returns or the sub-caches
                        // run out.
                        IRangeDataWrapperFormulaNode w = larger ?
                            subCache.GetMatchOrNextLarger(criteria, relInfo, 0, colOffset, subCache.RowCount, colCount)
                            : subCache.GetMatchOrNextSmaller(criteria, relInfo, 0, colOffset, subCache.RowCount, colCount);
                        w.ResetIterator();
                        if (w.MoveNext())
                        {
                            // This sub-cache's candidate is an exact match.
                            if (criteria.Match(w.Current))
                            {
                                if (hasMatch)
                                {
                                    // A significant run is flushed with its own value and a
                                    // DeniedSample run as DeniedSample, so that either stays above
                                    // w.
                                    if (emptyValueSignificant)
                                    {
                                        if (clipCount < 1)
                                        {
                                            clips = new IRangeDataWrapperFormulaNode[mCaches.Length - i + 1];
                                        }
                                        clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue, RefMode.Value, FormulaNodeType.Function,
                                            emptyCount, colCount);
                                        emptyCount = 0;
                                        emptyValueSignificant = false;
                                    }
                                    else if (emptyCount > 0)
                                    {
                                        clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                                            emptyCount, colCount);
                                        emptyCount = 0;
                                    }
                                }
                                else
                                {
                                    // This is the first exact match. Earlier pending rows become
                                    // DeniedSample, and this candidate is carried from now on.
                                    hasMatch = true;
                                    if (emptyCount > 0)
                                    {
                                        if (clipCount < 1)
                                        {
                                            clips = new IRangeDataWrapperFormulaNode[mCaches.Length - i + 1];
                                        }
                                        clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample, 
                                            RefMode.Value, FormulaNodeType.Function, emptyCount, colCount);
                                        emptyCount = 0;
                                        emptyValueSignificant = false;
                                    }
                                    emptyValue = w.Current;
                                }
                                // The matching sub-result is kept as its own piece.
                                clips[clipCount++] = w;
                            }
                            else if (hasMatch)
                            {
                                // An earlier match exists but this candidate is not exact. Its
                                // rows join a pending DeniedSample run, and a significant run is
                                // flushed first.
                                if (emptyCount > 0)
                                {
                                    if (emptyValueSignificant)
                                    {
                                        if (clipCount < 1)
                                        {
                                            clips = new IRangeDataWrapperFormulaNode[mCaches.Length - i + 1];
                                        }
                                        clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue, RefMode.Value, FormulaNodeType.Function,
                                            emptyCount, colCount);
                                        emptyValueSignificant = false;
                                        emptyCount = subCache.RowCount;
                                    }
                                    else
                                    {
                                        emptyCount += subCache.RowCount;
                                    }
                                }
                                else
                                {
                                    emptyCount = subCache.RowCount;
                                }
                            }
                            else if (emptyValue.NodeType == criteria.KeyType)
                            {
                                // No match yet and the carried candidate has the key's type, so
                                // the new candidate is compared with it.
                                int res = criteria.CompareValues(w.Current, emptyValue);
                                if (res == 0)
                                {
                                    // Equal candidates: any pending run is flushed (with its value
                                    // if significant), then w is kept.
                                    if (emptyCount > 0)
                                    {
                                        if (emptyValueSignificant)
                                        {
                                            if (clipCount < 1)
                                            {
                                                clips = new IRangeDataWrapperFormulaNode[mCaches.Length - i + 1];
                                            }
                                            clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue, RefMode.Value, FormulaNodeType.Function,
                                                emptyCount, colCount);
                                            emptyValueSignificant = false;
                                        }
                                        else
                                        {
                                            clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                                                emptyCount, colCount);
                                        }
                                        emptyCount = 0;
                                    }
                                    clips[clipCount++] = w;
                                }
                                else if (larger == (res < 0))
                                {
                                    // This branch is reached when the new candidate takes over
                                    // (res < 0 for larger, res > 0 otherwise). A DeniedSample
                                    // block of rowCount - srcRowCount rows is appended, then w,
                                    // and w's candidate is carried on.
                                    if (clipCount < 1)
                                    {
                                        clips = new IRangeDataWrapperFormulaNode[mCaches.Length - i + 1];
                                    }
                                    clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                                        rowCount - srcRowCount, colCount);
                                    clips[clipCount++] = w;
                                    emptyValue = w.Current;
                                    emptyCount = 0;
                                    emptyValueSignificant = false;
                                }
                                else if (emptyCount > 0 && emptyValueSignificant)
                                {
                                    // The carried candidate stays. A significant run is flushed
                                    // with its value, and this sub-cache's rows start a
                                    // DeniedSample run.
                                    clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue, RefMode.Value, FormulaNodeType.Function,
                                        emptyCount, colCount);
                                    emptyCount = subCache.RowCount;
                                    emptyValueSignificant = false;
                                }
                                else
                                {
                                    // Otherwise this sub-cache's rows just extend the pending run.
                                    emptyCount += subCache.RowCount;
                                }
                            }
                            else
                            {
                                // The carried candidate is not of the key's type, so this
                                // sub-cache's candidate is taken: a DeniedSample block of rowCount
                                // - srcRowCount rows, then w, with w's candidate carried on.
                                if (clipCount < 1)
                                {
                                    clips = new IRangeDataWrapperFormulaNode[mCaches.Length - i + 1];
                                }
                                clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                                    rowCount - srcRowCount, colCount);
                                clips[clipCount++] = w;
                                emptyValue = w.Current;
                                emptyCount = 0;
                                emptyValueSignificant = false;
                            }
                        }
                        else
                        {
                            // Nothing was enumerated, so the DefaultValue is the candidate. The
                            // run counters track its rows instead of keeping w as a piece.
                            if (criteria.Match(w.DefaultValue))
                            {
                                if (hasMatch)
                                {
                                    // An earlier match exists. The default joins a significant
                                    // run, or starts one after a DeniedSample run is flushed.
                                    if (emptyValueSignificant)
                                    {
                                        emptyCount += subCache.RowCount;
                                    }
                                    else if (emptyCount > 0)
                                    {
                                        clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                                            emptyCount, colCount);
                                        emptyCount = subCache.RowCount;
                                        emptyValueSignificant = true;
                                    }
                                    else
                                    {
                                        emptyCount = subCache.RowCount;
                                        emptyValueSignificant = true;
                                    }
                                }
                                else
                                {
                                    // This is the first exact match, coming from a default.
                                    // Earlier rows go out as DeniedSample, and this sub-cache
                                    // opens a significant run of its default.
                                    hasMatch = true;
                                    if (clipCount < 1)
                                    {
                                        clips = new IRangeDataWrapperFormulaNode[mCaches.Length - i + 1];
                                    }
                                    clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample,
                                        RefMode.Value, FormulaNodeType.Function, rowCount - srcRowCount, colCount);
                                    emptyValue = w.DefaultValue;
                                    emptyCount = subCache.RowCount;
                                    emptyValueSignificant = true;
                                }
                            }
                            else if (emptyValue.NodeType != criteria.KeyType)
                            {
                                // The carried candidate lacks the key's type. A key-typed default
                                // takes over; otherwise the rows just extend the pending run.
                                if (w.DefaultValue.NodeType == criteria.KeyType)
                                {
                                    if (clipCount < 1)
                                    {
                                        clips = new IRangeDataWrapperFormulaNode[mCaches.Length - i + 1];
                                    }
                                    clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, FormulaNodeType.Function,
                                        rowCount - srcRowCount, colCount);
                                    emptyValue = w.DefaultValue;
                                    emptyCount = subCache.RowCount;
                                    emptyValueSignificant = true;
                                }
                                else
                                {
                                    emptyCount += subCache.RowCount;
                                }
                            }
                            else if (w.DefaultValue.NodeType == criteria.KeyType)
                            {
                                // Both values have the key's type, so the default is compared with
                                // the carried candidate.
                                int res = criteria.CompareValues(w.DefaultValue, emptyValue);
                                if (res == 0)
                                {
                                    // Equal values: a significant run grows. Otherwise a
                                    // DeniedSample run is flushed and this sub-cache starts a
                                    // significant run.
                                    if (emptyValueSignificant)
                                    {
                                        emptyCount += subCache.RowCount;
                                    }
                                    else
                                    {
                                        if (emptyCount > 0)
                                        {
                                            clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample, 
                                                RefMode.Value, FormulaNodeType.Function, emptyCount, colCount);
                                        }
                                        emptyCount = subCache.RowCount;
                                        emptyValueSignificant = true;
                                    }
                                }
                                else
                                {
                                    if (larger == (res < 0))
                                    {
                                        // The default takes over. A DeniedSample block covers the
                                        // earlier rows, then a significant run of the new default
                                        // begins.
                                        if (clipCount < 1)
                                        {
                                            clips = new IRangeDataWrapperFormulaNode[mCaches.Length - i + 1];
                                        }
                                        clips[clipCount++] = new RangeDataWrapperEmpty(criteria.DeniedSample, RefMode.Value, 
                                            FormulaNodeType.Function, rowCount - srcRowCount, colCount);
                                        emptyValue = w.DefaultValue;
                                        emptyCount = subCache.RowCount;
                                        emptyValueSignificant = true;
                                    }
                                    else if (emptyCount > 0 && emptyValueSignificant)
                                    {
                                        // The carried candidate stays. The significant run is
                                        // flushed, and this sub-cache starts a DeniedSample run.
                                        clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue, 
                                            RefMode.Value, FormulaNodeType.Function, emptyCount, colCount);
                                        emptyCount = subCache.RowCount;
                                        emptyValueSignificant = false;
                                    }
                                    else
                                    {
                                        emptyCount += subCache.RowCount;
                                    }
                                }
                            }
                            else if (emptyCount > 0 && emptyValueSignificant)
                            {
                                // The default neither matches nor has the key's type, so the
                                // carried candidate stays. A significant run is flushed and these
                                // rows start a DeniedSample run.
                                clips[clipCount++] = new RangeDataWrapperEmpty(emptyValue, 
                                    RefMode.Value, FormulaNodeType.Function, emptyCount, colCount);
                                emptyCount = subCache.RowCount;
                                emptyValueSignificant = false;
                            }
                            else
                            {
                                emptyCount += subCache.RowCount;
                            }
                        }
                        // Deducts the consumed rows so that the final branch sees only the rows
                        // left.
                        srcRowCount -= subCache.RowCount;
                    }
                }
                // Reached when the sub-caches end before srcRowCount rows are covered.
                throw new CellsException(ExceptionType.InvalidData, "Invalid range data: " + srcRowCount);
            }
            /// <summary>
            /// Sorting is not offered by the combined cache; every call throws, whatever the
            /// arguments.
            /// </summary>
            internal override int[] Sort(FormulaCalcRelInfo relInfo, int rowOffset, int colOffset,
                int rowCount, int colCount, int[] sortedIndices, bool descend)
            {
                throw new CellsException(ExceptionType.InvalidData, "Too large data set for sorting");
            }
        }

        abstract partial class IndicesCollector
        {
            /// <summary>
            /// Shared table passed in at construction; only subclasses read it.
            /// </summary>
            protected readonly int[][] mShareValueIndices;
            /// <summary>
            /// mBuffer holds the collected indices in its first mCount slots and may be longer than
            /// that. Append allocates it on first use if it is still null.
            /// </summary>
            protected int[] mBuffer;
            /// <summary>
            /// Sorts the first mCount entries in place on every read and returns the whole buffer.
            /// Readers must stop at Count, because later slots are spare capacity.
            /// </summary>
            internal int[] ResultBuffer { get { Array.Sort(mBuffer, 0, mCount); return mBuffer; } }
            internal int Count { get { return mCount; } }
            protected int mCount = 0;
            internal IndicesCollector(int[][] shareValueIndices) { this.mShareValueIndices = shareValueIndices; }
            /// <summary>
            /// Subclasses return the new buffer length to use when appendCount more entries do not
            /// fit; Append passes 1 and copies the old entries over.
            /// </summary>
            protected abstract int GetExpandSize(int appendCount);
            internal abstract void Add(int dataIndex);
            /// <summary>
            /// Overload covering the whole array: from 0 up to origDataIndices.Length as the end
            /// bound.
            /// </summary>
            internal void AddSortedIndices(int[] origDataIndices) { AddSortedIndices(origDataIndices, 0, origDataIndices.Length); }
            internal abstract void AddSortedIndices(int[] dataIndices, int from, int end);
            /// <summary>
            /// Overload covering the whole array for the sorted-data form, again with
            /// origDataIndices.Length as the end bound.
            /// </summary>
            internal void AddSortedData(int[] origDataIndices) { AddSortedData(origDataIndices, 0, origDataIndices.Length); }
            internal abstract void AddSortedData(int[] dataIndices, int from, int end);

            /// <summary>
            /// Adds one index at position mCount. When the count is 0, slot 0 of an existing buffer
            /// is overwritten, or a four-slot buffer is made. Otherwise a full buffer is first
            /// grown to GetExpandSize(1) and its mCount entries are copied across.
            /// </summary>
            protected void Append(int idx)
            {
                if (mCount > 0)
                {
                    if (mCount == mBuffer.Length)
                    {
                        int[] newBuf = new int[GetExpandSize(1)];
                        Array.Copy(mBuffer, 0, newBuf, 0, mCount);
                        mBuffer = newBuf;
                    }
                    mBuffer[mCount++] = idx;
                }
                else
                {
                    mCount = 1;
                    if (mBuffer == null)
                    {
                        // Starts with four slots: idx followed by three spare zeros.
                        mBuffer = new int[] { idx, 0, 0, 0 };
                    }
                    else
                    {
                        mBuffer[0] = idx;
                    }
                }
            }
        }
    }
}
