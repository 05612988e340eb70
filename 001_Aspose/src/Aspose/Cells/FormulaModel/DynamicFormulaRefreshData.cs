/*
 * Re-evaluates dynamic array formulas, identified by packed formula keys, and keeps their spill
 * ranges consistent with one another. While a formula is calculated, AddDynamicFormulaReferences
 * collects the areas it reads into a structure keyed by sheet index and sorted by it. Refresh or
 * RefreshIfNeeded then stores those areas with the formula once its result is known. OnSpillData
 * compares the result size with the formula's current range and passes the changed areas to
 * OnSpillChange, which tells the cache and sends any finished formula whose stored areas intersect
 * them back to pending. A per-formula counter caps how often one formula can be recalculated, so
 * spill ranges that keep invalidating each other cannot loop forever.
 */
using Aspose.Cells.CellsSs;
using Aspose.Cells.Collections;
using System;
using System.Collections.Generic;

namespace Aspose.Cells.FormulaModel
{
    /// <summary>
    /// Exception type that carries a sheet index, a formula cell and a debug string, all fixed once
    /// in the constructor and exposed as read-only fields.
    /// </summary>
    class CalculationCircularException : Exception
    {
        internal readonly int mSheetIndex;
        internal readonly FormulaCell mFormulaCell;
        internal readonly string mDebugInfo;

        internal CalculationCircularException(int sheetIndex, FormulaCell fc, string debugInfo)
        {
            mSheetIndex = sheetIndex;
            mFormulaCell = fc;
            mDebugInfo = debugInfo;
        }
    }

    // Background refreshing for dynamic array formula
    internal class DynamicFormulaRefreshData
    {
        /// <summary>
        /// Base of a small family of maps from sheet index to CellAreaCollection, ordered by
        /// ascending sheet index. A plain instance holds no entries and serves as the shared empty
        /// value EmptyDfsr: lookups report "absent", and every operation that would write to it or
        /// expose a buffer throws. These objects grow by returning a new object from
        /// InsertSheetReferences or Append, so callers must always keep the returned instance.
        /// </summary>
        private class DfSheetsReferences : AbstractSimpleIndexedList
        {
            /// <summary>
            /// The empty form has no entries, so no position can be valid.
            /// </summary>
            public override int GetIndex(int position)
            {
                throw new CellsException(ExceptionType.InvalidData, "Invalid index operation for refreshing dynamic array formula.");
            }

            /// <summary>
            /// A negative result encodes -(insertion point)-1. For the empty instance, -1 means
            /// "absent, insert at position 0", which AddDynamicFormulaReferences decodes.
            /// </summary>
            public override int GetPosition(int id)
            {
                if (SpecialImpl)
                {
                    return -1;
                }

                return base.GetPosition(id);
            }

            public override int GetPosition(int id, int lowPos, int highPos)
            {
                if (SpecialImpl)
                {
                    return -1;
                }

                return base.GetPosition(id, lowPos, highPos);
            }

            /// <summary>
            /// The fixed-shape forms cannot grow in place; new entries must go through
            /// InsertSheetReferences, which hands back a larger form.
            /// </summary>
            public override int InsertValue(int position, object v)
            {
                throw new CellsException(ExceptionType.InvalidData, "Invalid insert operation for refreshing dynamic array formula.");
            }

            public override int InsertValues(int position, object[] vs, int offset, int count)
            {
                throw new CellsException(ExceptionType.InvalidData, "Invalid insert operation for refreshing dynamic array formula.");
            }

            /// <summary>
            /// Only the Multi form, where SpecialImpl is false, reaches the list's own removal.
            /// </summary>
            public override void Remove(int position, int count)
            {
                if (SpecialImpl)
                {
                    throw new CellsException(ExceptionType.InvalidData, "Invalid remove operation for refreshing dynamic array formula.");
                }
                else
                {
                    base.Remove(position, count);
                }
            }

            public override int RemoveBetweenPosition(int startPosition, int endPosition)
            {
                if (SpecialImpl)
                {
                    throw new CellsException(ExceptionType.InvalidData, "Invalid remove operation for refreshing dynamic array formula.");
                }

                return base.RemoveBetweenPosition(startPosition, endPosition);
            }

            /// <summary>
            /// The fixed-shape forms keep their entries in fields and have no buffer to shrink, so
            /// only the Multi form reaches the base trimming.
            /// </summary>
            public override bool Trim(int limit, int expandSize)
            {
                if (SpecialImpl)
                {
                    return false;
                }

                return base.Trim(limit, expandSize);
            }

            /// <summary>
            /// Clearing is a no-op for the fixed-shape forms. This matters for Dispose, which may
            /// call Clear on the shared static EmptyDfsr and must not alter it.
            /// </summary>
            public override void Clear(int initCapacity)
            {
                if (!SpecialImpl)
                {
                    base.Clear(initCapacity);
                }
            }

            /// <summary>
            /// The fixed-shape forms have no backing buffer, so any base-class path that needs one
            /// fails loudly instead of working on a null array.
            /// </summary>
            protected override object[] ListBuffer
            {
                get
                {
                    throw new CellsException(ExceptionType.InvalidData, "Invalid getbuffer operation for refreshing dynamic array formula.");
                }

                set
                {
                    throw new CellsException(ExceptionType.InvalidData, "Invalid setbuffer operation for refreshing dynamic array formula.");
                }
            }

            /// <summary>
            /// True for the empty base, Single and Two. Multi overrides it to false, which switches
            /// on the list behaviour inherited from AbstractSimpleIndexedList.
            /// </summary>
            protected virtual bool SpecialImpl
            {
                get
                {
                    return true;
                }
            }

            protected override object[] CreateBuffer(int capacity)
            {
                throw new CellsException(ExceptionType.InvalidData, "Invalid create operation for refreshing dynamic array formula.");
            }

            /// <summary>
            /// The empty form has no references to return; Single, Two and Multi override this.
            /// </summary>
            internal virtual CellAreaCollection GetReferences(int position)
            {
                throw new CellsException(ExceptionType.InvalidData, "Invalid get operation for refreshing dynamic array formula.");
            }

            /// <summary>
            /// Single and Two do not override this, so appending them hands out the same instance.
            /// Only Multi returns a copy with arrays of its own.
            /// </summary>
            internal virtual DfSheetsReferences GetAppendCopy()
            {
                return this;
            }

