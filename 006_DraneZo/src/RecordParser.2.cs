/*
 * Reads a tagged list of entries from the reader and groups them by script and language tag. Each
 * entry gives two tags and an offset to a block that starts with a type number; for certain types
 * a handler is created, reads its own data, and is stored as a Record under a hex key built from
 * the tags. Later queries pick a preferred handler, fall back to the first one, give it extra
 * filter settings, or pass tags to selected records. The write method serializes only the
 * preferred record, with a small header and one offset entry per record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

/// <summary>
/// Used to parse and contain the records, keyed by script and language tag
/// </summary>
internal sealed class RecordParser : ParseContext
{
    /// <summary>
    /// Dictionary of records, with the script/language being the key
    /// </summary>
    private readonly IDictionary<string, IList<Record>> records = new Dictionary<string, IList<Record>>();

    /// <summary>
    /// The doubled brace writes a literal "{", and each tag is written as four lowercase hex
    /// digits. For example, tags 3 and 1 give "s{x=0x0003y=0x0001;".
    /// </summary>
    private string keyFormat = @"s{{x=0x{0:x4}y=0x{1:x4};";

    /// <summary>
    /// Initializes a new instance of the RecordParser class.
    /// </summary>
    public RecordParser(ParseReader font)
    {
        // Each entry's offset is relative to this starting position of the stream.
        int offset = (int)font.dleq().Position;
        // The first ushort must be zero, otherwise parsing stops with an exception.
        if (font.dlev() != 0)
        {
            throw new InvalidOperationException(@"R=Version does not equal 1.0");
        }

        // The second ushort is used as the number of entries to read.
        int featureListOffset = font.dlev();

        for (int i = 0; i < featureListOffset; i++)
        {
            ushort scriptTag = font.dlev();
            ushort languageSystemTag = font.dlev();
            int languageSystemTableOffset = font.dler();
            // Remembers the position just after this entry, so the loop can come back here after
            // jumping to the entry's block.
            int currentPos = (int)font.dleq().Position;
            font.dleq().Position = offset + languageSystemTableOffset;
            ushort lookupType = font.dlev();

            // Types above 6 have one extra ushort that is skipped before the handler reads. For
            // example, type 10 skips one value and then builds a gradient handler.
            if (lookupType > 6)
            {
                font.dlev();
            }

            RecordHandler featureTable = null;
            // Types 1, 3 and 5, and any type not listed, create no handler and are dropped. Type 4
            // is kept only for script tag 0, or for script tag 3 with language tag 0 or 1.
            switch (lookupType)
            {
                case 0:
                    featureTable = new StubRecord(scriptTag, languageSystemTag, this);
                    break;

                case 1:
                    break;

                case 2:
                    featureTable = new ShapeRecord(scriptTag, languageSystemTag, this);
                    break;

                case 3:
                    break;

                case 4:
                    if (scriptTag == 0 || (scriptTag == 3 && (languageSystemTag == 1 || languageSystemTag == 0)))
                    {
                        featureTable = new FilterRecord(scriptTag, languageSystemTag, this);
                    }

                    break;

                case 5:
                    break;

                case 6:
                    featureTable = new PatternRecord(scriptTag, languageSystemTag, this);
                    break;

                case 10:
                    featureTable = new GradientRecord(scriptTag, languageSystemTag, this);
                    break;

                case 12:
                    featureTable = new ImageRecord2(scriptTag, languageSystemTag, this);
                    break;
            }

            if (featureTable != null)
            {
                // The handler reads from the current stream position, just past the type (and the
                // extra ushort for higher types). The Record constructor sets a default
                // FilterRecord, which the initializer then replaces with this handler.
                featureTable.__n1f8cb6e123f7a26bf6fee68a(font);
                Record ft = new Record(scriptTag, languageSystemTag, lookupType, this)
                {
                    Handler = featureTable
                };
                // Entries with the same tag pair are appended to one list in the order they are
                // read.
                string languageKey = MakeKey(scriptTag, languageSystemTag);
                if (!this.records.ContainsKey(languageKey))
                {
                    this.records.Add(languageKey, new List<Record>());
                }

                this.records[languageKey].Add(ft);
            }

            // go back to the list entry
            font.dleq().Position = currentPos;
        }

        // Throws when no entry produced a handler, so a constructed parser always holds at least
        // one record.
        if (this.records.Count == 0)
        {
            throw new InvalidOperationException(@"R=No Suitable GPOS lookups");
        }
    }

    /// <summary>
    /// Gets the handlers, given a particular script and language system
    /// </summary>
    /// <param name="a">Script Tag</param>
    /// <param name="b">Language Tag</param>
    /// <returns>An array of handlers</returns>
    public RecordHandler[] GetHandlersFor(ushort a, ushort b)
    {
        // Returns an empty array for an unknown tag pair, and otherwise the handlers in their list
        // order.
        string languageKey = this.MakeKey(a, b);
        if (!this.records.ContainsKey(languageKey))
        {
            return new RecordHandler[0];
        }

        Record[] tables = ((List<Record>)this.records[languageKey]).ToArray();
        List<RecordHandler> featureTables = new();
        foreach (Record table in tables)
        {
            featureTables.Add(table.Handler);
        }

        return featureTables.ToArray();
    }

    internal RenderResult2 Evaluate(RenderContext4 ttsData)
    {
        // Uses the preferred handler first and the first stored handler next. Only when both are
        // null is a result built from whether default entries exist.
        RecordHandler gpsTable = this.FindPrimary();
        if (gpsTable != null)
        {
            return gpsTable.__n93c6b018123237abd9284e1b(ttsData);
        }

        gpsTable = this.FindFirstAny();
        if (gpsTable != null)
        {
            return gpsTable.__n93c6b018123237abd9284e1b(ttsData);
        }

        return new RenderResult2(this.HasDefaultEntries());
    }

    /// <summary>
    /// If the preferred handler is a FilterRecord, the settings go to it. Otherwise a new type-4
    /// FilterRecord with tags 3 and 1 is appended under that key, which does not by itself make it
    /// the preferred handler.
    /// </summary>
    internal void AddFilter(FilterSettings xPlacements)
    {
        RecordHandler gpsTable = FindPrimary();
        if (gpsTable != null)
        {
            if (gpsTable is FilterRecord)
            {
                ((FilterRecord)gpsTable).exjg(xPlacements);
                return;
            }
        }

        FilterRecord newGpsTable = new FilterRecord(3, 1, this);
        newGpsTable.exjg(xPlacements);
        Record ft2 = new Record(3, 1, 4, this);

        ft2.Handler = newGpsTable;
        string key2 = MakeKey(3, 1);
        if (!records.ContainsKey(key2))
        {
            records[key2] = new List<Record>();
        }

        ((List<Record>)records[key2]).Add(ft2);
    }

    /// <summary>
    /// Returns the preferred handler
    /// </summary>
    public RecordHandler FindPrimary()
    {
        // Walks records in the dictionary's enumeration order. Kinds 0, 1 and 2 are appended. Kind
        // 3 with sub-value 0 or 1 goes to the front and ends the search, and kind 3 with 10 or 4
        // is appended. For example, a kind 1 handler followed by a kind 3 / 1 handler returns the
        // second one.
        RecordHandler gpsTable;
        List<RecordHandler> gpsTables = new();
        bool found = false;
        foreach (string key in this.records.Keys)
        {
            foreach (Record ft in (List<Record>)this.records[key])
            {
                gpsTable = ft.Handler;
                switch (gpsTable.bqhx())
                {
                    case 0:
                        gpsTables.Add(gpsTable);
                        break;
                    case 1:
                        gpsTables.Add(gpsTable);
                        break;
                    case 2:
                        gpsTables.Add(gpsTable);
                        break;
                    case 3:
                        if (gpsTable.bqhz() == 0)
                        {
                            gpsTables.Insert(0, gpsTable);
                            found = true;
                        }
                        else if (gpsTable.bqhz() == 1)
                        {
                            gpsTables.Insert(0, gpsTable);
                            found = true;
                        }
                        else if (gpsTable.bqhz() == 10)
                        {
                            gpsTables.Add(gpsTable);
                        }
                        else if (gpsTable.bqhz() == 4)
                        {
                            gpsTables.Add(gpsTable);
                        }

                        break;
                }

                // Leaves the inner loop; the matching check below leaves the outer loop as well.
                if (found)
                {
                    break;
                }
            }

            if (found)
            {
                break;
            }
        }

        if (gpsTables.Count > 0)
        {
            return gpsTables[0];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Returns the first found handler, or null if there is none
    /// </summary>
    /// <returns></returns>
    public RecordHandler FindFirstAny()
    {
        // Returns the first handler of the first non-empty list in the dictionary's enumeration
        // order, or null when no list has any entries.
        List<Record> featureTabs = null;
        foreach (KeyValuePair<string, IList<Record>> kvp in this.records)
        {
            featureTabs = (List<Record>)kvp.Value;
            if (featureTabs.Count == 0)
            {
                continue;
            }

            return featureTabs[0].Handler;
        }

        return null;
    }

    /// <summary>
    /// Passes the script and language tag on to the matching handlers
    /// </summary>
    /// <param name="scriptTag">Script Tag</param>
    /// <param name="languageSystemTag">Language Tag</param>
    public void Broadcast(ushort scriptTag, ushort languageSystemTag)
    {
        // Only records whose tag pair is (0,3), (1,0) or (3,1) receive the call, and the arguments
        // are passed on unchanged. && binds tighter than ||, so each pair is tested as a whole.
        string key;
        IEnumerator<Record> featIter;
        foreach (string item in this.records.Keys)
        {
            key = item;
            featIter = this.records[key].GetEnumerator();

            while (featIter.MoveNext())
            {
                Record lookupRef = featIter.Current;
                if (lookupRef.ScriptTag == 0 && lookupRef.LanguageTag == 3 ||
                    lookupRef.ScriptTag == 1 && lookupRef.LanguageTag == 0 ||
                    lookupRef.ScriptTag == 3 && lookupRef.LanguageTag == 1)
                {
                    lookupRef.Handler.__n76bd782933f0378f2e2de3ab(scriptTag, languageSystemTag);
                }
            }
        }
    }

    internal override void __nc02d2bf00654cb080bba717a(RecordWriter pm)
    {
        // Only the preferred handler's record is written, so the entry count written is 1.
        RecordHandler gpsTable = this.FindPrimary();

        // if no suitable handler, just write nothing
        if (gpsTable == null)
        {
            return;
        }

        Record[] tables = new Record[] { this.FindRecord(gpsTable) };

        // The header is two ushorts (4 bytes), and each entry is two ushort tags plus a 4-byte
        // offset (8 bytes). With one record the data starts at 4 + 8 = 12.
        pm.aycb((ushort)0);
        pm.aycb((ushort)tables.Length);

        int tableoffset = 0;
        for (int i = 0; i < tables.Length; i++)
        {
            // Serialize must run before Length is read, because it sets Data and Length.
            tables[i].Serialize();
            pm.aycb(tables[i].ScriptTag);
            pm.aycb(tables[i].LanguageTag);

            int offsetStart = 4 + (tables.Length * 8) + tableoffset;

            pm.aybz(offsetStart);
            tableoffset += (int)tables[i].Length;
        }

        for (int j = 0; j < tables.Length; j++)
        {
            // The data blocks follow all the entries, in entry order, matching the running offsets
            // computed above.
            pm.aycd(tables[j].Data, 0, tables[j].Data.Length);
        }
    }

    /// <summary>
    /// Matches by reference, so the record that owns this exact handler instance is returned, or
    /// null when none does.
    /// </summary>
    private Record FindRecord(RecordHandler a)
    {
        Record lk;
        foreach (string pn in this.records.Keys)
        {
            foreach (Record lr in (List<Record>)this.records[pn])
            {
                if (object.ReferenceEquals(lr.Handler, a))
                {
                    lk = lr;
                    return lk;
                }
            }
        }
        return null;
    }

    internal bool HasDefaultEntries()
    {
        // True when at least one handler is stored under script tag 3 and language tag 0.
        return this.GetHandlersFor((ushort)3, (ushort)0).Length > 0;
    }

    private string MakeKey(ushort a, ushort b)
    {
        return string.Format(this.keyFormat, a, b);
    }

    /// <summary>
    /// A record with its tags, handler and serialized data.
    /// </summary>
    private sealed class Record
    {
        /// <summary>
        /// Script tag
        /// </summary>
        public readonly ushort ScriptTag;

        /// <summary>
        /// Language tag
        /// </summary>
        public ushort LanguageTag;

        /// <summary>
        /// Lookup id
        /// </summary>
        public int LookupId;

        /// <summary>
        /// A binary representation of the handler so it can be written
        /// </summary>
        public byte[] Data;

        /// <summary>
        /// The size of the data for this record
        /// </summary>
        public uint Length;

        /// <summary>
        /// The handler for this particular record
        /// </summary>
        public RecordHandler Handler;

        /// <summary>
        /// Initializes a new instance of the Record class.
        /// </summary>
        public Record(ushort scriptTag, ushort languageSystemTag, int lookupId, ParseContext gpsLookupTables)
        {
            // The handler starts as a FilterRecord built from the same tags; callers overwrite it
            // through the Handler field.
            this.ScriptTag = scriptTag;
            this.LanguageTag = languageSystemTag;
            this.LookupId = lookupId;
            this.Handler = new FilterRecord(scriptTag, languageSystemTag, gpsLookupTables);
        }

        /// <summary>
        /// Writes the handler to a memory stream and keeps the resulting bytes
        /// </summary>
        public void Serialize()
        {
            using MemoryStream ms = new MemoryStream();
            {
                // The handler writes itself into the memory stream. ToArray returns the whole
                // content whatever the Position is, and Length records its size for the offsets
                // the parent writes.
                RecordWriter f = new RecordWriter(ms);
                this.Handler.__n8ee5cf18ef894bfbf5583f73(f);
                ms.Flush();
                ms.Position = 0;


                this.Data = ms.ToArray();
                this.Length = (uint)this.Data.Length;
            }
        }
    }
}
