/*
 * Pairs a string reference with an integer. FormatText renders the string and a list of names
 * through format strings. SerializeBytes writes a type byte, the base code and the integer, but
 * not the string.
 */
using System;

internal class NamedStringRecord : RecordBase
{
    private int xlsxTypeId;
    private string uriReference = string.Empty;

    /// <summary>
    /// The code is read as four bytes at start + 1, past the type byte at start, in BitConverter's
    /// byte order.
    /// </summary>
    public NamedStringRecord(byte[] srcbuf, int start, string uriReference, int compressedXlsxTypeId)
        : base(BitConverter.ToInt32(srcbuf, start + 1), 9)
    {
        //set start as start+1 to skip the type
        this.uriReference = uriReference;
        this.xlsxTypeId = compressedXlsxTypeId;
    }

    public NamedStringRecord(string uri, int com)
        : base(0, 9)
    {
        this.uriReference = uri;
        this.xlsxTypeId = com;
    }

    /// <summary>
    /// The bool argument is unused; resvered becomes the base's first argument.
    /// </summary>
    public NamedStringRecord(int resvered, string uri, int com, bool extensive)
        : base(resvered, 9)
    {
        this.uriReference = uri;
        this.xlsxTypeId = com;
    }

    /// <summary>
    /// Unlike the other constructors, this passes 0 first and resvered as the second base argument
    /// instead of 9.
    /// </summary>
    public NamedStringRecord(int resvered, string uri, int com)
         : base(0, resvered)
    {
        this.uriReference = uri;
        this.xlsxTypeId = com;
    }

    public override string FormatText(params string[] names)
    {
        string nameIns = string.Empty;
        // Example: names a and b format a with the separator string and b with an empty one, so no
        // separator follows the last name.
        for (int i = 0; i < names.Length; i++)
        {
            nameIns += string.Format(StringTable.GetString2(-231418400), names[i], i == names.Length - 1 ? string.Empty : StringTable.GetString2(-231421945));
        }
        string result = string.Format(StringTable.GetString2(-231419979), this.GetText(), nameIns);

        return result;
    }


    public override byte[] SerializeBytes()
    {
        // Offsets 0 to 8 are written, so GetLength must be at least 9.
        var bin = new byte[GetLength()];
        bin[0] = GetRecordType();
        Array.Copy(BitConverter.GetBytes(this.GetCode()), 0, bin, 1, 4);
        Array.Copy(BitConverter.GetBytes(this.xlsxTypeId), 0, bin, 5, 4);
        return bin;
    }

    protected string GetText()
    {
        return this.uriReference;
    }

    protected void SetText(string reference)
    {
        this.uriReference = reference;
    }

    protected int GetLevel()
    {
        return this.xlsxTypeId;
    }

    protected virtual byte GetRecordType()
    {
        return 0x81;
    }
}
