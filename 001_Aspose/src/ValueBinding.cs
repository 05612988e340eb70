/// <summary>
/// Holds a SourceTargetPair and sizes the base record by BigEndianWriters.GetEncodedSize of that
/// pair.
/// </summary>
internal sealed class ValueBinding : RecordBase3
{
    private readonly SourceTargetPair pair;

    public ValueBinding(SourceTargetPair errorStatus, RandomSource3 random) : base(random, BigEndianWriters.GetEncodedSize(errorStatus))
    {
        this.pair = errorStatus;
    }

    public SourceTargetPair GetSource()
    {
        return this.pair;
    }
}
