/// <summary>
/// An integer token that starts at 0, has a fixed label and code, and reports type code 122.
/// </summary>
internal sealed class FixedRecord : LabeledIntToken {
    public FixedRecord() : base(0, StringTable.GetString2(-231465964), 1073742092) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override byte TypeCode() {
        return 122;
    }
}
