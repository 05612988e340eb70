/*
 * Parses a table of character-map subtables. The layout is a zero version word, a record count,
 * and then for each record a platform id, an encoding id and a 32-bit offset measured from the
 * table start. At each offset, a format word selects the class that reads the subtable. Parsed
 * subtables are grouped in a dictionary keyed by platform and encoding. CollectEntries ranks them,
 * placing platform 3 with encoding 0 or 1 first. GetPrimaryEntry, BuildElement, ApplyToPrimary and
 * Write all rely on that ranking, and Write emits only the primary subtable.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class EntryTable7 : RecordWriter2
{
    /// <summary>
    /// Format string used by MakeKey to join the two ids into a dictionary key.
    /// </summary>
    private string keyFormat = StringDecoder2.GetString(1580695684);
    private readonly IDictionary<string, IList<EntryRecord>> entries = new Dictionary<string, IList<EntryRecord>>();

    public EntryTable7(BinaryStreamReader reader)
    {
        // All subtable offsets are measured from this table-start position.
        int start = (int)reader.GetBaseStream().Position;
        // A nonzero version word aborts parsing with an exception.
        if (reader.ReadUInt16() != 0)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580362305));
        }
        int count = reader.ReadUInt16();
        for (int i = 0; i < count; i++)
        {
            ushort platformId = reader.ReadUInt16();
            ushort encodingId = reader.ReadUInt16();
            int offset = reader.ReadInt32();
            // Saved so the loop can return to the next record after jumping away to read a
            // subtable.
            int returnPosition = (int)reader.GetBaseStream().Position;
            reader.GetBaseStream().Position = start + offset;
            ushort format = reader.ReadUInt16();
            // Formats 10 and 12 are the only handled formats above 6. For them, one more 16-bit
            // word is consumed so the subtable reader starts after it.
            if (format > 6)
            {
                reader.ReadUInt16();
            }
            CharacterCodeEntry subtable = null;
            // Any format not listed here (1, 3, 5, 8 and others) leaves the subtable null, and
            // that record is skipped.
            switch (format)
            {
                case 0:
                    subtable = new FontWidthTable(platformId, encodingId, this);
                    break;
                case 2:
                    subtable = new GlyphIndexTable3(platformId, encodingId, this);
                    break;
                case 4:
                    // && binds tighter than ||, so format 4 is accepted for any platform-0 record,
                    // or for platform 3 with encoding 1 or 0. All other format-4 records are
                    // dropped.
                    if (platformId == 0 || platformId == 3 && (encodingId == 1 || encodingId == 0))
                    {
                        subtable = new RangeTable2(platformId, encodingId, this);
                    }
                    break;
                case 6:
                    subtable = new CharMapSubtable2(platformId, encodingId, this);
                    break;
                case 10:
                    subtable = new GlyphTable(platformId, encodingId, this);
                    break;
                case 12:
                    subtable = new CharCodeRangeMap(platformId, encodingId, this);
                    break;
            }
            if (subtable != null)
            {
                subtable.Read(reader);
                // The EntryRecord constructor creates a placeholder body, which is replaced here
                // by the parsed subtable.
                EntryRecord record = new EntryRecord(platformId, encodingId, format, this);
                record.Body = subtable;
                string key = MakeKey(platformId, encodingId);
                // Several subtables with the same platform and encoding are all kept, in the order
                // they appear in the file.
                if (!entries.ContainsKey(key))
                {
                    entries.Add(key, new List<EntryRecord>());
                }
                entries[key].Add(record);
            }
            reader.GetBaseStream().Position = returnPosition;
        }
        // The exception is raised when no subtable could be used, which includes a record count of
        // 0.
        if (entries.Count == 0)
        {
            throw new InvalidOperationException(StringDecoder2.GetString(1580362364));
        }
    }

    /// <summary>
    /// Builds a new array of the bodies stored under one key. An unknown key yields an empty array
    /// rather than null.
    /// </summary>
    public CharacterCodeEntry[] GetEntries(ushort platformId, ushort encodingId)
    {
        string key = MakeKey(platformId, encodingId);
        if (!entries.ContainsKey(key))
        {
            return new CharacterCodeEntry[0];
        }
        List<CharacterCodeEntry> result = new List<CharacterCodeEntry>();
        foreach (EntryRecord record in entries[key])
        {
            result.Add(record.Body);
        }
        return result.ToArray();
    }

    /// <summary>
    /// The highest-ranked entry builds the registry. Later entries are merged in only when their
    /// language id is 12. For example, with ranked entries [3/1, 0/3 with language id 12, 1/0 with
    /// language id 0], only 0/3 is merged.
    /// </summary>
    internal KeyedRegistry BuildElement(SlotTable3 slots)
    {
        CharacterCodeEntry[] all = CollectEntries(false);
        if (all.Length != 0)
        {
            KeyedRegistry result = all[0].BuildRegistry(slots);
            if (all.Length > 1)
            {
                for (int i = 1; i < all.Length; i++)
                {
                    CharacterCodeEntry entry = all[i];
                    if (entry.GetLanguageId() == 12)
                    {
                        KeyedRegistry other = entry.BuildRegistry(slots);
                        result.MergeFrom(other);
                    }
                }
            }
            return result;
        }
        // Reached when no entry survives ranking.
        return new KeyedRegistry(HasEntries());
    }

    /// <summary>
    /// If the primary entry is a RangeTable2, it is filled in place. Otherwise a new platform 3,
    /// encoding 1, format 4 table is filled and appended under that key. Because CollectEntries
    /// moves 3/1 entries to the front, the new table can take the primary position.
    /// </summary>
    internal void ApplyToPrimary(SortedIntMap map)
    {
        CharacterCodeEntry primary = GetPrimaryEntry();
        if (primary is RangeTable2 primaryTable)
        {
            primaryTable.Fill(map);
            return;
        }
        RangeTable2 table = new RangeTable2(3, 1, this);
        table.Fill(map);
        EntryRecord record = new EntryRecord(3, 1, 4, this);
        record.Body = table;
        string key = MakeKey(3, 1);
        if (!entries.ContainsKey(key))
        {
            entries[key] = new List<EntryRecord>();
        }
        entries[key].Add(record);
    }

    public CharacterCodeEntry GetPrimaryEntry()
    {
        CharacterCodeEntry[] all = CollectEntries(true);
        if (all.Length != 0)
        {
            return all[0];
        }
        return null;
    }

    /// <summary>
    /// Platforms 0, 1 and 2 are appended. Platform 3 with encoding 0 or 1 is inserted at the front.
    /// Platform 3 with encoding 10 or 4 is appended. Every other combination is dropped. When
    /// stopAtPreferred is false, each later preferred entry pushes earlier ones back. For example,
    /// keys enumerated as 0/3 then 3/1 yield [3/1, 0/3].
    /// </summary>
    public CharacterCodeEntry[] CollectEntries(bool stopAtPreferred)
    {
        List<CharacterCodeEntry> result = new List<CharacterCodeEntry>();
        bool foundPreferred = false;
        foreach (string key in entries.Keys)
        {
            foreach (EntryRecord record in entries[key])
            {
                CharacterCodeEntry entry = record.Body;
                switch (entry.GetPlatformId())
                {
                    case 0:
                    case 1:
                    case 2:
                        result.Add(entry);
                        break;
                    case 3:
                        if (entry.GetEncodingId() == 0 || entry.GetEncodingId() == 1)
                        {
                            result.Insert(0, entry);
                            foundPreferred = true;
                        }
                        else if (entry.GetEncodingId() == 10 || entry.GetEncodingId() == 4)
                        {
                            result.Add(entry);
                        }
                        break;
                }
                // With stopAtPreferred set, the scan ends at the first preferred entry, which
                // therefore sits at index 0.
                if (foundPreferred && stopAtPreferred)
                {
                    break;
                }
            }
            if (foundPreferred && stopAtPreferred)
            {
                break;
            }
        }
        return result.ToArray();
    }

    /// <summary>
    /// Follows the dictionary's enumeration order with no ranking, and returns null when the table
    /// holds nothing.
    /// </summary>
    public CharacterCodeEntry FindFirstEntry()
    {
        foreach (KeyValuePair<string, IList<EntryRecord>> pair in entries)
        {
            IList<EntryRecord> records = pair.Value;
            if (records.Count == 0)
            {
                continue;
            }
            return records[0].Body;
        }
        return null;
    }

    public void NotifyEntries(ushort first, ushort second)
    {
        foreach (string key in entries.Keys)
        {
            foreach (EntryRecord record in entries[key])
            {
                // Only platform/encoding pairs 0/3, 1/0 and 3/1 receive the range; every other
                // record is left untouched.
                if (record.Major == 0 && record.Minor == 3 || record.Major == 1 && record.Minor == 0 || record.Major == 3 && record.Minor == 1)
                {
                    record.Body.ProcessRange(first, second);
                }
            }
        }
    }

    /// <summary>
    /// Writes a header with version 0 and a count of 1, followed by one record for the primary
    /// entry and then its payload. When there is no primary entry, nothing at all is written.
    /// </summary>
    internal override void Write(BinaryPrimitiveWriter writer)
    {
        CharacterCodeEntry primary = GetPrimaryEntry();
        if (primary == null)
        {
            return;
        }
        EntryRecord[] records = new EntryRecord[] { FindRecord(primary) };
        writer.WriteInt16(0);
        writer.WriteInt16(records.Length);
        int offset = 0;
        for (int i = 0; i < records.Length; i++)
        {
            // The payload must be serialized first so that its length is known for the offsets of
            // any following records.
            records[i].SerializePayload();
            writer.WriteInt16(records[i].Major);
            writer.WriteInt16(records[i].Minor);
            // The offset counts from the table start past the 4-byte header and 8 bytes per
            // record. With one record, the first payload starts at 12.
            int position = 4 + records.Length * 8 + offset;
            writer.WriteInt32(position);
            offset += (int)records[i].PayloadLength;
        }
        // Payloads follow all the records, in the same order as their offsets.
        for (int i = 0; i < records.Length; i++)
        {
            writer.WriteBytes(records[i].Payload, 0, records[i].Payload.Length);
        }
    }

    private EntryRecord FindRecord(CharacterCodeEntry entry)
    {
        foreach (string key in entries.Keys)
        {
            foreach (EntryRecord record in entries[key])
            {
                // Matches by reference, so only the exact object returned by GetPrimaryEntry is
                // found.
                if (ReferenceEquals(record.Body, entry))
                {
                    return record;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// True only when the platform 3, encoding 0 key holds at least one subtable.
    /// </summary>
    internal bool HasEntries()
    {
        return GetEntries(3, 0).Length != 0;
    }

    private string MakeKey(ushort platformId, ushort encodingId)
    {
        return string.Format(keyFormat, platformId, encodingId);
    }

    /// <summary>
    /// Major holds the platform id, Minor the encoding id and Kind the format number. Payload stays
    /// null until SerializePayload runs.
    /// </summary>
    private sealed class EntryRecord
    {
        public readonly ushort Major;
        public ushort Minor;
        public int Kind;
        public byte[] Payload;
        public uint PayloadLength;
        public CharacterCodeEntry Body;

        public EntryRecord(ushort major, ushort minor, int kind, RecordWriter2 owner)
        {
            Major = major;
            Minor = minor;
            Kind = kind;
            Body = new RangeTable2(major, minor, owner);
        }

        /// <summary>
        /// The body writes itself into a memory stream, and the resulting bytes and their count are
        /// cached for Write.
        /// </summary>
        public void SerializePayload()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                BinaryPrimitiveWriter writer = new BinaryPrimitiveWriter(stream);
                Body.ProcessGlyph(writer);
                stream.Flush();
                stream.Position = 0L;
                Payload = stream.ToArray();
                PayloadLength = (uint)Payload.Length;
            }
        }
    }
}
