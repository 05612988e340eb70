/// <summary>
/// SetScope stores a random source and an algorithm taken from a record, and it must run before
/// Scope. Scope has the algorithm's kind build a generator over that source and fill eight byte
/// arrays. It returns a SignatureBlock built from the first and seventh arrays, paired with a full
/// EncodingTables2 built from all eight.
/// </summary>
internal sealed class PivotCacheStreams : IScopeHolder
{
    private RandomSource3 random;
    private AlgorithmId2 algorithm;

    public PivotCacheStreams()
    {
    }

    public void SetScope(RecordBase3 record)
    {
        this.random = record.GetRandom();
        this.algorithm = ((ValueSourceReference)record).GetValueSource();
    }

    public OperandPair Scope()
    {
        byte[] first, seventh, second, third, fourth, fifth, sixth, eighth;
        this.algorithm.GetKind().CreateGenerator(this.random).GenerateKeys(out first, out second, out third, out fourth, out fifth, out sixth, out seventh, out eighth);
        
        return new OperandPair(new SignatureBlock(this.algorithm, first, seventh), new EncodingTables2(this.algorithm, first, second, third, fourth, fifth, sixth, seventh, eighth, EncodingTables2.
            TableKind.Full));
    }
}
