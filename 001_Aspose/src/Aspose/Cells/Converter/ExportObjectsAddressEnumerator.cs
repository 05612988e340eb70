/*
 * Walks the cells of one worksheet in row-major order (smallest row first, then smallest column)
 * and reports, for each cell visited, which kinds of sheet objects touch it and which objects of
 * each kind those are. The kinds are conditional formats, validations, hyperlinks, shapes and
 * merged areas. Reset builds one sub-enumerator per enabled kind. Each sub-enumerator turns its
 * objects' top-left cells or whole areas into a sorted address stream. MoveNext merges these
 * streams by always taking the smallest current address, and flags every kind that is sitting on
 * it. Callers must call Reset before MoveNext, and read HasMatched or GetMatchedList only after
 * MoveNext has returned true.
 */
using Aspose.Cells.Collections;
using Aspose.Cells.CellsSs;
using Aspose.Cells.Drawing;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.Converter
{
    /// <summary>
    /// Merges up to five per-kind address streams into one ascending stream, using the kind indices
    /// below as slots in its arrays.
    /// </summary>
    internal class ExportObjectsAddressEnumerator : IAddressEnumerator
    {
        #region 枚举选项
        /// <summary>
        /// Each RANGE value contains its TOPLEFT bit plus one more bit, so testing (flags &amp;
        /// X_RANGE) == X_RANGE needs both bits set. For example, 0x30 for shapes covers 0x10.
        /// </summary>
        internal const int ENUM_CF_TOPLEFT = 0x1;
        internal const int ENUM_CF_RANGE = 0x3;
        internal const int ENUM_VALIDATION_TOPLEFT = 0x4;
        internal const int ENUM_VALIDATION_RANGE = 0xC;
        internal const int ENUM_SHAPE_TOPLEFT = 0x10;
        internal const int ENUM_SHAPE_RANGE = 0x30;
        internal const int ENUM_MERGED_TOPLEFT = 0x40;
        internal const int ENUM_MERGED_RANGE = 0xC0;
        internal const int ENUM_HYPERLINK_TOPLEFT = 0x100;
        internal const int ENUM_HYPERLINK_RANGE = 0x300;
        #endregion

        #region 索引
        /// <summary>
        /// Slot positions in mEns and mMatchFlag, and the typeIndex accepted by HasMatched and
        /// GetMatchedList; INDEX_LIMIT is the slot count.
        /// </summary>
        internal const int INDEX_CF = 0x0;
        internal const int INDEX_VALIDATION = 0x1;
        internal const int INDEX_HYPERLINK = 0x2;
        internal const int INDEX_SHAPE = 0x3;
        internal const int INDEX_MERGED = 0x4;
        internal const int INDEX_LIMIT = 0x5;
        #endregion

        /// <summary>
        /// Serves two purposes: it is the object count at which BuildForTopLeft switches to the
        /// parallel-index enumerator, and it is the base added to a group number when a shared
        /// address is tagged in an address's extra part.
        /// </summary>
        internal const int MULTI_OBJECTS_LIMIT = 0x3FFFFFF;

        #region 字段
        /// <summary>
        /// Fixed at construction, so every Reset rebuilds the same set of slots.
        /// </summary>
        private int mEnumFlags;
        /// <summary>
        /// mMatchFlag[i] is true when slot i's enumerator is positioned at (mRow, mCol).
        /// </summary>
        private BoolArray mMatchFlag = BoolArray.CreateBoolArray(INDEX_LIMIT);
        /// <summary>
        /// A slot is null when its kind is disabled, has no objects, or has been exhausted during
        /// enumeration.
        /// </summary>
        private IObjectAddressEnumerator[] mEns = new IObjectAddressEnumerator[INDEX_LIMIT];
        /// <summary>
        /// Both start at -1, so MoveNext returns false until Reset has been called.
        /// </summary>
        private int mRow = -1;
        private int mCol = -1;
        #endregion

        /// <summary>
        /// enumFlags is an OR of the ENUM_ constants; kinds whose bits are absent are never
        /// enumerated.
        /// </summary>
        internal ExportObjectsAddressEnumerator(int enumFlags)
        {
            mEnumFlags = enumFlags;
        }

        /// <summary>
        /// Rebuilds the sub-enumerators for the given sheet. Merged, shape and hyperlink slots are
        /// set to null when the sheet has none of those objects.
        /// </summary>
        internal void Reset(Worksheet sheet)
        {
            mRow = -1;
            // The state mRow = -1 with mCol = 0 marks "reset but not started", so the first
            // MoveNext positions every sub-enumerator instead of advancing only the matched ones.
            mCol = 0;
            mMatchFlag.Fill(false);
            // Conditional formats and validations are built only when both of their bits are set.
            // The top-left bit alone adds nothing for them. With no conditional formats, the
            // enumerator gets a null provider and reports no cells.
            if ((mEnumFlags & ENUM_CF_RANGE) == ENUM_CF_RANGE)
                mEns[INDEX_CF] = new ObjectAreasAddressEnumerator(sheet.HasConditionalFormattings ? new ConditionalFormattingsAreasProvider(sheet.m_ConditionalFormattings) : null);
            if ((mEnumFlags & ENUM_VALIDATION_RANGE) == ENUM_VALIDATION_RANGE)
                mEns[INDEX_VALIDATION] = new ObjectAreasAddressEnumerator(new ValidationsAreasProvider(sheet.m_Validations));
            // Shapes, merged areas and hyperlinks choose between two modes. With the full RANGE
            // mask they visit every cell of each object's area. With only the TOPLEFT bit they
            // visit just each object's first cell.
            if ((mEnumFlags & ENUM_SHAPE_TOPLEFT) != 0)
            {
                if (!sheet.HasShapes)
                    mEns[INDEX_SHAPE] = null;
                else if ((mEnumFlags & ENUM_SHAPE_RANGE) == ENUM_SHAPE_RANGE)
                    mEns[INDEX_SHAPE] = new ObjectAreaAddressEnumerator(new ShapesAreasProvider(sheet.m_Shapes));
                else mEns[INDEX_SHAPE] = BuildForTopLeft(new ShapesAddressProvider(sheet.m_Shapes));
            }
            if ((mEnumFlags & ENUM_MERGED_TOPLEFT) != 0)
            {
                if (sheet.Cells.mergeAreaList.Count < 1)
                    mEns[INDEX_MERGED] = null;
                else if ((mEnumFlags & ENUM_MERGED_RANGE) == ENUM_MERGED_RANGE)
                    mEns[INDEX_MERGED] = new ObjectAreaAddressEnumerator(new MergedAreasProvider(sheet.Cells.mergeAreaList));
                else mEns[INDEX_MERGED] = BuildForTopLeft(new MergedAddressProvider(sheet.Cells.mergeAreaList));
            }
            if ((mEnumFlags & ENUM_HYPERLINK_TOPLEFT) != 0)
            {
                if (sheet.m_Hyperlinks.Count < 1)
                    mEns[INDEX_HYPERLINK] = null;
                else if ((mEnumFlags & ENUM_HYPERLINK_RANGE) == ENUM_HYPERLINK_RANGE)
                    mEns[INDEX_HYPERLINK] = new ObjectAreaAddressEnumerator(new HyperlinksAreasProvider(sheet.m_Hyperlinks));
                else mEns[INDEX_HYPERLINK] = BuildForTopLeft(new HyperlinksAddressProvider(sheet.m_Hyperlinks));
            }
        }

        /// <summary>
        /// Builds the sorted top-left stream. Reset may return a simpler enumerator than the one
        /// created when no two objects share an address, so its return value is what must be
        /// stored.
        /// </summary>
        private IObjectAddressEnumerator BuildForTopLeft(IObjectAddressProvider provider)
        {
            if (provider == null) return null;
            ObjectAddressEnumerator result;
            if (provider.Count < MULTI_OBJECTS_LIMIT)
                result = new ObjectAddressNormalMultiEnumerator();
            else result = new ObjectAddressLargeMultiEnumerator();
            return result.Reset(provider);
        }

        #region IAddressEnumerator 成员
        public int CurrentRow { get { return mRow; } }
        public int CurrentColumn { get { return mCol; } }
        /// <summary>
        /// Advances to the next cell touched by any enabled kind and returns false once every
        /// sub-enumerator is exhausted.
        /// </summary>
        public bool MoveNext()
        {
            // mCol < 0 covers three cases: never reset, already finished, or no enabled kind
            // produced any address.
            if (mCol < 0) return false;
            // On the first call, every sub-enumerator is advanced once and the smallest position
            // is chosen.
            if (mRow < 0)
            {
                CheckOrMove(true);
                return mCol > -1;
            }
            // Only the enumerators that matched the cell just reported are advanced. The others
            // are already ahead of it and still hold their current cell. Exhausted enumerators are
            // dropped to null.
            for (int i = INDEX_MERGED; i >-1; --i)
            {
                if (mMatchFlag[i] && !mEns[i].MoveNext())
                    mEns[i] = null;
            }
            CheckOrMove(false);
            return mCol > -1;
        }
        #endregion

        #region 当前匹配属性
        /// <summary>
        /// Valid only after MoveNext has returned true; typeIndex is one of the INDEX_ constants.
        /// </summary>
        public bool HasMatched(int typeIndex)
        { return mMatchFlag[typeIndex]; }

        /// <summary>
        /// Returns null when that kind does not touch the current cell; otherwise returns the
        /// indices of the objects of that kind at the cell.
        /// </summary>
        public IntArrayList GetMatchedList(int typeIndex)
        {
            return mMatchFlag[typeIndex] ? mEns[typeIndex].CurrentMatchedList : null;
        }
        #endregion

        #region 工作方法
        /// <summary>
        /// Picks the minimum (row, column) over all live sub-enumerators, optionally advancing each
        /// one first, and flags every slot that is at that minimum.
        /// </summary>
        private void CheckOrMove(bool move)
        {
            mMatchFlag.Fill(false);
            // A column of -1 stands for "no candidate yet". If it is still -1 after the loop, no
            // enumerator is left and MoveNext reports the end.
            mCol = -1;
            // For example, suppose merged is at (2,3), shape at (2,1) and the conditional format
            // at (1,5). Merged is picked first. The shape then wins on column 1. The conditional
            // format then wins on row 1, leaving only slot 0 flagged at (1,5).
            for (int i = INDEX_MERGED; i >-1; --i)
            {
                IAddressEnumerator enumerator = mEns[i];
                if (enumerator == null) continue;
                if (move)
                {
                    if (!enumerator.MoveNext())
                    { mEns[i] = null; continue; }
                }
                // A strictly smaller row replaces the candidate and clears earlier flags.
                if(mCol < 0 || enumerator.CurrentRow < mRow)
                {
                    mMatchFlag.Fill(false);
                    mMatchFlag[i] = true;
                    mRow = enumerator.CurrentRow;
                    mCol = enumerator.CurrentColumn;
                }
                else if (enumerator.CurrentRow == mRow)
                {
                    // On the same row a smaller column replaces the candidate, and an equal column
                    // adds this slot to the matched set.
                    if(enumerator.CurrentColumn < mCol)
                    {
                        mMatchFlag.Fill(false);
                        mMatchFlag[i] = true;
                        mCol = enumerator.CurrentColumn;
                    }
                    else if (enumerator.CurrentColumn == mCol)
                        mMatchFlag[i] = true;
                }
            }
        }
        #endregion

        #region private static object[] BuildAreaAddressEnumeratorData(IObjectAreaProvider provider)
        /// <summary>
        /// Converts single-area objects into a descending area collection plus a parallel array of
        /// object indices. Returns null for a null or empty provider, which yields an enumerator
        /// with no areas.
        /// </summary>
        private static object[] BuildAreaAddressEnumeratorData(IObjectAreaProvider provider)
        {
            if (provider == null || provider.Count < 1) return null;
            int[] objIndices = new int[provider.Count];
            var areas = new SortedAreaCollection(objIndices.Length);
            // Objects are added from the last index down. The slot for each object index is
            // mirrored from the end using the value Add returns, so that it lines up with the
            // descending collection returned below.
            for (int i = objIndices.Length - 1; i >= 0; --i)
            {
                objIndices[objIndices.Length - areas.Add(provider.GetArea(i)) - 1] = i;
            }
            // Element 0 is the int[] of object indices and element 1 is the area collection; the
            // private ObjectAreaAddressEnumerator constructor unpacks them in that order.
            return new object[] { objIndices, areas.ToDescending() };
        }
        #endregion

        #region 嵌套类型
        /// <summary>
        /// Enumerates one cell address per object in ascending order. The object index is carried
        /// in the extra part of each stored address.
        /// </summary>
        private class ObjectAddressEnumerator : IObjectAddressEnumerator
        {
            /// <summary>
            /// Sorted ascending after Reset. mPos starts at -1 and is valid only after MoveNext
            /// returns true.
            /// </summary>
            protected long[] mAddresses;
            protected int mPos = -1;

            internal ObjectAddressEnumerator() { }

            internal ObjectAddressEnumerator(long[] addresses)
            {
                mAddresses = addresses;
            }

            /// <summary>
            /// Builds the sorted array by binary insertion: each new address is placed at its
            /// insertion point and the tail is shifted right by one. Inserting n addresses this way
            /// costs O(n²) copying in the worst case.
            /// </summary>
            internal virtual ObjectAddressEnumerator Reset(IObjectAddressProvider provider)
            {
                mPos = -1;
                mAddresses = new long[provider.Count];
                if (mAddresses.Length < 1) return this;
                mAddresses[0] = provider.GetAddressWithoutExtra(0);
                if (mAddresses.Length < 2) return this;
                long tmp = provider.GetAddressWithoutExtra(1);
                if (tmp < mAddresses[0])
                {
                    mAddresses[1] = mAddresses[0];
                    mAddresses[0] = tmp;
                }
                else mAddresses[1] = tmp;

                for (int i = 2; i < mAddresses.Length; ++i)
                {
                    tmp = provider.GetAddressWithoutExtra(i);
                    // Array.BinarySearch returns the bitwise complement of the insertion point
                    // when the value is absent, so -r - 1 recovers that point.
                    int pos = -System.Array.BinarySearch(mAddresses, 0, i, tmp) - 1;
                    if (pos < i)
                        System.Array.Copy(mAddresses, pos, mAddresses, pos + 1, i - pos);
                    // The object index is ORed into the address's extra part, where
                    // CurrentObjectIndex reads it back.
                    mAddresses[pos] = tmp | i;
                }
                return this;
            }

            #region IAddressEnumerator 成员
            /// <summary>
            /// Row and column are decoded from the address at mPos, so reading them before a
            /// successful MoveNext indexes out of range.
            /// </summary>
            public int CurrentRow { get { return Cell.GetRowFromAddress(mAddresses[mPos]); } }
            public int CurrentColumn { get { return Cell.GetColumnFromAddress(mAddresses[mPos]); } }
            #endregion

            #region IObjectAddressEnumerator 成员
            /// <summary>
            /// A plain enumerator has no shared addresses, so CurrentObjectIndices is null and the
            /// matched list always holds a single index.
            /// </summary>
            public virtual int CurrentObjectIndex { get { return Cell.GetExtraFromAddress(mAddresses[mPos]); } }
            public virtual int[] CurrentObjectIndices { get { return null; } }
            public virtual IntArrayList CurrentMatchedList
            {
                get
                {
                    IntArrayList result = new IntArrayList(1);
                    result.Add(CurrentObjectIndex);
                    return result;
                }
            }
            #endregion

            #region MoveNext
            public bool MoveNext()
            {
                ++mPos;
                return mPos < mAddresses.Length;
            }
            #endregion
        }

        /// <summary>
        /// Keeps object indices in the parallel mIndices array instead of in the address's extra
        /// part. This is the form used for the large object counts chosen at or above
        /// MULTI_OBJECTS_LIMIT.
        /// </summary>
        private class ObjectAddressLargeUniqueEnumerator : ObjectAddressEnumerator
        {
            /// <summary>
            /// mIndices[k] is the object index for mAddresses[k]; both arrays are shifted together
            /// on every insertion.
            /// </summary>
            protected int[] mIndices;

            internal ObjectAddressLargeUniqueEnumerator() { }

            internal ObjectAddressLargeUniqueEnumerator(long[] addresses, int[] indices)
                : base(addresses)
            {
                mIndices = indices;
            }

            /// <summary>
            /// Reads entries 0 and 1 unconditionally, so the provider must hold at least two
            /// objects.
            /// </summary>
            internal override ObjectAddressEnumerator Reset(IObjectAddressProvider provider)
            {
                mPos = -1;
                mAddresses = new long[provider.Count];
                mIndices = new int[mAddresses.Length];
                mAddresses[0] = provider.GetAddressWithoutExtra(0);
                long tmp = provider.GetAddressWithoutExtra(1);
                if (tmp < mAddresses[0])
                {
                    mAddresses[1] = mAddresses[0];
                    mAddresses[0] = tmp;
                }
                else mAddresses[1] = tmp;

                for (int i = 2; i < mAddresses.Length; ++i)
                {
                    tmp = provider.GetAddressWithoutExtra(i);
                    int pos = -System.Array.BinarySearch(mAddresses, 0, i, tmp) - 1;
                    if (pos < i)
                    {
                        System.Array.Copy(mAddresses, pos, mAddresses, pos + 1, i - pos);
                        System.Array.Copy(mIndices, pos, mIndices, pos + 1, i - pos);
                    }
                    mAddresses[pos] = tmp;
                    mIndices[pos] = i;
                }
                return this;
            }

            #region IObjectAddressEnumerator 成员
            public override int CurrentObjectIndex { get { return mIndices[mPos]; } }
            #endregion
        }

        /// <summary>
        /// Collapses objects that share a top-left address into one entry whose extra part is
        /// MULTI_OBJECTS_LIMIT + k, where k selects the group list in mMultiIndices.
        /// </summary>
        private class ObjectAddressNormalMultiEnumerator : ObjectAddressEnumerator
        {
            /// <summary>
            /// mMultiIndices[k] lists every object index at the address tagged with group k.
            /// </summary>
            private int[][] mMultiIndices;

            /// <summary>
            /// Produces a sorted array of distinct addresses in its first n slots. When no address
            /// is shared, it returns a plain ObjectAddressEnumerator over the same array instead of
            /// this instance.
            /// </summary>
            internal override ObjectAddressEnumerator Reset(IObjectAddressProvider provider)
            {
                mPos = -1;
                mAddresses = new long[provider.Count];
                // With zero or one object there is nothing to group.
                if (mAddresses.Length < 1) return new ObjectAddressEnumerator(mAddresses);
                mAddresses[0] = provider.GetAddressWithoutExtra(0);
                if (mAddresses.Length < 2) return new ObjectAddressEnumerator(mAddresses);

                // Growable list of groups, doubled when full; mlu counts groups in use and n
                // counts distinct sorted entries.
                IntArrayList[] multiList = new IntArrayList[8];
                int mlu = 0;
                int n = 2;
                long tmp = provider.GetAddressWithoutExtra(1);
                // When the first two objects share an address, entry 0 becomes group 0 holding [0,
                // 1] and only one distinct entry exists.
                if (tmp == mAddresses[0])
                {
                    IntArrayList list = new IntArrayList(4);
                    list.Add(0);
                    list.Add(1);
                    mAddresses[0] = Cell.UpdateExtraForAddress(mAddresses[0], ExportObjectsAddressEnumerator.MULTI_OBJECTS_LIMIT + mlu);
                    multiList[mlu++] = list;
                    n = 1;
                }
                else
                {
                    // Otherwise the two are stored in order, with index 1 tagged into whichever
                    // entry holds object 1. With exactly two objects no group can exist, so the
                    // plain enumerator is returned.
                    if (tmp > mAddresses[0]) mAddresses[1] = tmp | 1;
                    else
                    {
                        mAddresses[1] = mAddresses[0];
                        mAddresses[0] = tmp | 1;
                    }
                    if (mAddresses.Length < 3) return new ObjectAddressEnumerator(mAddresses);
                }

                // For example, take addresses A, B, A with A < B. Entries become [A, B|1] with n =
                // 2. Object 2 then finds A exactly at 0, so A is retagged as group 0 = [0, 2]. The
                // array is trimmed to 2 entries.
                for (int i = 2; i < mAddresses.Length; ++i)
                {
                    tmp = provider.GetAddressWithoutExtra(i);
                    // Stored entries may carry extra bits, so an exact hit only happens for an
                    // entry whose extra part is zero.
                    int pos = System.Array.BinarySearch(mAddresses, 0, n, tmp);
                    // When the search misses, the entry just before the insertion point is
                    // compared with its extra part stripped. If it holds the same address, pos is
                    // turned into that entry's index and handled as a hit below.
                    if (pos < -1 && Cell.RemoveExtraFromAddress(mAddresses[-pos - 2]) == tmp) pos = -pos - 2;
                    // pos < -n means the insertion point is n, past every sorted entry, so the
                    // value is appended without shifting.
                    if (pos < -n)
                        mAddresses[n++] = tmp | i;
                    else if (pos < 0)
                    {
                        // pos becomes one past the insertion point, and the entry there is
                        // compared with tmp after its extra part is stripped.
                        pos = -pos;
                        // A matching entry is assumed to already be a group, and i is appended to
                        // that group's list.
                        if (Cell.RemoveExtraFromAddress(mAddresses[pos]) == tmp)
                            multiList[Cell.GetExtraFromAddress(mAddresses[pos]) - ExportObjectsAddressEnumerator.MULTI_OBJECTS_LIMIT].Add(i);
                        else
                        {
                            // Otherwise pos steps back to the insertion point and tmp | i is
                            // inserted, shifting the n - pos sorted entries right.
                            --pos;
                            System.Array.Copy(mAddresses, pos, mAddresses, pos + 1, n - pos);
                            mAddresses[pos] = tmp | i;
                            ++n;
                        }
                    }
                    else
                    {
                        // On a hit, an extra part at or above the limit means the entry is already
                        // a group and i joins it. A smaller extra part is the single object stored
                        // there, and it becomes the first member of a new group.
                        int extra = Cell.GetExtraFromAddress(mAddresses[pos]);
                        if (extra >= ExportObjectsAddressEnumerator.MULTI_OBJECTS_LIMIT) multiList[extra - ExportObjectsAddressEnumerator.MULTI_OBJECTS_LIMIT].Add(i);
                        else
                        {
                            mAddresses[pos] = Cell.UpdateExtraForAddress(mAddresses[pos], ExportObjectsAddressEnumerator.MULTI_OBJECTS_LIMIT + mlu);
                            // The group array doubles when full, for example from 8 to 16 slots.
                            if (multiList.Length == mlu)
                            {
                                IntArrayList[] larger = new IntArrayList[mlu << 1];
                                System.Array.Copy(multiList, 0, larger, 0, mlu);
                                multiList = larger;
                            }
                            IntArrayList list = new IntArrayList(4);
                            list.Add(extra);
                            list.Add(i);
                            multiList[mlu++] = list;
                        }
                    }
                }
                // With no group every object was inserted separately, so n equals the array length
                // and no trimming is needed.
                if (mlu < 1) return new ObjectAddressEnumerator(mAddresses);

                // Slots past n were never filled with sorted entries because shared addresses were
                // folded into groups, so they are cut off.
                if (n < mAddresses.Length) System.Array.Resize(ref mAddresses, n);
                mMultiIndices = new int[mlu][];
                for (--mlu; mlu > -1; --mlu)
                    mMultiIndices[mlu] = multiList[mlu].ToArray(false);
                return this;
            }

            #region IObjectAddressEnumerator 成员
            /// <summary>
            /// Gives the single object index. For a group entry it gives -(k + 1) instead; for
            /// example, an extra part of MULTI_OBJECTS_LIMIT + 2 yields -3.
            /// </summary>
            public override int CurrentObjectIndex
            {
                get
                {
                    int extra = Cell.GetExtraFromAddress(mAddresses[mPos]);
                    return extra < ExportObjectsAddressEnumerator.MULTI_OBJECTS_LIMIT ? extra : ExportObjectsAddressEnumerator.MULTI_OBJECTS_LIMIT - extra - 1;
                }
            }
            /// <summary>
            /// Returns the whole group for a shared address and null for a single object.
            /// </summary>
            public override int[] CurrentObjectIndices
            {
                get
                {
                    int extra = Cell.GetExtraFromAddress(mAddresses[mPos]);
                    return extra >= ExportObjectsAddressEnumerator.MULTI_OBJECTS_LIMIT ? mMultiIndices[extra - ExportObjectsAddressEnumerator.MULTI_OBJECTS_LIMIT] : null;
                }
            }
            /// <summary>
            /// Returns a new list on each read, holding either the group's indices or the single
            /// index.
            /// </summary>
            public override IntArrayList CurrentMatchedList
            {
                get
                {
                    int extra = Cell.GetExtraFromAddress(mAddresses[mPos]);
                    if (extra >= ExportObjectsAddressEnumerator.MULTI_OBJECTS_LIMIT)
                    {
                        int[] indices = mMultiIndices[extra - ExportObjectsAddressEnumerator.MULTI_OBJECTS_LIMIT];
                        return new IntArrayList(indices);
                    }
                    var result = new IntArrayList(1);
                    result.Add(extra);
                    return result;
                }
            }
            #endregion
        }

        /// <summary>
        /// Parallel-index variant with grouping. A negative mIndices value -(k + 1) marks an entry
        /// shared by the objects in mMultiIndices[k].
        /// </summary>
        private class ObjectAddressLargeMultiEnumerator : ObjectAddressLargeUniqueEnumerator
        {
            private int[][] mMultiIndices;

            /// <summary>
            /// Works like the normal variant, but marks groups in mIndices rather than in the
            /// address bits, and searches the first i entries. With no groups it returns an
            /// ObjectAddressLargeUniqueEnumerator over the two arrays.
            /// </summary>
            internal override ObjectAddressEnumerator Reset(IObjectAddressProvider provider)
            {
                mPos = -1;
                mAddresses = new long[provider.Count];
                mAddresses[0] = provider.GetAddressWithoutExtra(0);
                IntArrayList[] multiList = new IntArrayList[8];
                int mlu = 0;
                long tmp = provider.GetAddressWithoutExtra(1);
                if (tmp == mAddresses[0])
                {
                    IntArrayList list = new IntArrayList(4);
                    list.Add(0);
                    list.Add(1);
                    multiList[mlu++] = list;
                }
                else
                {
                    if (tmp > mAddresses[0])
                    {
                        mAddresses[1] = tmp;
                        mIndices[1] = 1;
                    }
                    else
                    {
                        mAddresses[1] = mAddresses[0];
                        mAddresses[0] = tmp;
                        mIndices[0] = 1;
                    }
                }

                for (int i = 2; i < mAddresses.Length; ++i)
                {
                    tmp = provider.GetAddressWithoutExtra(i);
                    // A miss inserts the address and its index together at the insertion point. A
                    // hit on a negative index appends i to that group. A hit on a plain index
                    // starts a new group with the old index and i.
                    int pos = System.Array.BinarySearch(mAddresses, 0, i, tmp);
                    if (pos < 0)
                    {
                        pos = -pos - 1;
                        if (pos < i)
                        {
                            System.Array.Copy(mAddresses, pos, mAddresses, pos + 1, i - pos);
                            System.Array.Copy(mIndices, pos, mIndices, pos + 1, i - pos);
                        }
                        mAddresses[pos] = tmp;
                        mIndices[pos] = i;
                    }
                    else if (mIndices[pos] < 0) multiList[-mIndices[pos] - 1].Add(i);
                    else
                    {
                        if (multiList.Length == mlu)
                        {
                            IntArrayList[] larger = new IntArrayList[mlu << 1];
                            System.Array.Copy(multiList, 0, larger, 0, mlu);
                            multiList = larger;
                        }
                        IntArrayList list = new IntArrayList(4);
                        list.Add(mIndices[pos]);
                        list.Add(i);
                        multiList[mlu++] = list;
                        // After mlu is incremented, -mlu equals -(k + 1) for the group just stored
                        // at k, so the first group is marked -1.
                        mIndices[pos] = -mlu;
                    }
                }

                if (mlu < 1) return new ObjectAddressLargeUniqueEnumerator(mAddresses, mIndices);

                mMultiIndices = new int[mlu][];
                for (--mlu; mlu > -1; --mlu)
                    mMultiIndices[mlu] = multiList[mlu].ToArray(false);
                return this;
            }

            #region IObjectAddressEnumerator 成员
            /// <summary>
            /// Decodes a negative index back to its group array; a non-negative index means a
            /// single object and yields null.
            /// </summary>
            public override int[] CurrentObjectIndices
            {
                get
                {
                    int index = mIndices[mPos];
                    return index < 0 ? mMultiIndices[-index - 1] : null;
                }
            }
            public override IntArrayList CurrentMatchedList
            {
                get
                {
                    int index = mIndices[mPos];
                    if (index < 0)
                    {
                        int[] indices = mMultiIndices[-index - 1];
                        return new IntArrayList(indices);
                    }
                    IntArrayList result = new IntArrayList(1);
                    result.Add(index);
                    return result;
                }
            }
            #endregion
        }

        /// <summary>
        /// Visits every cell of every object's area in the order of the inherited area enumerator,
        /// and maps its CurrentPosition back to an object index through mIndices.
        /// </summary>
        private class ObjectAreaAddressEnumerator : AreasAddressEnumerator, IObjectAddressEnumerator
        {
            private readonly int[] mIndices;

            /// <summary>
            /// Takes the object[] built by BuildAreaAddressEnumeratorData. A null array, from a
            /// null or empty provider, gives the base a null collection and leaves mIndices null.
            /// </summary>
            private ObjectAreaAddressEnumerator(object[] data)
                : base(data == null ? null : (CellAreaCollection)data[1])
            {
                mIndices = data == null ? null : (int[])data[0];
            }

            internal ObjectAreaAddressEnumerator(IObjectAreaProvider provider)
                : this(BuildAreaAddressEnumeratorData(provider)) { }

            /// <summary>
            /// Indexed by the base enumerator's CurrentPosition, so it is valid only while that
            /// enumerator is positioned on an area.
            /// </summary>
            internal int CurrentObjectIndex { get { return mIndices[CurrentPosition]; } }

            public virtual IntArrayList CurrentMatchedList
            {
                get
                {
                    IntArrayList result = new IntArrayList(1);
                    result.Add(CurrentObjectIndex);
                    return result;
                }
            }
        }
        
        /// <summary>
        /// Handles kinds where each object owns several areas. It keeps one area enumerator per
        /// object and merges them the same way the outer class merges kinds, collecting every
        /// object whose areas cover the current cell.
        /// </summary>
        private class ObjectAreasAddressEnumerator : IObjectAddressEnumerator
        {
            /// <summary>
            /// Holds object indices in descending order, because CheckOrMove scans from the highest
            /// index down. The list is cleared and refilled on each move.
            /// </summary>
            private readonly IntArrayList mMatched;
            private readonly AreasAddressEnumerator[] mEns;
            private int mCol;
            private int mRow = -1;

            internal ObjectAreasAddressEnumerator(IObjectAreasProvider provider)
            {
                // mCol stays -1, making MoveNext return false at once, unless at least one object
                // has a non-empty area collection.
                mCol = -1;
                if (provider == null || provider.Count < 1)
                {
                    mMatched = null;
                    mEns = null;
                }
                else
                {
                    mEns = new AreasAddressEnumerator[provider.Count];
                    mMatched = new IntArrayList(mEns.Length);
                    // Objects with no areas leave a null slot and are skipped during merging.
                    for (int i = mEns.Length - 1; i >= 0; --i)
                    {
                        CellAreaCollection areas = provider.GetDescendingSortedAreas(i);
                        if (areas.Count > 0)
                        {
                           mEns[i] = new AreasAddressEnumerator(areas);
                            mCol = 0;
                        }
                    }
                }
            }
    
            /// <summary>
            /// Returns the live list rather than a copy, so its contents change on the next
            /// MoveNext.
            /// </summary>
            public IntArrayList CurrentMatchedList { get { return mMatched; } }

            public int CurrentRow { get { return mRow; } }
            public int CurrentColumn { get { return mCol; } }
            public bool MoveNext()
            {
                if (mCol < 0) return false;
                if (mRow < 0)
                {
                    CheckOrMove(true);
                    return mCol > -1;
                }
                // Only the objects that covered the previous cell are advanced; exhausted ones are
                // set to null.
                for (int i = mMatched.Count - 1; i >= 0; --i)
                {
                    if (!mEns[mMatched[i]].MoveNext())
                        mEns[mMatched[i]] = null;
                }
                CheckOrMove(false);
                return mCol > -1;
            }

            /// <summary>
            /// Same minimum selection as the outer CheckOrMove, but the matched set is kept as
            /// object indices in mMatched instead of boolean flags.
            /// </summary>
            private void CheckOrMove(bool move)
            {
                mCol = -1;
                for (int i = mEns.Length - 1; i >= 0; --i)
                {
                    AreasAddressEnumerator enumerator = mEns[i];
                    if (enumerator == null) continue;
                    if (move)
                    {
                        if (!enumerator.MoveNext())
                        { mEns[i] = null; continue; }
                    }
                    // A smaller row, or the first candidate found, replaces the matched set. An
                    // equal row with a smaller column also replaces it. An equal position adds
                    // this object.
                    if (mCol < 0 || enumerator.CurrentRow < mRow)
                    {
                        mMatched.Clear();
                        mMatched.Add(i);
                        mRow = enumerator.CurrentRow;
                        mCol = enumerator.CurrentColumn;
                    }
                    else if (enumerator.CurrentRow == mRow)
                    {
                        if (enumerator.CurrentColumn < mCol)
                        {
                            mMatched.Clear();
                            mMatched.Add(i);
                            mCol = enumerator.CurrentColumn;
                        }
                        else if (enumerator.CurrentColumn == mCol)
                            mMatched.Add(i);
                    }
                }
            }
        }

        /// <summary>
        /// Adapts the sheet's conditional format collection: one object per format, with its areas
        /// in descending order.
        /// </summary>
        private class ConditionalFormattingsAreasProvider : IObjectAreasProvider
        {
            [CXXRawPointerMember]
            private readonly ConditionalFormattingCollection mCF;

            internal ConditionalFormattingsAreasProvider(ConditionalFormattingCollection cfs)
            {
                mCF = cfs;
            }

            public int Count { get { return mCF.Count; } }

            /// <summary>
            /// Returns the result of ToDescending on the format's own area collection.
            /// </summary>
            public CellAreaCollection GetDescendingSortedAreas(int objIndex)
            {
                return mCF[objIndex].mAreas.ToDescending();
            }
        }

        /// <summary>
        /// Adapts the sheet's validations in the same way, one object per validation with its areas
        /// in descending order.
        /// </summary>
        private class ValidationsAreasProvider : IObjectAreasProvider
        {
            [CXXRawPointerMember]
            private readonly ValidationCollection mVldts;

            internal ValidationsAreasProvider(ValidationCollection vldts)
            {
                mVldts = vldts;
            }

            public int Count { get { return mVldts.Count; } }

            public CellAreaCollection GetDescendingSortedAreas(int objIndex)
            {
                return mVldts[objIndex].mAreas.ToDescending();
            }
        }

        /// <summary>
        /// Exposes each hyperlink's single area, for whole-range enumeration.
        /// </summary>
        private class HyperlinksAreasProvider : IObjectAreaProvider
        {
            [CXXRawPointerMember]
            private readonly HyperlinkCollection mHls;

            internal HyperlinksAreasProvider(HyperlinkCollection hls)
            {
                mHls = hls;
            }
            public int Count { get { return mHls.Count; } }

            public CellArea GetArea(int objIndex)
            {
                return mHls[objIndex].area;
            }
        }

        /// <summary>
        /// Exposes each hyperlink's top-left cell as an address whose extra part is not yet set,
        /// for top-left enumeration.
        /// </summary>
        private class HyperlinksAddressProvider : IObjectAddressProvider
        {
            [CXXRawPointerMember]
            private readonly HyperlinkCollection mHls;

            internal HyperlinksAddressProvider(HyperlinkCollection hls)
            {
                mHls = hls;
            }
            public int Count { get { return mHls.Count; } }

            public long GetAddressWithoutExtra(int objIndex)
            {
                CellArea area = mHls[objIndex].area;
                return Cell.ToAddress(area.StartRow, area.StartColumn);
            }
        }

        /// <summary>
        /// Exposes each merged area as one object's area.
        /// </summary>
        private class MergedAreasProvider : IObjectAreaProvider
        {
            [CXXRawPointerMember]
            private readonly MergedCellsCollection mMerged;

            internal MergedAreasProvider(MergedCellsCollection merged)
            {
                mMerged = merged;
            }

            public int Count { get { return mMerged.Count; } }

            #region IObjectAreaProvider 成员
            public CellArea GetArea(int objIndex)
            {
                return mMerged[objIndex];
            }
            #endregion
        }

        /// <summary>
        /// Exposes the start row and column of each merged area as its address.
        /// </summary>
        private class MergedAddressProvider : IObjectAddressProvider
        {
            [CXXRawPointerMember]
            private readonly MergedCellsCollection mMerged;

            internal MergedAddressProvider(MergedCellsCollection merged)
            {
                mMerged = merged;
            }

            public int Count { get { return mMerged.Count; } }

            public long GetAddressWithoutExtra(int objIndex)
            {
                CellArea area = mMerged[objIndex];
                return Cell.ToAddress(area.StartRow, area.StartColumn);
            }
        }

        /// <summary>
        /// Builds an area from each shape's upper-left and lower-right cells.
        /// </summary>
        private class ShapesAreasProvider : IObjectAreaProvider
        {
            [CXXRawPointerMember]
            private readonly ShapeCollection mShapes;

            internal ShapesAreasProvider(ShapeCollection shapes)
            {
                mShapes = shapes;
            }

            public int Count { get { return mShapes.Count; } }

            #region IObjectAreaProvider 成员
            public CellArea GetArea(int objIndex)
            {
                Shape shape = mShapes[objIndex];
                return CellArea.CreateCellArea(shape.UpperLeftRow, shape.UpperLeftColumn, shape.LowerRightRow, shape.LowerRightColumn);
            }
            #endregion
        }

        /// <summary>
        /// Exposes each shape's upper-left cell as its address.
        /// </summary>
        private class ShapesAddressProvider : IObjectAddressProvider
        {
            [CXXRawPointerMember]
            private readonly ShapeCollection mShapes;

            internal ShapesAddressProvider(ShapeCollection shapes)
            {
                mShapes = shapes;
            }

            public int Count { get { return mShapes.Count; } }

            #region IObjectAddressProvider 成员
            public long GetAddressWithoutExtra(int objIndex)
            {
                Shape shape = mShapes[objIndex];
                return Cell.ToAddress(shape.UpperLeftRow, shape.UpperLeftColumn);
            }
            #endregion
        }

        /// <summary>
        /// Adds the indices of the objects at the current cell to the basic row and column
        /// enumeration.
        /// </summary>
        private interface IObjectAddressEnumerator : IAddressEnumerator
        {
            IntArrayList CurrentMatchedList { get; }
        }

        /// <summary>
        /// Supplies one address per object. The enumerators write the object index or group tag
        /// into the extra part afterward.
        /// </summary>
        private interface IObjectAddressProvider
        {
            int Count { get; }
            long GetAddressWithoutExtra(int objIndex);
        }

        /// <summary>
        /// Supplies exactly one area per object; BuildAreaAddressEnumeratorData sorts these areas.
        /// </summary>
        private interface IObjectAreaProvider
        {
            int Count { get; }
            CellArea GetArea(int objIndex);
        }

        /// <summary>
        /// Supplies several areas per object, already sorted in descending order as
        /// AreasAddressEnumerator expects.
        /// </summary>
        private interface IObjectAreasProvider
        {
            int Count { get; }
            CellAreaCollection GetDescendingSortedAreas(int objIndex);
        }
        #endregion
    }
}
