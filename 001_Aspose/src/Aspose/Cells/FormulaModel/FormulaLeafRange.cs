/*
 * Holds the sorted, duplicate-free list of formula keys attached to one rectangular area. The
 * area's end row and column span are stored here, while its start row is supplied by the caller
 * when printing. AddRef inserts keys in order and RemoveLeaf takes them out. The two Gather
 * methods pass the keys on to a caller's queue, filtered either by a SortedLongList of keys
 * already seen or by each FormulaCell's CalculationFlag.
 */
using System;
using System.Text;
using System.IO;
using Aspose.Cells.Collections;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaLeafRange
    {
        internal int mEndRow;
        internal short mStartColumn;
        internal short mEndColumn;
        internal int mFormulaCount;
        /// <summary>
        /// Sorted ascending in slots 0..mFormulaCount-1; starts with two slots and doubles when
        /// full.
        /// </summary>
        internal long[] mRangeFormulas;

        public FormulaLeafRange(int endRow, short startColumn, short endColumn)
        {
            mEndRow = endRow;
            mStartColumn = startColumn;
            mEndColumn = endColumn;
            mFormulaCount = 0;
            mRangeFormulas = new long[2];
        }

        /// <summary>
        /// Copies the whole key array, unused slots included, so the copy has the same capacity and
        /// can be changed independently.
        /// </summary>
        public FormulaLeafRange(FormulaLeafRange source)
        {
            this.mEndRow = source.mEndRow;
            this.mStartColumn = source.mStartColumn;
            this.mEndColumn = source.mEndColumn;
            this.mFormulaCount = source.mFormulaCount;
            this.mRangeFormulas = new long[source.mRangeFormulas.Length];
            Array.Copy(source.mRangeFormulas, 0, this.mRangeFormulas, 0, this.mRangeFormulas.Length);
        }

        /// <summary>
        /// Returns false without change when fcKey is already present, and true after inserting it.
        /// Counts 0 and 1 are handled without a search; with one key, the second goes before or
        /// after it to keep the order.
        /// </summary>
        public bool AddRef(long fcKey)
        {
            if (mFormulaCount == 0)
            {
                mFormulaCount = 1;
                mRangeFormulas[0] = fcKey;
                return true;
            }
            if (mFormulaCount == 1)
            {
                long existingFormula = mRangeFormulas[0];
                if (existingFormula == fcKey)
                    return false;
                mFormulaCount = 2;
                if (existingFormula < fcKey)
                    this.mRangeFormulas[1] = fcKey;
                else
                {
                    this.mRangeFormulas[0] = fcKey;
                    this.mRangeFormulas[1] = existingFormula;
                }
                return true;
            }
            // Example: keys [5, 9] in a full two-slot array and fcKey 7: p = 1, the array grows to
            // four slots as [5, _, 9, _], and 7 fills slot 1.
            int p = Array.BinarySearch(this.mRangeFormulas, 0, mFormulaCount, fcKey);
            if (p > -1)
                return false;
            p = -p - 1;
            if (mFormulaCount == mRangeFormulas.Length)
            {
                long[] newArray = new long[mFormulaCount << 1];
                if (p > 0)
                    Array.Copy(mRangeFormulas, 0, newArray, 0, p);
                if (p < mFormulaCount)
                    Array.Copy(mRangeFormulas, p, newArray, p + 1, mFormulaCount - p);
                this.mRangeFormulas = newArray;
            }
            else if (p < mFormulaCount)
                Array.Copy(mRangeFormulas, p, mRangeFormulas, p + 1, mFormulaCount - p);
            mFormulaCount++;
            this.mRangeFormulas[p] = fcKey;
            return true;
        }

        /// <summary>
        /// Returns true exactly when the list is empty after the call: when it held no keys, or
        /// when its only key is removed. Removing one of several keys returns false even though the
        /// key was removed.
        /// </summary>
        public bool RemoveLeaf(long fcKey)
        {
            switch (mFormulaCount)
            {
                case 0:
                    return true;
                case 1:
                    if (mRangeFormulas[0] != fcKey)
                        return false;
                    mFormulaCount = 0;
                    return true;
            }
            int p = Array.BinarySearch(mRangeFormulas, 0, mFormulaCount, fcKey);
            if (p < 0)
                return false;
            mFormulaCount--;
            // Shifts later keys left over the removed one; when it was the last key, the copy
            // length is zero.
            Array.Copy(mRangeFormulas, p + 1, mRangeFormulas, p, mFormulaCount - p);
            return false;
        }

        /// <summary>
        /// Queues keys not yet in processed and records them there, walking from the largest key so
        /// each returned position can be passed as the hint for the next insertion into processed.
        /// </summary>
        public void GatherLeaves(SortedLongList processed, LongArrayList toProcess)
        {
            int pos = processed.Count;
            for (int i = mFormulaCount - 1; i > -1; i--)
            {
                pos = processed.Add(mRangeFormulas[i], 0, pos);
                if (pos < 0)
                    pos = -pos - 1;
                else
                    toProcess.Add(mRangeFormulas[i]);
            }
        }

        /// <summary>
        /// Queues formulas whose CalculationFlag is 2 and resets the flag to 0, so another
        /// flag-checking call will not queue the same formula again.
        /// </summary>
        public void GatherOnChange(WorksheetCollection wss, LongArrayList toProcess)
        {
            long fcKey;
            for (int i = mFormulaCount - 1; i > -1; i--)
            {
                fcKey = mRangeFormulas[i];
                FormulaCell fc = wss[FormulaCell.GetSheetFromKey(fcKey)].Cells.FormulaPool[FormulaCell.GetIndexFromKey(fcKey)];
                if (fc.CalculationFlag == 2)
                {
                    fc.CalculationFlag = 0;
                    toProcess.Add(fcKey);
                }
            }
        }

        /// <summary>
        /// Writes the area as start:end cell names with its formula count, then a second line
        /// describing the keys, indented two spaces past lineHeader.
        /// </summary>
        internal void Output(TextWriter writer, string lineHeader, Worksheet sheet, int startRow)
        {
            StringBuilder buf = new StringBuilder(128);
            CellsHelper.CellIndexToName(buf, startRow, this.mStartColumn);
            buf.Append(':');
            CellsHelper.CellIndexToName(buf, mEndRow, this.mEndColumn);
            buf.Append(", ").Append(Aspose.Cells.Internal.Porting.PalFormatter.IntToStr(mFormulaCount)).Append(" formulas:");
            writer.WriteLine(buf.ToString());
            buf.Length = 0;
            buf.Append(lineHeader).Append("  ");
            FormulaRelCache.BuildFormulasInfo(mRangeFormulas, 0, mFormulaCount, buf, ",", lineHeader + "    ", 128 - buf.Length, 128, sheet.Sheets, false);
            writer.WriteLine(buf.ToString());
        }
    }
}
