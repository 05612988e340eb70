/// <summary>
/// Record whose name comes from StringTable and whose code is fixed. It is either read from a byte
/// array at an offset or built empty, and it always reports record type 123.
/// </summary>
internal sealed class EmbeddedFontData : NamedStringRecord
{
    public EmbeddedFontData(byte[] data, int offset)
        : base(data, offset, StringTable.GetString2(-231465549), 1073742068)
    {
    }

    public EmbeddedFontData()
        : base(StringTable.GetString2(-231465549), 1073742068)
    {
    }

    protected override byte GetRecordType()
    {
        return 123;
    }
}
