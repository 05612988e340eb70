/// <summary>
/// Pairs inner cipher parameters with a byte buffer. AppendBytes passes a slice of source to
/// ArrayCopier.CopyInto with the buffer, and BufferLength reports the buffer's size.
/// </summary>
internal sealed class PrefixedBuffer : CipherParameters
{
    private readonly CipherParameters inner;
    private readonly byte[] buffer;

    public void AppendBytes(byte[] source, int offset, int length)
    {
        ArrayCopier.CopyInto<byte>(this.buffer, source, offset, length);
    }

    public int BufferLength()
    {
        return this.buffer.Length;
    }

    public CipherParameters GetInner()
    {
        return this.inner;
    }
}
