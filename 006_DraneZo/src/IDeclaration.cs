/// <summary>
/// A text-style node that wraps one ElementKey, exposes it through Inner and dispatches itself to
/// visitors.
/// </summary>
internal sealed class IDeclaration : TextStyle4
{
	private ElementKey key;

	internal IDeclaration(ElementKey editGroup)
	{
		key = editGroup;
	}

	internal ElementKey Inner()
	{
		return key;
	}

	public override void Accept(IVisitor5 visitor)
	{
		visitor.Visit(this);
	}
}
