/*
 * Keeps a font's cmap subtables grouped by platform id and platform-specific id, reads them from
 * the font data in Load, and rebuilds the table bytes in Save when the table is modified.
 * Subtables live in a dictionary keyed by a text form of the id pair. Each key holds a list, so
 * several subtables may share one pair. FindUnicodeTable ranks the subtables and caches its pick,
 * and RemoveSubtable drops that cache when it removes the chosen pair. Code edits reach the
 * subtables through small setter objects passed as delegates to the two Apply helpers.
 */
namespace Aspose.Font.TtfTables {
    using Aspose.Font.Ttf;
    using Aspose.Font.TtfCMapFormats;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// CMap table of TrueType/OpenType (Unicode charset and glyphs relation)
    /// </summary>
    public class TtfCMapTable : TtfTableBase
    {
        /// <summary>
        /// Cached result of FindUnicodeTable; it stays null until a suitable subtable is found, and
        /// RemoveSubtable resets it when its pair is removed.
        /// </summary>
        private TtfCMapFormatBaseTable unicodeTable;
        /// <summary>
        /// Builds the dictionary key from the id pair; for example, platform 3 with specific id 1
        /// gives "P3-1".
        /// </summary>
        private string subtableKeyFormat = "P{0}-{1}";
        /// <summary>
        /// Maps each id-pair key to every subtable entry with that pair; adding the same pair twice
        /// appends a second entry instead of replacing the first.
        /// </summary>
        private Dictionary<string, List<SubtableEntry>> subtables = new Dictionary<string, List<SubtableEntry>>();
        /// <summary>
        /// Lets ApplyToPreferredSubtables and ApplyToAllSubtables run one operation over each
        /// selected subtable.
        /// </summary>
        private delegate void SubtableVisitor(TtfCMapFormatBaseTable subtable);


        /// <summary>
        /// Starts with no subtables; they are filled in by Load from the table's offset in the font
        /// data.
        /// </summary>
        internal TtfCMapTable(TableRecord3 record, uint tag, uint length, uint offset)
            : base(record, tag, length, offset)
        { }


        /// <summary>
        /// A table created for a font in memory starts with three format 4 subtables, for the pairs
        /// (0,3), (1,0) and (3,1), which are exactly the pairs ApplyToPreferredSubtables targets.
        /// </summary>
        internal TtfCMapTable(TtfTableRepository repository, TtfFont font)
            : base(repository, font)
        {
            this.AddSubtable(0, 3, 4);
            this.AddSubtable(1, 0, 4);
            this.AddSubtable(3, 1, 4);
        }


        internal void AddSubtable(int platformId, int platformSpecificId, int format)
        {
            SubtableEntry entry = new SubtableEntry((ushort)platformId, (ushort)platformSpecificId, format, this);
            // Creates the list on first use of a key, so callers need not check whether the pair
            // already exists.
            string key = this.GetSubtableKey((ushort)platformId, (ushort)platformSpecificId);
            if (!this.subtables.ContainsKey(key))
            {
                this.subtables[key] = new List<SubtableEntry>();
            }


            this.subtables[key].Add(entry);
        }


        /// <summary>
        /// Pairs a subtable's ids with its table object and with the bytes that Serialize produces
        /// for Save.
        /// </summary>
        internal sealed class SubtableEntry : TtfCMapSubtableDescription
        {
            public byte[] SerializedData;
            public uint SerializedLength;
            public TtfCMapFormatBaseTable Table;


            public SubtableEntry(ushort platformId, ushort platformSpecificId, int format, TtfCMapTable table)
                : base(platformId, platformSpecificId, (ushort)format)
            {
                // Starts every entry with a format 4 table; Load then swaps in the table it
                // actually parsed through SetTable.
                this.Table = new TtfCMapFormat4Table(platformId, platformSpecificId, table);
            }


            public void Serialize()
            {
                // Only format 4 tables are handed this entry as owner before serializing; other
                // formats serialize without it.
                if (this.Table is TtfCMapFormat4Table)
                {
                    this.Table.SetOwner(this);
                }


                // Save reads SerializedLength right after this call to compute the next offset and
                // later writes SerializedData, so this call must come first.
                this.Table.Serialize(out this.SerializedData, out this.SerializedLength);
            }


            public void SetTable(TtfCMapFormatBaseTable table)
            {
                this.Table = table;
            }
        }


        /// <summary>
        /// Holds the two values so that ApplyTo matches SubtableVisitor and adds the code mapping
        /// (First, Second) to each visited subtable.
        /// </summary>
        private sealed class UInt32PairSetter
        {
            public uint First;
            public uint Second;


