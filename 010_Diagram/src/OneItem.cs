/// <summary>
/// A labeled integer token whose value is 1, with a fixed label and number.
/// </summary>
internal sealed class OneItem : LabeledIntToken
{
    public OneItem() : base((short)1, StringTable.GetString2(-231448275), 1073741837)
    {
    }
}
