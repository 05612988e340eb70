/*
 * Serializes a TtfFont's tables into a buffer that starts with the 'wOFF' signature.
 * CollectEntries saves each table into a TableEntry, fixing its length and compressing it when
 * that helps. BuildFont then sizes the buffer and writes a 44-byte header, one 20-byte record per
 * table and the table data. WriteDirectory and WriteTableData walk the entries in the same order
 * with the same 4-byte alignment, which is what makes each record's offset point at its data. The
 * head table is required, and the flavor comes from the metrics record or, when there is none,
 * from one built from the table count.
 */
using System;
using System.Collections.Generic;
using Aspose.Font.Exceptions;
using Aspose.Font.Ttf;
using Aspose.Font.TtfTables;

/// <summary>
/// Packs the tables of a TrueType font into a WOFF file.
/// </summary>
internal sealed class FontFileBuilder
{
    /// <summary>
    /// When true, tables shorter than 100 bytes and the one tag tested in SetEntryData are stored
    /// raw; when false, compression is tried on every table.
    /// </summary>
    protected bool compressTables;

    private Aspose.Font.Font.TableSaveMode saveMode;

    public FontFileBuilder(Aspose.Font.Font.TableSaveMode saveMode)
    {
        this.saveMode = saveMode;
    }

    public FontBuffer BuildFont(TtfFont font)
    {
        List<FontFileBuilder.TableEntry> entries = CollectEntries(font);
        // Example: three tables storing 5, 8 and 12 bytes give 44 + 3*20 + 28 = 132, since the
        // data size pads 5 to 8, then 16, then 28.
        int totalSize = 44 + GetDirectorySize(entries) + GetDataSize(entries);

        TtfHeadTable headTable = font.TtfTables.HeadTable;
        if (headTable == null)
        {
            throw new FontNotSupportedOperationException(StringDecoder.GetString(1905188056));
        }

        MetricsRecord metrics = font.TtfTables.GetMetricsRecord();
        if (metrics == null)
        {
            int tableCount = font.TtfTables.Tables.Keys.Count;
            if (tableCount == 0)
            {
                throw new FontNotSupportedOperationException(StringDecoder.GetString(1905187362));
            }

            // Without a metrics record, a fallback record is built from the table count, so a font
            // with no tables is rejected just above.
            metrics = FontMetricsHelper.CreateGlyphEntry(tableCount, 65536u);
        }

        FontBuffer buffer = FontBuffer.Create(totalSize);
        int offset = 0;
        // Each writer returns the bytes it used, so the sections start at 0, 44 and 44 + 20 *
        // table count.
        offset += WriteHeader(buffer, offset, entries, (int)metrics.GetId(), totalSize, GetMajorVersion(headTable), GetMinorVersion(headTable));
        offset += WriteDirectory(buffer, offset, entries);
        offset += WriteTableData(buffer, offset, entries);
        return buffer;
    }

    private static int GetMajorVersion(TtfHeadTable headTable)
    {
        // The revision is split into 16-bit halves; for example 0x00020005 gives major 2 and minor
        // 5.
        return ((int)headTable.FontRevision >> 16) & 0xFFFF;
    }

    private static int GetMinorVersion(TtfHeadTable headTable)
    {
        return (int)headTable.FontRevision & 0xFFFF;
    }

    private static int Align4(int value)
    {
        // Rounds up to a multiple of 4, for example 13 to 16, while 16 stays 16.
        return (value + 3) & -4;
    }

    private static int GetDirectorySize(List<FontFileBuilder.TableEntry> entries)
    {
        int entrySize = 20;
        return entrySize * entries.Count;
    }

    private static int GetDataSize(List<FontFileBuilder.TableEntry> entries)
    {
        int size = 0;
        foreach (FontFileBuilder.TableEntry entry in entries)
        {
            // GetPaddedLength returns the stored byte count without padding, so alignment is added
            // here after each table.
            size += entry.GetPaddedLength();
            size = Align4(size);
        }
        return size;
    }

