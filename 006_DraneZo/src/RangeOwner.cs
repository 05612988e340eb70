/*
 * Holds two 16-bit identifiers and a parent owner, and turns a char into bytes according to that
 * identifier pair; the remaining virtual members are empty hooks for subclasses.
 */
using System;
using System.Text;

internal class RangeOwner
{
    private ushort rowIndex;

    private ushort columnIndex;

    private SpanOwner owner;

    public RangeOwner(SpanOwner parent)
    {
        owner = parent;
    }

    public RangeOwner(ushort platformId, ushort encodingId, SpanOwner parent)
        : this(parent)
    {
        rowIndex = platformId;
        columnIndex = encodingId;
    }

    internal SpanOwner GetOwner()
    {
        return owner;
    }

    public ushort GetRowIndex()
    {
        return rowIndex;
    }

    public void SetRowIndex(ushort value)
    {
        rowIndex = value;
    }

    public ushort GetColumnIndex()
    {
        return columnIndex;
    }

    public void SetColumnIndex(ushort value)
    {
        columnIndex = value;
    }

    internal virtual void WriteTo(BigEndianReader reader)
    {
    }

    internal virtual void ReadFrom(BinaryStreamWriter2 writer)
    {
    }

    internal virtual void SetRange(ushort first, ushort last)
    {
    }

    internal virtual CharMap CreateHandler(FontContext3 context)
    {
        return null;
    }

    internal bool IsValidRange()
    {
        // Returns false only for the pair (3, 4); every other pair, including (3, 0), counts as
        // valid.
        if (rowIndex != 3)
        {
            return true;
        }
        return columnIndex != 4;
    }

    internal byte[] EncodeChar(char value)
    {
        // For (3, 4) the char is encoded as UTF-16 and converted to the encoding named by the
        // string table. Any other pair gives the two bytes of its 16-bit value in machine byte
        // order, e.g. 'A' gives 0x41, 0x00 on little-endian hardware.
        if (rowIndex == 3 && columnIndex == 4)
        {
            Encoding target = Encoding.GetEncoding(StringTable5.Lookup(-844782267));
            Encoding encoding = Encoding.Unicode;
            char[] array = new char[1];
            array[0] = value;
            byte[] bytes = encoding.GetBytes(array);
            return Encoding.Convert(Encoding.Unicode, target, bytes);
        }
        return BitConverter.GetBytes((short)value);
    }

    public virtual int GetCharWidth(char value)
    {
        return 0;
    }
}
