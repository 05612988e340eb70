/*
 * Reads a table of integer ranges from fixed cursor offsets and enumerates every value those
 * ranges cover. A count at offset 8204 is followed by 12-byte records from offset 8208, each
 * holding a start at +0 and an inclusive end at +4. The entry count is stored separately at offset
 * 8.
 */
using System;

internal sealed class EntryTable2 : IndexedTable
{
    private int _rangeCount;

    protected EntryTable2(ElementCursor cursor, TableOptions options) : base(cursor, 8, options)
    {
        _rangeCount = Cursor.ReadInt32(8204);
    }

    /// <summary>
    /// Record i begins at 8208 + i * 12, so record 2 starts at offset 8232.
    /// </summary>
    private int GetRangeStart(int index)
    {
        return GetCursor().ReadInt32(8208 + index * 12);
    }

    private int GetRangeEnd(int index)
    {
        return GetCursor().ReadInt32(8208 + index * 12 + 4);
    }

    public override int ReadEntryRange(int value)
    {
        // Hands the search to the cursor with the start column at 8208 and the end column at 8212,
        // both stepping 12 bytes over _rangeCount records.
        return GetCursor().SearchRange(8208, 12, 8212, 12, _rangeCount, value);
    }

    public override int GetEntryCount()
    {
        return Cursor.ReadInt32(8);
    }

    public override IIterator<int> CreateIterator()
    {
        return new EntryEnumerator(this);
    }

    private sealed class EntryEnumerator : IIterator<int>
    {
        private int _rangeIndex;
        private int _rangeStart;
        private int _rangeEnd;
        private int _current;
        private bool _hasPending;
        private EntryTable2 _table;

        public EntryEnumerator(EntryTable2 table)
        {
            _rangeIndex = 0;
            // A value of -1 marks that the current record has not been read yet.
            _rangeStart = -1;
            _table = table;
        }

        /// <summary>
        /// Returns true while a value is ready for Current. A pending value is kept, so repeated
        /// calls do not advance. For a range 5..7 it yields 5, 6 and 7, then moves to the next
        /// record.
        /// </summary>
        public bool IsEmpty()
        {
            if (_hasPending)
            {
                return true;
            }

            while (_rangeIndex < _table._rangeCount)
            {
                if (_rangeStart < 0)
                {
                    _rangeStart = _table.GetRangeStart(_rangeIndex);
                    _rangeEnd = _table.GetRangeEnd(_rangeIndex);
                    _current = _rangeStart;
                    _hasPending = true;
                    return true;
                }

                if (_current < _rangeEnd)
                {
                    _current++;
                    _hasPending = true;
                    return true;
                }

                _rangeIndex++;
                _rangeStart = -1;
            }

            return false;
        }

        public int Current()
        {
            // Advances on demand and throws only when no values remain. Clearing _hasPending lets
            // the next IsEmpty call move forward.
            if (!_hasPending && !IsEmpty())
            {
                throw new InvalidOperationException(StringTable5.Lookup(-844766141));
            }

            _hasPending = false;
            return _current;
        }

        public void Reset()
        {
            throw new NotSupportedException(StringTable5.Lookup(-844766098));
        }
    }

    internal sealed class EntryTableFactory : IndexedTable.Factory
    {
        protected override ElementResult CreateInstance(ElementCursor cursor)
        {
            return new EntryTable2(cursor, GetOptions());
        }
    }
}