            internal void ApplyTo(TtfCMapFormatBaseTable fmt)
            {
                fmt.AddCodeMapping(this.First, this.Second);
            }
        }


        /// <summary>
        /// Holds one code so that ApplyTo matches SubtableVisitor and removes that code from each
        /// visited subtable.
        /// </summary>
        private sealed class SingleValueSetter
        {
            public uint Value;


            internal void ApplyTo(TtfCMapFormatBaseTable fmt)
            {
                fmt.RemoveCode(this.Value);
            }
        }


        /// <summary>
        /// Read-only view of a subtable's ids and format; the values are fixed when the object is
        /// constructed.
        /// </summary>
        public abstract class TtfCMapSubtableDescription
        {
            private ushort platformID, platformSpecificID, format;


            internal TtfCMapSubtableDescription(ushort platformID, ushort platformSpecificID, ushort format)
            {
                this.platformID = platformID;
                this.platformSpecificID = platformSpecificID;
                this.format = format;
            }


            public ushort PlatformId
            {
                get
                {
                    return this.platformID;
                }
            }


            public ushort PlatformSpecificId
            {
                get
                {
                    return this.platformSpecificID;
                }
            }


            public ushort Format
            {
                get
                {
                    return this.format;
                }
            }
        }


        /// <summary>
        /// Tag of CMap table
        /// </summary>
        public static string Tag
        { 
            get
            {
                return "cmap";
            }
        }


        /// <summary>
        /// Returns CMap subtables for platform and specific ids
        /// </summary>
        /// <returns>CMap subtables for platform and specific ids</returns>
        public TtfCMapFormatBaseTable[] GetPlatformTables(ushort platformId, ushort platformSpecificId)
        {
            // Returns an empty array rather than null when no subtable has this pair.
            this.EnsureDataLoaded();
            string key = this.GetSubtableKey(platformId, platformSpecificId);
            if (!this.subtables.ContainsKey(key))
            {
                return new TtfCMapFormatBaseTable[0];
            }


            // The result is a new array built from this list, so callers cannot add or remove
            // entries in the table's own list through it.
            SubtableEntry[] descrs = this.subtables[key].ToArray();


            List<TtfCMapFormatBaseTable> res = new List<TtfCMapFormatBaseTable>();
            foreach (SubtableEntry intr in descrs)
            {
                res.Add(intr.Table);
            }


            return res.ToArray();
        }


        /// <summary>
        /// Find the most suitable encoding table to be treated as Unicode mapping
        /// </summary>
        /// <returns>Subtable suitable for Unicode mapping or null on error</returns>
        public TtfCMapFormatBaseTable FindUnicodeTable()
        {
            // A cached pick is returned at once; when nothing qualifies, null is not cached, so
            // each later call scans again.
            this.EnsureDataLoaded();
            if (this.unicodeTable != null)
            {
                return this.unicodeTable;
            }


            TtfCMapFormatBaseTable subtable;


            // Candidates placed first by Insert(0) outrank appended ones, and among those inserted
            // at the front, the last one inserted wins.
            List<TtfCMapFormatBaseTable> orderedSubtables = new List<TtfCMapFormatBaseTable>();
            bool stopSearch = false;


            foreach (string key in this.subtables.Keys)
            {
                foreach (SubtableEntry descriptionInternal in this.subtables[key])
                {
                    subtable = descriptionInternal.Table;
                    switch (subtable.PlatformId)
                    {
                        // Platform 0 subtables are all candidates; specific id 4 goes to the
                        // front, and other specific ids go to the end.
                        case 0:
                            if (subtable.PlatformSpecificId == 4)
                            {
                                orderedSubtables.Insert(0, subtable);
                            }
                            else
                            {
                                orderedSubtables.Add(subtable);
                            }
                            break;
                        case 2:
                            orderedSubtables.Add(subtable);
                            break;
                        // For platform 3, specific ids 0 and 10 go to the front and end the scan,
                        // ids 1 and 4 are appended, and any other id is skipped. Subtables of
                        // platform 1 and of unlisted platforms are never picked.
                        case 3:
                            switch (subtable.PlatformSpecificId)
                            {
                                case 0:
                                    orderedSubtables.Insert(0, subtable);
                                    stopSearch = true;
                                    break;
                                case 1:
                                    orderedSubtables.Add(subtable);
                                    break;
                                // For example, the pairs (1,0), (3,1), (0,4) met in that order
                                // give the list (0,4), (3,1), so (0,4) is chosen. If (3,10)
                                // appears next, it goes in front and the scan stops.
                                case 10:
                                    orderedSubtables.Insert(0, subtable);
                                    stopSearch = true;
                                    break;
                                case 4:
                                    orderedSubtables.Add(subtable);
                                    break;
                            }
                            break;
                        default:
                            break;
                    }
                    // Leaves both the inner and the outer loop, so subtables not yet visited are
                    // never ranked.
                    if (stopSearch)
                    {
                        break;
                    }
                }
                if (stopSearch)
                {
                    break;
                }
            }


            if (orderedSubtables.Count > 0)
            {
                this.unicodeTable = orderedSubtables[0];
            }


            return this.unicodeTable;
        }


