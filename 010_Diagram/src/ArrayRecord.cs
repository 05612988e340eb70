/// <summary>
/// Preset LabeledIntToken that passes 5, a string-table label and 1073741934 to its base.
/// </summary>
internal sealed class ArrayRecord : LabeledIntToken {
    public ArrayRecord() : base(5, StringTable.GetString2(-231465428), 1073741934) {
    }
}