    private static int WriteHeader(FontBuffer buffer, int offset, List<FontFileBuilder.TableEntry> entries, int flavor, int length, int majorVersion, int minorVersion)
    {
        int position = offset;
        // 'wOFF' signature.
        position += buffer.WriteUInt32(position, 0x774F4646L);
        // The flavor is the id of the metrics record chosen in BuildFont.
        position += buffer.WriteUInt32(position, flavor);
        position += buffer.WriteUInt32(position, length);
        position += buffer.WriteUInt16(position, entries.Count);
        position += buffer.WriteUInt16(position, 0);
        // Total size of the uncompressed font: the original table lengths, each rounded up to 4
        // bytes, plus the 12-byte header and 16-byte table records.
        position += buffer.WriteUInt32(position, GetOriginalDataSize(entries) + GetSfntDirectorySize(entries));
        position += buffer.WriteUInt16(position, 1);
        position += buffer.WriteUInt16(position, 1);
        position += buffer.WriteUInt32(position, 0L);
        position += buffer.WriteUInt32(position, 0L);
        position += buffer.WriteUInt32(position, 0L);
        position += buffer.WriteUInt32(position, 0L);
        position += buffer.WriteUInt32(position, 0L);
        // The fields above add up to 4+4+4+2+2+4+2+2+5*4 = 44 bytes, and this fixed size is what
        // BuildFont reserves.
        return 44;
    }

    private static int GetSfntDirectorySize(List<FontFileBuilder.TableEntry> entries)
    {
        int headerSize = 12;
        int entrySize = 16;
        // For example, three tables need 12 + 3*16 = 60 bytes.
        return headerSize + entrySize * entries.Count;
    }

    private static int GetOriginalDataSize(List<FontFileBuilder.TableEntry> entries)
    {
        int size = 0;
        foreach (FontFileBuilder.TableEntry entry in entries)
        {
            // GetOffset holds the table's uncompressed length, stored there by FillEntry, not a
            // position in the file.
            size += (int)entry.GetOffset();
            size = Align4(size);
        }
        return size;
    }

    private static int WriteDirectory(FontBuffer buffer, int offset, List<FontFileBuilder.TableEntry> entries)
    {
        int position = offset;
        // With offset 44 and 20-byte records this is already a multiple of 4, and it must equal
        // the start that WriteTableData computes or the records would point at the wrong bytes.
        int dataOffset = Align4(offset + GetDirectorySize(entries));
        foreach (FontFileBuilder.TableEntry entry in entries)
        {
            position += entry.WriteRecord(buffer, dataOffset, position);
            dataOffset += entry.GetPaddedLength();
            dataOffset = Align4(dataOffset);
        }
        // Returns the computed size, not the distance moved, which matches because WriteRecord
        // always reports 20.
        return GetDirectorySize(entries);
    }

    private static int WriteTableData(FontBuffer buffer, int offset, List<FontFileBuilder.TableEntry> entries)
    {
        int position = Align4(offset);
        foreach (FontFileBuilder.TableEntry entry in entries)
        {
            position += entry.WriteData(buffer, position);
            position = Align4(position);
        }
        // The count includes the padding after the last table, matching GetDataSize.
        return position - offset;
    }

    private List<FontFileBuilder.TableEntry> CollectEntries(TtfFont font)
    {
        List<FontFileBuilder.TableEntry> entries = new List<FontFileBuilder.TableEntry>();
        // Entries follow the key order of the table dictionary; in Full mode the extra string
        // tables are added after them.
        foreach (string tag in font.TtfTables.Tables.Keys)
        {
            FontFileBuilder.TableEntry entry = new FontFileBuilder.TableEntry();
            TtfTableBase table = font.TtfTables.Tables[tag];
            FillEntry(entry, table, tag);
            entries.Add(entry);
        }

        if (saveMode == Aspose.Font.Font.TableSaveMode.Full)
        {
            foreach (StringTtfTable stringTable in font.TtfTables.GetExtraTables())
            {
                FontFileBuilder.TableEntry entry = new FontFileBuilder.TableEntry();
                // An extra table's text is used as its tag.
                FillEntry(entry, stringTable, stringTable.GetText());
                entries.Add(entry);
            }
        }
        return entries;
    }

