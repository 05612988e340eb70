/*
 * Stores a sequence of items in a CellItemList, each item pairing a BorderStyles object with an
 * array of CellRecord4 values. The list's Size counts the used slots of its Items array. Lookup,
 * counting, truncation and removal are passed to the list or to BinarySearchHelper, while the
 * getters and setters reach into the style of the item at an index. New items come from copied
 * styles or through CreateItem, and in modes 2 and 4 items from a RowBuffer source are inserted as
 * the same objects. CloneFor deep-copies every item and rebinds its shared references to the
 * target cells.
 */
using System.Diagnostics;

internal sealed class RowBuffer : CellCollection
{
    /// <summary>
    /// Item storage, where Size is the count in use and Items.Length is the allocated capacity that
    /// Capacity reports.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly RowBuffer.CellItemList items;

    [FieldFlag]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly BlockRange ranges;

    [FieldFlag]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private IItemCollection context;

    /// <summary>
    /// Used as the segment array length whenever an insert passes a negative capacity.
    /// DefaultStyleIndex reads and writes this same field, so setting that property changes it too.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int defaultCapacity;

    internal RowBuffer(int initialSize, int capacity, IItemCollection itemContext, BlockRange blockRanges)
    {
        context = itemContext;
        ranges = blockRanges;
        items = new RowBuffer.CellItemList(initialSize);
        defaultCapacity = capacity;
    }

    /// <summary>
    /// The copy used by CloneFor: items are deep-copied, and the shared items and ranges come from
    /// the target cells, not from the source.
    /// </summary>
    private RowBuffer(RowBuffer source, Aspose.Cells.Cells cells)
    {
        context = cells.GetSheetContext().SharedItems;
        ranges = cells.Ranges;
        items = new RowBuffer.CellItemList(source.items, context, ranges);
        defaultCapacity = source.defaultCapacity;
    }

    public override CellStore CloneFor(Aspose.Cells.Cells cells)
    {
        return new RowBuffer(this, cells);
    }

    public override void SetContext(IItemCollection itemContext)
    {
        context = itemContext;
    }

    public override int FindForward(int key)
    {
        return BinarySearchHelper.Search((ISheetIndex)items, key, -1);
    }

    /// <summary>
    /// FindRange and FindInRange both make this same call with a start given by the caller.
    /// </summary>
    public override int FindRange(int key, int start)
    {
        return BinarySearchHelper.Search((ISheetIndex)items, key, start);
    }

    public override int FindRangeBy(int key, int start, int end)
    {
        return items.FindIndex(key, start, end);
    }

    /// <summary>
    /// Valid indexes run from 0 to Size - 1, so an empty list has none.
    /// </summary>
    public override bool IsValidIndex(int index)
    {
        return index > -1 && index < items.Size;
    }

    public override int FindInRange(int key, int start)
    {
        return BinarySearchHelper.Search((ISheetIndex)items, key, start);
    }

    public override int NormalizeRow(int row)
    {
        return row;
    }

    public override int NormalizeColumn(int column)
    {
        return column;
    }

    public override int ResolveIndex(int index, bool forward)
    {
        return items.GetAdjacentIndex(index, forward);
    }

    public override IPositionCursor GetRangeView()
    {
        return items.CreateIterator((CellStore)this);
    }

    public override IPositionCursor GetRangeView(int start, int end, bool reverse)
    {
        return items.CreateRange((CellStore)this, start, end, reverse);
    }

    public override int Capacity
    {
        get
        {
            return items.Items.Length;
        }
    }

    public override void Truncate(int size)
    {
        items.Truncate(size);
    }

    public override void SetLength(int start, int length)
    {
        items.SetLength(start, length);
    }

    public override int CountItems(int start, int end)
    {
        return items.CountItems(start, end);
    }

    public override int CountMatches(int start, int end)
    {
        return items.CountMatches(start, end);
    }

