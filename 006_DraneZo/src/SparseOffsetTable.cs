/// <summary>
/// Reads and builds a big-endian table of offsets where entries i and i + 1 bound item i, so an
/// item's size is their difference. In Short format each entry is a 16-bit value holding half the
/// offset, and in Long format it is a 32-bit value. The outer class reads straight from the backing
/// table. OffsetTableBuilder loads the entries lazily into a list for editing, reports their byte
/// length and writes them back, and its lastIndex, updated by writing, sizes the reader it later
/// creates.
/// </summary>
internal sealed class SparseOffsetTable : TypedElement {
    private SectionHeader.CodecKind format;
    /// <summary>
    /// Highest index ComputeOffset accepts; the table holds maxIndex + 1 entries, so with maxIndex
    /// 3 there are four offsets and sizes for items 0 to 2.
    /// </summary>
    private int maxIndex;
    private SparseOffsetTable(SortableKey key, BigEndianTable table, SectionHeader.CodecKind format, int maxIndex) : base(key, table) {
        this.format = format;
        this.maxIndex = maxIndex;
    }
    public SectionHeader.CodecKind GetFormat() => format;
    public int GetMaxIndex() => maxIndex;
    public int GetOffset(int index) {
        if (index < 0) {
            throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580486216));
        }
        if (index >= maxIndex) {
            throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580486216));
        }
        return ComputeOffset(index);
    }
    public int GetSize(int index) {
        if (index < 0) {
            throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580486216));
        }
        if (index >= maxIndex) {
            throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580486216));
        }
        // The upper bound check keeps index + 1 within maxIndex; offsets 8 and 20 give a size of
        // 12.
        return ComputeOffset(index + 1) - ComputeOffset(index);
    }
    public int GetCount() => maxIndex + 1;
    public int ComputeOffset(int index) {
        if (index > maxIndex) {
            throw new System.IndexOutOfRangeException();
        }
        // Short entries sit at index * 2 and hold half the offset, so a stored 16 reads as 32;
        // Long entries are 4-byte ints at index * 4.
        if (format == SectionHeader.CodecKind.Short) {
            return 2 * Data.ReadUInt16(index * 2);
        }
        return Data.ReadInt32Checked(index * 4);
    }
    public ICursor<int> CreateEnumerator() => new OffsetEnumerator(this);
    /// <summary>
    /// Editable form of the table: offsets stays null until first loaded, and lastIndex must be set
    /// to the source table's highest index before a load.
    /// </summary>
    internal sealed class OffsetTableBuilder : TypedElement.TypedElementBase {
        private System.Collections.Generic.List<int> offsets;
        private SectionHeader.CodecKind format = SectionHeader.CodecKind.Long;
        private int lastIndex = -1;
        private OffsetTableBuilder(SortableKey key, ByteStreamWriter2 writer) : base(key, writer) {
        }
        private OffsetTableBuilder(SortableKey key, BigEndianTable table) : base(key, table) {
        }
        public static SparseOffsetTable.OffsetTableBuilder Create16(SortableKey key, ByteStreamWriter2 writer) => new SparseOffsetTable.OffsetTableBuilder(key, writer);
        /// <summary>
        /// Clears any cached list, then copies lastIndex + 1 offsets out of the backing table
        /// through a temporary reader; with no table the list stays empty, and a table with
        /// lastIndex still -1 throws.
        /// </summary>
        private void LoadOffsets(BigEndianTable table) {
            ResetOffsets(false);
            if (offsets == null) {
                offsets = new System.Collections.Generic.List<int>();
            }
            if (table != null) {
                if (lastIndex < 0) {
                    throw new System.InvalidOperationException(StringDecoder2.GetString(1580486634));
                }
                SparseOffsetTable source = new SparseOffsetTable(GetSource(), table, format, lastIndex);
                ICursor<int> cursor = source.CreateEnumerator();
                while (cursor.MoveNext()) {
                    offsets.Add(cursor.GetCurrent());
                }
            }
        }
        private int CheckIndex(int index) {
            if (index < 0) {
                throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580486552));
            }
            if (index > GetLastIndex()) {
                throw new System.IndexOutOfRangeException(StringDecoder2.GetString(1580486552));
            }
            return index;
        }
        /// <summary>
        /// Last index that has a size: lastIndex - 1 before loading, Count - 2 afterwards, because
        /// the final offset only closes the item before it; five offsets give 3.
        /// </summary>
        private int GetLastIndex() {
            if (offsets == null) {
                return lastIndex - 1;
            }
            return offsets.Count - 2;
        }
        /// <summary>
        /// Any accessor that goes through here can trigger the first load, which also marks the
        /// builder dirty.
        /// </summary>
        private System.Collections.Generic.List<int> EnsureOffsets() {
            if (offsets == null) {
                LoadOffsets(GetTable());
                SetDirty();
            }
            return offsets;
        }
        private void ResetOffsets(bool discard) {
            if (offsets != null) {
                offsets.Clear();
            }
            if (discard) {
                offsets = null;
            }
            SetDirty(false);
        }
        public SectionHeader.CodecKind GetFormat() => format;
        public void SetFormat(SectionHeader.CodecKind format) {
            this.format = format;
        }
        public System.Collections.Generic.List<int> GetOffsets() => EnsureOffsets();
        /// <summary>
        /// Adopts the caller's list itself, so later edits to that list change what gets written.
        /// </summary>
        public void SetOffsets(System.Collections.Generic.List<int> offsets) {
            this.offsets = offsets;
            SetDirty();
        }
        public int GetOffset(int index) {
            _ = CheckIndex(index);
            return EnsureOffsets()[index];
        }
        public int GetSize(int index) {
            _ = CheckIndex(index);
            return EnsureOffsets()[index + 1] - EnsureOffsets()[index];
        }
        public void SetLastIndex(int index) {
            lastIndex = index;
        }
        public int GetCount() => GetLastIndex() + 1;
        /// <summary>
        /// Drops the list without marking dirty, so the next access reloads from the table and
        /// edits are lost.
        /// </summary>
        public void Clear() {
            offsets = null;
            SetDirty(false);
        }
        public int GetOffsetCount() => EnsureOffsets().Count;
        public int GetRawOffset(int index) => EnsureOffsets()[index];
        protected override CachedValue CreateElement(BigEndianTable table) => new SparseOffsetTable(GetSource(), table, format, lastIndex);
        protected override void Rebuild() {
            LoadOffsets(GetTable());
        }
        /// <summary>
        /// Four bytes per entry in Long format and two in Short, so five entries take 20 or 10
        /// bytes; an unloaded list counts as 0.
        /// </summary>
        internal override int GetDataLength() {
            if (offsets == null) {
                return 0;
            }
            if (format == SectionHeader.CodecKind.Long) {
                int count = offsets.Count;
                return count * 4;
            }
            return offsets.Count * 2;
        }
        internal override bool HasOffsets() => offsets != null;
        /// <summary>
        /// Each value is written at the running byte count, and the writer's return value advances
        /// it. Short entries are halved with integer division to match the doubling on read, so an
        /// odd offset such as 33 reads back as 32.
        /// </summary>
        internal override int WriteOffsets(ByteStreamWriter2 writer) {
            int written = 0;
            foreach (int offset in offsets) {
                if (format == SectionHeader.CodecKind.Long) {
                    written += writer.WriteUInt32BigEndian(written, offset);
                    continue;
                }
                written += writer.WriteUInt16BigEndian(written, offset / 2);
            }
            // Records the written count so that CreateElement builds a reader whose maxIndex
            // covers exactly these entries.
            lastIndex = offsets.Count - 1;
            return written;
        }
    }
    /// <summary>
    /// Yields offsets 0 through maxIndex in order and cannot be reset.
    /// </summary>
    private sealed class OffsetEnumerator : ICursor<int> {
        private int position;
        private SparseOffsetTable table;
        public OffsetEnumerator(SparseOffsetTable table) {
            this.table = table;
        }
        /// <summary>
        /// MoveNext only tests the position and GetCurrent advances it, so each loop pass must call
        /// GetCurrent once or the loop never ends.
        /// </summary>
        public bool MoveNext() {
            if (position <= table.maxIndex) {
                return true;
            }
            return false;
        }
        public int GetCurrent() {
            return table.ComputeOffset(position++);
        }
        public void Reset() {
            throw new System.NotSupportedException();
        }
    }
}
