/// <summary>
/// Labeled integer token built with 3, a fixed string-table label and code 0x4000003a.
/// </summary>
internal sealed class FixedRecordThree2 : LabeledIntToken
{
    public FixedRecordThree2() : base(3, StringTable.GetString2(-231434128), 0x4000003a)
    {
    }
}
