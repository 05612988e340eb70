/*
 * Writes typed records and node trees as tagged binary through BinaryStreamWriter2, keeping a
 * record count and a separate size figure. WriteTypedRecord sends a three-byte header, then the
 * payload its kind selects. WriteItem sends a kind byte and recurses into element children,
 * writing 0xff for null or unknown nodes. Dispose disposes the stream the writer returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

/// <summary>
/// Serializes records to a binary stream.
/// </summary>
internal sealed class RecordWriter3 : IDisposable
{
    private readonly BinaryStreamWriter2 writer;
    private readonly DocumentPrinter printer;
    /// <summary>
    /// Counts edge, code-table and index-list records only; other payloads and the null cases leave
    /// it unchanged.
    /// </summary>
    private int recordCount;
    /// <summary>
    /// Not the number of bytes written. An edge adds 4, a code table adds twice its entry count,
    /// and an index list adds Count / 2 + 1, so five indices add 3.
    /// </summary>
    private int byteCount;

    /// <summary>
    /// Creates a new instance that writes to the given stream.
    /// </summary>
    /// <param name="stream">Target stream.</param>
    internal RecordWriter3(Stream stream, DocumentPrinter printer)
    {
        writer = new BinaryStreamWriter2(stream);
        this.printer = printer;
    }

    internal int GetRecordCount()
    {
        return recordCount;
    }

    internal int GetByteCount()
    {
        return byteCount;
    }

    internal void WriteUInt16(ushort value)
    {
        writer.WriteUShort(value);
    }

    internal void WriteInt32(int value)
    {
        writer.WriteInt(value);
    }

    internal void WriteUInt32(uint value)
    {
        writer.WriteUInt(value);
    }

    internal void WriteShort(ushort value)
    {
        writer.WriteUShort(value);
    }

    internal void WriteByte(byte value)
    {
        writer.WriteByte(value);
    }

    internal void WriteBytes(byte[] data)
    {
        writer.WriteBytes(data, 0, data.Length);
    }

    internal void WriteString(string text, bool writeLength)
    {
        // The optional length prefix is the UTF-8 byte count, so a two-byte character counts as 2.
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        if (writeLength)
            writer.WriteInt(bytes.Length);
        writer.WriteBytes(bytes, 0, bytes.Length);
    }

    internal void WriteEdgeRecord(Spacing2 spacing)
    {
        // A null edge is written as the single byte 4 and is not counted.
        if (spacing == null)
        {
            WriteByte(4);
            return;
        }

        WriteByte((byte)spacing.eddm.ftxw);
        WriteByte((byte)spacing.eddn.ftxw);
        WriteInt32(spacing.eddl);
        WriteInt32(spacing.eddm.ftxv);
        WriteInt32(spacing.eddn.ftxv);
        recordCount++;
        byteCount += 4;
    }

    private void WriteCodeTable(CodeTable2 table)
    {
        if (table == null)
        {
            // A null table writes a four-byte 0. A present table starts with a one-byte count,
            // then two Int32 values per entry, so three entries take 25 bytes.
            WriteInt32(0);
            return;
        }

        WriteByte((byte)table.ehtv());
        for (int i = 0; i < table.ehtv(); i++)
        {
            WriteInt32(table.ehtx()[i]);
            WriteInt32(table.ehtw()[i]);
        }

        recordCount++;
        byteCount += 2 * table.ehtv();
    }

    private void WriteIndexList(List<int> indices)
    {
        // The count goes out as an Int32, and each index as a 16-bit value.
        WriteInt32(indices.Count);
        foreach (int index in indices)
        {
            WriteUInt16((ushort)index);
        }

        recordCount++;
        byteCount += indices.Count / 2 + 1;
    }

    internal void WriteTypedRecord(CellValue2 record)
    {
        WriteByte(record.epwj());
        WriteByte((byte)record.epwi());
        WriteByte((byte)record.epwh());
        // Kinds without a case here write only the three header bytes.
        switch (record.epwh())
        {
            case ElementKind4.Edge:
                WriteEdgeRecord(((EdgeRecord)(object)record).gvrn());
                return;
            case ElementKind4.State:
                WriteCodeTable(((StateHolder)(object)record).GetState());
                return;
            case ElementKind4.Cell:
                WriteIndexList(((EbzCell)(object)record).bgdj());
                return;
            case ElementKind4.Block:
                WriteItem(((BlockValue)(object)record).fxbc());
                return;
            case ElementKind4.Marker:
                WriteInt32(((IndexedMarker)(object)record).GetValue());
                return;
            case ElementKind4.Control:
                WriteInt32(((ControlReference)(object)record).GetArgumentValue());
                return;
            case ElementKind4.Selection:
                WriteIndexList(((IndexedSelection)(object)record).GetIndices());
                return;
        }
    }

    private void WriteCharCell(CharCell cell)
    {
        WriteByte((byte)cell.Index);
        WriteUInt16(cell.Symbol);
    }

    private void WriteStyledElement(StyledElement element)
    {
        WriteInt32(element.agbt);
        WriteInt32(element.agbu);
        WriteInt32(element.agbv);
        WriteInt32(element.blov);
        WriteByte((byte)element.bloy);
        WriteByte((byte)element.blox);
        // A four-byte zero sits between the two style bytes and the child count.
        WriteInt32(0);
        WriteInt32(element.agby().Count);
        foreach (Node2 child in element.agby())
        {
            WriteItem(child);
        }
    }

    private void WriteTripleValue(TripleValueNode node)
    {
        WriteInt32(node.agbt);
        WriteInt32(node.agbu);
        WriteInt32(node.agbv);
    }

    internal void WriteItem(Node2 item)
    {
        // Null becomes a lone 0xff; a kind without a case writes its kind byte and then 0xff.
        if (item == null)
        {
            WriteByte(0xff);
            return;
        }

        WriteByte((byte)item.fach());
        switch (item.fach())
        {
            case NodeKind4.Element:
            case NodeKind4.Group:
                WriteStyledElement((StyledElement)(object)item);
                return;
            case NodeKind4.Triple:
                WriteTripleValue((TripleValueNode)(object)item);
                return;
            case NodeKind4.Char:
                WriteCharCell((CharCell)(object)item);
                return;
            default:
                WriteByte(0xff);
                return;
        }
    }

    internal void PrintPosition()
    {
        TextWriter output = Console.Out;
        // Prints the current position of the underlying stream to the console.
        output.WriteLine(writer.GetStream().Position);
    }

    public void Dispose()
    {
        writer.GetStream().Dispose();
    }
}
