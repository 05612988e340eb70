/// <summary>
/// RecordBase subtype that adds nothing and passes its integer to the base.
/// </summary>
internal sealed class WhitespaceItem : RecordBase
{

    public WhitespaceItem(int firstCorrect) : base(firstCorrect)
    {
    }
}
