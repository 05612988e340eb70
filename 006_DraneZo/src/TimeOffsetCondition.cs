/// <summary>
/// True when the operand's number is at least the media extent converted to pixels.
/// </summary>
internal sealed class TimeOffsetCondition : ConditionBase
{
    public override bool IsAfterCutoff(IDocumentOptions options)
    {
        double value = GetOperand().GetNumber();
        return value >= options.GetMedia().GetExtent().ToUnit(Unit.Pixel);
    }
}
