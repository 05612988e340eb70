/*
 * Serializes the source font's tables into a compressed font file. Each table's data is appended
 * to one stream while its directory entry goes to a separate big-endian stream, and two particular
 * tables are held back and written last. The data is then compressed as a whole, and the header,
 * directory, compressed data and zero padding are written out in that order.
 */
using System.IO;
using Aspose.Font.Exceptions;
using Aspose.Font.TtfTables;

internal class TableWriterBase : FontTableWriter {
    public virtual void WriteFontFile() {
        bool containsGdef = false;
        bool containsGpos = false;

        OffsetHolder sfnt = new OffsetHolder();
        sfnt.SetTag(0x774F4632u); // "wOF2"

        // Starts as the table map count, rises for each extra table written, and drops when only
        // one deferred table exists, so it ends equal to the number of directory entries.
        int numTables = SourceFont.TtfTables.TableMap.Keys.Count;

        MetricsRecord header = SourceFont.TtfTables.FindMetricsRecord();
        // When no metrics record exists, one is built from the table count; an empty table map
        // leaves nothing to build from, so it throws.
        if (header == null)
        {
            if (numTables == 0)
            {
                throw new FontNotSupportedOperationException(StringDecoder.GetString(1905187362));
            }

            header = FontMetricsHelper.CreateGlyphEntry(numTables, 65536u);
        }
        sfnt.SetLength(header.GetId());

        WriteZeroedFields(sfnt);

        byte[] tablesBytes;
        byte[] headerBytes;
        uint tablesTotalLength = 0;
        using(MemoryStream tablesStream = new MemoryStream())
        using(var offsetsStream = new MemoryStream())
        using(var offsetsWriter = new BigEndianWriter(offsetsStream, false))
        {
            //similar tables put in the end
            foreach (string tableName in SourceFont.TtfTables.TableMap.Keys)
            {
                // The two tables matched here are only flagged, not written, so that
                // WriteDeferredTables can place them after every other table.
                if (tableName == StringDecoder.GetString(1905221564))
                {
                    containsGdef = true;
                    continue;
                }
                if (tableName == StringDecoder.GetString(1905221579))
                {
                    containsGpos = true;
                    continue;
                }
                FontTableWriter.GlyphRecord tableWrapper = CreateEntry(tablesStream, SourceFont.TtfTables.TableMap[tableName], tableName);
                WriteEntry(tableWrapper, offsetsWriter);
                // Sums the uncompressed table lengths for the size field set after the loop.
                tablesTotalLength += tableWrapper.GetFirstOffset();
            }
            if (FontContext == 0)
            {
                foreach (StringTtfTable extender in SourceFont.TtfTables.GetExtraTables())
                {
                    if (!IsTableSkipped(extender.GetText()))
                    {
                        FontTableWriter.GlyphRecord tableWrapper = CreateEntry(tablesStream, extender, extender.GetText());
                        WriteEntry(tableWrapper, offsetsWriter);
                        tablesTotalLength += tableWrapper.GetFirstOffset();
                        numTables++;
                    }
                }
            }

            if (containsGdef && containsGpos)
                WriteDeferredTables(tablesStream, offsetsWriter, ref tablesTotalLength);
            else if (containsGdef || containsGpos)
                numTables--;

            tablesStream.Close();
            offsetsStream.Close();
            tablesBytes = tablesStream.ToArray();
            headerBytes = offsetsStream.ToArray();
		}

		sfnt.SetIndex((uint) numTables);
		tablesBytes = ByteCodec.Compress(tablesBytes, tablesBytes.Length);
		sfnt.SetOffset2((uint)tablesBytes.Length);

        // The value is twelve header bytes, plus sixteen per table, plus the uncompressed table
        // data; for example, 3 tables totalling 1000 bytes gives 12+48+1000=1060.
        sfnt.SetChecksum((uint)(12 + 16 * numTables + (long)tablesTotalLength));
        int headerLength = 48 + headerBytes.Length + tablesBytes.Length;
        // Rounds the file up to a multiple of four: 48+30+101=179 leaves 3, so 1 zero byte is
        // added and the stored total is 180.
        int pad = headerLength%4;
        int alignment = pad == 0 ? 0 : 4 - pad;

        sfnt.SetOffset((uint)(headerLength + alignment));
		using (BigEndianWriter writer = new BigEndianWriter(OutputStream, false)) {
            WriteHeader(sfnt, writer);
            OutputStream.Write(headerBytes, 0, headerBytes.Length);
            OutputStream.Write(tablesBytes, 0, tablesBytes.Length);
            if (alignment != 0)
            {
                var padArr = new byte[alignment];
                OutputStream.Write(padArr, 0, alignment);
            }
        }
    }

    protected virtual void WriteDeferredTables(MemoryStream tablesStream, BigEndianWriter offsetsWriter, ref uint tablesTotalLength)
    {
        // Written in a fixed order after all other tables, so their data and directory entries
        // come last.
        FontTableWriter.GlyphRecord tableWrapper = CreateEntry(tablesStream, SourceFont.TtfTables.TableMap[StringDecoder.GetString(1905221564)], StringDecoder.GetString(1905221564));
        WriteEntry(tableWrapper, offsetsWriter);
        tablesTotalLength += tableWrapper.GetFirstOffset();

        tableWrapper = CreateEntry(tablesStream, SourceFont.TtfTables.TableMap[StringDecoder.GetString(1905221579)], StringDecoder.GetString(1905221579));
        WriteEntry(tableWrapper, offsetsWriter);
        tablesTotalLength += tableWrapper.GetFirstOffset();
    }

    protected override FontTableWriter.GlyphRecord CreateEntry(System.IO.MemoryStream tablesStream, TtfTableBase table, string tableName)
    {
        FontTableWriter.GlyphRecord wrapper = new FontTableWriter.GlyphRecord();

        byte[] tableData;
        uint tableLength;
        uint bodyLength;

            table.Serialize(out tableData, out tableLength, out bodyLength);

            var len = (uint)tableData.Length;

            // The actual serialized byte count overrides the reported length, so the directory
            // matches the bytes appended.
            if (tableLength != len)
                tableLength = len;

            var tag = GetTagIndex(tableName);
            if (tag == 63)
            {
                wrapper.SetDataOffset((uint)FontMetricsHelper.ToTag(tableName));
            }

            if (tableName == StringDecoder.GetString(1905221564) || tableName == StringDecoder.GetString(1905221579))
            {
                // ORs 0xC0 (bits 7 and 6) into the flags of the two deferred tables only.
                tag |= (1 << 7) + (1 << 6);}

            wrapper.SetFlags(tag);
            wrapper.SetFirstOffset(tableLength);

            // Data is appended in call order, so the order of CreateEntry calls fixes both the
            // data layout and the directory order.
            tablesStream.Write(tableData, 0, tableData.Length);

            return wrapper;
    }

    /// <summary>
    /// Returns false here, so every extra table is written unless a subclass overrides this.
    /// </summary>
    protected virtual bool IsTableSkipped(string tableName)
    {
        return false;
    }
}
