/*
 * Serializes a font document to the output stream. An embedded host gets its first source entry
 * copied through. Otherwise a standard body is written: header bytes, a name table, an encoded
 * dictionary, the string and subroutine tables, then a data block of four measured sections. The
 * standard body is assembled in a memory stream so WriteOffsets can seek back and patch section
 * start offsets into the dictionary bytes before everything is copied to Output. The compact
 * variant writes straight to Output, fixes the data start before encoding the dictionary, and
 * zero-fills up to the sink's reserved size instead of patching.
 */
using System.IO;
using System.Text;

internal class PackageWriter : WriterBase
{
    public override void WriteDocument()
    {
        // Source must be a DocumentHost at this point: the as cast gives null for any other type
        // and the call would throw. The embedded branch returns before any standard body is
        // written.
        if ((this.Source as DocumentHost).IsEmbedded())
        {
            this.WriteEmbeddedResource();
            return;
        }

        this.WriteStandardBody();
    }

    private void WriteStandardBody()
    {
        // Every argument is pulled from the host, so the protected overload can also be called
        // with other values. Passing forceName false keeps the host's own name table unless it is
        // empty.
        var host = this.Source as DocumentHost;

        this.WriteStandardBody(host, host.GetSettings(), host.GetFontData().GetHeaderRecord().GetHeader(),
                               host.GetSettings().GetFontName(), false, host.GetFontData().GetStringTable(),
                               host.GetFontData().GetSubroutineTable(), host.GetSettings().GetProbabilityTables(),
                               host.GetSettings().GetModel(), host.GetSettings().GetGlyphTable(),
                               host.GetSettings().GetSink(), host.GetSettings().GetWriteOptions());
    }

    protected void WriteStandardBody(DocumentHost host, FontSettings settings, FontHeader header, string fontName,
                                     bool forceName, FontTable strings, FontTable subroutines,
                                     ProbabilityTables probabilities, GlyphModel model, FontTable glyphs,
                                     RecordSink sink, WriteOptions options)
    {
        // The body is buffered in memory rather than written to Output because WriteOffsets seeks
        // back into bytes that are already written.
        var memoryStream = new MemoryStream();
        using (var writer = new DataWriter(memoryStream, false))
        {
            this.WriteHeaderFields(header, writer);
            this.WriteNameRecord(host, header, fontName, forceName, writer);

            var offsetSize = header.GetOffsetSize();
            var tableStream = new MemoryStream();
            // The string and subroutine tables are staged separately and appended only after the
            // dictionary, whose encoded size decides where they land.
            this.WriteTableData(strings, subroutines, tableStream);

            var record = new OutputRecord();
            record.Sink = sink;
            record.Options = options;

            // The four sections go into record.Data in this order. Each length is the difference
            // in writer position around its write. WriteOffsets sums the lengths in the same
            // order.
            using (var dataWriter = new DataWriter(record.Data))
            {
                record.FirstSectionLength =
                    this.MeasureWrite(new ProbabilityTableWriter(probabilities, dataWriter), dataWriter);
                record.SecondSectionLength =
                    this.MeasureWrite(new GlyphTableWriter(glyphs, model, dataWriter), dataWriter);
                record.ThirdSectionLength = this.MeasureTable(glyphs, dataWriter);
                record.FourthSectionLength =
                    this.MeasureWrite(new SettingsWriter(settings, options, dataWriter), dataWriter);
            }

            var dictionaryStream = new MemoryStream();
            using (var dictionaryWriter = new DataWriter(dictionaryStream))
            {
                // Creating the dictionary writer and calling Abort emits the dictionary into
                // dictionaryStream from the record's values. In standard mode the section offsets
                // inside it are overwritten later at the record's patch offsets.
                var dictionary = new DictionaryWriterFactory().Create(dictionaryWriter, record, WriteMode.Standard);
                dictionary.Abort();
            }

            // position marks the start of the encoded dictionary table. WriteOffsets adds that
            // table's header size to it to reach the dictionary's own bytes.
            var position = writer.GetPosition();
            this.WriteEncodedBytes(dictionaryStream.ToArray(), writer, offsetSize);
            tableStream.Close();
            writer.WriteBytes(tableStream.ToArray());
            // dataStart is the absolute offset of the first section: past the header, the name
            // table, the dictionary table and both staged tables.
            var dataStart = (int) writer.GetPosition();
            writer.WriteBytes(record.Data.ToArray());
            this.WriteOffsets(position, dataStart, record, writer, offsetSize);
        }

        // Output receives the buffer only after every offset has been patched.
        StreamUtil.Copy(memoryStream, this.Output);
        memoryStream.Close();
    }

