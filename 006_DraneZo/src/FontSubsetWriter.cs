/*
 * Splits an OpenType font into byte chunks no larger than a set limit and appends them to a
 * caller-owned list. Process gathers serialized tables into an ordinal-sorted dictionary through
 * CollectTables. WriteTableDirectory then writes the header and table directory into a first
 * stream and the table bodies into further streams, starting a new chunk whenever the next table
 * would pass the limit. The glyph table is instead split glyph by glyph through WriteGlyphData,
 * which reads each glyph's bytes using the loca offsets. After every chunk is added, four bytes
 * inside the checkpoint record's chunk are set to zero.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class FontSubsetWriter : FontWriter2
{
    /// <summary>
    /// Caller-owned output list; chunks are appended in file order and never removed.
    /// </summary>
    private IList<byte[]> _streams;
    private bool _isMMType1;
    /// <summary>
    /// Byte limit per chunk; the constructor replaces this default with its argument.
    /// </summary>
    private int _maxStreamSize = 32767;

    public FontSubsetWriter(PdfElement font, IList<byte[]> streams, int maxStreamSize)
    {
        Source = font;
        _streams = streams;
        SetFontSource(PdfElement.SaveFlags.OpenTypeFontV3);
        _maxStreamSize = maxStreamSize;
        // When GetKerning reports Type1, Source becomes the TrueType attachment and the flag is
        // set, so every later table read uses that attached form.
        if (((OpenTypeFont)font).GetKerning() == FontFormat2.Type1)
        {
            Source = font.Attach(FontFormat.TrueType);
            _isMMType1 = true;
        }
    }

    public override void Process()
    {
        TableContext tableInfo = new TableContext();
        tableInfo.Font = (OpenTypeFont)Source;
        SortedDictionary<string, FontWriter2.TableEntry> tables = CollectTables(tableInfo.Font);
        // Tables come back sorted by tag, and the context's offset function gives the checkpoint
        // record's payload length as the position of the bytes to clear.
        WriteTableDirectory(tables, new FontWriter2.EntryOffsetFunc(tableInfo.GetTableOffset), 0x00010000);
    }

    protected void WriteTableDirectory(SortedDictionary<string, FontWriter2.TableEntry> tables, FontWriter2.EntryOffsetFunc offsetFunc, uint version)
    {
        MemoryStream currentStream = new MemoryStream();
        FontWriter3 writer = new FontWriter3(currentStream, false);
        // Table data begins after a 12-byte header and one 16-byte record per table; with 10
        // tables the first table starts at byte 172.
        uint offset = (uint)(16 * tables.Count + 12);
        FileHeader header = CellHelper.CreateBitInfo(tables.Count, version);
        writer.WriteTag(header.GetId());
        writer.WriteUInt16((ushort)tables.Count);
        writer.WriteUInt16(header.GetMinor());
        writer.WriteUInt16(header.GetBuild());
        writer.WriteUInt16(header.GetRevision());

        // Keys are kept in directory order so the second pass writes bodies in the same sequence
        // the offsets assumed.
        List<string> keys = new List<string>(tables.Keys.Count);
        foreach (string key in tables.Keys)
        {
            FontWriter2.TableEntry entry = tables[key];
            string tag = entry.Tag;
            if (tag == StringDecoder2.GetString(1580466415))
            {
                tag = StringDecoder2.GetString(1580594259);
            }
            // Tags that are not four characters long get a fixed suffix appended before writing.
            tag = tag.Length == 4 ? tag : string.Concat(tag, StringDecoder2.GetString(1580706615));
            writer.WriteAscii(tag);
            writer.WriteTag(entry.Checksum);
            writer.WriteTag(offset);
            writer.WriteTag(entry.Length);
            // Offsets advance by each body's data length, so the bodies must follow one another
            // with no gaps when the chunks are joined.
            offset += (uint)entry.Data.Length;
            keys.Add(key);
        }

        long zeroOffset = 0L;
        int streamIndex = -1;
        OpenTypeFont font = (OpenTypeFont)Source;
        foreach (string key in keys)
        {
            FontWriter2.TableEntry entry = tables[key];
            // The glyph table closes the current chunk, is emitted in its own chunks, and a fresh
            // stream follows it.
            if (StringDecoder2.GetString(1580594183).Equals(entry.Tag))
            {
                _streams.Add(currentStream.ToArray());
                WriteGlyphData(font, entry.Data.Length);
                currentStream = new MemoryStream();
                writer = new FontWriter3(currentStream, true);
            }
            else
            {
                // A table that would push the chunk past the limit goes into a new chunk; one
                // table larger than the limit still stays whole.
                if (currentStream.Length + entry.Data.Length > _maxStreamSize)
                {
                    _streams.Add(currentStream.ToArray());
                    currentStream = new MemoryStream();
                    writer = new FontWriter3(currentStream, true);
                }
                // streamIndex is the index the current chunk will get once added, and zeroOffset
                // is the writer's position plus the checkpoint payload length.
                if (entry.Tag == CheckpointRecord.Kind())
                {
                    streamIndex = _streams.Count;
                    zeroOffset = writer.GetPosition() + offsetFunc(entry);
                }
                writer.WriteBytes(entry.Data);
            }
        }
        _streams.Add(currentStream.ToArray());

        // Example: if the checkpoint record starts at position 100 of its chunk and its payload
        // length is 8, bytes 108 to 111 of that chunk are set to zero.
        if (zeroOffset != 0L && streamIndex >= 0)
        {
            byte[] data = _streams[streamIndex];
            for (int i = 0; i < 4; i++)
            {
                data[(int)(zeroOffset + i)] = 0;
            }
        }
    }

    /// <summary>
    /// Copies each glyph's bytes in glyph order into chunks under the limit, cuts only between
    /// glyphs so each emitted chunk has an even length, and returns the number of bytes written
    /// including padding.
    /// </summary>
    private int WriteGlyphData(OpenTypeFont font, int expectedLength)
    {
        LocaTable.OffsetsList offsets = font.GetTables().GetLocaTable().GetOffsets();
        GlyphTableWriter glyphTable = font.GetTables().GetGlyphTable();
        List<int> offsetSizes = new List<int>();
        MemoryStream currentStream = new MemoryStream();
        FontWriter3 currentSubsetDS = new FontWriter3(currentStream, true);
        int subsetLength = 0;
        StreamSource2 source = null;

        // When the loca table owns its source, glyph bytes come from the glyph table's cached
        // copy, and a failure there is rethrown naming the font; otherwise they are read from the
        // container's stream.
        if (font.GetTables().GetLocaTable().GetOwnsSource())
        {
            try
            {
                source = glyphTable.GetCachedTable();
            }
            catch (Exception)
            {
                throw new Exception(StringDecoder2.GetString(1580466400) + GetSource().Author() + StringDecoder2.GetString(1580466423));
            }
        }
        else
        {
            source = glyphTable.GetContainer().GetStreamSource();
        }

        BigEndianReader reader = new BigEndianReader(source);
        // Entry i and entry i + 1 of the offsets are read, so the list needs Depth() + 1 entries.
        for (long charID = 0; charID < font.Depth(); charID++)
        {
            // Masking reads the offsets as unsigned 32-bit values.
            long offsetStart = offsets[(int)charID] & 0xFFFFFFFFL;
            long offsetEnd = offsets[(int)charID + 1] & 0xFFFFFFFFL;
            int dif = (int)(offsetEnd - offsetStart);
            // Glyphs whose start and end offsets match have no outline data and add nothing.
            if (Math.Abs(dif) <= 0)
            {
                continue;
            }

            reader.Seek(glyphTable.GetLength() + offsetStart);
            byte[] currentCharr = reader.ReadBytes(dif);

            // Trailing whole glyphs are moved into the next chunk until the part left behind has
            // an even length.
            if (currentStream.Length + currentCharr.Length > _maxStreamSize)
            {
                int cutDif = 0;
                int ind1 = 0;
                // Example: a 32001-byte chunk whose last glyph is 7 bytes gives cutDif 7, so 31994
                // bytes are emitted and those 7 bytes start the next chunk.
                while ((currentStream.Length - cutDif) % 2 != 0)
                {
                    cutDif += offsetSizes[offsetSizes.Count - 1 - ind1];
                    ++ind1;
                }
                if ((currentStream.Length - cutDif) % 2 != 0)
                {
                    throw new Exception(StringDecoder2.GetString(1580466350));
                }
                if (cutDif > 0)
                {
                    byte[] buffForStream = currentStream.ToArray();

                    byte[] temp11 = new byte[currentStream.Length - cutDif];
                    Array.Copy(buffForStream, 0, temp11, 0, currentStream.Length - cutDif);
                    _streams.Add(temp11);

                    byte[] temp1 = new byte[cutDif];
                    Array.Copy(buffForStream, (int)currentStream.Length - cutDif, temp1, 0, cutDif);

                    currentStream = new MemoryStream();
                    currentStream.Write(temp1, 0, cutDif);

                    // The moved glyph sizes are copied in their original order so a later cut can
                    // move them again.
                    var dif1 = offsetSizes;
                    offsetSizes = new List<int>();
                    for (int i = ind1 - 1; i > -1; --i)
                    {
                        offsetSizes.Add(dif1[dif1.Count - i - 1]);
                    }
                } else
                {
                    _streams.Add(currentStream.ToArray());
                    currentStream = new MemoryStream();
                }

                currentSubsetDS = new FontWriter3(currentStream, true);
            }
            offsetSizes.Add(dif);

            currentSubsetDS.WriteBytes(currentCharr);
            subsetLength += currentCharr.Length;
        }

        // A shortfall of 1 to 3 bytes is filled with zeros, for example 998 written against 1000
        // expected adds two zero bytes; any other difference throws.
        if (subsetLength != expectedLength)
        {
            int ploss = expectedLength - subsetLength;
            if (ploss >= 0 && ploss < 4)
            {
                int i = 0;
                while (i < ploss)
                {
                    currentSubsetDS.WriteByte(0);
                    ++subsetLength;
                    ++i;
                }
            }
            else
            {
                throw new Exception(StringDecoder2.GetString(1580467012));
            }
        }

        _streams.Add(currentStream.ToArray());
        return subsetLength;
    }

    protected SortedDictionary<string, FontWriter2.TableEntry> CollectTables(OpenTypeFont fontWithTables)
    {
        // An ordinal comparer fixes the directory order as the plain character-code order of the
        // tags.
        SortedDictionary<string, FontWriter2.TableEntry> tables = new SortedDictionary<string, FontWriter2.TableEntry>(System.StringComparer.Ordinal);

        // This table and the two loaded the same way below are loaded only when they report a
        // nonzero length and added only when their data is not empty; if one is missing, a message
        // naming the font is written to the console.
        if (fontWithTables.GetTables().GetShortTable() != null)
        {
            if (fontWithTables.GetTables().GetShortTable().GetLength() != 0u)
            {
                fontWithTables.GetTables().GetShortTable().Load();
            }
            if (fontWithTables.GetTables().GetShortTable().Data != null && fontWithTables.GetTables().GetShortTable().Data.Length != 0)
            {
                AddTable(tables, ShortTableResource.GetTagName(), fontWithTables.GetTables().GetShortTable());
            }
        }
        else
        {
            Console.WriteLine(StringDecoder2.GetString(1580466957) + fontWithTables.Author() + StringDecoder2.GetString(1580466944));
        }

        if (fontWithTables.GetTables().GetPackedBlob() != null)
        {
            if (fontWithTables.GetTables().GetPackedBlob().GetLength() != 0u)
            {
                fontWithTables.GetTables().GetPackedBlob().Load();
            }
            if (fontWithTables.GetTables().GetPackedBlob().Data != null && fontWithTables.GetTables().GetPackedBlob().Data.Length != 0)
            {
                AddTable(tables, PackedBlob.GetName(), fontWithTables.GetTables().GetPackedBlob());
            }
        }
        else
        {
            Console.WriteLine(StringDecoder2.GetString(1580466957) + fontWithTables.Author() + StringDecoder2.GetString(1580467167));
        }

        // Glyph, loca, resource and lookup tables are passed on without a check here, since
        // AddTable itself skips a null table.
        AddTable(tables, GlyphTableWriter.TableName(), fontWithTables.GetTables().GetGlyphTable());

        if (fontWithTables.GetTables().GetCheckpointRecord() != null)
        {
            AddTable(tables, CheckpointRecord.Kind(), fontWithTables.GetTables().GetCheckpointRecord());
        }
        else
        {
            Console.WriteLine(StringDecoder2.GetString(1580466957) + fontWithTables.Author() + StringDecoder2.GetString(1580467093));
        }

        if (fontWithTables.GetTables().GetMetricsTable() != null)
        {
            AddTable(tables, MetricsTable.DisplayName(), fontWithTables.GetTables().GetMetricsTable());
        }
        else
        {
            Console.WriteLine(StringDecoder2.GetString(1580466957) + fontWithTables.Author() + StringDecoder2.GetString(1580466771));
        }

        if (fontWithTables.GetTables().GetPairTable() != null)
        {
            AddTable(tables, PairTable.GetFormatName(), fontWithTables.GetTables().GetPairTable());
        }
        else
        {
            Console.WriteLine(StringDecoder2.GetString(1580466957) + fontWithTables.Author() + StringDecoder2.GetString(1580466729));
        }

        AddTable(tables, LocaTable.GetTableTag(), fontWithTables.GetTables().GetLocaTable());

        if (fontWithTables.GetTables().GetLayoutRecord() != null)
        {
            AddTable(tables, LayoutRecord.GetDisplayName(), fontWithTables.GetTables().GetLayoutRecord());
        }
        else
        {
            Console.WriteLine(StringDecoder2.GetString(1580466957) + fontWithTables.Author() + StringDecoder2.GetString(1580466919));
        }

        if (fontWithTables.GetTables().GetBinaryPayload() != null)
        {
            if (fontWithTables.GetTables().GetBinaryPayload().GetLength() != 0u)
            {
                fontWithTables.GetTables().GetBinaryPayload().Load();
            }
            if (fontWithTables.GetTables().GetBinaryPayload().Payload != null && fontWithTables.GetTables().GetBinaryPayload().Payload.Length != 0)
            {
                AddTable(tables, BinaryPayload2.GetTypeName(), fontWithTables.GetTables().GetBinaryPayload());
            }
        }
        else
        {
            Console.WriteLine(StringDecoder2.GetString(1580466957) + fontWithTables.Author() + StringDecoder2.GetString(1580466877));
        }

        AddTable(tables, ResourceTable3.GetTableName(), fontWithTables.GetTables().GetResourceTable());
        AddTable(tables, LookupTable4.GetTableName(), fontWithTables.GetTables().GetLookupTable());

        return tables;
    }

    /// <summary>
    /// Serializes the table into data, length and checksum under the given tag; a tag that is
    /// already present makes Add throw.
    /// </summary>
    private void AddTable(SortedDictionary<string, FontWriter2.TableEntry> tables, string tag, DataBlock7 table)
    {
        if (table == null)
        {
            return;
        }
        FontWriter2.TableEntry ti = new FontWriter2.TableEntry();
        ti.Tag = tag;
        table.Serialize(out ti.Data, out ti.Length, out ti.Checksum);
        tables.Add(tag, ti);
    }

    private bool IsExceptional(String tag)
    {
        // True when the last character of the tag is uppercase, unless the tag equals one of two
        // fixed strings.
        bool result = (char.IsUpper(tag[tag.Length - 1]) && (!tag.Equals(StringDecoder2.GetString(1580594394))) && (!tag.Equals(StringDecoder2.GetString(1580594259))));
        return result;
    }

    public void OnBeginVisit(ContentNode node)
    {
    }

    public void OnEndVisit(ContentNode node)
    {
    }

    /// <summary>
    /// Holds the font for the offset callback; the entry passed in is not used, and the result is
    /// always the checkpoint record's payload length.
    /// </summary>
    private sealed class TableContext
    {
        public OpenTypeFont Font;

        internal long GetTableOffset(FontWriter2.TableEntry entry)
        {
            return Font.GetTables().GetCheckpointRecord().PayloadLength;
        }
    }
}
