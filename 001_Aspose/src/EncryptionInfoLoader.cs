/// <summary>
/// Takes a random source and an owner context from a record in SetScope; Scope then derives a key,
/// an IV and further byte arrays from them and returns a key/IV pair plus EncryptionSegments built
/// from the same material. SetScope must run first, and the record must be a PivotCacheBinding or
/// the cast throws.
/// </summary>
internal sealed class EncryptionInfoLoader : IScopeHolder
{
    private RandomSource3 m_randomSource;

    private OwnerContext m_owner;

    public EncryptionInfoLoader()
    {
    }

    public void SetScope(RecordBase3 record)
    {
        this.m_randomSource = record.GetRandomSource();
        this.m_owner = ((PivotCacheBinding)record).GetStorage();
    }

    public OperandPair Scope()
    {
        byte[] key;
        byte[] iv;
        EncryptionSegments segments;
        byte[] first, second, third, fourth, fifth, extra;
        this.m_owner.Resolve(this.m_randomSource).Derive(true, out key, out first, out second, out third, out fourth, out fifth, out iv, out extra);
        KeyIvPair keyIvPair = new KeyIvPair(this.m_owner, key, iv);
        segments = new EncryptionSegments(this.m_owner, key, first, second, third, fourth, fifth, iv);
        return new OperandPair(keyIvPair, segments);
    }
}
