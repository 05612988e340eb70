/// <summary>
/// Appends single bytes into an array allocated once at construction, moving a write cursor
/// forward; GetPosition reports how many bytes were written, GetBuffer returns the whole array.
/// </summary>
internal sealed class ByteBuffer3
{
    private byte[] buffer;

    private int position;

    public ByteBuffer3(int initialCapacity)
    {
        buffer = new byte[initialCapacity];
    }

    public void WriteByte(byte b)
    {
        int index = position;
        byte[] target = buffer;
        position = index + 1;
        target[index] = b;
    }

    public byte[] GetBuffer()
    {
        return buffer;
    }

    public int GetPosition()
    {
        return position;
    }
}
