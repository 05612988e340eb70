/// <summary>
/// Token with no parameters that passes 4, a string-table label and 0x400000ce to LabeledIntToken.
/// </summary>
internal sealed class TableRecord : LabeledIntToken
{
    public TableRecord()
        : base(4, StringTable.GetString2(-231448119), 0x400000ce)
    {
    }
}
