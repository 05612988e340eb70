/// <summary>
/// Labeled integer token built with 1, a fixed string-table label and code 0x40000011.
/// </summary>
internal sealed class FixedRecordOne2 : LabeledIntToken
{
    public FixedRecordOne2() : base(1, StringTable.GetString2(-231448379), 0x40000011)
    {
    }
}