    public override void Shrink(int size)
    {
        items.Shrink(size);
    }

    public override bool TryRemove(int start, int count)
    {
        return items.TryRemove(start, count);
    }

    public override int TotalCount
    {
        get
        {
            return items.Count();
        }
    }

    public override int GetValueAt(int index)
    {
        return items.Items[index].Style.Index;
    }

    /// <summary>
    /// Shifts the Index of every item from start to the end of the list by delta. For example,
    /// start 2, delta 3 and Size 5 raise items 2, 3 and 4 by 3. The parameter itself serves as the
    /// loop counter.
    /// </summary>
    public override void AddToValues(int start, int delta)
    {
        for (; start < items.Size; start++)
        {
            items.Items[start].Style.Index += delta;
        }
    }

    public override int DefaultStyleIndex
    {
        get
        {
            return defaultCapacity;
        }
        set
        {
            defaultCapacity = value;
        }
    }

    public override int LastIndex
    {
        get
        {
            return items.GetLast();
        }
        set
        {
            items.SetLast(value);
        }
    }

    public override int InsertValue(int index, BorderStyles style, int capacity)
    {
        // The style is copied, so later changes to the caller's object do not reach the stored
        // item.
        return items.InsertItem(index, new RowBuffer.CellItem(new BorderStyles(style), (capacity < 0) ? defaultCapacity : capacity));
    }

    public override int InsertValues(int index, BorderStyles[] styles, int capacity)
    {
        if (capacity < 0)
        {
            capacity = defaultCapacity;
        }
        // A single style goes through InsertValue; otherwise each style is copied into its own
        // item.
        if (styles.Length == 1)
        {
            return InsertValue(index, styles[0], capacity);
        }
        RowBuffer.CellItem[] created = new RowBuffer.CellItem[styles.Length];
        int k;
        for (k = 0; k < created.Length; k++)
        {
            created[k] = new RowBuffer.CellItem(new BorderStyles(styles[k]), capacity);
        }
        RowBuffer.CellItemList list = items;
        int position = index;
        object[] values = created;
        return list.InsertItems(position, values, 0, created.Length);
    }

    public override int InsertRepeated(int index, BorderStyles style, int count, int capacity)
    {
        if (capacity < 0)
        {
            capacity = defaultCapacity;
        }
        if (count == 1)
        {
            return InsertValue(index, style, capacity);
        }
        // Each copy gets an Index one higher than the one before: a style Index of 10 and a count
        // of 3 give 10, 11 and 12. A count of 0 inserts an empty array.
        RowBuffer.CellItem[] created = new RowBuffer.CellItem[count];
        int firstValue = style.Index;
        int k;
        BorderStyles copy;
        for (k = 0; k < created.Length; k++)
        {
            copy = new BorderStyles(style);
            copy.Index = firstValue + k;
            created[k] = new RowBuffer.CellItem(copy, capacity);
        }
        RowBuffer.CellItemList list = items;
        int position = index;
        object[] values = created;
        return list.InsertItems(position, values, 0, created.Length);
    }

    public override int InsertCursor(int index, TreeNode node, int mode)
    {
        // In modes 2 and 4, a CellCursor's item is inserted as the same object, so the cursor and
        // this buffer share it. Other nodes and modes build a new item.
        if (mode == 2 || mode == 4)
        {
            if (node is RowBuffer.CellCursor)
            {
                return items.InsertItem(index, ((RowBuffer.CellCursor)node).Item);
            }
        }
        return items.InsertItem(index, CreateItem(node, mode));
    }

