/// <summary>
/// A PropertyValue2 node that never resolves to an expression and hands itself to visitors.
/// </summary>
internal sealed class ScopeVisitor2 : PropertyValue2
{
	internal override Expression4 TryResolve(ref NodeSequence.NodeEnumerator enumerator)
	{
		return null;
	}

	protected internal override object Accept(IVisitor2 visitor)
	{
		return visitor.Visit(this);
	}
}