        /// <summary>
        /// Adds the mapping to the (0,3), (1,0) and (3,1) subtables only.
        /// </summary>
        internal void ApplyRangeToPreferredSubtables(uint first, uint second)
        {
            UInt32PairSetter applier = new UInt32PairSetter();
            applier.First = first;
            applier.Second = second;


            this.ApplyToPreferredSubtables(new SubtableVisitor(applier.ApplyTo));
        }


        /// <summary>
        /// Removes the code from every subtable, whatever its platform.
        /// </summary>
        internal void ApplyValueToAllSubtables(uint value)
        {
            SingleValueSetter setter = new SingleValueSetter();
            setter.Value = value;
            this.ApplyToAllSubtables(new SubtableVisitor(setter.ApplyTo));
        }


        internal override void Prepare(BinaryFontReader fileReader)
        {
            base.Prepare(fileReader);
        }


        internal override void Load(BinaryFontReader fileReader)
        {
            base.Load(fileReader);


            // A table already changed in memory keeps its subtables and is not parsed again from
            // the file.
            if (this.IsModified())
            {
                return;
            }


            fileReader.SeekTo(this.Offset);


            fileReader.ReadUInt16(); // version
            // The header is two 16-bit fields, followed by one 8-byte record per subtable:
            // platform id, specific id and a 32-bit offset measured from the start of this table.
            ushort numTables = fileReader.ReadUInt16(); // numberOfSubtables


            for (int i = 0; i < numTables; i++)
            {
                ushort platformId = fileReader.ReadUInt16();
                ushort platformSpecificId = fileReader.ReadUInt16();
                uint subtableOffset = fileReader.ReadUInt32();


                // The subtable body is read at its offset, and the reader then returns here so
                // that the next 8-byte record is read in sequence.
                long saveedPos = fileReader.GetPosition();
                fileReader.SeekTo(this.Offset + subtableOffset);
                ushort format = fileReader.ReadUInt16();


                // For formats above 6, one more 16-bit field is consumed before ReadData, so those
                // readers start four bytes past the subtable start instead of two.
                if (format > 6)
                {
                    fileReader.ReadUInt16(); // length of subtable
                }


                TtfCMapFormatBaseTable t = null;


                // Formats other than 0, 2, 4, 6, 8, 10 and 12 leave t null, and those subtables
                // are skipped and not kept.
                switch (format)
                {
                    case 0:
                        t = new TtfCMapFormat0Table(platformId, platformSpecificId, this);
                        break;
                    case 2:
                        t = new TtfCMapFormat2Table(platformId, platformSpecificId, this);
                        break;
                    case 4:
                        t = new TtfCMapFormat4Table(platformId, platformSpecificId, this);
                        break;
                    case 6:
                        t = new TtfCMapFormat6Table(platformId, platformSpecificId, this);
                        break;
                    case 8:
                        t = new TtfCMapFormat8Table(platformId, platformSpecificId, this);
                        break;
                    case 10:
                        t = new TtfCMapFormat10Table(platformId, platformSpecificId, this);
                        break;
                    case 12:
                        t = new TtfCMapFormat12Table(platformId, platformSpecificId, this);
                        break;
                }


                if (t != null)
                {
                    t.ReadData(fileReader);


                    // The entry's default format 4 table is replaced with the parsed table, while
                    // the entry's Format records the format read from the file.
                    SubtableEntry descriptionInternal = new SubtableEntry(platformId, platformSpecificId, format, this);
                    descriptionInternal.SetTable(t);
                    string description = this.GetSubtableKey(platformId, platformSpecificId);
                    if (!this.subtables.ContainsKey(description))
                    {
                        this.subtables[description] = new List<SubtableEntry>();
                    }


                    this.subtables[description].Add(descriptionInternal);
                }


                fileReader.SeekTo(saveedPos);
            }
        }


