/*
 * Describes a font encoding whose codes are always exactly two bytes long. The label depends on
 * the enabled flag. Primary and secondary maps are the same CMapTable built around this encoding,
 * so lookups through either share one table. The length checks accept only 2. Code values are
 * accepted up to 0xFFFF unless BitUtil flags them invalid.
 */
using System;

internal sealed class TwoByteFontEncoding : FontEncodingBase
{
    protected CMapTable encodingTable;

    public TwoByteFontEncoding(bool enabled)
    {
        this.SetEnabled(enabled);
        this.SetLabel(enabled ? StringTable5.Lookup(-845038760) : StringTable5.Lookup(-844158765));
        this.SetContext(null);
        this.encodingTable = new CMapTable(this);
        this.codeMode = CharClassMatcher.CodeMode.Fixed;
    }

    public override IIdMap GetPrimaryMap()
    {
        return this.encodingTable;
    }

    public override IIndexedIdMap GetSecondaryMap()
    {
        return this.encodingTable;
    }

    public override CharClassMatcher.LoadOptions2 GetEncodingType()
    {
        return CharClassMatcher.LoadOptions2.TwoByte;
    }

    public override void ReadWidths(byte[] codes, byte[] widths)
    {
        // Reading widths from code and width bytes is refused outright with
        // IncorrectFontUsageException.
        throw new DraneZo.IncorrectFontUsageException(StringTable5.Lookup(-844158750));
    }

    public override bool IsTwoByteChar(char value)
    {
        // A single char is never classed as two-byte here; only the length-based overloads answer
        // true.
        return false;
    }

    public override bool IsTwoByte(char[] chars, int length)
    {
        return length == 2;
    }

    public override bool IsTwoByte(uint code)
    {
        // Codes flagged invalid are rejected first; otherwise 0x1234 passes and 0x10000 fails.
        if (BitUtil.IsInvalidCode(code))
        {
            return false;
        }
        return code <= 0xFFFF;
    }

    public override bool IsTwoByte(byte[] bytes, int length)
    {
        return length == 2;
    }

    public override uint CodeLength()
    {
        return 2u;
    }

    public override bool IsValidByte(byte value)
    {
        // Every byte value may appear in a code, since validity rests on length alone.
        return true;
    }

    protected override bool IsValidLength(int length)
    {
        return length == 2;
    }
}
