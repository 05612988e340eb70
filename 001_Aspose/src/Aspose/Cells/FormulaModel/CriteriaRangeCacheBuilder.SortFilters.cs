/*
 * Nested helpers of CriteriaRangeCacheBuilder work on cells numbered row-major, as row * source
 * column count + column. The seekers search three kinds of input for the greatest index not beyond
 * _last that beats the current _matchedIndex: sorted single indices, shared-index groups and
 * half-open [start, end) fragments. A negative value -k refers to group k-1 of mShareValueIndices.
 * The seekers then report the match relative to a row and column offset. The filters copy the same
 * kinds of input into the _sortedIndices array passed to them, writing at _pos. They keep only
 * indices inside a window or a block of columns and rows, rebase them, and log each multi-item run
 * in _duplicates as a (position, length) pair.
 */
using System;

using Aspose.Cells.Collections;

namespace Aspose.Cells.FormulaModel
{
    internal partial class CriteriaRangeCacheBuilder
    {
        private partial class LastMatchedSeekerCompleteCol : MatchedSeeker
        {
            /// <summary>
            /// Returns 0 while _matchedIndex still equals _initialIndex. Otherwise it splits the
            /// row-major index into a row, shifted up by _rowOffset, and a column kept as is.
            /// Example: _srcColCount 4, _rowOffset 2 and _matchedIndex 13 give row 1, column 1.
            /// </summary>
            internal override long MatchedAddress
            {
                get
                {
                    if (_matchedIndex == _initialIndex)
                    {
                        return 0;
                    }

                    return Cell.ToAddress(_matchedIndex / _srcColCount - _rowOffset, _matchedIndex % _srcColCount, 1);
                }
            }
            /// <summary>
            /// Finds, in an ascending non-empty array, the greatest index that is at most _last and
            /// greater than the current match, and stores it in _matchedIndex.
            /// </summary>
            internal override bool GetMatchInSortedIndices(int[] dataIndices)
            {
                int ele = dataIndices[dataIndices.Length - 1];
                // If even the largest entry does not beat the current match, no entry can.
                if (ele <= _matchedIndex)
                {
                    return false;
                }
                // An exact hit on _last is the best possible result.
                int index = Array.BinarySearch(dataIndices, _last);
                if (index > -1)
                {
                    _matchedIndex = _last;
                    return true;
                }

                // BinarySearch returned the complement of the insertion point. This turns it into
                // the position of the last entry below _last, or -1 when every entry is above it.
                // Example: [3, 8, 15] with _last 10 returns -3, giving position 1 (value 8).
                index = -index - 2;
                if (index < 0)
                {
                    return false;
                }

                ele = dataIndices[index];
                if (ele > _matchedIndex)
                {
                    _matchedIndex = ele;
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Same search over sorted half-open fragments [arrS[i], arrE[i]), where the greatest
            /// index a fragment covers is arrE[i] - 1.
            /// </summary>
            internal override bool GetMatchInFragments(int[] arrS, int[] arrE)
            {
                int ele = arrE[arrE.Length - 1] - 1;
                if (ele <= _matchedIndex)
                {
                    return false;
                }
                int index = Array.BinarySearch(arrS, _last);
                if (index > -1)
                {
                    _matchedIndex = _last;
                    return true;
                }

                // Position of the last fragment that starts before _last; its covered range is
                // clipped to _last. Example: arrS [0, 10], arrE [4, 20] and _last 12 pick fragment
                // 1 and match min(19, 12) = 12.
                index = -index - 2;
                if (index > -1)
                {
                    ele = arrE[index] - 1;
                    if (ele > _matchedIndex)
                    {
                        _matchedIndex = Math.Min(ele, _last);
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// A negative value -k is searched as the sorted shared-value group k-1. A plain index
            /// matches only when it lies in (_matchedIndex, _last].
            /// </summary>
            internal override bool GetMatchByDataIndex(int dataIndex)
            {
                if (dataIndex < 0)
                {
                    int[] arrDataIndex = mShareValueIndices[(-dataIndex - 1)];
                    return GetMatchInSortedIndices(arrDataIndex);
                }
                else if (dataIndex <= _last && dataIndex > _matchedIndex)
                {
                    _matchedIndex = dataIndex;
                    return true;
                }
                return false;
            }
            /// <summary>
            /// Scans positions arrOffset to arrEnd - 1 and returns the position whose entry gave
            /// the latest improvement, or -1 if nothing improved the match. Each update needs a
            /// larger index than the current match. The method returns at once when the match
            /// reaches _last, since nothing can beat it.
            /// </summary>
            internal override int GetMatchInSortedData(int[] dataIndices, int arrOffset, int arrEnd)
            {
                int matchedIdx = -1;
                for (int i = arrOffset; i < arrEnd; i++)
                {
                    int idx = dataIndices[i];
                    if (idx < 0)
                    {
                        // A group can advance the match without reaching _last, so the scan goes
                        // on.
                        if (GetMatchInSortedIndices(mShareValueIndices[(-idx - 1)]))
                        {
                            if (_matchedIndex == _last)
                            {
                                return i;
                            }
                            matchedIdx = i;
                        }
                    }
                    else
                    {
                        if (idx == _last)
                        {
                            _matchedIndex = idx;
                            return i;
                        }
                        if (idx < _last && idx > _matchedIndex)
                        {
                            matchedIdx = i;
                            _matchedIndex = idx;
                        }
                    }
                }
                return matchedIdx;
            }
        }
        /// <summary>
        /// Seeker limited to a block of rowCount by colCount cells starting at (rowOffset,
        /// colOffset), inside a grid of srcColCount columns. Indices that lie between two block
        /// cells in row-major order can fall in columns outside the block, so every candidate must
        /// also pass a column test.
        /// </summary>
        private class LastMatchedSeekerSub : MatchedSeeker
        {
            private readonly int _last;
            private readonly int _rowOffset;
            private readonly int _colOffset;
            private readonly int _colCount;
            /// <summary>
            /// The base receives the index just before the block's first cell, and _last is the
            /// block's bottom-right cell. Example: srcColCount 10, offsets (2, 3), 4 rows by 2
            /// columns give first cell 23, base value 22 and _last 54.
            /// </summary>
            internal LastMatchedSeekerSub(int[][] shareValueIndices, int rowOffset, int colOffset, int rowCount, int colCount, int srcColCount)
                : base(shareValueIndices, rowOffset * srcColCount + colOffset - 1, srcColCount)
            {
                _rowOffset = rowOffset;
                _colOffset = colOffset;
                _colCount = colCount;
                _last = (rowOffset + rowCount - 1) * srcColCount + colOffset + colCount - 1;
            }
            /// <summary>
            /// Once the bottom-right cell is matched, no later block cell remains, so searching can
            /// end.
            /// </summary>
            internal override bool Stop
            {
                get
                {
                    return _matchedIndex == _last;
                }
            }
            internal override long MatchedAddress
            {
                get
                {
                    if (_matchedIndex == _initialIndex)
                    {
                        return 0;
                    }

                    // Both row and column are made relative to the block.
                    return Cell.ToAddress(_matchedIndex / _srcColCount - _rowOffset, _matchedIndex % _srcColCount - _colOffset, 1);
                }
            }
            /// <summary>
            /// Works like the whole-column version, but rejects a candidate whose column is outside
            /// [colOffset, colOffset + colCount) and then tries earlier entries.
            /// </summary>
            internal override bool GetMatchInSortedIndices(int[] dataIndices)
            {
                int ele = dataIndices[dataIndices.Length - 1];
                if (ele <= _matchedIndex)
                {
                    return false;
                }
                int index = Array.BinarySearch(dataIndices, _last);
                if (index > -1)
                {
                    _matchedIndex = _last;
                    return true;
                }

                index = -index - 2;
                if (index < 0)
                {
                    return false;
                }

                ele = dataIndices[index];
                if (ele <= _matchedIndex)
                {
                    return false;
                }
                // Column relative to the block. Example with srcColCount 10, colOffset 3, colCount
                // 2: 47 gives 4 and is rejected, while 44 gives 1 and is accepted.
                int rem = ele % _srcColCount - _colOffset;
                if (rem >= 0 && rem < _colCount)
                {
                    _matchedIndex = ele;
                    return true;
                }

                if (index > 0)
                {
                    index--;
                    // Walks backwards through ascending entries, so the first entry not above the
                    // current match ends the search.
                    for (; index > -1; index--)
                    {
                        ele = dataIndices[index];
                        if (ele <= _matchedIndex)
                        {
                            return false;
                        }
                        rem = ele % _srcColCount - _colOffset;
                        if (rem >= 0 && rem < _colCount)
                        {
                            _matchedIndex = ele;
                            return true;
                        }
                    }
                }
                return false;
            }
            /// <summary>
            /// Finds the greatest block cell covered by a fragment, clipping each fragment to the
            /// block's columns in the row of its last covered index.
            /// </summary>
            internal override bool GetMatchInFragments(int[] arrS, int[] arrE)
            {
                int ele = arrE[arrE.Length - 1] - 1;
                if (ele <= _matchedIndex)
                {
                    return false;
                }
                int index = Array.BinarySearch(arrS, _last);
                if (index > -1)
                {
                    _matchedIndex = _last;
                    return true;
                }

                index = -index - 2;
                if (index < 0)
                {
                    return false;
                }

                // Last covered cell of the fragment that starts before _last, never past _last.
                ele = Math.Min(arrE[index] - 1, _last);
                if (ele <= _matchedIndex)
                {
                    return false;
                }
                // last is the index of the block's first column in ele's row. The fragment
                // overlaps the block in that row when that cell is not after ele and the block's
                // columns end at or after the fragment start; the match is then clipped to the
                // block's last column. Example: srcColCount 10, colOffset 3, colCount 2, fragment
                // [40, 48), _last 54 give ele 47, last 43 and match 44.
                int last = ele - ele % _srcColCount + _colOffset;
                if (last <= ele && last + _colCount > arrS[index])
                {
                    ele = Math.Min(ele, last + _colCount - 1);
                    if (ele > _matchedIndex)
                    {
                        _matchedIndex = ele;
                        return true;
                    }
                    return false;


                }
                if (index > 0)
                {
                    index--;
                    // Earlier fragments end before _last, so only the clipping to block columns
                    // applies to them.
                    for (; index > -1; index--)
                    {
                        ele = arrE[index] - 1;
                        if (ele <= _matchedIndex)
                        {
                            return false;
                        }
                        last = ele - ele % _srcColCount + _colOffset;
                        if (last <= ele && last + _colCount > arrS[index])
                        {
                            ele = Math.Min(ele, last + _colCount - 1);
                            if (ele > _matchedIndex)
                            {
                                _matchedIndex = ele;
                                return true;
                            }
                            return false;
                        }
                    }
                }
                return false;
            }
            /// <summary>
            /// Same as the whole-column version plus the column test; _last is checked first
            /// because it lies in the block by construction.
            /// </summary>
            internal override bool GetMatchByDataIndex(int dataIndex)
            {
                if (dataIndex < 0)
                {
                    int[] arrDataIndex = mShareValueIndices[(-dataIndex - 1)];
                    return GetMatchInSortedIndices(arrDataIndex);
                }
                else if (dataIndex == _last)
                {
                    _matchedIndex = _last;
                    return true;
                }
                else if (dataIndex > _matchedIndex && dataIndex < _last)
                {
                    int rem = dataIndex % _srcColCount - _colOffset;
                    if (rem >= 0 && rem < _colCount)
                    {
                        _matchedIndex = dataIndex;
                        return true;
                    }
                }
                return false;
            }
            /// <summary>
            /// Same scan as the whole-column seeker, with the column test added for plain indices.
            /// </summary>
            internal override int GetMatchInSortedData(int[] dataIndices, int arrOffset, int arrEnd)
            {
                int matchedIdx = -1;
                for (int i = arrOffset; i < arrEnd; i++)
                {
                    int idx = dataIndices[i];
                    if (idx < 0)
                    {
                        if (GetMatchInSortedIndices(mShareValueIndices[(-idx - 1)]))
                        {
                            if (_matchedIndex == _last)
                            {
                                return i;
                            }
                            matchedIdx = i;
                        }
                    }
                    else
                    {
                        if (idx == _last)
                        {
                            _matchedIndex = idx;
                            return i;
                        }
                        if (idx > _matchedIndex && idx < _last)
                        {
                            int rem = idx % _srcColCount - _colOffset;
                            if (rem >= 0 && rem < _colCount)
                            {
                                matchedIdx = i;
                                _matchedIndex = idx;
                            }
                        }
                    }
                }
                return matchedIdx;
            }
        }
        /// <summary>
        /// Writes data indices into _sortedIndices at _pos; the array must have room for everything
        /// added. Each run of more than one item written from a group or fragment set is recorded
        /// in _duplicates as its start position followed by its length. Subclasses keep only some
        /// indices and rebase them.
        /// </summary>
        private class SortDataFilter
        {
            protected readonly int[][] mShareValueIndices;
            internal readonly int[] _sortedIndices;
            internal readonly IntArrayList _duplicates;
            internal int _pos;
            internal SortDataFilter(int[][] shareValueIndices, int[] sortedIndices, IntArrayList duplicates)
            {
                mShareValueIndices = shareValueIndices;
                _sortedIndices = sortedIndices;
                _duplicates = duplicates;
            }
            /// <summary>
            /// Negative values refer to a group in mShareValueIndices, as in the seekers.
            /// </summary>
            internal virtual void AddData(int dataIndex)
            {
                if (dataIndex > -1)
                {
                    _sortedIndices[_pos++] = dataIndex;
                }
                else
                {
                    AddSames(mShareValueIndices[(-dataIndex - 1)]);
                }
            }
            /// <summary>
            /// A group of one is written as a plain entry with no _duplicates record, and an empty
            /// group writes nothing.
            /// </summary>
            internal virtual void AddSames(int[] indices)
            {
                if (indices.Length > 1)
                {
                    _duplicates.Add(_pos);
                    _duplicates.Add(indices.Length);
                    Array.Copy(indices, 0, _sortedIndices, _pos, indices.Length);
                    _pos += indices.Length;
                }
                else if (indices.Length != 0)
                {
                    _sortedIndices[_pos++] = indices[0];
                }
            }
            /// <summary>
            /// Writes the half-open range [from, end); a range of one cell becomes a plain entry.
            /// </summary>
            internal virtual void AddSegment(int from, int end)
            {
                if (from + 1 == end)
                {
                    _sortedIndices[_pos++] = from;
                }
                else
                {
                    _duplicates.Add(_pos);
                    _duplicates.Add(end - from);
                    for (; from < end; from++)
                    {
                        _sortedIndices[_pos++] = from;
                    }
                }
            }
            /// <summary>
            /// Several fragments form one run, so a single _duplicates pair covers all their cells.
            /// Example: starts [2, 7] and ends [4, 8] write 2, 3, 7 and record (pos, 3).
            /// </summary>
            internal virtual void AddSegments(int[] starts, int[] ends)
            {
                if (starts.Length == 1)
                {
                    AddSegment(starts[0], ends[0]);
                }
                else
                {
                    _duplicates.Add(_pos);
                    int cnt = 0;
                    for (int i = 0; i < starts.Length; i++)
                    {
                        int end = ends[i];
                        for (int v = starts[i]; v < end; v++)
                        {
                            _sortedIndices[_pos++] = v;
                            cnt++;
                        }
                    }
                    _duplicates.Add(cnt);
                }
            }
        }
        /// <summary>
        /// Keeps only indices below _end, unchanged.
        /// </summary>
        private class SortDataFilterHead : SortDataFilter
        {
            readonly int _end;
            internal SortDataFilterHead(int[][] shareValueIndices, int[] sortedIndices, IntArrayList duplicates, int end)
                : base(shareValueIndices, sortedIndices, duplicates)
            {
                _end = end;
            }
            internal override void AddData(int dataIndex)
            {
                if (dataIndex > -1)
                {
                    if (dataIndex < _end)
                    {
                        _sortedIndices[_pos++] = dataIndex;
                    }
                }
                else
                {
                    AddSames(mShareValueIndices[(-dataIndex - 1)]);
                }
            }
            /// <summary>
            /// Relies on the group being ascending. A group wholly below _end is copied whole; a
            /// group with at least two entries below _end is cut with a binary search; a group with
            /// only its first entry below _end adds that entry alone.
            /// </summary>
            internal override void AddSames(int[] indices)
            {
                if (indices[0] >= _end)
                {
                    return;
                }
                if (indices[indices.Length - 1] < _end)
                {
                    _duplicates.Add(_pos);
                    _duplicates.Add(indices.Length);
                    Array.Copy(indices, 0, _sortedIndices, _pos, indices.Length);
                    _pos += indices.Length;
                    return;
                }
                // The search starts at position 2 because entries 0 and 1 are already known to be
                // below _end. Example: [1, 4, 9, 12] with _end 10 finds insertion point 3, so 1,
                // 4, 9 are copied and (pos, 3) is recorded.
                if (indices.Length >= 3 && indices[1] < _end)
                {
                    int index = Array.BinarySearch(indices, 2, indices.Length - 2, _end);
                    if (index < 0)
                    {
                        index = -index - 1;
                    }
                    _duplicates.Add(_pos);
                    _duplicates.Add(index);
                    Array.Copy(indices, 0, _sortedIndices, _pos, index);
                    _pos += index;
                    return;
                }
                _sortedIndices[_pos++] = indices[0];
            }
            internal override void AddSegment(int from, int end)
            {
                if (from >= _end)
                { //在临界之后的区域
                    return;
                }
                // Clips the range at _end before writing.
                if (end > _end)
                {
                    end = _end;
                }
                if (from + 1 == end)
                {
                    _sortedIndices[_pos++] = from;
                }
                else
                {
                    _duplicates.Add(_pos);
                    _duplicates.Add(end - from);
                    for (; from < end; from++)
                    {
                        _sortedIndices[_pos++] = from;
                    }
                }
            }
            /// <summary>
            /// Fragments are ascending, so the first one starting at or after _end ends the loop.
            /// The kept cells form one run, recorded only if there are at least two.
            /// </summary>
            internal override void AddSegments(int[] starts, int[] ends)
            {
                if (starts.Length == 1)
                {
                    AddSegment(starts[0], ends[0]);
                    return;
                }
                int l = 0;
                for (int i = 0; i < starts.Length; i++)
                {
                    int v = starts[i];
                    if (v >= _end)
                    {
                        break;
                    }
                    int end = ends[i];
                    if (end > _end)
                    {
                        end = _end;
                    }
                    l += end - v;
                    for (; v < end; v++)
                    {
                        _sortedIndices[_pos++] = v;
                    }
                }
                if (l > 1)
                {
                    _duplicates.Add(_pos - l);
                    _duplicates.Add(l);
                }
            }
        }
        /// <summary>
        /// Keeps only indices at or after _start, storing each minus _start.
        /// </summary>
        private class SortDataFilterTail : SortDataFilter
        {
            readonly int _start;
            internal SortDataFilterTail(int[][] shareValueIndices, int[] sortedIndices, IntArrayList duplicates, int start)
                : base(shareValueIndices, sortedIndices, duplicates)
            {
                _start = start;
            }
            internal override void AddData(int dataIndex)
            {
                if (dataIndex > -1)
                {
                    if (dataIndex >= _start)
                    {
                        _sortedIndices[_pos++] = dataIndex - _start;
                    }
                }
                else
                {
                    AddSames(mShareValueIndices[(-dataIndex - 1)]);
                }
            }
            /// <summary>
            /// For an ascending group, the binary search finds the first entry not below _start; if
            /// only the final entry qualifies, it is added alone. Example: [2, 5, 7, 9] with _start
            /// 6 finds position 2 and writes 1 and 3 as a run of two.
            /// </summary>
            internal override void AddSames(int[] indices)
            {
                int last = indices[indices.Length - 1];
                if (last < _start)
                {
                    return;
                }
                if (last == _start)
                {
                    _sortedIndices[_pos++] = last - _start;
                    return;
                }
                int idx = Array.BinarySearch(indices, _start);
                if (idx < 0)
                {
                    idx = -idx - 1;
                }
                if (idx == indices.Length - 1)
                {
                    _sortedIndices[_pos++] = indices[idx] - _start;
                    return;
                }
                _duplicates.Add(_pos);
                _duplicates.Add(indices.Length - idx);
                for (; idx < indices.Length; idx++)
                {
                    _sortedIndices[_pos++] = indices[idx] - _start;
                }
            }
            /// <summary>
            /// Clips the range at _start and rebases it.
            /// </summary>
            internal override void AddSegment(int from, int end)
            {
                if (end <= _start)
                {//在临界之前的区域
                    return;
                }
                if (from < _start)
                {
                    from = _start;
                }
                if (from + 1 == end)
                {
                    _sortedIndices[_pos++] = from - _start;
                    return;
                }
                _duplicates.Add(_pos);
                _duplicates.Add(end - from);
                for (; from < end; from++)
                {
                    _sortedIndices[_pos++] = from - _start;
                }
            }
            /// <summary>
            /// Skips fragments that end at or before _start; the rest are clipped to _start and
            /// rebased.
            /// </summary>
            internal override void AddSegments(int[] starts, int[] ends)
            {
                if (starts.Length == 1)
                {
                    AddSegment(starts[0], ends[0]);
                    return;
                }
                int l = 0;
                for (int i = 0; i < starts.Length; i++)
                {
                    int end = ends[i];
                    if (end <= _start)
                    {
                        continue;
                    }
                    int v = starts[i];
                    if (v < _start)
                    {
                        v = _start;
                    }
                    l += end - v;
                    for (; v < end; v++)
                    {
                        _sortedIndices[_pos++] = v - _start;
                    }
                }
                if (l > 1)
                {
                    _duplicates.Add(_pos - l);
                    _duplicates.Add(l);
                }
            }
        }
        /// <summary>
        /// Keeps indices in the window [_start, _end) and rebases them by _start, combining the
        /// Head and Tail rules.
        /// </summary>
        private class SortDataFilterSub : SortDataFilter
        {
            readonly int _start, _end;
            internal SortDataFilterSub(int[][] shareValueIndices, int[] sortedIndices, IntArrayList duplicates, int start, int end)
                : base(shareValueIndices, sortedIndices, duplicates)
            {
                _start = start;
                _end = end;
            }
            internal override void AddData(int dataIndex)
            {
                if (dataIndex > -1)
                {
                    if (dataIndex >= _start && dataIndex < _end)
                    {
                        _sortedIndices[_pos++] = dataIndex - _start;
                    }
                }
                else
                {
                    AddSames(mShareValueIndices[(-dataIndex - 1)]);
                }
            }
            internal override void AddSames(int[] indices)
            {
                if (indices[0] >= _end)
                {
                    return;
                }
                int last = indices[indices.Length - 1];
                if (last < _start)
                {
                    return;
                }
                if (last == _start)
                {
                    _sortedIndices[_pos++] = last - _start;
                    return;
                }
                // first is the position of the first entry not below _start. If that is the final
                // entry, it is kept only when it is also below _end.
                int first = Array.BinarySearch(indices, _start);
                if (first < 0)
                {
                    first = -first - 1;
                }
                if (first == indices.Length - 1)
                {
                    if (last < _end)
                    {
                        _sortedIndices[_pos++] = last - _start;
                    }
                    return;
                }
                // last becomes the position of the first entry not below _end, searched from
                // first. Example: [2, 5, 7, 9, 14] with window [4, 10) gives first 1 and last 4,
                // so 5, 7, 9 are written as 1, 3, 5 and (pos, 3) is recorded.
                last = Array.BinarySearch(indices, first, indices.Length - first, _end);
                if (last < 0)
                {
                    last = -last - 1;
                }
                if (first + 1 == last)
                {
                    _sortedIndices[_pos++] = indices[first] - _start;
                    return;
                }
                _duplicates.Add(_pos);
                _duplicates.Add(last - first);
                for (; first < last; first++)
                {
                    _sortedIndices[_pos++] = indices[first] - _start;
                }

            }
            /// <summary>
            /// Clips the range to the window on both sides before writing.
            /// </summary>
            internal override void AddSegment(int from, int end)
            {
                if (from >= _end || end <= _start)
                {
                    return;
                }
                if (from < _start)
                {
                    from = _start;
                }
                if (end > _end)
                {
                    end = _end;
                }
                if (from + 1 == end)
                {
                    _sortedIndices[_pos++] = from - _start;
                    return;
                }
                _duplicates.Add(_pos);
                _duplicates.Add(end - from);
                for (; from < end; from++)
                {
                    _sortedIndices[_pos++] = from - _start;
                }

            }
            /// <summary>
            /// Stops at the first fragment starting at or after _end and skips fragments that end
            /// at or before _start.
            /// </summary>
            internal override void AddSegments(int[] starts, int[] ends)
            {
                if (starts.Length == 1)
                {
                    AddSegment(starts[0], ends[0]);
                    return;
                }
                int l = 0;
                for (int i = 0; i < starts.Length; i++)
                {
                    int v = starts[i];
                    if (v >= _end)
                    {
                        break;
                    }
                    int end = ends[i];
                    if (end <= _start)
                    {
                        continue;
                    }
                    if (v < _start)
                    {
                        v = _start;
                    }
                    if (end > _end)
                    {
                        end = _end;
                    }
                    l += end - v;
                    for (; v < end; v++)
                    {
                        _sortedIndices[_pos++] = v - _start;
                    }
                }
                if (l > 1)
                {
                    _duplicates.Add(_pos - l);
                    _duplicates.Add(l);
                }
            }
        }
        /// <summary>
        /// Treats indices as cells of a row-major grid _sourceColCount wide and keeps those in
        /// columns [_startCol, _endCol). Kept cells are renumbered into a grid _colCount wide with
        /// rows unchanged. Items may be dropped, so run lengths come from how far _pos moved.
        /// </summary>
        private class SortDataFilterWholeColumns : SortDataFilter
        {
            protected readonly int _sourceColCount;
            protected readonly int _startCol;
            protected readonly int _endCol;
            protected readonly int _colCount;
            internal SortDataFilterWholeColumns(int[][] shareValueIndices, int[] sortedIndices, IntArrayList duplicates,
                int sourceColCount, int startCol, int endCol)
                : base(shareValueIndices, sortedIndices, duplicates)
            {
                _sourceColCount = sourceColCount;
                _startCol = startCol;
                _endCol = endCol;
                _colCount = endCol - startCol;

            }
            internal override void AddData(int dataIndex)
            {
                if (dataIndex > -1)
                {
                    AddItem(dataIndex);
                    return;
                }
                AddSames(mShareValueIndices[(-dataIndex - 1)]);
            }
            /// <summary>
            /// Records a run from the first written position only when at least two items were
            /// kept.
            /// </summary>
            internal override void AddSames(int[] indices)
            {
                int pos = _pos;
                foreach (int i in indices)
                {
                    AddItem(i);
                }
                pos = _pos - pos;
                if (pos > 1)
                {
                    _duplicates.Add(_pos - pos);
                    _duplicates.Add(pos);
                }
            }
            internal override void AddSegment(int from, int end)
            {
                int pos = _pos;
                for (; from < end; from++)
                {
                    AddItem(from);
                }
                pos = _pos - pos;
                if (pos > 1)
                {
                    _duplicates.Add(_pos - pos);
                    _duplicates.Add(pos);
                }
            }
            /// <summary>
            /// A single fragment goes to AddSegment, which records its own run.
            /// </summary>
            internal override void AddSegments(int[] starts, int[] ends)
            {
                if (starts.Length == 1)
                {
                    AddSegment(starts[0], ends[0]);
                    return;
                }
                int pos = _pos;
                for (int i = 0; i < starts.Length; i++)
                {
                    int end = ends[i];
                    for (int v = starts[i]; v < end; v++)
                    {
                        AddItem(v);
                    }
                }
                pos = _pos - pos;
                if (pos > 1)
                {
                    _duplicates.Add(_pos - pos);
                    _duplicates.Add(pos);
                }
            }
            /// <summary>
            /// Example: _sourceColCount 5 and columns [1, 3) turn index 12 (row 2, column 2) into 2
            /// * 2 + 1 = 5, while index 10 (column 0) is dropped.
            /// </summary>
            protected virtual void AddItem(int dataIndex)
            {
                int rem = dataIndex % _sourceColCount;
                if (rem >= _startCol && rem < _endCol)
                {
                    int row = dataIndex / _sourceColCount;
                    _sortedIndices[_pos++] = row * _colCount + rem - _startCol;
                }
            }
        }
        /// <summary>
        /// Adds a row window [_startRow, _endRow) and rebases rows as well.
        /// </summary>
        private class SortDataFilter2D : SortDataFilterWholeColumns
        {
            private readonly int _startRow;
            private readonly int _endRow;
            internal SortDataFilter2D(int[][] shareValueIndices, int[] sortedIndices, IntArrayList duplicates,
                int sourceColCount, int startRow, int startCol, int endRow, int endCol)
                : base(shareValueIndices, sortedIndices, duplicates, sourceColCount, startCol, endCol)
            {
                _startRow = startRow;
                _endRow = endRow;
            }
            /// <summary>
            /// Example: 5 source columns, rows [1, 3) and columns [1, 3) turn index 12 (row 2,
            /// column 2) into (2 - 1) * 2 + 1 = 3.
            /// </summary>
            protected override void AddItem(int dataIndex)
            {
                int row = dataIndex / _sourceColCount;
                int col = dataIndex % _sourceColCount;
                if (row >= _startRow && row < _endRow && col >= _startCol && col < _endCol)
                {
                    _sortedIndices[_pos++] = (row - _startRow) * _colCount + col - _startCol;
                }
            }
        }
    }
}
