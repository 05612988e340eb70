/*
 * Holds a byte buffer and a four-part header, read as start, length, row count and column count.
 * It decodes the text in the slice from start for length bytes. Equality compares the header, the
 * flags and the buffer. The operators go through object.Equals, which handles null operands.
 */
using System;
using System.Text;

internal class BinaryValue
{
    internal QuadVersion Header;

    protected int Flags;

    protected byte[] data;

    protected BinaryValue(QuadVersion a, byte[] b)
    {
        Header = a;
        data = b;
    }

    internal QuadVersion GetHeader()
    {
        return Header;
    }

    public int GetStart()
    {
        return Header.GetFirst();
    }

    public int GetLength()
    {
        return Header.GetSecond();
    }

    public int GetRowCount()
    {
        return Header.GetThird();
    }

    public int GetColumnCount()
    {
        return Header.GetFourth();
    }

    public byte[] GetPayload()
    {
        return data;
    }

    public string GetText()
    {
        return NameTable2.DecodeString(data, GetStart(), GetLength());
    }

    public string Describe()
    {
        StringBuilder a = new StringBuilder();
        a.Append('[');
        a.Append(Header);
        a.Append(StringDecoder2.GetString(1580486050));
        a.Append(GetText());
        a.Append(StringDecoder2.GetString(1580486068));
        return a.ToString();
    }

    public bool Equals2(BinaryValue a)
    {
        if (ReferenceEquals(a, null))
        {
            return false;
        }

        if (ReferenceEquals(this, a))
        {
            return true;
        }

        // object.Equals on two arrays compares references, so two values with equal bytes in
        // different arrays are not equal.
        return object.Equals(a.Header, Header) && a.Flags == Flags && object.Equals(a.data, data);
    }

    public override bool Equals(object a)
    {
        return Equals2(a as BinaryValue);
    }

    public override int GetHashCode()
    {
        int a = Header.GetHashCode();
        // Each byte is ORed in after shifting by its offset within a 4-byte group, so bytes {1, 2}
        // add 0x0201 to the header hash.
        for (int b = 0; b < data.Length; b += 4)
        {
            for (int c = 0; c < 4 && c + b < data.Length; c++)
            {
                a |= data[b + c] << c * 8;
            }
        }

        return a;
    }

    public static bool operator ==(BinaryValue a, BinaryValue b)
    {
        return object.Equals(a, b);
    }

    public static bool operator !=(BinaryValue a, BinaryValue b)
    {
        return !object.Equals(a, b);
    }
}
