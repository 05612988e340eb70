/// <summary>
/// Each method stores one keyed entry through the inherited __naf700eb06a3f99f4a909362b. The key
/// comes from StringTable2.ezih, and the value is the argument, encoded first in four of the
/// methods.
/// </summary>
internal sealed class OperatorWriter : DictionaryObject
{
    /// <summary>
    /// Text goes through bgyj.__n468f3dc304cf5380b99fef2d before it is stored; the Name, Key and
    /// Label variants do the same under their own keys.
    /// </summary>
    public void WriteEncodedText(string text)
    {
        this.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936620556), this.bgyj.__n468f3dc304cf5380b99fef2d(text));
    }

    public void WriteEncodedName(string text)
    {
        this.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936620568), this.bgyj.__n468f3dc304cf5380b99fef2d(text));
    }

    public void WriteInteger(int value)
    {
        this.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936633304), value);
    }

    /// <summary>
    /// WriteObject, WriteString and WriteValues use the same key and differ only in the type of
    /// value passed on.
    /// </summary>
    public void WriteObject(PdfValue value)
    {
        this.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936620565), value);
    }

    public void WriteString(string value)
    {
        this.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936620565), value);
    }

    public void WriteValues(object[] values)
    {
        this.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936620565), values);
    }

    public void WriteEncodedKey(string text)
    {
        this.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936650765), this.bgyj.__n468f3dc304cf5380b99fef2d(text));
    }

    public void WriteEncodedLabel(string text)
    {
        this.__naf700eb06a3f99f4a909362b(StringTable2.ezih(936620578), this.bgyj.__n468f3dc304cf5380b99fef2d(text));
    }
}
