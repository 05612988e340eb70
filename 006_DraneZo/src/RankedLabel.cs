internal sealed class RankedLabel : NumericOption
{
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetLabel()
    {
        return StringDecoder2.GetString(1580726288);
    }

    /// <summary>
    /// The stack is not consulted; the result is always the configured numeric value.
    /// </summary>
    public override int Accept(ValueStack2 stack)
    {
        return NumericValue;
    }
}
