/*
 * Holds one record of an OpenType name table. Read parses six 16-bit fields in the record's stored
 * order. It passes length and offset to the base block and sets platform, encoding, language and
 * name id through private setters, so they cannot change after reading. GetEncoding chooses how
 * the record's string bytes are decoded.
 */
using System.Text;
using GalnoRas.Metadata.Formats.Font;




internal sealed partial class OpenTypeNameRecord : EncodedBlockBase
{
    private OpenTypePlatform platform;
    private ushort encodingId;
    private ushort languageId;
    private OpenTypeName nameId;

    public OpenTypePlatform GetPlatform()
    {
        return this.platform;
    }


    private void SetPlatform(OpenTypePlatform value)
    {
        this.platform = value;
    }

    public ushort GetEncodingId()
    {
        return this.encodingId;
    }


    private void SetEncodingId(ushort value)
    {
        this.encodingId = value;
    }

    public ushort GetLanguageId()
    {
        return this.languageId;
    }


    private void SetLanguageId(ushort value)
    {
        this.languageId = value;
    }

    public OpenTypeName GetNameId()
    {
        return this.nameId;
    }


    private void SetNameId(OpenTypeName value)
    {
        this.nameId = value;
    }

    /// <summary>
    /// Only a Macintosh record with encoding id 0 uses ASCII; every other platform or encoding
    /// falls back to big-endian UTF-16. Example: Macintosh with encoding 1 gives BigEndianUnicode.
    /// </summary>
    public override Encoding GetEncoding()
    {
        var platform = GetPlatform();

        if (platform != OpenTypePlatform.Macintosh)
        {
            return Encoding.BigEndianUnicode;
        }
        else if (GetEncodingId() == 0)
        {
            return Encoding.ASCII;
        }

        return Encoding.BigEndianUnicode;
    }

    public static OpenTypeNameRecord Read(BinaryFieldReader reader)
    {
        // Platform and name id are cast to enums without a range check, so values outside the
        // enums are kept as plain numbers.
        var platform = (OpenTypePlatform)reader.ReadUInt16();
        var encodingId = reader.ReadUInt16();
        var languageId = reader.ReadUInt16();
        var nameId = (OpenTypeName)reader.ReadUInt16();
        var length = reader.ReadUInt16();
        var offset = reader.ReadUInt16();

        // Length and offset go to the constructor rather than to setters.
        var record = new OpenTypeNameRecord(length, offset);

        record.SetPlatform(platform);
        record.SetEncodingId(encodingId);
        record.SetLanguageId(languageId);
        record.SetNameId(nameId);
        return record;
    }

    public override string ToString()
    {
        return string.Format(StringTable.GetTagName(-510295333), this.GetNameId().ToString(), this.kuh());
    }
}
