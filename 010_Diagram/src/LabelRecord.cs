/// <summary>
/// Token whose constructor passes fixed values, including a table string, to its base.
/// </summary>
internal sealed class LabelRecord : LabeledIntToken {
    public LabelRecord() : base((short)1, StringTable.GetString2(-231422153), 1073741861) {
    }
}
