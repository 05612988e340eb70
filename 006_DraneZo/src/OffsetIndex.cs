/*
 * Reads a table of count four-byte entries followed by two-byte slots. Entry i holds an offset
 * word at byte i * 4 and a length at i * 4 + 2, and slot j sits at count * 4 + j * 2. Reads go
 * through OffsetReader at those positions. The nested Builder writes count and capacity to both
 * itself and its target, and passes its own values to the OffsetIndex it builds.
 */
using System;

internal sealed class OffsetIndex : ElementBase6
{
    private int count;
    private int capacity;

    private OffsetIndex(Device2 device, ElementCursor cursor, int count, int capacity)
        : base(device, cursor)
    {
        this.count = count;
        this.capacity = capacity;
    }

    public int GetCount()
    {
        return count;
    }

    /// <summary>
    /// Capacity minus count, which is the number of two-byte slots after the entries.
    /// </summary>
    public int GetFreeSlots()
    {
        return capacity - count;
    }

    public int ReadEntryOffset(int index)
    {
        if (index > count)
        {
            throw new IndexOutOfRangeException();
        }

        int position = index * 4;
        return OffsetReader.ReadWord(position);
    }

    public int ReadEntryLength(int index)
    {
        if (index > count)
        {
            throw new IndexOutOfRangeException();
        }

        int position = index * 4 + 2;
        return OffsetReader.ReadShort(position);
    }

    public int ReadSlotValue(int index)
    {
        if (index > GetFreeSlots())
        {
            throw new IndexOutOfRangeException();
        }

        int position = count * 4 + index * 2;
        return OffsetReader.ReadShort(position);
    }

    /// <summary>
    /// Indices at or past count fall back to the last entry's offset.
    /// </summary>
    public int GetEntryOrLast(int index)
    {
        if (index >= count)
        {
            return ReadEntryOffset(count - 1);
        }

        return ReadEntryOffset(index);
    }

    /// <summary>
    /// Past count, the index continues into the slot area. With count 3, index 5 reads slot 2 at
    /// byte 3 * 4 + 2 * 2 = 16.
    /// </summary>
    public int GetSlotOrOverflow(int index)
    {
        if (index >= count)
        {
            return ReadSlotValue(index - count);
        }

        return ReadEntryLength(index);
    }

    internal sealed class Builder : AccessorBase
    {
        /// <summary>
        /// -1 means not yet set. SetCount and SetCapacity accept only zero or more.
        /// </summary>
        private int count = -1;
        private int capacity = -1;

        protected Builder(Device2 device, ByteBuffer buffer)
            : base(device, buffer)
        {
        }

        protected Builder(Device2 device, ElementCursor cursor)
            : base(device, cursor)
        {
        }

        public static OffsetIndex.Builder Create(Device2 device, ByteBuffer buffer)
        {
            return new OffsetIndex.Builder(device, buffer);
        }

        protected override ElementResult BuildResult(ElementCursor cursor)
        {
            return new OffsetIndex(GetDevice(), cursor, count, capacity);
        }

        public void SetCount(int value)
        {
            if (value < 0)
            {
                throw new InvalidOperationException(StringTable5.Lookup(-844765793));
            }

            count = value;
            ((OffsetIndex)GetTarget()).count = value;
        }

        public void SetCapacity(int value)
        {
            if (value < 0)
            {
                throw new InvalidOperationException(StringTable5.Lookup(-844765719));
            }

            capacity = value;
            ((OffsetIndex)GetTarget()).capacity = value;
        }
    }
}
