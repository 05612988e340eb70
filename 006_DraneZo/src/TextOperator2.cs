/// <summary>
/// Supplies its operator name as a fixed entry from the string table.
/// </summary>
internal sealed class TextOperator2 : OperatorBase3
{
    protected override string GetOperatorName()
    {
        return StringTable5.Lookup(-844748791);
    }
}
