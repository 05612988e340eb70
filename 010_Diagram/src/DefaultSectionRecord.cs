/// <summary>
/// Passes 1, a string-table label and code 1073741862 to LabeledIntToken and keeps no state of its
/// own.
/// </summary>
internal sealed class DefaultSectionRecord : LabeledIntToken
{
    internal DefaultSectionRecord()
        : base(1, StringTable.GetString2(-231448333), 1073741862)
    {
    }
}
