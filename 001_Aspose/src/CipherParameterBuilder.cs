/// <summary>
/// Builds an OperandPair from the parent CipherSuite of a scope. SetScope must run first to take
/// the record, random source and sizes. Scope then allocates buffers of those sizes and passes them
/// with the random source to the suite context's bzuz call. It wraps the third buffer in one
/// payload and the other buffers, with the key, in another.
/// </summary>
internal sealed class CipherParameterBuilder : IScopeHolder
{
    private RandomSource3 random;
    private int bitCount;
    private int keyBits;
    private int keyByteCount;
    private int byteCount;
    private ObjectRecord record;

    public CipherParameterBuilder()
    {
    }

    public void SetScope(RecordBase3 scope)
    {
        this.record = (ObjectRecord) scope;
        this.random = scope.bymx();
        this.bitCount = this.record.GetParentRecord().GetMagic();
        this.keyBits = this.record.GetParentRecord().GetKeyBits();
        this.keyByteCount = this.keyBits / 8;
        // Bits round up to whole bytes: 1024 gives 128, 1025 gives 129.
        this.byteCount = (this.bitCount + 7) / 8;
    }

    public OperandPair Scope()
    {
        CipherSuite suite = this.record.GetParentRecord();
        CipherContext3 context = suite.GetContext();
        byte[] first = new byte[this.byteCount];
        byte[] second = new byte[this.byteCount];
        byte[] third = new byte[this.byteCount];
        byte[] key = new byte[this.keyByteCount];
        context.bzuz(first, second, key, third, this.random);

        BinaryPayload5 payload = new BinaryPayload5(suite, third);
        TriplePayload triple = new TriplePayload(suite, first, second, key);
        return new OperandPair(payload, triple);
    }
}