            /// <summary>
            /// The empty, Single and Two forms are already minimal, so trimming returns them
            /// unchanged.
            /// </summary>
            internal virtual DfSheetsReferences Trim()
            {
                return this;
            }

            internal virtual DfSheetsReferences GetTrimCopy()
            {
                return this;
            }

            /// <summary>
            /// Appending into the empty form yields the source itself, or a copy of a Multi's
            /// arrays, so the shared empty sentinel is never modified.
            /// </summary>
            internal virtual DfSheetsReferences Append(DfSheetsReferences source)
            {
                return source.GetAppendCopy();
            }

            /// <summary>
            /// With no existing entries the position is irrelevant; the result is a one-entry form.
            /// </summary>
            internal virtual DfSheetsReferences InsertSheetReferences(int pos, int sheetIndex, CellAreaCollection references)
            {
                return new DfSheetsReferencesSingle(sheetIndex, references);
            }
        }

        /// <summary>
        /// Holds exactly one sheet's references; InnerCount is fixed at 1 so other forms' Append
        /// logic treats it as a one-entry source.
        /// </summary>
        private class DfSheetsReferencesSingle : DfSheetsReferences
        {
            private readonly int m_SheetIndex;

            private readonly CellAreaCollection m_References;

            internal DfSheetsReferencesSingle(int sheetIndex, CellAreaCollection references)
            {
                this.InnerCount = 1;
                m_SheetIndex = sheetIndex;
                m_References = references;
            }

            public override int GetIndex(int position)
            {
                return m_SheetIndex;
            }

            /// <summary>
            /// Returns 0 on a match, -1 when id sorts before the stored sheet (insert at 0), and -2
            /// when it sorts after (insert at 1). Example: with sheet 4 stored and id 7, the result
            /// is -2, so AddDynamicFormulaReferences inserts at -(-2)-1 = 1.
            /// </summary>
            public override int GetPosition(int id)
            {
                if (id == m_SheetIndex)
                {
                    return 0;
                }
                else if (id < m_SheetIndex)
                {
                    return -1;
                }

                return -2;
            }

            /// <summary>
            /// The search bounds are ignored because there is only one entry to compare against.
            /// </summary>
            public override int GetPosition(int id, int lowPos, int highPos)
            {
                if (id == m_SheetIndex)
                {
                    return 0;
                }
                else if (id < m_SheetIndex)
                {
                    return -1;
                }

                return -2;
            }

            internal override CellAreaCollection GetReferences(int position)
            {
                return m_References;
            }

            /// <summary>
            /// Merges source into this. For a shared sheet, the source's areas are added into this
            /// instance's own CellAreaCollection, so that collection is mutated and not replaced.
            /// </summary>
            internal override DfSheetsReferences Append(DfSheetsReferences source)
            {
                // An empty source adds nothing, so this is returned as is.
                if (source.InnerCount < 1)
                {
                    return this;
                }

                if (source.InnerCount == 1)
                {
                    int sheetIndex = source.GetIndex(0);
                    if (sheetIndex == m_SheetIndex)
                    {
                        m_References.Add(source.GetReferences(0));
                        return this;
                    }

                    // A different sheet yields a Two, whose constructor puts the pair into
                    // ascending sheet order.
                    return new DfSheetsReferencesTwo(m_SheetIndex, m_References, source.GetIndex(0), source.GetReferences(0));
                }

                // If either of the source's two sheets matches ours, its areas are merged into
                // ours and a Two is built from our entry plus the source's other entry.
                if (source.InnerCount == 2)
                {
                    int sheetIndex = source.GetIndex(0);
                    if (sheetIndex == m_SheetIndex)
                    {
                        m_References.Add(source.GetReferences(0));
                        return new DfSheetsReferencesTwo(sheetIndex, m_References, source.GetIndex(1), source.GetReferences(1));
                    }

                    sheetIndex = source.GetIndex(1);
                    if (sheetIndex == m_SheetIndex)
                    {
                        m_References.Add(source.GetReferences(1));
                        return new DfSheetsReferencesTwo(source.GetIndex(0), source.GetReferences(0), sheetIndex, m_References);
                    }

                    // No shared sheet means three distinct sheets. An empty Multi of capacity 3
                    // first takes this entry and then merges the source's two entries into sorted
                    // place.
                    DfSheetsReferencesMulti result = new DfSheetsReferencesMulti(3);
                    return result.Append(this).Append(source);
                }

                // source.InnerCount > 2
                return source.GetAppendCopy().Append(this);
            }

            /// <summary>
            /// The position is ignored because the Two constructor orders the two sheets itself.
            /// </summary>
            internal override DfSheetsReferences InsertSheetReferences(int pos, int sheetIndex, CellAreaCollection references)
            {
                return new DfSheetsReferencesTwo(m_SheetIndex, m_References, sheetIndex, references);
            }
        }

        /// <summary>
        /// Holds exactly two sheets, always stored with m_SheetIndex1 no greater than
        /// m_SheetIndex2, so position 0 is the lower sheet.
        /// </summary>
        private class DfSheetsReferencesTwo : DfSheetsReferences
        {
            private readonly int m_SheetIndex1;

            private readonly int m_SheetIndex2;

            private readonly CellAreaCollection m_References1;

            private readonly CellAreaCollection m_References2;

            internal DfSheetsReferencesTwo(int sheetIndex1, CellAreaCollection references1, int sheetIndex2, CellAreaCollection references2)
            {
                this.InnerCount = 2;
                // Swapping keeps ascending order regardless of argument order. Equal indices are
                // kept as given, because nothing here merges them.
                if (sheetIndex1 > sheetIndex2)
                {
                    m_SheetIndex1 = sheetIndex2;
                    m_SheetIndex2 = sheetIndex1;
                    m_References1 = references2;
                    m_References2 = references1;
                }
                else
                {
                    m_SheetIndex1 = sheetIndex1;
                    m_SheetIndex2 = sheetIndex2;
                    m_References1 = references1;
                    m_References2 = references2;
                }
            }

            /// <summary>
            /// Any position other than 0 reads the second entry; callers pass only 0 or 1.
            /// </summary>
            public override int GetIndex(int position)
            {
                return position == 0 ? m_SheetIndex1 : m_SheetIndex2;
            }

