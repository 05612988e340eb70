/*
 * Serializes a payload model into a binary stream through a PayloadStreamWriter, one primitive at
 * a time. WriteValue writes a three-byte header of flags, scope and kind, then dispatches on the
 * kind to the type-reference, range, list, node or integer writers. WriteNode recurses through
 * group children, so a tree is emitted depth first with each group's child count written ahead of
 * its children. Type references, range sets and lists also raise two counters that ObjectCount and
 * ByteCount read back. Nothing is buffered here, so bytes reach the stream in exactly the call
 * order and must be read back in that same order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class BinaryPayloadWriter : IDisposable
{
    private readonly PayloadStreamWriter writer;
    private readonly WriterOptions options;
    /// <summary>
    /// Number of type references, range sets and lists written so far; the primitive writers leave
    /// it unchanged.
    /// </summary>
    private int objectCount;
    /// <summary>
    /// Running tally raised by the amounts set in WriteTypeReference, WriteRanges and WriteList,
    /// not by every byte written.
    /// </summary>
    private int byteCount;

    internal BinaryPayloadWriter(Stream stream, WriterOptions options)
    {
        writer = new PayloadStreamWriter(stream);
        this.options = options;
    }

    internal int ObjectCount()
    {
        return objectCount;
    }

    internal int ByteCount()
    {
        return byteCount;
    }

    internal void WriteUInt16(ushort value)
    {
        writer.WriteUInt16(value);
    }

    internal void WriteInt32(int value)
    {
        writer.WriteInt32(value);
    }

    internal void WriteUInt32(uint value)
    {
        writer.WriteUInt32(value);
    }

    internal void WriteUInt16Copy(ushort value)
    {
        writer.WriteUInt16(value);
    }

    internal void WriteByte(byte value)
    {
        writer.WriteByte(value);
    }

    internal void WriteBytes(byte[] data)
    {
        writer.Write(data, 0, data.Length);
    }

    internal void WriteString(string text, bool writeLength)
    {
        // When requested, the length prefix is the UTF-8 byte count rather than the character
        // count, so "é" gives 2.
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        if (writeLength)
        {
            writer.WriteInt32(bytes.Length);
        }
        writer.Write(bytes, 0, bytes.Length);
    }

    internal void WriteTypeReference(TypeReference reference)
    {
        // A null reference is written as the single marker byte 4 with nothing after it.
        if (reference == null)
        {
            WriteByte(4);
            return;
        }
        // Non-null layout is the source kind byte, the target kind byte, then id, source index and
        // target index as Int32s, 14 bytes in all.
        WriteByte((byte)reference.Source.Kind);
        WriteByte((byte)reference.Target.Kind);
        WriteInt32(reference.Id);
        WriteInt32(reference.Source.Index);
        WriteInt32(reference.Target.Index);
        objectCount++;
        byteCount += 4;
    }

    private void WriteRanges(RangeSet ranges)
    {
        if (ranges == null)
        {
            WriteInt32(0);
            return;
        }
        // The cast keeps only the low 8 bits of the count; each range then follows as a start and
        // end Int32 pair taken from the parallel arrays.
        WriteByte((byte)ranges.GetCount());
        for (int i = 0; i < ranges.GetCount(); i++)
        {
            WriteInt32(ranges.GetStarts()[i]);
            WriteInt32(ranges.GetEnds()[i]);
        }
        objectCount++;
        // Adds two per range, so 3 ranges add 6.
        byteCount += 2 * ranges.GetCount();
    }

    private void WriteList(List<int> items)
    {
        WriteInt32(items.Count);
        foreach (int item in items)
        {
            // Each item is cast to ushort, keeping only its low 16 bits, so 65537 is written as 1.
            WriteUInt16((ushort)item);
        }
        objectCount++;
        // Integer division: 5 items add 5 / 2 + 1 = 3.
        byteCount += items.Count / 2 + 1;
    }

    internal void WriteValue(PayloadValue value)
    {
        WriteByte(value.GetFlags());
        WriteByte((byte)value.GetScope());
        WriteByte((byte)value.GetKind());
        // Kinds without a case get only the three header bytes.
        switch (value.GetKind())
        {
            case PayloadValueKind.TypeReference:
                WriteTypeReference(((TypeReferenceValue)value).GetTypeReference());
                return;
            case PayloadValueKind.Ranges:
                WriteRanges(((RangesValue)value).GetRanges());
                return;
            case PayloadValueKind.List:
                WriteList(((ListValue)value).GetItems());
                return;
            case PayloadValueKind.Node:
                WriteNode(((NodeValue)value).GetNode());
                return;
            case PayloadValueKind.Integer:
                WriteInt32(((IntegerValue)value).GetValue());
                return;
            case PayloadValueKind.Index:
                WriteInt32(((IndexValue)value).GetIndex());
                return;
            case PayloadValueKind.IndexList:
                WriteList(((IndexListValue)value).GetIndices());
                return;
            default:
                return;
        }
    }

    private void WriteRegion(Region region)
    {
        WriteByte((byte)region.Kind);
        WriteUInt16(region.Code);
    }

    private void WriteGroup(GroupNode node)
    {
        WriteInt32(node.Start);
        WriteInt32(node.End);
        WriteInt32(node.Level);
        WriteInt32(node.Id);
        WriteByte((byte)node.Direction);
        WriteByte((byte)node.Alignment);
        // A constant zero Int32 sits between the alignment byte and the child count in every group
        // record.
        WriteInt32(0);
        WriteInt32(node.GetChildren().Count);
        // Each child goes through WriteNode, so it gets its own kind byte and nested groups are
        // written depth first.
        foreach (Node child in node.GetChildren())
        {
            WriteNode(child);
        }
    }

    private void WriteLeaf(LeafNode node)
    {
        WriteInt32(node.Start);
        WriteInt32(node.End);
        WriteInt32(node.Level);
    }

    internal void WriteNode(Node node)
    {
        if (node == null)
        {
            // 255 marks an absent node; unknown kinds also write 255, but after their own kind
            // byte.
            WriteByte(255);
            return;
        }
        WriteByte((byte)node.GetKind());
        switch (node.GetKind())
        {
            case NodeKind.Block:
            case NodeKind.Inline:
                WriteGroup((GroupNode)node);
                return;
            case NodeKind.Leaf:
                WriteLeaf((LeafNode)node);
                return;
            case NodeKind.Region:
                WriteRegion((Region)node);
                return;
            default:
                WriteByte(255);
                return;
        }
    }

    internal void PrintPosition()
    {
        // Prints the underlying stream's current position to standard output.
        Console.Out.WriteLine(writer.GetBaseStream().Position);
    }

    public void Dispose()
    {
        // Disposes the base stream taken from the writer.
        writer.GetBaseStream().Dispose();
    }
}
