/*
 * Reads integer ranges from a big-endian table. The range count sits at offset 8204, and 12-byte
 * records start at 8208, each beginning with a start value and an end value. The enumerator walks
 * the ranges in order and yields every integer from start through end, so ranges [3,5] and [9,9]
 * give 3, 4, 5, 9. GetOffsetAt binary-searches the same records, and GetCount reads a separate
 * value at offset 8.
 */
using System;

internal sealed class RecordTable6 : RangeSequence
{
    #region Fields
    private int rangeCount;
    #endregion

    #region Constructors
    protected RecordTable6(BigEndianTable table, ProtocolVersion version) : base(table, 8, version)
    {
        rangeCount = gamf.ReadInt32Checked(8204);
    }
    #endregion

    #region Methods
    private int GetRangeStart(int index)
    {
        // Record i starts at 8208 + 12*i, so for i = 2 the start is read at 8232 and the end, four
        // bytes later, at 8236.
        return gamg().ReadInt32Checked(8208 + (index * 12));
    }

    private int GetRangeEnd(int index)
    {
        return gamg().ReadInt32Checked(8208 + (index * 12) + 4);
    }
    #endregion

    #region External Methods
    public override int GetOffsetAt(int value) => gamg().BinarySearchInt32(8208, 12, 8212, 12, rangeCount, value);

    public override int GetCount() => gamf.ReadInt32Checked(8);

    public override ICursor<int> CreateEnumerator() => new RecordEnumerator(this);
    #endregion

    #region Type RecordTableFactory
    internal sealed class RecordTableFactory : RangeSequence.ProviderFactoryBase
    {
        #region Methods
        protected override CachedValue __n658b16fafea0e8158428062b(BigEndianTable table) => new RecordTable6(table, GetTargetObject());
        #endregion
    }
    #endregion

    #region Type RecordEnumerator
    private sealed class RecordEnumerator : ICursor<int>
    {
        #region Fields
        private int rangeIndex;
        private int rangeStart;
        private int rangeEnd;
        private int current;
        private bool hasCurrent;
        private RecordTable6 owner;
        #endregion

        #region Constructors
        public RecordEnumerator(RecordTable6 table)
        {
            rangeIndex = 0;
            // -1 marks that the range at rangeIndex has not been read yet.
            rangeStart = -1;
            owner = table;
        }
        #endregion

        #region External Methods
        public bool MoveNext()
        {
            // A value not yet taken by GetCurrent is kept, so repeated MoveNext calls do not skip
            // values.
            if (hasCurrent)
            {
                return true;
            }
            while (rangeIndex < owner.rangeCount)
            {
                if (rangeStart < 0)
                {
                    rangeStart = owner.GetRangeStart(rangeIndex);
                    rangeEnd = owner.GetRangeEnd(rangeIndex);
                    current = rangeStart;
                    hasCurrent = true;
                    return true;
                }
                // A range whose end is not above its start yields only its start.
                if (current < rangeEnd)
                {
                    current++;
                    hasCurrent = true;
                    return true;
                }
                rangeIndex++;
                rangeStart = -1;
            }
            return false;
        }

        public int GetCurrent()
        {
            if (!hasCurrent && !MoveNext())
            {
                throw new InvalidOperationException(StringDecoder2.GetString(1580482704));
            }
            // Clearing the flag consumes the value, so the next MoveNext advances; when nothing
            // remains, GetCurrent throws InvalidOperationException.
            hasCurrent = false;
            return current;
        }

        public void Reset() => throw new NotSupportedException(StringDecoder2.GetString(1580483407));
        #endregion
    }
    #endregion
}
