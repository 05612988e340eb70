/*
 * Keeps a sorted list of rectangular cell areas in parallel arrays of start rows, end rows and
 * packed column spans. The base collection refuses any area that overlaps a stored one and reports
 * the first clash as a negative index. The derived collection instead cuts the new area and the
 * clashing areas into disjoint pieces, then joins pieces that share a full edge into larger
 * rectangles. Work in progress lives past the live count: slot mCount holds the area being placed,
 * and later slots up to an end position hold pieces still waiting. Split, PrepareSplitBuffer,
 * MergeOn and Refactor all pass that end position along and shift it whenever the live count
 * changes.
 */
using System;

namespace Aspose.Cells.CellsSs
{
    /// <summary>
    /// Variant that resolves overlaps on add by splitting areas apart, and joins areas whose edges
    /// meet exactly.
    /// </summary>
    internal class AreaCollectionMergeAndConcat : AreaCollectionMergedCells
    {
        internal AreaCollectionMergeAndConcat(int capacity) : base(capacity){}
        internal AreaCollectionMergeAndConcat(AreaCollectionMergedCells src, bool shareBuffer)
            : base(src, shareBuffer){}

        /// <summary>
        /// Return codes depend on the path taken; each return below explains its own.
        /// </summary>
        protected override int InnerAdd(int startRow, int endRow, int cv)
        {
            if (mCount < 1){
                InnerAppend(startRow, endRow, cv);
                mCount = 1;
                return 0;
            }
            // The plain add either inserts the area and returns its slot, or returns the first
            // overlapping area as -index-1 without inserting.
            int pos = base.InnerAdd(startRow, endRow, cv);
            int p, i;
            if (pos > -1){
                int rst = MergeOn(pos, mCount);
                // MergeOn returns a negative code when nothing joined, so the slot comes back
                // unchanged. When the new area was joined, the merged area's index comes back as
                // -index-1; for example, MergeOn returning 2 gives -3.
                return rst < 0 ? pos : (-rst - 1);
            }
            //将新区域插到后面
            if (mCount == mStartRows.Length){
                // The pending area needs a free slot at index mCount, just past the live items.
                base.ExpandCapacity();
            }
            // Writing at mCount leaves the count unchanged, so the area sits outside the list as
            // the first pending piece.
            InnerSetItem(mCount, startRow, endRow, cv);
            //分割原有的所有区域
            p = mCount + 1;
            // This is the non-negative index of the first clashing area, returned when every piece
            // of the new area ends up covered.
            int rstPos = -pos - 1;
            // Each pass cuts the pending area against one clashing area. p is the exclusive end of
            // the pending buffer, so p > mCount means a piece is still waiting at mCount.
            while (true){
                p = Split(-pos - 1, p);
                if (p > mCount){
                    while (true){
                        // Retry the plain add for the piece at mCount. A clash updates pos, and
                        // the outer loop then splits against that newly reported area.
                        pos = base.InnerAdd(mStartRows[mCount], mEndRows[mCount], mColumns[mCount]);
                        if (pos < 0) break;
                        if (p > mCount){
                            int v = mCount;
                            // More pieces wait after this one. Joins remove items, so the buffer
                            // end moves by however much the live count changed.
                            MergeOn(pos, p);
                            p += mCount - v;
                        }else{
                            i = MergeOn(pos, p);
                            // MergeOn's negative result here equals -pos-1, so either way the
                            // caller receives the last inserted piece's slot as -pos-1.
                            return (i < 0) ? i : (-pos - 1);
                        }
                    }
                }else
                    break;
            }
            // Split left no pending piece, so the new area was wholly covered by stored ones.
            return rstPos;
        }

