/// <summary>
/// A visitor whose Merge resolves a given point against the element passed to its constructor.
/// </summary>
internal sealed class ExpressionResolver : BaseVisitor
{
	protected readonly FieldElement2 resolver;

	public ExpressionResolver(FieldElement2 element)
	{
		resolver = element;
	}

	public IPoint Merge(IPoint point)
	{
		return point.Resolve(resolver);
	}
}
