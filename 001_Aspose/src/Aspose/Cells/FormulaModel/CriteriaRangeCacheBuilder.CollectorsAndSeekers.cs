/*
 * Gathers and locates the data indices that satisfy a criteria range. Collectors build a list of
 * matching indices restricted to a whole range, a leading part, a one-dimensional span or a
 * rectangular block. Seekers track only the first or last matching index within such a region.
 * Indices are row-major positions in a source grid, and a negative value -k stands for the shared
 * sorted list at position k - 1 of the shared-value table, which collectors expand and seekers
 * consult. Collectors accumulate into a growable buffer through Append, whose growth is capped by
 * the region size each subclass reports. Seekers keep a running best index that starts at an
 * out-of-range sentinel, accept single indices, sorted lists, start/end fragments or mixed runs,
 * and expose Stop once the best possible cell is reached and MatchedAddress to turn the result
 * into a relative address.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.FormulaModel;
using Aspose.Cells.FormulaModel.FormulaTokens;
using Aspose.Cells.FormulaModel.FormulaTokens.MultiAreaFunctions;
using Aspose.Cells.InsideCollections;

namespace Aspose.Cells.FormulaModel
{
    partial class CriteriaRangeCacheBuilder
    {
        abstract partial class IndicesCollector
        {
            /// <summary>
            /// Adds dataIndices[from..end) (end exclusive) to mBuffer after the mCount entries
            /// already held, growing the buffer through the subclass's GetExpandSize; a run of
            /// exactly one element is routed to the single-value Append instead.
            /// </summary>
            protected void Append(int[] dataIndices, int from, int end)
            {
                // From here on end holds the number of elements to copy, not an exclusive
                // position; for from 3 and end 7 it becomes 4.
                end -= from;
                switch (end)
                {
                    case 1:
                        Append(dataIndices[from]);
                        break;
                    default:
                        // With nothing collected yet the run is written at position 0; an existing
                        // buffer is reused when it is long enough, otherwise one is sized by
                        // GetExpandSize, which at mCount 0 asks for the run length plus 4, bounded
                        // by the subclass's limit.
                        if (mCount < 1)
                        {
                            if (mBuffer == null || mBuffer.Length < end)
                            {
                                mBuffer = new int[GetExpandSize(end)];
                            }
                            Array.Copy(dataIndices, from, mBuffer, 0, end);
                            mCount = end;
                        }
                        else
                        {
                            // Growing copies the mCount held entries into a new array first, and
                            // the run is then appended after them; GetExpandSize already counts
                            // mCount, so the request covers old and new entries together.
                            if (mCount + end > mBuffer.Length)
                            {
                                int[] arr = new int[GetExpandSize(end)];
                                Array.Copy(mBuffer, 0, arr, 0, mCount);
                                mBuffer = arr;
                            }
                            Array.Copy(dataIndices, from, mBuffer, mCount, end);
                            mCount += end;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Collects every index it is given with no region filter; _dataCount, the total cell
        /// count, only bounds buffer growth.
        /// </summary>
        class IndicesCollectorAll : IndicesCollector
        {
            private readonly int _dataCount;

            internal IndicesCollectorAll(int[][] shareValueIndices, int dataCount)
                : base(shareValueIndices)
            {
                _dataCount = dataCount;
            }

            /// <summary>
            /// Grows to the held count plus the new run plus 4 slack, or to double the held count
            /// when that is larger, never beyond _dataCount; for mCount 10, appendCount 3 and
            /// _dataCount 100 the size is max(17, 20) = 20, and with _dataCount 15 it is 15.
            /// </summary>
            protected override int GetExpandSize(int appendCount)
            {
                return Math.Min(Math.Max(mCount + appendCount + 4, mCount << 1), _dataCount);
            }

            /// <summary>
            /// A negative index -k refers to the shared list at mShareValueIndices[k - 1]; -1 maps
            /// to entry 0 and -3 to entry 2, and here the whole list is appended unfiltered.
            /// </summary>
            internal override void Add(int dataIndex)
            {
                if (dataIndex < 0)
                {
                    int[] indices = mShareValueIndices[-dataIndex - 1];
                    this.Append(indices, 0, indices.Length);
                    return;
                }
                this.Append(dataIndex);
            }

            internal override void AddSortedIndices(int[] dataIndices, int from, int end)
            {
                this.Append(dataIndices, from, end);
            }

            /// <summary>
            /// Walks a run that mixes plain indices with negative shared-list references:
            /// consecutive plain indices are copied as one block, and each negative entry ends the
            /// pending block and is replaced in place by its shared list.
            /// </summary>
            internal override void AddSortedData(int[] dataIndices, int from, int end)
            {
                // A one-element run goes through Add so that a lone negative entry is still
                // expanded.
                if (from + 1 == end)
                {
                    this.Add(dataIndices[from]);
                    return;
                }
                // With no shared-value table there is nothing to expand, so the run is copied as
                // it stands.
                if (mShareValueIndices == null)
                {
                    Append(dataIndices, from, end);
                    return;
                }
                // Capacity for the run is reserved up front: an empty collector gets a fresh array
                // of run length plus 4, and a non-empty one grows when mCount plus the run length
                // exceeds the buffer; expanded shared lists can still trigger further growth
                // inside Append.
                if (mCount < 1)
                {
                    mBuffer = new int[end - from + 4];
                }
                else if (mCount - from + end > mBuffer.Length)
                {
                    int[] arr = new int[GetExpandSize(end - from)];
                    Array.Copy(mBuffer, 0, arr, 0, mCount);
                    mBuffer = arr;
                }
                // from marks the start of the pending block of plain indices; nonnegative entries
                // just extend it.
                for (int i = from; i < end; i++)
                {
                    int p = dataIndices[i];
                    if (p > -1)
                    {
                        continue;
                    }
                    // A pending block before the negative entry is flushed first and from moves
                    // past the negative entry; with no pending block from simply steps over it.
                    // Example: for [4, 5, -2, 9] the block [4, 5] is appended, then shared list 1,
                    // and 9 is left for the final flush.
                    if (from < i)
                    {
                        this.Append(dataIndices, from, i);
                        from = i + 1;
                    }
                    else
                    {
                        ++from;
                    }
                    int[] indices2 = mShareValueIndices[-p - 1];
                    this.Append(indices2, 0, indices2.Length);
                }
                // Flushes the plain indices after the last negative entry, or the whole run when
                // none was negative.
                if (from < end)
                {
                    Append(dataIndices, from, end);
                }
            }
        }

        /// <summary>
        /// Collects only indices below _end, the exclusive limit of a leading part of the data;
        /// shared lists are sorted, so they are trimmed by binary search instead of being checked
        /// one by one.
        /// </summary>
        class IndicesCollectorHeadPart : IndicesCollector
        {
            private readonly int _end;

            internal IndicesCollectorHeadPart(int[][] shareValueIndices, int end)
                : base(shareValueIndices)
            {
                _end = end;
            }

            /// <summary>
            /// Same growth rule as the whole-range collector, but bounded by _end, the most indices
            /// this region can hold.
            /// </summary>
            protected override int GetExpandSize(int appendCount)
            {
                return Math.Min(Math.Max(mCount + appendCount + 4, mCount << 1), _end);
            }

            /// <summary>
            /// Shared lists go through AddSortedIndices so that their tail at or beyond _end is
            /// dropped; plain indices at or beyond _end are ignored.
            /// </summary>
            internal override void Add(int dataIndex)
            {
                if (dataIndex < 0)
                {
                    int[] indices = mShareValueIndices[-dataIndex - 1];
                    AddSortedIndices(indices, 0, indices.Length);
                    return;
                }
                if (dataIndex < _end)
                {
                    this.Append(dataIndex);
                }
            }

            /// <summary>
            /// Expects dataIndices[from..end) ascending and non-empty. If the first value already
            /// reaches _end nothing qualifies; if only the tail does, end is cut to the first
            /// position holding a value of at least _end. Example: for [2, 5, 9, 12] and _end 7 the
            /// search yields insertion point 2, so [2, 5] is appended; with _end 9 the exact hit at
            /// position 2 gives the same cut.
            /// </summary>
            internal override void AddSortedIndices(int[] dataIndices, int from, int end)
            {
                if (dataIndices[from] >= _end)
                {
                    return;
                }
                if (dataIndices[end - 1] >= _end)
                {
                    // The last element is known to be at least _end, so it is left out of the
                    // searched range; a found position or the decoded insertion point (-result -
                    // 1) is the first element to drop.
                    end = Array.BinarySearch(dataIndices, from, end - from - 1, _end);
                    if (end < 0)
                    {
                        end = -end - 1;
                    }
                }
                this.Append(dataIndices, from, end);
            }

            /// <summary>
            /// Like the whole-range walk, except that a plain index at or beyond _end also breaks
            /// the pending block and is then dropped, while negative entries expand through the
            /// trimming AddSortedIndices.
            /// </summary>
            internal override void AddSortedData(int[] dataIndices, int from, int end)
            {
                if (from + 1 == end)
                {
                    this.Add(dataIndices[from]);
                    return;
                }
                if (mCount < 1)
                {
                    mBuffer = new int[end - from + 4];
                }
                else if (mCount - from + end > mBuffer.Length)
                {
                    int[] arr = new int[GetExpandSize(end - from)];
                    Array.Copy(mBuffer, 0, arr, 0, mCount);
                    mBuffer = arr;
                }
                for (int i = from; i < end; i++)
                {
                    int p = dataIndices[i];
                    // Only plain indices in [0, _end) stay in the pending block.
                    if (p > -1 && p < _end)
                    {
                        continue;
                    }
                    if (from < i)
                    {
                        this.Append(dataIndices, from, i);
                        from = i + 1;
                    }
                    else
                    {
                        ++from;
                    }
                    // Out-of-range plain indices fall through here and are discarded; negative
                    // ones are replaced by their trimmed shared list.
                    if (p < 0)
                    {
                        int[] indices2 = mShareValueIndices[-p - 1];
                        AddSortedIndices(indices2, 0, indices2.Length);
                    }
                }
                if (from < end)
                {
                    Append(dataIndices, from, end);
                }
            }
        }

        /// <summary>
        /// Collects indices in the half-open span [_start, _end), a one-dimensional stretch of the
        /// data.
        /// </summary>
        class IndicesCollector1D : IndicesCollector
        {
            private readonly int _start;
            private readonly int _end;

            internal IndicesCollector1D(int[][] shareValueIndices, int start, int end)
                : base(shareValueIndices)
            {
                _start = start;
                _end = end;
            }

            /// <summary>
            /// Growth is bounded by the span length _end - _start.
            /// </summary>
            protected override int GetExpandSize(int appendCount)
            {
                return Math.Min(Math.Max(mCount + appendCount + 4, mCount << 1), _end - _start);
            }

            /// <summary>
            /// Plain indices outside [_start, _end) are ignored; shared lists are trimmed at both
            /// ends by AddSortedIndices.
            /// </summary>
            internal override void Add(int dataIndex)
            {
                if (dataIndex < 0)
                {
                    int[] indices = mShareValueIndices[-dataIndex - 1];
                    AddSortedIndices(indices, 0, indices.Length);
                    return;
                }
                if (dataIndex >= _start && dataIndex < _end)
                {
                    this.Append(dataIndex);
                }
            }

            /// <summary>
            /// Trims a sorted list to [_start, _end) with two binary searches, then appends what is
            /// left in one block. Example: for [1, 3, 6, 8, 11] with _start 4 and _end 9 the front
            /// search gives insertion point 2, the back search over [6, 8] gives 4, and [6, 8] is
            /// appended.
            /// </summary>
            internal override void AddSortedIndices(int[] dataIndices, int from, int end)
            {
                if (dataIndices[from] >= _end)
                {
                    return;
                }
                if (dataIndices[from] < _start)
                {
                    // The search begins at position 1 and covers end - from - 1 elements; an exact
                    // hit makes the element equal to _start the new from.
                    from = Array.BinarySearch(dataIndices, 1, end - from - 1, _start);
                    if (from < 0)
                    {
                        from = -from - 1;
                        // An insertion point at end means every element is below _start, so
                        // nothing is appended.
                        if (from == end)
                        {
                            return;
                        }
                    }
                }
                // The back trim works as in the head-part collector, searching from the new from
                // and leaving out the last element, which is known to be at least _end.
                if (dataIndices[end - 1] >= _end)
                {
                    end = Array.BinarySearch(dataIndices, from, end - from - 1, _end);
                    if (end < 0)
                    {
                        end = -end - 1;
                    }
                }
                this.Append(dataIndices, from, end);
            }

            /// <summary>
            /// Mixed-run walk in which only plain indices inside [_start, _end) stay in the pending
            /// block; others break it, negative entries are expanded through AddSortedIndices, and
            /// out-of-span plain indices are dropped.
            /// </summary>
            internal override void AddSortedData(int[] dataIndices, int from, int end)
            {
                if (from + 1 == end)
                {
                    this.Add(dataIndices[from]);
                    return;
                }
                if (mCount < 1)
                {
                    mBuffer = new int[end - from + 4];
                }
                else if (mCount - from + end > mBuffer.Length)
                {
                    int[] arr = new int[GetExpandSize(end - from)];
                    Array.Copy(mBuffer, 0, arr, 0, mCount);
                    mBuffer = arr;
                }
                for (int i = from; i < end; i++)
                {
                    int p = dataIndices[i];
                    if (p > -1 && p < _end && p >= _start)
                    {
                        continue;
                    }
                    if (from < i)
                    {
                        this.Append(dataIndices, from, i);
                        from = i + 1;
                    }
                    else
                    {
                        ++from;
                    }
                    if (p < 0)
                    {
                        int[] indices2 = mShareValueIndices[-p - 1];
                        AddSortedIndices(indices2, 0, indices2.Length);
                    }
                }
                if (from < end)
                {
                    Append(dataIndices, from, end);
                }
            }
        }

        /// <summary>
        /// Collects indices inside a rectangular block of a row-major grid with srcColCount
        /// columns, starting at row rowOffset and column colOffset and spanning rowCount rows and
        /// colCount columns. An index qualifies when it lies in [_start, _end) and its column,
        /// index % _srcColCount, lies in [_colOffset, _colOffset + _colCount).
        /// </summary>
        class IndicesCollectorSub : IndicesCollector
        {
            private readonly int _dataCount;
            private readonly int _colOffset, _colCount;
            private readonly int _start, _end, _srcColCount;

            internal IndicesCollectorSub(int[][] shareValueIndices, int rowOffset, int colOffset, int rowCount, int colCount, int srcColCount)
                : base(shareValueIndices)
            {
                // The number of cells in the block, used only to bound buffer growth.
                _dataCount = rowCount * colCount;
                _colOffset = colOffset;
                _colCount = colCount;
                // _start is the block's top-left cell and _end is one past its bottom-right cell.
                // Example: srcColCount 5, rowOffset 1, colOffset 2, rowCount 2, colCount 2 give
                // _start 7 and _end 14, and the block cells are 7, 8, 12 and 13.
                _start = rowOffset * srcColCount + colOffset;
                _end = (rowOffset + rowCount - 1) * srcColCount + colOffset + colCount;
                _srcColCount = srcColCount;
            }

            protected override int GetExpandSize(int appendCount)
            {
                return Math.Min(Math.Max(mCount + appendCount + 4, mCount << 1), _dataCount);
            }

            /// <summary>
            /// The range test is a quick reject; the column test then removes indices between
            /// _start and _end that lie outside the block's columns. In the example above, 10
            /// passes the range test but its column offset 10 % 5 - 2 = -2 rejects it.
            /// </summary>
            internal override void Add(int dataIndex)
            {
                if (dataIndex < 0)
                {
                    int[] indices = mShareValueIndices[-dataIndex - 1];
                    AddSortedIndices(indices, 0, indices.Length);
                    return;
                }
                if (dataIndex >= _start && dataIndex < _end)
                {
                    int tmp = dataIndex % _srcColCount - _colOffset;
                    if (tmp >= 0 && tmp < _colCount)
                    {
                        this.Append(dataIndex);
                    }
                }
            }

            /// <summary>
            /// Skips the sorted list's prefix below _start by binary search, as the one-dimensional
            /// collector does, then scans forward: the scan ends at the first value reaching _end,
            /// and values whose column lies outside the block split the list into separately
            /// appended blocks.
            /// </summary>
            internal override void AddSortedIndices(int[] dataIndices, int from, int end)
            {
                if (dataIndices[from] >= _end)
                {
                    return;
                }
                if (dataIndices[from] < _start)
                {
                    from = Array.BinarySearch(dataIndices, 1, end - from - 1, _start);
                    if (from < 0)
                    {
                        from = -from - 1;
                        if (from == end)
                        {
                            return;
                        }
                    }
                }
                for (int i = from; i < end; i++)
                {
                    int p = dataIndices[i];
                    // Sorted input means no later value can be in range, so the scan ends here and
                    // end becomes the flush limit.
                    if (p >= _end)
                    {
                        end = i;
                        break;
                    }
                    // p is reused for the column offset inside the block; only offsets in [0,
                    // _colCount) keep the element in the pending block.
                    p = p % _srcColCount - _colOffset;
                    if (p > -1 && p < _colCount)
                    {
                        continue;
                    }
                    // An out-of-block element flushes the block before it and is then skipped.
                    if (from < i)
                    {
                        this.Append(dataIndices, from, i);
                        from = i + 1;
                    }
                    else
                    {
                        ++from;
                    }
                }
                if (from < end)
                {
                    Append(dataIndices, from, end);
                }
            }

            /// <summary>
            /// Mixed-run walk with both the range check and the column check on each plain index;
            /// unlike the other collectors it reserves no capacity up front and leaves all growth
            /// to Append.
            /// </summary>
            internal override void AddSortedData(int[] dataIndices, int from, int end)
            {
                if (from + 1 == end)
                {
                    this.Add(dataIndices[from]);
                    return;
                }
                for (int i = from; i < end; i++)
                {
                    int p = dataIndices[i];
                    // A negative entry flushes the pending block and is replaced by its shared
                    // list, filtered through AddSortedIndices.
                    if (p < 0)
                    {
                        if (from < i)
                        {
                            Append(dataIndices, from, i);
                            from = i + 1;
                        }
                        else
                        {
                            ++from;
                        }
                        int[] indices = mShareValueIndices[-p - 1];
                        AddSortedIndices(indices, 0, indices.Length);
                        continue;
                    }
                    p = p % _srcColCount - _colOffset;
                    // A plain index stays in the pending block only if its column offset is inside
                    // the block and it also lies in [_start, _end); anything else flushes the
                    // block and is skipped below.
                    if (p > -1 && p < _colCount && dataIndices[i] >= _start && dataIndices[i] < _end)
                    {
                        continue;
                    }
                    if (from < i)
                    {
                        this.Append(dataIndices, from, i);
                        from = i + 1;
                    }
                    else
                    {
                        ++from;
                    }
                }
                if (from < end)
                {
                    Append(dataIndices, from, end);
                }
            }
        }

        /// <summary>
        /// Tracks a single best index, the first or last match within a region, as candidates
        /// arrive in any of four shapes. _matchedIndex starts at a sentinel outside the region, and
        /// each Get method returns true when it records a match.
        /// </summary>
        abstract class MatchedSeeker
        {
            /// <summary>
            /// The shared sorted lists that negative indices refer to, decoded as in the
            /// collectors.
            /// </summary>
            protected readonly int[][] mShareValueIndices;
            internal IFormulaCalcNode LastMatchedValue;
            protected int _matchedIndex;
            /// <summary>
            /// The no-match sentinel; in the first-match one-dimensional seeker it is stored with a
            /// sign that records the orientation.
            /// </summary>
            protected readonly int _initialIndex;
            /// <summary>
            /// Its meaning depends on the subclass: the grid's column count for the whole-range,
            /// complete-column and block seekers, and a boundary data index for the one-dimensional
            /// seekers.
            /// </summary>
            protected readonly int _srcColCount;

            protected MatchedSeeker(int[][] shareValueIndices, int initialIndex, int srcColCount)
            {
                this.mShareValueIndices = shareValueIndices;
                this._initialIndex = initialIndex;
                this._matchedIndex = initialIndex;
                this._srcColCount = srcColCount;
            }

            /// <summary>
            /// The best index found so far, or the starting sentinel when nothing matched.
            /// </summary>
            internal int MatchedIndex { get { return _matchedIndex; } }

            /// <summary>
            /// In the shown overrides, the match as a range-relative address built by
            /// Cell.ToAddress, or 0 while nothing has matched.
            /// </summary>
            internal abstract long MatchedAddress { get; }

            /// <summary>
            /// True once the match is the best cell the region can hold, so callers can stop
            /// feeding candidates.
            /// </summary>
            internal abstract bool Stop { get; }

            /// <summary>
            /// Takes a non-empty ascending list of indices.
            /// </summary>
            internal abstract bool GetMatchInSortedIndices(int[] dataIndices);

            /// <summary>
            /// Takes fragments as parallel arrays: fragment i covers [arrS[i], arrE[i]), with the
            /// starts ascending.
            /// </summary>
            internal abstract bool GetMatchInFragments(int[] arrS, int[] arrE);

            /// <summary>
            /// Scans a mixed run dataIndices[arrOffset..arrEnd) and returns the position of the
            /// entry that last improved the match, or -1 when none did.
            /// </summary>
            internal abstract int GetMatchInSortedData(int[] dataIndices, int arrOffset, int arrEnd);

            /// <summary>
            /// Takes one index; a negative value refers to a shared list.
            /// </summary>
            internal abstract bool GetMatchByDataIndex(int dataIndex);
        }

        /// <summary>
        /// Finds the smallest matching index over a whole rowCount by colCount range.
        /// </summary>
        class FirstMatchedSeekerAll : MatchedSeeker
        {
            /// <summary>
            /// The sentinel rowCount * colCount is one past the last cell, so any real index beats
            /// it; _srcColCount holds colCount.
            /// </summary>
            internal FirstMatchedSeekerAll(int[][] shareValueIndices, int rowCount, int colCount)
                : base(shareValueIndices, rowCount * colCount, colCount)
            { }

            /// <summary>
            /// Index 0 is the first cell, so nothing can beat it.
            /// </summary>
            internal override bool Stop { get { return _matchedIndex == 0; } }

            internal override long MatchedAddress
            {
                get
                {
                    if (_matchedIndex == 0)
                    {
                        return Cell.ToAddress(0, 0, 1);
                    }
                    if (_matchedIndex == _initialIndex)
                    {
                        return 0;
                    }
                    // Splits the index into row and column; with colCount 4, index 9 becomes row
                    // 2, column 1.
                    return Cell.ToAddress(_matchedIndex / _srcColCount, _matchedIndex % _srcColCount, 1);
                }
            }

            /// <summary>
            /// The first element of a sorted list is its smallest, so only it needs checking.
            /// </summary>
            internal override bool GetMatchInSortedIndices(int[] dataIndices)
            {
                if (dataIndices[0] < _matchedIndex)
                {
                    _matchedIndex = dataIndices[0];
                    return true;
                }
                return false;
            }

            /// <summary>
            /// arrS[0] is the start of the earliest fragment and so the smallest index any fragment
            /// covers.
            /// </summary>
            internal override bool GetMatchInFragments(int[] arrS, int[] arrE)
            {
                if (arrS[0] < _matchedIndex)
                {
                    _matchedIndex = arrS[0];
                    return true;
                }
                return false;
            }

            /// <summary>
            /// For a shared list only its first, smallest element matters.
            /// </summary>
            internal override bool GetMatchByDataIndex(int dataIndex)
            {
                if (dataIndex < 0)
                {
                    dataIndex = mShareValueIndices[-dataIndex - 1][0];
                }
                if (dataIndex < _matchedIndex)
                {
                    _matchedIndex = dataIndex;
                    return true;
                }
                return false;
            }

            internal override int GetMatchInSortedData(int[] dataIndices, int arrOffset, int arrEnd)
            {
                int indexTrue = -1;
                for (int i = arrOffset; i < arrEnd; ++i)
                {
                    int dataIndex = dataIndices[i];
                    if (dataIndex < 0)
                    {
                        dataIndex = mShareValueIndices[-dataIndex - 1][0];
                    }
                    // Reaching index 0 ends the scan early, since no later entry can do better.
                    if (dataIndex == 0)
                    {
                        _matchedIndex = 0;
                        return i;
                    }
                    if (dataIndex < _matchedIndex)
                    {
                        indexTrue = i;
                        _matchedIndex = dataIndex;
                    }
                }
                return indexTrue;
            }
        }

        /// <summary>
        /// Finds the smallest matching index within a one-dimensional span running from
        /// startDataIndex up to endIndex exclusive.
        /// </summary>
        class FirstMatchedSeeker1DSub : MatchedSeeker
        {
            /// <summary>
            /// The base stores startDataIndex in _srcColCount and a signed sentinel in
            /// _initialIndex: endIndex for a vertical span, -endIndex for a horizontal one.
            /// _matchedIndex is then reset to the unsigned endIndex, which any index in the span
            /// beats.
            /// </summary>
            internal FirstMatchedSeeker1DSub(int[][] shareValueIndices, int startDataIndex, int endIndex, bool vertical)
                : base(shareValueIndices, vertical ? endIndex : -endIndex, startDataIndex)
            {
                _matchedIndex = endIndex;
            }

            /// <summary>
            /// The span's first index is the best possible match.
            /// </summary>
            internal override bool Stop { get { return _matchedIndex == _srcColCount; } }

            internal override long MatchedAddress
            {
                get
                {
                    if (_matchedIndex == 0)
                    {
                        return Cell.ToAddress(0, 0, 1);
                    }
                    // A negative sentinel marks a horizontal span, whose offset from the first
                    // index is a column; otherwise the offset is a row. Example: span start 10 and
                    // match 13 give column 3 when horizontal and row 3 when vertical.
                    if (_initialIndex < 0)
                    {
                        if (_matchedIndex == -_initialIndex)
                        {
                            return 0;
                        }
                        return Cell.ToAddress(0, _matchedIndex - _srcColCount, 1);
                    }
                    if (_matchedIndex == _initialIndex)
                    {
                        return 0;
                    }
                    return Cell.ToAddress(_matchedIndex - _srcColCount, 0, 1);
                }
            }

            /// <summary>
            /// Within a sorted list, the smallest value at or above the span start is the
            /// candidate. Example: for [3, 8, 12, 25], span start 10 and no match yet at end 20, 3
            /// is below the start, the search over the rest gives insertion point 2, and 12 becomes
            /// the match.
            /// </summary>
            internal override bool GetMatchInSortedIndices(int[] dataIndices)
            {
                int p = dataIndices[0];
                // If even the smallest value cannot beat the current match, no later one can.
                if (p >= _matchedIndex)
                {
                    return false;
                }
                // The smallest value is already inside the span and below the current match, so it
                // wins.
                if (p >= _srcColCount)
                {
                    _matchedIndex = p;
                    return true;
                }
                // A one-element list whose only value is below the start holds no candidate.
                if (dataIndices.Length < 2)
                {
                    return false;
                }
                // Searches the elements after the first for the span start itself; an exact hit is
                // the best possible match.
                p = Array.BinarySearch(dataIndices, 1, dataIndices.Length - 1, _srcColCount);
                if (p > -1)
                {
                    _matchedIndex = _srcColCount;
                    return true;
                }
                // Otherwise the insertion point gives the first value above the start, if there is
                // one.
                p = -p - 1;
                if (p >= dataIndices.Length)
                {
                    return false;
                }
                p = dataIndices[p];
                if (p < _matchedIndex)
                {
                    _matchedIndex = p;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Applies the same rule to fragments: the span start counts as matched when a fragment
            /// covers it, and otherwise the start of the first fragment beginning after it is the
            /// candidate.
            /// </summary>
            internal override bool GetMatchInFragments(int[] arrS, int[] arrE)
            {
                int p = arrS[0];
                if (p >= _matchedIndex)
                {
                    return false;
                }
                if (p >= _srcColCount)
                {
                    _matchedIndex = p;
                    return true;
                }
                // The first fragment starts before the span start but runs past it, so it contains
                // the start.
                if (arrE[0] > _srcColCount)
                {
                    _matchedIndex = _srcColCount;
                    return true;
                }
                // With a single fragment that ends at or before the span start, nothing is left.
                if (arrS.Length < 2)
                {
                    return false;
                }
                // Searches the starts of the later fragments; one starting exactly at the span
                // start gives the best match.
                p = Array.BinarySearch(arrS, 1, arrS.Length - 1, _srcColCount);
                if (p > -1)
                {
                    _matchedIndex = _srcColCount;
                    return true;
                }
                p = -p - 1;
                // All fragments start before the span start, so only the last one can still cover
                // it.
                if (p >= arrS.Length)
                {
                    if (arrE[arrS.Length - 1] > _srcColCount)
                    {
                        _matchedIndex = _srcColCount;
                        return true;
                    }
                    return false;
                }
                // The fragment just before the insertion point started below the span start and
                // may reach over it; position 1 needs no check because fragment 0 was tested
                // above. Example: starts [2, 9, 15], ends [5, 12, 18], span start 10: fragment 0
                // ends at 5, the search gives insertion point 2, and fragment 1, ending at 12,
                // covers 10.
                if (p > 1 && arrE[p - 1] > _srcColCount)
                {
                    _matchedIndex = _srcColCount;
                    return true;
                }
                // Otherwise the start of the first fragment after the span start is the candidate.
                p = arrS[p];
                if (p < _matchedIndex)
                {
                    _matchedIndex = p;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Plain indices count only inside [span start, current match); shared lists go through
            /// the sorted-list rule.
            /// </summary>
            internal override bool GetMatchByDataIndex(int dataIndex)
            {
                if (dataIndex < 0)
                {
                    return GetMatchInSortedIndices(mShareValueIndices[-dataIndex - 1]);
                }
                if (dataIndex < _matchedIndex && dataIndex >= _srcColCount)
                {
                    _matchedIndex = dataIndex;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Shared lists and plain indices are weighed in order; a hit on the span start ends
            /// the scan early, and the returned position is the last entry that improved the match.
            /// </summary>
            internal override int GetMatchInSortedData(int[] dataIndices, int arrOffset, int arrEnd)
            {
                int indexTrue = -1;
                for (int i = arrOffset; i < arrEnd; ++i)
                {
                    int dataIndex = dataIndices[i];
                    if (dataIndex < 0)
                    {
                        if (GetMatchInSortedIndices(mShareValueIndices[-dataIndex - 1]))
                        {
                            if (_matchedIndex == _srcColCount)
                            {
                                return i;
                            }
                            indexTrue = i;
                        }
                        continue;
                    }
                    if (dataIndex == _srcColCount)
                    {
                        _matchedIndex = dataIndex;
                        return i;
                    }
                    // The strict lower bound suffices because an index equal to the span start has
                    // already been handled just above.
                    if (dataIndex < _matchedIndex && dataIndex > _srcColCount)
                    {
                        indexTrue = i;
                        _matchedIndex = dataIndex;
                    }
                }
                return indexTrue;
            }
        }

        /// <summary>
        /// Finds the smallest matching index in a block of full-width rows, rowCount rows from
        /// rowOffset in a grid of colCount columns, so every index from _start up to the sentinel
        /// lies in the block.
        /// </summary>
        class FirstMatchedSeekerCompleteCol : MatchedSeeker
        {
            private readonly int _rowOffset;
            private readonly int _start;

            /// <summary>
            /// The sentinel (rowOffset + rowCount) * colCount is one past the block's last cell,
            /// and _start, rowOffset * colCount, is its first cell.
            /// </summary>
            internal FirstMatchedSeekerCompleteCol(int[][] shareValueIndices, int rowOffset, int rowCount, int colCount)
                : base(shareValueIndices, (rowOffset + rowCount) * colCount, colCount)
            {
                _rowOffset = rowOffset;
                _start = rowOffset * colCount;
            }

            internal override bool Stop { get { return _matchedIndex == _start; } }

            internal override long MatchedAddress
            {
                get
                {
                    if (_matchedIndex == _start)
                    {
                        return Cell.ToAddress(0, 0, 1);
                    }
                    if (_matchedIndex == _initialIndex)
                    {
                        return 0;
                    }
                    // The row is taken relative to the block while the column is used as is, since
                    // rows are full width. Example: colCount 3 and rowOffset 2 give _start 6, and
                    // index 10 maps to row 10 / 3 - 2 = 1, column 1.
                    return Cell.ToAddress(_matchedIndex / _srcColCount - _rowOffset, _matchedIndex % _srcColCount, 1);
                }
            }

            /// <summary>
            /// Binary-searches the whole list for _start: an exact hit is the best match, otherwise
            /// the first value above _start is the candidate if it beats the current match. Values
            /// past the block never pass, because the current match never exceeds one past the
            /// block.
            /// </summary>
            internal override bool GetMatchInSortedIndices(int[] dataIndices)
            {
                int p = dataIndices[0];
                if (p >= _matchedIndex)
                {
                    return false;
                }
                p = Array.BinarySearch(dataIndices, _start);
                if (p > -1)
                {
                    _matchedIndex = _start;
                    return true;
                }
                p = -p - 1;
                if (p >= dataIndices.Length)
                {
                    return false;
                }
                p = dataIndices[p];
                if (p < _matchedIndex)
                {
                    _matchedIndex = p;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Fragments follow the same plan: a fragment starting at _start, or one starting below
            /// it and ending after it, gives _start; otherwise the first fragment starting above
            /// _start supplies its start.
            /// </summary>
            internal override bool GetMatchInFragments(int[] arrS, int[] arrE)
            {
                int p = arrS[0];
                if (p >= _matchedIndex)
                {
                    return false;
                }
                int index = Array.BinarySearch(arrS, _start);
                if (index > -1)
                {
                    _matchedIndex = _start;
                    return true;
                }
                index = -index - 1;
                // Every fragment starts below _start, so only the last one can still reach over
                // it.
                if (index == arrS.Length)
                {
                    if (arrE[index - 1] > _start)
                    {
                        _matchedIndex = _start;
                        return true;
                    }
                    return false;
                }
                // At insertion point 0 the first fragment starts above _start and there is no
                // earlier fragment to check.
                if (index > 0 && arrE[index - 1] > _start)
                {
                    _matchedIndex = _start;
                    return true;
                }
                p = arrS[index];
                if (p < _matchedIndex)
                {
                    _matchedIndex = p;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Plain indices count only in [_start, current match).
            /// </summary>
            internal override bool GetMatchByDataIndex(int dataIndex)
            {
                if (dataIndex < 0)
                {
                    return GetMatchInSortedIndices(mShareValueIndices[-dataIndex - 1]);
                }
                if (dataIndex >= _start && dataIndex < _matchedIndex)
                {
                    _matchedIndex = dataIndex;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Same scan as the one-dimensional first-match seeker, with _start as the best
            /// possible index.
            /// </summary>
            internal override int GetMatchInSortedData(int[] dataIndices, int arrOffset, int arrEnd)
            {
                int indexTrue = -1;
                for (int i = arrOffset; i < arrEnd; ++i)
                {
                    int dataIndex = dataIndices[i];
                    if (dataIndex < 0)
                    {
                        if (GetMatchInSortedIndices(mShareValueIndices[-dataIndex - 1]))
                        {
                            if (_matchedIndex == _start)
                            {
                                return i;
                            }
                            indexTrue = i;
                        }
                        continue;
                    }
                    if (dataIndex == _start)
                    {
                        _matchedIndex = dataIndex;
                        return i;
                    }
                    if (dataIndex > _start && dataIndex < _matchedIndex)
                    {
                        indexTrue = i;
                        _matchedIndex = dataIndex;
                    }
                }
                return indexTrue;
            }
        }

        /// <summary>
        /// Finds the smallest matching index in a rectangular block of a row-major grid, using the
        /// same _start and one-past-end bound as the block collector and checking each candidate's
        /// column against [_colOffset, _colOffset + _colCount).
        /// </summary>
        class FirstMatchedSeekerSub : MatchedSeeker
        {
            private readonly int _rowOffset, _colOffset;
            private readonly int _colCount;
            private readonly int _start;

            /// <summary>
            /// The sentinel is one past the block's bottom-right cell, so indices beyond the block
            /// never beat it.
            /// </summary>
            internal FirstMatchedSeekerSub(int[][] shareValueIndices, int rowOffset, int colOffset, int rowCount, int colCount, int srcColCount)
                : base(shareValueIndices, (rowOffset + rowCount - 1) * srcColCount + colOffset + colCount, srcColCount)
            {
                _rowOffset = rowOffset;
                _colOffset = colOffset;
                _colCount = colCount;
                _start = rowOffset * srcColCount + colOffset;
            }

            internal override bool Stop { get { return _matchedIndex == _start; } }

            internal override long MatchedAddress
            {
                get
                {
                    if (_matchedIndex == _start)
                    {
                        return Cell.ToAddress(0, 0, 1);
                    }
                    if (_matchedIndex == _initialIndex)
                    {
                        return 0;
                    }
                    // Both row and column are made relative to the block.
                    return Cell.ToAddress(_matchedIndex / _srcColCount - _rowOffset, _matchedIndex % _srcColCount - _colOffset, 1);
                }
            }

            /// <summary>
            /// After locating _start by binary search, walks forward from the insertion point to
            /// the first value whose column lies inside the block, giving up as soon as a value no
            /// longer beats the current match, since later values are larger.
            /// </summary>
            internal override bool GetMatchInSortedIndices(int[] dataIndices)
            {
                int p = dataIndices[0];
                if (p >= _matchedIndex)
                {
                    return false;
                }
                int index = Array.BinarySearch(dataIndices, _start);
                if (index > -1)
                {
                    _matchedIndex = _start;
                    return true;
                }
                index = -index - 1;
                if (index >= dataIndices.Length)
                {
                    return false;
                }
                p = dataIndices[index];
                if (p >= _matchedIndex)
                {
                    return false;
                }
                int p1 = p % _srcColCount - _colOffset;
                if (p1 >= 0 && p1 < _colCount)
                {
                    _matchedIndex = p;
                    return true;
                }
                ++index;
                for (; index < dataIndices.Length; ++index)
                {
                    p = dataIndices[index];
                    if (p >= _matchedIndex)
                    {
                        return false;
                    }
                    p1 = p % _srcColCount - _colOffset;
                    if (p1 >= 0 && p1 < _colCount)
                    {
                        _matchedIndex = p;
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Fragment variant: after the checks for a fragment covering _start, walks the
            /// fragments from the insertion point and, for each, works out where the block's
            /// columns begin in the row where that fragment starts.
            /// </summary>
            internal override bool GetMatchInFragments(int[] arrS, int[] arrE)
            {
                int p = arrS[0];
                if (p >= _matchedIndex)
                {
                    return false;
                }
                int index = Array.BinarySearch(arrS, _start);
                if (index > -1)
                {
                    _matchedIndex = _start;
                    return true;
                }
                index = -index - 1;
                if (index == arrS.Length)
                {
                    if (arrE[index - 1] > _start)
                    {
                        _matchedIndex = _start;
                        return true;
                    }
                    return false;
                }
                if (index > 0 && arrE[index - 1] > _start)
                {
                    _matchedIndex = _start;
                    return true;
                }
                p = arrS[index];
                if (p >= _matchedIndex)
                {
                    return false;
                }
                // p1 is the cell in p's row where the block's columns begin; the fragment meets
                // those columns in that row when p is before their end and the fragment ends after
                // p1, and the first shared cell is max(p, p1). Example: 10 columns, colOffset 3,
                // colCount 4: fragment [25, 28) gives p1 23 and match 25, while fragment [21, 23)
                // ends at 23 and is skipped.
                int p1 = p - p % _srcColCount + _colOffset;
                if (p1 + _colCount > p && p1 < arrE[index])
                {
                    p = Math.Max(p, p1);
                    if (p < _matchedIndex)
                    {
                        _matchedIndex = p;
                        return true;
                    }
                    // The first fragment that meets the block's columns decides the result,
                    // whether or not it beats the current match.
                    return false;
                }
                // Later fragments are tried in order until one meets the block's columns or stops
                // beating the current match.
                ++index;
                for (; index < arrS.Length; ++index)
                {
                    p = arrS[index];
                    if (p >= _matchedIndex)
                    {
                        return false;
                    }
                    p1 = p - p % _srcColCount + _colOffset;
                    if (p1 + _colCount > p && p1 < arrE[index])
                    {
                        p = Math.Max(p, p1);
                        if (p < _matchedIndex)
                        {
                            _matchedIndex = p;
                            return true;
                        }
                        return false;
                    }
                }
                return false;
            }

            /// <summary>
            /// _start is accepted directly as the best cell; other plain indices must lie above
            /// _start, below the current match and in the block's columns.
            /// </summary>
            internal override bool GetMatchByDataIndex(int dataIndex)
            {
                if (dataIndex < 0)
                {
                    return GetMatchInSortedIndices(mShareValueIndices[-dataIndex - 1]);
                }
                if (dataIndex == _start)
                {
                    _matchedIndex = _start;
                    return true;
                }
                if (dataIndex > _start && dataIndex < _matchedIndex)
                {
                    int tmp = dataIndex % _srcColCount - _colOffset;
                    if (tmp >= 0 && tmp < _colCount)
                    {
                        _matchedIndex = dataIndex;
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Same scan as the other first-match seekers, with the block's column test applied to
            /// each plain index.
            /// </summary>
            internal override int GetMatchInSortedData(int[] dataIndices, int arrOffset, int arrEnd)
            {
                int indexTrue = -1;
                for (int i = arrOffset; i < arrEnd; ++i)
                {
                    int dataIndex = dataIndices[i];
                    if (dataIndex < 0)
                    {
                        if (GetMatchInSortedIndices(mShareValueIndices[-dataIndex - 1]))
                        {
                            if (_matchedIndex == _start)
                            {
                                return i;
                            }
                            indexTrue = i;
                        }
                        continue;
                    }
                    if (dataIndex == _start)
                    {
                        _matchedIndex = dataIndex;
                        return i;
                    }
                    if (dataIndex > _start && dataIndex < _matchedIndex)
                    {
                        int p1 = dataIndex % _srcColCount - _colOffset;
                        if (p1 >= 0 && p1 < _colCount)
                        {
                            indexTrue = i;
                            _matchedIndex = dataIndex;
                        }
                    }
                }
                return indexTrue;
            }
        }

        /// <summary>
        /// Finds the largest matching index over a whole rowCount by colCount range.
        /// </summary>
        class LastMatchedSeekerAll : MatchedSeeker
        {
            private readonly int _last;

            /// <summary>
            /// The sentinel -1 lies below every index, so any real index beats it; _last is the
            /// final cell and the best possible match.
            /// </summary>
            internal LastMatchedSeekerAll(int[][] shareValueIndices, int rowCount, int colCount)
                : base(shareValueIndices, -1, colCount)
            {
                _last = rowCount * colCount - 1;
            }

            internal override bool Stop { get { return _matchedIndex == _last; } }

            internal override long MatchedAddress
            {
                get
                {
                    if (_matchedIndex == _initialIndex)
                    {
                        return 0;
                    }
                    // Splits the index into row and column as the first-match whole-range seeker
                    // does.
                    return Cell.ToAddress(_matchedIndex / _srcColCount, _matchedIndex % _srcColCount, 1);
                }
            }

            /// <summary>
            /// The last element of a sorted list is its largest.
            /// </summary>
            internal override bool GetMatchInSortedIndices(int[] dataIndices)
            {
                int p = dataIndices[dataIndices.Length - 1];
                if (p > _matchedIndex)
                {
                    _matchedIndex = p;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Fragment ends are exclusive, so the last fragment's end minus one is taken as the
            /// largest covered index.
            /// </summary>
            internal override bool GetMatchInFragments(int[] arrS, int[] arrE)
            {
                int p = arrE[arrE.Length - 1] - 1;
                if (p > _matchedIndex)
                {
                    _matchedIndex = p;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// A shared list contributes its last, largest element.
            /// </summary>
            internal override bool GetMatchByDataIndex(int dataIndex)
            {
                if (dataIndex < 0)
                {
                    int[] indices = mShareValueIndices[-dataIndex - 1];
                    dataIndex = indices[indices.Length - 1];
                }
                if (dataIndex > _matchedIndex)
                {
                    _matchedIndex = dataIndex;
                    return true;
                }
                return false;
            }

            internal override int GetMatchInSortedData(int[] dataIndices, int arrOffset, int arrEnd)
            {
                int indexTrue = -1;
                for (int i = arrOffset; i < arrEnd; ++i)
                {
                    int dataIndex = dataIndices[i];
                    if (dataIndex < 0)
                    {
                        int[] indices = mShareValueIndices[-dataIndex - 1];
                        dataIndex = indices[indices.Length - 1];
                    }
                    // Reaching _last ends the scan early, since no later entry can do better.
                    if (dataIndex == _last)
                    {
                        _matchedIndex = dataIndex;
                        return i;
                    }
                    if (dataIndex > _matchedIndex)
                    {
                        indexTrue = i;
                        _matchedIndex = dataIndex;
                    }
                }
                return indexTrue;
            }
        }

        /// <summary>
        /// Finds the largest matching index within a one-dimensional span, with _srcColCount as the
        /// span's last index and _vertical choosing whether MatchedAddress reports a row or a
        /// column offset.
        /// </summary>
        class LastMatchedSeeker1DSub : MatchedSeeker
        {
            private readonly bool _vertical;

            /// <summary>
            /// _initialIndex sits one below the first cell, so any hit beats it. The third argument
            /// holds the last in-range index rather than a column count, and _vertical records the
            /// orientation so MatchedAddress can tell which axis the offset belongs to.
            /// </summary>
            internal LastMatchedSeeker1DSub(int[][] shareValueIndices, int startDataIndex, int endDataIndex, bool vertical)
                : base(shareValueIndices, startDataIndex - 1, endDataIndex - 1)
            {
                _vertical = vertical;
            }

            /// <summary>
            /// The span's last index is the best possible match.
            /// </summary>
            internal override bool Stop { get { return _matchedIndex == _srcColCount; } }

            internal override long MatchedAddress
            {
                get
                {
                    if (_matchedIndex == _initialIndex)
                    {
                        return 0;
                    }
                    // The offset from the span's first index is _matchedIndex - _initialIndex - 1,
                    // because the sentinel sits one below that first index. Example: a span
                    // starting at 20 and a match at 23 give offset 3.
                    if (!_vertical)
                    {
                        return Cell.ToAddress(0, _matchedIndex - _initialIndex - 1, 1);
                    }
                    return Cell.ToAddress(_matchedIndex - _initialIndex - 1, 0, 1);
                }
            }

            /// <summary>
            /// The largest value at or below the span's last index is the candidate. Example: for
            /// [4, 7, 15, 30] with a span from 5 to 13 and the match at the sentinel 4, 30 is past
            /// the end, the search for 13 in the first three values gives insertion point 2, so
            /// position 1 holds the largest value below 13 and 7 becomes the match.
            /// </summary>
            internal override bool GetMatchInSortedIndices(int[] dataIndices)
            {
                int p = dataIndices[dataIndices.Length - 1];
                // If even the largest value does not beat the current match, none does.
                if (p <= _matchedIndex)
                {
                    return false;
                }
                if (p <= _srcColCount)
                {
                    _matchedIndex = p;
                    return true;
                }
                // The last element is known to be past the span, so it is left out of the search.
                p = Array.BinarySearch(dataIndices, 0, dataIndices.Length - 1, _srcColCount);
                if (p > -1)
                {
                    _matchedIndex = _srcColCount;
                    return true;
                }
                // -p - 2 turns the complemented insertion point into the position just before it,
                // the largest value below the span's last index; -1 means every value is above it.
                p = -p - 2;
                if (p < 0)
                {
                    return false;
                }
                p = dataIndices[p];
                if (p > _matchedIndex)
                {
                    _matchedIndex = p;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Fragment variant: the last fragment's final index is taken when it is inside the
            /// span; otherwise the span's last index is matched when a fragment covers it, or else
            /// the final index of the last fragment starting before it is taken.
            /// </summary>
            internal override bool GetMatchInFragments(int[] arrS, int[] arrE)
            {
                int p = arrE[arrE.Length - 1] - 1;
                if (p <= _matchedIndex)
                {
                    return false;
                }
                if (p <= _srcColCount)
                {
                    _matchedIndex = p;
                    return true;
                }
                // The last fragment starts at or before the span's last index and ends after it,
                // so it covers that index.
                if (arrS[arrS.Length - 1] <= _srcColCount)
                {
                    _matchedIndex = _srcColCount;
                    return true;
                }
                // A single fragment that starts after the span's last index leaves nothing.
                if (arrS.Length < 2)
                {
                    return false;
                }
                // Searches the starts of all fragments but the last, which is known to start after
                // the span's last index.
                p = Array.BinarySearch(arrS, 0, arrS.Length - 1, _srcColCount);
                if (p > -1)
                {
                    _matchedIndex = _srcColCount;
                    return true;
                }
                // Position of the last fragment starting below the span's last index, or -1 when
                // none does.
                p = -p - 2;
                if (p < 0)
                {
                    return false;
                }
                // That fragment's exclusive end gives its final index, which is clamped to the
                // span's last index in case the fragment runs past it.
                p = arrE[p];
                if (p > _matchedIndex)
                {
                    _matchedIndex = Math.Min(p - 1, _srcColCount);
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Plain indices count only in (current match, span's last index].
            /// </summary>
            internal override bool GetMatchByDataIndex(int dataIndex)
            {
                if (dataIndex < 0)
                {
                    return GetMatchInSortedIndices(mShareValueIndices[-dataIndex - 1]);
                }
                if (dataIndex > _matchedIndex && dataIndex <= _srcColCount)
                {
                    _matchedIndex = dataIndex;
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Mirror of the first-match scan: a hit on the span's last index ends it early, and
            /// other plain indices must lie strictly between the current match and that last index.
            /// </summary>
            internal override int GetMatchInSortedData(int[] dataIndices, int arrOffset, int arrEnd)
            {
                int indexTrue = -1;
                for (int i = arrOffset; i < arrEnd; ++i)
                {
                    int dataIndex = dataIndices[i];
                    if (dataIndex < 0)
                    {
                        if (GetMatchInSortedIndices(mShareValueIndices[-dataIndex - 1]))
                        {
                            if (_matchedIndex == _srcColCount)
                            {
                                return i;
                            }
                            indexTrue = i;
                        }
                        continue;
                    }
                    if (dataIndex == _srcColCount)
                    {
                        _matchedIndex = dataIndex;
                        return i;
                    }
                    if (dataIndex > _matchedIndex && dataIndex < _srcColCount)
                    {
                        indexTrue = i;
                        _matchedIndex = dataIndex;
                    }
                }
                return indexTrue;
            }
        }

        partial class LastMatchedSeekerCompleteCol : MatchedSeeker
        {
            private readonly int _rowOffset;
            private readonly int _last;

            /// <summary>
            /// Covers full-width rows rowOffset to rowOffset + rowCount - 1; the sentinel rowOffset
            /// * colCount - 1 lies one below the block's first cell, and _last is its final cell.
            /// Example: colCount 3, rowOffset 2 and rowCount 2 give sentinel 5 and _last 11.
            /// </summary>
            internal LastMatchedSeekerCompleteCol(int[][] shareValueIndices, int rowOffset, int rowCount, int colCount)
                : base(shareValueIndices, rowOffset * colCount - 1, colCount)
            {
                _rowOffset = rowOffset;
                _last = (rowOffset + rowCount) * colCount - 1;
            }

            /// <summary>
            /// The block's last cell is the best possible match.
            /// </summary>
            internal override bool Stop { get { return _matchedIndex == _last; } }
        }
    }
}