        /// <summary>
        /// When unmodified, the base class writes the bytes as they were; otherwise the header, the
        /// records and the bodies are rebuilt from the subtables.
        /// </summary>
        internal override void Save(out byte[] data, out uint length, out uint checksum)
        {
            if (this.IsModified())
            {
                using (MemoryStream stream = new MemoryStream())
                using (BigEndianWriter writer = new BigEndianWriter(stream, true))
                {
                    // Orders the entries by key so the output is the same every time.
                    // Subtables sharing one platform pair keep their order within that key.
                    List<SubtableEntry> list = new List<SubtableEntry>();
                    SortedList<string, List<SubtableEntry>> hlp = new SortedList<string, List<SubtableEntry>>();
                    foreach (string key in this.subtables.Keys)
                    {
                        hlp.Add(key, this.subtables[key]);
                    }


                    foreach (string key in hlp.Keys)
                    {
                        list.AddRange(hlp[key]);
                    }


                    // Subtables are written in this key order, and within one key in list order.
                    SubtableEntry[] internalSubtables = list.ToArray();
                    writer.WriteUInt16(0); // version
                    // The count is cast to 16 bits, the width of this header field.
                    writer.WriteUInt16((ushort)internalSubtables.Length); // Number of subtables


                    int dataOffset = 0;
                    for (int i = 0; i < internalSubtables.Length; i++)
                    {
                        // Serializing inside this loop gives each subtable's length before the
                        // next subtable's offset is computed.
                        internalSubtables[i].Serialize();
                        writer.WriteUInt16(internalSubtables[i].PlatformId);
                        writer.WriteUInt16(internalSubtables[i].PlatformSpecificId);
                        // Offsets count from the table start, past the 4-byte header and 8 bytes
                        // per record. For 3 subtables of lengths 40, 262 and 50, this gives
                        // offsets 28, 68 and 330.
                        uint offset = (uint)(4 + internalSubtables.Length * 8 + dataOffset);
                        writer.WriteUInt32Copy(offset);
                        dataOffset += (int)internalSubtables[i].SerializedLength;
                    }


                    // Bodies are written in the same order as the records, so each body begins at
                    // the offset its record gives.
                    for (int i = 0; i < internalSubtables.Length; i++)
                    {
                        writer.WriteBytes(internalSubtables[i].SerializedData);
                    }


                    this.ReturnAndUpdate(writer, stream, out data, out length, out checksum);
                }
            }
            else
            {
                base.Save(out data, out length, out checksum);
            }
        }


        private string GetSubtableKey(ushort platformId, ushort platformSpecificId)
        {
            return string.Format(this.subtableKeyFormat, platformId, platformSpecificId);
        }


        /// <summary>
        /// Removes every subtable with this pair and returns false, without marking the table
        /// modified, when the pair is absent.
        /// </summary>
        internal bool RemoveSubtable(ushort platformId, ushort platformSpecificId)
        {
            string key = this.GetSubtableKey(platformId, platformSpecificId);
            if (!this.subtables.ContainsKey(key))
            {
                return false;
            }


            this.subtables.Remove(key);
            // Clears the cached choice if it belongs to the removed pair, so that the next
            // FindUnicodeTable call ranks the remaining subtables.
            if (this.unicodeTable != null && this.unicodeTable.PlatformId == platformId && this.unicodeTable.PlatformSpecificId == platformSpecificId)
            {
                this.unicodeTable = null;
            }


            // Marks the table modified so that Save rebuilds the bytes rather than copying the old
            // ones.
            this.NotifyModified(true);
            return true;
        }


        /// <summary>
        /// Returns the entries themselves, viewed through their description base type, in
        /// dictionary order.
        /// </summary>
        public TtfCMapSubtableDescription[] GetAllSubtables()
        {
            this.EnsureDataLoaded();
            List<TtfCMapSubtableDescription> ret = new List<TtfCMapSubtableDescription>();
            foreach (string key in this.subtables.Keys)
            {
                foreach (SubtableEntry description in this.subtables[key])
                {
                    ret.Add(description);
                }
            }
            return ret.ToArray();
        }


        private void ApplyToPreferredSubtables(SubtableVisitor action)
        {
            foreach (string key in this.subtables.Keys)
            {
                foreach (SubtableEntry subtable in this.subtables[key])
                {
                    if (
                        (subtable.PlatformId == 0 && subtable.PlatformSpecificId == 3) ||
                        (subtable.PlatformId == 1 && subtable.PlatformSpecificId == 0) ||
                        (subtable.PlatformId == 3 && subtable.PlatformSpecificId == 1))
                    {
                        action(subtable.Table);
                    }
                }
            }
        }


        private void ApplyToAllSubtables(SubtableVisitor action)
        {
            foreach (string key in this.subtables.Keys)
            {
                foreach (SubtableEntry subtable in this.subtables[key])
                {
                    action(subtable.Table);
                }
            }
        }
    }
}
