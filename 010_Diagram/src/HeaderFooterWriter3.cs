/*
 * Serializes a header/footer into two records and a 76-byte directory block. For each record, a
 * content writer (TopologyWriter, then HeaderFooterWriter4) fills a memory stream. An encoded
 * header from DiagramRecordBuilder is placed in front, and the combined bytes go through
 * LzssCodec. The codec output becomes the record's compressed data, and its length becomes the
 * record's start offset. Each finished record is appended to Records and its header fields to the
 * directory, which is the only thing written to the writer passed in. The record bodies are
 * available from Records after WriteRecords returns.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Writes the compressed header and footer records.
/// </summary>
internal sealed class HeaderFooterWriter3
{
    Aspose.Diagram.HeaderFooter headerFooter;
    RecordWriter2 writer;

    /// <summary>
    /// Filled by WriteRecords in order: first the record built with 204, then the one built with
    /// 205; each further call appends another pair.
    /// </summary>
    internal List<BinaryRecord> Records = new List<BinaryRecord>();

    /// <summary>
    /// Constructs the instance of HeaderFooterWriter3
    /// </summary>
    /// <param name="header"></param>
    /// <param name="writer"></param>
    public HeaderFooterWriter3(Aspose.Diagram.HeaderFooter header, RecordWriter2 writer)
    {
        this.headerFooter = header;
        this.writer = writer;
    }

    /// <summary>
    /// Writes the records
    /// </summary>
    internal void WriteRecords()
    {
        BinaryRecord record;
        int bound;
        // Directory layout: 24 at byte 0, 60 at offset 4, 2 at offsets 20 and 24 (ints in
        // BitConverter's machine byte order), then 18 bytes per record from offset 32.
        byte[] buffStream = new byte[76];

        buffStream[0] = 24;
        bound = 24;

        Array.Copy(BitConverter.GetBytes(60), 0, buffStream, 4, 4);
        Array.Copy(BitConverter.GetBytes(2), 0, buffStream, 20, 4);
        Array.Copy(BitConverter.GetBytes(2), 0, buffStream, bound, 4);
        // Skips the int just written at 24 and four more bytes, so the first entry starts at 32.
        bound += 8;

        record = new BinaryRecord();
        record.SetReserved(0);
        record.SetHeader(new ShapeRecord6(204, 0, 0, 0, (short)67));

        byte[] streamContent;
        byte[] buffer;

        MemoryStream ms = new MemoryStream();
        RecordWriter2 recordWriter = new RecordWriter2(ms);
        LzssCodec codec;

        TopologyWriter topologyWriter = new TopologyWriter(headerFooter, recordWriter);
        topologyWriter.Write();

        record.SetContent(ms.ToArray());

        // The encoded header goes before the content, so the codec input is header then body.
        buffer = DiagramRecordBuilder.EncodeOffset(record.GetHeader(), record.GetContent().Length, 0);
        streamContent = new byte[buffer.Length + record.GetContent().Length];

        Array.Copy(buffer, 0, streamContent, 0, buffer.Length);
        Array.Copy(record.GetContent(), 0, streamContent, buffer.Length, record.GetContent().Length);

        codec = new LzssCodec();
        record.SetCompressedData(codec.DecompressBytes(new MemoryStream(streamContent)));
        // The start offset is taken from the codec output length, so it must follow
        // SetCompressedData; the directory entry below reads it.
        record.GetHeader().SetStartOffset(record.GetCompressedData().Length);
        Records.Add(record);

        Array.Copy(BitConverter.GetBytes(record.GetHeader().GetFormatCode()), 0, buffStream, bound, 4);
        bound += 4;
        Array.Copy(BitConverter.GetBytes(record.GetHeader().GetHeaderSize()), 0, buffStream, bound, 4);
        bound += 4;
        Array.Copy(BitConverter.GetBytes(record.GetHeader().GetSectorSize()), 0, buffStream, bound, 4);
        bound += 4;
        Array.Copy(BitConverter.GetBytes(record.GetHeader().GetStartOffset()), 0, buffStream, bound, 4);
        bound += 4;
        // Only two bytes of the major version are copied, so each entry is 4+4+4+4+2 = 18 bytes
        // and bound moves from 32 to 50 here.
        Array.Copy(BitConverter.GetBytes(record.GetHeader().GetMajorVersion()), 0, buffStream, bound, 2);
        bound += 2;

        record = new BinaryRecord();
        record.SetReserved(0);
        record.SetHeader(new ShapeRecord6(205, 0, 0, 0, (short)67));

        // A fresh stream and writer keep the second record's content apart from the first.
        ms = new MemoryStream();
        recordWriter = new RecordWriter2(ms);

        HeaderFooterWriter4 headerFooterWriter = new HeaderFooterWriter4(headerFooter, recordWriter);
        headerFooterWriter.WriteHeaderFooter();

        record.SetContent(ms.ToArray());

        buffer = DiagramRecordBuilder.EncodeOffset(record.GetHeader(), record.GetContent().Length, 0);
        streamContent = new byte[buffer.Length + record.GetContent().Length];

        Array.Copy(buffer, 0, streamContent, 0, buffer.Length);
        Array.Copy(record.GetContent(), 0, streamContent, buffer.Length, record.GetContent().Length);

        codec = new LzssCodec();
        record.SetCompressedData(codec.DecompressBytes(new MemoryStream(streamContent)));
        record.GetHeader().SetStartOffset(record.GetCompressedData().Length);
        Records.Add(record);

        Array.Copy(BitConverter.GetBytes(record.GetHeader().GetFormatCode()), 0, buffStream, bound, 4);
        bound += 4;
        Array.Copy(BitConverter.GetBytes(record.GetHeader().GetHeaderSize()), 0, buffStream, bound, 4);
        bound += 4;
        Array.Copy(BitConverter.GetBytes(record.GetHeader().GetSectorSize()), 0, buffStream, bound, 4);
        bound += 4;
        Array.Copy(BitConverter.GetBytes(record.GetHeader().GetStartOffset()), 0, buffStream, bound, 4);
        bound += 4;
        Array.Copy(BitConverter.GetBytes(record.GetHeader().GetMajorVersion()), 0, buffStream, bound, 2);
        // bound ends at 68, leaving 8 of the 76 bytes after the two entries.
        bound += 2;

        DiagramRecordBuilder.CreatePaddedRecord(buffStream, bound, 2);
        writer.Write(buffStream, 0, buffStream.Length);
        writer.Flush();
    }
}
