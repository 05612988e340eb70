/*
 * Indexes the cell ranges that formulas depend on by their first row, so that a changed cell or
 * area can find the dependent formula leaves. Three parallel arrays share one count: mRows keeps
 * the distinct first rows in ascending order, mRowLeaveCount the number of ranges for each row,
 * and mLeaves a per-row array of FormulaLeafRange objects holding the remaining coordinates.
 * AddLeaf, RemoveLeaf and RemoveRange locate a row through CollectionUtil.BinarySearch over the
 * IIndexedList view. The Gather methods scan the rows in order and pass every covering range to
 * its own gathering method.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Aspose.Cells.Collections;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
	/// <remarks>Ranges depended on by formula cells are stored here sorted by first row.
	/// Ranges sharing the same first row are stored in one node.</remarks>
	internal class RangeLeaves : IIndexedList
	{
		/// <summary>
		/// Dumps itself into text.
		/// Assumed to be used only in debug scenarios.
		/// </summary>
		/// <param name="writer">Text writer to dump to - may be temp TextWritter for debug output storing.</param>
		/// <param name="lineHeader">Common offset for inner tree firelds (as new line may be extra time added in debug output).</param>
		/// <param name="sheet">Facilitates dumping of cell coordinates in A1 notation.</param>
		internal void Output(TextWriter writer, string lineHeader, Worksheet sheet)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(lineHeader).Append(PalFormatter.IntToStr(mCount)).Append(" rows");
			writer.WriteLine(sb.ToString());
			string lh2 = lineHeader + "      ";
			for (int i = 0; i < mCount; i++)
			{
				int ind = mRows[i];
				int leaves = mRowLeaveCount[i];
				sb.Length = 0;
				sb.Append(lineHeader).Append("  ").Append(PalFormatter.IntToStr(ind))
					.Append(": ").Append(PalFormatter.IntToStr(leaves)).Append(" ranges");
				writer.WriteLine(sb.ToString());
				FormulaLeafRange[] frs = mLeaves[i];
				for (int j = 0; j < leaves; j++)
				{
					writer.Write(lineHeader + "    ");
					// The row is passed along because leaves are built without their start row.
					frs[j].Output(writer, lh2, sheet, ind);
				}
			}
		}

		/// <summary>
		/// Copies itself.
		/// </summary>
		internal RangeLeaves GetCopy()
		{
			// Copies the used part of the row arrays into arrays of the same capacity and builds a
			// new FormulaLeafRange for each used leaf slot. Adding or removing in the copy
			// therefore leaves this index's arrays untouched, and unused slots stay null.
			RangeLeaves rc = new RangeLeaves();
			rc.mCount = mCount;
			rc.mRows = new int[mRows.Length];
			Array.Copy(mRows, 0, rc.mRows, 0, mCount);
			rc.mRowLeaveCount = new int[mRowLeaveCount.Length];
			Array.Copy(mRowLeaveCount, 0, rc.mRowLeaveCount, 0, mCount);
			rc.mLeaves = new FormulaLeafRange[mLeaves.Length][];
			for (int i = mCount - 1; i > -1; i--)
			{
				FormulaLeafRange[] src = mLeaves[i];
				FormulaLeafRange[] dest = new FormulaLeafRange[src.Length];
				for (int j = mRowLeaveCount[i] - 1; j > -1; j--)
					dest[j] = new FormulaLeafRange(src[j]);
				rc.mLeaves[i] = dest;
			}
			return rc;
		}

		#region Interface implementation
		/// <summary>
		/// These members expose the sorted first rows as an indexed list, which lets
		/// CollectionUtil.BinarySearch search this object directly.
		/// </summary>
		public int Count { get { return mCount; } }
		public int GetIndex(int position)
		{
			return mRows[position];
		}
		public IIndexEnumerator GetEnumerator()
		{
			return new IndexEnumeratorOfIndexedList(this);
		}
		public bool ArrayBacked { get { return false; } }
		public int[] ToArray()
		{
			int[] ret = new int[mCount];
			Array.Copy(mRows, 0, ret, 0, mCount);
			return ret;
		}
		#endregion

		/// <summary>
		/// Adds formula leaf into RangeLeaves.
		/// </summary>
		public FormulaLeafRange AddLeaf(int startRow, short startColumn,
			int endRow, short endColumn)
		{
			// If a range with the same start row, start column, end row and end column already
			// exists, that leaf is returned, so repeated adds share one object. Otherwise a new
			// leaf is stored and returned.
			int ind = -1;
			switch (mCount)
			{
				case 0:
					mCount = 1;
					mRows[0] = startRow;
					mRowLeaveCount[0] = 1;
					FormulaLeafRange rLast = new FormulaLeafRange(endRow, startColumn, endColumn);
					mLeaves[0] = new FormulaLeafRange[] { rLast, null };
					return rLast;
				// With one row, the new start row is placed after it, or before it (shifting the
				// existing row to slot 1). When the rows are equal, it falls through to the shared
				// code below. Capacity is at least 16, so no growth check is needed here.
				case 1:
					if (mRows[0] < startRow)
					{
						mCount = 2;
						mRows[1] = startRow;
						mRowLeaveCount[1] = 1;
						FormulaLeafRange fr1 = new FormulaLeafRange(endRow, startColumn, endColumn);
						mLeaves[1] = new FormulaLeafRange[] { fr1, null };
						return fr1;
					}
					if (mRows[0] > startRow)
					{
						mCount = 2;
						mRows[1] = mRows[0];
						mRowLeaveCount[1] = mRowLeaveCount[0];
						mLeaves[1] = mLeaves[0];
						mRows[0] = startRow;
						mRowLeaveCount[0] = 1;
						FormulaLeafRange fr0 = new FormulaLeafRange(endRow, startColumn, endColumn);
						mLeaves[0] = new FormulaLeafRange[] { fr0, null };
						return fr0;
					}
					ind = 0;
					break;
				default:
					// A negative result encodes the insertion point as -(point)-1, which is
					// decoded below. For example, rows {2, 5, 9} with start row 7 give -3, so the
					// row is inserted at slot 2, before 9.
					ind = CollectionUtil.BinarySearch(this, startRow, 0, mCount - 1);
					break;
			}
			if (ind > -1)
			{
				FormulaLeafRange[] frs = mLeaves[ind];
				FormulaLeafRange frNext;
				int leaveCount = mRowLeaveCount[ind];
				if (leaveCount == 1)
				{
					frNext = frs[0];
					if (frNext.mStartColumn == startColumn && frNext.mEndRow == endRow && frNext.mEndColumn == endColumn)
						return frNext;
				}
				else
				{
					for (int i = leaveCount - 1; i > -1; i--)
					{
						frNext = frs[i];
						if (frNext.mStartColumn == startColumn && frNext.mEndRow == endRow && frNext.mEndColumn == endColumn)
							return frNext;
					}
				}
				// The per-row array is full, so it doubles (for example, 2 slots grow to 4) before
				// the new leaf is appended.
				if (leaveCount == frs.Length)
				{
					FormulaLeafRange[] frs2 = new FormulaLeafRange[leaveCount << 1];
					Array.Copy(frs, 0, frs2, 0, leaveCount);
					mLeaves[ind] = frs2;
					frs = frs2;
				}
				frNext = new FormulaLeafRange(endRow, startColumn, endColumn);
				frs[leaveCount] = frNext;
				mRowLeaveCount[ind]++; return frNext;
			}
			else
			{ // new row reference to add into leaf
				ind = -ind - 1;
				if (mCount == mRows.Length)
				{ // add to full leaves
					// All three arrays are full, so they are reallocated at double size. The rows
					// before and after the insertion point are copied so that slot ind is left
					// open.
					int[] nRows = new int[mCount << 1];
					int[] nLowLeaveCount = new int[nRows.Length];
					FormulaLeafRange[][] nLeaves = new FormulaLeafRange[nRows.Length][];
					if (ind > 0)
					{
						Array.Copy(mRows, 0, nRows, 0, ind);
						Array.Copy(mRowLeaveCount, 0, nLowLeaveCount, 0, ind);
						Array.Copy(mLeaves, 0, nLeaves, 0, ind);
					}
					if (ind < mCount)
					{
						Array.Copy(mRows, ind, nRows, ind + 1, mCount - ind);
						Array.Copy(mRowLeaveCount, ind, nLowLeaveCount, ind + 1, mCount - ind);
						Array.Copy(mLeaves, ind, nLeaves, ind + 1, mCount - ind);
					}
					mRows = nRows;
					mRowLeaveCount = nLowLeaveCount;
					mLeaves = nLeaves;
				}
				else if (ind < mCount)
				{ // add to nonfull leaves, some elements behind
					// Room remains, so the tail shifts one slot right in place; when inserting at
					// the end, nothing moves.
					Array.Copy(mRows, ind, mRows, ind + 1, mCount - ind);
					Array.Copy(mRowLeaveCount, ind, mRowLeaveCount, ind + 1, mCount - ind);
					Array.Copy(mLeaves, ind, mLeaves, ind + 1, mCount - ind);
				}
				mCount++;
				mRows[ind] = startRow;
				mRowLeaveCount[ind] = 1;
				mLeaves[ind] = new FormulaLeafRange[] { new FormulaLeafRange(endRow, startColumn, endColumn), null };
				return mLeaves[ind][0];
			}
		}

		/// <summary>
		/// Remove formula leaf from RangeLeaves if it matches FormulaElement coordinates.
		/// </summary>
		public void RemoveLeaf(int startRow, short startColumn, int endRow, short endColumn, long fcKey)
		{
			// Finds the range with matching coordinates under startRow and asks it to drop the
			// formula identified by fcKey. The range itself is removed only when that call returns
			// true; a missing row or range leaves everything unchanged.
			int ind = -1;
			switch (mCount)
			{
				case 0:
					return;
				case 1:
					if (mRows[0] != startRow)
						return;
					ind = 0;
					break;
				default:
					ind = CollectionUtil.BinarySearch(this, startRow, 0, mCount - 1);
					break;
			}
			if (ind < 0)
				return;
			FormulaLeafRange[] frs = mLeaves[ind];
			FormulaLeafRange frNext;
			int leaveCount = mRowLeaveCount[ind];
			if (leaveCount == 1)
			{
				frNext = frs[0];
				if (frNext.mStartColumn == startColumn && frNext.mEndRow == endRow && frNext.mEndColumn == endColumn)
				{
					if (frNext.RemoveLeaf(fcKey))
					{ // remove unneeded element
						// Removing the row's only range removes the whole row entry, so this path
						// never leaves a row with zero ranges. The freed end slot is set to null
						// so the array no longer refers to it.
						mCount--;
						Array.Copy(mRows, ind + 1, mRows, ind, mCount - ind);
						Array.Copy(mRowLeaveCount, ind + 1, mRowLeaveCount, ind, mCount - ind);
						Array.Copy(mLeaves, ind + 1, mLeaves, ind, mCount - ind);
						mLeaves[mCount] = null;
					}
				}
			}
			else
			{
				for (int i = leaveCount - 1; i > -1; i--)
				{
					frNext = frs[i];
					if (frNext.mStartColumn == startColumn && frNext.mEndRow == endRow && frNext.mEndColumn == endColumn)
					{
						if (frNext.RemoveLeaf(fcKey))
						{ // remove unneeded element
							// The range leaves the per-row array by shifting the later ones left,
							// and the row keeps its entry because other ranges remain.
							leaveCount--;
							mRowLeaveCount[ind]--;
							Array.Copy(frs, i + 1, frs, i, leaveCount - i);
							frs[leaveCount] = null;
						}
						return; // there cannot be two similar leaves
					}
				}
			}
		}

		/// <summary>
		/// Removes the specified range from RangeLeaves.
		/// </summary>
		public void RemoveRange(int startRow, FormulaLeafRange fr)
		{
			// Like RemoveLeaf, but it matches the given object by reference and removes it without
			// consulting the range's formulas.
			int ind = -1;
			switch (mCount)
			{
				case 0:
					return;
				case 1:
					if (mRows[0] != startRow)
						return;
					ind = 0;
					break;
				default:
					ind = CollectionUtil.BinarySearch(this, startRow, 0, mCount - 1);
					break;
			}
			if (ind < 0)
				return;
			FormulaLeafRange[] frs = mLeaves[ind];
			int leaveCount = mRowLeaveCount[ind];
			if (leaveCount == 1)
			{
				if (frs[0] == fr)
				{
					mCount--;
					Array.Copy(mRows, ind + 1, mRows, ind, mCount - ind);
					Array.Copy(mRowLeaveCount, ind + 1, mRowLeaveCount, ind, mCount - ind);
					Array.Copy(mLeaves, ind + 1, mLeaves, ind, mCount - ind);
					mLeaves[mCount] = null;
				}
			}
			else
			{
				for (int i = leaveCount - 1; i > -1; i--)
				{
					if (frs[i] == fr)
					{
						leaveCount--;
						mRowLeaveCount[ind]--;
						Array.Copy(frs, i + 1, frs, i, leaveCount - i);
						frs[leaveCount] = null;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Gathers formula leaves from RangeLeaves if it contains specified row and column.
		/// </summary>
		/// <param name="processed">Already processed leaves to avoid traversal to them and to stop traversal.</param>
		public void GatherLeaves(int row, short column, SortedLongList processed, LongArrayList toProcess)
		{
			if (mCount < 1)
				return;
			// Scans in ascending first-row order. A range can cover the row only if it starts at
			// or above it, so the scan stops at the first greater start row. For example, a range
			// starting at row 3 and ending at row 10, columns 2 to 4, covers row 5, column 3.
			for (int i = 0; i < mCount; i++)
			{
				if (mRows[i] > row)
					break;
				int leaves = mRowLeaveCount[i];
				// Skips rows that hold no ranges; the removal methods drop a row when its last
				// range goes.
				if (leaves < 1)
					continue;
				FormulaLeafRange[] frs = mLeaves[i];
				for (int j = 0; j < leaves; j++)
				{
					FormulaLeafRange fr = frs[j];
					if (fr.mEndRow >= row && fr.mStartColumn <= column && fr.mEndColumn >= column)
						fr.GatherLeaves(processed, toProcess);
				}
			}
		}
        /// <summary>
        /// Gathers formula leaves from RangeLeaves on change if it contains specified row and column.
        /// </summary>
        /// <param name="wss">Worksheet collection.</param>
        public void GatherOnChange(int row, short column, WorksheetCollection wss, LongArrayList toProcess)
        {
            // Uses the same row and column test as GatherLeaves, but each covering range collects
            // through GatherOnChange with the worksheet collection.
            if (mCount < 1)
                return;
            for (int i = 0; i < mCount; i++)
            {
                if (mRows[i] > row)
                    break;
                int leaves = mRowLeaveCount[i];
                if (leaves < 1)
                    continue;
                FormulaLeafRange[] frs = mLeaves[i];
                for (int j = 0; j < leaves; j++)
                {
                    FormulaLeafRange fr = frs[j];
                    if (fr.mEndRow >= row && fr.mStartColumn <= column && fr.mEndColumn >= column)
                        fr.GatherOnChange(wss, toProcess);
                }
            }
        }

        /// <summary>
        /// Gathers formula leaves from RangeLeaves if it intersects with specified CellArea.
        /// </summary>
        /// <param name="processed">Already processed leaves to avoid traversal to them and to stop traversal.</param>
        public void GatherLeaves(CellArea ca, SortedLongList processed, LongArrayList toProcess)
		{
			if (mCount < 1)
				return;
			// The area version stops at the first start row greater than ca.EndRow and keeps
			// ranges whose end row reaches ca.StartRow and whose column span overlaps the area's.
			// For example, rows 4 to 6 with columns 1 to 2 intersect a range from row 3 to row 5
			// over columns 2 to 8.
			for (int i = 0; i < mCount; i++)
			{
				if (mRows[i] > ca.EndRow)
					break;
				int leaves = mRowLeaveCount[i];
				if (leaves < 1)
					continue;
				FormulaLeafRange[] frs = mLeaves[i];
				for (int j = 0; j < leaves; j++)
				{
					FormulaLeafRange fr = frs[j];
					if (fr.mEndRow >= ca.StartRow && fr.mStartColumn <= ca.EndColumn && fr.mEndColumn >= ca.StartColumn)
						fr.GatherLeaves(processed, toProcess);
				}
			}
		}
        /// <summary>
        /// Gathers formula leaves from RangeLeaves on change if it intersects with specified CellArea.
        /// </summary>
        /// <param name="wss">Worksheet collection.</param>
        public void GatherOnChange(CellArea ca, WorksheetCollection wss, LongArrayList toProcess)
        {
            // Uses the same intersection test as the area GatherLeaves, collecting through
            // GatherOnChange.
            if (mCount < 1)
                return;
            for (int i = 0; i < mCount; i++)
            {
                if (mRows[i] > ca.EndRow)
                    break;
                int leaves = mRowLeaveCount[i];
                if (leaves < 1)
                    continue;
                FormulaLeafRange[] frs = mLeaves[i];
                for (int j = 0; j < leaves; j++)
                {
                    FormulaLeafRange fr = frs[j];
                    if (fr.mEndRow >= ca.StartRow && fr.mStartColumn <= ca.EndColumn && fr.mEndColumn >= ca.StartColumn)
                        fr.GatherOnChange(wss, toProcess);
                }
            }
        }

		public ArrayList ToLeafList(ArrayList list)
		{
			return list;
		}

		#region fields
		/// <summary>
		/// Initial capacity of the three row arrays, which double when full and never shrink.
		/// </summary>
		private const int DEF_ROW_COUNT = 16;
		/// <summary>
		/// Number of used slots in all three arrays; entries at and beyond it are unused.
		/// </summary>
		private int mCount = 0;
		private int[] mRows = new int[DEF_ROW_COUNT];
		private int[] mRowLeaveCount = new int[DEF_ROW_COUNT];
		/// <summary>
		/// Only the first mRowLeaveCount[i] entries of mLeaves[i] are used, and the rest are null.
		/// </summary>
		private FormulaLeafRange[][] mLeaves = new FormulaLeafRange[DEF_ROW_COUNT][];
		#endregion

	}
}