        /// <summary>
        /// Re-adds every stored area one at a time so that overlaps are split and neighbours
        /// joined. The live count drops to 1, and all later slots become the pending buffer.
        /// Returns true when anything was split or joined. Collections of zero or one area are left
        /// alone. For example, with three areas, endPosition starts at 3 and slot 1 is placed
        /// first.
        /// </summary>
        internal override bool Refactor()
        {
            if (mCount < 2)
                return false;
            int endPosition = mCount;
            mCount = 1;
            bool modified = false;
            while (true)
            {
                // Place the pending area at slot mCount. A clash is handed to Split, which may
                // drop, shrink or add pending pieces.
                int pos = base.InnerAdd(mStartRows[mCount], mEndRows[mCount], mColumns[mCount]);
                if (pos < 0)
                {
                    endPosition = Split(-pos - 1, endPosition);
                    if (endPosition <= mCount)
                        return true;
                    modified = true;
                }
                else
                {
                    int oldCount = mCount;
                    // A non-negative result means the inserted area joined a neighbour. Joins
                    // remove items, so the buffer end follows the count change.
                    if (MergeOn(pos, endPosition) > -1)
                        modified = true;
                    endPosition += (mCount - oldCount);
                    if (endPosition <= mCount)
                        return modified;
                }
            }
        }

        protected override bool NeedUpdateOnChangedArea
        {
            get{ return true; }
        }

