/// <summary>
/// Accepts a node when arnr().fcat() is at most the node's gcel(Currency.aipu) value.
/// </summary>
internal sealed class SmallSizeFilter : hqs
{
	public override bool IsSmallEnough(IContentNode node)
	{
		return arnr().fcat() <= node.Origin().fbji().gcel(Currency.aipu);
	}
}
