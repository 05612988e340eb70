/*
 * Serializes the OpenTypeFont held in Source into a font file. BuildTables turns each present
 * table into a TableEntry keyed by tag in ordinal order. WriteTables then lays out a 12-byte
 * header, a 16-byte directory record per entry and the table bodies in the same order, building
 * everything in memory so a field in the CheckpointRecord table can be patched with a whole-file
 * checksum adjustment. AddItem and RemoveItem bracket a write and leave its byte count in Offset,
 * and the flags from SetFontSource decide whether the optional tables are included.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal class FontWriter2 : ContentReader3, ICollectionEditor {
    private PdfElement.SaveFlags flags;
    /// <summary>
    /// Stream position captured by AddItem; RemoveItem subtracts it to get the written length.
    /// </summary>
    private long startPosition;

    public override void Process() {
        WriteFont(Stream);
    }

    /// <summary>
    /// Writes the font tables into the supplied stream.
    /// </summary>
    /// <param name="output">The stream that receives the font data.</param>
    private void WriteFont(Stream output) {
        HeadOffsetSource source = new HeadOffsetSource();
        source.fontData = (OpenTypeFont)Source;

        // Marks the current stream position so RemoveItem can store the font's size in Offset; the
        // item argument is ignored.
        AddItem(null);

        // The sorted dictionary fixes the directory order; the version passed below is the first
        // constant when GetKerning returns zero and the second otherwise.
        SortedDictionary<string, TableEntry> tables = BuildTables(source.fontData, flags);

        // write the table.
        WriteTables(tables, new EntryOffsetFunc(source.GetHeadOffsetValue), source.fontData.GetKerning() == 0
                           ? 0x00010000u
                           : 0x4F54544Fu, output);

        RemoveItem(null);
    }

    /// <summary>
    /// Sets the save flags used when the tables are built.
    /// </summary>
    /// <param name="saveFlags">The save flags to use during the write operation.</param>
    public void SetFontSource(PdfElement.SaveFlags saveFlags) {
        flags = saveFlags;
    }

    #region directory writer
    protected void WriteTables(SortedDictionary<string, TableEntry> tables, EntryOffsetFunc entryOffset, uint version, Stream output) {
        // Everything is assembled here first because the checksum adjustment can only be computed
        // once all bytes exist.
        MemoryStream buffer = new MemoryStream();
        FontWriter3 writer = new FontWriter3(buffer, false);

        try {
            // work out headers.
            int headerSize = sizeof(uint) + // version
                sizeof(ushort) + // numTables
                sizeof(ushort) + // searchRange
                sizeof(ushort) + // entrySelector
                sizeof(ushort); // rangeShift

            // The first table body starts right after the header and directory: 12 bytes plus 16
            // per record (tag, checksum, offset, length), so 10 tables give a starting offset of
            // 172.
            uint offset = (uint)(headerSize + (sizeof(uint) + sizeof(uint) + sizeof(uint) + sizeof(uint)) * tables.Count);

            FileHeader header = CellHelper.CreateBitInfo(tables.Count, version);

            writer.WriteTag(header.GetId());
            writer.WriteUInt16((ushort)tables.Count);
            writer.WriteUInt16(header.GetMinor());
            writer.WriteUInt16(header.GetBuild());
            writer.WriteUInt16(header.GetRevision());

            List<string> order = new List<string>(tables.Keys.Count);

            foreach (string key in tables.Keys) {
                TableEntry entry = tables[key];
                // Tags shorter than four characters are space-padded so every directory record
                // stays 16 bytes.
                string tag = PadTag(entry.Tag);
                writer.WriteAscii(tag);
                writer.WriteTag(entry.Checksum);
                writer.WriteTag(offset);
                writer.WriteTag(entry.Length);

                // Offsets advance by the real byte count of Data, not the declared Length, with no
                // alignment padding, so each offset points exactly where the body loop below
                // writes that table.
                offset += (uint)entry.Data.Length;

                order.Add(key);
            }

            // Stays zero when no CheckpointRecord table exists; a real position can never be zero
            // because the header precedes all bodies.
            long checksumPosition = 0;

            foreach (string key in order) {
                TableEntry entry = tables[key];

                if (entry.Tag == CheckpointRecord.Kind()) {
                    // The patched field lies at the table's start in the buffer plus the
                    // delegate's result, which both helper classes take from the edct table's
                    // PayloadLength.
                    checksumPosition = writer.GetPosition() + entryOffset(entry);
                }

                writer.WriteBytes(entry.Data);
            }

            buffer.Close();

            byte[] data = buffer.ToArray();
            if (checksumPosition != 0) {
                // The field is cleared before summing so its old value cannot affect the checksum;
                // the stored value is the constant minus the sum over the whole file.
                for (int i = 0; i < 4; i++) data[checksumPosition + i] = 0;
                uint adjustment = 0xB1B0AFBAu - DataBlock7.ComputeChecksum(data);
                // A MemoryStream over the existing array writes into that same array, so data
                // holds the adjustment when it is copied to output.
                using (MemoryStream patch = new MemoryStream(data)) {
                    patch.Position = checksumPosition;

                    using (var patchWriter = new FontWriter3(patch, false)) {
                        patchWriter.WriteUInt32(adjustment);
                    }
                    patch.Close();
                }
            }

            // store the stream.
            output.Write(data, 0, data.Length);
        }
        finally {
            ((IDisposable)writer).Dispose();
        }
    }
    #endregion

    #region directory reader
    protected SortedDictionary<string, TableEntry> BuildTables(OpenTypeFont font, PdfElement.SaveFlags saveFlags) {
        // Ordinal comparison sorts tags by character code, fixing both directory and body order; a
        // tag added twice makes Add throw.
        SortedDictionary<string, TableEntry> tables = new SortedDictionary<string, TableEntry>(new OrdinalTagComparer());

        // Optional tables are loaded only when they report a nonzero length and are added only if
        // loading left nonempty data.
        if (font.GetTables().eddp() != null) {
            if (font.GetTables().eddp().GetLength() != 0) font.GetTables().eddp().Load();
            if (font.GetTables().eddp().efsh != null && font.GetTables().eddp().efsh.Length > 0) AddTable(tables, ShortTableResource.GetTagName(), font.GetTables().eddp()); }


        if (font.GetTables().eddr() != null) {
            if (font.GetTables().eddr().GetLength() != 0) font.GetTables().eddr().Load();
            if (font.GetTables().eddr().Data != null && font.GetTables().eddr().Data.Length > 0) AddTable(tables, PackedBlob.GetName(), font.GetTables().eddr()); }

        // AddTable skips null tables, so these entries appear only when the font has them.
        AddTable(tables, GlyphTableWriter.TableName(), font.GetTables().eddb());
        AddTable(tables, CheckpointRecord.Kind(), font.GetTables().edct());
        AddTable(tables, MetricsTable.DisplayName(), font.GetTables().eddf());
        AddTable(tables, PairTable.GetFormatName(), font.GetTables().eddh());
        AddTable(tables, LocaTable.GetTableTag(), font.GetTables().edcz());
        AddTable(tables, LayoutRecord.GetDisplayName(), font.GetTables().edcx());
        if (font.GetTables().eddt() != null) {
            if (font.GetTables().eddt().GetLength() != 0) font.GetTables().eddt().Load();
            if (font.GetTables().eddt().Payload != null && font.GetTables().eddt().Payload.Length > 0) AddTable(tables, BinaryPayload2.GetTypeName(), font.GetTables().eddt()); }

        AddTable(tables, ResourceTable3.GetTableName(), font.GetTables().edcv());
        AddTable(tables, LookupTable4.GetTableName(), font.GetTables().eddd());
        AddTable(tables, StringTable6.GetTypeLabel(), font.GetTables().eddj());
        AddTable(tables, EncryptionContext.GetKindName(), font.GetTables().eddv());

        // These tables and the named symbol records below are written only with the default flags.
        if (saveFlags == default(PdfElement.SaveFlags)) {
            AddTable(tables, StrokeStyle3.GetTypeName(), font.GetTables().edco());
            AddTable(tables, ContentBinding.GetName(), font.GetTables().edcm());
            AddTable(tables, RowTable.bfbs(), font.GetTables().edck());
        }

        AddCffTable(tables, font.GetTables().eddn());

        AddTable(tables, KernPairTable.GetTableName(), font.GetTables().eddl());
        AddTable(tables, MetricsRecord2.GetTypeDescription(), font.GetTables().eddx());
        AddTable(tables, KerningTable.GetTableName(), font.GetTables().eddz());
        AddTable(tables, ByteBlobRecord.GetTypeName(), font.GetTables().edeb());
        AddTable(tables, GlyphTable3.GetTableTag(), font.GetTables().eded());
        AddTable(tables, FontTable2.GetTableTag(), font.GetTables().edef());

        if (saveFlags == default(PdfElement.SaveFlags)) {
            foreach (NamedSymbolRecord record in font.GetTables().edeh()) {
                TableEntry entry = new TableEntry();
                entry.Tag = record.GetLabel();
                // Records serialize themselves under their own label instead of going through
                // AddTable.
                record.__n101fb28ee1131e2b06ae97b7(out entry.Data, out entry.Length, out entry.Checksum);
                tables.Add(entry.Tag, entry);
            }
        }

        return tables;
    }
    #endregion

    /// <summary>
    /// Writes the font program to the stream.
    /// </summary>
    internal void WriteDefault() {
        var font = Source as OpenTypeFont;
        Stream output = Stream;
        PdfElement.SaveFlags saveFlags = flags;
        var owner = this;
        CellHelper.WriteDocument(font, output, saveFlags, owner);
    }

    internal void SaveStreaming() {
        ModelWriter writer = new ModelWriter(Source as OpenTypeFont, Stream, flags, this);
        writer.WriteArchive();
    }

    internal void WriteWithOffsets() {
        // Same sequence as WriteFont, but writing to the Stream property and taking the patch
        // offset from HeadOffsetReader.
        HeadOffsetReader reader = new HeadOffsetReader();
        reader.fontFile = (OpenTypeFont)Source;
        AddItem(null);
        SortedDictionary<string, TableEntry> tables = BuildTables(reader.fontFile, flags);
        WriteTables(tables, new EntryOffsetFunc(reader.GetHeadOffset), reader.fontFile.GetKerning() == 0 ? 0x00010000u : 0x4F54544Fu, Stream);
        RemoveItem(null);
    }

    void AddTable(SortedDictionary<string, TableEntry> tables, string tag, DataBlock7 table) {
        if (table == null) {
            return;
        }

        TableEntry entry = new TableEntry();
        entry.Tag = tag;
        // Serialize supplies the bytes plus the declared length and checksum that WriteTables
        // copies into the directory.
        table.Serialize(out entry.Data, out entry.Length, out entry.Checksum);
        tables.Add(tag, entry);
    }

    void AddCffTable(SortedDictionary<string, TableEntry> tables, StreamedXmpPacket packet) {
        if (packet == null) return;

        TableEntry entry = new TableEntry();
        entry.Tag = StreamedXmpPacket.GetPacketName();

        var font = Source as OpenTypeFont;
        // A fallback font that is a ScriptSession with unsaved changes replaces the packet's
        // stored bytes; its freshly saved data gets its length and checksum computed here.
        var session = font.GetFallbackFont() as ScriptSession;

        if (session != null && session.IsDirty())
        {
            MemoryStream buffer = new MemoryStream();

            using (buffer) session.Save(buffer);

            byte[] data = buffer.ToArray();

            entry.Data = data;
            entry.Length = (uint)data.Length;
            entry.Checksum = DataBlock7.ComputeChecksum(data);
        }
        else {
            packet.Serialize(out entry.Data, out entry.Length, out entry.Checksum);
        }

        tables.Add(entry.Tag, entry);
    }

    internal static string PadTag(string tag) {
        string value = tag;

        // Example: "abc" becomes "abc "; a tag longer than four characters gives a negative count,
        // which makes the string constructor throw.
        if (value.Length == 4) return value;

        string padding = new string(' ', 4 - value.Length);

        return value + padding;
    }

    public void AddItem(cig item) {
        startPosition = Stream.Position;
    }

    public void RemoveItem(cig item) {
        // Offset receives the bytes written since AddItem, such as the full size of the font after
        // WriteFont.
        Offset = Stream.Position - startPosition;
    }

    internal delegate long EntryOffsetFunc(TableEntry entry);

    /// <summary>
    /// Data is what gets written and advances offsets; Length and Checksum are only copied into the
    /// directory record.
    /// </summary>
    internal sealed class TableEntry {
        public string Tag;
        public byte[] Data;
        public uint Checksum = 0;
        public uint Length = 0;
    }

    private sealed class HeadOffsetReader {
        public OpenTypeFont fontFile;

        internal long GetHeadOffset(TableEntry entry) {
            return fontFile.GetTables().edct().PayloadLength;
        }
    }

    private sealed class OrdinalTagComparer : IComparer<string> {
        public int Compare(string x, string y) {
            return string.CompareOrdinal(x, y);
        }
    }

    private sealed class HeadOffsetSource {
        public OpenTypeFont fontData;

        internal long GetHeadOffsetValue(TableEntry entry) {
            return fontData.GetTables().edct().PayloadLength;
        }
    }
}