        /// <summary>
        /// Cuts the pending area at slot mCount against the overlapping stored area at byIndex and
        /// returns the new exclusive end of the pending buffer. The case is chosen by comparing
        /// start rows first, then start columns, then end columns and end rows. Depending on the
        /// case, the pending area is trimmed or dropped, or an extra pending piece is opened with
        /// PrepareSplitBuffer. Otherwise the stored area is trimmed, deleted, or pulled out of the
        /// list so that its uncovered part becomes pending.
        /// </summary>
        private int Split(int byIndex, int endPosition)
        {
            int origStartRow = mStartRows[mCount];
            int origEndRow = mEndRows[mCount];
            int col = mColumns[mCount];
            int origEndColumn = GetEndColumn(col);
            int origStartColumn = GetStartColumn(col);

            int currStartRow = mStartRows[byIndex];
            int currEndRow = mEndRows[byIndex];
            col = mColumns[byIndex];
            int currEndColumn = GetEndColumn(col);
            int currStartColumn = GetStartColumn(col);

            // The stored area starts on a later row than the pending one.
            if (currStartRow > origStartRow){
                if (currStartColumn > origStartColumn){
                    if (currEndColumn > origEndColumn){ //4
                        if (currEndRow <= origEndRow){ //3′
                            // Raising mCount lets RemoveAt shift the pending area down along with
                            // the live items. The freed slot just past it then takes the part of
                            // the stored area right of the pending one. Lowering mCount again
                            // leaves that part as a second pending piece, so the buffer end stays
                            // the same.
                            mCount++;
                            RemoveAt(byIndex);
                            SetItem(mCount, currStartRow, origEndColumn + 1, currEndRow, currEndColumn);
                            mCount--;
                        }else{ //4
                            // The stored area sticks out to the right and below. The pending area
                            // keeps its rows above the stored one, and its remaining rows left of
                            // the stored area become an extra pending piece.
                            mEndRows[mCount] = currStartRow - 1;
                            PrepareSplitBuffer(endPosition, 1);
                            SetItem(mCount + 1, currStartRow, origStartColumn, origEndRow, currStartColumn - 1);
                            return endPosition + 1;
                        }
                    }else{
                        if (currEndRow <= origEndRow){ //1
                            // The stored area lies wholly inside the pending one, so it is deleted
                            // and the buffer shrinks by one.
                            endPosition--;
                            RemoveWithBuffer(byIndex, endPosition);
                            return endPosition;
                        }
                        //2
                        mCount++;
                        RemoveAt(byIndex);
                        SetItem(mCount, origEndRow + 1, currStartColumn, currEndRow, currEndColumn);
                        mCount--;
                    }
                }else if (currEndColumn <= origEndColumn){
                    if (currStartColumn == origStartColumn){ //3′
                        if (currEndRow <= origEndRow){ //1
                            endPosition--;
                            RemoveWithBuffer(byIndex, endPosition);
                            return endPosition;
                        }
                        //2
                        mCount++;
                        RemoveAt(byIndex);
                        SetItem(mCount, origEndRow + 1, currStartColumn, currEndRow, currEndColumn);
                        mCount--;
                    }else{
                        if (currEndRow <= origEndRow){ //3
                            // The stored area sticks out only to the left, so it is cut down to
                            // that strip and may now join a neighbour.
                            mColumns[byIndex] = BuildColumn(currStartColumn, origStartColumn - 1);
                            return MergeInSplit(byIndex, endPosition);
                        }else{
                            if (currEndColumn == origEndColumn){ //2
                                mEndRows[mCount] = currStartRow - 1;
                                return endPosition;
                            }
                            mEndRows[mCount] = currStartRow - 1;
                            PrepareSplitBuffer(endPosition, 1);
                            SetItem(mCount + 1, currStartRow, currEndColumn + 1, origEndRow, origEndColumn);
                            return endPosition + 1;
                        }
                    }
                }else{
                    // The stored area spans the pending area's full width across some of its rows.
                    // For example, pending rows 0-9 in columns 2-4 against stored rows 3-5 in
                    // columns 0-6 leaves pending rows 0-2 and rows 6-9, both in columns 2-4.
                    if (currEndRow < origEndRow){ // 3
                        PrepareSplitBuffer(endPosition, 1);
                        SetItem(mCount, origStartRow, origStartColumn, currStartRow - 1, origEndColumn);
                        SetItem(mCount + 1, currEndRow + 1, origStartColumn, origEndRow, origEndColumn);
                        return endPosition + 1;
                    }
                    //2
                    mEndRows[mCount] = currStartRow - 1;
                }
            }else if (currStartColumn > origStartColumn)
            {
                // From here on, the stored area starts on the pending area's first row or earlier,
                // and in a later column. This branch has it also reaching past the pending area's
                // right edge.
                if (currEndColumn > origEndColumn){
                    if (currEndRow <= origEndRow){
                        if (currStartRow == origStartRow){
                            mCount++;
                            RemoveAt(byIndex);
                            SetItem(mCount, currStartRow, origEndColumn + 1, currEndRow, currEndColumn);
                            mCount--;
                            return endPosition;
                        }
                        if (currEndRow == origEndRow){ //1
                            mColumns[mCount] = BuildColumn(origStartColumn, currStartColumn - 1);
                            return endPosition;
                        }
                        //3
                        mColumns[mCount] = BuildColumn(origStartColumn, currStartColumn - 1);
                        mEndRows[mCount] = currEndRow;
                        PrepareSplitBuffer(endPosition, 1);
                        SetItem(mCount + 1, currEndRow + 1, origStartColumn, origEndRow, origEndColumn);
                        return endPosition + 1;
                    }
                    mColumns[mCount] = BuildColumn(origStartColumn, currStartColumn - 1);
                    return endPosition;
                }
                if (currEndRow <= origEndRow){
                    if (currStartRow == origStartRow){ //1
                        endPosition--;
                        RemoveWithBuffer(byIndex, endPosition);
                        return endPosition;
                    }
                    // The stored area starts above the pending rows and ends within them, so it
                    // keeps only its rows above the pending area.
                    mEndRows[byIndex] = origStartRow - 1;
                    return MergeInSplit(byIndex, endPosition);
                }
                if (currStartRow == origStartRow){ //2
                    mCount++;
                    RemoveAt(byIndex);
                    SetItem(mCount, origEndRow + 1, currStartColumn, currEndRow, currEndColumn);
                    mCount--;
                    return endPosition;
                }
                if (currEndColumn == origEndColumn){ //3
                    mColumns[mCount] = BuildColumn(origStartColumn, currStartColumn - 1);
                    return endPosition;
                }
                // The stored area starts above and ends below the pending rows, inside the pending
                // columns. Its lower part becomes a new pending piece, its upper part stays
                // stored, and the middle is left to the pending area.
                PrepareSplitBuffer(endPosition, 1);
                SetItem(mCount + 1, origEndRow + 1, currStartColumn, currEndRow, currEndColumn);
                mEndRows[byIndex] = origStartRow - 1;
                return MergeInSplit(byIndex, endPosition + 1);
            }else if (currEndColumn < origEndColumn)
            {
                if (currStartRow == origStartRow){
                    if (currEndRow == origEndRow){ //4' 区域相同
                        endPosition--;
                        RemoveWithBuffer(byIndex, endPosition);
                        // Both areas have the same rows, and the stored one starts at or left of
                        // the pending one. The stored area is dropped and the pending area widened
                        // to cover both.
                        mColumns[mCount] = BuildColumn(currStartColumn, origEndColumn);
                        return endPosition;
                    }
                    if (currStartColumn == origStartColumn){
                        if (currEndRow < origEndRow){//5' 不相邻 直接删除
                            endPosition--;
                            RemoveWithBuffer(byIndex, endPosition);
                            return endPosition;
                        }
                        //5
                        mCount++;
                        RemoveAt(byIndex);
                        SetItem(mCount, origEndRow + 1, currStartColumn, currEndRow, currEndColumn);
                        mCount--;
                        return endPosition;
                    }
                    if (currEndRow < origEndRow){ //4
                        mColumns[byIndex] = BuildColumn(currStartColumn, origStartColumn - 1);
                        return MergeInSplit(byIndex, endPosition);
                    }
                    //4'
                    mColumns[mCount] = BuildColumn(currEndColumn + 1, origEndColumn);
                    return endPosition;
                }
                if (currStartColumn == origStartColumn){
                    if (currEndRow > origEndRow){ //4
                        mColumns[mCount] = BuildColumn(currEndColumn + 1, origEndColumn);
                        return endPosition;
                    }
                    //3
                    mEndRows[byIndex] = origStartRow - 1;
                    return MergeInSplit(byIndex, endPosition);
                }
                if (currEndRow < origEndRow){ //2
                    PrepareSplitBuffer(endPosition, 1);
                    mEndRows[mCount] = currEndRow;
                    mColumns[mCount] = BuildColumn(currEndColumn + 1, origEndColumn);
                    SetItem(mCount + 1, currEndRow + 1, origStartColumn, origEndRow, origEndColumn);
                    return endPosition + 1;
                }
                //1
                mColumns[mCount] = BuildColumn(currEndColumn + 1, origEndColumn);
                return endPosition;
            }else{
                // The stored area starts no later than the pending one and spans all pending
                // columns, so only the pending rows below it survive.
                if (currEndRow < origEndRow){ //完全覆盖
                    //1
                    mStartRows[mCount] = currEndRow + 1;
                    return endPosition;
                }
                //2
                if (mCount + 1 < endPosition){
                    int temp = mCount + 1;
                    Array.Copy(mStartRows, temp, mStartRows, mCount, endPosition - temp);
                    Array.Copy(mEndRows, temp, mEndRows, mCount, endPosition - temp);
                    Array.Copy(mColumns, temp, mColumns, mCount, endPosition - temp);
                }
                return endPosition - 1;
            }
            return endPosition;
        }
        /// <summary>
        /// Joins the trimmed stored area at byIndex with its neighbours. Each join removes an item,
        /// so the buffer end moves by the same amount.
        /// </summary>
        private int MergeInSplit(int byIndex, int endPosition)
        {
            int mcount = mCount;
            MergeOn(byIndex, endPosition);
            return endPosition + (mCount - mcount);
        }

