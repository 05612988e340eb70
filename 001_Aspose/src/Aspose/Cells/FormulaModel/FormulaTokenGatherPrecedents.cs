/*
 * Collects every cell area a formula refers to into a ReferredAreaCollection, one ReferredArea per
 * reference, area, table result or resolved name. Relative (B) forms are resolved against the
 * relative info's base row and column, and 3D forms through the relative info. Names are expanded
 * by running a derived gatherer over the name's formula. mNameFlags stops a name being expanded
 * twice for one cell and is cleared by ResetCell. With cacheGlobal set, a hashtable keeps each
 * name's areas across cells.
 */
using System;
using Aspose.Cells.Collections;

namespace Aspose.Cells.FormulaModel
{
    internal class FormulaTokenGatherPrecedents : AbstractSkipTokenHandler
    {
        /// <summary>
        /// Shared zero-length array, stored in the name cache both as an in-progress mark and as
        /// the result for names with no areas.
        /// </summary>
        private readonly ReferredArea[] EMPTY;
        private readonly FormulaCalcRelInfo mRelInfo;
        private readonly ReferredAreaCollection mList;
        private readonly BoolArray mNameFlags;
        private readonly bool mCache;
        /// <summary>
        /// Maps name index to its ReferredArea array; it exists only when caching is on and is
        /// shared with nested gatherers.
        /// </summary>
        private readonly System.Collections.Hashtable mNameRefs;

        internal FormulaTokenGatherPrecedents(FormulaCalcRelInfo relInfo, FormulaTokenVisitor visitor, ReferredAreaCollection list, bool cacheGlobal) : base(visitor)
        {
            EMPTY = new ReferredArea[0];
            mRelInfo = relInfo;
            mList = list;
            mNameFlags = BoolArray.CreateBoolArray(relInfo.GetWorksheets().m_Names.Count);
            mCache = cacheGlobal;
            mNameRefs = cacheGlobal ? new System.Collections.Hashtable() : null;
        }

        private FormulaTokenGatherPrecedents(FormulaTokenGatherPrecedents source, ReferredAreaCollection list) : base(source.mVisitor.DeriveInstance())
        {
            EMPTY = source.EMPTY;
            mRelInfo = new FormulaCalcRelInfo(source.mRelInfo);
            mList = list;
            // With caching on, the nested gatherer gets its own visited flags and relies on the
            // EMPTY mark in the shared cache against cycles; without caching it shares the outer
            // flags.
            mNameFlags = source.mCache ? BoolArray.CreateBoolArray(source.mNameFlags.Length) : source.mNameFlags;
            mCache = source.mCache;
            mNameRefs = source.mNameRefs;
        }

        internal FormulaCalcRelInfo CalcRelInfo
        {
            get { return mRelInfo; }
        }

        internal void ResetCell()
        {
            mNameFlags.Fill(false);
        }

        public override bool ProcessElf()
        {
            // For the table form, marked by a following byte of 25, its calculated reference, if
            // any, is added and the cursor moves on by 14; other forms are stepped over by 6.
            if (mVisitor.FormulaData[mVisitor.TokenPosition + 1] == 25)
            {
                FormulaCalcNodeTable node = new FormulaCalcNodeTable(mVisitor.FormulaData, mVisitor.TokenPosition, mVisitor.AdditionalDataPosition);
                IFormulaCalcNode result = node.Calculate(mRelInfo);
                if (result.IsReferenceNode)
                {
                    mList.Add(new ReferredArea(((FormulaCalcNodeReference)result).RangeReference, mRelInfo));
                }
                mVisitor.Jump(14);
            }
            else mVisitor.Jump(6);
            return false;
        }

        public override bool ProcessName()
        {
            mVisitor.Jump();
            ProcessName(mVisitor.ReadNameIndex());
            return false;
        }