            public override int GetPosition(int id)
            {
                return GetPosition(id, 0, 1);
            }

            /// <summary>
            /// Example with sheets 2 and 5: id 1 gives -1, 2 gives 0, 3 gives -2, 5 gives 1, and 9
            /// gives -3. Each negative value decodes to the insertion point 0, 1 or 2. The bounds
            /// are ignored.
            /// </summary>
            public override int GetPosition(int id, int lowPos, int highPos)
            {
                if (id < m_SheetIndex1)
                {
                    return -1;
                }
                else if (id == m_SheetIndex1)
                {
                    return 0;
                }
                else if (id < m_SheetIndex2)
                {
                    return -2;
                }
                else if (id == m_SheetIndex2)
                {
                    return 1;
                }

                return -3;
            }

            internal override CellAreaCollection GetReferences(int position)
            {
                return position == 0 ? m_References1 : m_References2;
            }

            /// <summary>
            /// Same merge contract as in Single: shared sheets have their areas added into this
            /// instance's collections, and new sheets force a move to a Multi.
            /// </summary>
            internal override DfSheetsReferences Append(DfSheetsReferences source)
            {
                if (source.InnerCount < 1)
                {
                    return this;
                }

                if (source.InnerCount == 1)
                {
                    int sheetIndex = source.GetIndex(0);
                    if (sheetIndex == m_SheetIndex1)
                    {
                        m_References1.Add(source.GetReferences(0));
                        return this;
                    }
                    else if (sheetIndex == m_SheetIndex2)
                    {
                        m_References2.Add(source.GetReferences(0));
                        return this;
                    }

                    // A third sheet needs the Multi form. The part with the lower first sheet is
                    // appended first, so the second Append only has to merge the remaining entries
                    // into sorted place.
                    DfSheetsReferencesMulti result = new DfSheetsReferencesMulti(3);
                    if (sheetIndex < m_SheetIndex1)
                    {
                        return result.Append(source).Append(this);
                    }

                    return result.Append(this).Append(source);
                }

                if (source.InnerCount == 2)
                {
                    int sheetIndex1 = source.GetIndex(0);
                    int sheetIndex2 = source.GetIndex(1);
                    // Only an exact match on both sheets can be absorbed in place. Any other
                    // pairing needs room for up to four entries, hence the capacity of 2 + 2.
                    if (sheetIndex1 == m_SheetIndex1 && sheetIndex2 == m_SheetIndex2)
                    {
                        m_References1.Add(source.GetReferences(0));
                        m_References2.Add(source.GetReferences(1));
                        return this;
                    }

                    DfSheetsReferencesMulti result2 = new DfSheetsReferencesMulti(2 + source.InnerCount);
                    return result2.Append(this).Append(source);
                }

                // source.InnerCount > 2
                DfSheetsReferencesMulti result3 = (DfSheetsReferencesMulti)source.GetAppendCopy();
                // The larger source is copied, so its arrays are not shifted, and this pair is
                // then merged into the copy in sorted order.
                return result3.Append(this);
            }

            /// <summary>
            /// The position comes from GetPosition and is therefore 0, 1 or 2. The pair is first
            /// copied into a Multi of capacity 3, so the insert always has room.
            /// </summary>
            internal override DfSheetsReferences InsertSheetReferences(int pos, int sheetIndex, CellAreaCollection references)
            {
                DfSheetsReferencesMulti result = new DfSheetsReferencesMulti(3);
                result.Append(this);
                result.InsertSheetReferences(pos, sheetIndex, references);
                return result;
            }
        }

        /// <summary>
        /// General form: parallel arrays of sheet index and references, whose first InnerCount
        /// slots are used and kept in ascending sheet order. Capacity may exceed the count.
        /// </summary>
        private class DfSheetsReferencesMulti : DfSheetsReferences
        {
            /// <summary>
            /// References for each stored sheet; slot i belongs to InnerSheetsIndex[i].
            /// </summary>
            internal CellAreaCollection[] InnerSheetsReferences;

            /// <summary>
            /// Sheet indexes in ascending order; only the first InnerCount slots are meaningful.
            /// </summary>
            internal int[] InnerSheetsIndex;

            internal DfSheetsReferencesMulti(int capacity)
            {
                this.InnerSheetsReferences = new CellAreaCollection[capacity];
                this.InnerSheetsIndex = new int[capacity];
            }

            protected override bool SpecialImpl
            {
                get
                {
                    return false;
                }
            }

            /// <summary>
            /// Copies only the used sheet indexes, leaving out unused capacity.
            /// </summary>
            public override int[] ToArray()
            {
                int[] result = new int[this.InnerCount];
                Array.Copy(this.InnerSheetsIndex, result, this.InnerCount);
                return result;
            }

            public override int GetIndex(int position)
            {
                return this.InnerSheetsIndex[position];
            }

            internal override CellAreaCollection GetReferences(int position)
            {
                return this.InnerSheetsReferences[position];
            }

            /// <summary>
            /// Collapses to the empty, Single or Two form when two or fewer entries remain.
            /// Otherwise it shrinks its own buffer in place through the base Trim and returns
            /// itself, so callers must use the return value.
            /// </summary>
            internal override DfSheetsReferences Trim()
            {
                switch (this.InnerCount)
                {
                    case 0:
                        return EmptyDfsr;
                    case 1:
                        return new DfSheetsReferencesSingle(this.InnerSheetsIndex[0], this.InnerSheetsReferences[0]);
                    case 2:
                        return new DfSheetsReferencesTwo(this.InnerSheetsIndex[0], this.InnerSheetsReferences[0], this.InnerSheetsIndex[1], this.InnerSheetsReferences[1]);
                }

                this.Trim(0, 0);
                return this;
            }

