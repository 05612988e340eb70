/// <summary>
/// Reads the bytes from a BlockSource once, at construction. WriteContent writes them with the
/// block's key and explicit flag through an EncodingWriter, and GetContent returns the result of
/// ArrayCopier.Clone, not the stored field.
/// </summary>
internal sealed class EncryptedDataBlock : BinaryWritable
{
    private readonly byte[] content;

    public EncryptedDataBlock(BlockKey key, BlockSource source) : this(key, source, false)
    {
    }

    public EncryptedDataBlock(BlockKey key, BlockSource source, bool flag) : base(key, flag)
    {
        this.content = source.GetBytes();
    }

    public byte[] GetContent()
    {
        return ArrayCopier.Clone(this.content);
    }

    public override void WriteContent(EncodingWriter writer)
    {
        writer.WriteBlock(this.GetKey(), this.IsExplicit(), this.content);
    }
}