    private void FillEntry(FontFileBuilder.TableEntry entry, TtfTableBase table, string tag)
    {
        // The tag string is packed into an int by ToTag and stored that way in the record.
        int tagValue = FontMetricsHelper.ToTag(tag);
        entry.SetTag(tagValue);

        uint length;
        uint checksum;
        byte[] data;
        table.Save(out data, out length, out checksum);
        if (length != data.Length)
        {
            // Array.Resize pads with zero bytes when the chosen length is longer and truncates
            // when it is shorter.
            length = ResolveLength(length, data, table, tag);
            Array.Resize(ref data, (int)length);
        }

        entry.SetOffset((int)length);
        entry.SetChecksum(checksum);
        SetEntryData(entry, (int)length, data, tagValue);
    }

    private uint ResolveLength(uint length, byte[] data, TtfTableBase table, string tag)
    {
        if (tag == StringDecoder.GetString(1905221579)
            && table is TtfLocaTable
            && table.TtfTables.HeadTable.IndexToLocFormat == 0)
        {
            // With format 0 the table holds NumGlyphs + 1 two-byte entries; for example a declared
            // length of 202 with 100 glyphs is kept, and the data is padded to it.
            if (table.TtfTables.MaxpTable.NumGlyphs == length / 2u - 1u)
            {
                return length;
            }
        }

        // In every other case the real data length wins, so the resize in FillEntry changes
        // nothing.
        return (uint)data.Length;
    }

    private void SetEntryData(FontFileBuilder.TableEntry entry, int length, byte[] data, int tag)
    {
        if (compressTables)
        {
            if (length < 100 || tag == FontMetricsHelper.ToTag(StringDecoder.GetString(1905221579)))
            {
                entry.SetData(data);
                return;
            }
        }

        byte[] compressed = ByteCodec.Compress(data);
        // Compressed bytes are kept only when strictly smaller than the original; for example 480
        // for a 500-byte table, while 500 or more keeps the raw data.
        entry.SetData(compressed.Length >= length ? data : compressed);
    }

    /// <summary>
    /// Holds one table's record values and its stored bytes; the offset field holds the
    /// uncompressed length.
    /// </summary>
    private sealed class TableEntry
    {
        private long tag;

        private long offset;

        private long checksum;

        private byte[] data;

        public void SetTag(int tag)
        {
            this.tag = tag;
        }

        public void SetOffset(int offset)
        {
            this.offset = offset;
        }

        public void SetChecksum(long checksum)
        {
            this.checksum = checksum;
        }

        public void SetData(byte[] data)
        {
            this.data = data;
        }

        public int GetPaddedLength()
        {
            // Returns the raw byte count; callers add the 4-byte padding.
            return data.Length;
        }

        public long GetOffset()
        {
            return offset;
        }

        /// <summary>
        /// Writes tag, data offset, stored length, uncompressed length and checksum as five 32-bit
        /// values, 20 bytes in all.
        /// </summary>
        public int WriteRecord(FontBuffer buffer, int dataOffset, int position)
        {
            int current = position;
            current += buffer.WriteUInt32(current, tag);
            current += buffer.WriteUInt32(current, dataOffset);
            current += buffer.WriteUInt32(current, data.Length);
            current += buffer.WriteUInt32(current, offset);
            current += buffer.WriteUInt32(current, checksum);
            return 20;
        }

        public int WriteData(FontBuffer buffer, int position)
        {
            if (data.Length == 0)
            {
                // Empty data writes nothing and leaves the position unchanged.
                return 0;
            }

            buffer.WriteBytes(position, data, 0, data.Length);
            return GetPaddedLength();
        }
    }
}
