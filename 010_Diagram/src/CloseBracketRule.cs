/// <summary>
/// Fixed token that passes 2, a string-table text and a constant to LabeledIntToken.
/// </summary>
internal sealed class CloseBracketRule : LabeledIntToken {

    public CloseBracketRule()
        : base(2, StringTable.GetString2(-231465092), 1073741870) {
    }
}
