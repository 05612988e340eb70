/// <summary>
/// A labeled integer token fixed to the name PolylineTo and one code.
/// </summary>
internal sealed class NamedRecordTwo : LabeledIntToken {
    public NamedRecordTwo() : base(1, "PolylineTo", 1073741917) {
    }
}
