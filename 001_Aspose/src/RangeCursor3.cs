/// <summary>
/// Filters a wrapped cursor so that it visits only elements whose column appears in indices, which
/// must be ascending because matching only ever moves forward through them. currentIndex is the
/// position in indices of the current match and is negative before the first MoveNext. HasElement
/// and MoveNext both hand the search to SeekFrom, which steps or seeks the wrapped cursor until its
/// column equals the wanted index. rangeLimit is lowered whenever the wrapped cursor runs out, so
/// later requests for higher rows fail early. savedIndex and rowLastColumn cache which row's last
/// column is currently known.
/// </summary>
internal sealed class RangeCursor3 : IndexSelectorBase {
    internal RangeCursor3(ValueKind6 layoutKind, ValueKind4 valueKind, Cursor2 cursor, int[] selected) : base(layoutKind, valueKind, cursor, selected, false) {
    }
    private RangeCursor3(IndexSelectorBase source, int flags, Cursor2 cursor) : base(source, flags, cursor) {
    }
    protected override Cursor2 WrapResult(Cursor2 cursor, bool sorted) {
        // & -129 clears bit 128, so the new cursor drops the lastPosition bound whenever the
        // result is not sorted.
        return new RangeCursor3(this, sorted ? layoutFlags : layoutFlags & -129, cursor);
    }
    public override bool HasElement(int row, int position) {
        // Rows past lastPosition (when bit 128 is set) or past the known rangeLimit cannot hold
        // matches, so the wrapped cursor is not touched.
        if ((layoutFlags & 128) != 0 && row > lastPosition || row > rangeLimit) {
            return false;
        }
        int column = indices[position];
        if (!wrapped.HasElement(row, column)) {
            // A failed seek to column 0 means nothing remains from that row onward, so the limit
            // drops to the previous row. A failed seek to a later column leaves this row's earlier
            // columns still possible.
            rangeLimit = column == 0 ? row - 1 : row;
            return false;
        }
        // The wrapped cursor jumped to a later row, so matching restarts at indices[0] from the
        // first column it found there.
        if (wrapped.CurrentRow() != row) {
            row = wrapped.CurrentRow();
            rangeMin = wrapped.CurrentColumn();
            if (row != savedIndex) {
                savedIndex = row;
                rowLastColumn = wrapped.HasCurrent() ? wrapped.LastColumn() : wrapped.Columns() - 1;
            }
            if (rangeMin == indices[0]) {
                currentIndex = 0;
                return true;
            }
            // Index 0 has already been compared with rangeMin, so the search continues from index
            // 1.
            currentIndex = 1;
            return SeekFrom(row, rangeMin);
        }
        int currentColumn = wrapped.CurrentColumn();
        if (currentColumn == column) {
            currentIndex = position;
            return true;
        }
        currentIndex = position + 1;
        if (currentIndex == indices.Length) {
            // The value -1 tells SeekFrom that the next element begins the next row, because -1 +
            // 1 equals target 0. The value -2 never sits just before a target, so it forces a seek
            // with HasElement.
            currentColumn = currentColumn == rowLastColumn ? -1 : -2;
            row++;
            if (row > rangeLimit) {
                return false;
            }
            if (row != savedIndex) {
                savedIndex = row;
                LoadRange();
            }
            currentIndex = 0;
        } else if (column == 0) {
            rangeMin = currentColumn;
            if (row != savedIndex) {
                savedIndex = row;
                rowLastColumn = wrapped.HasCurrent() ? wrapped.LastColumn() : wrapped.Columns() - 1;
            }
        } else if (row != savedIndex) {
            savedIndex = row;
            LoadRange();
        }
        return SeekFrom(row, currentColumn);
    }
    /// <summary>
    /// Advances currentIndex and the wrapped cursor together until the wrapped column equals
    /// indices[currentIndex]. It returns false and records rangeLimit when the wrapped cursor is
    /// exhausted.
    /// </summary>
    private bool SeekFrom(int row, int column) {
        while (true) {
            int target = indices[currentIndex];
            if (column == target) {
                return true;
            }
            // The wrapped cursor is already past this target, so the next index is tried. When all
            // indices are used up, matching moves to the next row with the same -1/-2 sentinel.
            if (column > target) {
                currentIndex++;
                if (currentIndex < indices.Length) {
                    continue;
                }
                row++;
                if (row > rangeLimit) {
                    return false;
                }
                LoadRange();
                currentIndex = 0;
                target = indices[0];
                column = column == loadedLastColumn ? -1 : -2;
            }
            // When the wanted column immediately follows the current one, one MoveNext reaches it;
            // otherwise HasElement seeks to it directly.
            if (column + 1 == target) {
                if (!wrapped.MoveNext()) {
                    rangeLimit = row;
                    return false;
                }
            } else if (!wrapped.HasElement(row, target)) {
                rangeLimit = row;
                return false;
            }
            column = wrapped.CurrentColumn();
            // The step landed on a later row, so the row cache is refreshed and matching restarts
            // at index 0.
            if (wrapped.CurrentRow() != row) {
                row = wrapped.CurrentRow();
                rangeMin = column;
                savedIndex = row;
                rowLastColumn = wrapped.HasCurrent() ? wrapped.LastColumn() : wrapped.Columns() - 1;
                currentIndex = 0;
                target = indices[0];
                if (column == target) {
                    return true;
                }
            } else {
                if (column == target) {
                    return true;
                }
                savedIndex = row;
                if (target == 0) {
                    rangeMin = column;
                    rowLastColumn = wrapped.HasCurrent() ? wrapped.LastColumn() : wrapped.Columns() - 1;
                } else {
                    LoadRange();
                }
            }
            // The landed column missed the target, so the next index is tried. When the indices
            // run out, the wrapped cursor is stepped once and matching resumes at index 0 from
            // where it landed.
            currentIndex++;
            if (currentIndex >= indices.Length) {
                if (!wrapped.MoveNext()) {
                    return false;
                }
                currentIndex = 0;
                row = wrapped.CurrentRow();
                column = wrapped.CurrentColumn();
            }
        }
    }
    public override bool MoveNext() {
        int firstColumn, row, foundRow, nextRow, column;
        // A negative currentIndex means iteration has not started. Bit 128 with a negative
        // firstPosition means the range is empty.
        if (currentIndex < 0) {
            if ((layoutFlags & 128) != 0 && firstPosition < 0) {
                return false;
            }
            firstColumn = indices[0];
            // With column 0 wanted, the wrapped cursor is reset and stepped to its very first
            // element instead of being sought.
            if (firstColumn == 0) {
                wrapped.Reset();
                if (!wrapped.MoveNext()) {
                    ResetRange();
                    return false;
                }
                row = wrapped.CurrentRow();
                rangeMin = wrapped.CurrentColumn();
                if (savedIndex != row) {
                    savedIndex = row;
                    rowLastColumn = wrapped.HasCurrent() ? wrapped.LastColumn() : wrapped.Columns() - 1;
                }
                if (rangeMin == 0) {
                    currentIndex = 0;
                    return true;
                }
                currentIndex = 1;
                return SeekFrom(row, rangeMin);
            }
            // Otherwise the cursor seeks to the first wanted column in row 0, which may land on a
            // later row.
            if (!wrapped.HasElement(0, firstColumn)) {
                ResetRange();
                return false;
            }
            if (wrapped.CurrentRow() > 0) {
                foundRow = wrapped.CurrentRow();
                if (savedIndex != foundRow) {
                    savedIndex = foundRow;
                    rowLastColumn = wrapped.HasCurrent() ? wrapped.LastColumn() : wrapped.Columns() - 1;
                }
                rangeMin = wrapped.CurrentColumn();
                if (rangeMin == firstColumn) {
                    currentIndex = 0;
                    return true;
                }
                currentIndex = 1;
                return SeekFrom(foundRow, rangeMin);
            }
            column = wrapped.CurrentColumn();
            if (column == firstColumn) {
                currentIndex = 0;
                return true;
            }
            if (savedIndex != 0) {
                savedIndex = 0;
                LoadRange();
            }
            currentIndex = 1;
            return SeekFrom(0, column);
        }
        int previousColumn = indices[currentIndex];
        currentIndex++;
        if (currentIndex == indices.Length) {
            // With indices {1,3} and the current match at column 3 of row 2, the indices are used
            // up. Matching therefore moves on to row 3, starting at -1 if 3 was that row's last
            // column and at -2 otherwise.
            nextRow = wrapped.CurrentRow() + 1;
            if (nextRow > rangeLimit) {
                return false;
            }
            currentIndex = 0;
            savedIndex = nextRow;
            int startColumn = previousColumn == rowLastColumn ? -1 : -2;
            LoadRange();
            return SeekFrom(nextRow, startColumn);
        }
        return SeekFrom(wrapped.CurrentRow(), wrapped.CurrentColumn());
    }
    public override bool HasCurrent() {
        return TryExtendRange(false);
    }
    /// <summary>
    /// The row-major view reuses the same indices on the wrapped cursor's row-major view.
    /// </summary>
    public override Cursor2 AsRowMajor() {
        return new BitMaskEnumerator(Layout(), Order(), wrapped.AsRowMajor(), indices);
    }
    public override Cursor2 AsColumnMajor() {
        int k;
        int[] source, mirrored;
        // Indices are mirrored and reversed so they stay ascending. With 5 columns (lastColumn 4),
        // {0,2,3} becomes {1,2,4}.
        int lastColumn = wrapped.Columns() - 1;
        source = indices;
        mirrored = new int[source.Length];
        int lastIndex = source.Length - 1;
        for (k = mirrored.Length - 1; k > -1; k--) {
            mirrored[k] = lastColumn - source[lastIndex - k];
        }
        return new RangeCursor3(Layout(), Order(), wrapped.AsColumnMajor(), mirrored);
    }
}
