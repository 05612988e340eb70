/*
 * Merges several per-worksheet sources into one stepping cursor: conditional format ranges,
 * validation ranges, hyperlinks, shapes and a cell area collection. At each step it exposes the
 * sources whose current item has the lowest Minimum and, among those, the lowest Maximum. Load
 * picks a cursor for each slot from flag bits. Callers then step with IsValid and read IsSelected
 * and GetSelection per slot until IsValid returns false. Range sources are stepped by AreaCursor,
 * which merges one CellAreaEnumerator per list item by the same rule. Area sources can be
 * pre-sorted by SortAreas into a SortedAreaCursor. Key sources are sorted into a KeyCursor
 * subclass that gathers equal keys into groups.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using System;

internal sealed partial class RangeCursor4 : IStatusSource
{
    /// <summary>
    /// Slot numbers here match selected and the index taken by IsSelected and GetSelection. Load
    /// fills slots 0 to 4, and Advance skips any slot left null.
    /// </summary>
    private readonly ISelectionCursor[] cursors = new ISelectionCursor[5];
    /// <summary>
    /// Bit mask read only by Load. Range sources need both bits of their pair (3, 12). For shapes,
    /// cell areas and hyperlinks, one bit enables the source and the second bit of the pair (48,
    /// 192, 768) chooses sorted areas over keys.
    /// </summary>
    private readonly int flags;

    /// <summary>
    /// One flag per slot, set by Advance for every slot whose cursor ties for the lowest Minimum
    /// and Maximum at the current step.
    /// </summary>
    private readonly FlagSet2 selected = FlagSet2.Create2(5);

    /// <summary>
    /// A minimum of -1 means no first step has been taken since Load.
    /// </summary>
    private int minimum = -1;
    /// <summary>
    /// A maximum of -1 means not loaded or exhausted, so IsValid returns false if Load was never
    /// called.
    /// </summary>
    private int maximum = -1;

    internal RangeCursor4(int flags)
    {
        this.flags = flags;
    }

    /// <summary>
    /// Setting maximum to 0 and minimum to -1 routes the next IsValid into its first-step path.
    /// Slots whose flag bits are clear keep whatever cursor they already held.
    /// </summary>
    internal void Load(Worksheet worksheet)
    {
        maximum = 0;
        minimum = -1;
        selected.SetAll(false);
        // When worksheet.cjbi() is false the AreaCursor gets a null list, so it reports itself
        // exhausted and the first Advance drops it.
        if ((flags & 3) == 3)
        {
            cursors[0] = new AreaCursor(worksheet.cjbi() ? new FormatRangeList(worksheet.cizf) : null);
        }
        if ((flags & 12) == 12)
        {
            cursors[1] = (new AreaCursor(new ValidationRangeList(worksheet.ciyw)));
        }
        // Shapes go to slot 3. With bit 32 as well they are merged by their full corner area
        // through SortedAreaCursor; otherwise they are merged by a key built from the upper-left
        // cell only.
        if ((flags & 16) != 0)
        {
            if (!worksheet.cjav())
            {
                cursors[3] = null;
            }
            else if ((flags & 48) == 48)
            {
                cursors[3] = new SortedAreaCursor(new ShapeAreaList(worksheet.ciys));
            }
            else
            {
                cursors[3] = CreateKeyCursor(new ShapeKeyList(worksheet.ciys));
            }
        }
        if ((flags & 64) != 0)
        {
            if ((worksheet.Cells.cbmu.Count < 1))
            {
                cursors[4] = null;
            }
            else if ((flags & 192) == 192)
            {
                cursors[4] = new SortedAreaCursor(new AreaList(worksheet.Cells.cbmu));
            }
            else
            {
                cursors[4] = CreateKeyCursor(new AreaKeyList(worksheet.Cells.cbmu));
            }
        }
        // Hyperlinks go to slot 2, so slot numbers do not follow the order of the flag bits. Each
        // return ends Load because this is its last step.
        if ((flags & 256) != 0)
        {
            if (worksheet.ciyd.Count < 1)
            {
                cursors[2] = null;
                return;
            }
            if ((flags & 768) == 768)
            {
                cursors[2] = new SortedAreaCursor(new LinkAreaList(worksheet.ciyd));
                return;
            }
            else
            {
                cursors[2] = CreateKeyCursor(new LinkKeyList(worksheet.ciyd));
                return;
            }
        }
    }

    /// <summary>
    /// GroupingKeyCursor stores group numbers in a key's row field as 67108863 plus the group
    /// number, so list indexes must stay below 67108863 to be told apart from group markers. Larger
    /// lists use MultiGroupCursor, which keeps indexes in a separate array. Build may return a
    /// plain KeyCursor or IndexedKeyCursor instead when no equal keys occur.
    /// </summary>
    private ISelectionCursor CreateKeyCursor(IKeyList keyList)
    {
        if (keyList == null)
        {
            return null;
        }
        KeyCursor cursor;
        if (keyList.Count() < 67108863)
        {
            cursor = new GroupingKeyCursor();
        }
        else
        {
            cursor = new MultiGroupCursor();
        }

        return cursor.Build(keyList);
    }

    public int Minimum()
    {
        return minimum;
    }

    public int Maximum()
    {
        return maximum;
    }

    /// <summary>
    /// On the first call after Load, this moves every cursor onto its first item. Afterwards it
    /// steps only the cursors selected last time, because the others have not been reported yet,
    /// drops any that run out, and selects again. Returns false once every slot is null or
    /// exhausted.
    /// </summary>
    public bool IsValid()
    {
        if (maximum < 0)
        {
            return false;
        }
        if (minimum < 0)
        {
            Advance(true);
            return maximum > -1;
        }
        // A cursor whose IsValid returns false is past its end and must not be asked for Minimum
        // again, so its slot is cleared.
        for (int i = 4; i > -1; i--)
        {
            if (selected[i] && !(cursors[i]).IsValid())
            {
                cursors[i] = null;
            }
        }
        Advance(false);
        return maximum > -1;
    }

    public bool IsSelected(int index)
    {
        return selected[index];
    }

    /// <summary>
    /// Returns null for slots not selected at the current step; otherwise returns the list indexes
    /// that the slot's cursor reports for its current item.
    /// </summary>
    public IndexList GetSelection(int index)
    {
        if (!selected[index])
        {
            return null;
        }
        return (cursors[index]).Selection();
    }

    /// <summary>
    /// Selects every slot whose current item has the smallest Minimum and, among those, the
    /// smallest Maximum. Example: slot 4 at (2,3), slot 3 at (2,3) and slot 1 at (2,5) leave slots
    /// 3 and 4 selected, with minimum 2 and maximum 3. With first set, each cursor is first stepped
    /// onto its first item.
    /// </summary>
    private void Advance(bool first)
    {
        selected.SetAll(false);
        // minimum is not reset here. A maximum below zero marks that no slot has been taken in
        // this pass, so the first live cursor always wins; if none is live, maximum stays -1.
        maximum = -1;
        for (int i = 4; i > -1; i--)
        {
            IStatusSource cursor = cursors[i];
            if (cursor != null)
            {
                if (first && !cursor.IsValid())
                {
                    cursors[i] = null;
                }
                else if (maximum < 0 || cursor.Minimum() < minimum)
                {
                    selected.SetAll(false);

                    selected[i] = true;
                    minimum = cursor.Minimum();
                    maximum = cursor.Maximum();
                }
                else if (cursor.Minimum() == minimum)
                {
                    if (cursor.Maximum() < maximum)
                    {
                        selected.SetAll(false);

                        selected[i] = true;
                        maximum = cursor.Maximum();
                    }
                    else if (cursor.Maximum() == maximum)
                    {
                        selected[i] = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns null for a null or empty list. Otherwise returns an array holding the rank table and
    /// a clone of the sorted collection, the form that the private SortedAreaCursor constructor
    /// unpacks.
    /// </summary>
    private static Object[] SortAreas(IAreaList areaList)
    {
        if (areaList == null || areaList.Count() < 1)
        {
            return null;
        }
        int[] ranks = new int[areaList.Count()];
        CellAreaCollection2 sortedAreas = new CellAreaCollection2(ranks.Length);
        for (int i = ranks.Length - 1; i > -1; i--)
        {
            // Areas are added from last to first, and the slot written is counted back from the
            // end of ranks using AddArea's return value. CurrentRank later reads ranks at the
            // enumerator's current index to get back the original list index i.
            ranks[ranks.Length - sortedAreas.AddArea(areaList.GetArea(i)) - 1] = i;
        }
        return (new Object[] {
    ranks,
    sortedAreas.Clone()
});
    }

    private interface IRangeList
    {
        int Count();
        CellAreaList GetRange(int i);
    }

    private interface IKeyList
    {
        int Count();
        long GetKey(int i);
    }

    /// <summary>
    /// Adds to IStatusSource the list indexes of the current step; RangeCursor4.GetSelection passes
    /// them through.
    /// </summary>
    private interface ISelectionCursor : IStatusSource
    {
        IndexList Selection();
    }

    private interface IAreaList
    {
        int Count();
        CellArea GetArea(int i);
    }

    private sealed partial class FormatRangeList : IRangeList
    {
        [FieldFlag]
        private readonly ConditionalFormattingCollection conditionalFormattings;

        internal FormatRangeList(ConditionalFormattingCollection conditionalFormattings)
        {
            this.conditionalFormattings = conditionalFormattings;
        }
    }

    private sealed class ValidationRangeList : IRangeList
    {
        [FieldFlag]
        private readonly ValidationCollection validations;

        internal ValidationRangeList(ValidationCollection validations)
        {
            this.validations = validations;
        }

        public int Count()
        {
            return validations.Count;
        }

        public CellAreaList GetRange(int i)
        {
            return validations[i].cils.Clone();
        }
    }

    private sealed partial class LinkKeyList : IKeyList
    {
        [FieldFlag]
        private readonly HyperlinkCollection hyperlinks;

        internal LinkKeyList(HyperlinkCollection hyperlinks)
        {
            this.hyperlinks = hyperlinks;
        }
    }

    private sealed class AreaKeyList : IKeyList
    {
        [FieldFlag]
        private readonly CellAreaCollection areas;

        internal AreaKeyList(CellAreaCollection areas)
        {
            this.areas = areas;
        }

        public int Count()
        {
            return areas.Count;
        }

        /// <summary>
        /// The key uses only the start row and column, so areas sharing a top-left cell get equal
        /// keys and can be grouped.
        /// </summary>
        public long GetKey(int i)
        {
            CellArea area = areas[i];
            return Cell.cbka(area.StartRow, area.StartColumn);
        }
    }

    /// <summary>
    /// index starts at -1 so the first IsValid lands on entry 0. Minimum, Maximum and CurrentRow
    /// decode the current key through Cell helpers and are only meaningful after IsValid has
    /// returned true.
    /// </summary>
    private class KeyCursor : ISelectionCursor, IStatusSource
    {
        protected internal long[] keys;

        protected internal int index = -1;

        internal KeyCursor()
        {
        }

        internal KeyCursor(long[] keys) : this()
        {
            this.keys = keys;
        }

        /// <summary>
        /// Fills keys by insertion sort. Each new key goes to the insertion point that a binary
        /// search over the entries already placed reports, and later entries shift right by one.
        /// The list index is ORed into the stored key so CurrentRow can read it back.
        /// </summary>
        internal virtual KeyCursor Build(IKeyList keyList)
        {
            index = -1;
            keys = new long[keyList.Count()];
            if (keys.Length < 1)
            {
                return this;
            }
            keys[0] = keyList.GetKey(0);
            if (keys.Length < 2)
            {
                return this;
            }
            long key = keyList.GetKey(1);
            if (key < keys[0])
            {
                keys[1] = keys[0];
                keys[0] = key;
            }
            else
            {
                keys[1] = key;
            }
            for (int i = 2; i < keys.Length; i++)
            {
                key = keyList.GetKey(i);
                // BinarySearch returns the bitwise complement of the insertion point when the key
                // is absent, so negating and subtracting one gives that point; for example -3
                // becomes 2.
                int position = -(System.Array.BinarySearch<long>(keys, 0, i, key)) - 1;
                if (position < i)
                {
                    System.Array.Copy(keys, position, keys, position + 1, i - position);
                }
                keys[position] = key | (long)i;
            }

            return this;
        }

        public int Minimum()
        {
            return Cell.cbla(keys[index]);
        }

        public int Maximum()
        {
            return Cell.cblb(keys[index]);
        }

        public virtual int CurrentRow()
        {
            return Cell.cbkr(keys[index]);
        }

        /// <summary>
        /// Plain keys never form groups; GroupingKeyCursor and MultiGroupCursor override this.
        /// </summary>
        public virtual int[] GetGroup()
        {
            return null;
        }

        public virtual IndexList Selection()
        {
            IndexList selection = new IndexList(1);
            selection.Add(CurrentRow());
            return selection;
        }

        /// <summary>
        /// Each call moves forward one entry and returns false once index passes the last key.
        /// </summary>
        public bool IsValid()
        {
            index++;
            return index < keys.Length;
        }
    }

    /// <summary>
    /// Keeps keys raw and holds each entry's list index in the parallel indexes array, so no index
    /// has to fit inside the key.
    /// </summary>
    private class IndexedKeyCursor : KeyCursor
    {
        protected internal int[] indexes;

        internal IndexedKeyCursor()
        {
        }

        internal IndexedKeyCursor(long[] keys, int[] indexes) : base(keys)
        {
            this.indexes = indexes;
        }

        /// <summary>
        /// Reads keys[0] and the second key unconditionally, so it expects at least two entries.
        /// Every shift of keys is mirrored on indexes to keep the two arrays aligned.
        /// </summary>
        internal override KeyCursor Build(IKeyList keyList)
        {
            index = -1;
            keys = new long[keyList.Count()];
            indexes = new int[keys.Length];
            keys[0] = keyList.GetKey(0);
            long key = keyList.GetKey(1);
            if (key < keys[0])
            {
                keys[1] = keys[0];
                keys[0] = key;
            }
            else
            {
                keys[1] = key;
            }
            for (int i = 2; i < keys.Length; i++)
            {
                key = keyList.GetKey(i);
                int position = -(System.Array.BinarySearch<long>(keys, 0, i, key)) - 1;
                if (position < i)
                {
                    System.Array.Copy(keys, position, keys, position + 1, i - position);
                    System.Array.Copy(indexes, position, indexes, position + 1, i - position);
                }
                keys[position] = key;
                indexes[position] = i;
            }

            return this;
        }

        public override int CurrentRow()
        {
            return indexes[index];
        }
    }

    private sealed class AreaList : IAreaList
    {
        [FieldFlag]
        private readonly CellAreaCollection areas;

        internal AreaList(CellAreaCollection areas)
        {
            this.areas = areas;
        }

        public int Count()
        {
            return areas.Count;
        }

        public CellArea GetArea(int i)
        {
            return areas[i];
        }
    }

    private sealed class ShapeKeyList : IKeyList
    {
        [FieldFlag]
        private readonly ShapeCollection shapes;

        internal ShapeKeyList(ShapeCollection shapes)
        {
            this.shapes = shapes;
        }

        public int Count()
        {
            return shapes.Count;
        }

        public long GetKey(int i)
        {
            Shape shape = shapes[i];
            return Cell.cbka(shape.UpperLeftRow, shape.UpperLeftColumn);
        }
    }

    private sealed class ShapeAreaList : IAreaList
    {
        [FieldFlag]
        private readonly ShapeCollection shapes;

        internal ShapeAreaList(ShapeCollection shapes)
        {
            this.shapes = shapes;
        }

        public int Count()
        {
            return shapes.Count;
        }

        public CellArea GetArea(int i)
        {
            Shape shape = shapes[i];
            return CellArea.CreateCellArea(shape.UpperLeftRow, shape.UpperLeftColumn, shape.LowerRightRow, shape.LowerRightColumn);
        }
    }

    private sealed partial class LinkAreaList : IAreaList
    {
        [FieldFlag]
        private readonly HyperlinkCollection hyperlinks;

        internal LinkAreaList(HyperlinkCollection hyperlinks)
        {
            this.hyperlinks = hyperlinks;
        }
    }

    /// <summary>
    /// Merges one CellAreaEnumerator per range-list item by the same lowest-Minimum, lowest-Maximum
    /// rule as RangeCursor4.Advance. selection holds the list indexes of every item tied at the
    /// current step.
    /// </summary>
    private sealed class AreaCursor : ISelectionCursor, IStatusSource
    {
        private readonly IndexList selection;
        private readonly CellAreaEnumerator[] enumerators;
        private int minimum = -1;
        private int maximum;

        internal AreaCursor(IRangeList rangeList)
        {
            // maximum rises to 0 only if at least one item has areas, which routes the first
            // IsValid into Advance(true); otherwise IsValid keeps returning false. Items without
            // areas keep a null enumerator and are skipped.
            maximum = -1;
            if (rangeList == null || rangeList.Count() < 1)
            {
                selection = null;
                enumerators = null;
                return;
            }
            enumerators = new CellAreaEnumerator[rangeList.Count()];
            selection = new IndexList(enumerators.Length);
            for (int i = enumerators.Length - 1; i > -1; i--)
            {
                CellAreaList areas = rangeList.GetRange(i);
                if (areas.GetCount() > 0)
                {
                    enumerators[i] = new CellAreaEnumerator(areas);
                    maximum = 0;
                }
            }
        }

        public IndexList Selection()
        {
            return selection;
        }

        public int Minimum()
        {
            return minimum;
        }

        public int Maximum()
        {
            return maximum;
        }

        public bool IsValid()
        {
            if (maximum < 0)
            {
                return false;
            }
            if (minimum < 0)
            {
                Advance(true);
                return maximum > -1;
            }
            // Steps only the enumerators reported last time, found through the list indexes kept
            // in selection.
            for (int i = selection.Length() - 1; i > -1; i--)
            {
                if (!enumerators[selection[i]].IsValid())
                {
                    enumerators[selection[i]] = null;
                }
            }
            Advance(false);
            return maximum > -1;
        }

        /// <summary>
        /// Uses the same rule as the outer Advance but collects tied list indexes in selection
        /// instead of setting flags.
        /// </summary>
        private void Advance(bool first)
        {
            maximum = -1;
            for (int i = enumerators.Length - 1; i > -1; i--)
            {
                CellAreaEnumerator enumerator = enumerators[i];
                if (enumerator != null)
                {
                    if (first && !enumerator.IsValid())
                    {
                        enumerators[i] = null;
                    }
                    else if (maximum < 0 || enumerator.Minimum() < minimum)
                    {
                        selection.Clear();

                        selection.Add(i);
                        minimum = enumerator.Minimum();
                        maximum = enumerator.Maximum();
                    }
                    else if (enumerator.Minimum() == minimum)
                    {
                        if (enumerator.Maximum() < maximum)
                        {
                            selection.Clear();

                            selection.Add(i);
                            maximum = enumerator.Maximum();
                        }
                        else if (enumerator.Maximum() == maximum)
                        {
                            selection.Add(i);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks a pre-sorted area collection through its CellAreaEnumerator base and reports, for the
    /// current area, the index that area had in the unsorted list.
    /// </summary>
    private sealed class SortedAreaCursor : CellAreaEnumerator, ISelectionCursor, IStatusSource
    {
        private readonly int[] ranks;

        /// <summary>
        /// SortAreas returns null for a null or empty list, so both the base list and ranks become
        /// null.
        /// </summary>
        private SortedAreaCursor(Object[] sorted) : base(sorted == null ? null : (CellAreaList)sorted[1])
        {
            ranks = (sorted == null ? null : (int[])sorted[0]);
        }

        internal SortedAreaCursor(IAreaList areaList) : this(SortAreas(areaList))
        {
        }

        internal int CurrentRank()
        {
            return ranks[GetCurrentIndex()];
        }

        public IndexList Selection()
        {
            IndexList selection = new IndexList(1);
            selection.Add(CurrentRank());
            return selection;
        }
    }

    /// <summary>
    /// Sorts keys with the list index ORed in and collapses entries with equal keys into one group
    /// entry. That entry's row field holds 67108863 plus the group number, and groups keeps the
    /// member list indexes of each group.
    /// </summary>
    private sealed class GroupingKeyCursor : KeyCursor
    {
        private int[][] groups;

        public GroupingKeyCursor()
        {
        }

        internal override KeyCursor Build(IKeyList keyList)
        {
            index = -1;
            keys = new long[keyList.Count()];
            if (keys.Length < 1)
            {
                return new KeyCursor(keys);
            }
            keys[0] = keyList.GetKey(0);
            if (keys.Length < 2)
            {
                return new KeyCursor(keys);
            }
            int position;
            int groupCount;
            int i;
            long key;
            // Group member lists, doubled in size when full; each group's number is its entry's
            // offset from 67108863.
            IndexList[] groupLists = new IndexList[8];
            groupCount = 0;
            key = keyList.GetKey(1);
            if (key == keys[0])
            {
                IndexList firstGroup = new IndexList(4);
                firstGroup.Add(0);
                firstGroup.Add(1);
                groupLists[groupCount++] = firstGroup;
            }
            else
            {
                if (key > keys[0])
                {
                    keys[1] = key | 1L;
                }
                else
                {
                    keys[1] = keys[0];
                    keys[0] = key | 1L;
                }
                if (keys.Length < 3)
                {
                    return new KeyCursor(keys);
                }
            }
            for (i = 2; i < keys.Length; i++)
            {
                key = keyList.GetKey(i);
                position = System.Array.BinarySearch<long>(keys, 0, i, key);
                // When the key is absent and the entry just below the insertion point has the same
                // base key under Cell.cbky, that entry is treated as a match.
                if (position < -1 && Cell.cbky(keys[-position - 2]) == key)
                {
                    position = -position - 2;
                }
                // An insertion point equal to i means the key sorts after every placed entry, so
                // it is appended without shifting.
                if (position < -i)
                {
                    keys[i] = key | (long)i;
                    continue;
                }
                // position becomes the insertion point plus one. If that entry shares the base
                // key, i joins its group; otherwise position steps back to the insertion point and
                // the key is inserted there with a shift.
                if (position < 0)
                {
                    position = -position;

                    if (Cell.cbky(keys[position]) == key)
                    {
                        groupLists[Cell.cbkr(keys[position]) - 67108863].Add(i);
                    }
                    else
                    {
                        position--;

                        System.Array.Copy(keys, position, keys, position + 1, i - position);
                        keys[position] = key | (long)i;
                    }
                    continue;
                }
                int row;

                // An exact match that already carries a group number only gets i added to that
                // group.
                if ((row = Cell.cbkr(keys[position])) >= 67108863)
                {
                    groupLists[row - 67108863].Add(i);
                    continue;
                }
                // On the first duplicate of an entry, Cell.cbjy writes 67108863 plus the new group
                // number into it, and the group starts with the entry's own list index and i.
                // Example: with two groups already, the entry gets 67108865 and groupLists[2]
                // holds row and i.
                keys[position] = Cell.cbjy(keys[position], 67108863 + groupCount);
                if (groupLists.Length == groupCount)
                {
                    IndexList[] grown = new IndexList[groupCount << 1];

                    System.Array.Copy(groupLists, 0, grown, 0, groupCount);
                    groupLists = grown;
                }
                IndexList group = new IndexList(4);
                group.Add(row);
                group.Add(i);
                groupLists[groupCount++] = group;
            }
            // Without duplicates a plain KeyCursor over the sorted keys is enough, so groups is
            // never built.
            if (groupCount < 1)
            {
                return new KeyCursor(keys);
            }
            groups = new int[groupCount][];
            groupCount--;
            while (groupCount > -1)
            {
                groups[groupCount] = groupLists[groupCount].ToArray(false);
                groupCount--;
            }
            return this;
        }

        /// <summary>
        /// For a group entry this returns a negative value, minus the group number minus one; row
        /// 67108865 (group 2) gives -3. Callers that need the members use GetGroup or Selection.
        /// </summary>
        public override int CurrentRow()
        {
            int row = Cell.cbkr(keys[index]);
            if (row >= 67108863)
            {
                return 67108863 - row - 1;
            }
            return row;
        }

        public override int[] GetGroup()
        {
            int row = Cell.cbkr(keys[index]);
            if (row >= 67108863)
            {
                return groups[row - 67108863];
            }
            return null;
        }

        /// <summary>
        /// A group entry selects all its members; any other entry selects its single list index.
        /// </summary>
        public override IndexList Selection()
        {
            int row = Cell.cbkr(keys[index]);
            if (row >= 67108863)
            {
                return new IndexList(groups[row - 67108863]);
            }
            IndexList selection = new IndexList(1);
            selection.Add(row);
            return selection;
        }
    }

    /// <summary>
    /// Groups equal raw keys, but marks a group by storing minus the group number minus one in
    /// indexes, so list indexes of any size stay intact. CurrentRow is inherited and returns that
    /// negative value for group entries.
    /// </summary>
    private sealed class MultiGroupCursor : IndexedKeyCursor
    {
        private int[][] groups;

        public MultiGroupCursor()
        {
        }

        internal override KeyCursor Build(IKeyList keyList)
        {
            index = -1;
            keys = new long[keyList.Count()];
            indexes = new int[keys.Length];
            keys[0] = keyList.GetKey(0);
            int groupCount;
            int position;
            int i;
            IndexList[] groupLists = new IndexList[8];
            groupCount = 0;
            long key = keyList.GetKey(1);
            if (key == keys[0])
            {
                IndexList firstGroup = new IndexList(4);
                firstGroup.Add(0);
                firstGroup.Add(1);
                groupLists[groupCount++] = firstGroup;
            }
            else if (key > keys[0])
            {
                keys[1] = key;
                indexes[1] = 1;
            }
            else
            {
                keys[1] = keys[0];
                keys[0] = key;
                indexes[0] = 1;
            }
            for (i = 2; i < keys.Length; i++)
            {
                key = keyList.GetKey(i);
                // Keys are stored raw here, so an exact BinarySearch hit means a duplicate key.
                position = System.Array.BinarySearch<long>(keys, 0, i, key);
                if (position < 0)
                {
                    position = -position - 1;

                    if (position < i)
                    {
                        System.Array.Copy(keys, position, keys, position + 1, i - position);
                        System.Array.Copy(indexes, position, indexes, position + 1, i - position);
                    }
                    keys[position] = key;
                    indexes[position] = i;
                    continue;
                }
                // A negative index already names a group: -1 is group 0, -2 is group 1, and so on.
                if (indexes[position] < 0)
                {
                    groupLists[-indexes[position] - 1].Add(i);
                    continue;
                }
                if (groupLists.Length == groupCount)
                {
                    IndexList[] grown = new IndexList[groupCount << 1];

                    System.Array.Copy(groupLists, 0, grown, 0, groupCount);
                    groupLists = grown;
                }
                IndexList group = new IndexList(4);
                group.Add(indexes[position]);
                group.Add(i);
                groupLists[groupCount++] = group;
                // groupCount has already been incremented, so the group just stored at groupCount
                // - 1 is marked as -groupCount; for example, group 1 becomes -2.
                indexes[position] = -groupCount;
            }
            // With no duplicates, an IndexedKeyCursor over the same two arrays is returned
            // instead.
            if (groupCount < 1)
            {
                return new IndexedKeyCursor(keys, indexes);
            }
            groups = new int[groupCount][];
            groupCount--;
            while (groupCount > -1)
            {
                groups[groupCount] = groupLists[groupCount].ToArray(false);
                groupCount--;
            }
            return this;
        }

        public override int[] GetGroup()
        {
            int row = indexes[index];
            if (row < 0)
            {
                return groups[-row - 1];
            }
            return null;
        }

        public override IndexList Selection()
        {
            int row = indexes[index];
            if (row < 0)
            {
                return new IndexList(groups[-row - 1]);
            }
            IndexList selection = new IndexList(1);
            selection.Add(row);
            return selection;
        }
    }
}