            /// <summary>
            /// Same shapes as Trim, but this instance is never altered. For three or more entries,
            /// exactly InnerCount slots are copied into a new Multi. The CellAreaCollection objects
            /// themselves are shared, not cloned.
            /// </summary>
            internal override DfSheetsReferences GetTrimCopy()
            {
                int trimedSize = this.InnerCount;
                switch (trimedSize)
                {
                    case 0:
                        return EmptyDfsr;
                    case 1:
                        return new DfSheetsReferencesSingle(this.InnerSheetsIndex[0], this.InnerSheetsReferences[0]);
                    case 2:
                        return new DfSheetsReferencesTwo(this.InnerSheetsIndex[0], this.InnerSheetsReferences[0], this.InnerSheetsIndex[1], this.InnerSheetsReferences[1]);
                    default:
                        DfSheetsReferencesMulti result = new DfSheetsReferencesMulti(trimedSize);
                        Array.Copy(this.InnerSheetsIndex, result.InnerSheetsIndex, trimedSize);
                        Array.Copy(this.InnerSheetsReferences, result.InnerSheetsReferences, trimedSize);
                        result.InnerCount = trimedSize;
                        return result;
                }
            }

            /// <summary>
            /// Copies the whole capacity, not just the used slots, so the copy can absorb appended
            /// entries without growing at once. The arrays are the copy's own, while the
            /// collections in them are shared with this instance.
            /// </summary>
            internal override DfSheetsReferences GetAppendCopy()
            {
                DfSheetsReferencesMulti result = new DfSheetsReferencesMulti(this.InnerSheetsIndex.Length);
                Array.Copy(this.InnerSheetsIndex, result.InnerSheetsIndex, this.InnerSheetsIndex.Length);
                Array.Copy(this.InnerSheetsReferences, result.InnerSheetsReferences, this.InnerSheetsReferences.Length);
                result.InnerCount = this.InnerCount;
                return result;
            }

            /// <summary>
            /// Expects pos between 0 and InnerCount, as decoded from a negative GetPosition result.
            /// </summary>
            internal override DfSheetsReferences InsertSheetReferences(int pos, int sheetIndex, CellAreaCollection references)
            {
                // When there is spare capacity, the tail from pos onward shifts right by one slot
                // to open a gap.
                if (this.InnerSheetsIndex.Length > this.InnerCount)
                {
                    if (pos < this.InnerCount)
                    {
                        Array.Copy(this.InnerSheetsIndex, pos, this.InnerSheetsIndex, pos + 1, this.InnerCount - pos);
                        Array.Copy(this.InnerSheetsReferences, pos, this.InnerSheetsReferences, pos + 1, this.InnerCount - pos);
                    }

                    this.InnerSheetsIndex[pos] = sheetIndex;
                    this.InnerSheetsReferences[pos] = references;
                    ++this.InnerCount;
                    return this;
                }
                else
                {
                    // Growth adds min(count, 16) slots: 3 becomes 6 and 10 becomes 20, but 20
                    // becomes 36 and 40 becomes 56. Small lists double, while large ones grow by
                    // 16 at a time.
                    int capacity = this.InnerCount + Math.Min(this.InnerCount, 16);
                    int[] sheetsIndex = new int[capacity];
                    CellAreaCollection[] sheetsReferences = new CellAreaCollection[capacity];
                    // The head before pos is copied unchanged and the tail is copied one slot
                    // further right, leaving pos free for the new entry.
                    if (pos > 0)
                    {
                        Array.Copy(this.InnerSheetsIndex, 0, sheetsIndex, 0, pos);
                        Array.Copy(this.InnerSheetsReferences, 0, sheetsReferences, 0, pos);
                    }

                    if (pos < this.InnerCount)
                    {
                        Array.Copy(this.InnerSheetsIndex, pos, sheetsIndex, pos + 1, this.InnerCount - pos);
                        Array.Copy(this.InnerSheetsReferences, pos, sheetsReferences, pos + 1, this.InnerCount - pos);
                    }

                    sheetsIndex[pos] = sheetIndex;
                    sheetsReferences[pos] = references;
                    this.InnerSheetsIndex = sheetsIndex;
                    this.InnerSheetsReferences = sheetsReferences;
                    ++this.InnerCount;
                    return this;
                }
            }

