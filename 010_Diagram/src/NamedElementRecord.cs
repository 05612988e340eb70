/// <summary>
/// Fixes NamedStringRecord to the name "ChartProps" and one id, read from a buffer or built empty.
/// </summary>
internal sealed class NamedElementRecord
    : NamedStringRecord
{
    public NamedElementRecord(byte[] buf, int pos)
        : base(buf, pos, "ChartProps", 1073742026)
    { }

    public NamedElementRecord()
        : base("ChartProps", 1073742026)
    { }
}