        /// <summary>
        /// Opens addedCount free slots right after the pending area at mCount by moving slots
        /// mCount+1 through endPosition-1 upward. All three arrays are reallocated when they are
        /// too short. For example, mCount 5, endPosition 8 and addedCount 1 move slots 6 and 7 to 7
        /// and 8, freeing slot 6.
        /// </summary>
        private void PrepareSplitBuffer(int endPosition, int addedCount)
        {
            int origCount = mCount + 1;
            if (endPosition + addedCount > mStartRows.Length){
                // The new length is twice the live count or the required size, whichever is
                // larger. The gap is left open during the copy.
                int[] newStartRow = new int[Math.Max(mCount << 1, endPosition + addedCount)];
                Array.Copy(mStartRows, 0, newStartRow, 0, origCount);
                Array.Copy(mStartRows, origCount, newStartRow, origCount + addedCount, endPosition - origCount);
                mStartRows = newStartRow;
                newStartRow = new int[newStartRow.Length];
                Array.Copy(mEndRows, 0, newStartRow, 0, origCount);
                Array.Copy(mEndRows, origCount, newStartRow, origCount + addedCount, endPosition - origCount);
                mEndRows = newStartRow;
                newStartRow = new int[newStartRow.Length];
                Array.Copy(mColumns, 0, newStartRow, 0, origCount);
                Array.Copy(mColumns, origCount, newStartRow, origCount + addedCount, endPosition - origCount);
                mColumns = newStartRow;
            }else if (endPosition > origCount) {
                Array.Copy(mStartRows, origCount, mStartRows, origCount + addedCount, endPosition - origCount);
                Array.Copy(mEndRows, origCount, mEndRows, origCount + addedCount, endPosition - origCount);
                Array.Copy(mColumns, origCount, mColumns, origCount + addedCount, endPosition - origCount);
            }
        }

