/// <summary>
/// Fixed token that passes 1, a string-table text and a constant to LabeledIntToken.
/// </summary>
internal sealed class OpenBracketRule : LabeledIntToken {

    public OpenBracketRule()
        : base(1, StringTable.GetString2(-231418387), 1073741912) {
    }
}
