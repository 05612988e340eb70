/// <summary>
/// Rule satisfied when the threshold is no greater than the settings' duration in milliseconds.
/// </summary>
internal sealed class TimeFilter : ExactMatchRule
{
    public override bool IsSatisfied(IDocumentOptions caption)
    {
        return this.GetThreshold().ToDouble() <= caption.GetSettings().GetDuration().In(Unit.Milliseconds);
    }
}
