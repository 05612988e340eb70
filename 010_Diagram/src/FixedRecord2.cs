/// <summary>
/// A LabeledIntToken whose constructor always passes zero, a StringTable string and a fixed integer
/// to the base.
/// </summary>
internal sealed class FixedRecord2 : LabeledIntToken
{
    public FixedRecord2() : base(0, StringTable.GetString2(-231434211), 1073741899)
    {
    }
}
