/// <summary>
/// A StringTableFormatter that passes data, offset and resolver to its base and reports a fixed
/// record name.
/// </summary>
internal sealed class NamedRecord3 : StringTableFormatter {
    public NamedRecord3(byte[] data, int offset, ShapeTextResolver resolver) : base(data, offset, resolver) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override string RecordName() {
        return StringTable.GetString2(-231413563);
    }
}
