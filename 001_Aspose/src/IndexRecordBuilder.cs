/// <summary>
/// SetScope must run before Scope. It stores the context block, reads the exponent and parameter
/// from its context, and builds the PackedKeyCodec from these and the block's random source. It
/// also sets blockLength to 1 + 14·2^exponent/8 with integer division; for exponent 3 that is 1 +
/// 112/8 = 15. Scope asks the codec for four parts and pairs an EncodedIndex with a PackedDataBlock
/// built from them.
/// </summary>
internal sealed class IndexRecordBuilder : IScopeHolder
{
    private ContextBlock context;
    private RandomSource3 random;
    private PackedKeyCodec codec;
    private uint exponent;
    private uint parameter;
    private int blockLength;
    public IndexRecordBuilder()
    {
    }

    public void SetScope(RecordBase3 c)
    {
        this.context = (ContextBlock)(object)c;
        this.random = c.bymx();
        this.exponent = (uint)((ContextBlock)(object)c).GetContext().bpxl();
        this.parameter = (uint)((ContextBlock)(object)c).GetContext().bpxm();
        this.codec = new PackedKeyCodec(this.random, this.exponent, this.parameter);
        int e = 1 << (int)this.exponent;
        this.blockLength = 1 + 14 * e / 8;
    }

    public OperandPair Scope()
    {
        byte[] c;
        byte[] e;
        byte[] g;
        byte[] i;
        this.codec.GenerateKeyParts(out c, out e, out g, out i);
        CacheDimensions o = this.context.GetContext();
        PackedDataBlock v = new PackedDataBlock(o, e, g, i, c);
        return new OperandPair(new EncodedIndex(o, c), v);
    }
}
