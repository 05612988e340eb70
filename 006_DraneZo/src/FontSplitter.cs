/*
 * Serializes a font into a caller-supplied list of byte chunks, each kept within a size limit
 * unless a single table or glyph is larger on its own. Write collects the tables into a sorted
 * dictionary and writes a 12-byte header plus one 16-byte directory record per table. It then
 * appends the table data in the same order, starting a new chunk when the next table would
 * overflow the current one. The glyph table is rebuilt glyph by glyph from the font's source data
 * and split only between glyphs, so every chunk it flushes early has an even length. Finally, four
 * bytes inside the table stored under tux.fewv() are zeroed at an offset supplied by
 * OffsetContext.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class FontSplitter : AnalyzerBase
{
    /// <summary>
    /// Caller-owned list that receives every chunk in output order; the first chunk added begins
    /// with the header and directory.
    /// </summary>
    private IList<byte[]> chunks;

    private bool convertedToTrueType;

    /// <summary>
    /// Upper bound in bytes for one chunk. The constructor argument always replaces this
    /// initializer.
    /// </summary>
    private int maxChunkSize = 32767;

    public FontSplitter(ElementBase5 a, IList<byte[]> b, int c)
    {
        this.akba = a;
        this.chunks = b;
        this.bjnb(ElementBase5.SaveOptions2.Subset);
        this.maxChunkSize = c;
        // An OpenType source is replaced by a TrueType-format copy, so all later work through akba
        // uses that copy.
        bool flag = ((FontFile2)a).cgtz() == wdy.OpenType;
        if (flag)
        {
            this.akba = a.CreateCopy(FontFormat2.TTF);
            this.convertedToTrueType = true;
        }
    }

    public override void Write()
    {
        // The context holds the font so that its GetTableOffset can act as the delegate locating
        // the field that WriteTableDirectory clears at the end.
        OffsetContext context = new OffsetContext();
        context.Font = (FontFile2)this.akba;
        SortedDictionary<string, IStyleEntry> tables = this.CollectTables(context.Font);
        this.WriteTableDirectory(tables, new erp(context.GetTableOffset), 65536u);
    }

    /// <summary>
    /// Writes the header and directory into the first buffer, then the table data in key order,
    /// flushing buffers into chunks. Parameter b maps an entry to a byte offset inside that entry's
    /// data, and c is passed with the table count to build the header.
    /// </summary>
    protected void WriteTableDirectory(SortedDictionary<string, IStyleEntry> a, erp b, uint c)
    {
        MemoryStream memoryStream = new MemoryStream();
        BinaryStreamWriter writer = new BinaryStreamWriter(memoryStream, false);
        // Table data starts right after the 12-byte header and the 16-byte records; for example,
        // 10 tables give a first offset of 172. Offsets then grow by each table's data length with
        // no padding, so they match the bytes written below only if those lengths are exact.
        uint offset = (uint)(16 * a.Count + 12);
        ModuleVersion header = PageInfoFactory.grzl(a.Count, c);
        // These five fields are one 32-bit and four 16-bit values, 12 bytes in all, which is the
        // 12 counted in the first offset.
        writer.WriteUInt32Value(header.GetTimestamp());
        writer.WriteUInt16((ushort)a.Count);
        writer.WriteUInt16(header.GetMinor());
        writer.WriteUInt16(header.GetBuild());
        writer.WriteUInt16(header.GetRevision());
        List<string> orderedKeys = new List<string>(a.Keys.Count);
        foreach (string key in a.Keys)
        {
            IStyleEntry entry = a[key];
            string tag = entry.bjnk;
            // One tag is swapped for another, and any tag whose length is not four gets the
            // looked-up suffix appended once. The dictionary key itself stays unchanged.
            if (tag == StringTable5.Lookup(-844782262))
            {
                tag = StringTable5.Lookup(-844871474);
            }
            tag = tag.Length == 4 ? tag : string.Concat(tag, StringTable5.Lookup(-844756260));
            writer.WriteAscii(tag);
            // Each record holds the tag, the entry's bjnm value, the running offset and the
            // entry's bjnn value.
            writer.WriteUInt32Value(entry.bjnm);
            writer.WriteUInt32Value(offset);
            writer.WriteUInt32Value(entry.bjnn);
            offset += (uint)entry.bjnl.Length;
            // Keys are recorded in directory order so the data loop writes tables in exactly the
            // sequence their offsets assume.
            orderedKeys.Add(key);
        }
        long fieldPosition = 0L;
        // These hold the index of the chunk containing the tux.fewv() table and the byte position
        // of the field to clear inside it; -1 means that table was never written.
        int chunkIndex = -1;
        FontFile2 font = (FontFile2)this.akba;
        foreach (string key in orderedKeys)
        {
            IStyleEntry entry = a[key];
            // The glyph table first flushes the current buffer, which may still contain the
            // directory. Its bytes are then reread by WriteGlyphData into chunks of their own, and
            // only the length of entry.bjnl is used here.
            if (StringTable5.Lookup(-844871438).Equals(entry.bjnk))
            {
                this.chunks.Add(memoryStream.ToArray());
                this.WriteGlyphData(font, entry.bjnl.Length);
                memoryStream = new MemoryStream();
                writer = new BinaryStreamWriter(memoryStream, true);
            }
            else
            {
                // A table that would push the buffer past the limit starts a new chunk; a table is
                // never split.
                if (memoryStream.Length + entry.bjnl.Length > this.maxChunkSize)
                {
                    this.chunks.Add(memoryStream.ToArray());
                    memoryStream = new MemoryStream();
                    writer = new BinaryStreamWriter(memoryStream, true);
                }
                if (entry.bjnk == tux.fewv())
                {
                    // The buffer is not yet in the list, so chunks.Count is the index it will have
                    // once flushed. The position is the table's start in this buffer plus the
                    // delegate's offset.
                    chunkIndex = this.chunks.Count;
                    fieldPosition = writer.GetPosition() + b(entry);
                }
                writer.WriteBytes(entry.bjnl);
            }
        }
        // The last buffer is flushed even when empty, for example when the glyph table was the
        // final key.
        this.chunks.Add(memoryStream.ToArray());
        byte[] chunk = chunkIndex >= 0 ? this.chunks[chunkIndex] : null;
        if (chunk != null && fieldPosition != 0L)
        {
            for (int i = 0; i < 4; i++)
            {
                chunk[(int)(fieldPosition + i)] = 0;
            }
        }
    }

    /// <summary>
    /// Reads each glyph's bytes through the offsets table, packs them into buffers no larger than
    /// maxChunkSize and appends those buffers to chunks. Parameter b is the glyph table length from
    /// the directory, and the written total must reach it within three bytes.
    /// </summary>
    private int WriteGlyphData(FontFile2 a, int b)
    {
        ynj.OffsetsList offsets = a.__n0b73f6506d65c31e0cda82bf().flzn().__nb97eff7fcf438e913df5de7f();
        zmm glyphTable = a.__n0b73f6506d65c31e0cda82bf().flzp();
        List<int> glyphLengths = new List<int>();
        MemoryStream memoryStream = new MemoryStream();
        BinaryStreamWriter writer = new BinaryStreamWriter(memoryStream, true);
        int written = 0;
        IDataSource2 source = null;
        // When the offsets table reports IsOwned, the source comes from goks, and a failure there
        // is rethrown with the font description in the message; otherwise it comes from the glyph
        // table's reader.
        if (a.__n0b73f6506d65c31e0cda82bf().flzn().IsOwned())
        {
            try
            {
                source = glyphTable.goks();
            }
            catch (Exception)
            {
                throw new Exception(StringTable5.Lookup(-844782241) + this.akbf().GetDescription() + StringTable5.Lookup(-844782238));
            }
        }
        else
        {
            source = glyphTable.GetReader().__naffcd3158c5f993a05b3f88d();
        }
        BinaryInput input = new BinaryInput(source);
        for (long glyphIndex = 0L; glyphIndex < a.GetIndex(); glyphIndex++)
        {
            // Offsets are masked to their low 32 bits, and glyph i spans offsets[i] to
            // offsets[i+1], so the list needs GetIndex()+1 entries. When both offsets are equal
            // the glyph writes nothing.
            long start = offsets[(int)glyphIndex] & 4294967295L;
            int length = (int)((long)(offsets[(int)glyphIndex + 1] & 4294967295ul) - start);
            if (Math.Abs(length) > 0)
            {
                // The read position is the glyph table's GetDataLength() value plus the glyph's
                // start offset.
                input.fanu(glyphTable.GetDataLength() + start);
                byte[] glyph = input.fanx(length);
                // Before a glyph that would overflow, whole trailing glyphs are moved to the next
                // buffer until the flushed part has an even length. Example: 32765 bytes buffered
                // whose last glyphs are 10 and 7 bytes gives carry 7, a 32758-byte chunk, and a
                // new buffer that starts with those 7 bytes.
                if (memoryStream.Length + glyph.Length > this.maxChunkSize)
                {
                    int carry = 0;
                    int carriedCount = 0;
                    while ((memoryStream.Length - carry) % 2L != 0L)
                    {
                        carry += glyphLengths[glyphLengths.Count - 1 - carriedCount];
                        carriedCount++;
                    }
                    if ((memoryStream.Length - carry) % 2L != 0L)
                    {
                        throw new Exception(StringTable5.Lookup(-844782327));
                    }
                    if (carry > 0)
                    {
                        byte[] data = memoryStream.ToArray();
                        byte[] head = new byte[memoryStream.Length - carry];
                        Array.Copy(data, 0L, head, 0L, memoryStream.Length - carry);
                        this.chunks.Add(head);
                        byte[] tail = new byte[carry];
                        Array.Copy(data, (int)memoryStream.Length - carry, tail, 0, carry);
                        memoryStream = new MemoryStream();
                        memoryStream.Write(tail, 0, carry);
                        List<int> previousLengths = glyphLengths;
                        glyphLengths = new List<int>();
                        // Keeps only the carried lengths, oldest first; with 5 lengths and
                        // carriedCount 2, this takes indices 3 and then 4.
                        for (int i = carriedCount - 1; i > -1; i--)
                        {
                            glyphLengths.Add(previousLengths[previousLengths.Count - i - 1]);
                        }
                    }
                    else
                    {
                        this.chunks.Add(memoryStream.ToArray());
                        memoryStream = new MemoryStream();
                    }
                    // A new writer is needed because the old one targets the replaced stream.
                    writer = new BinaryStreamWriter(memoryStream, true);
                }
                glyphLengths.Add(length);
                writer.WriteBytes(glyph);
                written += glyph.Length;
            }
        }
        // A shortfall of 0 to 3 bytes against b is filled with zeros; for example, b of 1002 with
        // 1000 written adds two zero bytes. A larger gap, or writing more than b, throws.
        if (written != b)
        {
            int padding = b - written;
            bool flag = padding >= 0 && padding < 4;
            if (flag)
            {
                for (int i = 0; i < padding; i++)
                {
                    writer.WriteUInt8(0);
                    written++;
                }
            }
            else
            {
                throw new Exception(StringTable5.Lookup(-844782285));
            }
        }
        // The final glyph buffer is always appended, and WriteTableDirectory ignores the returned
        // total.
        this.chunks.Add(memoryStream.ToArray());
        return written;
    }

    /// <summary>
    /// Builds the table set keyed by tag. Each of fmad, fmaf and fmah is loaded when its data
    /// length is nonzero and kept only if its array ends up non-empty. Other tables that can be
    /// missing are added when present, and a missing one only logs a message naming the font.
    /// </summary>
    protected SortedDictionary<string, IStyleEntry> CollectTables(FontFile2 a)
    {
        SortedDictionary<string, IStyleEntry> sortedDictionary = new SortedDictionary<string, IStyleEntry>();
        bool flag = a.__n0b73f6506d65c31e0cda82bf().fmad() != null;
        if (flag)
        {
            bool flag2 = a.__n0b73f6506d65c31e0cda82bf().fmad().GetDataLength() != 0U;
            if (flag2)
            {
                a.__n0b73f6506d65c31e0cda82bf().fmad().Load();
            }
            bool flag3 = a.__n0b73f6506d65c31e0cda82bf().fmad().amju != null && a.__n0b73f6506d65c31e0cda82bf().fmad().amju.Length != 0;
            if (flag3)
            {
                this.AddTable(sortedDictionary, aul.amjw(), a.__n0b73f6506d65c31e0cda82bf().fmad());
            }
        }
        else
        {
            Console.WriteLine(StringTable5.Lookup(-844782100) + a.GetDescription() + StringTable5.Lookup(-844782081));
        }
        bool flag4 = a.__n0b73f6506d65c31e0cda82bf().fmaf() != null;
        if (flag4)
        {
            bool flag5 = a.__n0b73f6506d65c31e0cda82bf().fmaf().GetDataLength() != 0U;
            if (flag5)
            {
                a.__n0b73f6506d65c31e0cda82bf().fmaf().Load();
            }
            bool flag6 = a.__n0b73f6506d65c31e0cda82bf().fmaf().gfzf != null && a.__n0b73f6506d65c31e0cda82bf().fmaf().gfzf.Length != 0;
            if (flag6)
            {
                this.AddTable(sortedDictionary, yqo.gfzj(), a.__n0b73f6506d65c31e0cda82bf().fmaf());
            }
        }
        else
        {
            Console.WriteLine(StringTable5.Lookup(-844782100) + a.GetDescription() + StringTable5.Lookup(-844782150));
        }
        // flzp, flzn, flzj and flzr go straight to AddTable, which skips a null table without
        // logging.
        this.AddTable(sortedDictionary, zmm.gojx(), a.__n0b73f6506d65c31e0cda82bf().flzp());
        bool flag7 = a.__n0b73f6506d65c31e0cda82bf().flzh() != null;
        if (flag7)
        {
            this.AddTable(sortedDictionary, tux.fewv(), a.__n0b73f6506d65c31e0cda82bf().flzh());
        }
        else
        {
            Console.WriteLine(StringTable5.Lookup(-844782100) + a.GetDescription() + StringTable5.Lookup(-844782076));
        }
        bool flag8 = a.__n0b73f6506d65c31e0cda82bf().flzt() != null;
        if (flag8)
        {
            this.AddTable(sortedDictionary, FontMetricsTable.GetTag(), a.__n0b73f6506d65c31e0cda82bf().flzt());
        }
        else
        {
            Console.WriteLine(StringTable5.Lookup(-844782100) + a.GetDescription() + StringTable5.Lookup(-844781874));
        }
        bool flag9 = a.__n0b73f6506d65c31e0cda82bf().flzv() != null;
        if (flag9)
        {
            this.AddTable(sortedDictionary, lng.ctud(), a.__n0b73f6506d65c31e0cda82bf().flzv());
        }
        else
        {
            Console.WriteLine(StringTable5.Lookup(-844782100) + a.GetDescription() + StringTable5.Lookup(-844781944));
        }
        this.AddTable(sortedDictionary, ynj.gfmv(), a.__n0b73f6506d65c31e0cda82bf().flzn());
        bool flag10 = a.__n0b73f6506d65c31e0cda82bf().flzl() != null;
        if (flag10)
        {
            this.AddTable(sortedDictionary, TransformRecord.TypeLabel(), a.__n0b73f6506d65c31e0cda82bf().flzl());
        }
        else
        {
            Console.WriteLine(StringTable5.Lookup(-844782100) + a.GetDescription() + StringTable5.Lookup(-844781742));
        }
        bool flag11 = a.__n0b73f6506d65c31e0cda82bf().fmah() != null;
        if (flag11)
        {
            bool flag12 = a.__n0b73f6506d65c31e0cda82bf().fmah().GetDataLength() != 0U;
            if (flag12)
            {
                a.__n0b73f6506d65c31e0cda82bf().fmah().Load();
            }
            bool flag13 = a.__n0b73f6506d65c31e0cda82bf().fmah().amum != null && a.__n0b73f6506d65c31e0cda82bf().fmah().amum.Length != 0;
            if (flag13)
            {
                this.AddTable(sortedDictionary, awv.amun(), a.__n0b73f6506d65c31e0cda82bf().fmah());
            }
        }
        else
        {
            Console.WriteLine(StringTable5.Lookup(-844782100) + a.GetDescription() + StringTable5.Lookup(-844781796));
        }
        this.AddTable(sortedDictionary, NameTable5.fszo(), a.__n0b73f6506d65c31e0cda82bf().flzj());
        this.AddTable(sortedDictionary, CmapSubtable.cgvx(), a.__n0b73f6506d65c31e0cda82bf().flzr());
        return sortedDictionary;
    }

    /// <summary>
    /// Serializes c into a new entry: bjnl receives its bytes, and bjnn and bjnm receive the other
    /// two out values. SortedDictionary.Add throws if the tag is already present.
    /// </summary>
    private void AddTable(SortedDictionary<string, IStyleEntry> a, string b, SerializableBlock c)
    {
        bool flag = c != null;
        if (flag)
        {
            IStyleEntry entry = new IStyleEntry();
            entry.bjnk = b;
            c.WriteTo(out entry.bjnl, out entry.bjnn, out entry.bjnm);
            a.Add(b, entry);
        }
    }

    private bool IsOptionalTable(string a)
    {
        if (!char.IsUpper(a[a.Length - 1]))
        {
            return false;
        }
        if (a.Equals(StringTable5.Lookup(-844871355)))
        {
            return false;
        }
        return !a.Equals(StringTable5.Lookup(-844871474));
    }

    public void BeforeWrite(exq a)
    {
    }

    public void AfterWrite(exq a)
    {
    }

    /// <summary>
    /// Supplies WriteTableDirectory's offset delegate, which ignores the entry passed in and always
    /// returns the fewu value of the font's flzh table, the table stored under tux.fewv(). Font
    /// must be set before the delegate runs.
    /// </summary>
    private sealed class OffsetContext
    {
        public FontFile2 Font;

        internal long GetTableOffset(IStyleEntry a)
        {
            return this.Font.__n0b73f6506d65c31e0cda82bf().flzh().fewu;
        }
    }
}
