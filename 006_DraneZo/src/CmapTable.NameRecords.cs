/*
 * Reads and rebuilds a table of records, each holding four small ids and a byte payload. The read
 * side computes fixed offsets into a 6-byte header and a 12-byte-per-record array through
 * OffsetReader. CmapEnumerator walks the records, optionally filtered by EntryMatcher, and yields
 * them as KeyBlob entries. EntryCache loads those entries lazily into a dictionary keyed by
 * EntryKey, lets callers add, look up or remove entries, and serializes the dictionary back in the
 * same layout. Payload text is converted with a .NET Encoding chosen from the platform and
 * encoding ids.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed partial class CmapTable : TableBase2, IProvider2<KeyBlob>
{
    /// <summary>
    /// Header layout: a value at byte 0, the record count at byte 2, and at byte 4 the size of the
    /// header plus the record array, which GetDataOffset adds to every payload offset.
    /// </summary>
    public int ReadVersion()
    {
        return OffsetReader.goxq(0);
    }

    public int ReadSubtableCount()
    {
        return OffsetReader.goxq(2);
    }

    private int GetDataSize()
    {
        return OffsetReader.goxq(4);
    }

    /// <summary>
    /// Records start after the 6-byte header and take 12 bytes each; record 2, for example, starts
    /// at 6 + 2 * 12 = 30.
    /// </summary>
    private static int RecordOffset(int i)
    {
        return 6 + i * 12;
    }

    public int ReadPlatformId(int i)
    {
        return OffsetReader.goxq(RecordOffset(i));
    }

    public int ReadEncodingId(int i)
    {
        return OffsetReader.goxq(2 + RecordOffset(i));
    }

    public int ReadSubtableOffset(int i)
    {
        return OffsetReader.goxq(4 + RecordOffset(i));
    }

    public int ReadRecordExtra(int i)
    {
        return OffsetReader.goxq(6 + RecordOffset(i));
    }

    /// <summary>
    /// The payload length sits at record byte 8 and its offset at record byte 10.
    /// </summary>
    private int GetLength(int i)
    {
        return OffsetReader.goxq(8 + RecordOffset(i));
    }

    /// <summary>
    /// Stored offsets are relative to the end of the record array. With 2 records the header value
    /// at byte 4 is 30, so a stored offset of 5 points at byte 35.
    /// </summary>
    private int GetDataOffset(int i)
    {
        return OffsetReader.goxq(10 + RecordOffset(i)) + GetDataSize();
    }

    /// <summary>
    /// Copies exactly the record's length in bytes from its payload position into a new array.
    /// </summary>
    public byte[] ReadSubtableBytes(int i)
    {
        int size = GetLength(i);
        byte[] ret = new byte[size];
        OffsetReader.goxo(GetDataOffset(i), ret, 0, size);
        return ret;
    }

    /// <summary>
    /// Returns null when no record matches all four ids.
    /// </summary>
    public byte[] GetBytes(int nameId, int platformId, int encodingId, int languageId)
    {
        KeyBlob record = FindEntry(nameId, platformId, encodingId, languageId);
        if (record != null)
        {
            return record.GetPayload();
        }
        return null;
    }

    /// <summary>
    /// Decodes with the record's own platform and encoding ids, and returns null if that pair has
    /// no known encoding name.
    /// </summary>
    public string ReadText(int i)
    {
        byte[] bytes = ReadSubtableBytes(i);
        return DecodeText(bytes, ReadPlatformId(i), ReadEncodingId(i));
    }

    public string GetText(int nameId, int platformId, int encodingId, int languageId)
    {
        KeyBlob record = FindEntry(nameId, platformId, encodingId, languageId);
        if (record != null)
        {
            return record.ReadPayloadText();
        }
        return null;
    }

    public KeyBlob GetEntry(int i)
    {
        return new KeyBlob(ReadPlatformId(i), ReadEncodingId(i), ReadSubtableOffset(i), ReadRecordExtra(i), ReadSubtableBytes(i));
    }

    /// <summary>
    /// The matcher compares the values stored at record bytes 0, 2, 4 and 6, in that order, against
    /// the four arguments, and the first record that matches is returned.
    /// </summary>
    public KeyBlob FindEntry(int nameId, int platformId, int encodingId, int languageId)
    {
        IIterator<KeyBlob> iterator = __n4bf72c49cd641c757a8fbee3(new EntryMatcher(nameId, platformId, encodingId, languageId));
        if (iterator.IsEmpty())
        {
            return iterator.Current();
        }
        return null;
    }

    /// <summary>
    /// The enumerator reports true while records remain and Current advances it, so this loop
    /// visits each record once.
    /// </summary>
    public List<KeyBlob> GetAllEntries()
    {
        List<KeyBlob> entries = new List<KeyBlob>(ReadSubtableCount());
        IIterator<KeyBlob> iterator = __n4bf72c49cd641c757a8fbee3();
        while (iterator.IsEmpty())
        {
            entries.Add(iterator.Current());
        }
        return entries;
    }

    public IIterator<KeyBlob> __n4bf72c49cd641c757a8fbee3()
    {
        return new CmapEnumerator(this);
    }

    public IIterator<KeyBlob> __n4bf72c49cd641c757a8fbee3(IEntryMatcher matcher)
    {
        return new CmapEnumerator(matcher, this);
    }

    /// <summary>
    /// Maps a platform id, plus an encoding id for Macintosh and Windows, to an encoding name from
    /// the string table. The Unicode platform ignores the encoding id. Unlisted combinations and
    /// other platforms leave the result null, and several ids share one table entry.
    /// </summary>
    private static string GetEncodingName(int platformId, int encodingId)
    {
        string name = null;
        switch ((CharsetCodes.PlatformId)platformId)
        {
            case CharsetCodes.PlatformId.Unicode:
                name = StringTable5.Lookup(-844765628);
                break;
            case CharsetCodes.PlatformId.Macintosh:
                switch (encodingId)
                {
                    case 0:
                        name = StringTable5.Lookup(-844765611);
                        break;
                    case 1:
                        name = StringTable5.Lookup(-844765594);
                        break;
                    case 2:
                        name = StringTable5.Lookup(-844765578);
                        break;
                    case 3:
                        name = StringTable5.Lookup(-844765573);
                        break;
                    case 4:
                        name = StringTable5.Lookup(-844765682);
                        break;
                    case 5:
                        name = StringTable5.Lookup(-844765666);
                        break;
                    case 6:
                        name = StringTable5.Lookup(-844765650);
                        break;
                    case 7:
                        name = StringTable5.Lookup(-844765633);
                        break;
                    case 8:
                        name = StringTable5.Lookup(-844765491);
                        break;
                    case 21:
                        name = StringTable5.Lookup(-844765475);
                        break;
                    case 23:
                        name = StringTable5.Lookup(-844765633);
                        break;
                    case 25:
                        name = StringTable5.Lookup(-844765457);
                        break;
                    case 27:
                        name = StringTable5.Lookup(-844765633);
                        break;
                    case 29:
                        name = StringTable5.Lookup(-844765633);
                        break;
                }
                break;
            case CharsetCodes.PlatformId.Windows:
                switch (encodingId)
                {
                    case 0:
                        name = StringTable5.Lookup(-844765628);
                        break;
                    case 1:
                        name = StringTable5.Lookup(-844765628);
                        break;
                    case 2:
                        name = StringTable5.Lookup(-844765454);
                        break;
                    case 3:
                        name = StringTable5.Lookup(-844765568);
                        break;
                    case 4:
                        name = StringTable5.Lookup(-844765538);
                        break;
                    case 5:
                        name = StringTable5.Lookup(-844765524);
                        break;
                    case 6:
                        name = StringTable5.Lookup(-844765510);
                        break;
                    case 10:
                        name = StringTable5.Lookup(-844765363);
                        break;
                }
                break;
        }
        return name;
    }

    /// <summary>
    /// A null name gives null instead of bytes. Otherwise the lowercased name goes to
    /// Encoding.GetEncoding, which throws if the runtime does not know that name.
    /// </summary>
    private static byte[] EncodeText(string text, int platformId, int encodingId)
    {
        string name = GetEncodingName(platformId, encodingId);
        if (name == null)
        {
            return null;
        }
        Encoding enc = Encoding.GetEncoding(name.ToLower());
        return enc.GetBytes(text);
    }

    /// <summary>
    /// Mirrors EncodeText: returns null when the ids have no name, otherwise the bytes decoded with
    /// the looked-up encoding.
    /// </summary>
    internal static string DecodeText(byte[] bytes, int platformId, int encodingId)
    {
        string name = GetEncodingName(platformId, encodingId);
        if (name == null)
        {
            return null;
        }
        Encoding enc = Encoding.GetEncoding(name.ToLower());
        return enc.GetString(bytes);
    }

    /// <summary>
    /// Walks the records by index. Without a matcher every record qualifies; with one, it stops
    /// only at records the matcher accepts.
    /// </summary>
    internal sealed class CmapEnumerator : IIterator<KeyBlob>
    {
        private int index;
        private IEntryMatcher matcher;
        private CmapTable table;

        internal CmapEnumerator(CmapTable table)
        {
            this.table = table;
        }

        internal CmapEnumerator(IEntryMatcher matcher, CmapTable table)
        {
            this.matcher = matcher;
            this.table = table;
        }

        /// <summary>
        /// Returns true when a record is available at the current index. In the filtered case it
        /// skips non-matching records by advancing index but leaves index on a match, so repeated
        /// calls without Current keep pointing at the same record.
        /// </summary>
        public bool IsEmpty()
        {
            if (matcher == null)
            {
                return index < table.ReadSubtableCount();
            }
            while (index < table.ReadSubtableCount())
            {
                if (matcher.Matches(table.ReadPlatformId(index), table.ReadEncodingId(index), table.ReadSubtableOffset(index), table.ReadRecordExtra(index)))
                {
                    return true;
                }
                index++;
            }
            return false;
        }

        /// <summary>
        /// Consumes the current record: throws InvalidOperationException once nothing remains,
        /// otherwise builds the entry and moves index past it.
        /// </summary>
        public KeyBlob Current()
        {
            if (!IsEmpty())
            {
                throw new InvalidOperationException();
            }
            return table.GetEntry(index++);
        }

        /// <summary>
        /// The enumerator cannot be rewound; walking the records again needs a new enumerator.
        /// </summary>
        public void Reset()
        {
            throw new NotSupportedException(StringTable5.Lookup(-844765948));
        }
    }

    internal sealed partial class EntryCache : TableBase2.TableCacheBase
    {
        /// <summary>
        /// Null until first use and again after Invalidate or ResetCache; GetMap rebuilds it.
        /// </summary>
        private Dictionary<EntryKey, CachedEntry> entryMap;

        public static EntryCache Create(Device2 device, ByteBuffer buffer)
        {
            return new EntryCache(device, buffer);
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so source data with two records that map to the
        /// same EntryKey fails here.
        /// </summary>
        private void InitMap(ElementCursor cursor)
        {
            entryMap = new Dictionary<EntryKey, CachedEntry>();
            if (cursor != null)
            {
                CmapTable table = new CmapTable(bvay(), cursor);
                IIterator<KeyBlob> enumerator = table.__n4bf72c49cd641c757a8fbee3();
                while (enumerator.IsEmpty())
                {
                    KeyBlob record = enumerator.Current();
                    CachedEntry entry = new CachedEntry(record);
                    entryMap.Add(entry.GetSegment(), entry);
                }
            }
        }

        /// <summary>
        /// The lookup and edit methods all go through here, so the first access loads the map from
        /// the source cursor; a null cursor gives an empty map.
        /// </summary>
        private Dictionary<EntryKey, CachedEntry> GetMap()
        {
            if (entryMap == null)
            {
                InitMap(azdw());
            }
            azed();
            return entryMap;
        }

        public void Invalidate()
        {
            entryMap = null;
            azed(false);
        }

        public int Count()
        {
            return GetMap().Count;
        }

        public void Clear2()
        {
            GetMap().Clear();
        }

        public bool ContainsKey2(int nameId, int platformId, int encodingId, int languageId)
        {
            EntryKey key = new EntryKey(nameId, platformId, encodingId, languageId);
            return GetMap().ContainsKey(key);
        }

        /// <summary>
        /// Returns the existing entry for the four ids, or inserts a new empty one under that key
        /// that callers can then fill through SetData.
        /// </summary>
        public CachedEntry GetOrAdd(int nameId, int platformId, int encodingId, int languageId)
        {
            EntryKey key = new EntryKey(nameId, platformId, encodingId, languageId);
            CachedEntry entry;
            GetMap().TryGetValue(key, out entry);
            if (entry == null)
            {
                entry = new CachedEntry(key);
                GetMap().Add(key, entry);
            }
            return entry;
        }

        /// <summary>
        /// Reports whether the key was present before removing it; removing a missing key returns
        /// false and changes nothing.
        /// </summary>
        public bool Remove2(int nameId, int platformId, int encodingId, int languageId)
        {
            EntryKey key = new EntryKey(nameId, platformId, encodingId, languageId);
            bool ret = GetMap().ContainsKey(key);
            GetMap().Remove(key);
            return ret;
        }

        protected override ElementResult CreateSubtable(ElementCursor cursor)
        {
            return new CmapTable(bvay(), cursor);
        }

        protected override void ResetCache()
        {
            entryMap = null;
            azed(false);
        }

        /// <summary>
        /// Header, plus 12 bytes per entry, plus every payload length; an unloaded or empty map
        /// counts as 0. Two entries with 4-byte and 10-byte payloads give 6 + 24 + 14 = 44.
        /// </summary>
        internal override int ComputeSize()
        {
            if (entryMap == null || entryMap.Count == 0)
            {
                return 0;
            }
            int realByteSize = 6 + entryMap.Count * 12;
            foreach (KeyValuePair<EntryKey, CachedEntry> en in entryMap)
            {
                realByteSize += en.Value.GetPayload().Length;
            }
            return realByteSize;
        }

        /// <summary>
        /// True only when there is at least one entry to write.
        /// </summary>
        internal override bool __n350304f99ffba97955250610()
        {
            if (entryMap == null || entryMap.Count == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the header, then a 12-byte record per entry whose offset field is relative to the
        /// end of the record array. Each payload is written after all the records, and the count
        /// returned by the payload write advances dataOffset. The returned total is header, records
        /// and payloads together.
        /// </summary>
        internal override int __n6dbfe2f2db0d3cd73f270724(ByteBuffer stream)
        {
            int realByteSize = 6 + entryMap.Count * 12;
            stream.befi(0, 0);
            stream.befi(2, entryMap.Count);
            stream.befi(4, realByteSize);
            int dataEntryOffset = 6;
            int dataOffset = 0;
            foreach (KeyValuePair<EntryKey, CachedEntry> en in entryMap)
            {
                stream.befi(dataEntryOffset, en.Key.dhmw());
                stream.befi(dataEntryOffset + 2, en.Key.dhmx());
                stream.befi(dataEntryOffset + 4, en.Key.dhmy());
                stream.befi(dataEntryOffset + 6, en.Key.dhmz());
                stream.befi(dataEntryOffset + 8, en.Value.GetPayload().Length);
                stream.befi(dataEntryOffset + 10, dataOffset);

                dataEntryOffset += 12;

                dataOffset += stream.befe(dataOffset + realByteSize, en.Value.GetPayload());
            }
            return dataOffset + realByteSize;
        }
    }

    internal sealed class EntryMatcher : IEntryMatcher
    {
        private int nameId;
        private int platformId;
        private int encodingId;
        private int languageId;

        internal EntryMatcher(int nameId, int platformId, int encodingId, int languageId)
        {
            this.nameId = nameId;
            this.platformId = platformId;
            this.encodingId = encodingId;
            this.languageId = languageId;
        }

        /// <summary>
        /// All four values must be equal; there is no wildcard.
        /// </summary>
        public bool Matches(int nameId, int platformId, int encodingId, int languageId)
        {
            return this.nameId == nameId && this.platformId == platformId && this.encodingId == encodingId && this.languageId == languageId;
        }
    }

    internal sealed partial class CachedEntry : KeyBlob
    {
        /// <summary>
        /// Null text stores an empty payload. Otherwise the text is encoded using the entry's first
        /// two key values as platform and encoding ids, and Payload becomes null if that pair has
        /// no known encoding.
        /// </summary>
        public void SetData(string text)
        {
            if (text == null)
            {
                Payload = new byte[0];
                return;
            }
            Payload = EncodeText(text, Segment.dhmw(), Segment.dhmx());
        }

        /// <summary>
        /// Stores a copy, so later changes to data do not reach the entry.
        /// </summary>
        public void SetData(byte[] data)
        {
            Payload = new byte[data.Length];
            Array.Copy(data, Payload, data.Length);
        }

        /// <summary>
        /// Copies length bytes starting at offset; Array.Copy throws if that range runs past the
        /// end of data.
        /// </summary>
        public void SetData(byte[] data, int offset, int length)
        {
            Payload = new byte[length];
            Array.Copy(data, offset, Payload, 0, length);
        }
    }

    internal interface IEntryMatcher
    {
        bool Matches(int nameId, int platformId, int encodingId, int languageId);
    }
}