    private RowBuffer.CellItem CreateItem(TreeNode node, int mode)
    {
        CellRecord4 spare;
        int k;
        RowBuffer.CellItem item;
        BorderStyles style = new BorderStyles();
        // In modes 2 and 4, the style returned by ResolveKey is kept as it is, even when it
        // belongs to the node. In other modes, a different returned object is copied into the
        // fresh style so that the item owns it.
        BorderStyles resolved = node.ResolveKey(style, 31);
        switch (mode)
        {
            case 2:
            case 4:
                break;
            default:
                if (resolved != style)
                {
                    style.CopyFrom(resolved);
                    resolved = style;
                }
                break;
        }
        int count = node.ValueCount();
        item = new RowBuffer.CellItem(resolved, count);
        if (count > 0)
        {
            CellRecord4 record;
            IPositionCursor cursor = node.GetRange(-1, -1, false);
            spare = new CellRecord4();
            for (k = 0; k < count; k++)
            {
                // A record that comes back as the spare is kept, and a new spare is allocated.
                // Mode 0 copies any other record into the spare, while other modes store the
                // node's own record object.
                record = node.ReadValueAt(cursor.Position(), spare, 7);
                if (record == spare)
                {
                    item.Segments[k] = record;
                    spare = new CellRecord4();
                }
                else if (mode == 0)
                {
                    spare.CopyFrom(record);
                    item.Segments[k] = spare;
                    spare = new CellRecord4();
                }
                else
                {
                    item.Segments[k] = record;
                }
            }
            // Size marks all count segments as filled.
            item.Size = count;
        }
        return item;
    }

    public override int InsertFrom(int index, CellCollection source, int start, int count, int mode)
    {
        // A count below 1 inserts nothing and returns index unchanged.
        if (count < 1)
        {
            return index;
        }
        object[] values;
        if (mode == 2 || mode == 4)
        {
            if (source is RowBuffer)
            {
                RowBuffer.CellItemList list = items;
                int position = index;
                values = ((RowBuffer)source).items.Items;
                // Shares the source's item objects rather than copying them; a negative start is
                // read as 0.
                return list.InsertItems(position, values, (start < 0) ? 0 : start, count);
            }
        }
        RowBuffer.CellItem[] created = new RowBuffer.CellItem[count];
        IPositionCursor cursor = source.GetRangeView(start, -1, false);
        for (int k = 0; k < count; k++)
        {
            created[k] = CreateItem(source.CursorAt(cursor.Position(), true), mode);
        }
        RowBuffer.CellItemList target = items;
        int insertAt = index;
        values = created;
        return target.InsertItems(insertAt, values, 0, created.Length);
    }

    public override TreeNode CursorAt(int index, bool create)
    {
        // The create flag is ignored; every call wraps the existing item in a new cursor.
        return new RowBuffer.CellCursor(this, index, items.Items[index]);
    }

    public override TreeNode CursorFor(object item)
    {
        // Wraps the given item with index -1; anything other than a CellItem makes the cast throw.
        return new RowBuffer.CellCursor(this, -1, (RowBuffer.CellItem)item);
    }