        public override bool ProcessNameX()
        {
            mVisitor.Jump();
            int refIndex = mVisitor.ReadExternRefIndex();
            int nameIndex = mVisitor.ReadNameIndex();
            int supbookIndex = mRelInfo.Cache.Worksheets.ExternSheets[refIndex].SupbookIndex;
            SupbookData sd = mRelInfo.Cache.Worksheets.SupbookList[supbookIndex];
            if (sd.IsInternal)
            {
                ProcessName(nameIndex);
            }
            else
            {
                // A name in another workbook is resolved from its extern-name formula for that
                // supbook, and only a reference result is added.
                ExternName externName = (ExternName)sd.ExternNameList[nameIndex];
                IFormulaCalcNode node = ExternName.GetReference(externName.Props.BinaryFormula, (FormulaBaseRelInfo)mRelInfo, supbookIndex);
                if (node.IsReferenceNode)
                {
                    mList.Add(new ReferredArea(((FormulaCalcNodeReference)node).RangeReference, mRelInfo));
                }
            }
            return false;
        }

        private void ProcessName(int nameIndex)
        {
            // Already visited for this cell: its areas were added the first time, so nothing more
            // is done.
            if (mNameFlags[nameIndex])
            {
                return;
            }
            mNameFlags[nameIndex] = true;

            Name name;
            if (mCache)
            {
                // A cached entry answers without walking the formula again, including EMPTY for a
                // name still being expanded or with no areas.
                object pres = mNameRefs[nameIndex];
                if (pres != null)
                {
                    ReferredArea[] val = (ReferredArea[])pres;
                    if (val.Length != 0)
                    {
                        foreach (ReferredArea area in val)
                        {
                            mList.Add(area);
                        }
                    }
                    return;
                }
            }
            // Mark the name as in progress in the cache, so a nested walk that reaches it again
            // returns immediately.
            if (mCache)
                mNameRefs[nameIndex] = EMPTY;
            name = mRelInfo.Cache.Worksheets.m_Names[nameIndex];
            if (name.Props.BinaryFormula != null)
            {
                ReferredAreaCollection list = new ReferredAreaCollection();
                FormulaTokenGatherPrecedents gatherer = new FormulaTokenGatherPrecedents(this, list);
                // The copied relative info is reset for name context before the name's formula is
                // loaded into the derived visitor.
                gatherer.mRelInfo.ResetForName();
                gatherer.mVisitor.ResetFormula(name.Props.BinaryFormula, 0, -1);
                gatherer.mVisitor.Visit(gatherer);
                if (list.Count > 0)
                {
                    if (mCache)
                    {
                        ReferredArea[] areas = new ReferredArea[list.Count];
                        // Walks the gathered list from last to first, copying each area into the
                        // cache array at the same index and adding it to the outer list; for A, B,
                        // C the outer list receives C, B, A.
                        for (int i = areas.Length - 1; i > -1; i--)
                        {
                            ReferredArea area = list[i];
                            areas[i] = area;
                            mList.Add(area);
                        }
                        mNameRefs[nameIndex] = areas;
                    }
                    else
                    {
                        for (int i = list.Count - 1; i > -1; i--)
                        {
                            mList.Add(list[i]);
                        }
                    }
                    return;
                }
            }
            if (mCache)
                mNameRefs[nameIndex] = EMPTY;
        }

        public override bool ProcessRef()
        {
            mList.Add(new ReferredArea(mVisitor.ReadAddressA(), mRelInfo));
            return false;
        }

        public override bool ProcessArea()
        {
            mList.Add(new ReferredArea(mVisitor.ReadRangeA().ToValid(), mRelInfo));
            return false;
        }

        public override bool ProcessRefN()
        {
            mList.Add(new ReferredArea(mVisitor.ReadAddressB(mRelInfo.BaseRow, mRelInfo.BaseColumn), mRelInfo));
            return false;
        }

        public override bool ProcessAreaN()
        {
            mList.Add(new ReferredArea(mVisitor.ReadRangeB(mRelInfo.BaseRow, mRelInfo.BaseColumn).ToValid(), mRelInfo));
            return false;
        }

        public override bool ProcessRef3D()
        {
            mList.Add(new ReferredArea(mVisitor.ReadAddressWithRef(mRelInfo), mRelInfo));
            return false;
        }

        public override bool ProcessArea3D()
        {
            mList.Add(new ReferredArea(mVisitor.ReadRangeWithRef(mRelInfo).ToValid(), mRelInfo));
            return false;
        }
    }
}
