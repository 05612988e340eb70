/// <summary>
/// Text node with kind 3, a string-table label and number 16442.
/// </summary>
internal sealed class StyleRecordThree : TextNodeBase {
    public StyleRecordThree() : base(3, StringTable.GetString2(-231434128), 16442) {
    }
}
