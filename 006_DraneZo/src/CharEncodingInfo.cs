/*
 * Maps one character to bytes using a pair of 16-bit ids and holds a source object. The pair
 * majorId 3, minorId 4 selects a code-page conversion; any other pair selects a raw two-byte form.
 * The visitor and factory hooks do nothing here, or return null or zero, until a subclass
 * overrides them.
 */
using System;
using System.Text;

internal class CharEncodingInfo
{
    private ushort majorId;
    private ushort minorId;
    private qea source;

    public CharEncodingInfo(qea source)
    {
        this.source = source;
    }

    public CharEncodingInfo(ushort majorId, ushort minorId, qea source) : this(source)
    {
        this.majorId = majorId;
        this.minorId = minorId;
    }

    internal qea GetSource()
    {
        return source;
    }

    public ushort GetMajorId()
    {
        return majorId;
    }

    public void SetMajorId(ushort value)
    {
        majorId = value;
    }

    public ushort GetMinorId()
    {
        return minorId;
    }

    public void SetMinorId(ushort value)
    {
        minorId = value;
    }

    internal virtual void __nfad59f3d34e4d035fe07af8f(udt reader)
    {
    }

    internal virtual void VisitEntry(inv entry)
    {
    }

    internal virtual void VisitRange(ushort first, ushort last)
    {
    }

    internal virtual abdv CreateEntry(ynd reader)
    {
        return null;
    }

    /// <summary>
    /// Returns false only for majorId 3 with minorId 4. The one-argument constructor leaves both
    /// ids at 0, so that case reports true.
    /// </summary>
    internal bool NeedsEncoding()
    {
        if (majorId != 3)
        {
            return true;
        }
        return !(minorId == 4);
    }

    internal byte[] EncodeChar(char c)
    {
        if (majorId == 3 && minorId == 4)
        {
            // The char is first turned into UTF-16 bytes, then re-encoded into a code page named
            // in the string table, so the output length depends on that encoding.
            Encoding targetEncoding = Encoding.GetEncoding(StringTable2.GetString2(2122072910));
            Encoding unicode = Encoding.Unicode;
            char[] chars = new char[1];
            chars[0] = c;
            byte[] unicodeBytes = unicode.GetBytes(chars);
            return Encoding.Convert(Encoding.Unicode, targetEncoding, unicodeBytes);
        }
        // Any other pair gives the UTF-16 code unit as a short in machine byte order, always two
        // bytes.
        return BitConverter.GetBytes((short)c);
    }

    public virtual int MeasureChar(char c)
    {
        return 0;
    }
}
