/*
 * Splits the applied areas of conditional formats when cells on a sheet are shifted, so that parts
 * of an area whose relative formula references fall differently against the shifted range can
 * become separate format collections. Split walks the formulas of a FormatConditionCollection with
 * the visitor, and the Process overrides send relative references to the nested Splitter:
 * same-sheet references, plus 3D references whose extern sheet index matches the shifted sheet.
 * The Splitter's base class works out where the applied areas must be cut. Cuts gather in a tree
 * of LinkedSplitAreaCollection nodes that share one buffer and one split-id counter. After the
 * walk, the uncut remainder stays on the original collection and each split-off node becomes a
 * copied collection. ResetForSplit must set the same-sheet flag before each Split.
 */
using System;
using System.Linq;
using Aspose.Cells.Collections;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// The visitor calls back into this handler for reference tokens; one instance serves many
    /// collections, and Split resets the per-collection state each time.
    /// </summary>
    internal class FormulaTokenSplitMultiAppliedRanges : AbstractSkipTokenHandler
    {

        /// <summary>
        /// Extern sheet index of the shifted sheet in the internal supbook; a 3D reference is split
        /// only when its stored sheet index equals this value.
        /// </summary>
        private readonly int mShiftRefId;
        /// <summary>
        /// Cuts made before any formula is walked, used only when the collection is on the shifted
        /// sheet.
        /// </summary>
        private readonly CellArea[] mInitSplits;
        /// <summary>
        /// Root of the split tree; the Splitter fills it and Split reads it back at the end.
        /// </summary>
        private readonly LinkedSplitAreaCollection mSplitAreas;
        private readonly Splitter mSplitter;

        internal FormulaTokenSplitMultiAppliedRanges(FormulaTokenVisitor visitor, Worksheet shiftSheet,
            CellArea shiftRange, bool shiftVertical, CellArea[] initSplits)
            : base(visitor)
        {
            mShiftRefId = shiftSheet.Sheets.ExternSheets.FindIndex(shiftSheet.Sheets.InternalSupbook, shiftSheet.Index);
            mInitSplits = initSplits;
            mSplitAreas = new LinkedSplitAreaCollection(4);
            // The row and column limits are the last row and column indexes of the grid:
            // 1048575/16383 for the 2007 format, 65535/255 for the older one.
            if (shiftSheet.InnerWorkbook.Is2007Process)
                mSplitter = new Splitter(shiftRange, shiftVertical, mSplitAreas, 1048575, 16383);
            else
                mSplitter = new Splitter(shiftRange, shiftVertical, mSplitAreas, 65535, 255);
        }

        /// <summary>
        /// Set by ResetForSplit. When false, RefN and AreaN tokens go through the visitor's normal
        /// handling and the initial splits are ignored.
        /// </summary>
        private bool mSameSheet;

        internal void ResetForSplit(bool isShiftSheet)
        {
            this.mSameSheet = isShiftSheet;
        }

        internal void Split(FormatConditionCollection fcc)
        {
            // The tree is seeded with the collection's applied areas before any formula is
            // visited, so cuts from every condition act on the same tree.
            this.mSplitter.Reset(fcc, mSameSheet ? mInitSplits : null);
            //Split the formulas in format conditions.
            for (int i = fcc.Count - 1; i > -1; i--)
            {
                FormatCondition tObj = fcc[i];
                // Only the formulas a condition type uses are walked: the text-matching types only
                // through BinaryFormula2, and other types through BinaryFormula1, plus
                // BinaryFormula2 only for Between and NotBetween.
                switch (tObj._type)
                {
                    case FormatConditionType.Top10:
                    case FormatConditionType.UniqueValues:
                    case FormatConditionType.DuplicateValues:
                    case FormatConditionType.ContainsBlanks:
                    case FormatConditionType.NotContainsBlanks:
                    case FormatConditionType.ContainsErrors:
                    case FormatConditionType.NotContainsErrors:
                    case FormatConditionType.AboveAverage:
                        //don't contain any formula.
                        break;
                    case FormatConditionType.ContainsText:
                    case FormatConditionType.NotContainsText:
                    case FormatConditionType.BeginsWith:
                    case FormatConditionType.EndsWith:
                        if (tObj.BinaryFormula2 != null)
                        {
                            // ResetFormula comes before each Visit so the visitor reads this
                            // formula and not the one from the previous condition.
                            this.mVisitor.ResetFormula(tObj.BinaryFormula2, 0, -1);
                            this.mVisitor.Visit(this);
                        }
                        break;
                    default:
                        if (tObj.BinaryFormula1 != null)
                        {
                            this.mVisitor.ResetFormula(tObj.BinaryFormula1, 0, -1);
                            this.mVisitor.Visit(this);
                        }
                        if ((tObj._operator == OperatorType.Between || tObj._operator == OperatorType.NotBetween)
                            && tObj.BinaryFormula2 != null)
                        {
                            this.mVisitor.ResetFormula(tObj.BinaryFormula2, 0, -1);
                            this.mVisitor.Visit(this);
                        }
                        break;
                }
            }
            //End split and apply.
            if (mSplitAreas.mSubCount > 0)
            {
                // An empty root means every applied cell moved into some sub-collection, so the
                // original collection is removed from the owning list, which is searched by
                // reference.
                if(mSplitAreas.Count < 1)
                {
                    for(int i = fcc._u_cfs.Count - 1; i > -1; i--)
                    {
                        if(fcc._u_cfs[i] == fcc)
                        {
                            fcc._u_cfs.RemoveAt(i);
                            break;
                        }
                    }
                }
                else
                {
                    // Otherwise the original keeps only the cells that no cut reached.
                    fcc.mAreas.Clear(-1);
                    fcc.mAreas.Add(mSplitAreas);
                }
                // Each split-off part becomes a new collection; nested parts are reached through
                // the recursion in AddFormatConditions.
                for (int i = 0; i < mSplitAreas.mSubCount; i++)
                {
                    AddFormatConditions(fcc, mSplitAreas.mSubCollections[i]);
                }
            }
        }

        /// <summary>
        /// On the shifted sheet, steps past the token byte to read the flags. Only when a relative
        /// bit in 0xC0 is set does the splitter read the address; otherwise the address bytes are
        /// skipped. References on other sheets go through the visitor's normal handling.
        /// </summary>
        public override bool ProcessRefN()
        {
            if (mSameSheet)
            {
                this.mVisitor.Jump(1);
                if ((this.mVisitor.AddressRelativeFlag & 0xC0) != 0)
                    this.mSplitter.OnAddress(this.mVisitor);
                else
                    this.mVisitor.Jump(this.mVisitor.AddressDataSize);
            }
            else
                this.mVisitor.ProcessRefN();
            return false;
        }

        /// <summary>
        /// Works like ProcessRefN, except that an area is split when either corner is relative.
        /// </summary>
        public override bool ProcessAreaN()
        {
            if (mSameSheet)
            {
                this.mVisitor.Jump(1);
                if ((this.mVisitor.RangeStartRelativeFlag & 0xC0) != 0 || (this.mVisitor.RangeEndRelativeFlag & 0xC0) != 0)
                    this.mSplitter.OnArea(this.mVisitor);
                else
                    this.mVisitor.Jump(this.mVisitor.RangeDataSize);
            }
            else
                this.mVisitor.ProcessAreaN();
            return false;
        }

        public override bool ProcessRef3D()
        {
            // Jump(3) passes the token byte and the two-byte extern sheet index. That index is
            // read back from the two bytes before the current position; if it differs from
            // mShiftRefId, the reference points at another sheet and its data is skipped.
            this.mVisitor.Jump(3);
            if ((this.mVisitor.AddressRelativeFlag & 0xC0) != 0
                && this.mShiftRefId == BitConverter.ToUInt16(this.mVisitor.FormulaData, this.mVisitor.TokenPosition - 2))
                this.mSplitter.OnAddress(this.mVisitor);
            else
                this.mVisitor.Jump(this.mVisitor.AddressDataSize);
            return false;
        }

        /// <summary>
        /// Area counterpart of ProcessRef3D: it splits when either corner is relative and the sheet
        /// index matches.
        /// </summary>
        public override bool ProcessArea3D()
        {
            this.mVisitor.Jump(3);
            if (((this.mVisitor.RangeStartRelativeFlag & 0xC0) != 0 || (this.mVisitor.RangeEndRelativeFlag & 0xC0) != 0)
                && this.mShiftRefId == BitConverter.ToUInt16(this.mVisitor.FormulaData, this.mVisitor.TokenPosition - 2))
                this.mSplitter.OnArea(this.mVisitor);
            else
                this.mVisitor.Jump(this.mVisitor.RangeDataSize);
            return false;
        }

        /// <summary>
        /// Turns each non-empty node of the split tree into a new collection holding fcc's
        /// conditions with that node's areas, then recurses into the node's children, so every
        /// non-empty node at any depth yields one collection.
        /// </summary>
        private static void AddFormatConditions(FormatConditionCollection fcc, LinkedSplitAreaCollection areas)
        {
            if (areas.Count > 0)
            {
                AreaCollectionMergeAndConcat tAreas = new AreaCollectionMergeAndConcat(areas.Count);
                tAreas.Add(areas);
                // Add returns the index of a new collection in the owning list. That collection
                // copies fcc with tAreas at the list's MaxPriority.
                FormatConditionCollection tPriot = fcc._u_cfs[fcc._u_cfs.Add()];
                tPriot.CopyWithAreas(fcc, tAreas, null, fcc._u_cfs.MaxPriority);
            }
            if (areas.mSubCount > 0)
            {
                for (int i = 0; i < areas.mSubCount; i++)
                {
                    AddFormatConditions(fcc, areas.mSubCollections[i]);
                }
            }
        }

        /// <summary>
        /// Decides where applied areas must be cut for one formula reference. The base class
        /// computes the cut rectangles and calls Split for each one with a part id.
        /// </summary>
        private class Splitter : SplitterByReferenceInFormula
        {

            private readonly CellArea mShiftRange;
            private readonly bool mShiftVertical;
            private readonly LinkedSplitAreaCollection mSplitAreas;
            private CellArea mEdge;
            private CellAreaCollection mOriginalAreas;
            /// <summary>
            /// Addresses and areas already handled for the current collection, so a reference
            /// repeated across its formulas is split only once.
            /// </summary>
            private readonly SortedLongList mProcessedAddresses = new SortedLongList(4);
            private readonly SortedAreaCollection mProcessedAreas = new SortedAreaCollection(4);
            /// <summary>
            /// Split id per part id of the current reference. It stays -1 until that part first
            /// cuts something, so every rectangle of one part lands in the same sub-collection.
            /// </summary>
            private int[] mSubIds = new int[8];
            /// <summary>
            /// In edge-check mode, Split only records in mCheckSplit whether a rectangle partly
            /// overlaps the edge, and cuts nothing.
            /// </summary>
            private bool mCheckEdge = false;
            private bool mCheckSplit = false;

            internal Splitter(CellArea shiftRange, bool shiftVertical, LinkedSplitAreaCollection splitAreas,
                int maxRow, int maxCol)
                : base(maxRow, maxCol)
            {
                this.mShiftRange = shiftRange;
                this.mShiftVertical = shiftVertical;
                this.mSplitAreas = splitAreas;
            }

            /// <summary>
            /// Must run before the first reference of a collection. It records the edge that the
            /// base class resolves references against, clears the dedup sets and rebuilds the tree
            /// from the applied areas.
            /// </summary>
            internal void Reset(FormatConditionCollection fcc, CellArea[] initSplits)
            {
                this.mEdge = fcc.mAreas.GetEdge();
                this.mOriginalAreas = fcc.mAreas;
                mProcessedAddresses.Clear();
                mProcessedAreas.Clear(-1);
                this.mSplitAreas.Reset();
                this.mSplitAreas.Add(mOriginalAreas);
                if (initSplits != null)
                {
                    foreach (CellArea tSplit in initSplits)
                    {
                        this.mSplitAreas.SplitBy(tSplit.StartRow, tSplit.StartColumn
                            , tSplit.EndRow, tSplit.EndColumn, -1);
                    }
                    // After the initial cuts, the shared id counter is advanced once more, so the
                    // next fresh id skips one value.
                    if (this.mSplitAreas.mSubCount > 0)
                        this.mSplitAreas.mBuffer.mSplitId++;
                }
            }

            /// <summary>
            /// These tell the base class whether the edge is a single column or row, and give the
            /// edge's top-left cell as the base for relative references.
            /// </summary>
            protected override bool AppliedSignleColumn { get { return this.mEdge.IsSingleColumn; } }

            protected override bool AppliedSignleRow { get { return this.mEdge.IsSingleRow; } }

            protected override int RowBase
            {
                get
                {
                    return this.mEdge.StartRow;
                }
            }

            protected override int ColumnBase
            {
                get
                {
                    return this.mEdge.StartColumn;
                }
            }

            /// <summary>
            /// Called by the base class for each rectangle. In check mode, take an edge of rows 0-9
            /// in column 0: a rectangle of rows 5-12 in column 0 overlaps it without covering it,
            /// so mCheckSplit is set, while rows 0-20 covers it and changes nothing. Once
            /// mCheckSplit is set, later calls return at once.
            /// </summary>
            protected override void Split(int partId, int sr, int sc, int er, int ec)
            {
                if (mCheckSplit)
                    return;
                if (mCheckEdge)
                {
                    if (sr <= mEdge.EndRow && er >= mEdge.StartRow && sc <= mEdge.EndColumn && ec >= mEdge.StartColumn
                        && !(sr <= mEdge.StartRow && er >= mEdge.EndRow && sc <= mEdge.StartColumn && ec >= mEdge.EndColumn))
                    {
                        mCheckSplit = true;
                    }
                    return;
                }

                // The first rectangle of a part that cuts something takes the id just drawn from
                // the shared counter, recorded in mSubIds. Later rectangles of that part pass this
                // id, so they join the same sub-collection.
                if (mSubIds[partId] > -1)
                    this.mSplitAreas.SplitBy(sr, sc, er, ec, mSubIds[partId]);
                else if (mSplitAreas.SplitBy(sr, sc, er, ec, -1))
                {
                    mSubIds[partId] = mSplitAreas.mBuffer.mSplitId;
                }
            }

            internal void OnAddress(FormulaTokenVisitor visitor)
            {
                // Steps back one byte, because the caller already moved past it to test the
                // relative flags.
                visitor.Jump(-1);
                RangeReference tAddress = visitor.ReadAddressB(mEdge.StartRow, mEdge.StartColumn);
                // A negative result from Add means this row and flagged column were already
                // handled, so the reference is not cut again.
                if (mProcessedAddresses.Add(Cell.ToAddress(tAddress.StartRow, tAddress.StartColumnWithFlag)) < 0)
                    return;
                // Part ids start unassigned for each new reference.
                PalArrayUtil.Fill(mSubIds, 0, mSubIds.Length, -1);
                // With one applied area, the cut is made directly. With several, a first pass
                // against the edge in check mode finds whether any cut partly overlaps it. If none
                // does, nothing is cut; otherwise the flags are cleared and each applied area is
                // cut in a second pass.
                if (mOriginalAreas.Count == 1)
                {
                    CellArea tRange = mOriginalAreas[0];
                    if (mShiftVertical)
                        OnAddressVerticalShift(tAddress, tRange, mShiftRange);
                    else
                        OnAddressHorizontalShift(tAddress, tRange, mShiftRange);
                }
                else
                {
                    //compare to all original areas, because it may be out of edge.
                    mCheckEdge = true;
                    mCheckSplit = false;
                    if (mShiftVertical)
                    {
                        OnAddressVerticalShift(tAddress, mEdge, mShiftRange);
                        if (!mCheckSplit)
                            return;
                        mCheckSplit = false;
                        mCheckEdge = false;
                        foreach (CellArea i_Range in mOriginalAreas)
                        {
                            this.OnAddressVerticalShift(tAddress, i_Range, mShiftRange);
                        }
                    }
                    else
                    {
                        OnAddressHorizontalShift(tAddress, mEdge, mShiftRange);
                        if (!mCheckSplit)
                            return;
                        mCheckSplit = false;
                        mCheckEdge = false;
                        foreach (CellArea i_Range in mOriginalAreas)
                        {
                            this.OnAddressHorizontalShift(tAddress, i_Range, mShiftRange);
                        }
                    }
                }
            }

            /// <summary>
            /// Area counterpart of OnAddress; ToValid normalises the range before it serves as the
            /// dedup key.
            /// </summary>
            internal void OnArea(FormulaTokenVisitor visitor)
            {
                visitor.Jump(-1);
                RangeReference tRange =
                    visitor.ReadRangeB(mEdge.StartRow, mEdge.StartColumn).ToValid();
                int index = mProcessedAreas.IndexOf(tRange.StartRow, tRange.StartColumnWithFlag, tRange.EndRow, tRange.EndColumnWithFlag);
                // A non-negative index means the area is already handled. A negative one encodes
                // the insert point, so -3 inserts at 2 and keeps the list sorted.
                if (index > -1)
                    return;
                mProcessedAreas.Insert(-index - 1, tRange.StartRow, tRange.StartColumnWithFlag, tRange.EndRow, tRange.EndColumnWithFlag);
                PalArrayUtil.Fill(mSubIds, 0, mSubIds.Length, -1);
                if (mOriginalAreas.Count == 1)
                {
                    CellArea tRange2 = mOriginalAreas[0];
                    if (mShiftVertical)
                        OnAreaVerticalShift(tRange, tRange2, mShiftRange);
                    else
                        OnAreaHorizontalShift(tRange, tRange2, mShiftRange);
                }
                else
                {
                    //compare to all original areas, because it may be out of edge.
                    mCheckEdge = true;
                    mCheckSplit = false;
                    if (mShiftVertical)
                    {
                        OnAreaVerticalShift(tRange, mEdge, mShiftRange);
                        if (!mCheckSplit)
                            return;
                        mCheckSplit = false;
                        mCheckEdge = false;
                        foreach (CellArea i_Range in mOriginalAreas)
                        {
                            this.OnAreaVerticalShift(tRange, i_Range, mShiftRange);
                        }
                    }
                    else
                    {
                        OnAreaHorizontalShift(tRange, mEdge, mShiftRange);
                        if (!mCheckSplit)
                            return;
                        mCheckSplit = false;
                        mCheckEdge = false;
                        foreach (CellArea i_Range in mOriginalAreas)
                        {
                            this.OnAreaHorizontalShift(tRange, i_Range, mShiftRange);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A node of the split tree. Its own areas are the cells not yet cut off, and its
        /// sub-collections hold parts cut off under a split id. All nodes share the root's buffer,
        /// whose mSplitId acts as the id counter.
        /// </summary>
        private class LinkedSplitAreaCollection : AreaCollectionMergeAndConcat
        {

            /// <summary>
            /// Scratch collection that the base SplitBy moves cut cells into; it is null only on
            /// the buffer itself.
            /// </summary>
            internal readonly LinkedSplitAreaCollection mBuffer;
            /// <summary>
            /// Id of the cut that produced this node; on the buffer it holds the last id handed
            /// out.
            /// </summary>
            internal int mSplitId = -1;
            /// <summary>
            /// Number of used slots in mSubCollections, which grows by doubling.
            /// </summary>
            internal int mSubCount = 0;
            internal LinkedSplitAreaCollection[] mSubCollections = null;

            internal LinkedSplitAreaCollection(int capacity)
                : base(capacity)
            {
                this.mBuffer = new LinkedSplitAreaCollection();
            }
            private LinkedSplitAreaCollection()
                : base(4)
            {
                this.mBuffer = null;
            }
            private LinkedSplitAreaCollection(LinkedSplitAreaCollection buffer, int splitId)
                : base(buffer, false)
            {
                this.mBuffer = buffer;
                this.mSplitId = splitId;
            }

            public override bool AllowOverlap { get { return false; } }

            /// <summary>
            /// Empties the root and restarts the shared counter; the child array is kept but counts
            /// as empty through mSubCount.
            /// </summary>
            internal void Reset()
            {
                this.Clear(-1);
                this.mSplitId = -1;
                this.mBuffer.mSplitId = -1;
                this.mSubCount = 0;
            }

            /// <summary>
            /// Cuts the rectangle out of this node and its children, and returns true if any cut
            /// happened. A subId of -1 asks for a fresh id; any other value sends the cut cells to
            /// the child carrying that id.
            /// </summary>
            internal bool SplitBy(int sr, int sc, int er, int ec, int subId)
            {
                bool isSplited = false;
                // Children are cut first, so the cells they already hold are split as well.
                if (this.mSubCount > 0)
                {
                    //#F1740: The splitting of CF for only column or row is wrong.
                    //Because some formats in sub-collections have not been split.
                    for (int i = this.mSubCount - 1; i > -1; i--)
                    {
                        if (this.mSubCollections[i].SplitBy(sr, sc, er, ec, subId))
                        {
                            isSplited = true;
                        }
                    }
                }
                // A negative result from the base SplitBy means the rectangle missed this node's
                // areas; otherwise the cut part now sits in the buffer.
                if (this.SplitBy(sr, sc, er, ec, this.mBuffer) < 0)
                    return isSplited;
                // The rectangle covered the whole node, so its areas are taken back from the
                // buffer and the node keeps them. A child already carrying subId is folded into
                // the node and removed.
                if (this.mCount == 0)
                {
                    this.Add(this.mBuffer);
                    this.mBuffer.Clear(-1);
                    if (subId > -1)
                    {
                        if (this.mSubCount == 1)
                        {
                            if (this.mSubCollections[0].mSplitId == subId)
                            {
                                this.Add(this.mSubCollections[0]);
                                this.mSubCount = 0;
                                return isSplited;
                            }
                            else
                                return true;
                        }
                        else
                        {
                            for (int i = this.mSubCount - 1; i > -1; i--)
                            {
                                if (this.mSubCollections[i].mSplitId == subId)
                                {
                                    this.Add(this.mSubCollections[i]);
                                    this.mSubCount--;
                                    if (i < this.mSubCount)
                                        Array.Copy(this.mSubCollections, i + 1, this.mSubCollections, i, this.mSubCount - i);
                                    return true;
                                }
                            }
                        }
                    }
                    //should append.
                    return true;
                }
                //sub
                if (this.mSubCount == 0)
                {
                    if (this.mSubCollections == null)
                        this.mSubCollections = new LinkedSplitAreaCollection[4];
                    // For the first child, the array is created lazily with four slots, and the
                    // child takes subId or the next id from the shared counter.
                    this.mSubCollections[0] = new LinkedSplitAreaCollection(this.mBuffer, subId < 0 ? ++this.mBuffer.mSplitId : subId);
                    this.mSubCount = 1;
                    this.mBuffer.Clear(-1);
                    return true;
                }
                // If a child already has the requested id, the cut cells are appended to it
                // instead of starting a new child.
                if (subId > -1)
                {
                    for (int i = this.mSubCount - 1; i > -1; i--)
                    {
                        if (this.mSubCollections[i].mSplitId == subId)
                        {
                            this.mSubCollections[i].Add(this.mBuffer);
                            this.mBuffer.Clear(-1);
                            return true;
                        }
                    }
                }
                // A full array doubles; a fifth child, for example, grows four slots to eight.
                if (this.mSubCount == this.mSubCollections.Length)
                {
                    LinkedSplitAreaCollection[] tSubs = new LinkedSplitAreaCollection[this.mSubCount << 1];
                    Array.Copy(this.mSubCollections, 0, tSubs, 0, this.mSubCount);
                    this.mSubCollections = tSubs;
                }
                this.mSubCollections[this.mSubCount++] =
                    new LinkedSplitAreaCollection(this.mBuffer, subId < 0 ? ++this.mBuffer.mSplitId : subId);
                this.mBuffer.Clear(-1);
                return true;
            }
        }
    }
}
