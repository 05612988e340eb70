/// <summary>
/// Record with an empty identifier whose body is skipped: reading advances past its length minus 24
/// bytes.
/// </summary>
internal sealed class NullIdentifier : SizedBinaryRecord {
    public static readonly System.Guid EmptyId = System.Guid.Empty;
    public override System.Guid SetInitialLength() {
        return EmptyId;
    }
    protected override void ReadBody(BinaryStreamReader reader) {
        reader.SkipBytes((long)GetLength() - 24L);
    }
}