    /// <summary>
    /// This variant cannot seek back, so record.TableLength and record.DataStart are set before the
    /// dictionary is encoded, and the data block is placed after zero padding.
    /// </summary>
    protected void WriteCompactBody(DocumentHost host, FontSettings settings, FontHeader header, string fontName,
                                    bool forceName, FontTable strings, FontTable subroutines,
                                    ProbabilityTables probabilities, GlyphModel model, FontTable glyphs,
                                    RecordSink sink, WriteOptions options)
    {
        using (var writer = new DataWriter(this.Output))
        {
            var position = writer.GetPosition();
            this.WriteHeaderFields(header, writer);
            this.WriteNameRecord(host, header, fontName, forceName, writer);

            var tableStream = new MemoryStream();
            var tableLength = this.WriteTableData(strings, subroutines, tableStream);

            var record = new OutputRecord();
            record.Sink = sink;
            record.Options = options;

            using (var dataWriter = new DataWriter(record.Data))
            {
                record.FirstSectionLength =
                    this.MeasureWrite(new ProbabilityTableWriter(probabilities, dataWriter), dataWriter);
                record.SecondSectionLength =
                    this.MeasureWrite(new GlyphTableWriter(glyphs, model, dataWriter), dataWriter);
                record.ThirdSectionLength = this.MeasureTable(glyphs, dataWriter);
                record.FourthSectionLength =
                    this.MeasureWrite(new SettingsWriter(settings, options, dataWriter), dataWriter);
            }

            record.TableLength = tableLength;
            var indexCount = host.GetFontData().GetIndexTable().GetCount();
            var offsetSize = header.GetOffsetSize();
            // The encoded table takes 3 bytes plus one offset per entry plus one more. With an
            // index count of 1 and offsetSize 2, that is 3 + 2 * 2 = 7, so DataStart is the
            // current position plus 7.
            var indexSize = 3 + (indexCount + 1) * offsetSize;
            record.DataStart = writer.GetPosition() + indexSize;

            var dictionaryStream = new MemoryStream();
            using (var dictionaryWriter = new DataWriter(dictionaryStream))
            {
                var dictionary = new DictionaryWriterFactory().Create(dictionaryWriter, record, WriteMode.Compact);
                dictionary.Abort();
            }

            this.WriteEncodedBytes(dictionaryStream.ToArray(), writer, offsetSize);
            tableStream.Close();
            writer.WriteBytes(tableStream.ToArray());

            // This loop pads with zero bytes up to the sink's reserved size so the data block
            // starts there. If the writer is already at or past that size, no padding is written.
            for (position = writer.GetPosition(); position < sink.GetReservedSize(); position++)
            {
                writer.WriteByte(0);
            }

            writer.WriteBytes(record.Data.ToArray());
        }
    }

    /// <summary>
    /// Each field is written as a single byte in a fixed order, so readers find the offset size in
    /// the fourth byte.
    /// </summary>
    protected void WriteHeaderFields(FontHeader header, DataWriter writer)
    {
        writer.WriteByte(header.GetMajorVersion());
        writer.WriteByte(header.GetMinorVersion());
        writer.WriteByte(header.GetHeaderSize());
        writer.WriteByte(header.GetOffsetSize());
    }

    protected void WriteNameRecord(DocumentHost host, FontHeader header, string fontName, bool forceName,
                                   DataWriter writer)
    {
        TableBuilder builder;
        FontTable table;

        // The one-entry table built from fontName replaces the host's table when forced or when
        // the host has no names. Encoding.ASCII turns any non-ASCII character into '?'.
        if (forceName || host.GetFontData().GetNameTable().GetCount() == 0)
        {
            builder = new TableBuilder(header.GetOffsetSize());
            builder.Add(Encoding.ASCII.GetBytes(fontName));
            table = builder.Build();
        }
        else
        {
            table = host.GetFontData().GetNameTable();
        }

        var tableWriter = new TableWriter(writer);
        tableWriter.Write(table);
    }

    /// <summary>
    /// The stream is new, so its length once both tables are written is their combined size.
    /// Callers close the stream and still call ToArray, which MemoryStream allows.
    /// </summary>
    protected long WriteTableData(FontTable strings, FontTable subroutines, MemoryStream stream)
    {
        var num = 0L;

        using (var writer = new DataWriter(stream))
        {
            var tableWriter = new TableWriter(writer);
            tableWriter.Write(strings);
            tableWriter.Write(subroutines);
            num = stream.Length;
        }

        return num;
    }

    /// <summary>
    /// Measures the bytes a writer emits by reading the shared stream position before and after
    /// Abort. Positions 40 and 100 give a 60-byte section.
    /// </summary>
    protected long MeasureWrite(IAbortable writer, DataWriter stream)
    {
        var position = stream.GetPosition();
        writer.Abort();
        var positionAfter = stream.GetPosition();
        return positionAfter - position;
    }

