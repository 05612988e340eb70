/*
 * Wraps a record keyed by a table tag. A TypedElement pairs a SortableKey with the data held by
 * its CachedValue base and exposes the key's id, rank, level and timestamp as kind, flags, index
 * and offset. TypedElementBase is the nested counterpart, built on a ByteStreamWriter2 or a
 * BigEndianTable. Its static Create picks a concrete factory by the key's tag id, and Refresh
 * rewrites an element's key when gamx() or gamw() reports true.
 */
using System.IO;
using System.Text;

internal class TypedElement : CachedValue
{
    protected SortableKey record;
    internal TypedElement(SortableKey source, BigEndianTable stream)
        : base(stream)
    {
        this.record = source;
    }

    /// <summary>
    /// Returns gamf.GetChecksum(), not any field of the record.
    /// </summary>
    public long GetLongValue()
    {
        return this.gamf.GetChecksum();
    }

    public SortableKey GetRecord()
    {
        return record;
    }

    public int GetKind()
    {
        return GetRecord().GetId();
    }

    public int GetFlags()
    {
        return GetRecord().GetRank();
    }

    public int GetIndex()
    {
        return GetRecord().GetLevel();
    }

    public long GetOffset()
    {
        return GetRecord().GetTimestamp();
    }

    /// <summary>
    /// Builds bracketed text: the tag name from FontTableTags.TagToString, then the timestamp, rank
    /// and level. Each of the three is formatted with the same decoded format string and preceded
    /// by its own decoded separator.
    /// </summary>
    public string Describe()
    {
        StringBuilder b = new();
        b.Append('[');
        b.Append(FontTableTags.TagToString(record.GetId()));
        b.Append(StringDecoder2.GetString(1580482776));
        b.Append(string.Format(StringDecoder2.GetString(1580473118), record.GetTimestamp()));
        b.Append(StringDecoder2.GetString(1580482798));
        b.Append(string.Format(StringDecoder2.GetString(1580473118), record.GetRank()));
        b.Append(StringDecoder2.GetString(1580482808));
        b.Append(string.Format(StringDecoder2.GetString(1580473118), record.GetLevel()));
        b.Append(']');
        return b.ToString();
    }

    internal abstract class TypedElementBase : CachedValue.wtb
    {
        private SortableKey key;

        protected TypedElementBase(SortableKey a, ByteStreamWriter2 b)
            : base(b)
        {
            this.key = a;
        }

        protected TypedElementBase(SortableKey a, BigEndianTable b)
            : base(b)
        {
            this.key = a;
        }

        public string GetLabel()
        {
            return StringDecoder2.GetString(1580482615) + key.DescribeKey();
        }

        public SortableKey GetSource()
        {
            return key;
        }

        /// <summary>
        /// When gamx() or gamw() is true, replaces the element's record with a new key that keeps
        /// this builder's tag id and takes a.gami() as its second value. The cast requires a to be
        /// a TypedElement; any other CachedValue throws InvalidCastException.
        /// </summary>
        protected override void Refresh(CachedValue a)
        {
            if (gamx() || gamw())
            {
                SortableKey aa = new(GetSource().GetId(), a.gami());
                ((TypedElement)a).record = aa;
            }
        }

        /// <summary>
        /// Checks the tag id in a fixed order, and the first match wins. HeadTag and estd share one
        /// factory. essa, essb, essc and any unlisted tag all go to PageRenderer14.Create15.
        /// </summary>
        public static TypedElementBase Create(SortableKey a, ByteStreamWriter2 b)
        {
            int c = a.GetId();
            if (c == FontTableTags.CmapTag)
                return RecordTable7.RecordIndex.Create(a, b);
            if (c == FontTableTags.HeadTag)
                return SectionHeader.SectionHeaderAccessor.Create4(a, b);
            if (c == FontTableTags.HheaTag)
                return OffsetTable.OffsetTableEntry.Create7(a, b);
            if (c == FontTableTags.esro)
                return TableReader2.Builder2.Create12(a, b);
            if (c == FontTableTags.MaxpTag)
                return SlotReader.SlotAccessor.Create8(a, b);
            if (c == FontTableTags.NameTag)
                return NameTable2.RecordCache.Create(a, b);
            if (c == FontTableTags.esrr)
                return RecordView.RecordAccessor.Create6(a, b);
            if (c == FontTableTags.esrs)
                return StringTableReader.StringTableFactory.Create2(a, b);
            if (c == FontTableTags.esrt)
                return IndexMapper.WrapperFactory.Create14(a, b);
            if (c == FontTableTags.GlyfTag)
                return BlockSource.LayoutContext.Create(a, b);
            if (c == FontTableTags.LocaTag)
                return SparseOffsetTable.OffsetTableBuilder.Create16(a, b);
            if (c == FontTableTags.PrepTag)
                return ScopedNode2.ScopedNodeFactory.Create9(a, b);
            if (c == FontTableTags.essa || c == FontTableTags.essb || c == FontTableTags.essc)
                return PageRenderer14.Create15(a, b);
            if (c == FontTableTags.essk)
                return EntryTable10.Builder2.Create10(a, b);
            if (c == FontTableTags.estd)
                return SectionHeader.SectionHeaderAccessor.Create4(a, b);
            return PageRenderer14.Create15(a, b);
        }
    }
}
