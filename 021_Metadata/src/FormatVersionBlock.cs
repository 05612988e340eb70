/// <summary>
/// Holds a 32-bit version read from a record body that is the version followed by two skipped
/// bytes. SetInitialLength returns the fixed FormatGuid, and ReadFrom reads the body directly.
/// </summary>
internal sealed class FormatVersionBlock : SizedBinaryRecord
{
    private uint version;
    public static readonly System.Guid FormatGuid = new System.Guid(StringTable.GetTagName(-510352315));

    public override System.Guid SetInitialLength()
    {
        return FormatGuid;
    }

    public uint GetVersion()
    {
        return this.version;
    }

    private void SetVersion(uint version) => this.version = version;

    public void ReadFrom(BinaryStreamReader reader)
    {
        this.ReadBody(reader);
    }

    protected override void ReadBody(BinaryStreamReader reader)
    {
        this.SetVersion(reader.ReadUInt32());
        reader.SkipBytes(2L);
    }
}
