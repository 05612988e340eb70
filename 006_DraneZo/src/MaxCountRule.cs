/// <summary>
/// Passes when the options' margin count is at most GetMaxCount.
/// </summary>
internal sealed class MaxCountRule : RuleBase
{
	public override bool CountWithinLimit(IDocumentOptions options)
	{
		return options.GetMargins().GetCount() <= GetMaxCount();
	}
}
