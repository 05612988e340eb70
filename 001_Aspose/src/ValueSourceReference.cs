/// <summary>
/// Holds an AlgorithmId2 given directly or looked up by ObjectIdentifier in AlgorithmId2.ByKey,
/// after calling the base constructor with the source and 0. A null argument throws
/// ArgumentNullException, and an identifier missing from that table throws ArgumentException.
/// </summary>
internal sealed class ValueSourceReference : RecordBase3
{
    private readonly AlgorithmId2 valueSource;
    public ValueSourceReference(RandomSource3 source, AlgorithmId2 algorithm) : base(source, 0) {
        valueSource = algorithm ?? throw new System.ArgumentNullException(StringTable.Get(-301849028));
    }

    public ValueSourceReference(RandomSource3 source, ObjectIdentifier identifier) : base(source, 0) {
        if (identifier == null) {
            throw new System.ArgumentNullException(StringTable.Get(-301849047));
        }

        if (!AlgorithmId2.ByKey.TryGetValue(identifier, out valueSource)) {
            throw new System.ArgumentException(StringTable.Get(-301849050), StringTable.Get(-301848963));
        }
    }

    public AlgorithmId2 GetValueSource() {
        return valueSource;
    }
}
