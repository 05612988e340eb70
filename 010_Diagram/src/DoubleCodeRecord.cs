/// <summary>
/// A LabeledIntToken fixed to 2, a string-table label and 1073741840.
/// </summary>
sealed class DoubleCodeRecord : LabeledIntToken
{
    public DoubleCodeRecord() : base(2, StringTable.GetString2(-231448262), 1073741840)
    {
    }
}