        /// <summary>
        /// Keeps calling MergeOne on the area at pos, following the merged area's new index, until
        /// no further join is found. Returns -pos-1 if the first try fails; otherwise returns the
        /// final index of the merged area.
        /// </summary>
        private int MergeOn(int pos, int endPosition)
        {
            int mcount = mCount;
            int p = MergeOne(pos, endPosition);
            if (p < 0)
                return -pos - 1;
            while (true){
                pos = p;
                // Each join removed an item, so the buffer end moves with the count.
                endPosition += (mCount - mcount);
                mcount = mCount;
                p = MergeOne(pos, endPosition);
                if (p < 0)
                    return pos;
            }
        }

        /// <summary>
        /// Tries one join for the area at pos and returns the surviving area's index, or -1. It
        /// looks back first: a same-row area ending one column to the left, then an earlier area
        /// with the same columns ending on the row just above. It then looks forward: a same-row
        /// area starting one column to the right, then a later area with the same columns. The
        /// absorbed area is removed and the buffer shrinks.
        /// </summary>
        private int MergeOne(int pos, int endPosition)
        {
            int startRow = mStartRows[pos];
            int endRow = mEndRows[pos];
            int col = mColumns[pos];
            int endColumn = GetEndColumn(col);
            int startColumn = GetStartColumn(col);

            if (pos > 0)
            {
                int position = pos - 1;
                int ci_startRow = mStartRows[position];
                int ci_endRow = mEndRows[position];
                int c = mColumns[position];
                int ciEndColumn = GetEndColumn(c);
                int ciStartColumn = GetStartColumn(c);
                if (ci_startRow == startRow)
                {
                    if (ci_endRow == endRow && ciEndColumn == startColumn - 1)
                    {
                        mColumns[position] = BuildColumn(ciStartColumn, endColumn);
                        endPosition--;
                        RemoveWithBuffer(pos, endPosition);
                        return position;
                    }
                    // The previous area shares the start row but cannot join sideways, so the
                    // vertical search skips it.
                    position--;
                }

                if (position > -1 && startRow > 0)
                {
                    int y = startRow - 1;
                    for (; position > -1; position--)
                    {
                        ci_startRow = mStartRows[position];
                        ci_endRow = mEndRows[position];
                        c = mColumns[position];
                        ciEndColumn = GetEndColumn(c);
                        ciStartColumn = GetStartColumn(c);
                        if (ci_endRow == y && ciStartColumn == startColumn && ciEndColumn == endColumn)
                        {
                            mEndRows[position] = endRow;
                            endPosition--;
                            RemoveWithBuffer(pos, endPosition);
                            return position;
                        }
                    }
                }
            }
            //向后合并，同行的优先
            if (pos + 1 < mCount)
            {
                int position = pos + 1;
                int ni_startRow = mStartRows[position];
                int ni_endRow = mEndRows[position];
                int c = mColumns[position];
                int niEndColumn = GetEndColumn(c);
                int niStartColumn = GetStartColumn(c);
                if (ni_startRow == startRow)
                {
                    if (ni_endRow == endRow && niStartColumn == endColumn + 1)
                    {
                        mColumns[pos] = BuildColumn(startColumn, niEndColumn);
                        endPosition--;
                        RemoveWithBuffer(position, endPosition);
                        return pos;
                    }
                    position++;
                }
                if (position < mCount && startRow < 1048575)
                {
                    int y = endRow + 1;
                    for (; position < mCount; position++)
                    {
                        ni_startRow = mStartRows[position];
                        ni_endRow = mEndRows[position];
                        c = mColumns[position];
                        niEndColumn = GetEndColumn(c);
                        niStartColumn = GetStartColumn(c);

                        // The scan relies on areas being ordered by start row. Once an area starts
                        // past the row below this one, no later area is tried.
                        if (ni_startRow > y)
                            return -1;

                        if (niStartColumn == startColumn && niEndColumn == endColumn)
                        {
                            // The first later area with the same column span is taken, and its
                            // rows are appended below this area.
                            mEndRows[pos] = ni_endRow;
                            endPosition--;
                            RemoveWithBuffer(position, endPosition);
                            return pos;
                        }
                    }
                }
            }
            return -1;
        }