            /// <summary>
            /// Merges a sorted source into this sorted list. Sheets found in both have the source's
            /// areas added into this list's collections, and new sheets are inserted in order.
            /// </summary>
            internal override DfSheetsReferences Append(DfSheetsReferences source)
            {
                if (source.InnerCount == 0)
                {
                    return this;
                }

                // An empty target simply takes the source's entries after making sure there is
                // room for them.
                if (this.InnerCount == 0)
                {
                    this.EnsureCapacity(source.InnerCount);
                    this.InnerCount = source.InnerCount;
                    if (this.InnerCount == 1)
                    {
                        this.InnerSheetsIndex[0] = source.GetIndex(0);
                        this.InnerSheetsReferences[0] = source.GetReferences(0);
                    }
                    else if (this.InnerCount == 2)
                    {
                        this.InnerSheetsIndex[0] = source.GetIndex(0);
                        this.InnerSheetsReferences[0] = source.GetReferences(0);
                        this.InnerSheetsIndex[1] = source.GetIndex(1);
                        this.InnerSheetsReferences[1] = source.GetReferences(1);
                    }
                    else
                    {
                        // Only the Multi form holds more than two entries, so this cast matches
                        // every source that reaches here.
                        DfSheetsReferencesMulti dfsrm = (DfSheetsReferencesMulti)source;
                        Array.Copy(dfsrm.InnerSheetsIndex, this.InnerSheetsIndex, this.InnerCount);
                        Array.Copy(dfsrm.InnerSheetsReferences, this.InnerSheetsReferences, this.InnerCount);
                    }

                    return this;
                }

                // Single source sheet: the scan runs from the end backward to find a matching
                // sheet or the last smaller one.
                if (source.InnerCount == 1)
                {
                    int refSheetIndex = source.GetIndex(0);
                    for (int i = this.InnerCount - 1; i > -1; --i)
                    {
                        if (this.InnerSheetsIndex[i] == refSheetIndex)
                        {
                            // found same sheet index in this instance
                            this.InnerSheetsReferences[i].Add(source.GetReferences(0));
                            return this;
                        }

                        // Example: this holds [1,4,9] and the source holds sheet 5. At i=2, 9 is
                        // greater; at i=1, 4 is smaller, so i becomes 2, 9 shifts to index 3 and 5
                        // is written at index 2, giving [1,4,5,9].
                        if (this.InnerSheetsIndex[i] < refSheetIndex)
                        {
                            this.EnsureCapacity(this.InnerCount + 1);
                            ++i;
                            if (i < this.InnerCount)
                            {
                                Array.Copy(this.InnerSheetsIndex, i, this.InnerSheetsIndex, i + 1, this.InnerCount - i);
                                Array.Copy(this.InnerSheetsReferences, i, this.InnerSheetsReferences, i + 1, this.InnerCount - i);
                            }

                            this.InnerSheetsIndex[i] = refSheetIndex;
                            this.InnerSheetsReferences[i] = source.GetReferences(0);
                            ++this.InnerCount;
                            return this;
                        }
                    }

                    // Every stored sheet is greater than the source's, so the new entry goes to
                    // the front.
                    this.EnsureCapacity(this.InnerCount + 1);
                    Array.Copy(this.InnerSheetsIndex, 0, this.InnerSheetsIndex, 1, this.InnerCount);
                    Array.Copy(this.InnerSheetsReferences, 0, this.InnerSheetsReferences, 1, this.InnerCount);
                    this.InnerSheetsIndex[0] = refSheetIndex;
                    this.InnerSheetsReferences[0] = source.GetReferences(0);
                    ++this.InnerCount;
                    return this;
                }

                // Two source sheets in ascending order. noSheet2 stays true while refSheetIndex2
                // has not yet been matched or placed during the backward scan.
                if (source.InnerCount == 2)
                {
                    int refSheetIndex1 = source.GetIndex(0);
                    int refSheetIndex2 = source.GetIndex(1);
                    bool noSheet2 = true;
                    for (int i = this.InnerCount - 1; i > -1; --i)
                    {
                        // The lower source sheet is present. If the higher one is still pending,
                        // it belongs immediately after this slot.
                        if (this.InnerSheetsIndex[i] == refSheetIndex1)
                        {
                            // found same sheet index in this instance
                            this.InnerSheetsReferences[i].Add(source.GetReferences(0));
                            if (noSheet2)
                            {
                                this.EnsureCapacity(this.InnerCount + 1);
                                ++i;
                                if (i < this.InnerCount)
                                {
                                    Array.Copy(this.InnerSheetsIndex, i, this.InnerSheetsIndex, i + 1, this.InnerCount - i);
                                    Array.Copy(this.InnerSheetsReferences, i, this.InnerSheetsReferences, i + 1, this.InnerCount - i);
                                }

                                this.InnerSheetsIndex[i] = refSheetIndex2;
                                this.InnerSheetsReferences[i] = source.GetReferences(1);
                            }

                            return this;
                        }

                        // The first smaller stored sheet marks where the lower source sheet goes.
                        // If the higher one is still pending, it is written into the slot right
                        // after it.
                        if (this.InnerSheetsIndex[i] < refSheetIndex1)
                        {
                            int arrayRightcount = noSheet2 ? 2 : 1;
                            this.EnsureCapacity(this.InnerCount + arrayRightcount);
                            ++i;
                            if (i < this.InnerCount)
                            {
                                Array.Copy(this.InnerSheetsIndex, i, this.InnerSheetsIndex, i + arrayRightcount, this.InnerCount - i);
                                Array.Copy(this.InnerSheetsReferences, i, this.InnerSheetsReferences, i + arrayRightcount, this.InnerCount - i);
                            }

                            if (noSheet2)
                            {
                                this.InnerSheetsIndex[i + 1] = refSheetIndex2;
                                this.InnerSheetsReferences[i + 1] = source.GetReferences(1);
                            }

                            this.InnerSheetsIndex[i] = refSheetIndex1;
                            this.InnerSheetsReferences[i] = source.GetReferences(0);
                            return this;
                        }

                        // While the higher sheet is pending, an equal stored sheet absorbs its
                        // areas. A stored sheet between the two source sheets gets the higher
                        // sheet written after it, and the scan continues looking for the lower
                        // one.
                        if (noSheet2)
                        {
                            if (this.InnerSheetsIndex[i] == refSheetIndex2)
                            {
                                this.InnerSheetsReferences[i].Add(source.GetReferences(1));
                                noSheet2 = false;
                            }

                            if (this.InnerSheetsIndex[i] < refSheetIndex2)
                            {
                                noSheet2 = false;
                                int arrayRightCount;
                                if (this.InnerSheetsIndex[i] == refSheetIndex1)
                                {
                                    this.InnerSheetsReferences[i].Add(source.GetReferences(0));
                                    arrayRightCount = 1;
                                    noSheet2 = true;
                                }
                                else
                                {
                                    arrayRightCount = this.InnerSheetsIndex[i] < refSheetIndex1 ? 2 : 1;
                                }

                                this.EnsureCapacity(this.InnerCount + arrayRightCount);
                                ++i;
                                if (i < this.InnerCount)
                                {
                                    Array.Copy(this.InnerSheetsIndex, i, this.InnerSheetsIndex, i + arrayRightCount, this.InnerCount - i);
                                    Array.Copy(this.InnerSheetsReferences, i, this.InnerSheetsReferences, i + arrayRightCount, this.InnerCount - i);
                                }

                                if (arrayRightCount > 1)
                                {
                                    this.InnerSheetsIndex[i] = refSheetIndex1;
                                    this.InnerSheetsReferences[i] = source.GetReferences(0);
                                    ++i;
                                }

                                this.InnerSheetsIndex[i] = refSheetIndex2;
                                this.InnerSheetsReferences[i] = source.GetReferences(1);
                                if (noSheet2)
                                {
                                    return this;
                                }

                                noSheet2 = false;
                            }
                        }
                    }

                    // The scan found no smaller stored sheet, so the source entries still unplaced
                    // go to the front.
                    int arrayCount = noSheet2 ? 2 : 1;
                    this.EnsureCapacity(this.InnerCount + arrayCount);
                    Array.Copy(this.InnerSheetsIndex, 0, this.InnerSheetsIndex, arrayCount, this.InnerCount);
                    Array.Copy(this.InnerSheetsReferences, 0, this.InnerSheetsReferences, arrayCount, this.InnerCount);
                    this.InnerSheetsIndex[0] = refSheetIndex1;
                    this.InnerSheetsReferences[0] = source.GetReferences(0);
                    if (noSheet2)
                    {
                        this.InnerSheetsIndex[1] = refSheetIndex2;
                        this.InnerSheetsReferences[1] = source.GetReferences(1);
                    }

                    return this;
                }

                // source.InnerCount > 2.
                int position = 0;
                // Merge walk over two ascending lists: position walks this list and starting walks
                // the source. Example: this [1,4] with source [2,4,6]. 2 is above 1, so only
                // position moves. 2 is below 4, so 2 is inserted at position 1. 4 equals 4, so the
                // areas merge. Position then reaches the count and the remaining 6 is appended,
                // giving [1,2,4,6].
                int starting = 0;
                while (starting < source.InnerCount)
                {
                    int refSheetIndex = source.GetIndex(starting);
                    // A sheet present in both lists only gains areas; the count is unchanged.
                    if (refSheetIndex == this.InnerSheetsIndex[position])
                    {
                        // found same sheet index in this instance
                        this.InnerSheetsReferences[position].Add(source.GetReferences(starting));
                        ++starting;
                    }
                    else if (refSheetIndex < this.InnerSheetsIndex[position])
                    {
                        // not found in this instance, should insert at appropriate position
                        this.InsertSheetReferences(position, refSheetIndex, source.GetReferences(starting));
                        // InsertSheetReferences shifts the current entry right, so the following
                        // ++position moves past the new entry back onto it.
                        ++starting;
                    }

                    // When the source sheet is greater, only position advances, and the same
                    // source entry is compared with the next stored sheet.
                    ++position;
                    if (position == this.InnerCount)
                    {
                        // this instance has been ended but still some items left in the source
                        if (source.InnerCount > starting)
                        {
                            // Every remaining source sheet is greater than this list's last one,
                            // so they are copied as one block at the end.
                            DfSheetsReferencesMulti dfsrm = (DfSheetsReferencesMulti)source;
                            int arrayCopyCount = source.InnerCount - starting;
                            this.EnsureCapacity(this.InnerCount + arrayCopyCount);
                            Array.Copy(dfsrm.InnerSheetsIndex, starting, this.InnerSheetsIndex, position, arrayCopyCount);
                            Array.Copy(dfsrm.InnerSheetsReferences, starting, this.InnerSheetsReferences, position, arrayCopyCount);
                            this.InnerCount = this.InnerCount + arrayCopyCount;
                        }

                        break;
                    }
                }

                return this;
            }

