/// <summary>
/// ReadOptions subclass carrying a position, a byte array, a timestamp and a flags value through
/// plain getters and setters. Nothing is validated, so the position is not checked against the
/// data's length, and every field starts at zero or null.
/// </summary>
internal sealed class RecordBuffer : ReadOptions
{
    private int position;

    private byte[] data;

    private long timestamp;

    private int flags;

    public RecordBuffer()
    {
    }

    public int GetPosition()
    {
        return position;
    }

    public void SetPosition(int value)
    {
        position = value;
    }

    public byte[] GetData()
    {
        return data;
    }

    public void SetData(byte[] value)
    {
        data = value;
    }

    public long GetTimestamp()
    {
        return timestamp;
    }

    public void SetTimestamp(long value)
    {
        timestamp = value;
    }

    public int GetFlags()
    {
        return flags;
    }

    public void SetFlags(int value)
    {
        flags = value;
    }
}
