/// <summary>
/// A LabeledIntToken created with code 7, a fixed label and a fixed flag value.
/// </summary>
internal sealed class DefaultLabeledIntToken : LabeledIntToken
{
    public DefaultLabeledIntToken()
        : base(7, StringTable.GetString2(-231465407), 1073741877)
    {
    }
}
