/*
 * Stores a growable list of rectangular cell ranges in three parallel int arrays: start rows, end
 * rows, and both columns packed into one int. It edits those ranges in bulk. Lookups scan the live
 * entries. The removal, split, insert and delete operations cut each affected range into at most
 * four leftover rectangles and reuse the range's own slot for one of them. When Sorted or
 * NeedUpdateOnChangedArea is true, new pieces and edited entries are parked in the slots just past
 * the live count, and ProcessBuffer re-adds them through the virtual InnerAdd once the scan ends.
 * Otherwise pieces are appended and entries are changed in place.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;

using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Internal;
using Aspose.Cells.Foundation.Collections;


namespace Aspose.Cells.CellsSs
{

	/// <summary>
	/// Entry i, for i below mCount, is the inclusive rectangle mStartRows[i]..mEndRows[i] by the
	/// packed column pair in mColumns[i]. The slots from mCount up to an operation's local count
	/// form a pending region. Any method that fills it must end with ProcessBuffer. Any
	/// reallocation in between must copy that region along. PrepareBuffer does this, while
	/// ExpandCapacity and EnsureCapacity copy only the first mCount entries. The four virtual
	/// properties only return constants here, so an override changes which branch every editing
	/// method takes.
	/// </summary>
	internal class CellAreaCollection : IEnumerable
    {
        /// <summary>
        /// A column pair is packed as the start column shifted left by BITS_COLUMN bits, OR'd with
        /// the end column. MASK_COLUMN recovers the low 16 bits. An end column must fit in 0..65535
        /// or it spills into the start half. A start column must stay below 32768, because the
        /// signed right shift in GetStartColumn would otherwise come back negative. Example: start
        /// 3 and end 7 pack to 3 * 65536 + 7 = 196615.
        /// </summary>
        protected const int BITS_COLUMN = 16, MASK_COLUMN = 0xFFFF;

        /// <summary>
        /// The three arrays always have the same length, and that length is at least one: the
        /// constructors, Clear and every reallocation keep it so. The copy constructor with
        /// shareBuffer set lets two collections point at the same three arrays until one of them
        /// reallocates.
        /// </summary>
        protected int[] mStartRows, mEndRows, mColumns;

        /// <summary>
        /// Number of live entries. Slots at and beyond it hold stale values, or, during an editing
        /// operation, pending entries waiting for ProcessBuffer.
        /// </summary>
        protected int mCount;

        /// <summary>
        /// A capacity below 1 is raised to 1. This gives InnerAdd's unchecked write to slot 0 on an
        /// empty collection somewhere to land. It also keeps ExpandCapacity's doubling from ever
        /// starting at zero length.
        /// </summary>
        internal CellAreaCollection(int capacity)
        {
            if (capacity < 1) capacity = 1;
            mStartRows = new int[capacity];
            mEndRows = new int[capacity];
            mColumns = new int[capacity];
            mCount = 0;
        }

        /// <summary>
        /// Copies src's count. With shareBuffer true, both objects use the same three arrays, so
        /// writes through either are seen by the other while their counts stay separate. A later
        /// reallocation in either one ends the sharing. With shareBuffer false, only the first
        /// mCount entries are copied.
        /// </summary>
        internal CellAreaCollection(CellAreaCollection src, bool shareBuffer)
        {
            mCount = src.mCount;
            if (shareBuffer)
            {
                mStartRows = src.mStartRows;
                mEndRows = src.mEndRows;
                mColumns = src.mColumns;
            }
            else
            {
                // The copy's arrays are exactly mCount long, but at least one, so its first
                // append triggers a doubling.
                mStartRows = new int[Math.Max(mCount, 1)];
                mEndRows = new int[Math.Max(mCount, 1)];
                mColumns = new int[Math.Max(mCount, 1)];
                Array.Copy(src.mStartRows, 0, mStartRows, 0, mCount);
                Array.Copy(src.mEndRows, 0, mEndRows, 0, mCount);
                Array.Copy(src.mColumns, 0, mColumns, 0, mCount);
            }
        }

        /// <summary>
        /// Returns the index of an entry containing the cell, or -1 when none does or the
        /// collection is empty. The scan runs from the highest index down, so when entries overlap
        /// the one added last wins.
        /// </summary>
        public virtual int Contains(int row, int col)
        {
            if (mCount < 1) return -1;
            for (int i = mCount - 1; i > -1; i--)
            {
                if (mStartRows[i] <= row && mEndRows[i] >= row)
                {
                    int cv = mColumns[i];
                    if (GetStartColumn(cv) <= col && GetEndColumn(cv) >= col) return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Looks up an exact match of the area's four edges and follows the result convention of
        /// the four-argument overload.
        /// </summary>
        public int IndexOf(CellArea ca)
        {
            if (mCount < 1) return -1;
            return IndexOf(ca.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn);
        }

        /// <summary>
        /// Finds an entry whose four edges all equal the arguments, searching from the highest
        /// index so the last of several duplicates is returned. The column pair is unpacked and
        /// compared half by half rather than packed.
        /// </summary>
        public virtual int IndexOf(int startRow, int startColumn, int endRow, int endColumn)
        {
            if (mCount < 1) return -1;
            for (int i = mCount - 1; i > -1; i--)
            {
                if (mStartRows[i] == startRow && mEndRows[i] == endRow)
                {
                    int cv = mColumns[i];
                    if (GetStartColumn(cv) == startColumn && GetEndColumn(cv) == endColumn) return i;
                }
            }
            // A miss returns -mCount - 1, which is negative and so distinct from any index. With 3
            // entries and no match the result is -4. On an empty collection the guard above
            // returns -1, the same value this formula gives for a count of 0.
            return -mCount - 1;
        }

        /// <summary>
        /// Matches only the top-left corner (start row and start column) and ignores where the
        /// entry ends. It returns the highest matching index, or -mCount - 1 on a miss, like
        /// IndexOf.
        /// </summary>
        public virtual int IndexOfStart(int row, int col)
        {
            if (mCount < 1) return -1;
            for (int i = mCount - 1; i > -1; i--)
            {
                if (mStartRows[i] == row && GetStartColumn(mColumns[i]) == col) return i;
            }
            return -mCount - 1;
        }

        /// <summary>
        /// When false, the editing loops treat entries as non-overlapping. Once an entry has
        /// covered an edge strip of the target rectangle, they shrink the rectangle past that
        /// strip, or stop when nothing is left. The base value true makes every entry be examined.
        /// </summary>
        public virtual bool AllowOverlap { get { return true; } }

        /// <summary>
        /// When true, the scans stop at the first entry whose start row lies below the target, so
        /// entries must then be ordered by ascending start row. New pieces are parked and re-added
        /// instead of appended. An entry whose start row or start column grows is also taken out
        /// and re-added, while entries whose far edges shrink keep their slots.
        /// </summary>
        public virtual bool Sorted { get { return false; } }

        /// <summary>
        /// When true, every entry an edit changes is taken out with RemoveAt and written to the
        /// freed slot at mCount, the head of the pending region. ProcessBuffer then re-adds all
        /// such entries through InnerAdd, whether or not their start changed.
        /// </summary>
        protected virtual bool NeedUpdateOnChangedArea { get { return false; } }

        /// <summary>
        /// When false, the splitting methods skip any entry that would have to be cut into pieces
        /// and leave it whole. Entries lying wholly inside a removed rectangle are still removed,
        /// and entries wholly inside a column or row range are still shifted.
        /// </summary>
        protected virtual bool Divisible { get { return true; } }

        /// <summary>
        /// Removes every entry exactly equal to ca. The scan runs downward so RemoveAt only shifts
        /// entries already visited. Returns the lowest index removed, which is the last one found,
        /// or -1 if nothing matched.
        /// </summary>
        public virtual int RemoveItem(CellArea ca)
        {
            if (mCount < 1) return -1;
            int rt = -1;
            for (int i = mCount - 1; i > -1; i--)
            {
                if (mStartRows[i] == ca.StartRow && mEndRows[i] == ca.EndRow)
                {
                    int cv = mColumns[i];
                    if (GetStartColumn(cv) == ca.StartColumn && GetEndColumn(cv) == ca.EndColumn)
                    {
                        RemoveAt(i);
                        rt = i;
                    }
                }
            }
            return rt;
        }

        /// <summary>
        /// Returns the bounding rectangle of all entries. Entry 0 seeds the four edges, and the
        /// loop widens them with entries mCount-1 down to 1. An empty collection yields
        /// CellArea.Empty. Example: entries rows 2..4 cols 1..3 and rows 0..1 cols 5..6 give rows
        /// 0..4 cols 1..6.
        /// </summary>
        internal virtual CellArea GetEdge()
        {
            if (mCount < 1) return CellArea.Empty;
            int cv = mColumns[0];
            if (mCount == 1) return CellArea.CreateCellArea(mStartRows[0], GetStartColumn(cv), mEndRows[0], GetEndColumn(cv));
            int sr = mStartRows[0], er = mEndRows[0], sc = GetStartColumn(cv), ec = GetEndColumn(cv);
            for (int i = mCount - 1; i > 0; i--)
            {
                int t = mStartRows[i];
                if (t < sr) sr = t;
                t = mEndRows[i];
                if (t > er) er = t;
                cv = mColumns[i];
                t = GetStartColumn(cv);
                if (t < sc) sc = t;
                t = GetEndColumn(cv);
                if (t > ec) ec = t;
            }
            return CellArea.CreateCellArea(sr, sc, er, ec);
        }

        /// <summary>
        /// The base implementation changes nothing and reports false.
        /// </summary>
        internal virtual bool Refactor()
        {
            return false;
        }

        /// <summary>
        /// Places an entry whose columns are already packed and returns its index. ProcessBuffer
        /// and every Add overload go through here, so an override can decide where entries land.
        /// The base version always writes at the end.
        /// </summary>
        protected virtual int InnerAdd(int startRow, int endRow, int cv)
        {
            // The arrays are never shorter than one slot, so an empty collection can take its
            // first entry at slot 0 without a capacity check.
            if (mCount < 1)
            {
                mStartRows[0] = startRow;
                mEndRows[0] = endRow;
                mColumns[0] = cv;
                mCount = 1;
                return 0;
            }
            // The arrays grow only when every slot is live. A pending region therefore never
            // exists here, because it only exists while mCount is below the length.
            if (mCount == mStartRows.Length) ExpandCapacity();
            mStartRows[mCount] = startRow;
            mEndRows[mCount] = endRow;
            mColumns[mCount] = cv;
            return mCount++;
        }

        /// <summary>
        /// Doubles the capacity from mCount and copies just the first mCount entries. It is called
        /// only when mCount equals the array length, so nothing past the live entries can be lost.
        /// </summary>
        protected void ExpandCapacity()
        {
            int newCapacity = mCount << 1;
            int[] buf = new int[newCapacity];
            Array.Copy(mStartRows, 0, buf, 0, mCount);
            mStartRows = buf;
            buf = new int[newCapacity];
            Array.Copy(mEndRows, 0, buf, 0, mCount);
            mEndRows = buf;
            buf = new int[newCapacity];
            Array.Copy(mColumns, 0, buf, 0, mCount);
            mColumns = buf;
        }

        /// <summary>
        /// Copies one entry from src into a slot here without changing mCount or checking bounds.
        /// destPos must already lie inside the arrays.
        /// </summary>
        internal void CopyItem(CellAreaCollection src, int srcPos, int destPos)
        {
            mStartRows[destPos] = src.mStartRows[srcPos];
            mEndRows[destPos] = src.mEndRows[srcPos];
            mColumns[destPos] = src.mColumns[srcPos];
        }

        /// <summary>
        /// Compares the packed column pair as a single int, so both column edges must match as well
        /// as both rows.
        /// </summary>
        internal bool EqualsItem(int pos, CellArea ca)
        {
            return ca.StartRow == mStartRows[pos] && ca.EndRow == mEndRows[pos] && BuildColumn(ca.StartColumn, ca.EndColumn) == mColumns[pos];
        }

        /// <summary>
        /// Inclusive overlap test of entry pos against ca. They intersect unless ca lies wholly
        /// above, below, left or right of the entry, so a single shared cell counts.
        /// </summary>
        internal bool Intersect(int pos, CellArea ca)
        {
            if (ca.EndRow < mStartRows[pos] || ca.StartRow > mEndRows[pos]) return false;
            int cv = mColumns[pos];
            return ca.EndColumn >= GetStartColumn(cv) && ca.StartColumn <= GetEndColumn(cv);
        }

        /// <summary>
        /// Goes through the virtual InnerAdd, unlike Append, which always writes at the end.
        /// </summary>
        public int Add(CellArea ca)
        {
            return InnerAdd(ca.StartRow, ca.EndRow, BuildColumn(ca.StartColumn, ca.EndColumn));
        }

        /// <summary>
        /// Same as the CellArea overload: the columns are packed and handed to InnerAdd.
        /// </summary>
        public int Add(int startRow, int startColumn, int endRow, int endColumn)
        {
            return InnerAdd(startRow, endRow, BuildColumn(startColumn, endColumn));
        }

        /// <summary>
        /// Reserves room for all of source's entries first, so the loop never reallocates part way
        /// through. It then feeds their raw packed columns through InnerAdd without unpacking them.
        /// </summary>
        public void Add(CellAreaCollection source)
        {
            EnsureCapacity(mCount + source.mCount);
            for (int i = 0; i < source.mCount; i++) InnerAdd(source.mStartRows[i], source.mEndRows[i], source.mColumns[i]);
        }

        /// <summary>
        /// Copies source entries from index from up to, but not including, to. EnsureCapacity is
        /// given the exact final count.
        /// </summary>
        public void Add(CellAreaCollection source, int from, int to)
        {
            EnsureCapacity(mCount + to - from);
            for (; from < to; from++) InnerAdd(source.mStartRows[from], source.mEndRows[from], source.mColumns[from]);
        }

        /// <summary>
        /// Adds the whole list in order.
        /// </summary>
        internal void Add(List<CellArea> areas)
        {
            Add(areas, 0, areas.Count);
        }

        /// <summary>
        /// Each list item passes through Add(CellArea) and so through InnerAdd. The index to is
        /// exclusive.
        /// </summary>
        internal void Add(List<CellArea> areas, int from, int to)
        {
            EnsureCapacity(mCount + to - from);
            for (; from < to; from++) Add(areas[from]);
        }

        /// <summary>
        /// Collects the overlaps between ca and the entries and returns the index of a matching
        /// entry, or -1. A single-cell ca uses Contains, returns the highest matching index, and
        /// adds ca itself as the overlap. A larger ca returns the lowest matching index and appends
        /// every clipped overlap to the buffer. With a null buffer, the first match is returned at
        /// once.
        /// </summary>
        public int GatherIntersection(CellArea ca, CellAreaCollection intersectionsBuffer)
        {
            if (mCount < 1) return -1;
            if (ca.IsSingle)
            {
                int rt = Contains(ca.StartRow, ca.StartColumn);
                if (rt > -1 && intersectionsBuffer != null) intersectionsBuffer.Append(ca);
                return rt;
            }
            else
            {
                int rt = -1;
                for (int i = 0; i < mCount; i++)
                {
                    int sr = mStartRows[i];
                    if (sr > ca.EndRow)
                    {
                        // With Sorted entries, every later entry starts even lower, so nothing
                        // after this one can overlap.
                        if (Sorted) break;
                        continue;
                    }
                    int er = mEndRows[i];
                    if (er < ca.StartRow) continue;
                    int cv = mColumns[i];
                    int ec = GetEndColumn(cv);
                    if (ec < ca.StartColumn) continue;
                    // From here cv holds the entry's start column rather than the packed pair.
                    cv = GetStartColumn(cv);
                    if (cv > ca.EndColumn) continue;
                    if (rt < 0)
                    {
                        // With no buffer, the caller only wants to know whether anything overlaps,
                        // so the first hit ends the scan.
                        if (intersectionsBuffer == null) return i;
                        rt = i;
                    }
                    // Each overlap takes the larger start and the smaller end on both axes.
                    // Example: an entry rows 2..5 cols 1..3 against ca rows 4..8 cols 0..2 yields
                    // rows 4..5 cols 1..2.
                    intersectionsBuffer.Append(Math.Max(sr, ca.StartRow), Math.Max(cv, ca.StartColumn),
                        Math.Min(er, ca.EndRow), Math.Min(ec, ca.EndColumn));
                }
                return rt;
            }
        }

        /// <summary>
        /// Removes the rectangle from every entry it touches and returns the index the first
        /// touched entry had when found, or -1. What is left of a partly covered entry forms up to
        /// four pieces, in this order: the band above the rectangle across the entry's full width;
        /// the parts left and right of it within the shared rows; and the band below across the
        /// full width. The entry's own slot keeps the first of these that exists. Removed overlaps
        /// are appended to intersectionsBuffer when one is given.
        /// </summary>
        public int RemoveIntersection(int startRow, int startColumn, int endRow, int endColumn, CellAreaCollection intersectionsBuffer)
        {
            if (mCount < 1) return -1;
            // A one-cell rectangle uses the dedicated point routine, and the cell itself is
            // reported as the overlap.
            if (startRow == endRow && startColumn == endColumn)
            {
                int rt = RemovePointIntersection(startRow, startColumn);
                if (rt > -1 && intersectionsBuffer != null) intersectionsBuffer.Append(startRow, startColumn);
                return rt;
            }
            bool getIntersections = intersectionsBuffer != null;
            int firstMatched = -1;

            // count marks the end of the pending region that begins at mCount. It grows as pieces
            // are parked with PrepareBuffer and SetItem(count++), and ProcessBuffer(count) re-adds
            // everything parked once the loop ends.
            int count = mCount;
            // The bound is re-read on each pass: RemoveAt and RemoveWithBuffer shrink it, and
            // Append grows it in the unsorted path. Appended pieces lie outside the rectangle, and
            // the rectangle only ever shrinks below, so the overlap tests skip them when they are
            // reached.
            for (int indexCounter = 0; indexCounter < mCount; indexCounter++)
            {
                int sr = mStartRows[indexCounter];
                if (sr > endRow)
                {
                    // With Sorted entries, nothing after this one starts high enough to touch the
                    // rectangle.
                    if (Sorted) break;
                    continue;
                }
                int er = mEndRows[indexCounter];
                if (er < startRow) continue;
                int cv = mColumns[indexCounter];
                int ec = GetEndColumn(cv);
                if (ec < startColumn) continue;
                cv = GetStartColumn(cv);
                if (cv > endColumn) continue;
                // Recorded before the Divisible checks, so an entry skipped because it may not be
                // cut still counts as matched.
                if (firstMatched < 0) firstMatched = indexCounter;
                // The entry starts above the rectangle, so its slot will keep the top band rows
                // sr..startRow-1 across the full width.
                if (sr < startRow)
                {
                    // An entry that may not be cut keeps its shape and stays in place.
                    if (!Divisible) continue;
                    // The entry also starts left of the rectangle, so a left piece
                    // cv..startColumn-1 exists.
                    if (cv < startColumn)
                    {
                        if (er > endRow)
                        {
                            if (ec > endColumn)
                            {
                                // The rectangle lies strictly inside the entry, so all four pieces
                                // exist. Example: entry rows 0..9 cols 0..9 and rectangle rows
                                // 3..5 cols 2..4. The slot becomes rows 0..2 cols 0..9, and the
                                // pieces are rows 3..5 cols 0..1, rows 3..5 cols 5..9, and rows
                                // 6..9 cols 0..9.
                                if (getIntersections) intersectionsBuffer.Append(startRow, startColumn, endRow, endColumn);
                                if (NeedUpdateOnChangedArea)
                                {
                                    // The pieces are parked first. PrepareBuffer grows the arrays
                                    // while keeping every slot up to count, so earlier parked
                                    // entries survive. Only then is the entry itself moved.
                                    PrepareBuffer(count, 3);
                                    SetItem(count++, startRow, cv, endRow, startColumn - 1);
                                    SetItem(count++, startRow, endColumn + 1, endRow, ec);
                                    SetItem(count++, endRow + 1, cv, er, ec);
                                    // When this is the last live entry, lowering mCount already
                                    // places it at the head of the pending region, so its end row
                                    // is trimmed in place. No live entry is left to scan, hence
                                    // the break.
                                    if (indexCounter + 1 == mCount)
                                    {
                                        mCount--;
                                        mEndRows[indexCounter] = startRow - 1;
                                        break;
                                    }
                                    // Otherwise the entry is taken out and later entries shift
                                    // down into its slot. The trimmed top band is written to the
                                    // freed slot at mCount, just ahead of the parked pieces. The
                                    // index steps back so the entry that moved into this slot is
                                    // examined next.
                                    RemoveAt(indexCounter);
                                    SetItem(mCount, sr, cv, startRow - 1, ec);
                                    indexCounter--;
                                }
                                else
                                {
                                    // Only the end row changes here, so a sorted entry keeps its
                                    // slot. The new pieces are still parked rather than appended,
                                    // so that InnerAdd places them.
                                    if (Sorted)
                                    {
                                        PrepareBuffer(count, 3);
                                        SetItem(count++, startRow, cv, endRow, startColumn - 1);
                                        SetItem(count++, startRow, endColumn + 1, endRow, ec);
                                        SetItem(count++, endRow + 1, cv, er, ec);
                                    }
                                    else
                                    {
                                        // Neither switch is set, so the pieces simply go after the
                                        // live entries.
                                        Append(startRow, cv, endRow, startColumn - 1);
                                        Append(startRow, endColumn + 1, endRow, ec);
                                        Append(endRow + 1, cv, er, ec);
                                    }
                                    mEndRows[indexCounter] = startRow - 1;
                                }
                                // Without overlap, no other entry can share any part of a
                                // rectangle this entry covered completely.
                                if (!AllowOverlap) break;
                                continue;
                            }
                            // The entry ends at or left of endColumn, so there is no right piece
                            // and the removed overlap stops at ec.
                            if (getIntersections) intersectionsBuffer.Append(startRow, startColumn, endRow, ec);
                            if (NeedUpdateOnChangedArea)
                            {
                                PrepareBuffer(count, 2);
                                SetItem(count++, startRow, cv, endRow, startColumn - 1);
                                SetItem(count++, endRow + 1, cv, er, ec);
                                if (indexCounter + 1 == mCount)
                                {
                                    mCount--;
                                    mEndRows[indexCounter] = startRow - 1;
                                    break;
                                }
                                RemoveAt(indexCounter);
                                SetItem(mCount, sr, cv, startRow - 1, ec);
                                indexCounter--;
                            }
                            else
                            {
                                if (Sorted)
                                {
                                    PrepareBuffer(count, 2);
                                    SetItem(count++, startRow, cv, endRow, startColumn - 1);
                                    SetItem(count++, endRow + 1, cv, er, ec);
                                }
                                else
                                {
                                    Append(startRow, cv, endRow, startColumn - 1);
                                    Append(endRow + 1, cv, er, ec);
                                }
                                mEndRows[indexCounter] = startRow - 1;
                            }
                            // The entry covered the rectangle from startColumn through ec, so
                            // without overlap the rest of the target begins at ec+1. If ec is the
                            // rectangle's last column, nothing is left.
                            if (!AllowOverlap)
                            {
                                if (ec == endColumn) break;
                                startColumn = ec + 1;
                            }
                            continue;
                        }
                        // The entry ends at or above endRow but reaches past endColumn, so there
                        // is no bottom piece. The left and right pieces run over rows
                        // startRow..er.
                        if (ec > endColumn)
                        {
                            if (getIntersections) intersectionsBuffer.Append(startRow, startColumn, er, endColumn);
                            if (NeedUpdateOnChangedArea)
                            {
                                PrepareBuffer(count, 2);
                                SetItem(count++, startRow, cv, er, startColumn - 1);
                                SetItem(count++, startRow, endColumn + 1, er, ec);
                                if (indexCounter + 1 == mCount)
                                {
                                    mCount--;
                                    mEndRows[indexCounter] = startRow - 1;
                                    break;
                                }
                                RemoveAt(indexCounter);
                                SetItem(mCount, sr, cv, startRow - 1, ec);
                                indexCounter--;
                            }
                            else
                            {
                                mEndRows[indexCounter] = startRow - 1;
                                if (Sorted)
                                {
                                    PrepareBuffer(count, 2);
                                    SetItem(count++, startRow, cv, er, startColumn - 1);
                                    SetItem(count++, startRow, endColumn + 1, er, ec);
                                }
                                else
                                {
                                    Append(startRow, cv, er, startColumn - 1);
                                    Append(startRow, endColumn + 1, er, ec);
                                }
                            }
                            if (!AllowOverlap)
                            {
                                // Without overlap, the rows startRow..er are fully accounted for,
                                // so the target moves down past them.
                                if (er == endRow) break;
                                startRow = er + 1;
                            }
                            continue;
                        }
                        // The entry's lower-right corner lies inside the rectangle, so only the
                        // top band and the left piece remain.
                        if (getIntersections) intersectionsBuffer.Append(startRow, startColumn, er, ec);
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, startRow, cv, er, startColumn - 1);
                            if (indexCounter + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[indexCounter] = startRow - 1;
                                break;
                            }
                            RemoveAt(indexCounter);
                            SetItem(mCount, sr, cv, startRow - 1, ec);
                            indexCounter--;
                        }
                        else
                        {
                            mEndRows[indexCounter] = startRow - 1;
                            if (Sorted)
                            {
                                PrepareBuffer(count, 1);
                                SetItem(count++, startRow, cv, er, startColumn - 1);
                            }
                            else Append(startRow, cv, er, startColumn - 1);
                        }
                        // Without overlap, the target shrinks past whichever edge strip this entry
                        // covered completely.
                        if (!AllowOverlap)
                        {
                            if (er == endRow)
                            {
                                if (ec == endColumn) break;
                                startColumn = ec + 1;
                            }
                            else if (ec == endColumn) startRow = er + 1;
                        }
                        continue;

                    }
                    // Still starting above the rectangle, but cv is at or right of startColumn, so
                    // there is no left piece.
                    if (er > endRow)
                    {
                        if (ec > endColumn)
                        {
                            // The removed overlap runs over the entry's own columns from cv up to
                            // endColumn.
                            if (getIntersections) intersectionsBuffer.Append(startRow, cv, endRow, endColumn);
                            if (NeedUpdateOnChangedArea)
                            {
                                PrepareBuffer(count, 2);
                                SetItem(count++, startRow, endColumn + 1, endRow, ec);
                                SetItem(count++, endRow + 1, cv, er, ec);
                                if (indexCounter + 1 == mCount)
                                {
                                    mCount--;
                                    mEndRows[indexCounter] = startRow - 1;
                                    break;
                                }
                                RemoveAt(indexCounter);
                                SetItem(mCount, sr, cv, startRow - 1, ec);
                                indexCounter--;
                            }
                            else
                            {
                                mEndRows[indexCounter] = startRow - 1;
                                if (Sorted)
                                {
                                    PrepareBuffer(count, 2);
                                    SetItem(count++, startRow, endColumn + 1, endRow, ec);
                                    SetItem(count++, endRow + 1, cv, er, ec);
                                }
                                else
                                {
                                    Append(startRow, endColumn + 1, endRow, ec);
                                    Append(endRow + 1, cv, er, ec);
                                }
                            }
                            // Without overlap, the entry covered the rectangle's columns from cv
                            // rightward, so the target narrows to the columns left of cv.
                            if (!AllowOverlap)
                            {
                                if (cv == startColumn) break;
                                endColumn = cv - 1;
                            }
                            continue;
                        }
                        // The entry runs below the rectangle but not past its right edge, so only
                        // the top and bottom bands remain.
                        if (getIntersections) intersectionsBuffer.Append(startRow, cv, endRow, ec);
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, endRow + 1, cv, er, ec);
                            if (indexCounter + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[indexCounter] = startRow - 1;
                                break;
                            }
                            RemoveAt(indexCounter);
                            SetItem(mCount, sr, cv, startRow - 1, ec);
                            indexCounter--;
                        }
                        else
                        {
                            mEndRows[indexCounter] = startRow - 1;
                            if (Sorted)
                            {
                                PrepareBuffer(count, 1);
                                SetItem(count++, endRow + 1, cv, er, ec);
                            }
                            else Append(endRow + 1, cv, er, ec);
                        }
                        if (!AllowOverlap && cv == startColumn && ec == endColumn)
                        {
                            if (cv == startColumn)
                            {
                                if (ec == endColumn) break;
                                startColumn = ec + 1;
                            }
                            else if (ec == endColumn) endColumn = cv - 1;
                        }
                        continue;
                    }
                    // The entry reaches right of the rectangle but ends inside its rows, so only
                    // the top band and a right piece remain.
                    if (ec > endColumn)
                    {
                        if (getIntersections) intersectionsBuffer.Append(startRow, cv, er, endColumn);
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, startRow, endColumn + 1, er, ec);
                            if (indexCounter + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[indexCounter] = startRow - 1;
                                break;
                            }
                            RemoveAt(indexCounter);
                            SetItem(mCount, sr, cv, startRow - 1, ec);
                            indexCounter--;
                        }
                        else
                        {
                            mEndRows[indexCounter] = startRow - 1;
                            if (Sorted)
                            {
                                PrepareBuffer(count, 1);
                                SetItem(count++, startRow, endColumn + 1, er, ec);
                            }
                            else Append(startRow, endColumn + 1, er, ec);
                        }
                        if (!AllowOverlap && er == endRow) break;
                        continue;
                    }
                    // Only the top band remains; everything else of the entry lies inside the
                    // rectangle.
                    if (getIntersections) intersectionsBuffer.Append(startRow, cv, er, ec);
                    if (NeedUpdateOnChangedArea)
                    {
                        if (indexCounter + 1 == mCount)
                        {
                            mCount--;
                            mEndRows[indexCounter] = startRow - 1;
                            break;
                        }
                        RemoveAt(indexCounter);
                        SetItem(mCount, sr, cv, startRow - 1, ec);
                        indexCounter--;
                    }
                    else mEndRows[indexCounter] = startRow - 1;
                    if (!AllowOverlap)
                    {
                        if (cv == startColumn)
                        {
                            if (er == endRow)
                            {
                                if (ec == endColumn) break;
                                startColumn = ec + 1;
                            }
                            else if (ec == endColumn) startRow = er + 1;
                        }
                        else if (er == endRow && ec == endColumn) endColumn = cv - 1;
                    }
                    continue;
                }

                // From here the entry starts at or below startRow, so there is no top band.
                // Starting left of startColumn, its slot keeps the left piece sr..min(er, endRow)
                // by cv..startColumn-1.
                if (cv < startColumn)
                {
                    if (!Divisible) continue;
                    if (er > endRow)
                    {
                        if (ec > endColumn)
                        {
                            if (getIntersections) intersectionsBuffer.Append(sr, startColumn, endRow, endColumn);
                            if (NeedUpdateOnChangedArea)
                            {
                                PrepareBuffer(count, 2);
                                // The right piece and the bottom band are parked, while the left
                                // piece goes back into the slot.
                                SetItem(count++, sr, endColumn + 1, endRow, ec);
                                SetItem(count++, endRow + 1, cv, er, ec);
                                if (indexCounter + 1 == mCount)
                                {
                                    mCount--;
                                    // This is the last live entry, which already sits at the
                                    // pending head, so it is narrowed to the left piece in place.
                                    mEndRows[indexCounter] = endRow;
                                    mColumns[indexCounter] = BuildColumn(cv, startColumn - 1);
                                    break;
                                }
                                RemoveAt(indexCounter);
                                SetItem(mCount, sr, cv, endRow, startColumn - 1);
                                indexCounter--;
                            }
                            else
                            {
                                mEndRows[indexCounter] = endRow;
                                mColumns[indexCounter] = BuildColumn(cv, startColumn - 1);
                                if (Sorted)
                                {
                                    PrepareBuffer(count, 2);
                                    SetItem(count++, sr, endColumn + 1, endRow, ec);
                                    SetItem(count++, endRow + 1, cv, er, ec);
                                }
                                else
                                {
                                    Append(sr, endColumn + 1, endRow, ec);
                                    Append(endRow + 1, cv, er, ec);
                                }
                            }
                            // Without overlap, the rows from sr down are covered, so the target
                            // keeps only the rows above sr, or ends when sr was its first row.
                            if (!AllowOverlap)
                            {
                                if (sr == startRow) break;
                                endRow = sr - 1;
                            }
                            continue;
                        }
                        // The entry ends at or left of endColumn, so there is no right piece. The
                        // slot keeps the left piece and the bottom band is added.
                        if (getIntersections) intersectionsBuffer.Append(sr, startColumn, endRow, ec);
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, endRow + 1, cv, er, ec);
                            if (indexCounter + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[indexCounter] = endRow;
                                mColumns[indexCounter] = BuildColumn(cv, startColumn - 1);
                                break;
                            }
                            RemoveAt(indexCounter);
                            SetItem(mCount, sr, cv, endRow, startColumn - 1);
                            indexCounter--;
                        }
                        else
                        {
                            mEndRows[indexCounter] = endRow;
                            mColumns[indexCounter] = BuildColumn(cv, startColumn - 1);
                            if (Sorted)
                            {
                                PrepareBuffer(count, 1);
                                SetItem(count++, endRow + 1, cv, er, ec);
                            }
                            else Append(endRow + 1, cv, er, ec);
                        }
                        if (!AllowOverlap)
                        {
                            if (sr == startRow)
                            {
                                if (ec == endColumn) break;
                                startColumn = ec + 1;
                            }
                            else if (ec == endColumn) endRow = sr - 1;
                        }
                        continue;
                    }
                    // The entry ends at or above endRow, so the slot keeps the left piece over its
                    // full row span and the right piece is added.
                    if (ec > endColumn)
                    {
                        if (getIntersections) intersectionsBuffer.Append(sr, startColumn, er, endColumn);
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, sr, endColumn + 1, er, ec);
                            if (indexCounter + 1 == mCount)
                            {
                                mCount--;
                                mColumns[indexCounter] = BuildColumn(cv, startColumn - 1);
                                break;
                            }
                            RemoveAt(indexCounter);
                            SetItem(mCount, sr, cv, er, startColumn - 1);
                            indexCounter--;
                        }
                        else
                        {
                            mColumns[indexCounter] = BuildColumn(cv, startColumn - 1);
                            if (Sorted)
                            {
                                PrepareBuffer(count, 1);
                                SetItem(count++, sr, endColumn + 1, er, ec);
                            }
                            else Append(sr, endColumn + 1, er, ec);
                        }
                        if (!AllowOverlap)
                        {
                            if (sr == startRow)
                            {
                                if (er == endRow) break;
                                startRow = er + 1;
                            }
                            else if (er == endRow) endRow = sr - 1;
                        }
                        continue;
                    }
                    // The entry's right and bottom edges lie inside the rectangle, so only the
                    // left piece remains and just its end column changes.
                    if (getIntersections) intersectionsBuffer.Append(sr, startColumn, er, ec);
                    if (NeedUpdateOnChangedArea)
                    {
                        if (indexCounter + 1 == mCount)
                        {
                            mCount--;
                            mColumns[indexCounter] = BuildColumn(cv, startColumn - 1);
                            break;
                        }
                        RemoveAt(indexCounter);
                        SetItem(mCount, sr, cv, er, startColumn - 1);
                        indexCounter--;
                    }
                    else mColumns[indexCounter] = BuildColumn(cv, startColumn - 1);
                    if (!AllowOverlap)
                    {
                        if (sr == startRow)
                        {
                            if (er == endRow)
                            {
                                if (ec == endColumn) break;
                                startColumn = ec + 1;
                            }
                            else if (ec == endColumn) startRow = er + 1;
                        }
                        else if (er == endRow && ec == endColumn) endRow = sr - 1;
                    }
                    continue;
                }
                // From here the entry starts inside the rectangle at or right of startColumn, so
                // there is neither a top band nor a left piece.
                if (er > endRow)
                {
                    if (!Divisible) continue;
                    // With ec past endColumn, the slot keeps the right piece sr..endRow by
                    // endColumn+1..ec and the bottom band is added.
                    if (ec > endColumn)
                    {
                        if (getIntersections) intersectionsBuffer.Append(sr, cv, endRow, endColumn);
                        // The slot's start column grows to endColumn+1, so Sorted also forces the
                        // entry to be taken out and re-added.
                        if (Sorted || NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, endRow + 1, cv, er, ec);
                            if (indexCounter + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[indexCounter] = endRow;
                                mColumns[indexCounter] = BuildColumn(endColumn + 1, ec);
                                break;
                            }
                            RemoveAt(indexCounter);
                            SetItem(mCount, sr, endColumn + 1, endRow, ec);
                            indexCounter--;
                        }
                        else
                        {
                            mEndRows[indexCounter] = endRow;
                            mColumns[indexCounter] = BuildColumn(endColumn + 1, ec);
                            Append(endRow + 1, cv, er, ec);
                        }
                        // Without overlap, the strip this entry covered is cut from the target,
                        // which then keeps only the columns left of cv or the rows above sr.
                        if (!AllowOverlap && sr == startRow)
                        {
                            if (cv == startColumn) break;
                            endColumn = cv - 1;
                        }
                        else if (!AllowOverlap && cv == startColumn) endRow = sr - 1;
                        continue;
                    }
                    // The entry only reaches below the rectangle, so the slot keeps the bottom
                    // band. Its start row moves to endRow+1, which is why Sorted must also re-add
                    // it.
                    if (getIntersections) intersectionsBuffer.Append(sr, cv, endRow, ec);
                    if (Sorted || NeedUpdateOnChangedArea)
                    {
                        if (indexCounter + 1 == mCount)
                        {
                            mCount--;
                            mStartRows[indexCounter] = endRow + 1;
                            break;
                        }
                        RemoveAt(indexCounter);
                        SetItem(mCount, endRow + 1, cv, er, ec);
                        indexCounter--;
                    }
                    else mStartRows[indexCounter] = endRow + 1;
                    if (!AllowOverlap)
                    {
                        if (sr == startRow)
                        {
                            if (cv == startColumn)
                            {
                                if (ec == endColumn) break;
                            }
                            else if (ec == endColumn) endColumn = cv - 1;
                        }
                        else if (cv == startColumn && ec == endColumn) endRow = sr - 1;
                    }
                    continue;
                }
                // The entry only reaches right of the rectangle, so the slot keeps the right piece
                // and its start column moves to endColumn+1.
                if (ec > endColumn)
                {
                    if (!Divisible) continue;
                    if (getIntersections) intersectionsBuffer.Append(sr, cv, er, endColumn);
                    if (Sorted || NeedUpdateOnChangedArea)
                    {
                        if (indexCounter + 1 == mCount)
                        {
                            mCount--;
                            mColumns[indexCounter] = BuildColumn(endColumn + 1, ec);
                            break;
                        }
                        RemoveAt(indexCounter);
                        SetItem(mCount, sr, endColumn + 1, er, ec);
                        indexCounter--;
                    }
                    else mColumns[indexCounter] = BuildColumn(endColumn + 1, ec);
                    if (!AllowOverlap)
                    {
                        if (sr == startRow)
                        {
                            if (cv == startColumn)
                            {
                                if (er == endRow) break;
                                startRow = er + 1;
                            }
                            else if (er == endRow) endColumn = cv - 1;
                        }
                        else if (cv == startColumn && er == endRow) endRow = sr - 1;
                    }
                    continue;
                }
                // The entry lies wholly inside the rectangle and is removed outright, whatever
                // Divisible says.
                if (getIntersections) intersectionsBuffer.Append(sr, cv, er, ec);
                // RemoveWithBuffer shifts every slot up to the end of the pending region. Math.Max
                // covers the unsorted path, where Append can push mCount past count. The -1
                // accounts for the removed entry. The index steps back so the slot is examined
                // again.
                count = Math.Max(count, mCount) - 1;
                RemoveWithBuffer(indexCounter--, count);
                if (!AllowOverlap)
                {
                    if (sr == startRow)
                    {
                        if (cv == startColumn)
                        {
                            if (er == endRow)
                            {
                                if (ec == endColumn) break;
                                startColumn = ec + 1;
                            }
                            else if (ec == endColumn) startRow = er + 1;
                        }
                        else if (er == endRow && ec == endColumn) endColumn = cv - 1;
                    }
                    else if (cv == startColumn && er == endRow && ec == endColumn) endRow = sr - 1;
                }
            }

            // Nothing touched means nothing was parked, so the pending step is skipped.
            if (firstMatched < 0) return firstMatched;
            // Re-adds the parked entries through InnerAdd. count equals mCount when nothing was
            // parked.
            if (count > mCount) ProcessBuffer(count);
            return firstMatched;
        }

        /// <summary>
        /// Cuts every entry the rectangle touches along the rectangle's edges, using the same case
        /// tree and piece layout as RemoveIntersection. When intersectionsBuffer is null or this
        /// collection, the overlap stays as an entry of its own, so afterwards no entry crosses the
        /// rectangle's edges. When a separate buffer is given, each overlap goes there and is
        /// dropped from the collection. Returns the first touched index, or -1.
        /// </summary>
        public int SplitBy(int startRow, int startColumn, int endRow, int endColumn, CellAreaCollection intersectionsBuffer)
        {
            if (mCount < 1) return -1;
            // A single cell is cut out with RemovePointIntersection and then added back as a
            // one-cell area. It goes to the buffer when one is given, which may be this
            // collection, or else to this collection.
            if (startRow == endRow && startColumn == endColumn)
            {
                int rt = RemovePointIntersection(startRow, startColumn);
                if (rt > -1)
                    if (intersectionsBuffer != null) intersectionsBuffer.Append(startRow, startColumn);
                    else Append(startRow, startColumn);
                return rt;
            }

            // Passing this collection as the buffer counts as keeping the overlaps, since
            // appending to the buffer would add them here anyway.
            bool getIntersections = intersectionsBuffer != null && intersectionsBuffer != this;
            int firstMatched = -1;

            int count = mCount;
            for (int i = 0; i < mCount; i++)
            {
                int sr = mStartRows[i];
                if (sr > endRow)
                {
                    if (Sorted) break;
                    continue;
                }
                int er = mEndRows[i];
                if (er < startRow) continue;
                int cv = mColumns[i];
                int ec = GetEndColumn(cv);
                if (ec < startColumn) continue;
                cv = GetStartColumn(cv);
                if (cv > endColumn) continue;
                // Recorded before the Divisible checks, as in RemoveIntersection.
                if (firstMatched < 0) firstMatched = i;
                if (sr < startRow)
                {
                    if (!Divisible) continue;
                    if (cv < startColumn)
                    {
                        if (er > endRow)
                        {
                            if (ec > endColumn)
                            {
                                // A separate buffer receives the overlap, which then leaves the
                                // collection. Otherwise the overlap becomes an extra piece below.
                                if (getIntersections) intersectionsBuffer.Append(startRow, startColumn, endRow, endColumn);
                                if (NeedUpdateOnChangedArea)
                                {
                                    // Keeping the overlap costs one more parked piece: four
                                    // instead of the three RemoveIntersection parks.
                                    PrepareBuffer(count, getIntersections ? 3 : 4);
                                    SetItem(count++, startRow, cv, endRow, startColumn - 1);
                                    if (!getIntersections) SetItem(count++, startRow, startColumn, endRow, endColumn);
                                    SetItem(count++, startRow, endColumn + 1, endRow, ec);
                                    SetItem(count++, endRow + 1, cv, er, ec);
                                    if (i + 1 == mCount)
                                    {
                                        mCount--;
                                        mEndRows[i] = startRow - 1;
                                        break;
                                    }
                                    RemoveAt(i);
                                    SetItem(mCount, sr, cv, startRow - 1, ec);
                                    i--;
                                }
                                else
                                {
                                    if (Sorted)
                                    {
                                        PrepareBuffer(count, getIntersections ? 3 : 4);
                                        SetItem(count++, startRow, cv, endRow, startColumn - 1);
                                        if (!getIntersections) SetItem(count++, startRow, startColumn, endRow, endColumn);
                                        SetItem(count++, startRow, endColumn + 1, endRow, ec);
                                        SetItem(count++, endRow + 1, cv, er, ec);
                                    }
                                    else
                                    {
                                        // Unsorted: the left piece, the kept overlap, the right
                                        // piece and the bottom band follow the live entries in
                                        // that order.
                                        Append(startRow, cv, endRow, startColumn - 1);
                                        if (!getIntersections) Append(startRow, startColumn, endRow, endColumn);
                                        Append(startRow, endColumn + 1, endRow, ec);
                                        Append(endRow + 1, cv, er, ec);
                                    }
                                    mEndRows[i] = startRow - 1;
                                }
                                // Without overlap, this entry held the whole rectangle, so nothing
                                // else can be cut.
                                if (!AllowOverlap) break;
                                continue;
                            }
                            // The entry ends at or left of endColumn. The overlap, when kept, runs
                            // startRow..endRow by startColumn..ec.
                            if (getIntersections) intersectionsBuffer.Append(startRow, startColumn, endRow, ec);
                            if (NeedUpdateOnChangedArea)
                            {
                                PrepareBuffer(count, getIntersections ? 2 : 3);
                                SetItem(count++, startRow, cv, endRow, startColumn - 1);
                                if (!getIntersections) SetItem(count++, startRow, startColumn, endRow, ec);
                                SetItem(count++, endRow + 1, cv, er, ec);
                                if (i + 1 == mCount)
                                {
                                    mCount--;
                                    mEndRows[i] = startRow - 1;
                                    break;
                                }
                                RemoveAt(i);
                                SetItem(mCount, sr, cv, startRow - 1, ec);
                                i--;
                            }
                            else
                            {
                                if (Sorted)
                                {
                                    PrepareBuffer(count, getIntersections ? 2 : 3);
                                    SetItem(count++, startRow, cv, endRow, startColumn - 1);
                                    if (!getIntersections) SetItem(count++, startRow, startColumn, endRow, ec);
                                    SetItem(count++, endRow + 1, cv, er, ec);
                                }
                                else
                                {
                                    Append(startRow, cv, endRow, startColumn - 1);
                                    if (!getIntersections) Append(startRow, startColumn, endRow, ec);
                                    Append(endRow + 1, cv, er, ec);
                                }
                                mEndRows[i] = startRow - 1;
                            }
                            if (!AllowOverlap)
                            {
                                if (ec == endColumn) break;
                                startColumn = ec + 1;
                            }
                            continue;
                        }
                        if (ec > endColumn)
                        {
                            // The entry ends at or above endRow but reaches past endColumn. The
                            // overlap, when kept, spans startRow..er by startColumn..endColumn.
                            if (getIntersections) intersectionsBuffer.Append(startRow, startColumn, er, endColumn);
                            if (NeedUpdateOnChangedArea)
                            {
                                PrepareBuffer(count, getIntersections ? 2 : 3);
                                SetItem(count++, startRow, cv, er, startColumn - 1);
                                if (!getIntersections) SetItem(count++, startRow, startColumn, er, endColumn);
                                SetItem(count++, startRow, endColumn + 1, er, ec);
                                if (i + 1 == mCount)
                                {
                                    mCount--;
                                    mEndRows[i] = startRow - 1;
                                    break;
                                }
                                RemoveAt(i);
                                SetItem(mCount, sr, cv, startRow - 1, ec);
                                i--;
                            }
                            else
                            {
                                mEndRows[i] = startRow - 1;
                                if (Sorted)
                                {
                                    PrepareBuffer(count, getIntersections ? 2 : 3);
                                    SetItem(count++, startRow, cv, er, startColumn - 1);
                                    if (!getIntersections) SetItem(count++, startRow, startColumn, er, endColumn);
                                    SetItem(count++, startRow, endColumn + 1, er, ec);
                                }
                                else
                                {
                                    Append(startRow, cv, er, startColumn - 1);
                                    if (!getIntersections) Append(startRow, startColumn, er, endColumn);
                                    Append(startRow, endColumn + 1, er, ec);
                                }
                            }
                            if (!AllowOverlap)
                            {
                                if (er == endRow) break;
                                startRow = er + 1;
                            }
                            continue;
                        }
                        // The entry's lower-right corner lies inside the rectangle. The slot keeps
                        // the top band; the left piece and, when kept, the overlap are added.
                        if (getIntersections) intersectionsBuffer.Append(startRow, startColumn, er, ec);
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, getIntersections ? 1 : 2);
                            SetItem(count++, startRow, cv, er, startColumn - 1);
                            if (!getIntersections) SetItem(count++, startRow, startColumn, er, ec);
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[i] = startRow - 1;
                                break;
                            }
                            RemoveAt(i);
                            SetItem(mCount, sr, cv, startRow - 1, ec);
                            i--;
                        }
                        else
                        {
                            mEndRows[i] = startRow - 1;
                            if (Sorted)
                            {
                                PrepareBuffer(count, getIntersections ? 1 : 2);
                                SetItem(count++, startRow, cv, er, startColumn - 1);
                                if (!getIntersections) SetItem(count++, startRow, startColumn, er, ec);
                            }
                            else
                            {
                                Append(startRow, cv, er, startColumn - 1);
                                if (!getIntersections) Append(startRow, startColumn, er, ec);
                            }
                        }
                        if (!AllowOverlap)
                        {
                            if (er == endRow)
                            {
                                if (ec == endColumn) break;
                                startColumn = ec + 1;
                            }
                            else if (ec == endColumn) startRow = er + 1;
                        }
                        continue;

                    }
                    if (er > endRow)
                    {
                        if (ec > endColumn)
                        {
                            // The entry starts above the rectangle but inside its columns. The
                            // overlap startRow..endRow by cv..endColumn is kept ahead of the right
                            // piece and the bottom band.
                            if (getIntersections) intersectionsBuffer.Append(startRow, cv, endRow, endColumn);
                            if (NeedUpdateOnChangedArea)
                            {
                                PrepareBuffer(count, getIntersections ? 2 : 3);
                                if (!getIntersections) SetItem(count++, startRow, cv, endRow, endColumn);
                                SetItem(count++, startRow, endColumn + 1, endRow, ec);
                                SetItem(count++, endRow + 1, cv, er, ec);
                                if (i + 1 == mCount)
                                {
                                    mCount--;
                                    mEndRows[i] = startRow - 1;
                                    break;
                                }
                                RemoveAt(i);
                                SetItem(mCount, sr, cv, startRow - 1, ec);
                                i--;
                            }
                            else
                            {
                                mEndRows[i] = startRow - 1;
                                if (Sorted)
                                {
                                    PrepareBuffer(count, getIntersections ? 2 : 3);
                                    if (!getIntersections) SetItem(count++, startRow, cv, endRow, endColumn);
                                    SetItem(count++, startRow, endColumn + 1, endRow, ec);
                                    SetItem(count++, endRow + 1, cv, er, ec);
                                }
                                else
                                {
                                    if (!getIntersections) Append(startRow, cv, endRow, endColumn);
                                    Append(startRow, endColumn + 1, endRow, ec);
                                    Append(endRow + 1, cv, er, ec);
                                }
                            }
                            if (!AllowOverlap)
                            {
                                if (cv == startColumn) break;
                                endColumn = cv - 1;
                            }
                            continue;
                        }
                        // No right piece here. The kept overlap startRow..endRow by cv..ec sits
                        // between the top band in the slot and the bottom band.
                        if (getIntersections) intersectionsBuffer.Append(startRow, cv, endRow, ec);
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, getIntersections ? 1 : 2);
                            if (!getIntersections) SetItem(count++, startRow, cv, endRow, ec);
                            SetItem(count++, endRow + 1, cv, er, ec);
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[i] = startRow - 1;
                                break;
                            }
                            RemoveAt(i);
                            SetItem(mCount, sr, cv, startRow - 1, ec);
                            i--;
                        }
                        else
                        {
                            mEndRows[i] = startRow - 1;
                            if (Sorted)
                            {
                                PrepareBuffer(count, getIntersections ? 1 : 2);
                                if (!getIntersections) SetItem(count++, startRow, cv, endRow, ec);
                                SetItem(count++, endRow + 1, cv, er, ec);
                            }
                            else
                            {
                                if (!getIntersections) Append(startRow, cv, endRow, ec);
                                Append(endRow + 1, cv, er, ec);
                            }
                        }
                        if (!AllowOverlap && cv == startColumn && ec == endColumn)
                        {
                            if (cv == startColumn)
                            {
                                if (ec == endColumn) break;
                                startColumn = ec + 1;
                            }
                            else if (ec == endColumn) endColumn = cv - 1;
                        }
                        continue;
                    }
                    if (ec > endColumn)
                    {
                        // The entry ends inside the rows but past endColumn. The kept overlap
                        // startRow..er by cv..endColumn sits beside the added right piece.
                        if (getIntersections) intersectionsBuffer.Append(startRow, cv, er, endColumn);
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, getIntersections ? 1 : 2);
                            if (!getIntersections) SetItem(count++, startRow, cv, er, endColumn);
                            SetItem(count++, startRow, endColumn + 1, er, ec);
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[i] = startRow - 1;
                                break;
                            }
                            RemoveAt(i);
                            SetItem(mCount, sr, cv, startRow - 1, ec);
                            i--;
                        }
                        else
                        {
                            mEndRows[i] = startRow - 1;
                            if (Sorted)
                            {
                                PrepareBuffer(count, getIntersections ? 1 : 2);
                                if (!getIntersections) SetItem(count++, startRow, cv, er, endColumn);
                                SetItem(count++, startRow, endColumn + 1, er, ec);
                            }
                            else
                            {
                                if (!getIntersections) Append(startRow, cv, er, endColumn);
                                Append(startRow, endColumn + 1, er, ec);
                            }
                        }
                        if (!AllowOverlap && er == endRow) break;
                        continue;
                    }
                    if (getIntersections) intersectionsBuffer.Append(startRow, cv, er, ec);
                    // The entry's whole lower part startRow..er lies in the rectangle, so keeping
                    // it costs a single parked or appended piece while the slot keeps the top
                    // band.
                    if (NeedUpdateOnChangedArea)
                    {
                        if (!getIntersections)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, startRow, cv, er, ec);
                        }
                        if (i + 1 == mCount)
                        {
                            mCount--;
                            mEndRows[i] = startRow - 1;
                            break;
                        }
                        RemoveAt(i);
                        SetItem(mCount, sr, cv, startRow - 1, ec);
                        i--;
                    }
                    else
                    {
                        mEndRows[i] = startRow - 1;
                        if (!getIntersections)
                        {
                            if (Sorted)
                            {
                                PrepareBuffer(count, 1);
                                SetItem(count++, startRow, cv, er, ec);
                            }
                            else Append(startRow, cv, er, ec);
                        }
                    }
                    if (!AllowOverlap)
                    {
                        if (cv == startColumn)
                        {
                            if (er == endRow)
                            {
                                if (ec == endColumn) break;
                                startColumn = ec + 1;
                            }
                            else if (ec == endColumn) startRow = er + 1;
                        }
                        else if (er == endRow && ec == endColumn) endColumn = cv - 1;
                    }
                    continue;
                }

                // Starting at or below startRow and left of startColumn, the slot keeps the left
                // piece, as in RemoveIntersection.
                if (cv < startColumn)
                {
                    if (!Divisible) continue;
                    if (er > endRow)
                    {
                        if (ec > endColumn)
                        {
                            if (getIntersections) intersectionsBuffer.Append(sr, startColumn, endRow, endColumn);
                            if (NeedUpdateOnChangedArea)
                            {
                                PrepareBuffer(count, getIntersections ? 2 : 3);
                                // The kept overlap sr..endRow by startColumn..endColumn is parked
                                // first, then the right piece and the bottom band.
                                if (!getIntersections) SetItem(count++, sr, startColumn, endRow, endColumn);
                                SetItem(count++, sr, endColumn + 1, endRow, ec);
                                SetItem(count++, endRow + 1, cv, er, ec);
                                if (i + 1 == mCount)
                                {
                                    mCount--;
                                    mEndRows[i] = endRow;
                                    mColumns[i] = BuildColumn(cv, startColumn - 1);
                                    break;
                                }
                                RemoveAt(i);
                                SetItem(mCount, sr, cv, endRow, startColumn - 1);
                                i--;
                            }
                            else
                            {
                                mEndRows[i] = endRow;
                                mColumns[i] = BuildColumn(cv, startColumn - 1);
                                if (Sorted)
                                {
                                    PrepareBuffer(count, getIntersections ? 2 : 3);
                                    if (!getIntersections) SetItem(count++, sr, startColumn, endRow, endColumn);
                                    SetItem(count++, sr, endColumn + 1, endRow, ec);
                                    SetItem(count++, endRow + 1, cv, er, ec);
                                }
                                else
                                {
                                    if (!getIntersections) Append(sr, startColumn, endRow, endColumn);
                                    Append(sr, endColumn + 1, endRow, ec);
                                    Append(endRow + 1, cv, er, ec);
                                }
                            }
                            if (!AllowOverlap)
                            {
                                if (sr == startRow) break;
                                endRow = sr - 1;
                            }
                            continue;
                        }
                        // No right piece. The kept overlap sr..endRow by startColumn..ec sits
                        // between the left piece in the slot and the bottom band.
                        if (getIntersections) intersectionsBuffer.Append(sr, startColumn, endRow, ec);
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, getIntersections ? 1 : 2);
                            if (!getIntersections) SetItem(count++, sr, startColumn, endRow, ec);
                            SetItem(count++, endRow + 1, cv, er, ec);
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[i] = endRow;
                                mColumns[i] = BuildColumn(cv, startColumn - 1);
                                break;
                            }
                            RemoveAt(i);
                            SetItem(mCount, sr, cv, endRow, startColumn - 1);
                            i--;
                        }
                        else
                        {
                            mEndRows[i] = endRow;
                            mColumns[i] = BuildColumn(cv, startColumn - 1);
                            if (Sorted)
                            {
                                PrepareBuffer(count, getIntersections ? 1 : 2);
                                if (!getIntersections) SetItem(count++, sr, startColumn, endRow, ec);
                                SetItem(count++, endRow + 1, cv, er, ec);
                            }
                            else
                            {
                                if (!getIntersections) Append(sr, startColumn, endRow, ec);
                                Append(endRow + 1, cv, er, ec);
                            }
                        }
                        if (!AllowOverlap)
                        {
                            if (sr == startRow)
                            {
                                if (ec == endColumn) break;
                                startColumn = ec + 1;
                            }
                            else if (ec == endColumn) endRow = sr - 1;
                        }
                        continue;
                    }
                    if (ec > endColumn)
                    {
                        // No bottom band. The kept overlap sr..er by startColumn..endColumn sits
                        // between the left piece and the added right piece.
                        if (getIntersections) intersectionsBuffer.Append(sr, startColumn, er, endColumn);
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, getIntersections ? 1 : 2);
                            if (!getIntersections) SetItem(count++, sr, startColumn, er, endColumn);
                            SetItem(count++, sr, endColumn + 1, er, ec);
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mColumns[i] = BuildColumn(cv, startColumn - 1);
                                break;
                            }
                            RemoveAt(i);
                            SetItem(mCount, sr, cv, er, startColumn - 1);
                            i--;
                        }
                        else
                        {
                            mColumns[i] = BuildColumn(cv, startColumn - 1);
                            if (Sorted)
                            {
                                PrepareBuffer(count, getIntersections ? 1 : 2);
                                if (!getIntersections) SetItem(count++, sr, startColumn, er, endColumn);
                                SetItem(count++, sr, endColumn + 1, er, ec);
                            }
                            else
                            {
                                if (!getIntersections) Append(sr, startColumn, er, endColumn);
                                Append(sr, endColumn + 1, er, ec);
                            }
                        }
                        if (!AllowOverlap)
                        {
                            if (sr == startRow)
                            {
                                if (er == endRow) break;
                                startRow = er + 1;
                            }
                            else if (er == endRow) endRow = sr - 1;
                        }
                        continue;
                    }
                    // Only the left piece and, when kept, the overlap sr..er by startColumn..ec
                    // remain, so the slot just loses its right columns.
                    if (getIntersections) intersectionsBuffer.Append(sr, startColumn, er, ec);
                    if (NeedUpdateOnChangedArea)
                    {
                        if (!getIntersections)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, sr, startColumn, er, ec);
                        }
                        if (i + 1 == mCount)
                        {
                            mCount--;
                            mColumns[i] = BuildColumn(cv, startColumn - 1);
                            break;
                        }
                        RemoveAt(i);
                        SetItem(mCount, sr, cv, er, startColumn - 1);
                        i--;
                    }
                    else
                    {
                        if (!getIntersections)
                        {
                            if (Sorted)
                            {
                                PrepareBuffer(count, 1);
                                SetItem(count++, sr, startColumn, er, ec);
                            }
                            else Append(sr, startColumn, er, ec);
                        }
                        mColumns[i] = BuildColumn(cv, startColumn - 1);
                    }
                    if (!AllowOverlap)
                    {
                        if (sr == startRow)
                        {
                            if (er == endRow)
                            {
                                if (ec == endColumn) break;
                                startColumn = ec + 1;
                            }
                            else if (ec == endColumn) startRow = er + 1;
                        }
                        else if (er == endRow && ec == endColumn) endRow = sr - 1;
                    }
                    continue;
                }
                // The entry starts inside the rectangle at or right of startColumn and reaches
                // below it.
                if (er > endRow)
                {
                    if (!Divisible) continue;
                    if (ec > endColumn)
                    {
                        if (getIntersections) intersectionsBuffer.Append(sr, cv, endRow, endColumn);
                        // The slot becomes the right piece, whose start column grows, so Sorted
                        // forces the move. The kept overlap sr..endRow by cv..endColumn is parked
                        // first.
                        if (Sorted || NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, getIntersections ? 1 : 2);
                            if (!getIntersections) SetItem(count++, sr, cv, endRow, endColumn);
                            SetItem(count++, endRow + 1, cv, er, ec);
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[i] = endRow;
                                mColumns[i] = BuildColumn(endColumn + 1, ec);
                                break;
                            }
                            RemoveAt(i);
                            SetItem(mCount, sr, endColumn + 1, endRow, ec);
                            i--;
                        }
                        else
                        {
                            // Unsorted: the kept overlap is appended before the slot turns into
                            // the right piece, and the bottom band follows.
                            if (!getIntersections) Append(sr, cv, endRow, endColumn);
                            mEndRows[i] = endRow;
                            mColumns[i] = BuildColumn(endColumn + 1, ec);
                            Append(endRow + 1, cv, er, ec);
                        }
                        if (sr == startRow)
                        {
                            if (cv == startColumn) break;
                            endColumn = cv - 1;
                        }
                        else if (cv == startColumn) endRow = sr - 1;
                        continue;
                    }
                    // The entry reaches below the rectangle but not to its right. The slot becomes
                    // the bottom band, and the kept overlap sr..endRow by cv..ec is added.
                    if (getIntersections) intersectionsBuffer.Append(sr, cv, endRow, ec);
                    if (Sorted || NeedUpdateOnChangedArea)
                    {
                        if (!getIntersections)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, sr, cv, endRow, ec);
                        }
                        if (i + 1 == mCount)
                        {
                            mCount--;
                            mStartRows[i] = endRow + 1;
                            break;
                        }
                        RemoveAt(i);
                        SetItem(mCount, endRow + 1, cv, er, ec);
                        i--;
                    }
                    else
                    {
                        if (!getIntersections) Append(sr, cv, endRow, ec);
                        mStartRows[i] = endRow + 1;
                    }
                    if (!AllowOverlap)
                    {
                        if (sr == startRow)
                        {
                            if (cv == startColumn)
                            {
                                if (ec == endColumn) break;
                            }
                            else if (ec == endColumn) endColumn = cv - 1;
                        }
                        else if (cv == startColumn && ec == endColumn) endRow = sr - 1;
                    }
                    continue;
                }
                // The entry reaches right of the rectangle but not below it. The slot becomes the
                // right piece, and the kept overlap sr..er by cv..endColumn is added.
                if (ec > endColumn)
                {
                    if (!Divisible) continue;
                    if (getIntersections) intersectionsBuffer.Append(sr, cv, er, endColumn);
                    if (Sorted || NeedUpdateOnChangedArea)
                    {
                        if (!getIntersections)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, sr, cv, er, endColumn);
                        }
                        if (i + 1 == mCount)
                        {
                            mCount--;
                            mColumns[i] = BuildColumn(endColumn + 1, ec);
                            break;
                        }
                        RemoveAt(i);
                        SetItem(mCount, sr, endColumn + 1, er, ec);
                        i--;
                    }
                    else
                    {
                        if (!getIntersections) Append(sr, cv, er, endColumn);
                        mColumns[i] = BuildColumn(endColumn + 1, ec);
                    }
                    if (!AllowOverlap)
                    {
                        if (sr == startRow)
                        {
                            if (cv == startColumn)
                            {
                                if (er == endRow) break;
                                startRow = er + 1;
                            }
                            else if (er == endRow) endColumn = cv - 1;
                        }
                        else if (cv == startColumn && er == endRow) endRow = sr - 1;
                    }
                    continue;
                }
                // The entry lies wholly inside the rectangle. It moves to a separate buffer, or
                // stays untouched when overlaps are kept, because it already fits within the
                // rectangle's edges.
                if (getIntersections)
                {
                    intersectionsBuffer.Append(sr, cv, er, ec);
                    count = Math.Max(count, mCount) - 1;
                    RemoveWithBuffer(i--, count);
                }
                if (!AllowOverlap)
                {
                    if (sr == startRow)
                    {
                        if (cv == startColumn)
                        {
                            if (er == endRow)
                            {
                                if (ec == endColumn) break;
                                startColumn = ec + 1;
                            }
                            else if (ec == endColumn) startRow = er + 1;
                        }
                        else if (er == endRow && ec == endColumn) endColumn = cv - 1;
                    }
                    else if (cv == startColumn && er == endRow && ec == endColumn) endRow = sr - 1;
                }
            }

            // Parked pieces are re-added only when something was touched.
            if (firstMatched < 0) return firstMatched;
            if (count > mCount) ProcessBuffer(count);
            return firstMatched;
        }

        /// <summary>
        /// For rows top..bottom across every column, collects the row-clipped part of each entry
        /// and copies its packed columns unchanged. Unlike GatherIntersection, the buffer is used
        /// without a null check and so must be supplied. Returns the lowest matching index, or -1.
        /// </summary>
        public int GatherRowsIntersection(int top, int bottom, CellAreaCollection intersectionsBuffer)
        {
            if (mCount < 1) return -1;
            int rt = -1;
            for (int i = 0; i < mCount; i++)
            {
                int sr = mStartRows[i];
                if (sr > bottom)
                {
                    // Sorted entries below the band end the scan.
                    if (Sorted) break;
                    continue;
                }
                int er = mEndRows[i];
                if (er < top) continue;
                if (rt < 0) rt = i;
                intersectionsBuffer.InnerAppend(Math.Max(sr, top), Math.Min(er, bottom), mColumns[i]);
            }
            return rt;
        }

        /// <summary>
        /// Removes rows top..bottom from every entry and keeps each entry's column span. An entry
        /// crossing both edges keeps its upper part in its slot and gets its lower part added. One
        /// crossing a single edge is trimmed. One inside the band is removed. This method has no
        /// Divisible check. Example: an entry rows 2..9 against band 4..6 becomes rows 2..3 plus a
        /// new entry rows 7..9.
        /// </summary>
        public int RemoveRowsIntersection(int top, int bottom, CellAreaCollection intersectionsBuffer)
        {
            if (mCount < 1) return -1;
            bool getIntersections = intersectionsBuffer != null;
            int firstMatched = -1;

            int count = mCount;
            for (int i = 0; i < mCount; i++)
            {
                int sr = mStartRows[i];
                if (sr > bottom)
                {
                    if (Sorted) break;
                    continue;
                }
                int er = mEndRows[i];
                if (er < top) continue;
                if (firstMatched < 0) firstMatched = i;
                // The entry starts above the band, so its slot keeps rows sr..top-1.
                if (sr < top)
                {
                    if (er > bottom)
                    {
                        int cv = mColumns[i];
                        // The overlap carries the entry's packed columns as they are.
                        if (getIntersections) intersectionsBuffer.InnerAppend(top, bottom, cv);
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            // The lower part bottom+1..er is parked with the original packed
                            // columns before the entry is moved.
                            InnerSetItem(count++, bottom + 1, er, cv);
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[i] = top - 1;
                                break;
                            }
                            RemoveAt(i);
                            InnerSetItem(mCount, sr, top - 1, cv);
                            i--;
                            continue;
                        }
                        // Only the end row shrinks, so even a sorted entry keeps its slot. The
                        // lower part is parked or appended.
                        mEndRows[i] = top - 1;
                        if (Sorted)
                        {
                            PrepareBuffer(count, 1);
                            InnerSetItem(count++, bottom + 1, er, cv);
                        }
                        else InnerAppend(bottom + 1, er, cv);
                        continue;

                    }
                    // The entry ends inside the band, so only its upper part remains and there is
                    // nothing to add.
                    if (getIntersections) intersectionsBuffer.InnerAppend(top, er, mColumns[i]);
                    if (NeedUpdateOnChangedArea)
                    {
                        if (i + 1 == mCount)
                        {
                            mCount--;
                            mEndRows[i] = top - 1;
                            break;
                        }
                        int cv = mColumns[i];
                        RemoveAt(i);
                        InnerSetItem(mCount, sr, top - 1, cv);
                        i--;
                        continue;
                    }
                    mEndRows[i] = top - 1;
                    continue;
                }
                // The entry starts inside the band and runs below it. Its start row becomes
                // bottom+1, which changes its sort position, hence the Sorted check.
                if (er > bottom)
                {
                    if (getIntersections) intersectionsBuffer.InnerAppend(sr, bottom, mColumns[i]);
                    if (Sorted || NeedUpdateOnChangedArea)
                    {
                        if (i + 1 == mCount)
                        {
                            mCount--;
                            mStartRows[i] = bottom + 1;
                            break;
                        }
                        int cv = mColumns[i];
                        RemoveAt(i);
                        InnerSetItem(mCount, bottom + 1, er, cv);
                        i--;
                        continue;
                    }
                    mStartRows[i] = bottom + 1;
                    continue;
                }
                // The entry lies wholly inside the band and is removed with the same pending
                // bookkeeping as in RemoveIntersection.
                if (getIntersections) intersectionsBuffer.InnerAppend(sr, er, mColumns[i]);
                count = Math.Max(count, mCount) - 1;
                RemoveWithBuffer(i--, count);
            }

            if (firstMatched < 0) return firstMatched;
            if (count > mCount) ProcessBuffer(count);
            return firstMatched;
        }

        /// <summary>
        /// For columns left..right over every row, collects the column-clipped part of each entry.
        /// The scan runs from the highest index, so the buffer receives them in reverse order and
        /// the return value is the highest matching index, or -1. The buffer must not be null.
        /// </summary>
        public int GatherColumnsIntersection(int left, int right, CellAreaCollection intersectionsBuffer)
        {
            if (mCount < 1) return -1;
            int rt = -1;
            for (int i = mCount - 1; i > -1; i--)
            {
                int cv = mColumns[i];
                int ec = GetEndColumn(cv);
                if (ec < left) continue;
                cv = GetStartColumn(cv);
                if (cv > right) continue;
                if (rt < 0) rt = i;
                intersectionsBuffer.Append(mStartRows[i], Math.Max(cv, left),
                        mEndRows[i], Math.Min(ec, right));
            }
            return rt;
        }

        /// <summary>
        /// Removes columns left..right from every entry and keeps each entry's row span, scanning
        /// from the highest index down. Returns the highest touched index, or -1. Example: an entry
        /// cols 1..8 minus cols 3..5 keeps cols 1..2 in its slot and gets cols 6..8 added.
        /// </summary>
        public int RemoveColumnsIntersection(int left, int right, CellAreaCollection intersectionsBuffer)
        {
            if (mCount < 1) return -1;
            bool getIntersections = intersectionsBuffer != null;
            int firstMatched = -1;

            int count = mCount;
            // RemoveAt and RemoveWithBuffer only shift entries above i, which have already been
            // visited. So the index needs no correction, and the last-entry cases continue instead
            // of breaking, since lower entries remain.
            for (int i = mCount - 1; i > -1; i--)
            {
                int cv = mColumns[i];
                int ec = GetEndColumn(cv);
                if (ec < left) continue;
                cv = GetStartColumn(cv);
                if (cv > right) continue;
                if (firstMatched < 0) firstMatched = i;
                // The entry starts left of the columns, so its slot keeps cv..left-1.
                if (cv < left)
                {
                    if (ec > right)
                    {
                        int sr = mStartRows[i], er = mEndRows[i];
                        if (getIntersections) intersectionsBuffer.Append(sr, left, er, right);
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            // The right part right+1..ec keeps the entry's rows and is parked.
                            SetItem(count++, sr, right + 1, er, ec);
                            if (i + 1 == mCount)
                            {
                                // For the last live entry, lowering mCount makes its slot the
                                // pending head, so it is narrowed in place.
                                mCount--;
                                mColumns[i] = BuildColumn(cv, left - 1);
                                continue;
                            }
                            RemoveAt(i);
                            SetItem(mCount, sr, cv, er, left - 1);
                            continue;
                        }
                        // The end column shrinks in place; only the right part needs parking or
                        // appending.
                        mColumns[i] = BuildColumn(cv, left - 1);
                        if (Sorted)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, sr, right + 1, er, ec);
                        }
                        else Append(sr, right + 1, er, ec);
                    }
                    else
                    {
                        // The entry ends inside the columns, so only its left part survives.
                        if (getIntersections)
                            intersectionsBuffer.Append(mStartRows[i], left, mEndRows[i], ec);
                        if (NeedUpdateOnChangedArea)
                        {
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mColumns[i] = BuildColumn(cv, left - 1);
                                continue;
                            }
                            int sr = mStartRows[i], er = mEndRows[i];
                            RemoveAt(i);
                            SetItem(mCount, sr, cv, er, left - 1);
                            continue;
                        }
                        mColumns[i] = BuildColumn(cv, left - 1);
                    }
                    continue;
                }
                // The entry starts inside the columns and runs past right, so its start column
                // becomes right+1. That changes its position, so Sorted requires a re-add.
                if (ec > right)
                {
                    if (getIntersections)
                        intersectionsBuffer.Append(mStartRows[i], cv, mEndRows[i], right);
                    if (Sorted || NeedUpdateOnChangedArea)
                    {
                        if (i + 1 == mCount)
                        {
                            mCount--;
                            mColumns[i] = BuildColumn(right + 1, ec);
                            continue;
                        }
                        int sr = mStartRows[i], er = mEndRows[i];
                        RemoveAt(i);
                        SetItem(mCount, sr, right + 1, er, ec);
                        continue;
                    }
                    mColumns[i] = BuildColumn(right + 1, ec);
                    continue;
                }
                // The entry lies wholly inside the columns. It is copied to the buffer with its
                // packed columns as they are and removed.
                if (getIntersections) intersectionsBuffer.InnerAppend(mStartRows[i], mEndRows[i], mColumns[i]);
                count = Math.Max(count, mCount) - 1;
                RemoveWithBuffer(i, count);
            }

            if (firstMatched < 0) return firstMatched;
            if (count > mCount) ProcessBuffer(count);
            return firstMatched;
        }

        /// <summary>
        /// Removes the single cell (row, col) from every entry containing it and returns the lowest
        /// such index, or -1. The rest of a cut entry forms up to four pieces: the band above the
        /// row across the full width, the part of the row left of col, the part right of col, and
        /// the band below the row across the full width. The slot keeps the first of these that
        /// exists. Without overlap, only the first containing entry is cut.
        /// </summary>
        public virtual int RemovePointIntersection(int row, int col)
        {
            if (mCount < 1) return -1;
            int rt = -1;

            int count = mCount;
            for (int i = 0; i < mCount; i++)
            {
                int sr = mStartRows[i];
                if (sr > row)
                {
                    if (Sorted) break;
                    continue;
                }
                int er = mEndRows[i];
                if (er < row) continue;
                int cv = mColumns[i];
                int ec = GetEndColumn(cv);
                if (ec < col) continue;
                cv = GetStartColumn(cv);
                if (cv > col) continue;
                if (rt < 0) rt = i;
                // The entry's top row is the cell's row, so there is no band above.
                if (sr == row)
                {
                    // Its left column is also the cell's column, so there is no left part.
                    if (cv == col)
                    {
                        if (er == row)
                        {
                            if (ec == col)
                            {
                                // A one-cell entry equal to the point is removed outright, with
                                // the same Math.Max bookkeeping as in RemoveIntersection, and i--
                                // re-examines the slot.
                                count = Math.Max(count, mCount) - 1;
                                RemoveWithBuffer(i--, count);
                            }
                            else if (Sorted || NeedUpdateOnChangedArea)
                            {
                                // Only the start column moves to col+1, but Sorted still re-adds
                                // the entry, as it does whenever a slot's start position grows.
                                if (i + 1 == mCount)
                                {
                                    mCount--;
                                    mColumns[i] = BuildColumn(col + 1, ec);
                                    break;
                                }
                                RemoveAt(i);
                                SetItem(mCount, row, col + 1, row, ec);
                                i--;
                            }
                            else mColumns[i] = BuildColumn(col + 1, ec);
                        }
                        else if (ec == col)
                        {
                            // A one-column entry starting at the cell now starts at row+1.
                            if (Sorted || NeedUpdateOnChangedArea)
                            {
                                if (i + 1 == mCount)
                                {
                                    mCount--;
                                    mStartRows[i] = row + 1;
                                    break;
                                }
                                RemoveAt(i);
                                SetItem(mCount, row + 1, cv, er, ec);
                                i--;
                            }
                            else mStartRows[i] = row + 1;
                        }
                        else if (Sorted || NeedUpdateOnChangedArea)
                        {
                            // The entry extends down and right from the cell. The slot keeps the
                            // rest of the cell's row, (row, col+1..ec), and the band row+1..er is
                            // added.
                            PrepareBuffer(count, 1);
                            SetItem(count++, row + 1, cv, er, ec);
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[i] = row;
                                mColumns[i] = BuildColumn(col + 1, ec);
                                break;
                            }
                            RemoveAt(i);
                            SetItem(mCount, row, col + 1, row, ec);
                            i--;
                        }
                        else
                        {
                            // Unsorted: the slot shrinks to the rest of the row and the band below
                            // is appended.
                            mEndRows[i] = row;
                            mColumns[i] = BuildColumn(col + 1, ec);
                            Append(row + 1, cv, er, ec);
                        }
                    }
                    else if (er == row)
                    {
                        // The cell is on the entry's only row but not at its left edge.
                        if (ec == col)
                        {
                            // The cell is the right end of a one-row entry, so only the end column
                            // shrinks to col-1 and Sorted needs no move.
                            if (NeedUpdateOnChangedArea)
                            {
                                if (i + 1 == mCount)
                                {
                                    mCount--;
                                    mColumns[i] = BuildColumn(cv, col - 1);
                                    break;
                                }
                                RemoveAt(i);
                                SetItem(mCount, row, cv, row, col - 1);
                                i--;
                            }
                            else mColumns[i] = BuildColumn(cv, col - 1);
                        }
                        else if (NeedUpdateOnChangedArea)
                        {
                            // The cell is strictly inside a one-row entry. The slot keeps
                            // cv..col-1 and the part col+1..ec is added.
                            PrepareBuffer(count, 1);
                            SetItem(count++, row, col + 1, row, ec);
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mColumns[i] = BuildColumn(cv, col - 1);
                                break;
                            }
                            RemoveAt(i);
                            SetItem(mCount, row, cv, row, col - 1);
                            i--;
                        }
                        else
                        {
                            mColumns[i] = BuildColumn(cv, col - 1);
                            if (Sorted)
                            {
                                PrepareBuffer(count, 1);
                                SetItem(count++, row, col + 1, row, ec);
                            }
                            else Append(row, col + 1, row, ec);
                        }
                    }
                    else if (ec == col)
                    {
                        // The cell is at the right edge of the entry's top row. The slot keeps
                        // (row, cv..col-1) and the band below is added.
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, row + 1, cv, er, ec);
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[i] = row;
                                mColumns[i] = BuildColumn(cv, col - 1);
                                break;
                            }
                            RemoveAt(i);
                            SetItem(mCount, row, cv, row, col - 1);
                            i--;
                        }
                        else
                        {
                            mEndRows[i] = row;
                            mColumns[i] = BuildColumn(cv, col - 1);
                            if (Sorted)
                            {
                                PrepareBuffer(count, 1);
                                SetItem(count++, row + 1, cv, er, ec);
                            }
                            else Append(row + 1, cv, er, ec);
                        }
                    }
                    else if (NeedUpdateOnChangedArea)
                    {
                        // The cell is inside the entry's top row, away from both column edges. The
                        // slot keeps the left part of the row, and the right part and the band
                        // below are added.
                        PrepareBuffer(count, 2);
                        SetItem(count++, row, col + 1, row, ec);
                        SetItem(count++, row + 1, cv, er, ec);
                        if (i + 1 == mCount)
                        {
                            mCount--;
                            mEndRows[i] = row;
                            mColumns[i] = BuildColumn(cv, col - 1);
                            break;
                        }
                        RemoveAt(i);
                        SetItem(mCount, row, cv, row, col - 1);
                        i--;
                    }
                    else
                    {
                        mEndRows[i] = row;
                        mColumns[i] = BuildColumn(cv, col - 1);
                        if (Sorted)
                        {
                            PrepareBuffer(count, 2);
                            SetItem(count++, row, col + 1, row, ec);
                            SetItem(count++, row + 1, cv, er, ec);
                        }
                        else
                        {
                            Append(row, col + 1, row, ec);
                            Append(row + 1, cv, er, ec);
                        }
                    }
                }
                else if (er == row)
                {
                    // The entry starts above the cell's row and ends on it. The slot keeps rows
                    // sr..row-1, and the cell's row is split into whatever lies beside col.
                    if (cv == col)
                    {
                        if (ec == col)
                        {
                            // The cell is the bottom end of a one-column entry, so only the end
                            // row shrinks.
                            if (NeedUpdateOnChangedArea)
                            {
                                if (i + 1 == mCount)
                                {
                                    mCount--;
                                    mEndRows[i] = row - 1;
                                    break;
                                }

                                RemoveAt(i);
                                SetItem(mCount, sr, cv, row - 1, ec);
                                i--;
                            }
                            else mEndRows[i] = row - 1;
                        }
                        else if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, row, col + 1, row, ec);
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[i] = row - 1;
                                break;
                            }

                            RemoveAt(i);
                            SetItem(mCount, sr, cv, row - 1, ec);
                            i--;
                        }
                        else
                        {
                            mEndRows[i] = row - 1;
                            if (Sorted)
                            {
                                PrepareBuffer(count, 1);
                                SetItem(count++, row, col + 1, row, ec);
                            }
                            else Append(row, col + 1, row, ec);
                        }
                    }
                    else if (ec == col)
                    {
                        // The cell is the bottom-right corner of a wider entry. The slot keeps the
                        // rows above, and the bottom row's part left of col is added.
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, row, cv, row, col - 1);
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[i] = row - 1;
                                break;
                            }
                            RemoveAt(i);
                            SetItem(mCount, sr, cv, row - 1, ec);
                            i--;
                        }
                        else
                        {
                            mEndRows[i] = row - 1;
                            if (Sorted)
                            {
                                PrepareBuffer(count, 1);
                                SetItem(count++, row, cv, row, col - 1);
                            }
                            else Append(row, cv, row, col - 1);
                        }
                    }
                    else if (NeedUpdateOnChangedArea)
                    {
                        // The cell lies in the entry's bottom row away from both column edges.
                        // Both side parts of that row are added.
                        PrepareBuffer(count, 2);
                        SetItem(count++, row, cv, row, col - 1);
                        SetItem(count++, row, col + 1, row, ec);
                        if (i + 1 == mCount)
                        {
                            mCount--;
                            mEndRows[i] = row - 1;
                            break;
                        }
                        RemoveAt(i);
                        SetItem(mCount, sr, cv, row - 1, ec);
                        i--;
                    }
                    else
                    {
                        mEndRows[i] = row - 1;
                        if (Sorted)
                        {
                            PrepareBuffer(count, 2);
                            SetItem(count++, row, cv, row, col - 1);
                            SetItem(count++, row, col + 1, row, ec);
                        }
                        else
                        {
                            Append(row, cv, row, col - 1);
                            Append(row, col + 1, row, ec);
                        }
                    }
                }
                else if (cv == col)
                {
                    // The entry runs through the cell's row with its left edge at col. A
                    // one-column entry keeps the band above in its slot and gets the band below
                    // added.
                    if (ec == col)
                    {
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, row + 1, cv, er, ec);
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[i] = row - 1;
                                break;
                            }
                            RemoveAt(i);
                            SetItem(mCount, sr, cv, row - 1, ec);
                            i--;
                        }
                        else
                        {
                            mEndRows[i] = row - 1;
                            if (Sorted)
                            {
                                PrepareBuffer(count, 1);
                                SetItem(count++, row + 1, cv, er, ec);
                            }
                            else Append(row + 1, cv, er, ec);
                        }
                    }
                    else if (NeedUpdateOnChangedArea)
                    {
                        // A wider entry with its left edge at col also gets the right part of the
                        // cell's row added, ahead of the band below.
                        PrepareBuffer(count, 2);
                        SetItem(count++, row, col + 1, row, ec);
                        SetItem(count++, row + 1, cv, er, ec);
                        if (i + 1 == mCount)
                        {
                            mCount--;
                            mEndRows[i] = row - 1;
                            break;
                        }
                        RemoveAt(i);
                        SetItem(mCount, sr, cv, row - 1, ec);
                        i--;
                    }
                    else
                    {
                        mEndRows[i] = row - 1;
                        if (Sorted)
                        {
                            PrepareBuffer(count, 2);
                            SetItem(count++, row, col + 1, row, ec);
                            SetItem(count++, row + 1, cv, er, ec);
                        }
                        else
                        {
                            Append(row, col + 1, row, ec);
                            Append(row + 1, cv, er, ec);
                        }
                    }
                }
                else if (ec == col)
                {
                    // The cell is on the entry's right edge with rows on both sides. The left part
                    // of the row and the band below are added.
                    if (NeedUpdateOnChangedArea)
                    {
                        PrepareBuffer(count, 2);
                        SetItem(count++, row, cv, row, col - 1);
                        SetItem(count++, row + 1, cv, er, ec);
                        if (i + 1 == mCount)
                        {
                            mCount--;
                            mEndRows[i] = row - 1;
                            break;
                        }
                        RemoveAt(i);
                        SetItem(mCount, sr, cv, row - 1, ec);
                        i--;
                    }
                    else
                    {
                        mEndRows[i] = row - 1;
                        if (Sorted)
                        {
                            PrepareBuffer(count, 2);
                            SetItem(count++, row, cv, row, col - 1);
                            SetItem(count++, row + 1, cv, er, ec);
                        }
                        else
                        {
                            Append(row, cv, row, col - 1);
                            Append(row + 1, cv, er, ec);
                        }
                    }
                }
                else if (NeedUpdateOnChangedArea)
                {
                    // The cell is strictly inside the entry, so all four pieces exist. Example:
                    // entry rows 1..3 cols 1..3 and cell (2,2). The slot becomes rows 1..1 cols
                    // 1..3, and the pieces are (2,1), (2,3) and rows 3..3 cols 1..3.
                    PrepareBuffer(count, 3);
                    SetItem(count++, row, cv, row, col - 1);
                    SetItem(count++, row, col + 1, row, ec);
                    SetItem(count++, row + 1, cv, er, ec);
                    if (i + 1 == mCount)
                    {
                        mCount--;
                        mEndRows[i] = row - 1;
                        break;
                    }
                    RemoveAt(i);
                    SetItem(mCount, sr, cv, row - 1, ec);
                    i--;
                }
                else
                {
                    mEndRows[i] = row - 1;
                    if (Sorted)
                    {
                        PrepareBuffer(count, 3);
                        SetItem(count++, row, cv, row, col - 1);
                        SetItem(count++, row, col + 1, row, ec);
                        SetItem(count++, row + 1, cv, er, ec);
                    }
                    else
                    {
                        Append(row, cv, row, col - 1);
                        Append(row, col + 1, row, ec);
                        Append(row + 1, cv, er, ec);
                    }
                }
                // Without overlap, the first containing entry is the only one, so the scan ends
                // after cutting it.
                if (!AllowOverlap) break;
            }
            if (rt < 0) return rt;
            // Parked pieces are re-added only when some entry contained the cell.
            if (count > mCount) ProcessBuffer(count);
            return rt;
        }

        /// <summary>
        /// Adjusts entries for insertCount whole rows inserted at insertFrom, where ceilingRow is
        /// the last row that may exist. Entries starting at or below insertFrom move down. Entries
        /// that cross insertFrom, or end on the row just above it, grow. Every end is clipped to
        /// ceilingRow, and entries pushed wholly past it are removed. Edits happen in place with no
        /// Sorted or NeedUpdateOnChangedArea handling. Returns true if any entry changed.
        /// </summary>
        public bool InsertDown(int insertFrom, int insertCount, int ceilingRow)
        {
            if (mCount < 1) return false;
            bool rt = false;
            // Inserting at row 0 moves every entry except those already covering rows 0 through
            // ceilingRow, which span the whole height.
            if (insertFrom < 1)
            {
                for (int i = mCount - 1; i > -1; i--)
                {
                    int sr = mStartRows[i], er = mEndRows[i];
                    if (sr == 0 && er >= ceilingRow) continue;
                    rt = true;
                    sr += insertCount;
                    // The entry was pushed past the ceiling. The backward scan lets RemoveAt shift
                    // only visited entries.
                    if (sr > ceilingRow) RemoveAt(i);
                    else
                    {
                        mStartRows[i] = sr;
                        // Example: 3 rows inserted at 0 with ceiling 20 turn rows 5..19 into
                        // 8..20.
                        mEndRows[i] = Math.Min(er + insertCount, ceilingRow);
                    }
                }
                return rt;
            }

            for (int i = mCount - 1; i > -1; i--)
            {
                int sr = mStartRows[i];
                // The entry starts at or below the insertion row and moves down as a whole.
                // Example: 3 rows inserted at 5 turn rows 6..8 into 9..11.
                if (sr >= insertFrom)
                {
                    rt = true;
                    sr += insertCount;
                    if (sr > ceilingRow) RemoveAt(i);
                    else
                    {
                        mStartRows[i] = sr;
                        int er = mEndRows[i];
                        // An entry already ending at the ceiling keeps that end.
                        if (er < ceilingRow) mEndRows[i] = Math.Min(er + insertCount, ceilingRow);
                    }
                    continue;
                }
                int endRow = mEndRows[i];
                // Entries ending more than one row above the insertion, or already reaching the
                // ceiling, are left alone.
                if (endRow + 1 < insertFrom || endRow >= ceilingRow) continue;
                rt = true;
                // Example: 3 rows inserted at 5 turn rows 2..4 into 2..7, because the entry ends
                // right above the insertion row.
                mEndRows[i] = Math.Min(endRow + insertCount, ceilingRow);
            }
            return rt;
        }

        /// <summary>
        /// Adjusts entries for rows inserted only within columns
        /// insertStartColumn..insertEndColumn: in those columns, cells at or below insertFrom move
        /// down by insertCount, capped at ceilingRow. An entry wholly within the column range is
        /// shifted or stretched as in the whole-row overload. An entry sticking out sideways is
        /// split so only its in-range part moves. Scans from the highest index and returns true if
        /// anything changed.
        /// </summary>
        public bool InsertDown(int insertFrom, int insertCount, int insertStartColumn, int insertEndColumn, int ceilingRow)
        {
            if (mCount < 1) return false;
            bool rt = false;
            int count = mCount;
            // The scan runs downward from the original count, so parked and appended pieces beyond
            // it are never visited.
            for (int i = count - 1; i > -1; i--)
            {
                int cv = mColumns[i], ec = GetEndColumn(cv);
                if (ec < insertStartColumn) continue;
                int sc = GetStartColumn(cv);
                if (sc > insertEndColumn) continue;

                int sr = mStartRows[i], er = mEndRows[i];
                // The entry starts inside the column range.
                if (sc >= insertStartColumn)
                {
                    // It also ends inside the range, so it moves as a whole.
                    if (ec <= insertEndColumn)
                    {
                        if (sr >= insertFrom)
                        {
                            sr += insertCount;
                            // Pushed past the ceiling, the entry is removed with pending
                            // bookkeeping, as in RemoveIntersection.
                            if (sr > ceilingRow)
                            {
                                rt = true;
                                count = Math.Max(count, mCount) - 1;
                                RemoveWithBuffer(i, count);
                                continue;
                            }
                            rt = true;
                            // The start row grows, so Sorted also forces a re-add. For the last
                            // live entry, lowering mCount already puts it at the pending head, and
                            // the shared writes below edit it in place.
                            if (Sorted || NeedUpdateOnChangedArea)
                            {
                                if (i + 1 < mCount)
                                {
                                    RemoveAt(i);
                                    InnerSetItem(mCount, sr, Math.Min(er + insertCount, ceilingRow), cv);
                                    continue;
                                }
                                mCount--;
                            }
                            mStartRows[i] = sr;
                        }
                        else if (er + 1 >= insertFrom && er < ceilingRow)
                        {
                            // The entry spans or just touches the insertion row, so only its end
                            // grows.
                            if (NeedUpdateOnChangedArea)
                            {
                                rt = true;
                                RemoveAt(i);
                                InnerSetItem(mCount, sr, Math.Min(er + insertCount, ceilingRow), cv);
                                continue;
                            }
                            rt = true;
                        }
                        else continue;
                        mEndRows[i] = Math.Min(er + insertCount, ceilingRow);
                        continue;
                    }
                    // The entry starts in range but extends right of insertEndColumn, so it must
                    // be cut.
                    if (!Divisible) continue;
                    // The whole entry lies at or below insertFrom. Its in-range columns
                    // sc..insertEndColumn move down as a new piece unless pushed past the ceiling.
                    // The slot keeps columns insertEndColumn+1..ec at the original rows. Example:
                    // entry rows 4..6 cols 2..8 with 2 rows inserted at 3 in cols 0..5 gives a
                    // piece rows 6..8 cols 2..5, and the slot becomes rows 4..6 cols 6..8.
                    if (sr >= insertFrom)
                    {
                        rt = true;
                        if (sr + insertCount <= ceilingRow)
                        {
                            if (Sorted || NeedUpdateOnChangedArea)
                            {
                                PrepareBuffer(count, 1);
                                SetItem(count++, sr + insertCount, sc, Math.Min(er + insertCount, ceilingRow), insertEndColumn);
                                if (i + 1 < mCount)
                                {
                                    RemoveAt(i);
                                    SetItem(mCount, sr, insertEndColumn + 1, er, ec);
                                    continue;
                                }
                                mCount--;
                            }
                            else Append(sr + insertCount, sc, Math.Min(er + insertCount, ceilingRow), insertEndColumn);
                        }
                        else if (Sorted || NeedUpdateOnChangedArea)
                        {
                            if (i + 1 < mCount)
                            {
                                RemoveAt(i);
                                SetItem(mCount, sr, insertEndColumn + 1, er, ec);
                                continue;
                            }
                            mCount--;
                        }
                        mColumns[i] = BuildColumn(insertEndColumn + 1, ec);
                        continue;
                    }
                    // The entry crosses the insertion row. Its in-range columns gain rows
                    // er+1..er+insertCount as a separate piece, and the slot stays unchanged.
                    if (er >= insertFrom && er < ceilingRow)
                    {
                        rt = true;
                        if (Sorted || NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, er + 1, sc, Math.Min(er + insertCount, ceilingRow), insertEndColumn);
                        }
                        else Append(er + 1, sc, Math.Min(er + insertCount, ceilingRow), insertEndColumn);
                    }
                    continue;
                }

                // The entry starts left of the column range, so its left columns never move.
                if (!Divisible) continue;
                // It spans the range on both sides. The slot keeps columns
                // sc..insertStartColumn-1, the right columns become a new piece at the original
                // rows, and the middle columns move down as another piece.
                if (ec > insertEndColumn)
                {
                    if (sr >= insertFrom)
                    {
                        rt = true;
                        if (sr + insertCount <= ceilingRow)
                        {
                            if (Sorted || NeedUpdateOnChangedArea)
                            {
                                PrepareBuffer(count, 2);
                                SetItem(count++, sr, insertEndColumn + 1, er, ec);
                                SetItem(count++, sr + insertCount, insertStartColumn, Math.Min(er + insertCount, ceilingRow), insertEndColumn);
                            }
                            else
                            {
                                Append(sr, insertEndColumn + 1, er, ec);
                                Append(sr + insertCount, insertStartColumn, Math.Min(er + insertCount, ceilingRow), insertEndColumn);
                            }
                        }
                        else if (Sorted || NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, sr, insertEndColumn + 1, er, ec);
                        }
                        else Append(sr, insertEndColumn + 1, er, ec);
                        // Only the end column of the slot shrinks. NeedUpdateOnChangedArea still
                        // moves the entry out.
                        if (NeedUpdateOnChangedArea)
                        {
                            if (i + 1 < mCount)
                            {
                                RemoveAt(i);
                                SetItem(mCount, sr, sc, er, insertStartColumn - 1);
                                continue;
                            }
                            mCount--;
                        }
                        mColumns[i] = BuildColumn(sc, insertStartColumn - 1);
                        continue;
                    }
                    // The entry crosses the insertion row, so the middle columns gain the inserted
                    // rows below er as a new piece.
                    if (er >= insertFrom && er < ceilingRow)
                    {
                        rt = true;
                        if (Sorted || NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, er + 1, insertStartColumn, Math.Min(er + insertCount, ceilingRow), insertEndColumn);
                        }
                        else Append(er + 1, insertStartColumn, Math.Min(er + insertCount, ceilingRow), insertEndColumn);
                    }
                    continue;
                }

                // The entry starts left of the range and ends inside it. Its in-range columns
                // insertStartColumn..ec move or stretch, and the slot keeps the left columns.
                if (sr >= insertFrom)
                {
                    rt = true;
                    if (sr + insertCount <= ceilingRow)
                    {
                        if (Sorted || NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, sr + insertCount, insertStartColumn, Math.Min(er + insertCount, ceilingRow), ec);
                        }
                        else Append(sr + insertCount, insertStartColumn, Math.Min(er + insertCount, ceilingRow), ec);
                    }
                    if (NeedUpdateOnChangedArea)
                    {
                        if (i + 1 < mCount)
                        {
                            RemoveAt(i);
                            SetItem(mCount, sr, sc, er, insertStartColumn - 1);
                            continue;
                        }
                        mCount--;
                    }
                    mColumns[i] = BuildColumn(sc, insertStartColumn - 1);
                    continue;
                }
                // The entry crosses the insertion row, so its in-range columns gain rows
                // er+1..er+insertCount.
                if (er >= insertFrom && er < ceilingRow)
                {
                    rt = true;
                    if (Sorted || NeedUpdateOnChangedArea)
                    {
                        PrepareBuffer(count, 1);
                        SetItem(count++, er + 1, insertStartColumn, Math.Min(er + insertCount, ceilingRow), ec);
                    }
                    else Append(er + 1, insertStartColumn, Math.Min(er + insertCount, ceilingRow), ec);
                }
            }
            // Nothing matched, so nothing was parked.
            if (!rt) return false;
            if (count > mCount) ProcessBuffer(count);
            return true;
        }

        /// <summary>
        /// Column counterpart of the whole-row InsertDown. insertCount columns inserted at
        /// insertFrom shift entries that start there rightward and stretch entries that cross it or
        /// end on the column just before it. Ends are clipped at ceilingColumn, and entries pushed
        /// past it are removed. Edits happen in place. Returns true if anything changed.
        /// </summary>
        public bool InsertRight(int insertFrom, int insertCount, int ceilingColumn)
        {
            if (mCount < 1) return false;
            bool rt = false;
            if (insertFrom < 1)
            {
                for (int i = mCount - 1; i > -1; i--)
                {
                    int cv = mColumns[i];
                    int ec = GetEndColumn(cv);
                    cv = GetStartColumn(cv);
                    // Entries covering columns 0 through ceilingColumn already span the full width
                    // and stay.
                    if (cv == 0 && ec >= ceilingColumn) continue;
                    rt = true;
                    cv += insertCount;
                    if (cv > ceilingColumn) RemoveAt(i);
                    else mColumns[i] = BuildColumn(cv, Math.Min(ec + insertCount, ceilingColumn));
                }
                return rt;
            }

            for (int i = mCount - 1; i > -1; i--)
            {
                int cv = mColumns[i];
                int ec = GetEndColumn(cv);
                cv = GetStartColumn(cv);
                // The entry starts at or right of the insertion column and shifts right as a
                // whole.
                if (cv >= insertFrom)
                {
                    cv += insertCount;
                    if (cv > ceilingColumn)
                    {
                        RemoveAt(i);
                        rt = true;
                        continue;
                    }
                }
                else if (ec + 1 < insertFrom || ec >= ceilingColumn) continue;
                // Reached both by a shifted entry, whose cv has already moved, and by a stretched
                // one, whose cv is unchanged. The end moves by insertCount, capped at the ceiling.
                // Example: cols 3..6 with 2 columns inserted at 5 and ceiling 100 become 3..8.
                rt = true;
                mColumns[i] = BuildColumn(cv, Math.Min(ec + insertCount, ceilingColumn));
            }
            return rt;
        }

        /// <summary>
        /// Adjusts entries for columns inserted only within rows insertStartRow..insertEndRow. It
        /// is the row-range counterpart of the column-ranged InsertDown and scans upward from index
        /// 0. An entry inside the row range shifts right or stretches. An entry sticking out above
        /// or below is split so only its in-range rows move, while the other rows keep their
        /// columns. Returns true if anything changed.
        /// </summary>
        public bool InsertRight(int insertFrom, int insertCount, int insertStartRow, int insertEndRow, int ceilingColumn)
        {
            if (mCount < 1) return false;
            bool rt = false;

            int count = mCount;
            // i < count keeps the scan off pieces appended during the loop, whose columns already
            // moved and would otherwise move again. i < mCount keeps it off entries parked past
            // the live ones. count is lowered on each removal so it keeps marking the end of the
            // original entries.
            for (int i = 0; i < mCount && i < count; i++)
            {
                int sr = mStartRows[i];
                if (sr > insertEndRow)
                {
                    if (Sorted) break;
                    continue;
                }
                int er = mEndRows[i];
                if (er < insertStartRow) continue;
                int cv = mColumns[i];
                int ec = GetEndColumn(cv);
                int sc = GetStartColumn(cv);
                // The entry starts within the row range.
                if (sr >= insertStartRow)
                {
                    if (er <= insertEndRow)
                    {
                        bool flag = false;
                        // flag records that the start column moved, which forces a re-add only
                        // when Sorted.
                        if (sc >= insertFrom)
                        {
                            sc += insertCount;
                            if (sc > ceilingColumn)
                            {
                                rt = true;
                                // Pushed past the ceiling, the entry is removed, and i--
                                // re-examines the slot.
                                count--;
                                RemoveWithBuffer(i--, Math.Max(count, mCount - 1));
                                continue;
                            }
                            flag = Sorted;
                        }
                        else if (ec + 1 < insertFrom || ec >= ceilingColumn) continue;
                        rt = true;
                        if (flag || NeedUpdateOnChangedArea)
                        {
                            if (i + 1 < mCount)
                            {
                                RemoveAt(i);
                                SetItem(mCount, sr, sc, er, Math.Min(ec + insertCount, ceilingColumn));
                                i--;
                                continue;
                            }
                            mCount--;
                        }
                        mColumns[i] = BuildColumn(sc, Math.Min(ec + insertCount, ceilingColumn));
                        continue;
                    }
                    // The entry runs below insertEndRow, so it must be cut by rows.
                    if (!Divisible) continue;
                    // Its rows sr..insertEndRow shift right as a new piece. The slot keeps rows
                    // insertEndRow+1..er with the original columns, and that start-row change
                    // makes Sorted re-add it.
                    if (sc >= insertFrom)
                    {
                        rt = true;
                        if (sc + insertCount <= ceilingColumn)
                        {
                            if (Sorted || NeedUpdateOnChangedArea)
                            {
                                PrepareBuffer(count, 1);
                                SetItem(count++, sr, sc + insertCount, insertEndRow, Math.Min(ec + insertCount, ceilingColumn));
                                if (i + 1 < mCount)
                                {
                                    RemoveAt(i);
                                    InnerSetItem(mCount, insertEndRow + 1, er, cv);
                                    i--;
                                    continue;
                                }
                                mCount--;
                            }
                            else
                                Append(sr, sc + insertCount, insertEndRow, Math.Min(ec + insertCount, ceilingColumn));
                        }
                        else if (Sorted || NeedUpdateOnChangedArea)
                        {
                            if (i + 1 < mCount)
                            {
                                RemoveAt(i);
                                InnerSetItem(mCount, insertEndRow + 1, er, cv);
                                i--;
                                continue;
                            }
                            mCount--;
                        }
                        mStartRows[i] = insertEndRow + 1;
                        continue;
                    }
                    // The entry starts left of the insertion column. Its in-range rows gain
                    // columns ec+1..ec+insertCount as a new piece when it reaches the insertion
                    // column and sits below the ceiling.
                    if (ec >= insertFrom && ec < ceilingColumn)
                    {
                        rt = true;
                        if (Sorted || NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, sr, ec + 1, insertEndRow, Math.Min(ec + insertCount, ceilingColumn));
                        }
                        else Append(sr, ec + 1, insertEndRow, Math.Min(ec + insertCount, ceilingColumn));
                    }
                    continue;
                }

                // The entry starts above insertStartRow, so its top rows never move.
                if (!Divisible) continue;
                // The entry spans the row range. The slot keeps rows sr..insertStartRow-1, the
                // middle rows move right as one piece, and the rows below keep their original
                // columns as another.
                if (er > insertEndRow)
                {
                    if (sc >= insertFrom)
                    {
                        rt = true;
                        if (sc + insertCount <= ceilingColumn)
                        {
                            if (Sorted || NeedUpdateOnChangedArea)
                            {
                                PrepareBuffer(count, 2);
                                SetItem(count++, insertStartRow, sc + insertCount, insertEndRow, Math.Min(ec + insertCount, ceilingColumn));
                                InnerSetItem(count++, insertEndRow + 1, er, cv);
                            }
                            else
                            {
                                Append(insertStartRow, sc + insertCount, insertEndRow, Math.Min(ec + insertCount, ceilingColumn));
                                InnerAppend(insertEndRow + 1, er, cv);
                            }
                        }
                        if (NeedUpdateOnChangedArea)
                        {
                            if (i + 1 < mCount)
                            {
                                RemoveAt(i);
                                InnerSetItem(mCount, sr, insertStartRow - 1, cv);
                                i--;
                                continue;
                            }
                            mCount--;
                        }
                        // Only the end row of the slot shrinks, so the slot itself needs no Sorted
                        // re-add.
                        mEndRows[i] = insertStartRow - 1;
                        continue;
                    }
                    // The entry crosses the insertion column, so only the middle rows gain the
                    // inserted columns.
                    if (ec >= insertFrom && ec < ceilingColumn)
                    {
                        rt = true;
                        if (Sorted || NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, insertStartRow, ec + 1, insertEndRow, Math.Min(ec + insertCount, ceilingColumn));
                        }
                        else Append(insertStartRow, ec + 1, insertEndRow, Math.Min(ec + insertCount, ceilingColumn));
                    }
                    continue;
                }

                // The entry starts above the range and ends inside it. Rows insertStartRow..er
                // move or stretch, and the slot keeps the rows above.
                if (sc >= insertFrom)
                {
                    rt = true;
                    if (sc + insertCount <= ceilingColumn)
                    {
                        if (Sorted || NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            SetItem(count++, insertStartRow, sc + insertCount, er, Math.Min(ec + insertCount, ceilingColumn));
                        }
                        else Append(insertStartRow, sc + insertCount, er, Math.Min(ec + insertCount, ceilingColumn));
                    }
                    if (NeedUpdateOnChangedArea)
                    {
                        if (i + 1 < mCount)
                        {
                            RemoveAt(i);
                            InnerSetItem(mCount, sr, insertStartRow - 1, cv);
                            i--;
                            continue;
                        }
                        mCount--;
                    }
                    mEndRows[i] = insertStartRow - 1;
                    continue;
                }
                // The entry crosses the insertion column, so its in-range rows gain columns
                // ec+1..ec+insertCount.
                if (ec >= insertFrom && ec < ceilingColumn)
                {
                    rt = true;
                    if (Sorted || NeedUpdateOnChangedArea)
                    {
                        PrepareBuffer(count, 1);
                        SetItem(count++, insertStartRow, ec + 1, er, Math.Min(ec + insertCount, ceilingColumn));
                    }
                    else Append(insertStartRow, ec + 1, er, Math.Min(ec + insertCount, ceilingColumn));
                }
            }
            if (!rt) return false;
            if (count > mCount) ProcessBuffer(count);
            return true;

        }

        /// <summary>
        /// Adjusts entries for deleteCount whole rows removed from deleteFrom. toRow is the first
        /// row after the deleted block. Entries below the block move up, entries wholly inside it
        /// are removed, and entries crossing it are shortened. Entries ending above deleteFrom, or
        /// spanning rows 0 through ceilingRow, are left alone. Scans from the highest index and
        /// returns true if anything changed. Example: deleting 2 rows from 3 (toRow 5) turns rows
        /// 6..8 into 4..6 and rows 1..9 into 1..7.
        /// </summary>
        public bool DeleteUp(int deleteFrom, int deleteCount, int ceilingRow)
        {
            if (mCount < 1) return false;
            bool rt = false;

            int count = mCount, toRow = deleteFrom + deleteCount;
            for (int i = count - 1; i > -1; i--)
            {
                int er = mEndRows[i];
                if (er < deleteFrom) continue;
                int sr = mStartRows[i];
                // Entries covering rows 0 through ceilingRow span the whole height and stay.
                if ((sr == 0) && er >= ceilingRow) continue;
                rt = true;
                // Wholly below the block, the entry moves up by deleteCount.
                if (sr > toRow)
                {
                    mStartRows[i] = sr - deleteCount;
                    mEndRows[i] = er - deleteCount;
                    continue;
                }
                // The entry starts inside the block past deleteFrom. If it also ends there it is
                // removed. Otherwise it now starts at deleteFrom, where the first row after the
                // block lands. Example: deleting 2 rows from 3 turns rows 4..7 into 3..5.
                if (sr > deleteFrom)
                {
                    if (er < toRow)
                    {
                        count--;
                        RemoveWithBuffer(i, count);
                        continue;
                    }
                    // The start row changes, so Sorted also forces a re-add.
                    if (Sorted || NeedUpdateOnChangedArea)
                    {
                        if (i + 1 == mCount)
                        {
                            mCount--;
                            mStartRows[i] = deleteFrom;
                            mEndRows[i] = er - deleteCount;
                            continue;
                        }
                        int cv = mColumns[i];
                        RemoveAt(i);
                        InnerSetItem(mCount, deleteFrom, er - deleteCount, cv);
                        continue;
                    }
                    mStartRows[i] = deleteFrom;
                    mEndRows[i] = er - deleteCount;
                    continue;
                }
                // The entry starts exactly at deleteFrom and ends inside the block, so it is
                // removed.
                if ((sr == deleteFrom) && er < toRow)
                {
                    count--;
                    RemoveWithBuffer(i, count);
                    continue;
                }
                // The entry starts at or above deleteFrom, so its start stays and only its end row
                // is pulled up.
                if (NeedUpdateOnChangedArea)
                {
                    if (i + 1 == mCount)
                    {
                        mCount--;
                        mEndRows[i] = er > toRow ? (er - deleteCount) : deleteFrom;
                        continue;
                    }
                    int cv = mColumns[i];
                    RemoveAt(i);
                    InnerSetItem(mCount, sr, er > toRow ? (er - deleteCount) : deleteFrom, cv);
                    continue;
                }
                mEndRows[i] = er > toRow ? (er - deleteCount) : deleteFrom;
            }
            if (!rt) return false;
            if (count > mCount) ProcessBuffer(count);
            return true;
        }

        /// <summary>
        /// Adjusts entries for rows deleted only within columns deleteStartColumn..deleteEndColumn,
        /// where cells below the block move up. An entry wholly within the column range is shifted,
        /// shortened or removed as in the whole-row overload. An entry sticking out sideways is
        /// split so its in-range part gets the new rows while the parts outside keep theirs. Scans
        /// from the highest index and returns true if any entry overlaps the column range at or
        /// below deleteFrom.
        /// </summary>
        public bool DeleteUp(int deleteFrom, int deleteCount, int deleteStartColumn, int deleteEndColumn, int ceilingRow)
        {
            if (mCount < 1) return false;
            bool rt = false;

            int toRow = deleteFrom + deleteCount;
            int count = mCount;
            for (int i = count - 1; i > -1; i--)
            {
                int er = mEndRows[i];
                if (er < deleteFrom) continue;
                int cv = mColumns[i];
                int ec = GetEndColumn(cv);
                if (ec < deleteStartColumn) continue;
                int sc = GetStartColumn(cv);
                if (sc > deleteEndColumn) continue;
                int sr = mStartRows[i];
                rt = true;
                // The entry starts inside the column range.
                if (sc >= deleteStartColumn)
                {
                    // It also ends inside the range, so it is treated like a whole-row entry.
                    if (ec <= deleteEndColumn)
                    {
                        if (sr > deleteFrom)
                        {
                            if (er < toRow)
                            {
                                count = Math.Max(count, mCount) - 1;
                                RemoveWithBuffer(i, count);
                                continue;
                            }
                            if (Sorted || NeedUpdateOnChangedArea)
                            {
                                // After RemoveAt, the slot at mCount still holds a stale copy of
                                // the old last entry, so its packed columns are rewritten. For the
                                // last entry, lowering mCount makes mCount equal i, so the writes
                                // below land on the entry itself.
                                if (i + 1 == mCount) mCount--;
                                else
                                {
                                    RemoveAt(i);
                                    mColumns[mCount] = cv;
                                }
                                mStartRows[mCount] = sr > toRow ? sr - deleteCount : deleteFrom;
                                mEndRows[mCount] = er - deleteCount;
                            }
                            else
                            {
                                mStartRows[i] = sr > toRow ? sr - deleteCount : deleteFrom;
                                mEndRows[i] = er - deleteCount;
                            }
                            continue;
                        }
                        if (sr == deleteFrom && er < toRow)
                        {
                            count = Math.Max(count, mCount) - 1;
                            RemoveWithBuffer(i, count);
                            continue;
                        }
                        if (NeedUpdateOnChangedArea)
                        {
                            if (i + 1 == mCount) mCount--;
                            else
                            {
                                RemoveAt(i);
                                mColumns[mCount] = cv;
                            }
                            mEndRows[mCount] = er > toRow ? (er - deleteCount) : deleteFrom;
                            continue;
                        }
                        mEndRows[i] = er > toRow ? (er - deleteCount) : deleteFrom;
                        continue;
                    }
                    // The entry extends right of the range. Starting above the block, its in-range
                    // part keeps its top and ends at deleteFrom-1, or at er-deleteCount when it
                    // reaches past the block. The right part keeps rows sr..er.
                    if (sr < deleteFrom)
                    {
                        if (NeedUpdateOnChangedArea)
                        {
                            RemoveAt(i);
                            mEndRows[mCount] = er < toRow ? (deleteFrom - 1) : (er - deleteCount);
                            mColumns[mCount] = BuildColumn(sc, deleteEndColumn);
                            // When i was the last live entry, slot mCount is the entry's own slot
                            // and its start row is already sr.
                            if (i < mCount) mStartRows[mCount] = sr;
                            PrepareBuffer(count, 1);
                            SetItem(count++, sr, deleteEndColumn + 1, er, ec);
                            continue;
                        }
                        // Sorted: the in-range part keeps its start row, so it stays in the slot
                        // while the right part is parked.
                        if (Sorted)
                        {
                            mEndRows[i] = er < toRow ? (deleteFrom - 1) : (er - deleteCount);
                            mColumns[i] = BuildColumn(sc, deleteEndColumn);
                            PrepareBuffer(count, 1);
                            SetItem(count++, sr, deleteEndColumn + 1, er, ec);
                            continue;
                        }
                        // Unsorted: the in-range part is appended with its new rows, and the slot
                        // keeps the right part.
                        Append(sr, sc, er < toRow ? (deleteFrom - 1) : (er - deleteCount), deleteEndColumn);
                        mColumns[i] = BuildColumn(deleteEndColumn+1, ec);
                        continue;
                    }
                    // The entry starts within or below the block and reaches at least toRow. Its
                    // in-range part starts at deleteFrom, or at sr-deleteCount when it began below
                    // the block, and ends at er-deleteCount.
                    if (er >= toRow)
                    {
                        if (Sorted || NeedUpdateOnChangedArea)
                        {
                            RemoveAt(i);
                            SetItem(mCount, sr >= toRow ? (sr - deleteCount) : deleteFrom, sc, er - deleteCount, deleteEndColumn);
                            PrepareBuffer(count, 1);
                            SetItem(count++, sr, deleteEndColumn + 1, er, ec);
                        }
                        else
                        {
                            Append(sr >= toRow ? (sr - deleteCount) : deleteFrom, sc, er - deleteCount, deleteEndColumn);
                            mColumns[i] = BuildColumn(deleteEndColumn+1, ec);
                        }
                        continue;
                    }
                    // The entry starts and ends within the block, so its in-range part disappears
                    // and only the right part remains, with unchanged rows.
                    if (Sorted || NeedUpdateOnChangedArea)
                    {
                        RemoveAt(i);
                        mColumns[mCount] = BuildColumn(deleteEndColumn+1, ec);
                        // As above, the rows need rewriting only when RemoveAt left a stale copy
                        // in slot mCount.
                        if (i < mCount)
                        {
                            mStartRows[mCount] = sr;
                            mEndRows[mCount] = er;
                        }
                        continue;
                    }
                    mColumns[i] = BuildColumn(deleteEndColumn+1, ec);
                    continue;

                }

                // For an entry starting left of the column range, offsetRow..offsetRowEnd is where
                // its in-range rows end up. A value of -1 means those rows all fall inside the
                // deleted block. The three cases are: starting above the block, starting below it,
                // and starting inside but ending past it.
                int offsetRow = -1, offsetRowEnd = -1;
                if (sr < deleteFrom)
                {
                    offsetRow = sr;
                    offsetRowEnd = er < toRow ? (deleteFrom - 1) : (er - deleteCount);
                }
                else if (sr >= toRow)
                {
                    offsetRow = sr - deleteCount;
                    offsetRowEnd = er - deleteCount;
                }
                else if (er >= toRow)
                {
                    offsetRow = deleteFrom;
                    offsetRowEnd = er - deleteCount;
                }

                // The entry also extends right of the range. The slot keeps columns
                // sc..deleteStartColumn-1, and the moved middle and the unchanged right part are
                // added.
                if (ec > deleteEndColumn)
                {
                    if (offsetRow > -1)
                    {
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 2);
                            // The piece with the smaller start row takes the slot at mCount, ahead
                            // of the other in the pending region, which ProcessBuffer re-adds in
                            // index order.
                            if (offsetRow < sr)
                            {
                                RemoveAt(i);
                                SetItem(mCount, offsetRow, deleteStartColumn, offsetRowEnd, deleteEndColumn);
                                SetItem(count++, sr, sc, er, deleteStartColumn - 1);
                            }
                            else
                            {
                                if (i + 1 == mCount)
                                {
                                    mCount--;
                                    mColumns[i] = BuildColumn(sc, deleteStartColumn - 1);
                                }
                                else
                                {
                                    RemoveAt(i);
                                    SetItem(mCount, sr, sc, er, deleteStartColumn - 1);
                                }
                                SetItem(count++, offsetRow, deleteStartColumn, offsetRowEnd, deleteEndColumn);
                            }
                            SetItem(count++, sr, deleteEndColumn + 1, er, ec);
                            continue;
                        }

                        mColumns[i] = BuildColumn(sc, deleteStartColumn - 1);
                        if (Sorted)
                        {
                            PrepareBuffer(count, 2);
                            SetItem(count++, offsetRow, deleteStartColumn, offsetRowEnd, deleteEndColumn);
                            SetItem(count++, sr, deleteEndColumn + 1, er, ec);
                        }
                        else
                        {
                            Append(offsetRow, deleteStartColumn, offsetRowEnd, deleteEndColumn);
                            Append(sr, deleteEndColumn + 1, er, ec);
                        }
                        continue;
                    }
                    // The in-range rows were all deleted, so the slot is narrowed to the left
                    // columns.
                    if (NeedUpdateOnChangedArea)
                    {
                        if (i + 1 == mCount)
                        {
                            mCount--;
                            mColumns[i] = BuildColumn(sc, deleteStartColumn - 1);
                        }
                        else
                        {
                            RemoveAt(i);
                            SetItem(mCount, sr, sc, er, deleteStartColumn - 1);
                        }
                        continue;
                    }
                    mColumns[i] = BuildColumn(sc, deleteStartColumn - 1);
                    continue;

                }
                // The entry ends inside the column range. The slot keeps the left columns, and the
                // moved in-range part, if any, is added.
                if (offsetRow > -1)
                {
                    if (NeedUpdateOnChangedArea)
                    {
                        if (offsetRow < sr)
                        {
                            RemoveAt(i);
                            SetItem(mCount, offsetRow, deleteStartColumn, offsetRowEnd, ec);
                            PrepareBuffer(count, 1);
                            SetItem(count++, sr, sc, er, deleteStartColumn - 1);
                        }
                        else
                        {
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mColumns[i] = BuildColumn(sc, deleteStartColumn - 1);
                            }
                            else
                            {
                                RemoveAt(i);
                                SetItem(mCount, sr, sc, er, deleteStartColumn - 1);
                            }
                            PrepareBuffer(count, 1);
                            SetItem(count++, offsetRow, deleteStartColumn, offsetRowEnd, ec);
                        }
                        continue;
                    }

                    if (Sorted)
                    {
                        PrepareBuffer(count, 1);
                        SetItem(count++, offsetRow, deleteStartColumn, offsetRowEnd, ec);
                    }
                    else Append(offsetRow, deleteStartColumn, offsetRowEnd, ec);
                    mColumns[i] = BuildColumn(sc, deleteStartColumn - 1);
                    continue;


                }
                // The in-range rows were all deleted, so only the left columns remain.
                if (NeedUpdateOnChangedArea)
                {
                    if (i + 1 == mCount)
                    {
                        mCount--;
                        mColumns[i] = BuildColumn(sc, deleteStartColumn - 1);
                    }
                    else
                    {
                        RemoveAt(i);
                        SetItem(mCount, sr, sc, er, deleteStartColumn - 1);
                    }
                    continue;
                }
                mColumns[i] = BuildColumn(sc, deleteStartColumn - 1);


            }
            if (!rt) return false;
            if (count > mCount) ProcessBuffer(count);
            return true;
        }

        /// <summary>
        /// Column counterpart of the whole-row DeleteUp, for deleteCount columns removed from
        /// deleteFrom, with toColumn the first column after the block. In this method ec holds the
        /// packed pair, er the end column and sc the start column. Returns true if any entry ends
        /// at or right of deleteFrom, apart from entries spanning columns 0 through ceilingColumn.
        /// </summary>
        public bool DeleteLeft(int deleteFrom, int deleteCount, int ceilingColumn)
        {
            if (mCount < 1) return false;
            bool rt = false;

            int count = mCount, toColumn = deleteFrom + deleteCount;
            for (int i = count - 1; i > -1; i--)
            {
                int  ec = mColumns[i]; 
                int er = GetEndColumn(ec);
                if (er < deleteFrom) continue;
                int sc = GetStartColumn(ec);
                // Entries covering columns 0 through ceilingColumn span the whole width and stay.
                if ((sc == 0) && er >= ceilingColumn) continue;
                rt = true;
                // Wholly right of the block, both columns move left. Example: deleting 2 columns
                // from 3 (toColumn 5) turns cols 7..9 into 5..7.
                if (sc > toColumn)
                {
                    mColumns[i] = BuildColumn(sc - deleteCount, er - deleteCount);
                    continue;
                }
                // The entry starts inside the block. It is removed if it also ends there;
                // otherwise it starts at deleteFrom and its end moves left.
                if (sc > deleteFrom)
                {
                    if (er < toColumn)
                    {
                        count--;
                        RemoveWithBuffer(i, count);
                        continue;
                    }
                    // The start column changes, so Sorted also forces a re-add.
                    if (Sorted || NeedUpdateOnChangedArea)
                    {
                        if (i + 1 == mCount)
                        {
                            mCount--;
                            mColumns[i] = BuildColumn(deleteFrom, er - deleteCount);
                        }
                        else
                        {
                            int sr = mStartRows[i], insertEndRow = mEndRows[i];
                            RemoveAt(i);
                            SetItem(mCount, sr, deleteFrom, insertEndRow, er - deleteCount);
                        }
                        continue;
                    }
                    mColumns[i] = BuildColumn(deleteFrom, er - deleteCount);
                    continue;
                }
                // The entry starts exactly at deleteFrom and ends inside the block, so it is
                // removed.
                if ((sc == deleteFrom) && er < toColumn)
                {
                    count--;
                    RemoveWithBuffer(i, count);
                    continue;
                }
                // The entry starts at or left of deleteFrom, so only its end column is pulled
                // left.
                if (NeedUpdateOnChangedArea)
                {
                    if (i + 1 == mCount)
                    {
                        mCount--;
                        mColumns[i] = BuildColumn(sc, er > toColumn ? (er - deleteCount) : deleteFrom);
                    }
                    else
                    {
                        int sr = mStartRows[i], insertEndRow = mEndRows[i];
                        RemoveAt(i);
                        SetItem(mCount, sr, sc, insertEndRow, er > toColumn ? (er - deleteCount) : deleteFrom);
                    }
                    continue;
                }
                mColumns[i] = BuildColumn(sc, er > toColumn ? (er - deleteCount) : deleteFrom);
            }
            if (!rt) return false;
            if (count > mCount) ProcessBuffer(count);
            return true;
        }

        /// <summary>
        /// Adjusts entries for columns deleted only within rows deleteStartRow..deleteEndRow, with
        /// cells to the right moving left. It is the row-range counterpart of the column-ranged
        /// DeleteUp and scans upward from index 0. Here ec holds the packed pair, sc the end column
        /// and insertEndRow the start column. An entry within the row range is shifted, trimmed or
        /// removed as in the whole-column overload. One sticking out above or below is split so
        /// only its in-range rows get the new columns.
        /// </summary>
        public bool DeleteLeft(int deleteFrom, int deleteCount, int deleteStartRow, int deleteEndRow, int ceilingColumn)
        {
            if (mCount < 1) return false;
            bool rt = false;

            int toColumn = deleteFrom + deleteCount;
            int count = mCount;
            // As in the row-ranged InsertRight, i < count keeps appended pieces from being
            // processed a second time, and i < mCount keeps parked entries out of the scan.
            for (int i = 0; i < mCount && i < count; i++)
            {
                int sr = mStartRows[i]; 
                if(sr > deleteEndRow)
                {
                    if (Sorted) break;
                    continue;
                }
                int er = mEndRows[i];
                if (er < deleteStartRow) continue;
                int ec = mColumns[i];
                int sc = GetEndColumn(ec);
                if (sc < deleteFrom) continue;
                int insertEndRow = GetStartColumn(ec);
                if ((insertEndRow == 0) && sc >= ceilingColumn) continue;
                rt = true;
                // The entry lies within the deleted rows and follows the whole-column DeleteLeft
                // rules. i-- after each removal makes the shifted entry the next one examined.
                if (sr >= deleteStartRow)
                {
                    if (er <= deleteEndRow)
                    {
                        if (insertEndRow > toColumn)
                        {
                            mColumns[i] = BuildColumn(insertEndRow - deleteCount, sc - deleteCount);
                            continue;
                        }
                        if (insertEndRow > deleteFrom)
                        {
                            if (sc < toColumn)
                            {
                                count--;
                                // Math.Max keeps the shift reaching the last live entry when
                                // appends have pushed mCount past count.
                                RemoveWithBuffer(i, Math.Max(count, mCount - 1));
                                i--;
                                continue;
                            }
                            if (Sorted || NeedUpdateOnChangedArea)
                            {
                                if (i + 1 == mCount)
                                {
                                    mCount--;
                                    mColumns[i] = BuildColumn(deleteFrom, sc - deleteCount);
                                    break;
                                }
                                RemoveAt(i);
                                i--;
                                SetItem(mCount, sr, deleteFrom, er, sc - deleteCount);
                                continue;
                            }
                            mColumns[i] = BuildColumn(deleteFrom, sc - deleteCount);
                            continue;
                        }
                        if (insertEndRow == deleteFrom && sc < toColumn)
                        {
                            count--;
                            RemoveWithBuffer(i, Math.Max(count, mCount - 1));
                            i--;
                            continue;
                        }
                        if (NeedUpdateOnChangedArea)
                        {
                            if (i == mCount)
                            {
                                mCount--;
                                mColumns[i] = BuildColumn(insertEndRow, sc > toColumn ? (sc - deleteCount) : deleteFrom);
                                break;
                            }
                            RemoveAt(i);
                            i--;
                            SetItem(mCount, sr, insertEndRow, er, sc > toColumn ? (sc - deleteCount) : deleteFrom);
                            continue;
                        }
                        mColumns[i] = BuildColumn(insertEndRow, sc > toColumn ? (sc - deleteCount) : deleteFrom);
                        continue;
                    }
                    // The entry starts within the rows and runs below deleteEndRow. Rows
                    // sr..deleteEndRow get the new columns, and rows deleteEndRow+1..er keep the
                    // original ones.
                    if (!Divisible) continue;
                    // The entry starts left of the block. Its top part keeps its start column and
                    // ends at deleteFrom-1, or at its end less deleteCount when it reaches past
                    // the block.
                    if (insertEndRow < deleteFrom)
                    {
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            InnerSetItem(count++, deleteEndRow + 1, er, mColumns[i]);
                            if (i == mCount)
                            {
                                mCount--;
                                mEndRows[i] = deleteEndRow;
                                mColumns[i] = BuildColumn(insertEndRow, sc < toColumn ? (deleteFrom - 1) : (sc - deleteCount));
                                break;
                            }
                            RemoveAt(i);
                            i--;
                            SetItem(mCount, sr, insertEndRow, deleteEndRow, sc < toColumn ? (deleteFrom - 1) : (sc - deleteCount));
                            continue;
                        }
                        if (Sorted)
                        {
                            mEndRows[i] = deleteEndRow;
                            mColumns[i] = BuildColumn(insertEndRow, sc < toColumn ? (deleteFrom - 1) : (sc - deleteCount));
                            PrepareBuffer(count, 1);
                            InnerSetItem(count++, deleteEndRow + 1, er, ec);
                            continue;
                        }
                        // Unsorted: the top part is appended and the slot becomes the bottom part.
                        Append(sr, insertEndRow, deleteEndRow, sc < toColumn ? (deleteFrom - 1) : (sc - deleteCount));
                        mStartRows[i] = deleteEndRow + 1;
                        continue;
                    }
                    // The entry starts within or right of the block and ends at or past toColumn.
                    // Its top part starts at deleteFrom or shifts left by deleteCount.
                    if (sc >= toColumn)
                    {
                        if (Sorted || NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            InnerSetItem(count++, deleteEndRow + 1, er, mColumns[i]);
                            if (i == mCount)
                            {
                                mCount--;
                                mEndRows[i] = deleteEndRow;
                                mColumns[i] = BuildColumn(insertEndRow >= toColumn ? (insertEndRow - deleteCount) : deleteFrom, sc - deleteCount);
                                break;
                            }
                            RemoveAt(i);
                            i--;
                            SetItem(
                            mCount, sr, insertEndRow >= toColumn ? (insertEndRow - deleteCount) : deleteFrom, deleteEndRow, sc - deleteCount );
                            continue;
                        }
                        Append(sr, insertEndRow >= toColumn ? (insertEndRow - deleteCount) : deleteFrom, deleteEndRow, sc - deleteCount);
                        mStartRows[i] = deleteEndRow + 1;
                        continue;
                    }
                    // The top part falls wholly in the deleted columns, so only the bottom part
                    // remains and just the start row moves.
                    if (Sorted || NeedUpdateOnChangedArea)
                    {
                        if (i == mCount)
                        {
                            mCount--;
                            mStartRows[i] = deleteEndRow + 1;
                            break;
                        }
                        RemoveAt(i);
                        i--;
                        InnerSetItem(mCount, deleteEndRow + 1, er, ec);
                        continue;
                    }
                    mStartRows[i] = deleteEndRow + 1;
                    continue;
                }

                // The entry starts above deleteStartRow, so its top rows keep their columns in the
                // slot.
                if (!Divisible) continue;
                if (er > deleteEndRow)
                {
                    // offsetColumn..offsetColumnEnd is where the in-range rows' columns end up, as
                    // with offsetRow in DeleteUp. A value of -1 means they were all deleted.
                    int offsetColumn = -1, offsetColumnEnd = -1;
                    if (insertEndRow < deleteFrom)
                    {
                        offsetColumn = insertEndRow;
                        offsetColumnEnd = sc < toColumn ? (deleteFrom - 1) : (sc - deleteCount);
                    }
                    else if (insertEndRow >= toColumn)
                    {
                        offsetColumn = insertEndRow - deleteCount;
                        offsetColumnEnd = sc - deleteCount;
                    }
                    else if (sc >= toColumn)
                    {
                        offsetColumn = deleteFrom;
                        offsetColumnEnd = sc - deleteCount;
                    }

                    // The slot keeps rows sr..deleteStartRow-1. The moved middle rows and the
                    // unchanged rows below the range are added.
                    if (offsetColumn > -1)
                    {
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 2);
                            SetItem(count++, deleteStartRow, offsetColumn, deleteEndRow, offsetColumnEnd);
                            InnerSetItem(count++, deleteEndRow + 1, er, mColumns[i]);
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[i] = deleteStartRow - 1;
                                break;
                            }
                            RemoveAt(i);
                            i--;
                            InnerSetItem(mCount, sr, deleteStartRow - 1, ec);
                            continue;
                        }
                        if (Sorted)
                        {
                            PrepareBuffer(count, 2);
                            SetItem(count++, deleteStartRow, offsetColumn, deleteEndRow, offsetColumnEnd);
                            InnerSetItem(count++, deleteEndRow + 1, er, mColumns[i]);
                        }
                        else
                        {
                            Append(deleteStartRow, offsetColumn, deleteEndRow, offsetColumnEnd);
                            InnerAppend(deleteEndRow + 1, er, mColumns[i]);
                        }
                    }
                    else
                    {
                        // The middle rows were wholly deleted, so only the part below the range is
                        // added.
                        if (NeedUpdateOnChangedArea)
                        {
                            PrepareBuffer(count, 1);
                            InnerSetItem(count++, deleteEndRow + 1, er, mColumns[i]);
                            if (i + 1 == mCount)
                            {
                                mCount--;
                                mEndRows[i] = deleteStartRow - 1;
                                break;
                            }
                            RemoveAt(i);
                            i--;
                            InnerSetItem(mCount, sr, deleteStartRow - 1, ec);
                            continue;
                        }
                        if (Sorted)
                        {
                            PrepareBuffer(count, 1);
                            InnerSetItem(count++, deleteEndRow + 1, er, mColumns[i]);
                        }
                        else InnerAppend(deleteEndRow + 1, er, mColumns[i]);
                    }
                    mEndRows[i] = deleteStartRow - 1;
                    continue;
                }

                // The entry ends within the rows. insertEndColumn and deleteEndColumn hold the new
                // start and end column of its in-range part, or -1 when that part was deleted.
                int insertEndColumn = -1, deleteEndColumn = -1;
                if (insertEndRow < deleteFrom)
                {
                    insertEndColumn = insertEndRow;
                    deleteEndColumn = sc < toColumn ? (deleteFrom - 1) : (sc - deleteCount);
                }
                else if (insertEndRow >= toColumn)
                {
                    insertEndColumn = insertEndRow - deleteCount;
                    deleteEndColumn = sc - deleteCount;
                }
                else if (sc >= toColumn)
                {
                    insertEndColumn = deleteFrom;
                    deleteEndColumn = sc - deleteCount;
                }
                if (insertEndColumn > -1)
                {
                    if (NeedUpdateOnChangedArea)
                    {
                        PrepareBuffer(count, 1);
                        SetItem(count++, deleteStartRow, insertEndColumn, er, deleteEndColumn);
                        if (i + 1 == mCount)
                        {
                            mCount--;
                            mEndRows[i] = deleteStartRow - 1;
                            break;
                        }
                        RemoveAt(i);
                        i--;
                        InnerSetItem(mCount, sr, deleteStartRow - 1, ec);
                        continue;
                    }
                    if (Sorted)
                    {
                        PrepareBuffer(count, 1);
                        SetItem(count++, deleteStartRow, insertEndColumn, er, deleteEndColumn);
                    }
                    else Append(deleteStartRow, insertEndColumn, er, deleteEndColumn);
                    mEndRows[i] = deleteStartRow - 1;
                    continue;
                }
                // The in-range part was deleted, so only the top rows remain in the slot.
                if (NeedUpdateOnChangedArea)
                {
                    if (i + 1 == mCount)
                    {
                        mCount--;
                        mEndRows[i] = deleteStartRow - 1;
                        break;
                    }
                    RemoveAt(i);
                    i--;
                    InnerSetItem(mCount, sr, deleteStartRow - 1, ec);
                    continue;
                }
                mEndRows[i] = deleteStartRow - 1;

            }

            if (!rt) return false;
            if (count > mCount) ProcessBuffer(count);
            return true;
        }

        /// <summary>
        /// Writes at the end without going through InnerAdd, so an override's placement rules do
        /// not apply.
        /// </summary>
        public void Append(CellArea ca)
        {
            Append(ca.StartRow, ca.StartColumn, ca.EndRow, ca.EndColumn);
        }

        /// <summary>
        /// Appends the one-cell area (row, col), growing the arrays when full.
        /// </summary>
        public void Append(int row, int col)
        {
            if (mCount == mStartRows.Length) ExpandCapacity();
            SetItem(mCount, row, col);
            mCount++;
        }

        /// <summary>
        /// Writes the four edges straight into slot mCount and then counts it.
        /// </summary>
        public void Append(int startRow, int startColumn, int endRow, int endColumn)
        {
            if (mCount == mStartRows.Length) ExpandCapacity();
            SetItem(mCount, startRow, startColumn, endRow, endColumn);
            mCount++;
        }

        /// <summary>
        /// Empties the collection. The arrays are replaced only for a positive capacity that
        /// differs from the current length; otherwise the old arrays, and any sharing set up by the
        /// copy constructor, stay.
        /// </summary>
        public void Clear(int capacity)
        {
            mCount = 0;
            if (capacity > 0 && capacity != mStartRows.Length)
            {
                mStartRows = new int[capacity];
                mEndRows = new int[capacity];
                mColumns = new int[capacity];
            }
        }

        /// <summary>
        /// Number of live entries; pending slots are not included.
        /// </summary>
        public int Count { get { return mCount; } }

        /// <summary>
        /// Reads decode the packed pair into a new CellArea. Writes go straight to the slot, with
        /// no check against mCount and no change to the count.
        /// </summary>
        public CellArea this[int index]
        {
            get
            {
                int cv = mColumns[index];
                return CellArea.CreateCellArea(mStartRows[index], cv >> BITS_COLUMN, mEndRows[index], cv & MASK_COLUMN);
            }
            set { SetItem(index, value); }
        }

        /// <summary>
        /// Inserts at pos and shifts the entries from pos upward by one. pos may equal Count to add
        /// at the end. Bypasses InnerAdd.
        /// </summary>
        public void Insert(int pos, CellArea ca)
        {
            InnerInsert(pos, ca.StartRow, ca.EndRow, BuildColumn(ca.StartColumn, ca.EndColumn));
        }

        public void Insert(int pos, int startRow, int startColumn, int endRow, int endColumn)
        {
            InnerInsert(pos, startRow, endRow, BuildColumn(startColumn, endColumn));
        }

        /// <summary>
        /// Drops entry pos and shifts the live entries after it down. Slots past the new mCount,
        /// including any pending region, are not moved, and removing the last entry only lowers the
        /// count.
        /// </summary>
        public void RemoveAt(int pos)
        {
            mCount--;
            if (pos == mCount) return;
            Array.Copy(mStartRows, pos + 1, mStartRows, pos, mCount - pos);
            Array.Copy(mEndRows, pos + 1, mEndRows, pos, mCount - pos);
            Array.Copy(mColumns, pos + 1, mColumns, pos, mCount - pos);
        }

        /// <summary>
        /// Removes count entries starting at from. A range reaching the end simply truncates, and a
        /// from at or past mCount does nothing. Example: with 6 entries, from 1 and count 2 leave
        /// 4, with old entries 3..5 moved to 1..3.
        /// </summary>
        public void RemoveAt(int from, int count)
        {
            if (from >= mCount) return;
            int to = from + count;
            if (to >= mCount) mCount = from;
            else
            {
                mCount -= count;
                Array.Copy(mStartRows, to, mStartRows, from, mCount - from);
                Array.Copy(mEndRows, to, mEndRows, from, mCount - from);
                Array.Copy(mColumns, to, mColumns, from, mCount - from);
            }
        }

        /// <summary>
        /// Grows to at least totalCount and at least twice the current count. Only the live entries
        /// are copied.
        /// </summary>
        public void EnsureCapacity(int totalCount)
        {
            if (totalCount <= mStartRows.Length) return;
            int newCapacity = Math.Max(mCount << 1, totalCount);
            int[] buf = new int[newCapacity];
            Array.Copy(mStartRows, 0, buf, 0, mCount);
            mStartRows = buf;
            buf = new int[newCapacity];
            Array.Copy(mEndRows, 0, buf, 0, mCount);
            mEndRows = buf;
            buf = new int[newCapacity];
            Array.Copy(mColumns, 0, buf, 0, mCount);
            mColumns = buf;
        }

        /// <summary>
        /// Order-sensitive equality: same count and identical entries at each index, comparing
        /// packed columns directly.
        /// </summary>
        public bool EqualsAreaSequence(CellAreaCollection another)
        {
            if (mCount != another.mCount) return false;
            for (int i = mCount - 1; i > -1; i--)
            {
                if (mStartRows[i] != another.mStartRows[i] || mEndRows[i] != another.mEndRows[i] || mColumns[i] != another.mColumns[i]) return false;
            }
            return true;
        }

        /// <summary>
        /// Cuts entry indexToBeSplit along byArea's edges. The slot keeps the overlap, and the
        /// parts outside it are appended: first the band above, then the band below, then the left
        /// and right parts within the overlap's rows. Returns false if byArea misses the entry or
        /// already covers it whole. Example: entry rows 0..9 cols 0..9 split by rows 2..3 cols 4..5
        /// appends rows 0..1 cols 0..9, rows 4..9 cols 0..9, rows 2..3 cols 0..3 and rows 2..3 cols
        /// 6..9.
        /// </summary>
        internal bool Split(int indexToBeSplit, CellArea byArea)
        {
            int sr = mStartRows[indexToBeSplit];
            if (byArea.EndRow < sr) return false;
            int er = mEndRows[indexToBeSplit];
            if (byArea.StartRow > er) return false;
            int cv = mColumns[indexToBeSplit];
            int ec = GetEndColumn(cv);
            if (byArea.StartColumn > ec) return false;
            cv = GetStartColumn(cv);
            if (byArea.EndColumn < cv) return false;

            bool rt = false;
            if (byArea.StartRow > sr)
            {
                rt = true;
                Append(sr, cv, byArea.StartRow - 1, ec);
                // sr and er are narrowed as they go, so the side pieces cover only the overlap's
                // rows.
                mStartRows[indexToBeSplit] = sr = byArea.StartRow;
            }
            if (byArea.EndRow < er)
            {
                rt = true;
                Append(byArea.EndRow + 1, cv, er, ec);
                mEndRows[indexToBeSplit] = er = byArea.EndRow;
            }
            if (byArea.StartColumn > cv)
            {
                rt = true;
                Append(sr, cv, er, byArea.StartColumn - 1);
                if (byArea.EndColumn < ec)
                {
                    Append(sr, byArea.EndColumn + 1, er, ec);
                    mColumns[indexToBeSplit] = BuildColumn(byArea.StartColumn, byArea.EndColumn);
                }
                else mColumns[indexToBeSplit] = BuildColumn(byArea.StartColumn, ec);
            }
            else if (byArea.EndColumn < ec)
            {
                rt = true;
                Append(CellArea.CreateCellArea(sr, byArea.EndColumn + 1, er, ec));
                mColumns[indexToBeSplit] = BuildColumn(cv, byArea.EndColumn);
            }

            return rt;
        }

        /// <summary>
        /// Appends an entry whose columns are already packed, growing the arrays when full and
        /// bypassing InnerAdd.
        /// </summary>
        protected void InnerAppend(int startRow, int endRow, int cv)
        {
            if (mCount == mStartRows.Length) ExpandCapacity();
            InnerSetItem(mCount, startRow, endRow, cv);
            mCount++;
        }

        /// <summary>
        /// When full, allocates doubled arrays and copies the parts before and after pos around the
        /// gap in one pass. Otherwise the entries from pos are shifted up by one in place. The
        /// count grows before the new entry is written at pos.
        /// </summary>
        protected void InnerInsert(int pos, int startRow, int endRow, int cv)
        {
            if (mCount == mStartRows.Length)
            {
                int newCapacity = mCount << 1;
                int[] sr = new int[newCapacity], er = new int[newCapacity], cols = new int[newCapacity];
                int count;
                if (pos > 0)
                {
                    Array.Copy(mStartRows, 0, sr, 0, pos);
                    Array.Copy(mEndRows, 0, er, 0, pos);
                    Array.Copy(mColumns, 0, cols, 0, pos);
                }
                if (pos < mCount)
                {
                    count = mCount - pos;
                    Array.Copy(mStartRows, pos, sr, pos + 1, count);
                    Array.Copy(mEndRows, pos, er, pos + 1, count);
                    Array.Copy(mColumns, pos, cols, pos + 1, count);
                }
                mStartRows = sr;
                mEndRows = er;
                mColumns = cols;
            }
            else if (pos < mCount)
            {
                int count = mCount - pos;
                Array.Copy(mStartRows, pos, mStartRows, pos + 1, count);
                Array.Copy(mEndRows, pos, mEndRows, pos + 1, count);
                Array.Copy(mColumns, pos, mColumns, pos + 1, count);
            }
            mCount++;
            InnerSetItem(pos, startRow, endRow, cv);
        }

        /// <summary>
        /// Swaps two entries across all three arrays.
        /// </summary>
        protected void SwitchItems(int pos1, int pos2)
        {
            int v = mStartRows[pos2];
            mStartRows[pos2] = mStartRows[pos1];
            mStartRows[pos1] = v;
            v = mEndRows[pos2];
            mEndRows[pos2] = mEndRows[pos1];
            mEndRows[pos1] = v;
            v = mColumns[pos2];
            mColumns[pos2] = mColumns[pos1];
            mColumns[pos1] = v;
        }

        /// <summary>
        /// Makes room for addedCount more slots after endPosition, the end of the pending region.
        /// Unlike ExpandCapacity, it copies everything up to endPosition, so parked entries
        /// survive. The new size is at least double mCount. Example: mCount 3, endPosition 4,
        /// length 4, and 3 pieces to add give a new length of 7.
        /// </summary>
        protected void PrepareBuffer(int endPosition, int addedCount)
        {
            addedCount += endPosition;
            if (addedCount <= mStartRows.Length) return;
            addedCount = Math.Max(mCount << 1, addedCount);
            int[] buf = new int[addedCount];
            Array.Copy(mStartRows, 0, buf, 0, endPosition);
            mStartRows = buf;
            buf = new int[addedCount];
            Array.Copy(mEndRows, 0, buf, 0, endPosition);
            mEndRows = buf;
            buf = new int[addedCount];
            Array.Copy(mColumns, 0, buf, 0, endPosition);
            mColumns = buf;
        }

        /// <summary>
        /// Packs the columns inline, with the same result as BuildColumn. None of the SetItem
        /// overloads touch mCount.
        /// </summary>
        protected void SetItem(int pos, CellArea ca)
        {
            mStartRows[pos] = ca.StartRow;
            mEndRows[pos] = ca.EndRow;
            mColumns[pos] = ca.StartColumn << BITS_COLUMN | ca.EndColumn;
        }

        /// <summary>
        /// Writes a one-cell entry whose start and end are the same cell.
        /// </summary>
        protected void SetItem(int pos, int row, int col)
        {
            mStartRows[pos] = row;
            mEndRows[pos] = row;
            mColumns[pos] = col <<BITS_COLUMN | col;
        }

        protected void SetItem(int pos, int startRow, int startColumn, int endRow, int endColumn)
        {
            mStartRows[pos] = startRow;
            mEndRows[pos] = endRow;
            mColumns[pos] = BuildColumn(startColumn, endColumn);
        }

        /// <summary>
        /// Writes an entry whose columns are already packed.
        /// </summary>
        protected void InnerSetItem(int pos, int startRow, int endRow, int cv)
        {
            mStartRows[pos] = startRow;
            mEndRows[pos] = endRow;
            mColumns[pos] = cv;
        }

        /// <summary>
        /// Removes entry pos and closes the gap up to lastPosition, the last occupied slot of the
        /// pending region, so parked entries move along and stay right after the live ones.
        /// Example: live 0..4 and parked 5..6; removing 2 with lastPosition 6 leaves live 0..3 and
        /// parked 4..5.
        /// </summary>
        protected void RemoveWithBuffer(int pos, int lastPosition)
        {
            mCount--;
            if (pos == lastPosition) return;
            Array.Copy(mStartRows, pos + 1, mStartRows, pos, lastPosition - pos);
            Array.Copy(mEndRows, pos + 1, mEndRows, pos, lastPosition - pos);
            Array.Copy(mColumns, pos + 1, mColumns, pos, lastPosition - pos);
        }

        /// <summary>
        /// Re-adds the pending entries, slots mCount up to endPosition, through InnerAdd in index
        /// order. In the base class, each InnerAdd writes the entry onto its own slot and raises
        /// mCount, so the entries simply become live.
        /// </summary>
        protected void ProcessBuffer(int endPosition)
        {
            for (int i = mCount; i < endPosition; i++) InnerAdd(mStartRows[i], mEndRows[i], mColumns[i]);
        }

        /// <summary>
        /// Packs a column pair: the start column in the high half and the end column in the low 16
        /// bits.
        /// </summary>
        protected static int BuildColumn(int startColumn, int endColumn)
        {
            return startColumn << BITS_COLUMN | endColumn;
        }

        /// <summary>
        /// Packs a one-column pair, with the same column in both halves.
        /// </summary>
        protected static int BuildColumn(int col)
        {
            return col << BITS_COLUMN | col;
        }

        /// <summary>
        /// Replaces the start column while keeping the end column in the low 16 bits.
        /// </summary>
        protected static int UpdateStartColumn(int cv, int startColumn)
        {
            return startColumn << BITS_COLUMN | cv & MASK_COLUMN;
        }

        /// <summary>
        /// Clears the low 16 bits and ORs in the new end column, which must therefore fit in 16
        /// bits.
        /// </summary>
        protected static int UpdateEndColumn(int cv, int endColumn)
        {
            return cv & ~MASK_COLUMN | endColumn;
        }

        /// <summary>
        /// The arithmetic shift returns the high half, so start columns of 32768 or more come back
        /// negative.
        /// </summary>
        protected static int GetStartColumn(int cv)
        {
            return cv >> BITS_COLUMN;
        }

        /// <summary>
        /// Masks off the start column and leaves the end column.
        /// </summary>
        protected static int GetEndColumn(int cv)
        {
            return cv & MASK_COLUMN;
        }

        /// <summary>
        /// Enumerates every live entry as a CellArea, in index order.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return new WrappedIEnumerator(new EnumeratorAll(this));
        }

        /// <summary>
        /// Enumerates, in index order, only the entries overlapping target.
        /// </summary>
        public IEnumerator GetIntersectedEnumerator(CellArea target)
        {
            return new WrappedIEnumerator(new EnumeratorIntersect(this, target));
        }

        /// <summary>
        /// Builds "Areas(n){" followed by cell names. An empty collection prints "Empty".
        /// </summary>
        public override string ToString()
        {
            if (mCount < 1) return "Empty";
            StringBuilder sb = new StringBuilder(mCount << 3);
            sb.Append("Areas(");
            sb.Append(PalFormatter.IntToStr(mCount));
            sb.Append("){");
            // Prints at most five leading entries and then the last one, with "..." when entries
            // were skipped. 7 entries print 0..4, "...", then 6. 6 entries print all six. 3
            // entries print 0 and 1, then 2.
            int count = mCount > 5 ? 5 : mCount - 1;
            for (int i = 0; i < count; i++)
            {
                ItemToString(i, sb);
                sb.Append(',');
            }
            if (mCount > 6) sb.Append("...,");
            ItemToString(mCount - 1, sb);
            return sb.ToString();
        }

        /// <summary>
        /// Writes the count and every entry through PalDebugUtil.Debug, starting with "Empty" for
        /// an empty collection.
        /// </summary>
        public void DebugItems()
        {
            if (mCount < 1)
            {
                PalDebugUtil.Debug("Empty");
                return;
            }
            PalDebugUtil.Debug(PalFormatter.IntToStr(mCount) + "{");
            StringBuilder sb = new StringBuilder(128);
            ItemToString(0, sb);
            sb.Append(',');
            for (int i = 1; i < mCount; i++)
            {
                // Flushes every ten entries, so each debug line holds ten entries: 0..9, 10..19
                // and so on.
                if (i % 10 == 0)
                {
                    PalDebugUtil.Debug(sb.ToString());
                    sb.Length = 0;
                }
                ItemToString(i, sb);
                sb.Append(',');
            }
            PalDebugUtil.Debug(sb.ToString());
            PalDebugUtil.Debug("}");
        }

        /// <summary>
        /// Writes the entry's top-left cell name through CellsHelper.CellIndexToName and, for more
        /// than one cell, a colon and the bottom-right name.
        /// </summary>
        private void ItemToString(int pos, StringBuilder sb)
        {
            int sr = mStartRows[pos], er = mEndRows[pos];
            int cv = mColumns[pos];
            int ec = GetEndColumn(cv);
            cv = GetStartColumn(cv);
            CellsHelper.CellIndexToName(sb, sr, cv);
            if (sr != er || cv != ec)
            {
                sb.Append(':');
                CellsHelper.CellIndexToName(sb, er, ec);
            }
        }

        /// <summary>
        /// Walks every live entry of the parent by index.
        /// </summary>
        private class EnumeratorAll : AbstractEnumerator
        {
            private int _pos = -1;
            private readonly CellAreaCollection mParent;
            internal EnumeratorAll(CellAreaCollection p)
            {
                mParent = p;
            }

            /// <summary>
            /// Starts one slot before the first entry. Each step is valid while below the parent's
            /// count, which is read live, so edits during enumeration change what is seen.
            /// </summary>
            public override bool MoveNext()
            {
                _pos++;
                return _pos < mParent.mCount;
            }

            public override object Current
            {
                get { return mParent[_pos]; }
            }
        }

        /// <summary>
        /// Walks only the parent's entries that overlap mTarget.
        /// </summary>
        private class EnumeratorIntersect : AbstractEnumerator
        {
            private int _pos = -1;
            private readonly CellAreaCollection mParent;
            private readonly CellArea mTarget;
            internal EnumeratorIntersect(CellAreaCollection p, CellArea target)
            {
                mParent = p;
                mTarget = target;
            }

            /// <summary>
            /// Advances to the next entry overlapping the target. With Sorted entries, it ends as
            /// soon as an entry starts below the target's last row.
            /// </summary>
            public override bool MoveNext()
            {
                _pos++;
                if (_pos >= mParent.mCount) return false;
                // The first candidate is tested before the loop; the loop repeats the same two
                // tests for the following slots.
                if (mParent.Sorted && mTarget.EndRow < mParent.mStartRows[_pos]) return false;
                if (mParent.Intersect(_pos, mTarget)) return true;
                _pos++;
                while (_pos < mParent.mCount)
                {
                    if (mParent.Sorted && mTarget.EndRow < mParent.mStartRows[_pos]) return false;
                    if (mParent.Intersect(_pos, mTarget)) return true;
                    _pos++;
                }
                return false;
            }

            public override object Current
            {
                get { return mParent[_pos]; }
            }
        }

    }
}
