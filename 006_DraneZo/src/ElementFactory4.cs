/// <summary>
/// Handles only VisitorAcceptor2 nodes and creates a new VisitorAcceptor2 as the model for each.
/// </summary>
internal sealed class ElementFactory4 : WfcHandler
{
	protected override string Name()
	{
		return StringDecoder2.GetString(1580887767);
	}

	public override bool CanHandle(Node5 node)
	{
		return node is VisitorAcceptor2;
	}

	protected override Element2 CreateModel()
	{
		return new VisitorAcceptor2();
	}
}
