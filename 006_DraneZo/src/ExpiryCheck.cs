/// <summary>
/// Reports expiry once euic().dzrx() reaches the node's top border, measured in gsny.
/// </summary>
internal sealed class ExpiryCheck : ioi
{
	public override bool IsExpired(IDocumentNode4 node)
	{
		return this.euic().dzrx() >= node.GetTopBorder().gexs().gnps(LengthUnit.gsny);
	}
}
