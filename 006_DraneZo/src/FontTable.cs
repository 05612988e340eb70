/*
 * Holds a font as a table directory plus a map of built tables keyed by integer tag, and writes it
 * back as a 12-byte header, 16-byte records and table bodies aligned to four bytes. The nested
 * FontTableReader fills a map of builders in one of three ways: by parsing a directory from a
 * stream, by parsing one from a byte buffer at an offset, or through tags added one at a time. Its
 * Build method links related builders, builds each table and hands the resulting map to a new
 * FontTable. Save orders the tags and gives each table an offset in that order. It then writes the
 * directory sorted by tag and the bodies in layout order, so the offsets written agree with where
 * the bodies land.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;


internal sealed class FontTable
{
    /// <summary>
    /// Layout order that GetDefaultOrder returns when the font contains the esry tag; only the
    /// static constructor fills it.
    /// </summary>
    private static List<int> reducedTableOrder;
    /// <summary>
    /// Layout order that GetDefaultOrder returns when esry is absent; tags listed here but missing
    /// from a font are skipped by OrderTags.
    /// </summary>
    private static List<int> fullTableOrder;
    /// <summary>
    /// Format value a FontTableReader starts with; ReadDirectory replaces it with the value read
    /// from the font.
    /// </summary>
    public static int DefaultFormat;
    /// <summary>
    /// Written first in the directory header by WriteDirectory and shown by Describe through
    /// PackedIdCodec.FormatPair.
    /// </summary>
    private int formatId;
    /// <summary>
    /// Optional bytes set through FontTableReader.SetRawData; may be null.
    /// </summary>
    private byte[] rawData;
    /// <summary>
    /// Set by FontTableReader.BuildTables to the sum of the built tables' GetLongValue results,
    /// kept to the low 32 bits.
    /// </summary>
    private long dataLength;
    /// <summary>
    /// Built tables keyed by tag; stays null when the reader had no builders at Build time.
    /// </summary>
    private Dictionary<int, TypedElement> entries;
    static FontTable()
    {
        reducedTableOrder = new List<int>();
        fullTableOrder = new List<int>();
        DefaultFormat = PackedIdCodec.CombineWords(1, 0);
        // The two lists differ in length and content; the reduced one serves fonts carrying the
        // esry tag, as chosen in GetDefaultOrder.
        foreach (int num in new int[] {
            FontTableTags.HeadTag,
            FontTableTags.HheaTag,
            FontTableTags.MaxpTag,
            FontTableTags.esrr,
            FontTableTags.NameTag,
            FontTableTags.CmapTag,
            FontTableTags.esrs,
            FontTableTags.esry
        })
        {
            FontTable.reducedTableOrder.Add(num);
        }
        foreach (int num in new int[] {
            FontTableTags.HeadTag,
            FontTableTags.HheaTag,
            FontTableTags.MaxpTag,
            FontTableTags.esrr,
            FontTableTags.esro,
            FontTableTags.essm,
            FontTableTags.esso,
            FontTableTags.essk,
            FontTableTags.CmapTag,
            FontTableTags.FpgmTag,
            FontTableTags.PrepTag,
            FontTableTags.esrt,
            FontTableTags.LocaTag,
            FontTableTags.GlyfTag,
            FontTableTags.essl,
            FontTableTags.NameTag,
            FontTableTags.esrs,
            FontTableTags.GaspTag,
            FontTableTags.essn,
            FontTableTags.essi
        })
        {
            FontTable.fullTableOrder.Add(num);
        }
    }

    /// <summary>
    /// Only FontTableReader.Build creates instances, and it assigns entries afterwards.
    /// </summary>
    private FontTable(int a, byte[] b)
    {
        this.formatId = a;
        this.rawData = b;
    }

    public int GetFormatId()
    {
        return this.formatId;
    }

    /// <summary>
    /// Returns a copy, so callers cannot change the stored bytes; null when no raw data was set.
    /// </summary>
    public byte[] GetRawData()
    {
        if (this.rawData == null)
        {
            return null;
        }
        byte[] array = new byte[this.rawData.Length];
        global::System.Array.Copy(this.rawData, array, this.rawData.Length);
        return array;
    }

    public long GetDataLength()
    {
        return this.dataLength;
    }

    public int GetEntryCount()
    {
        return this.entries.Count;
    }

    public ICursor<TypedElement> GetValues()
    {
        return new CollectionEnumerator<TypedElement>(this.entries.Values);
    }

    public bool ContainsTag(int a)
    {
        return this.entries.ContainsKey(a);
    }

    /// <summary>
    /// Returns null for a tag that is not present, instead of throwing.
    /// </summary>
    public TypedElement FindEntry(int a)
    {
        TypedElement result = null;
        this.entries.TryGetValue(a, out result);
        return result;
    }

    /// <summary>
    /// Returns the live map, so changes made through it alter what Save writes.
    /// </summary>
    public Dictionary<int, TypedElement> GetEntryMap()
    {
        return this.entries;
    }

    /// <summary>
    /// Debug text: the raw data in hex, then the format, the table count and one tab-indented line
    /// per table.
    /// </summary>
    public string Describe()
    {
        StringBuilder stringBuilder = new StringBuilder("");
        byte[] array = this.GetRawData();
        if (array != null)
        {
            for (int i = 0; i < array.Length; i++)
            {
                // Two hex digits per byte: values below 16 get a leading zero, so 0x0A prints as
                // 0A rather than A.
                int num = (int)array[i] & 255;
                if (num < 16)
                {
                    stringBuilder.Append('0');
                }
                stringBuilder.Append(string.Format("{0,1:X1}", num));
            }
        }
        stringBuilder.Append("\ntype = ");
        stringBuilder.Append(PackedIdCodec.FormatPair(this.formatId));
        stringBuilder.Append(", number of tables: ");
        stringBuilder.Append(this.GetEntryCount());
        stringBuilder.Append("\n");
        ICursor<TypedElement> cursor = this.GetValues();
        while (cursor.MoveNext())
        {
            CachedValue value = cursor.GetCurrent();
            stringBuilder.Append('\t');
            stringBuilder.Append(value);
            stringBuilder.Append('\n');
        }
        return stringBuilder.ToString();
    }

    /// <summary>
    /// b is an optional tag order; null uses GetDefaultOrder. The directory and the bodies are
    /// written from the same key list, so the offsets placed in the directory agree with where
    /// WriteTables puts each body.
    /// </summary>
    internal void Save(StreamWriter a, List<int> b)
    {
        List<int> list = this.OrderTags(b);
        List<SortableKey> list2 = this.BuildDirectory(list);
        BigEndianWriter2 writer = new BigEndianWriter2(a);
        this.WriteDirectory(writer, list2);
        this.WriteTables(writer, list2);
    }

    /// <summary>
    /// Gives each table an offset in layout order. Bodies start right after the 12-byte header and
    /// 16 bytes per table. Each key records the tag, the element's GetLongValue, this offset and
    /// the record's GetLevel.
    /// </summary>
    private List<SortableKey> BuildDirectory(List<int> a)
    {
        // Ordering a list that OrderTags already produced returns the same sequence, so ordering
        // it again here changes nothing.
        List<int> list = this.OrderTags(a);
        List<SortableKey> list2 = new List<SortableKey>(this.GetEntryCount());
        // Example: with 5 tables the first body begins at 12 + 5 * 16 = 92.
        int num = 12 + this.GetEntryCount() * 16;
        foreach (int num2 in list)
        {
            TypedElement element = this.entries[num2];
            // A tag mapped to null gets no directory record.
            if (element != null)
            {
                list2.Add(new SortableKey(num2, element.GetLongValue(), num, element.GetRecord().GetLevel()));
                // + binds tighter than &, so this is (gami() + 3) & -4, which rounds up to a
                // multiple of four: 13 becomes 16 and 16 stays 16.
                num += element.gami() + 3 & -4;
            }
        }
        return list2;
    }

    /// <summary>
    /// Writes the header (format, table count, then three ushort fields) followed by one 16-byte
    /// record per key. The records are sorted by tag on a copy, which leaves b in layout order for
    /// WriteTables.
    /// </summary>
    private void WriteDirectory(BigEndianWriter2 a, List<SortableKey> b)
    {
        a.WriteInt32Value(this.formatId);
        a.WriteUInt16(b.Count);
        int num = hxg.cotb(b.Count);
        // Shift binds looser than + and -, so this is 2 << (num + 3), that is 16 * 2^num. For
        // example, num = 3 gives 128, and with 10 tables the rangeShift written below is 160 - 128
        // = 32.
        int item = 2 << num - 1 + 4;
        a.WriteUInt16(item);
        a.WriteUInt16(num);
        a.WriteUInt16(b.Count * 16 - item);
        List<SortableKey> list = new List<SortableKey>(b);
        list.Sort(SortableKey.ById);
        foreach (SortableKey key in list)
        {
            // Record layout is tag, the element's GetLongValue, offset (rank) and length (level);
            // the reader's ReadDirectory reads back the same four fields in this order.
            a.WriteUInt32(key.GetId());
            a.WriteUInt32(key.GetTimestamp());
            a.WriteUInt32(key.GetRank());
            a.WriteUInt32(key.GetLevel());
        }
    }

    /// <summary>
    /// Writes the bodies in layout order, padding each with zero bytes to a four-byte boundary so
    /// they match the offsets BuildDirectory assumed.
    /// </summary>
    private void WriteTables(BigEndianWriter2 a, List<SortableKey> b)
    {
        using (List<SortableKey>.Enumerator enumerator = b.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                SortableKey key = enumerator.Current;
                TypedElement element = this.FindEntry(key.GetId());
                if (element == null)
                {
                    throw new IOException("Could not find the font table.");
                }
                // The value gamj returns for the base writer is taken as the number of body bytes,
                // from which the padding is worked out.
                int num2 = element.gamj(a.GetBaseWriter());
                // Padding needed to reach a multiple of four: 13 bytes gives 3, 16 gives 0.
                int num3 = (num2 + 3 & -4) - num2;
                for (int i = 0; i < num3; i++)
                {
                    a.WriteByte(0);
                }
            }
        }
    }

    /// <summary>
    /// Tags from a that the font contains come first, in a's order, followed by every remaining tag
    /// in the map's enumeration order. Tags in a that the font lacks are ignored, and no tag of the
    /// map is left out.
    /// </summary>
    private List<int> OrderTags(List<int> a)
    {
        List<int> list = new List<int>(this.entries.Count);
        if (a == null)
        {
            // The shared static list is only read here, never modified.
            a = this.GetDefaultOrder();
        }
        // Starts as every tag; each tag placed from a is removed, leaving the ones a did not
        // mention.
        List<int> list2 = new List<int>();
        foreach (int item in this.entries.Keys)
        {
            list2.Add(item);
        }
        foreach (int num in a)
        {
            if (this.ContainsTag(num))
            {
                list.Add(num);
                list2.Remove(num);
            }
        }
        foreach (int item2 in list2)
        {
            list.Add(item2);
        }
        return list;
    }

    /// <summary>
    /// Picks the reduced order when the font contains the esry tag, otherwise the full order.
    /// </summary>
    private List<int> GetDefaultOrder()
    {
        if (this.ContainsTag(FontTableTags.esry))
        {
            return FontTable.reducedTableOrder;
        }
        return FontTable.fullTableOrder;
    }

    /// <summary>
    /// Collects per-tag builders, either parsed from a font or added by hand, and turns them into a
    /// FontTable with Build. After Build the builder map is null, so the methods that use it fail
    /// on that reader.
    /// </summary>
    internal sealed class FontTableReader
    {
        /// <summary>
        /// Builders keyed by tag; replaced by CreateBuilders on load and set to null by Build.
        /// </summary>
        private Dictionary<int, TypedElement.TypedElementBase> builders;
        private ResourceSerializer source;
        /// <summary>
        /// Starts at DefaultFormat, so a reader made with Create(a) and filled through AddEntry
        /// still has a format.
        /// </summary>
        private int version = FontTable.DefaultFormat;
        /// <summary>
        /// Directory header fields as read; of these, only numTables drives parsing.
        /// </summary>
        private int numTables;
        private int searchRange;
        private int entrySelector;
        private int rangeShift;
        /// <summary>
        /// Raw bytes per directory record; null after Build.
        /// </summary>
        private Dictionary<SortableKey, ByteStreamWriter2> tableData;
        private byte[] rawData;

        private FontTableReader(ResourceSerializer a)
        {
            this.source = a;
            this.builders = new Dictionary<int, TypedElement.TypedElementBase>();
        }

        /// <summary>
        /// Parses the directory and every table body from a stream, then makes the builders. The
        /// finally block closes the underlying reader whether parsing succeeds or throws.
        /// </summary>
        private void Load(StreamReader a)
        {
            if (a == null)
            {
                throw new IOException("The font is empty.");
            }
            BoundedStreamReader input = null;
            try
            {
                input = new BoundedStreamReader(a);
                // Order matters: the directory supplies offsets and lengths, the table data is
                // read by them, and the builders are made from that data.
                List<SortableKey> keys = this.ReadDirectory(input);
                this.tableData = ReadTableData(keys, input);
                this.builders = CreateBuilders(this.tableData);
            }
            finally
            {
                input.GetBaseReader().Close();
            }
        }

        /// <summary>
        /// Works like the stream load, but parses a byte buffer whose directory starts at offset b;
        /// nothing is closed here.
        /// </summary>
        private void Load(ByteStreamWriter2 a, int b)
        {
            if (a == null)
            {
                throw new IOException("The font is empty.");
            }
            List<SortableKey> keys = this.ReadDirectory(a, b);
            this.tableData = ReadTableData(keys, a);
            this.builders = CreateBuilders(this.tableData);
        }

        internal static FontTable.FontTableReader Create(ResourceSerializer a, StreamReader b)
        {
            FontTable.FontTableReader reader = new FontTable.FontTableReader(a);
            reader.Load(b);
            return reader;
        }

        internal static FontTable.FontTableReader Create(ResourceSerializer a, ByteStreamWriter2 b, int c)
        {
            FontTable.FontTableReader reader = new FontTable.FontTableReader(a);
            reader.Load(b, c);
            return reader;
        }

        /// <summary>
        /// Creates an empty reader for building a font through AddEntry calls.
        /// </summary>
        internal static FontTable.FontTableReader Create(ResourceSerializer a)
        {
            return new FontTable.FontTableReader(a);
        }

        public ResourceSerializer GetSource()
        {
            return this.source;
        }

        /// <summary>
        /// True only when every builder's gams() is true; an empty builder map counts as complete.
        /// The first check returns true when builders is null but table data exists.
        /// </summary>
        public bool IsComplete()
        {
            if (this.builders == null && this.tableData != null && this.tableData.Count > 0)
            {
                return true;
            }
            foreach (TypedElement.TypedElementBase builder in this.builders.Values)
            {
                if (!builder.gams())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Makes a FontTable with the current format and raw data, builds the tables when any
        /// builder exists, then drops builders and tableData. With no builders the table's entries
        /// map stays null.
        /// </summary>
        public FontTable Build()
        {
            Dictionary<int, TypedElement> dictionary = null;
            FontTable table = new FontTable(this.version, this.rawData);
            if (this.builders.Count > 0)
            {
                dictionary = FontTableReader.BuildTables(table, this.builders);
            }
            table.entries = dictionary;
            this.builders = null;
            this.tableData = null;
            return table;
        }

        public void SetRawData(byte[] a)
        {
            this.rawData = a;
        }

        public void ClearEntries()
        {
            this.builders.Clear();
        }

        public bool ContainsEntry(int a)
        {
            return this.builders.ContainsKey(a);
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for an absent tag; ContainsEntry can be checked
        /// first.
        /// </summary>
        public TypedElement.TypedElementBase GetEntry(int a)
        {
            return this.builders[a];
        }

        /// <summary>
        /// Adds a builder with no data for tag a; Dictionary.Add throws ArgumentException if the
        /// tag is already present.
        /// </summary>
        public TypedElement.TypedElementBase AddEntry(int a)
        {
            SortableKey key = new SortableKey(a);
            TypedElement.TypedElementBase result = TypedElement.TypedElementBase.Create(key, null);
            this.builders.Add(key.GetId(), result);
            return result;
        }

        /// <summary>
        /// Copies the remaining bytes of b into a new buffer sized by b.Remaining() and makes the
        /// builder over that buffer; the tag must not already be present.
        /// </summary>
        public TypedElement.TypedElementBase AddEntry(int a, BigEndianTable b)
        {
            ByteStreamWriter2 writer = ByteStreamWriter2.Create(b.Remaining());
            b.Write(writer);
            TypedElement.TypedElementBase builder = TypedElement.TypedElementBase.Create(new SortableKey(a, writer.Remaining()), writer);
            this.builders.Add(a, builder);
            return builder;
        }

        public Dictionary<int, TypedElement.TypedElementBase> GetEntries()
        {
            return this.builders;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an absent tag, because the indexer runs before Remove.
        /// </summary>
        public TypedElement.TypedElementBase RemoveEntry(int a)
        {
            TypedElement.TypedElementBase result = this.builders[a];
            this.builders.Remove(a);
            return result;
        }

        public int GetEntryCount()
        {
            return this.builders.Count;
        }

        /// <summary>
        /// 12-byte header plus 16 bytes per record: 10 builders give 172.
        /// </summary>
        private int GetHeaderSize()
        {
            int num = 12;
            int num2 = 16;
            return num + num2 * this.builders.Count;
        }

        /// <summary>
        /// Makes one builder per record keyed by tag, then links dependent builders. Two records
        /// with the same tag make Dictionary.Add throw ArgumentException.
        /// </summary>
        private static Dictionary<int, TypedElement.TypedElementBase> CreateBuilders(Dictionary<SortableKey, ByteStreamWriter2> a)
        {
            Dictionary<int, TypedElement.TypedElementBase> dictionary = new Dictionary<int, TypedElement.TypedElementBase>();
            foreach (SortableKey key in a.Keys)
            {
                TypedElement.TypedElementBase value = FontTableReader.CreateBuilder(key, a[key]);
                dictionary.Add(key.GetId(), value);
            }
            FontTableReader.LinkTables(dictionary);
            return dictionary;
        }

        private static TypedElement.TypedElementBase CreateBuilder(SortableKey a, ByteStreamWriter2 b)
        {
            return TypedElement.TypedElementBase.Create(a, b);
        }

        /// <summary>
        /// The builder whose tag IsKnownTableTag accepts is held back and built last. When any
        /// other builder's gamv() was true, it first receives the summed GetLongValue of the other
        /// tables through CaptureLength. A builder whose gams() is false causes an exception that
        /// names it.
        /// </summary>
        private static Dictionary<int, TypedElement> BuildTables(FontTable a, Dictionary<int, TypedElement.TypedElementBase> b)
        {
            Dictionary<int, TypedElement> dictionary = new Dictionary<int, TypedElement>();
            // Links again so that changes made through the builders since loading are passed along
            // before building.
            FontTableReader.LinkTables(b);
            long num = 0L;
            bool flag = false;
            SectionHeader.SectionHeaderAccessor header = null;
            foreach (TypedElement.TypedElementBase builder in b.Values)
            {
                TypedElement element = null;
                if (FontTableTags.IsKnownTableTag(builder.GetSource().GetId()))
                {
                    header = (SectionHeader.SectionHeaderAccessor)builder;
                }
                else
                {
                    if (builder.gams())
                    {
                        flag |= builder.gamv();
                        element = (TypedElement)builder.GetWtaForUse();
                    }
                    if (element == null)
                    {
                        throw new Exception("Error while compiling font:" + builder);
                    }
                    long num2 = element.GetLongValue();
                    num += num2;
                    dictionary.Add(element.GetRecord().GetId(), element);
                }
            }
            if (header != null)
            {
                // CaptureLength runs only when at least one earlier builder's gamv() returned
                // true.
                if (flag)
                {
                    header.CaptureLength(num);
                }
                TypedElement element = null;
                if (header.gams())
                {
                    flag |= header.gamv();
                    element = (TypedElement)header.GetWtaForUse();
                }
                if (element == null)
                {
                    throw new Exception("Error while compiling font:" + header);
                }
                num += element.GetLongValue();
                dictionary.Add(element.GetRecord().GetId(), element);
            }
            // Keeps the low 32 bits of the total: 0x1_0000_0005 becomes 5.
            a.dataLength = (num & 0xFFFFFFFFL);
            return dictionary;
        }

        /// <summary>
        /// Copies values between related builders before they are built. The Maxp-tagged builder's
        /// ReadField4 goes to the esro builder as its second value, to the Loca builder as its last
        /// index and to the essk builder as its item count. The Hhea builder's ReadGap sets the
        /// esro builder's first value, and the Head builder's ReadEnumAt50 sets the Loca format.
        /// Each link is skipped when either side is absent.
        /// </summary>
        private static void LinkTables(Dictionary<int, TypedElement.TypedElementBase> a)
        {
            TypedElement.TypedElementBase builder = null;
            a.TryGetValue(FontTableTags.HeadTag, out builder);
            // Explicit cast: a missing tag stays null, but a builder of another type under this
            // tag throws InvalidCastException.
            SectionHeader.SectionHeaderAccessor header = (SectionHeader.SectionHeaderAccessor)builder;
            builder = null;
            a.TryGetValue(FontTableTags.HheaTag, out builder);
            OffsetTable.OffsetTableEntry offsetEntry = (OffsetTable.OffsetTableEntry)builder;
            builder = null;
            a.TryGetValue(FontTableTags.MaxpTag, out builder);
            SlotReader.SlotAccessor slots = (SlotReader.SlotAccessor)builder;
            builder = null;
            a.TryGetValue(FontTableTags.LocaTag, out builder);
            SparseOffsetTable.OffsetTableBuilder offsets = (SparseOffsetTable.OffsetTableBuilder)builder;
            builder = null;
            a.TryGetValue(FontTableTags.esro, out builder);
            TableReader2.Builder2 tableReader = (TableReader2.Builder2)builder;
            builder = null;
            a.TryGetValue(FontTableTags.essk, out builder);
            EntryTable10.Builder2 entryTable = (EntryTable10.Builder2)builder;
            if (tableReader != null)
            {
                if (slots != null)
                {
                    tableReader.SetSecondValue(slots.ReadField4());
                }
                if (offsetEntry != null)
                {
                    tableReader.SetFirstValue(offsetEntry.ReadGap());
                }
            }
            if (offsets != null)
            {
                if (slots != null)
                {
                    offsets.SetLastIndex(slots.ReadField4());
                }
                if (header != null)
                {
                    offsets.SetFormat(header.ReadEnumAt50());
                }
            }
            if (entryTable != null && slots != null)
            {
                entryTable.SetItemCount(slots.ReadField4());
            }
        }

        /// <summary>
        /// Reads the 12-byte header and numTables 16-byte records from the stream, rejects negative
        /// offsets or lengths, then sorts the records by offset.
        /// </summary>
        private List<SortableKey> ReadDirectory(BoundedStreamReader a)
        {
            List<SortableKey> list = new List<SortableKey>();
            this.version = a.ReadInt32Be();
            this.numTables = a.ReadUInt16();
            this.searchRange = a.ReadUInt16();
            this.entrySelector = a.ReadUInt16();
            this.rangeShift = a.ReadUInt16();
            for (int i = 0; i < this.numTables; i++)
            {
                int num = a.ReadInt32();
                long num2 = a.ReadUInt32();
                int num3 = a.ReadInt32();
                int num4 = a.ReadInt32();
                if (num3 < 0 || num4 < 0)
                {
                    throw new IOException("Invalid font table record.");
                }
                list.Add(new SortableKey(num, num2, num3, num4));
            }
            // Ascending offset order lets ReadTableData move only forward through the stream with
            // Skip.
            list.Sort(SortableKey.ByRank);
            return list;
        }

        /// <summary>
        /// Handles records in offset order: skips from the current position to the record's offset,
        /// then copies GetLevel() bytes into a new buffer.
        /// </summary>
        private static Dictionary<SortableKey, ByteStreamWriter2> ReadTableData(List<SortableKey> a, BoundedStreamReader b)
        {
            Dictionary<SortableKey, ByteStreamWriter2> dictionary = new Dictionary<SortableKey, ByteStreamWriter2>();
            foreach (SortableKey key in a)
            {
                // Example: at position 92, a table at offset 100 needs a skip of 8 bytes. The
                // distance is computed from the current position, so the records must come in the
                // sorted order.
                b.Skip(key.GetRank() - b.GetPosition());
                BoundedStreamReader input = new BoundedStreamReader(b.GetBaseReader(), key.GetLevel());
                ByteStreamWriter2 writer = ByteStreamWriter2.Create(key.GetLevel());
                writer.ReadFrom(input.GetBaseReader(), key.GetLevel());
                dictionary.Add(key, writer);
            }
            return dictionary;
        }

        /// <summary>
        /// Parses a directory that starts at offset b of a buffer; each record's offset plus length
        /// must fit within a.Remaining().
        /// </summary>
        private List<SortableKey> ReadDirectory(BigEndianTable a, int b)
        {
            List<SortableKey> list = new List<SortableKey>();
            this.version = a.ReadFixedInt32(b);
            this.numTables = a.ReadUInt16(b + 4);
            this.searchRange = a.ReadUInt16(b + 6);
            this.entrySelector = a.ReadUInt16(b + 8);
            this.rangeShift = a.ReadUInt16(b + 10);
            int num = b + 12;
            for (int i = 0; i < this.numTables; i++)
            {
                int a2 = a.ReadInt32Checked(num);
                long a3 = a.ReadUInt32(num + 4);
                int a4 = a.ReadInt32Checked(num + 8);
                int a5 = a.ReadInt32Checked(num + 12);
                // The sum is taken in long so it cannot wrap: offset 2,147,483,600 plus length 100
                // exceeds int.MaxValue, yet it is still compared correctly.
                if (a4 < 0 || a5 < 0 || (long)a4 + (long)a5 > (long)a.Remaining())
                {
                    throw new IOException("Invalid font table record.");
                }
                list.Add(new SortableKey(a2, a3, a4, a5));
                // Each record is 16 bytes, and the first starts 12 bytes after b.
                num += 16;
            }
            list.Sort(SortableKey.ByRank);
            return list;
        }

        /// <summary>
        /// Maps each record to the region that Skip returns for the record's offset and length.
        /// </summary>
        private static Dictionary<SortableKey, ByteStreamWriter2> ReadTableData(List<SortableKey> a, ByteStreamWriter2 b)
        {
            Dictionary<SortableKey, ByteStreamWriter2> dictionary = new Dictionary<SortableKey, ByteStreamWriter2>(a.Count);
            foreach (SortableKey key in a)
            {
                ByteStreamWriter2 value = (ByteStreamWriter2)b.Skip(key.GetRank(), key.GetLevel());
                dictionary.Add(key, value);
            }
            return dictionary;
        }
    }

    /// <summary>
    /// Values follow declaration order: Unknown is -1, then Unicode is 0 through Custom at 4.
    /// </summary>
    public enum PlatformId
    {
        Unknown = -1,
        Unicode,
        Macintosh,
        ISO,
        Windows,
        Custom
    }
}
