/// <summary>
/// A labeled integer token whose value is 0, with a fixed label and number.
/// </summary>
internal sealed class ZeroItem : LabeledIntToken
{
    public ZeroItem() : base((short)0, StringTable.GetString2(-231447787), 1073742012)
    {
    }
}
