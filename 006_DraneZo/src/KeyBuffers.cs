/// <summary>
/// Holds a ready flag and two byte arrays. It starts with an 8-byte array, a 4-byte array and the
/// flag false. The setters replace the arrays by reference without checking length, and the getters
/// return the arrays themselves, so callers can change their contents in place.
/// </summary>
internal sealed class KeyBuffers
{
    private bool ready;
    private byte[] firstBuffer;
    private byte[] secondBuffer;

    public KeyBuffers()
    {
        SetFirstBuffer(new byte[8]);
        SetSecondBuffer(new byte[4]);
    }

    internal bool IsReady()
    {
        return this.ready;
    }

    internal void SetReady(bool value)
    {
        this.ready = value;
    }

    internal byte[] GetFirstBuffer()
    {
        return this.firstBuffer;
    }

    internal void SetFirstBuffer(byte[] value)
    {
        this.firstBuffer = value;
    }

    internal byte[] GetSecondBuffer()
    {
        return this.secondBuffer;
    }

    internal void SetSecondBuffer(byte[] value)
    {
        this.secondBuffer = value;
    }
}
