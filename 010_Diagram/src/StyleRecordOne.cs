/// <summary>
/// Text node with kind 1, a string-table label and number 16611.
/// </summary>
internal sealed class StyleRecordOne : TextNodeBase {
    public StyleRecordOne() : base(1, StringTable.GetString2(-231465493), 16611) {
    }
}
