/// <summary>
/// A LabeledIntToken fixed to 5, "LeftStr" and 1073741935, with no other behaviour.
/// </summary>
internal sealed class PatternRecord : LabeledIntToken
{
    public PatternRecord()
        : base(5, "LeftStr", 1073741935)
    {
    }
}
