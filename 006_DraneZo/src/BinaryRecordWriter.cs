/*
 * Serializes records and typed nodes into a stream through a BinaryPacker, while keeping two
 * running counters that callers read back with GetRecordCount and GetByteCount. Primitive writes
 * go straight to the packer. The composite writers first write a kind or category value as a byte,
 * which then picks the layout of the fields of the matching concrete type. WriteItem and
 * WriteStyled call each other, so styled elements can nest to any depth. Dispose disposes the
 * stream the packer reports, so nothing can be written after it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class BinaryRecordWriter : IDisposable
{
    private readonly BinaryPacker _packer;
    private readonly OutputWriter _output;
    /// <summary>
    /// Incremented once for each non-null segment, each non-null sequence and each integer list
    /// written; all other writes leave it unchanged.
    /// </summary>
    private int _recordCount;
    /// <summary>
    /// Grows by amounts that WriteSegment, WriteSequence and WriteIntList work out from the
    /// record's own counts, not from the number of bytes the packer emits.
    /// </summary>
    private int _byteCount;

    internal BinaryRecordWriter(Stream stream, OutputWriter output)
    {
        _packer = new BinaryPacker(stream);
        _output = output;
    }

    internal int GetRecordCount()
    {
        return _recordCount;
    }

    internal int GetByteCount()
    {
        return _byteCount;
    }

    internal void WriteUInt16(ushort value)
    {
        _packer.WriteUInt16(value);
    }

    internal void WriteInt32(int value)
    {
        _packer.WriteInt32(value);
    }

    internal void WriteUInt32(uint value)
    {
        _packer.WriteUInt32(value);
    }

    /// <summary>
    /// Emits exactly the same two bytes as WriteUInt16.
    /// </summary>
    internal void WriteCount16(ushort value)
    {
        _packer.WriteUInt16(value);
    }

    internal void WriteByte(byte value)
    {
        _packer.WriteByte(value);
    }

    internal void WriteBytes(byte[] data)
    {
        _packer.WriteBytes(data, 0, data.Length);
    }

    /// <summary>
    /// The optional prefix is the UTF-8 byte count, not the character count, so "é" writes a prefix
    /// of 2 followed by 2 bytes; a null text throws from GetBytes.
    /// </summary>
    internal void WriteString(string text, bool writeLength)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(text);
        if (writeLength)
        {
            _packer.WriteInt32(bytes.Length);
        }
        _packer.WriteBytes(bytes, 0, bytes.Length);
    }

    internal void WriteSegment(TextPlacement placement)
    {
        // A null placement is written as the single byte 4 and adds nothing to either counter;
        // otherwise two kind bytes and three Int32 values follow, adding one record and 4 to the
        // byte counter.
        if (placement == null)
        {
            WriteByte(4);
        }
        else
        {
            WriteByte((byte)placement.horizontal.Kind);
            WriteByte((byte)placement.vertical.Kind);
            WriteInt32(placement.offset);
            WriteInt32(placement.horizontal.Value);
            WriteInt32(placement.vertical.Value);
            _recordCount++;
            _byteCount += 4;
        }
    }

    private void WriteSequence(NodeSequence sequence)
    {
        if (sequence == null)
        {
            WriteInt32(0);
        }
        else
        {
            // The count is cast to a byte, so only its low 8 bits are written, while a null
            // sequence instead writes a four-byte zero; each pair writes the second value before
            // the first, and a sequence of 3 adds 6 to the byte counter.
            WriteByte((byte)sequence.Count());
            for (int i = 0; i < sequence.Count(); i++)
            {
                WriteInt32(sequence.GetSecondValues()[i]);
                WriteInt32(sequence.GetFirstValues()[i]);
            }
            _recordCount++;
            _byteCount += 2 * sequence.Count();
        }
    }

    private void WriteIntList(List<int> values)
    {
        // Values are cast to ushort, so only their low 16 bits follow the Int32 count; 5 values
        // add 5 / 2 + 1 = 3 to the byte counter, an empty list adds 1, and a null list throws on
        // Count.
        WriteInt32(values.Count);
        foreach (int value in values)
        {
            WriteUInt16((ushort)value);
        }
        _recordCount++;
        _byteCount += values.Count / 2 + 1;
    }

    internal void WriteSubtable(ComponentBase3 component)
    {
        // The host kind picks both the payload and the type the component is cast to; a component
        // whose type does not match its host kind throws InvalidCastException, and unlisted kinds
        // write only these three header bytes.
        WriteByte(component.GetFlags());
        WriteByte((byte)component.GetTarget());
        WriteByte((byte)component.GetHost());
        switch (component.GetHost())
        {
            case ComponentKind.Request:
                WriteSegment(((LinkedRequest)component).GetRequest());
                break;
            case ComponentKind.Operand:
                WriteSequence(((TargetedOperand)component).GetTarget2());
                break;
            case ComponentKind.Identifiers:
                WriteIntList(((IdentifierSet)component).GetItems());
                break;
            case ComponentKind.Resource:
                WriteItem(((ResourceReference)component).GetReference());
                break;
            case ComponentKind.Integer:
                WriteInt32(((IntegerValue9)component).GetValue());
                break;
            case ComponentKind.Indexed:
                WriteInt32(((IndexedReference)component).GetOrdinal());
                break;
            case ComponentKind.IntList:
                WriteIntList(((IntListValue)component).GetItems());
                break;
            default:
                break;
        }
    }

    private void WriteCharCode(CharCodeNode node)
    {
        WriteByte((byte)node.Kind);
        WriteUInt16(node.Code);
    }

    private void WriteStyled(StyledElement2 element)
    {
        // Four Int32 fields, the border and style bytes and a constant Int32 0 come before the
        // child count; each child then goes through WriteItem, so a null child is written as 255.
        WriteInt32(element.Index);
        WriteInt32(element.Start);
        WriteInt32(element.Length);
        WriteInt32(element.Spacing);
        WriteByte((byte)element.Border);
        WriteByte((byte)element.Style);
        WriteInt32(0);
        WriteInt32(element.GetChildren().Count);
        foreach (ResourceBase2 child in element.GetChildren())
        {
            WriteItem(child);
        }
    }

    private void WriteRange(RangeOperand range)
    {
        WriteInt32(range.Index);
        WriteInt32(range.Start);
        WriteInt32(range.Length);
    }

    internal void WriteItem(ResourceBase2 item)
    {
        // Null writes only 255; a known category writes its byte and then the fields of its type,
        // while an unknown category writes its byte followed by 255. Block and Inline share the
        // styled layout.
        if (item == null)
        {
            WriteByte(255);
            return;
        }
        WriteByte((byte)item.GetCategory());
        switch (item.GetCategory())
        {
            case NodeKind13.Block:
            case NodeKind13.Inline:
                WriteStyled((StyledElement2)item);
                break;
            case NodeKind13.Range:
                WriteRange((RangeOperand)item);
                break;
            case NodeKind13.CharCode:
                WriteCharCode((CharCodeNode)item);
                break;
            default:
                WriteByte(255);
                break;
        }
    }

    internal void PrintPosition()
    {
        Console.Out.WriteLine(_packer.GetStream().Position);
    }

    public void Dispose()
    {
        _packer.GetStream().Dispose();
    }
}
