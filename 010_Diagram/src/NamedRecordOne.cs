/// <summary>
/// A labeled integer token fixed to the name LineTo and one code.
/// </summary>
internal sealed class NamedRecordOne : LabeledIntToken {
    public NamedRecordOne() : base(1, "LineTo", 1073741879) {
    }
}
