/*
 * Decides whether formulas refer to one objective cell by looking for a reference, area, table or
 * name that covers its row and column on its sheet. Callers call StartSheet when moving to a sheet
 * and StartCell before each formula, then read IsDependent and HasRelative. The 2D tokens are
 * compared only while the scanned sheet is the objective one, and 3D tokens are matched through
 * the extern sheet table. Names are resolved by walking their own formulas with a derived detector
 * that shares the extern-sheet and name caches.
 */
using System;
using Aspose.Cells.Collections;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaTokenDetectDependent : AbstractSkipTokenHandler
    {
        private readonly FormulaSimpleInfo mInfo;
        private readonly int mSheetIndex, mObjectiveRow, mObjectiveCol;
        /// <summary>
        /// Cache per extern sheet index: true for an internal sheet range containing the objective
        /// sheet, false once checked and not, undefined until first seen.
        /// </summary>
        private readonly TriStateArray mExtRefs;
        /// <summary>
        /// Cache per defined name: undefined until checked, true when the name's formula reaches
        /// the objective cell, false otherwise or while its check is still running.
        /// </summary>
        private readonly TriStateArray mNames;
        private bool mSameSheet = true, mHasDependent = false, mHasRelative = false;

        internal FormulaTokenDetectDependent(Cells cells, int objectiveRow, int objectiveCol, FormulaTokenVisitor visitor) : base(visitor)
        {
            mInfo = new FormulaSimpleInfo(cells.Sheets);
            mInfo.ResetForCell();
            mSheetIndex = cells.sheet.Index;
            mObjectiveRow = objectiveRow;
            mObjectiveCol = objectiveCol;
            mExtRefs = TriStateArray.CreateTriStateArray(mInfo.mWss.ExternSheets.Count);
            mNames = TriStateArray.CreateTriStateArray(mInfo.mWss.m_Names.Count);
        }

        /// <summary>
        /// Nested detector for a name's formula: it gets a derived visitor and fresh relative info
        /// over the same worksheets, but shares both caches, so marks made deeper are seen by the
        /// outer walk.
        /// </summary>
        private FormulaTokenDetectDependent(FormulaTokenDetectDependent source) : base(source.mVisitor.DeriveInstance())
        {
            mInfo = new FormulaSimpleInfo(source.mInfo.mWss);
            mSheetIndex = source.mSheetIndex;
            mObjectiveRow = source.mObjectiveRow;
            mObjectiveCol = source.mObjectiveCol;
            mExtRefs = source.mExtRefs;
            mNames = source.mNames;
        }

        internal FormulaBaseRelInfo FormulaRelInfo
        {
            get { return mInfo; }
        }

        internal void StartSheet(int sheetIndex)
        {
            // Ref, Area, RefN and AreaN tokens carry no sheet, so they are matched only while this
            // flag says the formula sits on the objective cell's sheet.
            mSameSheet = sheetIndex == mSheetIndex;
        }

        internal void StartCell()
        {
            mHasDependent = mHasRelative = false;
        }

        internal bool IsDependent
        {
            get { return mHasDependent; }
        }

        internal bool HasRelative
        {
            get { return mHasRelative; }
        }

        public override bool ProcessElf()
        {
            // Only the form whose following byte is 25 is evaluated as a table; other forms are
            // skipped by the visitor's helpers without matching.
            if (mVisitor.FormulaData[mVisitor.TokenPosition + 1] != 25)
            {
                mVisitor.SkipElfCommon();
                return false;
            }
            FormulaCalcNodeTable node = new FormulaCalcNodeTable(mVisitor.FormulaData, mVisitor.TokenPosition, mVisitor.AdditionalDataPosition);
            IFormulaCalcNode result = node.CalculateTable(mInfo);
            if (result.IsReferenceNode && ((FormulaCalcNodeReference)result).RangeReference.Contains(mObjectiveRow, mObjectiveCol))
            {
                mHasDependent = true;
                return true;
            }
            mVisitor.SkipElfList();
            return false;
        }

        public override bool ProcessRef()
        {
            if (mSameSheet)
            {
                mVisitor.Jump();
                return CheckAddressA();
            }
            mVisitor.ProcessRef();
            return false;
        }

        public override bool ProcessArea()
        {
            if (mSameSheet)
            {
                if (mVisitor.ReadRangeA().Contains(mObjectiveRow, mObjectiveCol))
                {
                    mHasDependent = true;
                    return true;
                }
                return false;
            }
            mVisitor.ProcessArea();
            return false;
        }

        public override bool ProcessRefN()
        {
            if (mSameSheet)
            {
                // Resolves the relative address against mInfo's base row and column; any relative
                // part is recorded, because the match then holds only for this base cell.
                RangeReference rr = mVisitor.ReadAddressB(mInfo.BaseRow, mInfo.BaseColumn);
                if (!mHasRelative && rr.HasRelativeDimension)
                {
                    mHasRelative = true;
                }
                if (rr.StartRow == mObjectiveRow && rr.StartColumn == mObjectiveCol)
                {
                    mHasDependent = true;
                    return true;
                }
                return false;
            }
            mVisitor.ProcessRefN();
            return false;
        }

        public override bool ProcessAreaN()
        {
            if (mSameSheet)
            {
                RangeReference rr = mVisitor.ReadRangeB(mInfo.BaseRow, mInfo.BaseColumn);
                if (!mHasRelative && rr.HasRelativeDimension)
                {
                    mHasRelative = true;
                }
                if (rr.ContainsRow(mObjectiveRow) && rr.ContainsColumn(mObjectiveCol))
                {
                    mHasDependent = true;
                    return true;
                }
                return false;
            }
            mVisitor.ProcessAreaN();
            return false;
        }

        public override bool ProcessRef3D()
        {
            if (IsObjectiveSheet())
            {
                // With RelativeValueForReference set, the address is read in the relative (B) form
                // against the base cell after stepping back one position; otherwise it is read as
                // absolute row and column.
                if (mInfo.RelativeValueForReference)
                {
                    mVisitor.Jump(-1);
                    RangeReference rr = mVisitor.ReadAddressB(mInfo.BaseRow, mInfo.BaseColumn);
                    if (!mHasRelative && rr.HasRelativeDimension)
                    {
                        mHasRelative = true;
                    }
                    if (rr.StartRow == mObjectiveRow && rr.StartColumn == mObjectiveCol)
                    {
                        mHasDependent = true;
                        return true;
                    }
                    return false;
                }
                return CheckAddressA();
            }
            // Undoes the position change made by IsObjectiveSheet so the visitor's default
            // ProcessRef3D consumes the whole token.
            mVisitor.Jump(-3);
            mVisitor.ProcessRef3D();
            return false;
        }

        public override bool ProcessArea3D()
        {
            if (IsObjectiveSheet())
            {
                mVisitor.Jump(-1);
                if (mInfo.RelativeValueForReference)
                {
                    RangeReference rr = mVisitor.ReadRangeB(mInfo.BaseRow, mInfo.BaseColumn);
                    if (!mHasRelative && rr.HasRelativeDimension)
                    {
                        mHasRelative = true;
                    }
                    if (rr.ContainsRow(mObjectiveRow) && rr.ContainsColumn(mObjectiveCol))
                    {
                        mHasDependent = true;
                        return true;
                    }
                    return false;
                }
                if (mVisitor.ReadRangeA().Contains(mObjectiveRow, mObjectiveCol))
                {
                    mHasDependent = true;
                    return true;
                }
                return false;
            }
            mVisitor.Jump(-3);
            mVisitor.ProcessArea3D();
            return false;
        }

        public override bool ProcessName()
        {
            mVisitor.Jump();
            if (CheckName())
            {
                mHasDependent = true;
                return true;
            }
            return false;
        }

        public override bool ProcessNameX()
        {
            mVisitor.Jump();
            // Maps the extern index to its supbook; only names of the internal supbook are
            // checked, and names in other workbooks are stepped over by 4 without reading.
            int externRefIndex = mInfo.mWss.ExternSheets[mVisitor.ReadExternRefIndex()].SupbookIndex;
            if (mInfo.mWss.SupbookList[externRefIndex].IsInternal)
            {
                if (CheckName())
                {
                    mHasDependent = true;
                    return true;
                }
                return false;
            }
            else
            {
                mVisitor.Jump(4);
                return false;
            }
        }

        private bool CheckAddressA()
        {
            // Compares the column only when the row matches; on a row mismatch the column is
            // stepped over so the position still ends past the address.
            int row = mVisitor.ReadRow();
            if (row != mObjectiveRow)
            {
                mVisitor.Jump(2);
                return false;
            }

            int col = mVisitor.ReadColumn();
            if (col == mObjectiveCol)
            {
                mHasDependent = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Example: an extern entry on the internal supbook spanning sheets 1 to 3, with the
        /// objective sheet at index 2, yields true, and this is cached so later tokens with that
        /// index skip the lookup.
        /// </summary>
        private bool IsObjectiveSheet()
        {
            mVisitor.Jump();
            int externRefIndex = mVisitor.ReadExternRefIndex();
            if (mExtRefs.GetValue(externRefIndex))
            {
                return true;
            }

            if (mExtRefs.IsDefined(externRefIndex))
            {
                return false;
            }

            ExternalSheet refData = mInfo.mWss.ExternSheets[externRefIndex];
            if (mInfo.mWss.SupbookList[refData.SupbookIndex].IsInternal && refData.FirstSheet <= mSheetIndex && refData.LastSheet >= mSheetIndex)
            {
                mExtRefs.SetValue(externRefIndex, true);
                return true;
            }
            mExtRefs.SetValue(externRefIndex, false);
            return false;
        }

        private bool CheckName()
        {
            int index = mVisitor.ReadNameIndex();
            if (mNames.GetValue(index))
            {
                return true;
            }
            if (mNames.IsDefined(index))
            {
                return false;
            }
            Name name = mInfo.mWss.m_Names[index];
            // Marked false before the nested walk, so a name that reaches itself through its own
            // formula or through other names reads as not dependent instead of recursing again.
            mNames.SetValue(index, false);
            if (name.Props.BinaryFormula != null)
            {
                FormulaTokenDetectDependent detector = new FormulaTokenDetectDependent(this);
                detector.mInfo.SetOwner(name.Props);
                detector.mInfo.BaseRow = mInfo.BaseRow;
                detector.mInfo.BaseColumn = mInfo.BaseColumn;
                detector.mVisitor.ResetFormula(name.Props.BinaryFormula, 0, -1);
                if (!detector.mVisitor.Visit(detector))
                {
                    // A relative reference makes the answer depend on the base cell, so the cache
                    // entry goes back to undefined, the outer detector is marked relative, and the
                    // nested result is returned uncached.
                    if (detector.mHasRelative)
                    {
                        mNames.Clear(index, index + 1);
                        mHasRelative = true;
                        return detector.mHasDependent;
                    }
                    if (detector.mHasDependent)
                    {
                        // Only a match without relative parts is cached as true, so later formulas
                        // using this name answer from the cache.
                        mNames.SetValue(index, true);
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
