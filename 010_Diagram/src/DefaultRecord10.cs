/// <summary>
/// A LabeledIntToken fixed to zero, a string-table label and a constant code.
/// </summary>
internal sealed class DefaultRecord10 : LabeledIntToken {
    public DefaultRecord10()
        : base(0, StringTable.GetString2(-231448073), 1073741873) {
    }
}