            /// <summary>
            /// The buffer is created as a CellAreaCollection[] typed as object[], which is what
            /// lets the ListBuffer setter's cast succeed.
            /// </summary>
            protected override object[] CreateBuffer(int capacity)
            {
                object[] result = new CellAreaCollection[capacity];
                return result;
            }

            protected override object[] ListBuffer
            {
                get
                {
                    object[] result = this.InnerSheetsReferences;
                    return result;
                }

                // When the base replaces the references buffer with one of a different length, the
                // index array is resized to match, keeping the first InnerCount entries or fewer
                // if the buffer shrank.
                set
                {
                    this.InnerSheetsReferences = (CellAreaCollection[])value;
                    if (this.InnerSheetsReferences.Length != this.InnerSheetsIndex.Length)
                    {
                        int[] sheetsIndex = new int[this.InnerSheetsReferences.Length];
                        if (this.InnerCount > 0)
                        {
                            Array.Copy(this.InnerSheetsIndex, sheetsIndex, Math.Min(sheetsIndex.Length, this.InnerCount));
                        }

                        this.InnerSheetsIndex = sheetsIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Chooses how OnSpillData reads a result: as a range wrapper node when true, and as a
        /// packed long dimension value when false.
        /// </summary>
        internal readonly bool Calculate;

        /// <summary>
        /// Upper bound on a formula's pending counter; a formula whose counter exceeds it is no
        /// longer recalculated.
        /// </summary>
        private readonly int mIterCount;

        /// <summary>
        /// Keys of the dynamic array formulas, which must be sorted ascending because
        /// RefreshIfNeeded binary-searches them. Each position also indexes mIteration and
        /// mDfReferences.
        /// </summary>
        private readonly long[] mDfs;

        /// <summary>
        /// A value of 0 or more means pending, counting earlier recalculations. A negative value
        /// means done, stored as -count-1. Example: 0 becomes -1 when calculated, an invalidation
        /// turns -1 into 1, the next calculation stores -2, and so on.
        /// </summary>
        private readonly int[] mIteration;

        /// <summary>
        /// Areas each finished formula read, grouped by sheet. Null means nothing was recorded, so
        /// the formula is never invalidated by spill changes.
        /// </summary>
        private readonly DfSheetsReferences[] mDfReferences;

        /// <summary>
        /// Shared empty map; its write operations throw and Clear does nothing, so it can safely be
        /// reset to and reused by every instance.
        /// </summary>
        private static readonly DfSheetsReferences EmptyDfsr = new DfSheetsReferences();

        /// <summary>
        /// Areas gathered for the formula currently being calculated; AddDynamicFormulaReferences
        /// replaces it with larger forms as sheets are added.
        /// </summary>
        private DfSheetsReferences mInCalcReferences;

        /// <summary>
        /// Set when OnSpillChange sends a finished formula back to pending; Refresh then restarts
        /// its scan from the first formula.
        /// </summary>
        private bool mRecalc = false;

        internal DynamicFormulaRefreshData(FormulaRelCache cache, bool calc, long[] dfs)
        {
            this.Calculate = calc;
            // A configured iteration count of 1 or less falls back to a cap of 100.
            this.mIterCount = cache.IterCount > 1 ? cache.IterCount : 100;
            this.mInCalcReferences = EmptyDfsr;
            this.mDfs = dfs;
            // The zero-filled arrays mark every formula as pending with no earlier recalculation
            // and no stored references.
            this.mIteration = new int[dfs.Length];
            this.mDfReferences = new DfSheetsReferences[dfs.Length];
        }

        /// <summary>
        /// Only a Multi actually clears; for the empty, Single and Two forms Clear does nothing.
        /// </summary>
        public void Dispose()
        {
            this.mInCalcReferences.Clear(1);
        }

        /// <summary>
        /// Calculates one dynamic formula immediately, possibly while another formula is part-way
        /// through collecting references. The two reference sets are kept apart and then combined.
        /// </summary>
        internal void RefreshIfNeeded(long fcKey, FormulaCalcRelInfo relInfo)
        {
            // The key must be one of mDfs; the found position indexes all three parallel arrays.
            int pos = Array.BinarySearch(this.mDfs, fcKey);
            int iteration = this.mIteration[pos];
            // A formula already done (negative) or past the iteration cap is left alone.
            if (iteration < 0 || iteration > this.mIterCount)
            {
                return;
            }

            // The enclosing calculation's references are set aside so that only this formula's
            // reads are collected now.
            DfSheetsReferences backgroundReference = this.mInCalcReferences;
            this.mInCalcReferences = EmptyDfsr;
            // A separate FormulaCalcRelInfo built from relInfo takes the sheet reset and the array
            // flag, so the caller's instance keeps its own sheet.
            FormulaCalcRelInfo rellie = new FormulaCalcRelInfo(relInfo);
            rellie.IsArrayFormula = true;
            rellie.ResetSheet(FormulaCell.GetSheetFromKey(fcKey));
            FormulaCellExp fcExp = (FormulaCellExp)rellie.Cells.FormulaPool[FormulaCell.GetIndexFromKey(fcKey)];
            // Set before calculation; OnSpillData treats a value of 2 afterwards as a 1×1 result
            // with no spilled values to write.
            fcExp.DynamicArrayFlag = 1;
            object res = fcExp.CalcSpilledRange(rellie, rellie.GetFormulaTokenVisitor());
            if (res != null)
            {
                this.OnSpillData(pos, res, rellie);
            }

            // Marks the formula done. Example: a counter of 0 becomes -1 and a counter of 3
            // becomes -4.
            this.mIteration[pos] = -iteration - 1;

            // With no enclosing references, this formula's set is stored as a trimmed copy and
            // mInCalcReferences keeps holding it. In both branches the enclosing calculation
            // therefore also sees what this formula read.
            if (backgroundReference.Count < 1)
            {
                this.mDfReferences[pos] = this.mInCalcReferences.GetTrimCopy();
            }
            else
            {
                this.mDfReferences[pos] = this.mInCalcReferences.Trim();
                // The stored value is the trimmed form; the collected references are merged into
                // the set-aside outer ones, so the enclosing formula depends on them too.
                this.mInCalcReferences = backgroundReference.Append(this.mInCalcReferences);
            }
        }

        /// <summary>
        /// Main pass: calculates every pending formula in key order, stores what each one read, and
        /// starts over whenever a spill change sends finished formulas back to pending.
        /// </summary>
        internal void Refresh(FormulaCalcRelInfo relInfo)
        {
            AbstractInterruptMonitor monitor = relInfo.Cache.Workbook.InterruptMonitor;
            if (monitor.CheckInterrupt())
            {
                return;
            }

            // One token visitor is reused for every formula in the pass.
            FormulaTokenVisitor tv = relInfo.GetFormulaTokenVisitor();
            for (int pos = 0; pos < this.mDfs.Length; ++pos)
            {
                int iteration = this.mIteration[pos];
                if (iteration < 0 || iteration > this.mIterCount)
                {
                    continue;
                }

                long fckey = this.mDfs[pos];
                relInfo.ResetSheet(FormulaCell.GetSheetFromKey(fckey));
                FormulaCellExp fcExp = (FormulaCellExp)relInfo.Cells.FormulaPool[FormulaCell.GetIndexFromKey(fckey)];
                fcExp.DynamicArrayFlag = 1;
                object res = fcExp.CalcSpilledRange(relInfo, tv);
                if (res != null)
                {
                    this.OnSpillData(pos, res, relInfo);
                }
                else if(monitor.CheckInterrupt())
                {
                    // When no result came back and an interrupt is pending, the pass stops and the
                    // entry stays pending.
                    return;
                }

                // Marks the formula done using the same -count-1 encoding as RefreshIfNeeded.
                this.mIteration[pos] = -iteration - 1;

                if (this.mInCalcReferences.Count > 0)
                {
                    // The collected set is stored as is and the field is reset to the empty
                    // sentinel, so the next formula starts collecting from nothing.
                    this.mDfReferences[pos] = this.mInCalcReferences;
                    this.mInCalcReferences = EmptyDfsr;
                }
                else
                {
                    // Nothing was read, so there is nothing a later spill change could intersect.
                    this.mDfReferences[pos] = null;
                }

                if (this.mRecalc)
                {
                    // Setting pos to -1 makes the loop's ++pos resume at 0, so formulas earlier in
                    // the array that were sent back to pending are recalculated.
                    pos = -1;
                    this.mRecalc = false;
                }
            }
        }

        /// <summary>
        /// Works out the result's row and column counts, reports the cell areas whose content may
        /// change as the spill range grows or shrinks, and then writes the spilled values.
        /// </summary>
        private void OnSpillData(int pos, object res, FormulaCalcRelInfo relInfo)
        {
            int sheetIndex = FormulaCell.GetSheetFromKey(this.mDfs[pos]);
            FormulaCellExp fcExp = (FormulaCellExp)relInfo.Cells.FormulaPool[FormulaCell.GetIndexFromKey(this.mDfs[pos])];
            int srCount;
            int scCount;
            // A flag value of 2 forces a single-cell result and skips writing spilled values at
            // the end.
            if (fcExp.DynamicArrayFlag == 2)
            {
                srCount = 1;
                scCount = 1;
            }
            else if (this.Calculate)
            {
                IRangeDataWrapperFormulaNode rvarr = (IRangeDataWrapperFormulaNode)res;
                srCount = rvarr.RowCount;
                scCount = rvarr.ColumnCount;
            }
            else
            {
                // Without Calculate, the result is a packed long whose height and width are
                // decoded by the helpers.
                long rv = (long)res;
                srCount = FormulaCalcNodeAbstract.GetDimensionHeight(rv);
                scCount = FormulaCalcNodeAbstract.GetDimensionWidth(rv);
            }

            // The new area is anchored at the formula cell and spans srCount rows by scCount
            // columns. The old area is the formula's current range.
            CellArea frange = fcExp.FormulaRange;
            if (srCount > frange.Height)
            {
                // Taller result: the new area covers every old row. Example: a formula at row 5,
                // column 2 with a 3x1 range that now returns 5x1 reports rows 5 to 9 in column 2.
                // The old range is reported too only when the new result is narrower, because old
                // columns would then be left out.
                this.OnSpillChange(CellArea.CreateCellArea(fcExp.CellRow, (int)fcExp.CellColumn, fcExp.CellRow + srCount - 1, fcExp.CellColumn + scCount - 1), relInfo);
                if (scCount < frange.Width)
                {
                    this.OnSpillChange(frange, relInfo);
                }
            }
            else if (srCount < frange.Height)
            {
                // Shorter result: the old range covers every new row, so it is reported. The new
                // area is added only if it is wider.
                this.OnSpillChange(frange, relInfo);
                if (scCount > frange.Width)
                {
                    this.OnSpillChange(CellArea.CreateCellArea(fcExp.CellRow, (int)fcExp.CellColumn, fcExp.CellRow + srCount - 1, fcExp.CellColumn + scCount - 1), relInfo);
                }
            }
            else if (scCount > frange.Width)
            {
                // Same height but wider: the new area contains the whole old range.
                this.OnSpillChange(CellArea.CreateCellArea(fcExp.CellRow, (int)fcExp.CellColumn, fcExp.CellRow + srCount - 1, fcExp.CellColumn + scCount - 1), relInfo);
            }
            else
            {
                // Same height and same or narrower width: the old range already contains the new
                // area.
                this.OnSpillChange(frange, relInfo);
            }

            if (fcExp.DynamicArrayFlag == 2)
            {
                return;
            }

            fcExp.UpdateSpilledRange(relInfo, res);
        }

        /// <summary>
        /// Tells the cache that an area changed, then sends back to pending every finished dynamic
        /// formula that read that area, either directly or through a formula whose cell lies in it.
        /// </summary>
        private void OnSpillChange(CellArea ca, FormulaCalcRelInfo relInfo)
        {
            AbstractInterruptMonitor monitor = relInfo.Cache.Workbook.InterruptMonitor;
            if (monitor.CheckInterrupt())
            {
                return;
            }

            // The area is on relInfo's current sheet, so the stored references are matched against
            // that sheet index as well.
            relInfo.Cache.OnCellsChanged(relInfo.SheetIndex, ca);
            for (int pos = 0; pos < this.mDfs.Length; ++pos)
            {
                // Only finished formulas that recorded references can be invalidated; pending ones
                // will read fresh values anyway.
                if (this.mIteration[pos] > -1 || this.mDfReferences[pos] == null)
                {
                    continue;
                }

                DfSheetsReferences dfrefs = this.mDfReferences[pos];
                int tmpos = dfrefs.GetPosition(relInfo.SheetIndex);
                if (tmpos > -1)
                {
                    // A non-negative result from GatherIntersection is taken as an overlap with
                    // the changed area.
                    tmpos = dfrefs.GetReferences(tmpos).GatherIntersection(ca, null);
                    if (tmpos > -1)
                    {
                        // Negating turns done back into pending with a higher count: -1 becomes 1
                        // and -4 becomes 4. A formula that keeps being invalidated eventually
                        // passes mIterCount and stops.
                        this.mIteration[pos] = -this.mIteration[pos];
                        this.mDfReferences[pos] = null;
                        this.mRecalc = true;
                    }
                }

                if (monitor.CheckInterrupt(100))
                {
                    return;
                }
            }

            Collections.LongArrayList cellList = new Collections.LongArrayList(4);
            // Collects the keys of formulas that depend on the changed area. Each key carries its
            // own sheet, which can differ from relInfo's sheet.
            relInfo.Cells.FormulaPool.LeafPool.OnCellChange(ca, cellList);
            if (cellList.Count > 0)
            {
                for (int i = cellList.Count - 1; i > -1; --i)
                {
                    long fckey = cellList[i];
                    Cells cs = relInfo.Cache.Worksheets[(FormulaCell.GetSheetFromKey(fckey))].Cells;
                    FormulaCell fc = cs.FormulaPool[FormulaCell.GetIndexFromKey(fckey)];
                    CellArea cellArea;
                    if (fc.IsArrayFormulaHeader)
                    {
                        FormulaCellExp fcExp = (FormulaCellExp)fc;
                        // Dynamic array headers are skipped here; they are tracked through mDfs
                        // and the loop above.
                        if (fcExp.DynamicArrayFlag != 0)
                        {
                            continue;
                        }

                        // A legacy array formula occupies its whole range, so any dynamic formula
                        // reading part of it is affected.
                        cellArea = fcExp.FormulaRange;
                    }
                    else
                    {
                        // An ordinary formula affects only its own cell.
                        cellArea = CellArea.CreateCellArea(fc.CellRow, (int)fc.CellColumn);
                    }

                    for (int pos = 0; pos < this.mDfs.Length; ++pos)
                    {
                        if (this.mIteration[pos] > -1 || this.mDfReferences[pos] == null)
                        {
                            continue;
                        }

                        DfSheetsReferences dfrefs = this.mDfReferences[pos];
                        // The dependent formula's own sheet is used for the lookup, not the sheet
                        // of the changed area.
                        int tmpos = dfrefs.GetPosition(FormulaCell.GetSheetFromKey(fckey));
                        if (tmpos > -1)
                        {
                            tmpos = dfrefs.GetReferences(tmpos).GatherIntersection(cellArea, null);
                            if (tmpos > -1)
                            {
                                this.mIteration[pos] = -this.mIteration[pos];
                                this.mDfReferences[pos] = null;
                                this.mRecalc = true;
                            }
                        }

                        if (monitor.CheckInterrupt(100))
                        {
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records that the formula being calculated read area ca on the given sheet, keeping
        /// mInCalcReferences sorted by sheet.
        /// </summary>
        internal void AddDynamicFormulaReferences(int sheetIndex, CellArea ca)
        {
            // A negative result encodes -(insertion point)-1. Example: an empty map returns -1, so
            // a new sheet goes in at 0. A Single holding sheet 1 returns -2 for sheet 3, so sheet
            // 3 goes in at 1.
            int pos = this.mInCalcReferences.GetPosition(sheetIndex);
            if (pos > -1)
            {
                this.mInCalcReferences.GetReferences(pos).Add(ca);
            }
            else
            {
                // Each newly seen sheet gets its own area collection, which later reads on the
                // same sheet add to.
                CellAreaCollection newra = new AreaCollectionMergeAndConcat(8);
                newra.Add(ca);
                // The fixed-shape forms return a new, larger object, so the field must be replaced
                // with the result.
                this.mInCalcReferences = this.mInCalcReferences.InsertSheetReferences(-pos - 1, sheetIndex, newra);
            }
        }
    }
}
