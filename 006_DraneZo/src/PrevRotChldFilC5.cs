/*
 * Rebuilds cells and node trees from a binary stream by reading fields in a fixed order through a
 * wrapped reader. ReadEntry reads a flags byte, a kind byte and a tag byte, then dispatches on the
 * tag to read that cell's payload and store it into an ExecutionState slot. Nodes are read
 * recursively, with styled elements reading a child count and then that many nested nodes. Every
 * read advances the stream, so callers must request fields in exactly the order they were written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class BinaryDataReader : IDisposable
{
    internal BinaryDataReader(Stream stream, DocumentPrinter printer)
    {
        this.reader = new BigEndianReader(stream);
        this.printer = printer;
    }

    internal byte[] ReadBytes(int length)
    {
        return this.reader.beek(length);
    }

    /// <summary>
    /// Logs the field name through the printer before throwing, so the failing field can be
    /// identified from the output.
    /// </summary>
    private void ReportOverflow(string name)
    {
        this.printer.WriteRawLine(StringTable5.Lookup(-843652953) + name);
        throw new cuc();
    }

    internal ushort ReadUInt16()
    {
        return this.reader.beee();
    }

    internal byte ReadByte()
    {
        return this.reader.beej();
    }

    internal int ReadInt32()
    {
        return this.reader.beeb();
    }

    internal uint ReadUInt32()
    {
        return this.reader.beec();
    }

    /// <summary>
    /// Identical to ReadUInt16.
    /// </summary>
    internal ushort ReadShort()
    {
        return this.reader.beee();
    }

    /// <summary>
    /// Both bounds are inclusive; a value outside them throws without logging.
    /// </summary>
    internal int ReadIntInRange(int min, int max)
    {
        int num = this.ReadInt32();
        if (num < min || num > max)
        {
            throw new cuc();
        }
        return num;
    }

    /// <summary>
    /// Below min throws silently; above max logs the name first and then throws, so with min 0, max
    /// 10 a read of 11 prints the name and throws.
    /// </summary>
    internal int ReadBoundedInt(int min, int max, string name)
    {
        int num = this.ReadInt32();
        if (num < min)
        {
            throw new cuc();
        }
        if (num > max)
        {
            this.ReportOverflow(name);
        }
        return num;
    }

    internal string ReadAsciiString(int length)
    {
        return Encoding.ASCII.GetString(this.ReadBytes(length));
    }

    /// <summary>
    /// Length-prefixed: an Int32 byte count followed by that many bytes decoded as UTF-8.
    /// </summary>
    internal string ReadUtf8String()
    {
        int length = this.ReadInt32();
        return Encoding.UTF8.GetString(this.ReadBytes(length));
    }

    /// <summary>
    /// A first byte of 4 means no placement and ends the read after one byte. Otherwise fields are
    /// read as left glyph, right glyph, y1, x, x2 but passed to the constructor as y1, x, left, x2,
    /// right.
    /// </summary>
    internal Spacing2 ReadPlacement()
    {
        byte b = this.ReadByte();
        if (b == 4)
        {
            return null;
        }
        CellRef leftGlyph = (CellRef)b;
        CellRef rightGlyph = (CellRef)this.ReadByte();
        int y1 = this.ReadInt32();
        int x = this.ReadInt32();
        int x2 = this.ReadInt32();
        // All-zero placements reuse the shared Spacing2.eddg instance instead of allocating.
        if (y1 == 0 && x == 0 && leftGlyph == 0 && x2 == 0 && rightGlyph == 0)
        {
            return Spacing2.eddg;
        }
        return new Spacing2(y1, x, leftGlyph, x2, rightGlyph);
    }

    /// <summary>
    /// A zero count yields null; otherwise each of the count steps reads two Int32 values,
    /// appending the first to one list and the second to the other.
    /// </summary>
    private CodeTable2 ReadCodeTable()
    {
        int num = this.ReadInt32();
        if (num == 0)
        {
            return null;
        }
        CodeTable2 table = new CodeTable2(num);
        for (int i = 0; i < num; i++)
        {
            table.ehtx().Add(this.ReadInt32());
            table.ehtw().Add(this.ReadInt32());
        }
        return table;
    }

    /// <summary>
    /// Reads an Int32 count and that many UInt16 values widened to int; a zero count gives an empty
    /// list, not null.
    /// </summary>
    private List<int> ReadIndexList()
    {
        List<int> list = new List<int>();
        int num = this.ReadInt32();
        for (int i = 0; i < num; i++)
        {
            list.Add((int)this.ReadUInt16());
        }
        return list;
    }

    internal void ReadEntry(int index, ExecutionState state)
    {
        byte flags = this.ReadByte();
        TokenKind3 kind = (TokenKind3)this.ReadByte();
        switch (this.ReadByte())
        {
            case 0:
                state.SetCell(index, new EdgeRecord(kind, this.ReadPlacement(), flags));
                return;
            case 1:
                state.SetCell(index, new StateHolder(kind, flags, this.ReadCodeTable()));
                return;
            case 2:
                state.SetCell(index, new EbzCell(kind, flags, this.ReadIndexList()));
                return;
            case 3:
                // The kind byte already read is ignored here and replaced by 119.
                state.SetCell(index, new BlockValue((TokenKind3)119, (StyledElement)this.ReadNode(), flags));
                return;
            case 4:
                state.SetCell(index, new IndexedMarker(kind, this.ReadInt32(), flags));
                return;
            case 5:
            {
                int reference = this.ReadInt32();
                // The -1 reference with zero flags maps to a shared instance and is not cached;
                // any other reference creates a new control that is also stored through
                // SetCachedValue.
                if (reference == -1 && flags == 0)
                {
                    state.SetCell(index, ControlReference.agop);
                    return;
                }
                ControlReference control = new ControlReference(kind, flags, reference);
                state.SetCell(index, control);
                state.SetCachedValue(index, control);
                return;
            }
            case 6:
            {
                IndexedSelection selection = new IndexedSelection(kind);
                selection.epwk(flags);
                selection.SetIndices(this.ReadIndexList());
                state.SetCell(index, selection);
                return;
            }
            // An unknown tag stores null and reads no payload, leaving the stream at the next
            // entry.
            default:
                state.SetCell(index, null);
                return;
        }
    }

    private CharCell ReadCharCell()
    {
        byte format = this.ReadByte();
        return new CharCell(format, (char)this.ReadUInt16());
    }

    private StyledElement ReadStyledElement(NodeKind4 kind)
    {
        StyledElement element;
        // ReadNode only calls this for kinds 0 and 1, so 1 produces ColumnResult and 0 produces
        // IndentedElement.
        if (kind != 0)
        {
            element = new ColumnResult();
        }
        else
        {
            element = new IndentedElement();
        }
        element.agbt = this.ReadInt32();
        element.agbu = this.ReadInt32();
        element.agbv = this.ReadInt32();
        element.blov = this.ReadInt32();
        element.bloy = (CellRef)this.ReadByte();
        element.blox = (LayoutNode)this.ReadByte();
        element.blow = this.ReadInt32();
        // Children are read recursively, so nesting depth follows the data.
        int num = this.ReadInt32();
        for (int j = 0; j < num; j++)
        {
            element.agby().Add(this.ReadNode());
        }
        return element;
    }

    private TripleValueNode ReadTriple()
    {
        TripleValueNode node = new TripleValueNode();
        node.agbt = this.ReadInt32();
        node.agbu = this.ReadInt32();
        node.agbv = this.ReadInt32();
        return node;
    }

    internal Node2 ReadNode()
    {
        NodeKind4 kind = (NodeKind4)this.ReadByte();
        switch ((int)kind)
        {
            case 0:
            case 1:
                return this.ReadStyledElement(kind);
            case 2:
                return this.ReadTriple();
            case 100:
                return this.ReadCharCell();
        }
        // An unrecognised kind yields null after consuming only its kind byte.
        return null;
    }

    public void Dispose()
    {
        this.reader.beea().Dispose();
    }

    private readonly BigEndianReader reader;

    private readonly DocumentPrinter printer;
}

internal static class ObjectDisposableFactory
{
    /// <summary>
    /// Fetches a delegate of this Func type from TypeRegistry through Get&lt;short&gt; and invokes
    /// it with the three arguments, returning its result.
    /// </summary>
    public static IDisposable CreateDisposable(object first, object second, int value)
    {
        return TypeRegistry<Func<object, object, int, IDisposable>>.Get<short>()(first, second, value);
    }
}
