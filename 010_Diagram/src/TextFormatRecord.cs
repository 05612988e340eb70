/// <summary>
/// Formats names through one StringTable format string and serializes as type byte 0x07 followed by
/// zero bytes.
/// </summary>
internal sealed class TextFormatRecord : MarkerRecord5
{
    public TextFormatRecord() { }

    public override string FormatText(params string[] names)
    {
        return string.Format(StringTable.GetString2(-231395703), names);
    }

    public override byte[] SerializeBytes()
    {
        byte[] bin = new byte[GetLength()];
        bin[0] = 0x07;
        return bin;
    }

}
