/// <summary>
/// Text node built with fixed arguments only.
/// </summary>
internal sealed class DefaultRecord2 : TextNodeBase {
    public DefaultRecord2() : base(0, StringTable.GetString2(-231448045), 16458) {
    }
}
