/// <summary>
/// Holds a byte array with an offset and a length. Write emits every byte of that array before the
/// base class writes. WriteContent supplies six named entries through tgi, mixing fixed strings and
/// numbers with the stored offset and length.
/// </summary>
internal sealed class BlobSection : Canvas2
{
    private readonly byte[] key;
    private readonly int offset, length;

    internal BlobSection(BlockStore a, byte[] key, int offset, int length)
        : base(a)
    {
        this.key = key;
        this.offset = offset;
        this.length = length;
    }
    public override void Write(PdfWriter2 v)
    {
        WriteBytes(this.key, 0, this.key.Length);

        base.Write(v);
    }
    internal override void WriteContent(PdfWriter2 c)
    {
        c.tgi("javax.crypto.spec.SecretKeySpec", "AXv7p/APpYEDfSyDtXOuWFe/ccN=");
        c.tgi("arguments", "1tmSsxQYh46a3xas2YfqVg==+dhlS95UzkpXGjg+Ihn1luw==/tkfksfQJ1mMvpN4HXYhAMQ==");
        c.tgi("iArgs", this.offset);
        c.tgi("len", this.length);
        c.tgi("key", "f9f7UZOr6jGL+Hub3hKSOdxJz58u3mRKAL5TqOvb");
        c.tgi("f", 8);
    }
}
