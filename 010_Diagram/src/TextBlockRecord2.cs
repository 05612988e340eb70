/// <summary>
/// Fixed token descriptor: kind 2, a windows path and a numeric identifier.
/// </summary>
internal sealed class TextBlockRecord2 : LabeledIntToken
{
    public TextBlockRecord2()
        : base(2, "visio/windows", 1073742048)
    {
    }
}
