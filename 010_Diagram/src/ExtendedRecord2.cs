/// <summary>
/// A labeled integer token preset with a fixed first argument, name and code.
/// </summary>
internal sealed class ExtendedRecord2 : LabeledIntToken
{
    public ExtendedRecord2()
        : base(2, StringTable.GetString2(-231465635), 1073741941)
    {
    }
}
