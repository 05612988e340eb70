/// <summary>
/// Mutable slot pairing a byte array with an owner kind and an offset. The offset starts at
/// int.MinValue, so an unset offset is told apart from any real one, including zero.
/// </summary>
internal sealed class StreamSlot
{
    private byte[] data;

    private EncodingEntryKind owner;

    private int offset = int.MinValue;

    public byte[] GetData()
    {
        return data;
    }

    public void SetData(byte[] value)
    {
        data = value;
    }

    public int GetOffset()
    {
        return offset;
    }

    public void SetOffset(int value)
    {
        offset = value;
    }

    public EncodingEntryKind GetOwner()
    {
        return owner;
    }

    public void SetOwner(EncodingEntryKind value)
    {
        owner = value;
    }
}