    public override int ThrowNotSupported(object item)
    {
        throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.InvalidData, StringTable.GetString(-301394911));
    }

    public override int GetValueOf(object item)
    {
        return ((RowBuffer.CellItem)item).Style.Index;
    }

    public override int GetCountOf(object item)
    {
        return ((RowBuffer.CellItem)item).Size;
    }

    public override void ShiftRange(int start, int count, int innerStart, int innerCount)
    {
        // Removes count items at start, then removes innerCount segments at innerStart from every
        // item that remains.
        items.TryRemove(start, count);
        for (int k = 0; k < items.Size; k++)
        {
            items.Items[k].TryRemove(innerStart, innerCount);
        }
    }

    public override BorderStyles GetStyleAt(int index, BorderStyles style, int mode)
    {
        // Returns the stored style object itself and ignores the style and mode arguments, so
        // changes made by the caller alter the item.
        return items.Items[index].Style;
    }

    public override void SetStyleAt(int index, BorderStyles style, int mode)
    {
        BorderStyles current = items.Items[index].Style;
        // Copying a style onto itself is skipped when the caller passes back the object it got
        // from GetStyleAt.
        if (current != style)
        {
            current.CopyFrom(style, mode);
        }
    }

    public override int GetIndexAt(int index)
    {
        return items.Items[index].Style.LinkIndex;
    }

    public override void SetIndexAt(int index, int value)
    {
        items.Items[index].Style.LinkIndex = value;
    }

    public override byte GetFlagsAt(int index)
    {
        return items.Items[index].Style.Flags;
    }

    public override void SetFlagsAt(int index, byte value)
    {
        items.Items[index].Style.Flags = value;
    }

    public override byte GetFlags2At(int index)
    {
        return items.Items[index].Style.Flags2;
    }

    public override void SetFlags2At(int index, byte value)
    {
        items.Items[index].Style.Flags2 = value;
    }

    public override int GetShortAt(int index)
    {
        return items.Items[index].Style.ShortValue;
    }

    public override void SetShortAt(int index, int value)
    {
        // The cast keeps the low 16 bits, so 70000 is stored as 4464.
        items.Items[index].Style.ShortValue = (short)value;
    }

    public override bool IsReadOnly
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// One stored entry: a style plus its segment records, with Size from the base class counting
    /// the filled segments.
    /// </summary>
    private sealed class CellItem : CircularCursorBase
    {
        internal BorderStyles Style;

        internal CellRecord4[] Segments;

        internal CellItem(BorderStyles style, int capacity)
        {
            Style = style;
            Segments = new CellRecord4[capacity];
        }

        /// <summary>
        /// Deep copy: the style and each filled record are copied, the array keeps the source's
        /// length, and the slots past Size stay null.
        /// </summary>
        internal CellItem(RowBuffer.CellItem source, IItemCollection context, BlockRange ranges)
        {
            Style = new BorderStyles(source.Style);
            Segments = new CellRecord4[source.Segments.Length];
            Size = source.Size;
            if (Size > 0)
            {
                for (int k = Size - 1; k > -1; k--)
                {
                    CellRecord4 record = new CellRecord4(source.Segments[k]);
                    Segments[k] = record;
                    // Shared range records are rebound to the range at the same index in the
                    // target ranges. Shared text records are rebound to the entry that the target
                    // context finds by the Extra name.
                    if (record.Kind == ValueKind5.SharedRange)
                    {
                        record.Value = ranges[((FormulaCell)record.Value).Index];
                    }
                    else if (record.Kind == ValueKind5.SharedText)
                    {
                        record.Value = context.FindByName(((CellText)record.Value).Extra);
                    }
                }
            }
        }
    }

    private sealed class CellItemList : CircularCursorBase
    {
        internal RowBuffer.CellItem[] Items;

        internal CellItemList(int initialSize)
        {
            Items = new RowBuffer.CellItem[initialSize];
        }

        /// <summary>
        /// Copies only the first Size items, each one deeply, into an array of the source's length.
        /// </summary>
        internal CellItemList(RowBuffer.CellItemList source, IItemCollection context, BlockRange ranges)
        {
            Size = source.Size;
            Items = new RowBuffer.CellItem[source.Items.Length];
            if (Size > 0)
            {
                for (int k = Size - 1; k > -1; k--)
                {
                    Items[k] = new RowBuffer.CellItem(source.Items[k], context, ranges);
                }
            }
        }
    }

    /// <summary>
    /// Pairs an item with its owning buffer and position; the four-argument constructor builds a
    /// new item from a style and a capacity.
    /// </summary>
    private sealed class CellCursor : TreeNode
    {
        [FieldFlag]
        private RowBuffer owner;

        internal RowBuffer.CellItem Item;

        private int index;

        internal CellCursor(RowBuffer parent, int position, BorderStyles style, int capacity)
        {
            owner = parent;
            index = position;
            Item = new RowBuffer.CellItem(style, capacity);
        }

        internal CellCursor(RowBuffer parent, int position, RowBuffer.CellItem item)
        {
            owner = parent;
            index = position;
            Item = item;
        }
    }
}