    /// <summary>
    /// Same measurement as MeasureWrite, for a table written through a TableWriter on the shared
    /// stream.
    /// </summary>
    protected long MeasureTable(FontTable table, DataWriter stream)
    {
        var position = stream.GetPosition();
        var tableWriter = new TableWriter(stream);
        tableWriter.Write(table);
        var positionAfter = stream.GetPosition();
        return positionAfter - position;
    }

    /// <summary>
    /// Wraps the raw bytes as the single entry of a table that uses the given offset size.
    /// </summary>
    protected void WriteEncodedBytes(byte[] data, DataWriter stream, byte offsetSize)
    {
        var builder = new TableBuilder(offsetSize);
        builder.Add(data);
        var tableWriter = new TableWriter(stream);
        tableWriter.Write(builder.Build());
    }

    /// <summary>
    /// start is the dictionary table's first byte. Adding 2 + 1 bytes and two offsets for its one
    /// entry reaches the dictionary data: with offsetSize 2 that is start + 7. Each patch offset is
    /// relative to that point.
    /// </summary>
    protected void WriteOffsets(long start, int dataStart, OutputRecord record, DataWriter stream, int offsetSize)
    {
        var num = start + 2L + 1L + 2 * offsetSize;
        var num2 = dataStart;

        // A FirstPatchOffset of -1 means there is no slot for the first section, but its length
        // still advances num2. With dataStart 500 and lengths 20, 30 and 40, the slots receive
        // 500, 520, 550 and 590.
        if (record.FirstPatchOffset != -1L)
        {
            stream.Seek(num + record.FirstPatchOffset);
            stream.WriteBytes(ByteOrder.ToBigEndian(num2));
        }

        num2 += (int) record.FirstSectionLength;
        stream.Seek(num + record.SecondPatchOffset);
        stream.WriteBytes(ByteOrder.ToBigEndian(num2));
        num2 += (int) record.SecondSectionLength;
        stream.Seek(num + record.ThirdPatchOffset);
        stream.WriteBytes(ByteOrder.ToBigEndian(num2));
        num2 += (int) record.ThirdSectionLength;
        stream.Seek(num + record.FourthPatchOffset);
        stream.WriteBytes(ByteOrder.ToBigEndian(num2));
    }

    protected void WriteEmbeddedResource()
    {
        // A source that is not an EmbeddedFontHost has its first source entry copied byte for
        // byte.
        var embedded = this.Source as EmbeddedFontHost;
        if (embedded == null)
        {
            using (var writer = new DataWriter(this.Output, false))
            {
                var stream = this.Source.GetSources().GetEntries()[0].GetContent().OpenRead();
                byte[] bytes;
                using (var reader = new BinaryReader(stream))
                {
                    bytes = reader.ReadBytes((int) stream.Length);
                }

                writer.WriteBytes(bytes);
            }

            return;
        }

        using (var writer = new DataWriter(this.Output, false))
        {
            var host = (DocumentHost) embedded.GetHost();
            // The default name key is added only when it is absent, so repeated calls do not
            // duplicate it.
            if (!embedded.GetNames().Contains(NameKey.GetDefault()))
            {
                embedded.GetNames().Add(NameKey.GetDefault());
            }

            using (var memoryStream = new MemoryStream())
            {
                // Reads in stream order: header-size bytes, then the name table's span, then one
                // table that is merged into a new viewport record. The span is end minus start
                // plus one because both ends are inclusive, so start 4 and end 23 give 20 bytes.
                using (var reader = new DataReader(this.Source.GetSources().GetEntries()[0].GetContent(), 0L))
                {
                    var viewport = new ViewportRecord();
                    var bytes = reader.ReadBytes(host.GetFontData().GetHeaderRecord().GetHeader().GetHeaderSize());
                    memoryStream.Write(bytes, 0, bytes.Length);
                    bytes = reader.ReadBytes((int) (host.GetFontData().GetNameTable().GetEnd() -
                                                    host.GetFontData().GetNameTable().GetStart() + 1L));
                    memoryStream.Write(bytes, 0, bytes.Length);
                    var tableReader = new TableReader(reader);
                    var table = new FontTable();
                    tableReader.Read(table);
                    var merger = new TableMerger();
                    merger.Merge(viewport, table);
                }
            }

            byte[] content;
            // The whole first source entry is read in one call, with its length cast to int.
            using (var binaryReader =
                   new BinaryReader(this.Source.GetSources().GetEntries()[0].GetContent().OpenRead()))
            {
                content = binaryReader.ReadBytes((int) binaryReader.BaseStream.Length);
            }

            writer.WriteBytes(content);
        }
    }
}
