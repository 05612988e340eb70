/// <summary>
/// Carries a record's label and three unsigned 32-bit values (sequence, offset and checksum), each
/// read and set through a same-named method pair; nothing here checks or computes them.
/// </summary>
internal sealed class RecordHeader
{

    private string label;

    private uint sequence;

    private uint offset;

    private uint checksum;

    public string Label()
    {
        return label;
    }

    public void Label(string value)
    {
        label = value;
    }

    public uint Sequence()
    {
        return sequence;
    }

    public void Sequence(uint value)
    {
        sequence = value;
    }

    public uint Offset()
    {
        return offset;
    }

    public void Offset(uint value)
    {
        offset = value;
    }

    public uint Checksum()
    {
        return checksum;
    }

    public void Checksum(uint value)
    {
        checksum = value;
    }
}