        protected override bool Divisible
        {
            get{ return true; }
        }
    }

    /// <summary>
    /// Base collection for merged cells, in which stored areas may not overlap.
    /// </summary>
    internal class AreaCollectionMergedCells : SortedAreaCollection
    {
        internal AreaCollectionMergedCells(int capacity) : base(capacity){}
        internal AreaCollectionMergedCells(AreaCollectionMergedCells src, bool shareBuffer)
            : base(src, shareBuffer){}

        /// <summary>
        /// Exact lookup. The search is by top-left corner, and a hit whose bottom-right corner
        /// differs is returned as -index-1. For example, if area 2 matches the corner but ends
        /// elsewhere, the result is -3.
        /// </summary>
        public override int IndexOf(int startRow, int startColumn, int endRow, int endColumn)
        {
            if (mCount < 1)
                return -1;
            int index = BinarySearch(startRow, startColumn);
            if (index < 0)
                return index;
            if (mEndRows[index] == endRow && GetEndColumn(mColumns[index]) == endColumn)
                return index;
            return -index - 1;
        }

        public override int RemoveItem(CellArea ca)
        {
            if (mCount < 1)
                return -1;

            int index = IndexOf(ca.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn);
            if (index < 0)
                return index;
            RemoveAt(index);
            return index;
        }

        /// <summary>
        /// Inserts an area that overlaps no stored area and returns its index. Otherwise it returns
        /// -index-1 for the first area it overlaps and leaves the list unchanged. The insert slot
        /// follows the last area that ends above the new one, shares its start row further left, or
        /// starts on an earlier row. For example, with rows 0-1 columns 0-2 stored, rows 1-3
        /// columns 3-4 go in at index 1.
        /// </summary>
        protected override int InnerAdd(int startRow, int endRow, int cv)
        {
            if (mCount < 1)
            {
                InnerAppend(startRow, endRow, cv);
                mCount = 1;
                return 0;
            }

            int startColumn = GetStartColumn(cv);
            int endColumn = GetEndColumn(cv);
            int insertPosition = -1;
            for (int pos = 0; pos < mCount; pos++)
            {
                int ci_endRow = mEndRows[pos];
                if (ci_endRow < startRow)
                {
                    insertPosition = pos;
                    continue;
                }
                int ci_startRow = mStartRows[pos];
                // The scan stops at the first area starting below the new one, which relies on
                // areas being ordered by start row.
                if (ci_startRow > endRow)
                {
                    insertPosition++;
                    InnerInsert(insertPosition, startRow, endRow, cv);
                    return insertPosition;
                }

                int c = mColumns[pos];
                int ci_EndColumn = GetEndColumn(c);
                int ci_StartColumn = GetStartColumn(c);
                // With the same start row, the areas clash when their column spans overlap. An
                // area entirely to the left moves the insert slot after it.
                if (ci_startRow == startRow)
                {
                    if (ci_StartColumn == startColumn)
                        return -pos - 1;
                    if (ci_StartColumn < startColumn){
                        if (ci_EndColumn >= startColumn)
                            return -pos - 1;
                        insertPosition = pos;
                    }else{
                        if (ci_StartColumn <= endColumn)
                            return -pos - 1;
                    }
                    continue;
                }

                // The row spans overlap here, so the areas clash exactly when their column spans
                // also overlap.
                if (ci_StartColumn <= endColumn && ci_EndColumn >= startColumn)
                    return -pos - 1;
                if (ci_startRow < startRow)
                    insertPosition = pos;
            }
            insertPosition++;
            InnerInsert(insertPosition, startRow, endRow, cv);
            return insertPosition;
        }

        public override bool AllowOverlap
        {
            get{ return false; }
        }

        protected override bool Divisible
        {
            get { return false; }
        }
    }
}
