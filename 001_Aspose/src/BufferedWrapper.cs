/// <summary>
/// Pairs another CipherParameters with a byte buffer. AppendBytes hands that buffer and a caller's
/// slice to ArrayCopier.acrw, and GetBufferLength reports the buffer's fixed size.
/// </summary>
internal sealed class BufferedWrapper : CipherParameters
{
    readonly CipherParameters inner;
    readonly byte[] buffer;

    public void AppendBytes(byte[] buf, int offset, int length)
    {
        ArrayCopier.acrw<byte>(buffer, buf, offset, length);
    }

    public CipherParameters GetInner()
    {
        return inner;
    }

    public int GetBufferLength()
    {
        return buffer.Length;
    }
}
