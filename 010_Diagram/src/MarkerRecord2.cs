/// <summary>
/// Fixes the LabeledIntToken constructor arguments and adds no behaviour of its own.
/// </summary>
internal sealed class MarkerRecord2 : LabeledIntToken
{
    public MarkerRecord2()
        : base(1, "Label_2", 1073741859)
    {
    }
}
